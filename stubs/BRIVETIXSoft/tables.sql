-- Stand-in for the back-office program's SQL Server tables, as SQLite: only the columns that the
-- tool reads and writes. The same layout serves the single-shop edition's Master.dat and the shop
-- till's EEEData.dat, which read these tables' columns too; there BA_ProductSKU.StockQuantity holds
-- the stock and the IsActive flags hold Jet's -1 for true.
create table BA_Location(LocationSID int primary key, LocationID nvarchar(10), LocationName nvarchar(50), IsActive bit);
create table BA_Category(CategorySID int primary key, CategoryName nvarchar(50), ParentSID int, SizeGroupSID int, VIPDiscount real, LastModifiedDate datetime);
create table BA_Brand(BrandSID int primary key, BrandName nvarchar(50), ImportDiscount real, LastModifiedDate datetime);
create table BA_Season(SeasonSID int primary key, SeasonName nvarchar(50), YearName nvarchar(10), LastModifiedDate datetime);
create table BA_Supplier(SupplierSID int primary key, SupplierName nvarchar(50), Linkman nvarchar(20), Address nvarchar(100),
    Telephone varchar(20), Mobilephone varchar(20), Fax varchar(20), BandName nvarchar(50), BandAccountCode varchar(50),
    Reamrk nvarchar(100), LastModifiedDate datetime);
create table BA_Color(ColorID varchar(10), ColorName nvarchar(20), LastModifiedDate datetime);
create table BA_Size(SizeID varchar(10), SizeName nvarchar(20), Sequence int, LastModifiedDate datetime);
create table BA_Unit(UnitName nvarchar(4), Sequence int, LastModifiedDate datetime);
create table BA_VIPLevel(VipLevelSID smallint primary key, VipLevelName nvarchar(20), UnitiveDiscount real, UpgradePoint int,
    CreditRate real, LastModifiedDate datetime);
create table BA_VIP(VIPSID int primary key, VIPCode varchar(20), VIPName nvarchar(20), Telephone varchar(20), TotalPrice decimal(18,2),
    TotalCredit int, ValueCardPrice decimal(18,2), VipLevelSID smallint, BirthYear int, Birthday varchar(10), IsLunarBirth bit,
    IsMan bit, EffectiveDate datetime, ExpiryDate datetime, ThisYearBirthday datetime, LastConsumedDate datetime,
    Remark nvarchar(50), QQ varchar(20), LocationSID int, IsActive bit, LastModifiedDate datetime);
create table SS_VIPTransDetail(BillSID int, BillDate varchar(10), BillCode varchar(20), TranType int, VIPSID int, Credit int,
    Price decimal(18,2), Remark nvarchar(50), LocationSID int, UserSID int, LastModifiedDate datetime);
create table SS_ValueCardTransDetail(BillSID int, BillDate varchar(10), BillCode varchar(20), ValueCardSID int, VIPSID int,
    Price decimal(18,2), Remark nvarchar(50), LocationSID int, UserSID int, LastModifiedDate datetime);
create table BA_Product(ProductSID int primary key, ProductID varchar(20), ProductName nvarchar(50), Unit nvarchar(4),
    CategorySID int, BrandSID int, SeasonSID int, SupplierSID int, TagPrice decimal(18,2), TradePrice decimal(18,2),
    VIPPrice decimal(18,2), ImportPrice decimal(18,2), Discount real, Price decimal(18,2), UnitCost decimal(18,2),
    RefCost decimal(18,2), IsActive bit, IsOnSale bit, Material nvarchar(50), Remark nvarchar(50), UserSID int, VIPCredit int,
    IsPhoto bit, LastModifiedDate datetime);
create table BA_ProductSKU(SKUSID int primary key, ProductSID int, ProductSKU varchar(30), BarCode varchar(30),
    ColorName nvarchar(20), SizeName nvarchar(20), MinStock int, IsActive bit, StockQuantity int, LastModifiedDate datetime);
create table SS_LocationStockList(LocationSID int, SKUSID int, ProductSID int, StockQuantity int, UnitCost decimal(18,2),
    LastModifiedDate datetime);
create table SS_LocationProductRef(LocationSID int, ProductSID int);
create table BA_ProductPhoto(ProductSID int, Photo image, LastModifiedDate datetime);
create table TS_ImportTransDetail(BillSID int, ProductSID int, SKUSID int, Quantity int);
create table TS_StockTransferDetail(BillSID int, ProductSID int, SKUSID int, Quantity int);
create table TS_StockTransDetail(BillSID int, ProductSID int, SKUSID int, Quantity int);
create table TS_StockCheckDetail(BillSID int, ProductSID int, SKUSID int, Quantity int);
create table TS_SaleTransDetail(BillSID int, ProductSID int, SKUSID int, Quantity int);
-- A category (SID1) with its parent, grandparent and great-grandparent (SID2 to SID4).
create view vw_Category as
select a.CategorySID as SID1, b.CategorySID as SID2, c.CategorySID as SID3, d.CategorySID as SID4
from BA_Category a left join BA_Category b on a.ParentSID=b.CategorySID
left join BA_Category c on b.ParentSID=c.CategorySID
left join BA_Category d on c.ParentSID=d.CategorySID;
