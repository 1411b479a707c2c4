/*
 * The tests check the database behind Response: the Server fixture starts ZalriLorServer.exe under
 * mono, reads the connect string and remoting port from ZalriLorServer.config, and hands the tests
 * a remoting proxy for ICommon. Each test builds DataSets shaped like the back-office system's
 * with Table and Row, sends them through an ICommon call, then reads or seeds rows directly over
 * SqlClient with Query, Value and Count. One server and one database serve every test in the
 * class, so tests use fresh Guids to keep their rows apart. The GetData tests instead delete all
 * orders first, because batches cover every order in the table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Xunit;
using ZalriLor.Interface;

namespace ZalriLor.Tests
{
	/// <summary>
	/// Starts ZalriLorServer.exe as it is built and reaches Response over remoting through ICommon,
	/// as the back-office system does.
	/// </summary>
	public class Server : IDisposable
	{
		public ICommon Common;
		public string ConnectString;
		private Process _Host;

		public Server()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			XmlDocument config = new XmlDocument();
			config.Load(Path.Combine(dir, "ZalriLorServer.config"));
			// The tests use this same connect string for their own SqlClient reads and writes, so
			// they see exactly the rows the server wrote.
			ConnectString = config.SelectSingleNode("//add[@key='SqlConnectString']/@value").Value;
			_Host = Process.Start(new ProcessStartInfo("mono", "ZalriLorServer.exe") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true });
			// Server/Program.cs prints its line only after RemotingConfiguration.Configure
			// returns, so waiting for it keeps the proxy from being used before the channel
			// listens.
			_Host.StandardOutput.ReadLine();
			ChannelServices.RegisterChannel(new TcpClientChannel(), false);
			// Activator.GetObject only builds a proxy without contacting the host; the first
			// ICommon call makes the first network round trip.
			Common = (ICommon)Activator.GetObject(typeof(ICommon), "tcp://127.0.0.1:" + config.SelectSingleNode("//channel/@port").Value + "/Response.rem");
		}

		public void Dispose()
		{
			_Host.Kill();
		}
	}

	/// <summary>
	/// IClassFixture builds a single Server for the whole class and disposes it after the last
	/// test, so the host process and its data persist from test to test.
	/// </summary>
	public class ResponseTests : IClassFixture<Server>
	{
		#region data
		// The source columns of the parameters in Response.cs, as the back-office system sends them;
		// an ID first, then a name or, for bill lines, the bill's ID.
		private const string CUSTOMER = "ID_Customer Name_Customer No_Customer ShortName_Customer RegistedAddress_Customer Country_Customer PostalCode_Customer Type_Customer IsGeneric_Customer PayLimitCurrency PayLimit_Customer GetMethod_Customer CreateDate_Customer SendAddr_Customer Comment_Customer Industry_Customer Zone_Customer Source_Customer Level_Customer Bank_Customer Account_Customer RevenueRegisterNo_Customer SuspendDate_Customer ToGetBalance_Customer PrePayBalance_Customer DunDate_Customer LastModDate_Customer";
		private const string PRODUCT = "ID_Product Name_Product No_Product Unit_Product InvoiceName_Product Type_Product Currency_Product Price_Product Property_Product Source_Product Comment_Product CreateDate_Product SuspendDate_Product BarCode_Product Quantity_Product";
		private const string BILLTYPE = "Type_BillType Name_BillType Value_BillType";
		private const string SALEBILL = "ID_SaleBill No_SaleBill Date_SaleBill TaxCurrency_SaleBill Currency_SaleBill AssessDate_SaleBill CreateDate_SaleBill LastModDate_SaleBill Amount_SaleBill GoodsAmount_SaleBill TaxAmount_SaleBill Principal_SaleBill OutStatus_SaleBill";
		private const string SALEBILLPRODUCT = "ID_SaleBillProduct ID_SaleBill No_SaleBillProduct Type_FromBill No_FromBill No_FromBillProduct No_Product Name_Product Quantity_SaleBillProduct UnitPrice_SaleBillProduct ID_IndentBillOnNet";
		private const string SALERTNBILL = "ID_SaleRtnBill No_SaleRtnBill Date_SaleRtnBill AssessDate_SaleRtnBill CreateDate_SaleRtnBill LastModDate_SaleRtnBill Principal_SaleRtnBill";
		private const string SALERTNBILLPRODUCT = "ID_SaleRtnBillProduct ID_SaleRtnBill No_SaleRtnBillProduct Type_FromBill No_FromBill No_FromBillProduct No_Product Name_Product Quantity_SaleRtnBillProduct ID_IndentBillOnNet";
		private const string SALEOUTDEPOTBILL = "ID_SaleOutDepotBill No_SaleOutDepotBill Date_SaleOutDepotBill AssessDate_SaleOutDepotBill CreateDate_SaleOutDepotBill LastModDate_SaleOutDepotBill";
		private const string SALEOUTDEPOTBILLPRODUCT = "ID_SaleOutDepotBillProduct ID_SaleOutDepotBill No_SaleOutDepotBillProduct Type_FromBill No_FromBill No_FromBillProduct No_Product Name_Product Quantity_SaleOutDepotBillProduct ID_IndentBillOnNet";
		private const string EXPRESSDELIVERY = "ID_ExpressDelivery No_ExpressDelivery Date_ExpressDelivery Transporter_ExpressDelivery ConsignTel_ExpressDelivery Consignor_ExpressDelivery AssessDate_ExpressDelivery CreateDate_ExpressDelivery LastModDate_ExpressDelivery";
		private const string EXPRESSDELIVERYDETAIL = "ID_ExpressDeliveryDetail ID_ExpressDelivery ID_IndentBillOnNet";
		private const string UPDATELIST = "IDObject_UpdateList DeleteUser_IndentBillOnNet DeleteDate_IndentBillOnNet";
		/// <summary>
		/// Whole seconds matter here: SQL Server's datetime keeps time in 1/300 s steps, and 7 s is
		/// stored exactly, so DATE compares equal after a round trip.
		/// </summary>
		private static readonly DateTime DATE = new DateTime(2026, 3, 4, 5, 6, 7);

		private ICommon _Common;
		private string _ConnectString;
		#endregion

		public ResponseTests(Server server)
		{
			_Common = server.Common;
			_ConnectString = server.ConnectString;
		}

		#region jobs
		[Theory]
		[InlineData(UpdateType.Customer, "Customer", CUSTOMER)]
		[InlineData(UpdateType.Product, "Product", PRODUCT)]
		public void SendData_NewUpdateDelete(UpdateType type, string table, string columns)
		{
			Guid first = Guid.NewGuid(), second = Guid.NewGuid();
			string name = "SELECT Name_" + table + " FROM " + table + " WHERE ID_" + table + " = @p0";
			// New inserts both rows; Update then rewrites only the first, and Delete with an empty
			// DataSet removes the record by ObjID alone, which is why the second still reads "B".
			Assert.True(_Common.SendData(first, type, UpdateState.New, Table(new DataSet(), columns, Row(first, "A"), Row(second, "B")), null));
			Assert.Equal("A", Value(name, first));
			Assert.True(_Common.SendData(first, type, UpdateState.Update, Table(new DataSet(), columns, Row(first, "C")), null));
			Assert.Equal("C", Value(name, first));
			Assert.True(_Common.SendData(first, type, UpdateState.Delete, new DataSet(), null));
			Assert.Equal(0, Count(table, "ID_" + table, first));
			Assert.Equal("B", Value(name, second));
			// An Update that lacks a column of the record fails its insert, and says so.
			Assert.False(_Common.SendData(second, type, UpdateState.Update, Table(new DataSet(), "ID_" + table + " Name_" + table, Row(second, "D")), null));
		}

		[Fact]
		public void SendData_IndentBill_AuditSendAndDisable()
		{
			Guid audited = NewOrder(DATE, null), disabled = NewOrder(DATE, null), assessor = Guid.NewGuid();
			string select = "SELECT ID_Assessor, AssessDate_IndentBillOnNet, FeedbackComment_IndentBillOnNet, Disable_IndentBillOnNet FROM IndentBillOnNet WHERE ID_IndentBillOnNet = @p0";
			Assert.True(_Common.SendData(audited, UpdateType.IndentBill, UpdateState.AuditSend, Table(new DataSet(), "ID_Assessor AssessDate_IndentBillOnNet FeedbackComment_IndentBillOnNet", Row(assessor, DATE, "checked")), null));
			Assert.True(_Common.SendData(disabled, UpdateType.IndentBill, UpdateState.Disable, Table(new DataSet(), "FeedbackComment_IndentBillOnNet", Row("out of stock")), null));
			// The audited order gets the assessor, date and comment with Disable_IndentBillOnNet
			// still false; the disabled one keeps a null assessor and date, so Disable sets only
			// the comment and the flag.
			Assert.Equal(new object[] { assessor, DATE, "checked", false }, Query(select, audited).Rows[0].ItemArray);
			Assert.Equal(new object[] { DBNull.Value, DBNull.Value, "out of stock", true }, Query(select, disabled).Rows[0].ItemArray);
		}

		[Theory]
		[InlineData(UpdateType.SaleBill, "SaleBill", SALEBILL, "SaleBillProduct", SALEBILLPRODUCT)]
		[InlineData(UpdateType.SaleRtnBill, "SaleRtnBill", SALERTNBILL, "SaleRtnBillProduct", SALERTNBILLPRODUCT)]
		[InlineData(UpdateType.SaleOutBill, "SaleOutDepotBill", SALEOUTDEPOTBILL, "SaleOutDepotBillProduct", SALEOUTDEPOTBILLPRODUCT)]
		[InlineData(UpdateType.ExpressDelivery, "ExpressDelivery", EXPRESSDELIVERY, "ExpressDeliveryDetail", EXPRESSDELIVERYDETAIL)]
		public void SendData_Bill_AuditSendAndUnAudit(UpdateType type, string table, string columns, string lineTable, string lineColumns)
		{
			Guid first = Guid.NewGuid(), second = Guid.NewGuid();
			// Table 0 holds both headers and table 1 their lines: two lines for first, one for
			// second.
			DataSet bills = Table(Table(new DataSet(), columns, Row(first), Row(second)), lineColumns, Row(Guid.NewGuid(), first), Row(Guid.NewGuid(), first), Row(Guid.NewGuid(), second));
			Assert.True(_Common.SendData(first, type, UpdateState.AuditSend, bills, null));
			Assert.Equal(2, Count(lineTable, "ID_" + table, first));
			Assert.True(_Common.SendData(first, type, UpdateState.UnAudit, new DataSet(), null));
			Assert.Equal(0, Count(table, "ID_" + table, first));
			Assert.Equal(0, Count(lineTable, "ID_" + table, first));
			// AuditSend of first also stored second's header and line, and UnAudit of first
			// removed only first's header and its two lines, leaving one and one for second.
			Assert.Equal(1, Count(table, "ID_" + table, second));
			Assert.Equal(1, Count(lineTable, "ID_" + table, second));
		}

		[Fact]
		public void SendData_ProductStock_SetsQuantity()
		{
			Guid product = Guid.NewGuid(), other = Guid.NewGuid();
			// Two statements in one batch without a semicolon: both products start at quantity 1,
			// and only the one named by ObjID must change.
			Query("INSERT INTO Product (ID_Product, Quantity_Product) VALUES (@p0, 1) INSERT INTO Product (ID_Product, Quantity_Product) VALUES (@p1, 1)", product, other);
			Assert.True(_Common.SendData(product, UpdateType.ProductStock, UpdateState.Update, Table(new DataSet(), "Quantity_Product", Row(7.5m)), null));
			Assert.Equal(7.5m, Value("SELECT Quantity_Product FROM Product WHERE ID_Product = @p0", product));
			Assert.Equal(1m, Value("SELECT Quantity_Product FROM Product WHERE ID_Product = @p0", other));
		}

		[Fact]
		public void SendDataProduct_IndentBill_WritesItemComments()
		{
			Guid order = NewOrder(DATE, null), first = Guid.NewGuid(), second = Guid.NewGuid();
			Query("INSERT INTO IndentBillOnNetProduct (ID_IndentBillOnNet, ID_Product) VALUES (@p0, @p1) INSERT INTO IndentBillOnNetProduct (ID_IndentBillOnNet, ID_Product) VALUES (@p0, @p2)", order, first, second);
			string comment = "SELECT Comment_IndentBillOnNetProduct FROM IndentBillOnNetProduct WHERE ID_Product = @p0";
			Assert.True(_Common.SendDataProduct(order, UpdateType.IndentBill, UpdateState.AuditSend, Table(new DataSet(), "ID_Product Comment_IndentBillOnNetProduct", Row(first, "a"), Row(second, "b")), null));
			Assert.Equal("a", Value(comment, first));
			Assert.Equal("b", Value(comment, second));
			// Only second's row is sent, so the Disable pass is checked on a single line of the
			// order.
			Assert.True(_Common.SendDataProduct(order, UpdateType.IndentBill, UpdateState.Disable, Table(new DataSet(), "ID_Product Comment_IndentBillOnNetProduct", Row(second, "c")), null));
			Assert.Equal("c", Value(comment, second));
		}

		[Fact]
		public void GetData_ReturnsNextBatchAfterCursorWithItsItems()
		{
			// Clearing every order first leaves only this test's orders for GetData to page
			// through; DELETE without FROM is valid T-SQL.
			Query("DELETE IndentBillOnNetProduct DELETE IndentBillOnNet");
			Guid account = Guid.NewGuid(), customer = Guid.NewGuid();
			Query("INSERT INTO CustomerAccount (ID_CustomerAccount, ID_Customer, Name_CustomerAccount) VALUES (@p0, @p1, 'shop')", account, customer);
			Guid[] orders = new Guid[12];
			// Orders are inserted newest first while orders[i] is created DATE plus i days, so the
			// expected order, orders[0] to orders[11], can come only from the creation dates, not
			// from insertion order.
			for (int i = orders.Length - 1; i >= 0; i--)
			{
				orders[i] = NewOrder(DATE.AddDays(i), account);
				Query("INSERT INTO IndentBillOnNetProduct (ID_IndentBillOnNet, ID_Product) VALUES (@p0, @p1)", orders[i], Guid.NewGuid());
			}
			Query("INSERT INTO IndentBillOnNetProduct (ID_IndentBillOnNet, ID_Product) VALUES (@p0, @p1)", orders[9], Guid.NewGuid());

			// A Guid that matches no order works as a cursor that starts from the beginning,
			// giving orders[0] to orders[9].
			DataSet first = _Common.GetData(Guid.NewGuid(), null);
			Assert.Equal(orders.Take(10), first.Tables[0].Rows.Cast<DataRow>().Select(row => (Guid)row["ID_IndentBillOnNet"]));
			Assert.Equal(new object[] { customer, "shop" }, new[] { first.Tables[0].Rows[0]["ID_Customer"], first.Tables[0].Rows[0]["Name_CustomerAccount"] });
			// 11 item rows: one for each of the ten orders plus the extra one added for orders[9].
			Assert.Equal(11, first.Tables[1].Rows.Count);

			DataSet next = _Common.GetData(orders[9], null);
			Assert.Equal(orders.Skip(10), next.Tables[0].Rows.Cast<DataRow>().Select(row => (Guid)row["ID_IndentBillOnNet"]));
			// The item rows are sorted by position in orders before comparing, so only which items
			// come back is checked, not their order.
			Assert.Equal(orders.Skip(10), next.Tables[1].Rows.Cast<DataRow>().Select(row => (Guid)row["ID_IndentBillOnNet"]).OrderBy(id => Array.IndexOf(orders, id)));
		}

		[Fact]
		public void GetData_ConfigWithoutMaxRecordOnceGetGivesBatchOfTen()
		{
			// Eleven orders guarantee more than one batch's worth, so a batch of exactly 10 shows
			// the size limit.
			for (int i = 0; i < 11; i++)
				NewOrder(DATE, null);
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(dir);
			foreach (string dll in new[] { "ZalriLor.Facade.dll", "ZalriLor.Interface.dll" })
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dll), Path.Combine(dir, dll));
			// This config holds only the connect string, with no MaxRecordOnceGet key, and the
			// test expects a batch of 10 then.
			new XElement("configuration", new XElement("appSettings", new XElement("add", new XAttribute("key", "SqlConnectString"), new XAttribute("value", _ConnectString)))).Save(Path.Combine(dir, "ZalriLorServer.config"));
			// The new domain's base directory holds only the copied assemblies and the config
			// written above, so Response loaded there cannot see the config beside the tests.
			AppDomain domain = AppDomain.CreateDomain(dir, null, new AppDomainSetup { ApplicationBase = dir });
			// CreateInstanceAndUnwrap returns a cross-domain proxy, so GetData runs inside the new
			// domain.
			ICommon common = (ICommon)domain.CreateInstanceAndUnwrap("ZalriLor.Facade", "ZalriLor.Facade.Response");
			Assert.Equal(10, common.GetData(Guid.Empty, null).Tables[0].Rows.Count);
			Directory.Delete(dir, true);
		}

		[Theory]
		[InlineData(UpdateType.BillType, "BillType", BILLTYPE, null, null)]
		[InlineData(UpdateType.Customer, "Customer", CUSTOMER, null, null)]
		[InlineData(UpdateType.Product, "Product", PRODUCT, null, null)]
		[InlineData(UpdateType.SaleBill, "SaleBill", SALEBILL, "SaleBillProduct", SALEBILLPRODUCT)]
		[InlineData(UpdateType.SaleOutBill, "SaleOutDepotBill", SALEOUTDEPOTBILL, "SaleOutDepotBillProduct", SALEOUTDEPOTBILLPRODUCT)]
		[InlineData(UpdateType.SaleRtnBill, "SaleRtnBill", SALERTNBILL, "SaleRtnBillProduct", SALERTNBILLPRODUCT)]
		[InlineData(UpdateType.ExpressDelivery, "ExpressDelivery", EXPRESSDELIVERY, "ExpressDeliveryDetail", EXPRESSDELIVERYDETAIL)]
		public void Initialize_ReloadsWholeTable(UpdateType type, string table, string columns, string lineTable, string lineColumns)
		{
			// Two loads, each with new Guids: counts of 2 and 3 after them, not 4 and 6, show that
			// Initialize replaces the table's rows instead of adding to them.
			for (int load = 0; load < 2; load++)
			{
				Guid first = Guid.NewGuid(), second = Guid.NewGuid();
				DataSet data = Table(new DataSet(), columns, Row(first), Row(second));
				if (lineTable != null)
					Table(data, lineColumns, Row(Guid.NewGuid(), first), Row(Guid.NewGuid(), second), Row(Guid.NewGuid(), second));
				Assert.True(_Common.Initialize(type, data, null));
			}
			Assert.Equal(2, Convert.ToInt32(Value("SELECT COUNT(*) FROM " + table)));
			if (lineTable != null)
				Assert.Equal(3, Convert.ToInt32(Value("SELECT COUNT(*) FROM " + lineTable)));
		}

		[Fact]
		public void UpdateIndentBillOnNetByDisable_RecordsAssessor()
		{
			Guid first = NewOrder(DATE, null), second = NewOrder(DATE, null), assessor = Guid.NewGuid();
			// Each UPDATELIST row gives the order's ID, then the user and date that must come back
			// as ID_Assessor and AssessDate_IndentBillOnNet.
			Assert.True(_Common.UpdateIndentBillOnNetByDisable(Table(new DataSet(), UPDATELIST, Row(first, assessor, DATE), Row(second, assessor, DATE)).Tables[0], null));
			foreach (Guid order in new[] { first, second })
				Assert.Equal(new object[] { assessor, DATE }, Query("SELECT ID_Assessor, AssessDate_IndentBillOnNet FROM IndentBillOnNet WHERE ID_IndentBillOnNet = @p0", order).Rows[0].ItemArray);
		}
		#endregion

		#region branches
		[Fact]
		public void SaleBill_LinesThatFailLeaveNoHeaderAndReturnFalse()
		{
			Guid bill = Guid.NewGuid(), line = Guid.NewGuid();
			// Both line rows share one ID; the test expects the save to fail and leave no header,
			// so the header insert must be undone with the lines.
			DataSet bills = Table(Table(new DataSet(), SALEBILL, Row(bill)), SALEBILLPRODUCT, Row(line, bill), Row(line, bill));
			Assert.False(_Common.SendData(bill, UpdateType.SaleBill, UpdateState.AuditSend, bills, null));
			Assert.Equal(0, Count("SaleBill", "ID_SaleBill", bill));
			Assert.Equal(0, Count("SaleBillProduct", "ID_SaleBill", bill));
			Assert.False(_Common.Initialize(UpdateType.SaleBill, bills, null));
		}

		[Fact]
		public void UpdateIndentBillOnNetByDisable_RowThatFailsRollsAllBack()
		{
			Guid first = NewOrder(DATE, null), second = NewOrder(DATE, null);
			// 0001-01-01 lies outside SQL Server's datetime range.
			Assert.False(_Common.UpdateIndentBillOnNetByDisable(Table(new DataSet(), UPDATELIST, Row(first, Guid.NewGuid(), DATE), Row(second, Guid.NewGuid(), DateTime.MinValue)).Tables[0], null));
			// The first row was valid, yet its assessor is still null, so the failure on the
			// second row undid the first as well.
			Assert.Equal(DBNull.Value, Value("SELECT ID_Assessor FROM IndentBillOnNet WHERE ID_IndentBillOnNet = @p0", first));
		}
		#endregion

		#region helpers
		private static object[] Row(params object[] values)
		{
			return values;
		}

		/// <summary>
		/// Adds a table with the columns, typed by their names as the back-office system types
		/// them; each row fills the first columns, the rest stay null.
		/// </summary>
		private static DataSet Table(DataSet dataSet, string columns, params object[][] rows)
		{
			DataTable table = dataSet.Tables.Add();
			foreach (string column in columns.Split(' '))
			{
				// Order of the tests matters: DeleteUser_IndentBillOnNet is a Guid,
				// DunDate_Customer an int before the Date test can catch it,
				// DeleteDate_IndentBillOnNet a DateTime, and PayLimitCurrency stays a string
				// because only "PayLimit_" marks a decimal.
				Type type = Regex.IsMatch(column, "^(ID|DeleteUser)") ? typeof(Guid)
					: Regex.IsMatch(column, "^(Country|DunDate|Type_FromBill|Value)") ? typeof(int)
					: column.Contains("Date") ? typeof(DateTime)
					: Regex.IsMatch(column, "Quantity|Price|PayLimit_|Balance|Amount") ? typeof(decimal)
					: column.StartsWith("IsGeneric") ? typeof(bool) : typeof(string);
				table.Columns.Add(column, type);
			}
			foreach (object[] row in rows)
				table.Rows.Add(row);
			// AcceptChanges leaves every row Unchanged, as rows the back-office system loaded
			// would be, so the tests never send rows marked Added.
			table.AcceptChanges();
			return dataSet;
		}

		private Guid NewOrder(DateTime created, object account)
		{
			Guid order = Guid.NewGuid();
			// DBNull.Value instead of null is needed: SqlClient sends a parameter whose Value is
			// null as unsupplied, and the query then fails.
			Query("INSERT INTO IndentBillOnNet (ID_IndentBillOnNet, ID_CustomerAccount, CreateDate_IndentBillOnNet) VALUES (@p0, @p1, @p2)", order, account ?? DBNull.Value, created);
			return order;
		}

		private int Count(string table, string column, Guid id)
		{
			return Convert.ToInt32(Value("SELECT COUNT(*) FROM " + table + " WHERE " + column + " = @p0", id));
		}

		private object Value(string sql, params object[] values)
		{
			// Throws if the query returns no rows, so callers use it only where a row must exist.
			return Query(sql, values).Rows[0][0];
		}

		private DataTable Query(string sql, params object[] values)
		{
			// Every call opens its own connection, outside any transaction of the server's; Fill
			// also runs INSERT and DELETE text and then returns an empty table, so Query serves
			// for writes too.
			using (SqlConnection conn = new SqlConnection(_ConnectString))
			{
				SqlCommand cmd = new SqlCommand(sql, conn);
				for (int i = 0; i < values.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, values[i]);
				DataTable table = new DataTable();
				new SqlDataAdapter(cmd).Fill(table);
				return table;
			}
		}
		#endregion
	}
}
