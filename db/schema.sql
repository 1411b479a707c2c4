-- The online-order database that Response.cs keeps in step (SQL Server, one batch).
CREATE TABLE Customer (ID_Customer uniqueidentifier NOT NULL PRIMARY KEY, No_Customer nvarchar(64), ShortName_Customer nvarchar(16), Name_Customer nvarchar(64),
	RegistedAddress_Customer nvarchar(256), Country_Customer int, PostalCode_Customer nvarchar(32), Type_Customer nvarchar(64), IsGeneric_Customer bit,
	PayLimitCurrency nvarchar(64), PayLimit_Customer decimal(18,4), GetMethod_Customer nvarchar(64), CreateDate_Customer datetime, SendAddr_Customer nvarchar(256),
	Comment_Customer nvarchar(256), Industry_Customer nvarchar(64), Zone_Customer nvarchar(64), Source_Customer nvarchar(64), Level_Customer nvarchar(64),
	Bank_Customer nvarchar(64), Account_Customer nvarchar(64), RevenueRegisterNo_Customer nvarchar(64), SuspendDate_Customer datetime,
	ToGetBalance_Customer decimal(18,4), PrePayBalance_Customer decimal(18,4), DunDate_Customer int, LastModDate_Customer datetime)
CREATE TABLE Product (ID_Product uniqueidentifier NOT NULL PRIMARY KEY, No_Product nvarchar(64), Name_Product nvarchar(64), Unit_Product nvarchar(64),
	InvoiceName_Product nvarchar(64), Type_Product nvarchar(64), Currency_Product nvarchar(64), Price_Product decimal(18,4), Property_Product nvarchar(64),
	Source_Product nvarchar(64), Comment_Product nvarchar(256), CreateDate_Product datetime, SuspendDate_Product datetime, BarCode_Product nvarchar(64),
	Quantity_Product decimal(18,4))
CREATE TABLE BillType (Type_BillType nvarchar(64), Value_BillType int, Name_BillType nvarchar(64))
CREATE TABLE SaleBill (ID_SaleBill uniqueidentifier NOT NULL PRIMARY KEY, No_SaleBill nvarchar(64), Date_SaleBill datetime, TaxCurrency_SaleBill nvarchar(64),
	Currency_SaleBill nvarchar(64), AssessDate_SaleBill datetime, CreateDate_SaleBill datetime, OutStatus_SaleBill nvarchar(64))
CREATE TABLE SaleBillProduct (ID_SaleBillProduct uniqueidentifier NOT NULL PRIMARY KEY, No_SaleBillProduct nvarchar(64), ID_SaleBill uniqueidentifier,
	Type_FromBill int, No_FromBill nvarchar(64), No_FromBillProduct nvarchar(64), No_Product nvarchar(64), Name_Product nvarchar(64),
	Quantity_SaleBillProduct decimal(18,4), UnitPrice_SaleBillProduct decimal(18,4), ID_IndentBillOnNet uniqueidentifier)
CREATE TABLE SaleRtnBill (ID_SaleRtnBill uniqueidentifier NOT NULL PRIMARY KEY, No_SaleRtnBill nvarchar(64), Date_SaleRtnBill datetime,
	AssessDate_SaleRtnBill datetime, CreateDate_SaleRtnBill datetime, Principal_SaleRtnBill nvarchar(64), LastModDate_SaleRtnBill datetime)
CREATE TABLE SaleRtnBillProduct (ID_SaleRtnBillProduct uniqueidentifier NOT NULL PRIMARY KEY, No_SaleRtnBillProduct nvarchar(64), ID_SaleRtnBill uniqueidentifier,
	Type_FromBill int, No_FromBill nvarchar(64), No_FromBillProduct nvarchar(64), No_Product nvarchar(64), Name_Product nvarchar(64),
	Quantity_SaleRtnBillProduct decimal(18,4), ID_IndentBillOnNet uniqueidentifier)
CREATE TABLE SaleOutDepotBill (ID_SaleOutDepotBill uniqueidentifier NOT NULL PRIMARY KEY, No_SaleOutDepotBill nvarchar(64), Date_SaleOutDepotBill datetime,
	AssessDate_SaleOutDepotBill datetime, CreateDate_SaleOutDepotBill datetime, LastModDate_SaleOutDepotBill datetime)
CREATE TABLE SaleOutDepotBillProduct (ID_SaleOutDepotBillProduct uniqueidentifier NOT NULL PRIMARY KEY, No_SaleOutDepotBillProduct nvarchar(64),
	ID_SaleOutDepotBill uniqueidentifier, Type_FromBill int, No_FromBill nvarchar(64), No_FromBillProduct nvarchar(64), No_Product nvarchar(64),
	Name_Product nvarchar(64), Quantity_SaleOutDepotBillProduct decimal(18,4), ID_IndentBillOnNet uniqueidentifier)
CREATE TABLE ExpressDelivery (ID_ExpressDelivery uniqueidentifier NOT NULL PRIMARY KEY, No_ExpressDelivery nvarchar(64), Date_ExpressDelivery datetime,
	Transporter_ExpressDelivery nvarchar(64), ConsignTel_ExpressDelivery nvarchar(64), Consignor_ExpressDelivery nvarchar(64),
	CreateDate_ExpressDelivery datetime, LastModDate_ExpressDelivery datetime, AssessDate_ExpressDelivery datetime)
CREATE TABLE ExpressDeliveryDetail (ID_ExpressDeliveryDetail uniqueidentifier NOT NULL PRIMARY KEY, ID_ExpressDelivery uniqueidentifier,
	ID_IndentBillOnNet uniqueidentifier)
CREATE TABLE CustomerAccount (ID_CustomerAccount uniqueidentifier NOT NULL PRIMARY KEY, ID_Customer uniqueidentifier, Name_CustomerAccount nvarchar(64))
CREATE TABLE IndentBillOnNet (ID_IndentBillOnNet uniqueidentifier NOT NULL PRIMARY KEY, ID_CustomerAccount uniqueidentifier,
	CreateDate_IndentBillOnNet datetime, ID_Assessor uniqueidentifier, AssessDate_IndentBillOnNet datetime, FeedbackComment_IndentBillOnNet nvarchar(256),
	Disable_IndentBillOnNet bit NOT NULL DEFAULT 0)
CREATE TABLE IndentBillOnNetProduct (ID_IndentBillOnNet uniqueidentifier NOT NULL, ID_Product uniqueidentifier NOT NULL,
	Comment_IndentBillOnNetProduct nvarchar(256), PRIMARY KEY (ID_IndentBillOnNet, ID_Product))
