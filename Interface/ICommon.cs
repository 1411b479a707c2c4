using System;
using System.Data;

namespace ZalriLor.Interface
{
	/// <summary>
	/// What the back-office system calls over remoting to keep the online database in step.
	/// </summary>
	public interface ICommon
	{
		bool SendData(Guid ObjID, UpdateType type, UpdateState status, DataSet dataSet, System.Exception ex);
		bool SendDataProduct(Guid ObjID, UpdateType type, UpdateState status, DataSet dataSetProduct, System.Exception ex);
		DataSet GetData(Guid IndentBillOnNetID, System.Exception ex);
		bool Initialize(UpdateType type, DataSet dataSet, System.Exception ex);
		bool UpdateIndentBillOnNetByDisable(DataTable table, System.Exception ex);
	}

	public enum UpdateType
	{
		Customer, Product, IndentBill, SaleBill, SaleRtnBill, SaleOutBill, ExpressDelivery, ProductStock, BillType
	}

	public enum UpdateState
	{
		New, Update, Delete, AuditSend, UnAudit, Disable
	}
}
