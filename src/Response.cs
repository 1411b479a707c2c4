/*
 * Writes customers, products, bill types, several kinds of bills and stock levels from DataSets
 * into a SQL Server database, and reads web order bills back out in batches. SendData and
 * SendDataProduct route each change by UpdateType and UpdateState to a delete, an update or one of
 * the private Insert helpers. Initialize empties a table group and reloads it, and GetData pages
 * through IndentBillOnNet by creation date. Every public method opens its own SqlConnection from
 * the connection string read in the constructor, passes it to the helpers and closes it in a
 * finally block. The helpers send rows through a SqlDataAdapter whose insert parameters are bound
 * to same-named DataTable columns; the bills with header and detail rows are written inside one
 * transaction.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;
using ZalriLor.Interface;

namespace ZalriLor.Facade
{
	/// <summary>
	/// Deriving from MarshalByRefObject lets callers in another application domain reach an
	/// instance through a remoting proxy, so each call runs where the object was created. Instances
	/// hold no connection between calls; the only state kept is the two settings copied in the
	/// constructor.
	/// </summary>
	public class Response: MarshalByRefObject, ICommon
	{
        #region Variable
        /// <summary>
        /// The {0} slot takes ObjID.ToString(), which gives the hyphenated 36-character Guid form,
        /// and the quotes let SQL Server convert that text to the key's type. The delete commands
        /// that follow are filled the same way.
        /// </summary>
        private string DELETECUSTOMER_CMD = "DELETE Customer WHERE ID_Customer = '{0}'";
        private string DELETEPRODUCT_CMD = "DELETE Product WHERE ID_Product = '{0}'";
        /// <summary>
        /// Two statements in one batch, both keyed by the same {0}, so the bill header and all of
        /// its product lines are removed by a single ExecuteCommand call.
        /// </summary>
        private string DELETESALEBILL_CMD = "DELETE SaleBill WHERE ID_SaleBill = '{0}' DELETE SaleBillProduct WHERE ID_SaleBill = '{0}'";
        private string DELETESALERTNBILL_CMD = "DELETE SaleRtnBill WHERE ID_SaleRtnBill = '{0}' DELETE SaleRtnBillProduct WHERE ID_SaleRtnBill = '{0}'";
        private string DELETESALEOUTDEPOTBILL_CMD = "DELETE SaleOutDepotBill WHERE ID_SaleOutDepotBill = '{0}' DELETE SaleOutDepotBillProduct WHERE ID_SaleOutDepotBill = '{0}'";
        private string DELETEEXPRESSDELIVERY_CMD = "DELETE ExpressDelivery WHERE ID_ExpressDelivery = '{0}' DELETE ExpressDeliveryDetail WHERE ID_ExpressDelivery = '{0}'";

        private string UPDATEPRODUCTSTOCK_CMD = "UPDATE Product SET Quantity_Product = @p1 WHERE ID_Product = @p0";

        private string INSERTCUSTOMER_CMD = @"INSERT INTO Customer (ID_Customer, No_Customer, ShortName_Customer,Name_Customer, RegistedAddress_Customer, Country_Customer, PostalCode_Customer,
               Type_Customer,IsGeneric_Customer, PayLimitCurrency, PayLimit_Customer,GetMethod_Customer, CreateDate_Customer,SendAddr_Customer, Comment_Customer, Industry_Customer,
               Zone_Customer,Source_Customer,Level_Customer, Bank_Customer, Account_Customer,RevenueRegisterNo_Customer, SuspendDate_Customer,ToGetBalance_Customer, PrePayBalance_Customer,
               DunDate_Customer, LastModDate_Customer) VALUES (@ID_Customer, @No_Customer, @ShortName_Customer, @Name_Customer, @RegistedAddress_Customer, @Country_Customer, @PostalCode_Customer, @Type_Customer, @IsGeneric_Customer, 
               @PayLimitCurrency, @PayLimit_Customer, @GetMethod_Customer, @CreateDate_Customer, @SendAddr_Customer, @Comment_Customer, @Industry_Customer, @Zone_Customer, @Source_Customer,  @Level_Customer,  @Bank_Customer, @Account_Customer, @RevenueRegisterNo_Customer,
               @SuspendDate_Customer, @ToGetBalance_Customer, @PrePayBalance_Customer, @DunDate_Customer, @LastModDate_Customer)";

        private string INSERTPRODUCT_CMD = @"INSERT INTO Product (ID_Product, No_Product,Name_Product,Unit_Product, InvoiceName_Product,Type_Product,Currency_Product, Price_Product,Property_Product,Source_Product,Comment_Product, CreateDate_Product, SuspendDate_Product, BarCode_Product, Quantity_Product)
               VALUES(@ID_Product, @No_Product, @Name_Product, @Unit_Product, @InvoiceName_Product, @Type_Product, @Currency_Product, @Price_Product, @Property_Product, @Source_Product, @Comment_Product, @CreateDate_Product, @SuspendDate_Product, @BarCode_Product, @Quantity_Product)";

        private string INSERTBILLTYPE_CMD = @"INSERT INTO BillType (Type_BillType, Value_BillType, Name_BillType) VALUES(@Type_BillType, @Value_BillType, @Name_BillType)";

        private string UPDATEINDENTBILLONNET_CMD = @"UPDATE IndentBillOnNet SET ID_Assessor = @p0, AssessDate_IndentBillOnNet = @p1,FeedbackComment_IndentBillOnNet = @p3 WHERE ID_IndentBillOnNet = @p2";

        private string DISABLEINDENTBILLONNET_CMD = @"UPDATE IndentBillOnNet SET FeedbackComment_IndentBillOnNet = @p0, Disable_IndentBillOnNet = 1 WHERE ID_IndentBillOnNet = @p1";

        private string INSERTSALEBILL_CMD = @"INSERT INTO SaleBill (ID_SaleBill,No_SaleBill, Date_SaleBill, TaxCurrency_SaleBill,Currency_SaleBill, AssessDate_SaleBill, CreateDate_SaleBill,OutStatus_SaleBill) 
                VALUES (@ID_SaleBill, @No_SaleBill, @Date_SaleBill, @TaxCurrency_SaleBill,@Currency_SaleBill,@AssessDate_SaleBill, @CreateDate_SaleBill,@OutStatus_SaleBill) ";

        private string INSERTSALEBILLPRODUCT_CMD = @"INSERT INTO SaleBillProduct(ID_SaleBillProduct, No_SaleBillProduct,ID_SaleBill,Type_FromBill,No_FromBill,No_FromBillProduct,No_Product,Name_Product, Quantity_SaleBillProduct, UnitPrice_SaleBillProduct, ID_IndentBillOnNet)
                VALUES(@ID_SaleBillProduct, @No_SaleBillProduct,@ID_SaleBill,@Type_FromBill,@No_FromBill,@No_FromBillProduct,@No_Product, @Name_Product, @Quantity_SaleBillProduct, @UnitPrice_SaleBillProduct, @ID_IndentBillOnNet)";

        private string INSERTSALERTNBILL_CMD = @"INSERT INTO SaleRtnBill (ID_SaleRtnBill, No_SaleRtnBill, Date_SaleRtnBill, AssessDate_SaleRtnBill, CreateDate_SaleRtnBill, Principal_SaleRtnBill, LastModDate_SaleRtnBill) 
                VALUES(@ID_SaleRtnBill, @No_SaleRtnBill,@Date_SaleRtnBill, @AssessDate_SaleRtnBill, @CreateDate_SaleRtnBill, @Principal_SaleRtnBill, @LastModDate_SaleRtnBill)";

        private string INSERTSALERTNBILLPRODUCT_CMD = @"INSERT INTO SaleRtnBillProduct (ID_SaleRtnBillProduct, No_SaleRtnBillProduct, ID_SaleRtnBill, Type_FromBill, No_FromBill, No_FromBillProduct, No_Product, Name_Product, Quantity_SaleRtnBillProduct, ID_IndentBillOnNet) 
                VALUES(@ID_SaleRtnBillProduct, @No_SaleRtnBillProduct, @ID_SaleRtnBill, @Type_FromBill,@No_FromBill,@No_FromBillProduct, @No_Product, @Name_Product, @Quantity_SaleRtnBillProduct, @ID_IndentBillOnNet)";

        /// <summary>
        /// Each row first deletes any out-depot bill with the same ID and then inserts it, so
        /// sending the same header twice replaces it instead of hitting an existing key.
        /// </summary>
        private string INSERTSALEOUTDEPOTBILL_CMD = @"DELETE SaleOutDepotBill WHERE ID_SaleOutDepotBill = @ID_SaleOutDepotBill INSERT INTO SaleOutDepotBill (ID_SaleOutDepotBill, No_SaleOutDepotBill, Date_SaleOutDepotBill, AssessDate_SaleOutDepotBill, CreateDate_SaleOutDepotBill, LastModDate_SaleOutDepotBill) VALUES (@ID_SaleOutDepotBill, @No_SaleOutDepotBill, @Date_SaleOutDepotBill,@AssessDate_SaleOutDepotBill, @CreateDate_SaleOutDepotBill, @LastModDate_SaleOutDepotBill)";

        /// <summary>
        /// Same delete-then-insert per detail row, keyed by the line's own ID, so a resent line
        /// replaces the earlier copy.
        /// </summary>
        private string INSERTSALEOUTDEPOTBILLPRODUCT_CMD = @"DELETE SaleOutDepotBillProduct WHERE ID_SaleOutDepotBillProduct = @ID_SaleOutDepotBillProduct INSERT INTO SaleOutDepotBillProduct (ID_SaleOutDepotBillProduct, No_SaleOutDepotBillProduct, ID_SaleOutDepotBill, Type_FromBill, No_FromBill, No_FromBillProduct, No_Product, Name_Product, Quantity_SaleOutDepotBillProduct, ID_IndentBillOnNet) VALUES (@ID_SaleOutDepotBillProduct, @No_SaleOutDepotBillProduct, @ID_SaleOutDepotBill, @Type_FromBill, @No_FromBill, @No_FromBillProduct, @No_Product, @Name_Product, @Quantity_SaleOutDepotBillProduct, @ID_IndentBillOnNet)";

        private string INSERTEXPRESSDELIVERY_CMD = @"INSERT INTO ExpressDelivery (ID_ExpressDelivery, No_ExpressDelivery, Date_ExpressDelivery, Transporter_ExpressDelivery, ConsignTel_ExpressDelivery, Consignor_ExpressDelivery, CreateDate_ExpressDelivery, LastModDate_ExpressDelivery, AssessDate_ExpressDelivery) VALUES(@ID_ExpressDelivery, @No_ExpressDelivery, @Date_ExpressDelivery, @Transporter_ExpressDelivery, @ConsignTel_ExpressDelivery, @Consignor_ExpressDelivery, @CreateDate_ExpressDelivery, @LastModDate_ExpressDelivery, @AssessDate_ExpressDelivery)";

        private string INSERTEXPRESSDELIVERYDETAIL_CMD = @"INSERT INTO ExpressDeliveryDetail (ID_ExpressDeliveryDetail, ID_ExpressDelivery, ID_IndentBillOnNet) VALUES (@ID_ExpressDeliveryDetail, @ID_ExpressDelivery, @ID_IndentBillOnNet)";

        /// <summary>
        /// {0} is the batch size and {1} the ID of the last bill the caller already has. The
        /// anchor's create date is looked up; if no row has that ID, a fixed early date is used so
        /// the batch starts from the oldest bills. The first result set holds up to {0} bills
        /// created strictly after the anchor, oldest first, with the customer from the account
        /// join; the second holds the product lines of those same bills, chosen by repeating the
        /// TOP subquery. With {0} = 10, a caller passes the last returned ID to get the next 10.
        /// </summary>
        private string SELECTINDENTBILLONNET_CMD = @"DECLARE @CreateDate datetime SELECT @CreateDate = CreateDate_IndentBillOnNet FROM IndentBillOnNet WHERE ID_IndentBillOnNet = '{1}' 
                IF @CreateDate IS NULL SET @CreateDate = '2000/1/1'
                SELECT TOP {0} IndentBillOnNet.*, CustomerAccount.ID_Customer,Name_CustomerAccount FROM IndentBillOnNet LEFT JOIN CustomerAccount ON IndentBillOnNet.ID_CustomerAccount = CustomerAccount.ID_CustomerAccount WHERE CreateDate_IndentBillOnNet > @CreateDate ORDER BY CreateDate_IndentBillOnNet 
                SELECT * FROM IndentBillOnNetProduct WHERE ID_IndentBillOnNet IN (SELECT TOP {0} ID_IndentBillOnNet FROM IndentBillOnNet WHERE CreateDate_IndentBillOnNet > @CreateDate ORDER BY CreateDate_IndentBillOnNet )";

        /// <summary>
        /// These unfiltered deletes empty whole tables and are run only by Initialize just before
        /// the matching reload; the two-table forms clear headers and detail lines together.
        /// </summary>
        private string DROPCUSTOMER_CMD = "DELETE Customer";
        private string DROPPRODUCT_CMD = "DELETE PRODUCT";
        private string DROPBILLTYPE_CMD = "DELETE BILLTYPE";
        private string DROPSALEBILL_CMD = "DELETE SaleBill Delete SaleBillProduct";
        private string DROPSALEOUTDEPOTBILL_CMD = "DELETE SaleOutDepotBill Delete SaleOutDepotBillProduct";
        private string DROPSALERTNBILL_CMD = "DELETE SaleRtnBill DELETE SaleRtnBillProduct";
        private string DROPEXPRESSDELIVERY_CMD = "DELETE ExpressDelivery DELETE ExpressDeliveryDetail";
        /// <summary>
        /// A line is identified by the pair of bill ID and product ID, so all lines of one bill
        /// that share a product get the same comment.
        /// </summary>
        private string UPDATEINDENTBILLONNETPRODUCT_CMD = "Update IndentBillOnNetProduct Set Comment_IndentBillOnNetProduct = @p0 Where ID_IndentBillOnNet = @p1 And ID_Product = @p2";

		/// <summary>
		/// Connection string for every SqlConnection this instance opens, copied once in the
		/// constructor.
		/// </summary>
		private string _SqlConnectString = "";
		/// <summary>
		/// Batch size placed in the TOP clauses of the GetData query; the constructor overwrites
		/// this initial 10 with the configured value.
		/// </summary>
		private int _MaxRecordOnceGet = 10;
		public Response()
		{
            // Both settings are copied into fields here, so this instance keeps the values it read
            // at construction for its whole life.
            ReadConfig readconfig = ReadConfig.GetInstance();
			_SqlConnectString = readconfig.ConnectString;
			_MaxRecordOnceGet = readconfig.MaxRecordOnceGet;
		}
        #endregion
        #region Methods
        private void ExecuteParameterCommand(SqlConnection conn, string commandText, params object[] values)
        {
            SqlCommand cmd = conn.CreateCommand();
            cmd.CommandText = commandText;
            for (int i = 0; i < values.Length; i++)
            {
                // A parameter whose Value is a C# null counts as not supplied and makes the
                // command fail, so null is swapped for DBNull.Value to send SQL NULL. Values read
                // from DataRow cells are already DBNull when empty.
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Applies one change to one record, chosen by the pair (type, status), on a fresh
        /// connection. Any pair the switch does not handle does nothing and still returns true. It
        /// returns false only when something throws, including errors rethrown by the Insert
        /// helpers; the caught exception is stored in the local ex and not rethrown. The DataSet
        /// must hold what the chosen branch reads: Tables[0] for single-table records, and
        /// Tables[0] for headers plus Tables[1] for lines on bills.
        /// </summary>
        public bool SendData(Guid ObjID, UpdateType type, UpdateState status, DataSet dataSet, System.Exception ex)
		{
            SqlConnection conn = new SqlConnection(_SqlConnectString);
			try
			{
				if (conn.State == ConnectionState.Closed)
					conn.Open();

				switch(type)
				{
					// For customers, Update is delete then insert: with status Update and an
					// existing ID, the row keyed by ObjID is deleted and the rows of
					// dataSet.Tables[0] are inserted. Delete runs only the first step and New only
					// the second.
					case UpdateType.Customer:
                        if (status == UpdateState.Delete || status == UpdateState.Update)
                        {
                            DataEngine.ExecuteCommand(conn, string.Format(DELETECUSTOMER_CMD, ObjID.ToString()));
                        }
                        if(status == UpdateState.New || status == UpdateState.Update)
                        {
                            InsertCustomer(conn, dataSet, ex);
                        }
						break;
					case UpdateType.Product:
                        if (status == UpdateState.Delete || status == UpdateState.Update)
                        {
                            DataEngine.ExecuteCommand(conn, string.Format(DELETEPRODUCT_CMD, ObjID.ToString()));
                        }
                        if(status == UpdateState.New || status == UpdateState.Update)
                        {
                            InsertProduct(conn, dataSet, ex);
                        }
						break;
                    // Only AuditSend and Disable change a web order bill; other statuses fall
                    // through to break. Both branches read fields from the first row of Tables[0]
                    // only, so that row must exist.
                    case UpdateType.IndentBill:
                        if (status == UpdateState.AuditSend)
                        {
                            // Argument order sets the @p numbers: the assessor becomes @p0, the
                            // assess date @p1, ObjID @p2 and the feedback comment @p3, matching
                            // the WHERE clause on @p2.
                            ExecuteParameterCommand(conn, UPDATEINDENTBILLONNET_CMD,
                                dataSet.Tables[0].Rows[0]["ID_Assessor"], dataSet.Tables[0].Rows[0]["AssessDate_IndentBillOnNet"], ObjID, dataSet.Tables[0].Rows[0]["FeedbackComment_IndentBillOnNet"]);
                        }
                        else if (status == UpdateState.Disable)
                        {
                            // The feedback comment becomes @p0 and ObjID @p1, which the WHERE
                            // clause uses as the bill key.
                            ExecuteParameterCommand(conn, DISABLEINDENTBILLONNET_CMD, dataSet.Tables[0].Rows[0]["FeedbackComment_IndentBillOnNet"], ObjID);
                        }
                        break;
                    // Each of the four bill types follows the same pattern: AuditSend writes
                    // header and lines through the matching Insert helper in a transaction, and
                    // UnAudit deletes header and lines by ObjID in one batch.
                    case UpdateType.SaleBill:
                        if (status == UpdateState.AuditSend)
                        {
                            InsertSaleBill(conn, dataSet, ex);
                        }
                        else if (status == UpdateState.UnAudit)
                        {
                            // ObjID is the header ID, and the batch removes the lines that carry
                            // the same bill ID, so lines are never left behind for a deleted
                            // header.
                            DataEngine.ExecuteCommand(conn, string.Format(DELETESALEBILL_CMD, ObjID.ToString()));
                        }
                        break;
                    case UpdateType.SaleRtnBill:
                        if (status == UpdateState.AuditSend)
                        {
                            InsertSaleRtnBill(conn, dataSet, ex);
                        }
                        else if (status == UpdateState.UnAudit)
                        {
                            DataEngine.ExecuteCommand(conn, string.Format(DELETESALERTNBILL_CMD, ObjID.ToString()));
                        }
                        break;
                    case UpdateType.SaleOutBill:
                        if (status == UpdateState.AuditSend)
                        {
                            InsertSaleOutBill(conn, dataSet, ex);
                        }
                        else if (status == UpdateState.UnAudit)
                        {
                            DataEngine.ExecuteCommand(conn, string.Format(DELETESALEOUTDEPOTBILL_CMD, ObjID.ToString()));
                        }
                        break;
                    case UpdateType.ExpressDelivery:
                        if (status == UpdateState.AuditSend)
                        {
                            InsertExpressDelivery(conn, dataSet, ex);
                        }
                        else if (status == UpdateState.UnAudit)
                        {
                              DataEngine.ExecuteCommand(conn, string.Format(DELETEEXPRESSDELIVERY_CMD, ObjID.ToString()));
                        }
                        break;
                    // New and Update are handled the same way, as an update of an existing product
                    // row; if no product has this ID, nothing changes and the call still returns
                    // true.
                    case UpdateType.ProductStock:
                        if (status == UpdateState.New || status == UpdateState.Update)
                        {
                            // ObjID is passed as a string and SQL Server converts it when
                            // comparing with ID_Product; the quantity is read from the first row
                            // of Tables[0].
                            ExecuteParameterCommand(conn, UPDATEPRODUCTSTOCK_CMD, ObjID.ToString(), dataSet.Tables[0].Rows[0]["Quantity_Product"]);
                        }
                        break;
				}

				// The connection is closed here on success and again checked in finally, which
				// also covers the path where an exception skipped this line.
				if (conn.State == ConnectionState.Open)
					conn.Close();

				return true;
			}
			catch (System.Exception exc)
			{
				// Exceptions thrown by the Insert helpers arrive here after their own rethrow, and
				// for bills after their rollback call, so the method reports them by returning
				// false instead of throwing.
				ex = exc;
			}
			finally
			{
				if (conn.State == ConnectionState.Open)
					conn.Close();
			}

			// Reached only through the catch block, since the try returns true on success.
			return false;
		}

        /// <summary>
        /// Updates the comment of each product line of one web order bill, keyed by ObjID and each
        /// row's product ID. Only the IndentBill type is handled, and any other type returns true
        /// without touching the database. Each row is its own statement with no transaction, so a
        /// failure part way leaves earlier rows updated and returns false.
        /// </summary>
        public bool SendDataProduct(Guid ObjID, UpdateType type, UpdateState status, DataSet dataSetProduct, System.Exception ex)
        {
            SqlConnection conn = new SqlConnection(_SqlConnectString);
            try
            {
                if (conn.State == ConnectionState.Closed)
                    conn.Open();

                switch (type)
                {
                    case UpdateType.IndentBill:
                        if (status == UpdateState.AuditSend)
                        {
                            // AuditSend and Disable run the same per-row update. An empty
                            // Tables[0] runs nothing and returns true.
                            foreach (DataRow drow in dataSetProduct.Tables[0].Rows)
                            {
                                ExecuteParameterCommand(conn,
                                    UPDATEINDENTBILLONNETPRODUCT_CMD, drow["Comment_IndentBillOnNetProduct"], ObjID, drow["ID_Product"]);
                            }
                        }
                        else if (status == UpdateState.Disable)
                        {
                            foreach (DataRow drow in dataSetProduct.Tables[0].Rows)
                            {
                                ExecuteParameterCommand(conn, UPDATEINDENTBILLONNETPRODUCT_CMD, drow["Comment_IndentBillOnNetProduct"], ObjID, drow["ID_Product"]);
                            }
                        }
                        break;
                }

                if (conn.State == ConnectionState.Open)
                    conn.Close();

                return true;
            }
            catch (System.Exception exc)
            {
                ex = exc;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                    conn.Close();
            }

            return false;
        }

		/// <summary>
		/// Returns the next batch of web order bills after the one with IndentBillOnNetID, together
		/// with their product lines, or null if opening the connection or running the query throws.
		/// Passing an ID that matches no bill starts from the oldest bills.
		/// </summary>
		public DataSet GetData(Guid IndentBillOnNetID, System.Exception ex)
		{
            SqlConnection conn = new SqlConnection(_SqlConnectString);
			DataSet dataSet = null;
			try
			{
				if (conn.State == ConnectionState.Closed)
					conn.Open();
				// The batch size fills {0} in both TOP clauses, so the header rows and the product
				// lines come from the same set of bills.
				dataSet = DataEngine.ReadDataToDataSet(conn, string.Format(SELECTINDENTBILLONNET_CMD,_MaxRecordOnceGet, IndentBillOnNetID.ToString()));
				if (conn.State == ConnectionState.Open)
					conn.Close();
				return dataSet;
			}
			catch (System.Exception exc)
			{
				ex = exc;
			}
			finally
			{
				if (conn.State == ConnectionState.Open)
					conn.Close();
			}

			// Reached only after an exception; callers must check for null before using the
			// result.
			return null;	
		}

        /// <summary>
        /// Replaces the whole contents of one table group: the delete-all command runs first, then
        /// every row in the DataSet is inserted. The delete is not part of the insert's work, and
        /// for bills it runs before the insert's transaction begins, so if the insert fails the
        /// tables stay empty. Types without a case do nothing and return true.
        /// </summary>
        public bool Initialize(UpdateType type,DataSet dataSet,System.Exception ex)
        {
            SqlConnection conn = new SqlConnection(_SqlConnectString);
            try
            {
                if (conn.State == ConnectionState.Closed)
                    conn.Open();

                switch (type)
                {
                    case UpdateType.BillType:
                        // Clearing first means the reload cannot hit existing keys, since
                        // InsertBillType inserts every row as new.
                        DataEngine.ExecuteCommand(conn, DROPBILLTYPE_CMD);
                        InsertBillType(conn, dataSet, ex);
                        break;
                    case UpdateType.Customer:
                        DataEngine.ExecuteCommand(conn, DROPCUSTOMER_CMD);
                        InsertCustomer(conn, dataSet, ex);
                        break;
                    case UpdateType.Product:
                        DataEngine.ExecuteCommand(conn, DROPPRODUCT_CMD);
                        InsertProduct(conn, dataSet, ex);
                        break;
                    case UpdateType.SaleBill:
                        // Headers and lines are cleared together in one batch, before
                        // InsertSaleBill starts its own transaction for the reload.
                        DataEngine.ExecuteCommand(conn, DROPSALEBILL_CMD);
                        InsertSaleBill(conn, dataSet, ex);
                        break;
                    case UpdateType.SaleOutBill:
                        DataEngine.ExecuteCommand(conn, DROPSALEOUTDEPOTBILL_CMD);
                        InsertSaleOutBill(conn, dataSet, ex);
                        break;
                    case UpdateType.SaleRtnBill:
                        DataEngine.ExecuteCommand(conn, DROPSALERTNBILL_CMD);
                        InsertSaleRtnBill(conn, dataSet, ex);
                        break;
                    case UpdateType.ExpressDelivery:
                        DataEngine.ExecuteCommand(conn, DROPEXPRESSDELIVERY_CMD);
                        InsertExpressDelivery(conn, dataSet, ex);
                        break;
                }
                if (conn.State == ConnectionState.Open)
                    conn.Close();
                return true;
            }
            catch (SqlException exc)
            {
                // Only SqlException is caught here; any other exception thrown by a helper passes
                // out of Initialize after finally closes the connection.
                ex = exc;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                    conn.Close();
            }
            // Returned after a SqlException was caught; success returns true inside the try.
            return false;
        }
        #region 添加客户
        /// <summary>
        /// Inserts every row of dataSet.Tables[0] into Customer on the caller's open connection,
        /// with no transaction. It throws on failure, which is how SendData and Initialize learn
        /// that the insert failed.
        /// </summary>
        private void InsertCustomer(SqlConnection conn, DataSet dataSet, System.Exception ex)
        {
            try
            {
                // Called before the adapter is built; SqlDataAdapter.Update decides per row by its
                // RowState, running the insert command for Added rows and skipping Unchanged ones.
                DataEngine.ChangeRowState(dataSet);
                SqlCommand cmd = DataEngine.CreateCommand(conn, INSERTCUSTOMER_CMD, null, false);

                // The fourth argument is the source column: for each row, Update copies that
                // column's value into the parameter, so every named column must exist in
                // Tables[0].
                cmd.Parameters.Add("@ID_Customer", SqlDbType.UniqueIdentifier, 16, "ID_Customer");
                cmd.Parameters.Add("@No_Customer", SqlDbType.NVarChar, 64, "No_Customer");
                cmd.Parameters.Add("@ShortName_Customer", SqlDbType.NVarChar, 16, "ShortName_Customer");
                cmd.Parameters.Add("@Name_Customer", SqlDbType.NVarChar, 64, "Name_Customer");
                cmd.Parameters.Add("@RegistedAddress_Customer", SqlDbType.NVarChar, 256, "RegistedAddress_Customer");
                cmd.Parameters.Add("@Country_Customer", SqlDbType.Int, 4, "Country_Customer");
                cmd.Parameters.Add("@PostalCode_Customer", SqlDbType.NVarChar, 32, "PostalCode_Customer");
                cmd.Parameters.Add("@Type_Customer", SqlDbType.NVarChar, 64, "Type_Customer");
                cmd.Parameters.Add("@IsGeneric_Customer", SqlDbType.Bit, 1, "IsGeneric_Customer");
                cmd.Parameters.Add("@PayLimitCurrency", SqlDbType.NVarChar, 64, "PayLimitCurrency");
                cmd.Parameters.Add("@PayLimit_Customer", SqlDbType.Decimal, 9, "PayLimit_Customer");
                cmd.Parameters.Add("@GetMethod_Customer", SqlDbType.NVarChar, 64, "GetMethod_Customer");
                cmd.Parameters.Add("@CreateDate_Customer", SqlDbType.DateTime, 8, "CreateDate_Customer");
                cmd.Parameters.Add("@SendAddr_Customer", SqlDbType.NVarChar, 256, "SendAddr_Customer");
                cmd.Parameters.Add("@Comment_Customer", SqlDbType.NVarChar, 256, "Comment_Customer");
                cmd.Parameters.Add("@Industry_Customer", SqlDbType.NVarChar, 64, "Industry_Customer");
                cmd.Parameters.Add("@Zone_Customer", SqlDbType.NVarChar, 64, "Zone_Customer");
                cmd.Parameters.Add("@Source_Customer", SqlDbType.NVarChar, 64, "Source_Customer");
                cmd.Parameters.Add("@Level_Customer", SqlDbType.NVarChar, 64, "Level_Customer");
                cmd.Parameters.Add("@Bank_Customer", SqlDbType.NVarChar, 64, "Bank_Customer");
                cmd.Parameters.Add("@Account_Customer", SqlDbType.NVarChar, 64, "Account_Customer");
                cmd.Parameters.Add("@RevenueRegisterNo_Customer", SqlDbType.NVarChar, 64, "RevenueRegisterNo_Customer");
                cmd.Parameters.Add("@SuspendDate_Customer", SqlDbType.DateTime, 8, "SuspendDate_Customer");
                cmd.Parameters.Add("@ToGetBalance_Customer", SqlDbType.Decimal, 9, "ToGetBalance_Customer");
                cmd.Parameters.Add("@PrePayBalance_Customer", SqlDbType.Decimal, 9, "PrePayBalance_Customer");
                cmd.Parameters.Add("@DunDate_Customer", SqlDbType.Int, 4, "DunDate_Customer");
                cmd.Parameters.Add("@LastModDate_Customer", SqlDbType.DateTime, 8, "LastModDate_Customer");

                // The builder only fills in commands that were left null, so the explicit
                // InsertCommand is kept. Rows in the Modified or Deleted state would need commands
                // that the builder cannot derive without a select command, so Update would throw
                // on them.
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.InsertCommand = cmd;
                SqlCommandBuilder builder = new SqlCommandBuilder(adapter);
                // Errors from this insert are passed on to SendData or Initialize, so a failed insert
                // is not reported as success, though in the Update path the delete has already run.
                adapter.Update(dataSet.Tables[0]);
            }
            catch (System.Exception exc)
            {
                ex = exc;
                // Rethrowing keeps the original stack trace and lets the caller's catch turn the
                // failure into a false result.
                throw;
            }
        }
        #endregion

        #region 添加产品
        /// <summary>
        /// Inserts every row of dataSet.Tables[0] into Product in the same way as InsertCustomer:
        /// no transaction, one insert per Added row, and any error rethrown to the caller.
        /// </summary>
        private void InsertProduct(SqlConnection conn, DataSet dataSet, System.Exception ex)
        {
            try
            {
                DataEngine.ChangeRowState(dataSet);
                SqlCommand cmd = DataEngine.CreateCommand(conn, INSERTPRODUCT_CMD, null, false);

                cmd.Parameters.Add("@ID_Product", SqlDbType.UniqueIdentifier, 16, "ID_Product");
                cmd.Parameters.Add("@No_Product", SqlDbType.NVarChar, 64, "No_Product");
                cmd.Parameters.Add("@Name_Product", SqlDbType.NVarChar, 64, "Name_Product");
                cmd.Parameters.Add("@Unit_Product", SqlDbType.NVarChar, 64, "Unit_Product");
                cmd.Parameters.Add("@InvoiceName_Product", SqlDbType.NVarChar, 64, "InvoiceName_Product");
                cmd.Parameters.Add("@Type_Product", SqlDbType.NVarChar, 64, "Type_Product");
                cmd.Parameters.Add("@Currency_Product", SqlDbType.NVarChar, 64, "Currency_Product");
                cmd.Parameters.Add("@Price_Product", SqlDbType.Decimal, 9, "Price_Product");
                cmd.Parameters.Add("@Property_Product", SqlDbType.NVarChar, 64, "Property_Product");
                cmd.Parameters.Add("@Source_Product", SqlDbType.NVarChar, 64, "Source_Product");
                cmd.Parameters.Add("@Comment_Product", SqlDbType.NVarChar, 256, "Comment_Product");
                // For DateTime the size argument does not limit the value; what matters here is
                // the source column binding.
                cmd.Parameters.Add("@CreateDate_Product", SqlDbType.DateTime, 9, "CreateDate_Product");
                cmd.Parameters.Add("@SuspendDate_Product", SqlDbType.DateTime, 9, "SuspendDate_Product");
                cmd.Parameters.Add("@BarCode_Product", SqlDbType.NVarChar, 64, "BarCode_Product");
                cmd.Parameters.Add("@Quantity_Product", SqlDbType.Decimal, 9, "Quantity_Product");


                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.InsertCommand = cmd;
                SqlCommandBuilder builder = new SqlCommandBuilder(adapter);
                adapter.Update(dataSet.Tables[0]);
            }
            catch (System.Exception exc)
            {
                ex = exc;
                throw;
            }
        }
        #endregion

        #region 添加票据类型
        /// <summary>
        /// Inserts the rows of dataSet.Tables[0] into BillType. It is reached only from Initialize,
        /// right after all bill types were deleted, so every row goes in as new.
        /// </summary>
        private void InsertBillType(SqlConnection conn, DataSet dataSet, System.Exception ex)
        {
            try
            {
                DataEngine.ChangeRowState(dataSet);
                SqlCommand cmd = DataEngine.CreateCommand(conn, INSERTBILLTYPE_CMD, null, false);

                cmd.Parameters.Add("@Type_BillType", SqlDbType.NVarChar, 64, "Type_BillType");
                cmd.Parameters.Add("@Value_BillType", SqlDbType.Int, 4, "Value_BillType");
                cmd.Parameters.Add("@Name_BillType", SqlDbType.NVarChar, 64, "Name_BillType");


                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.InsertCommand = cmd;
                SqlCommandBuilder builder = new SqlCommandBuilder(adapter);
                adapter.Update(dataSet.Tables[0]);
            }
            catch (System.Exception exc)
            {
                ex = exc;
                throw;
            }
        }
        #endregion

        #region 销售单
        /// <summary>
        /// Writes a sale bill: header rows from dataSet.Tables[0], then line rows from
        /// dataSet.Tables[1], both inside one transaction. A bill with three lines therefore sends
        /// one header insert and three line inserts before the commit. On any error the rollback is
        /// called and the exception is rethrown.
        /// </summary>
        private void InsertSaleBill(SqlConnection conn, DataSet dataSet, System.Exception ex)
        {
            SqlTransaction Tran = null;
            // Called before the transaction begins, so a failure here leaves nothing to roll back
            // and goes straight to the caller.
            DataEngine.ChangeRowState(dataSet);
            try
            {
                // The transaction is passed to every command created afterwards; SqlClient rejects
                // a command on a connection with an open transaction unless the command is
                // enlisted in it.
                Tran = DataEngine.Begin(conn,true);
                SqlCommand cmd = DataEngine.CreateCommand(conn, INSERTSALEBILL_CMD, Tran, true);

                cmd.Parameters.Add("@ID_SaleBill", SqlDbType.UniqueIdentifier, 16, "ID_SaleBill");
                cmd.Parameters.Add("@No_SaleBill", SqlDbType.NVarChar, 64, "No_SaleBill");
                cmd.Parameters.Add("@Date_SaleBill", SqlDbType.DateTime, 9, "Date_SaleBill");
                cmd.Parameters.Add("@TaxCurrency_SaleBill", SqlDbType.NVarChar, 64, "TaxCurrency_SaleBill");
                cmd.Parameters.Add("@Currency_SaleBill", SqlDbType.NVarChar, 64, "Currency_SaleBill");
                cmd.Parameters.Add("@AssessDate_SaleBill", SqlDbType.DateTime, 9, "AssessDate_SaleBill");
                cmd.Parameters.Add("@CreateDate_SaleBill", SqlDbType.DateTime, 9, "CreateDate_SaleBill");
                cmd.Parameters.Add("@LastModDate_SaleBill", SqlDbType.DateTime, 9, "LastModDate_SaleBill");
                cmd.Parameters.Add("@Amount_SaleBill", SqlDbType.Decimal, 9, "Amount_SaleBill");
                cmd.Parameters.Add("@GoodsAmount_SaleBill", SqlDbType.Decimal, 9, "GoodsAmount_SaleBill");
                cmd.Parameters.Add("@TaxAmount_SaleBill", SqlDbType.Decimal, 9, "TaxAmount_SaleBill");
                cmd.Parameters.Add("@Principal_SaleBill", SqlDbType.NVarChar, 64, "Principal_SaleBill");
                cmd.Parameters.Add("@OutStatus_SaleBill", SqlDbType.NVarChar, 64, "OutStatus_SaleBill");

                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.InsertCommand = cmd;
                SqlCommandBuilder builder = new SqlCommandBuilder(adapter);
                // Header rows are written before the lines, and both use the same open
                // transaction.
                adapter.Update(dataSet.Tables[0]);

                // The same cmd and adapter variables are reused for the line table, bound to a new
                // command text and new source columns.
                cmd = DataEngine.CreateCommand(conn, INSERTSALEBILLPRODUCT_CMD, Tran, true);

                cmd.Parameters.Add("@ID_SaleBillProduct", SqlDbType.UniqueIdentifier, 16, "ID_SaleBillProduct");
                cmd.Parameters.Add("@No_SaleBillProduct", SqlDbType.NVarChar, 64, "No_SaleBillProduct");
                cmd.Parameters.Add("@ID_SaleBill", SqlDbType.UniqueIdentifier, 16, "ID_SaleBill");
                cmd.Parameters.Add("@Type_FromBill", SqlDbType.Int, 4, "Type_FromBill");
                cmd.Parameters.Add("@No_FromBill", SqlDbType.NVarChar, 64, "No_FromBill");
                cmd.Parameters.Add("@No_FromBillProduct", SqlDbType.NVarChar, 64, "No_FromBillProduct");
                cmd.Parameters.Add("@No_Product", SqlDbType.NVarChar, 64, "No_Product");
                cmd.Parameters.Add("@Name_Product", SqlDbType.NVarChar, 64, "Name_Product");
                cmd.Parameters.Add("@Quantity_SaleBillProduct", SqlDbType.Decimal, 9, "Quantity_SaleBillProduct");
                cmd.Parameters.Add("@UnitPrice_SaleBillProduct", SqlDbType.Decimal, 9, "UnitPrice_SaleBillProduct");
                cmd.Parameters.Add("@ID_IndentBillOnNet", SqlDbType.UniqueIdentifier, 16, "ID_IndentBillOnNet");

                adapter = new SqlDataAdapter();
                adapter.InsertCommand = cmd;
                builder = new SqlCommandBuilder(adapter);
                // Each line row carries its own ID_SaleBill column, which must match a header
                // written above; that value comes from the row and is not copied from the header.
                adapter.Update(dataSet.Tables[1]);

                // The transaction is committed through the line command's Transaction property
                // once both tables are written.
                DataEngine.Commit(cmd.Transaction,true);
            }
            catch (System.Exception exc)
            {
                ex = exc;
                // RollBack is given no transaction argument; the throw that follows still makes
                // SendData or Initialize report failure.
                DataEngine.RollBack();
                throw;
            }
        }
        #endregion

        #region 销售退货
        /// <summary>
        /// Writes a sale return bill the same way as InsertSaleBill: headers from Tables[0], lines
        /// from Tables[1], one transaction, with rollback and rethrow on error.
        /// </summary>
        private void InsertSaleRtnBill(SqlConnection conn, DataSet dataSet, System.Exception ex)
        {
            SqlTransaction Tran = null;
            DataEngine.ChangeRowState(dataSet);
            try
            {
                Tran = DataEngine.Begin(conn, true);
                SqlCommand cmd = DataEngine.CreateCommand(conn, INSERTSALERTNBILL_CMD, Tran, true);

                cmd.Parameters.Add("@ID_SaleRtnBill", SqlDbType.UniqueIdentifier, 16, "ID_SaleRtnBill");
                cmd.Parameters.Add("@No_SaleRtnBill", SqlDbType.NVarChar, 64, "No_SaleRtnBill");
                cmd.Parameters.Add("@Date_SaleRtnBill", SqlDbType.DateTime, 9, "Date_SaleRtnBill");
                cmd.Parameters.Add("@AssessDate_SaleRtnBill", SqlDbType.DateTime, 9, "AssessDate_SaleRtnBill");
                cmd.Parameters.Add("@CreateDate_SaleRtnBill", SqlDbType.DateTime, 9, "CreateDate_SaleRtnBill");
                cmd.Parameters.Add("@LastModDate_SaleRtnBill", SqlDbType.DateTime, 9, "LastModDate_SaleRtnBill");
                cmd.Parameters.Add("@Principal_SaleRtnBill", SqlDbType.NVarChar, 64, "Principal_SaleRtnBill");

                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.InsertCommand = cmd;
                SqlCommandBuilder builder = new SqlCommandBuilder(adapter);
                adapter.Update(dataSet.Tables[0]);

                cmd = DataEngine.CreateCommand(conn, INSERTSALERTNBILLPRODUCT_CMD, Tran, true);

                cmd.Parameters.Add("@ID_SaleRtnBillProduct", SqlDbType.UniqueIdentifier, 16, "ID_SaleRtnBillProduct");
                cmd.Parameters.Add("@No_SaleRtnBillProduct", SqlDbType.NVarChar, 64, "No_SaleRtnBillProduct");
                cmd.Parameters.Add("@ID_SaleRtnBill", SqlDbType.UniqueIdentifier, 16, "ID_SaleRtnBill");
                cmd.Parameters.Add("@Type_FromBill", SqlDbType.Int, 4, "Type_FromBill");
                cmd.Parameters.Add("@No_FromBill", SqlDbType.NVarChar, 64, "No_FromBill");
                cmd.Parameters.Add("@No_FromBillProduct", SqlDbType.NVarChar, 64, "No_FromBillProduct");
                cmd.Parameters.Add("@No_Product", SqlDbType.NVarChar, 64, "No_Product");
                cmd.Parameters.Add("@Name_Product", SqlDbType.NVarChar, 64, "Name_Product");
                cmd.Parameters.Add("@Quantity_SaleRtnBillProduct", SqlDbType.Decimal, 9, "Quantity_SaleRtnBillProduct");
                cmd.Parameters.Add("@ID_IndentBillOnNet", SqlDbType.UniqueIdentifier, 16, "ID_IndentBillOnNet");

                adapter = new SqlDataAdapter();
                adapter.InsertCommand = cmd;
                builder = new SqlCommandBuilder(adapter);
                // Line rows bind Quantity_SaleRtnBillProduct and no unit price, so the DataTable
                // only needs the columns listed above.
                adapter.Update(dataSet.Tables[1]);

                DataEngine.Commit(cmd.Transaction, true);
            }
            catch (System.Exception exc)
            {
                ex = exc;
                DataEngine.RollBack();
                throw;
            }
        }
        #endregion

        #region 销售出库
        /// <summary>
        /// Writes an out-depot bill from Tables[0] and its lines from Tables[1] in one transaction.
        /// The insert texts delete any existing row with the same ID first, so resending an already
        /// written bill replaces it row by row.
        /// </summary>
        private void InsertSaleOutBill(SqlConnection conn, DataSet dataSet, System.Exception ex)
        {
            SqlTransaction Tran = null;
            DataEngine.ChangeRowState(dataSet);
            try
            {
                Tran = DataEngine.Begin(conn, true);
                SqlCommand cmd = DataEngine.CreateCommand(conn, INSERTSALEOUTDEPOTBILL_CMD, Tran, true);

                cmd.Parameters.Add("@ID_SaleOutDepotBill", SqlDbType.UniqueIdentifier, 16, "ID_SaleOutDepotBill");
                cmd.Parameters.Add("@No_SaleOutDepotBill", SqlDbType.NVarChar, 64, "No_SaleOutDepotBill");
                cmd.Parameters.Add("@Date_SaleOutDepotBill", SqlDbType.DateTime, 9, "Date_SaleOutDepotBill");
                cmd.Parameters.Add("@AssessDate_SaleOutDepotBill", SqlDbType.DateTime, 9, "AssessDate_SaleOutDepotBill");
                cmd.Parameters.Add("@CreateDate_SaleOutDepotBill", SqlDbType.DateTime, 9, "CreateDate_SaleOutDepotBill");
                cmd.Parameters.Add("@LastModDate_SaleOutDepotBill", SqlDbType.DateTime, 9, "LastModDate_SaleOutDepotBill");

                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.InsertCommand = cmd;
                SqlCommandBuilder builder = new SqlCommandBuilder(adapter);
                // Each Added header row runs the delete-and-insert batch once inside the
                // transaction, so a failure on a later row rolls back earlier replacements as
                // well.
                adapter.Update(dataSet.Tables[0]);

                cmd = DataEngine.CreateCommand(conn, INSERTSALEOUTDEPOTBILLPRODUCT_CMD, Tran, true);

                cmd.Parameters.Add("@ID_SaleOutDepotBillProduct", SqlDbType.UniqueIdentifier, 16, "ID_SaleOutDepotBillProduct");
                cmd.Parameters.Add("@No_SaleOutDepotBillProduct", SqlDbType.NVarChar, 64, "No_SaleOutDepotBillProduct");
                cmd.Parameters.Add("@ID_SaleOutDepotBill", SqlDbType.UniqueIdentifier, 16, "ID_SaleOutDepotBill");
                cmd.Parameters.Add("@Type_FromBill", SqlDbType.Int, 4, "Type_FromBill");
                cmd.Parameters.Add("@No_FromBill", SqlDbType.NVarChar, 64, "No_FromBill");
                cmd.Parameters.Add("@No_FromBillProduct", SqlDbType.NVarChar, 64, "No_FromBillProduct");
                cmd.Parameters.Add("@No_Product", SqlDbType.NVarChar, 64, "No_Product");
                cmd.Parameters.Add("@Name_Product", SqlDbType.NVarChar, 64, "Name_Product");
                cmd.Parameters.Add("@Quantity_SaleOutDepotBillProduct", SqlDbType.Decimal, 9, "Quantity_SaleOutDepotBillProduct");
                cmd.Parameters.Add("@ID_IndentBillOnNet", SqlDbType.UniqueIdentifier, 16, "ID_IndentBillOnNet");

                adapter = new SqlDataAdapter();
                adapter.InsertCommand = cmd;
                builder = new SqlCommandBuilder(adapter);
                adapter.Update(dataSet.Tables[1]);

                DataEngine.Commit(cmd.Transaction, true);
            }
            catch (System.Exception exc)
            {
                ex = exc;
                DataEngine.RollBack();
                throw;
            }
        }
        #endregion

        #region 快递送货
        /// <summary>
        /// Writes an express delivery header from Tables[0] and its detail rows from Tables[1] in
        /// one transaction. Each detail row links one delivery ID to one web order bill ID.
        /// </summary>
        private void InsertExpressDelivery(SqlConnection conn, DataSet dataSet, System.Exception ex)
        {
            SqlTransaction Tran = null;
            DataEngine.ChangeRowState(dataSet);
            try
            {
                Tran = DataEngine.Begin(conn, true);
                SqlCommand cmd = DataEngine.CreateCommand(conn, INSERTEXPRESSDELIVERY_CMD, Tran, true);

                cmd.Parameters.Add("@ID_ExpressDelivery", SqlDbType.UniqueIdentifier, 16, "ID_ExpressDelivery");
                cmd.Parameters.Add("@No_ExpressDelivery", SqlDbType.NVarChar, 64, "No_ExpressDelivery");
                cmd.Parameters.Add("@Date_ExpressDelivery", SqlDbType.DateTime, 9, "Date_ExpressDelivery");
                cmd.Parameters.Add("@Transporter_ExpressDelivery", SqlDbType.NVarChar, 64, "Transporter_ExpressDelivery");
                cmd.Parameters.Add("@ConsignTel_ExpressDelivery", SqlDbType.NVarChar, 64, "ConsignTel_ExpressDelivery");
                cmd.Parameters.Add("@Consignor_ExpressDelivery", SqlDbType.NVarChar, 64, "Consignor_ExpressDelivery");
                cmd.Parameters.Add("@AssessDate_ExpressDelivery", SqlDbType.DateTime, 9, "AssessDate_ExpressDelivery");
                cmd.Parameters.Add("@CreateDate_ExpressDelivery", SqlDbType.DateTime, 9, "CreateDate_ExpressDelivery");
                cmd.Parameters.Add("@LastModDate_ExpressDelivery", SqlDbType.DateTime, 9, "LastModDate_ExpressDelivery");

                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.InsertCommand = cmd;
                SqlCommandBuilder builder = new SqlCommandBuilder(adapter);
                adapter.Update(dataSet.Tables[0]);

                cmd = DataEngine.CreateCommand(conn, INSERTEXPRESSDELIVERYDETAIL_CMD, Tran, true);

                cmd.Parameters.Add("@ID_ExpressDeliveryDetail", SqlDbType.UniqueIdentifier, 16, "ID_ExpressDeliveryDetail");
                cmd.Parameters.Add("@ID_ExpressDelivery", SqlDbType.UniqueIdentifier, 16, "ID_ExpressDelivery");
                // Only three columns are bound, so Tables[1] can be a bare link table of detail
                // ID, delivery ID and bill ID.
                cmd.Parameters.Add("@ID_IndentBillOnNet", SqlDbType.UniqueIdentifier, 16, "ID_IndentBillOnNet");
                
                adapter = new SqlDataAdapter();
                adapter.InsertCommand = cmd;
                builder = new SqlCommandBuilder(adapter);
                adapter.Update(dataSet.Tables[1]);

                DataEngine.Commit(cmd.Transaction, true);
            }
            catch (System.Exception exc)
            {
                ex = exc;
                DataEngine.RollBack();
                throw;
            }

        }
        #endregion

        /// <summary>
        /// For each row of table, sets the assessor and assess date of the web order bill named by
        /// IDObject_UpdateList from the row's delete user and delete date. All rows run in one
        /// transaction: any failure rolls back every row and returns false, and an empty table
        /// commits nothing and returns true.
        /// </summary>
        public bool UpdateIndentBillOnNetByDisable(DataTable table, System.Exception ex)
        {
            SqlConnection conn = new SqlConnection(_SqlConnectString);
            SqlTransaction tran = null;
            try
            {
                // The transaction is opened on the same connection before any command exists, so
                // every update below can be enlisted in it.
                conn.Open(); tran = conn.BeginTransaction();
                // One command object is reused for every row; only its parameters change between
                // iterations.
                SqlCommand comm = conn.CreateCommand();
                comm.Transaction = tran;
                foreach (DataRow table_row in table.Rows)
                {
                    comm.CommandText = "update IndentBillOnNet set ID_Assessor = @ID_Assessor , AssessDate_IndentBillOnNet = @AssessDate_IndentBillOnNet where ID_IndentBillOnNet = @ID_IndentBillOnNet";
                    // AddWithValue appends, so without this clear a second row would add duplicate
                    // parameter names and the command would fail.
                    comm.Parameters.Clear();
                    // Parameter names are bound by name here, so the order of these three calls
                    // does not matter.
                    comm.Parameters.AddWithValue("@ID_IndentBillOnNet", table_row["IDObject_UpdateList"]);
                    comm.Parameters.AddWithValue("@ID_Assessor", table_row["DeleteUser_IndentBillOnNet"]);
                    comm.Parameters.AddWithValue("@AssessDate_IndentBillOnNet", table_row["DeleteDate_IndentBillOnNet"]);
                    comm.ExecuteNonQuery();
                }
                // Commit happens only after every row succeeded; returning inside try still runs
                // the finally block that closes the connection.
                tran.Commit();
                return true;
            }
            catch (System.Exception exc)
            {
                ex = exc;
                // tran is still null if Open or BeginTransaction threw, and then there is nothing
                // to roll back.
                if (tran != null)
                    tran.Rollback();
                return false;
            }
            finally
            {
                // Closing runs on both the success and the failure path.
                if (conn.State == ConnectionState.Open)
                    conn.Close();
            }
        }

        #endregion
    }
}
