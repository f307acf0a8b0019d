/*
 * Tests for importing a source database into the back office: DBImport with its per-kind switches,
 * DBImportFPOS for till files, the SKU stock set exported to a spreadsheet, and the import window.
 * NewImport builds a DBImport on the Source() file, with categories and products always on and
 * every other kind following one flag. Each test seeds the target with Run, may alter the source
 * through Program.Run, calls BeginTrans and reads tables back as ordered strings. Tables lists the
 * tables whose row counts are compared all at once.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using IxridexLib.Controls;
using IxridexLib.Function;
using Xunit;

namespace AlbeVo.Tests
{
    public class ImportTests : BackOffice
    {
        /// <summary>
        /// The order matters because the till test compares counts position by position.
        /// </summary>
        private static readonly string[] Tables =
        {
            "BA_Category", "BA_Brand", "BA_Season", "BA_Supplier", "BA_Color", "BA_Size", "BA_Unit", "BA_VIPLevel", "BA_VIP",
            "SS_VIPTransDetail", "SS_ValueCardTransDetail", "BA_Product", "BA_ProductSKU", "SS_LocationStockList"
        };

        private DBImport NewImport(bool all)
        {
            DBImport db = new DBImport();
            db.Mdbfile = Source();
            db.IsCategory = db.IsPorduct = true;
            // Here `all` decides brands, seasons, suppliers, colors, sizes, units and VIPs.
            db.IsBrand = db.IsSeason = db.IsSupplier = db.IsColor = db.IsSize = db.IsUnit = db.IsVIP = all;
            return db;
        }

        [Fact]
        public void StartUpListsTheActiveShopsThroughTheBackOfficeConfig()
        {
            // The fourth value is the active flag. Shop 003 has 0 and is left out, and
            // LocationName joins code and name.
            Run("insert into BA_Location values(1,'001','总店',1),(2,'002','分店',1),(3,'003','旧店',0)");
            Assert.Equal(new[] { "001 总店", "002 分店" }, Basic.GetActiveLocSet().Rows.Cast<DataRow>().Select(r => (string)r["LocationName"]));

            using (frmImport form = new frmImport())
            {
                form.Show();
                Assert.Equal(0, form.Icon.ToBitmap().GetPixel(8, 8).A); // the blank placeholder icon from the resources
                ComboBox shops = (ComboBox)form.Controls.Find("cboLocation", true)[0];
                Assert.Equal(2, shops.Items.Count);
                Assert.True(form.Controls.Find("btnOK", true)[0].Enabled);
            }

            // With the file at Exe moved aside the same lookup gives null. The finally block moves
            // it back so later tests still find it.
            File.Move(Exe, Exe + ".hidden");
            try
            {
                Assert.Null(Basic.GetActiveLocSet());
            }
            finally
            {
                File.Move(Exe + ".hidden", Exe);
            }
        }

        [Fact]
        public void ImportCopiesEveryKindOfDataOnce()
        {
            // The target starts with categories 5 and 7, where 7's parent 99 does not exist, and
            // VIP level 1. The source then gains Jeans under Men’s and a product 3 in Jeans copied
            // from product 1 with brand 2.
            Run("insert into BA_Location values(1,'001','总店',1),(2,'002','分店',1);" +
                "insert into BA_Category(CategorySID,CategoryName,ParentSID) values(5,'Root',0),(7,'Orphan',99);" +
                "insert into BA_VIPLevel(VipLevelSID,VipLevelName) values(1,'普卡')");
            // A parent and a brand whose names have an apostrophe are found again in their stored form (’).
            BRIVETIXSoft.Program.Run(Source(), "insert into BA_Category(CategorySID,CategoryName,ParentSID) values(5,'Men''s',4),(6,'Jeans',5);" +
                "insert into BA_Product select 3,'P003',ProductName,Unit,6,2,1,1,TagPrice,TradePrice,VIPPrice,ImportPrice,Discount,Price,UnitCost,RefCost,IsActive," +
                "IsOnSale,Material,Remark,UserSID,VIPCredit,IsPhoto,LastModifiedDate from BA_Product where ProductSID=1;" +
                "insert into BA_ProductSKU select 4,3,'P003-01-S',BarCode,ColorName,SizeName,MinStock,IsActive,StockQuantity,LastModifiedDate from BA_ProductSKU where SKUSID=1;" +
                "update BA_ProductSKU set MinStock=null where SKUSID=1");
            // Shop 2 is the one the VIPs and their bill rows are assigned to below.
            DBImport db = NewImport(true);
            db.LocationSID = 2;
            // The largest target SID is 7, so the six source categories become 8 to 13 (T恤 11,
            // Men’s 12, Jeans 13). Men’s lands under 10 and Jeans under 12, while the orphan's
            // parent 99 becomes 5.
            Assert.True(db.BeginTrans());

            // New categories number on from the largest SID, parents mapped by name; FixCategory
            // moves the orphan under the smallest SID.
            Assert.Equal(new[] { "Root 0", "Orphan 5", "服装 0", "上衣 8", "裤子 8", "T恤 9", "Men’s 10", "Jeans 12" },
                Column("select CategoryName +' '+ ParentSID from BA_Category order by CategorySID"));
            Assert.Equal(new[] { "BrandA", "O’Neil" }, Column("select BrandName from BA_Brand order by BrandSID"));
            Assert.Equal(new[] { "春季 2026" }, Column("select SeasonName +' '+ YearName from BA_Season"));
            Assert.Equal(new[] { "SupA Li 789" }, Column("select SupplierName +' '+ Linkman +' '+ Fax from BA_Supplier"));
            Assert.Equal(new[] { "01 红" }, Column("select ColorID +' '+ ColorName from BA_Color"));
            Assert.Equal(new[] { "S 小 1" }, Column("select SizeID +' '+ SizeName +' '+ Sequence from BA_Size"));
            Assert.Equal(new[] { "件 1" }, Column("select UnitName +' '+ Sequence from BA_Unit"));
            // The source level's SID is taken by another level: it and its members get a new one.
            Assert.Equal(new[] { "1 普卡", "2 金卡" }, Column("select VipLevelSID +' '+ VipLevelName from BA_VIPLevel order by VipLevelSID"));
            // Both VIPs move to the renumbered level 2 and to shop 2.
            Assert.Equal(new[] { "1 V001 2 2", "2 V002 2 2" }, Column("select VIPSID +' '+ VIPCode +' '+ VipLevelSID +' '+ LocationSID from BA_VIP order by VIPSID"));
            // Imported bill rows carry BillSID -1 and the import's shop 2.
            Assert.Equal(new[] { "-1 V001 1 50 500.5 2" }, Column("select BillSID +' '+ BillCode +' '+ VIPSID +' '+ Credit +' '+ Price +' '+ LocationSID from SS_VIPTransDetail"));
            Assert.Equal(new[] { "-1 V001 1 200 2" }, Column("select BillSID +' '+ BillCode +' '+ VIPSID +' '+ Price +' '+ LocationSID from SS_ValueCardTransDetail"));

            // Only the on-sale products with stock, with their category, brand, season and supplier found by name.
            Assert.Equal(new[] { "1 P001 11 1 1 1", "2 P003 13 2 1 1" },
                Column("select ProductSID +' '+ ProductID +' '+ CategorySID +' '+ BrandSID +' '+ SeasonSID +' '+ SupplierSID from BA_Product order by ProductSID"));
            // P001's null MinStock stays null (isnull shows it empty), while P003's SKU was copied
            // before that update and keeps 0. P003's category 13 is the new SID of Jeans.
            Assert.Equal(new[] { "1 P001-01-S ", "2 P003-01-S 0" }, Column("select ProductSID +' '+ ProductSKU +' '+ isnull(MinStock,'') from BA_ProductSKU order by SKUSID"));
            // Every shop gets a row for every imported SKU, each with quantity 0.
            Assert.Equal(new[] { "1 1 0", "1 2 0", "2 1 0", "2 2 0" },
                Column("select LocationSID +' '+ SKUSID +' '+ StockQuantity from SS_LocationStockList order by LocationSID,SKUSID"));

            // A second full import over the same source must leave every counted table unchanged.
            long[] before = Tables.Select(Count).ToArray();
            Assert.True(NewImport(true).BeginTrans());
            Assert.Equal(before, Tables.Select(Count).ToArray());
        }

        [Fact]
        public void ProductOptionsTakeInStockAtOrBelowZeroAndOffSaleProducts()
        {
            Run("insert into BA_Location values(1,'001','总店',1)");
            // Without the stock and state options only P001-01-S is imported.
            Assert.True(NewImport(false).BeginTrans());
            Assert.Equal(new[] { "P001-01-S" }, Column("select ProductSKU from BA_ProductSKU order by SKUSID"));

            // The product is there already: only its missing SKU and stock row are added.
            DBImport db = NewImport(false);
            // IsPAllStock also takes SKUs with stock at or below zero, so P001-01-M joins product
            // 1.
            db.IsPAllStock = true;
            Assert.True(db.BeginTrans());
            Assert.Equal(new[] { "1 P001-01-S", "1 P001-01-M" }, Column("select ProductSID +' '+ ProductSKU from BA_ProductSKU order by SKUSID"));
            Assert.Equal(2, Count("SS_LocationStockList"));

            db = NewImport(false);
            // A fresh import with only IsPAllState brings in off-sale P002 and its SKU, and
            // P001-01-M from the previous run remains.
            db.IsPAllState = true;
            Assert.True(db.BeginTrans());
            Assert.Equal(new[] { "P001", "P002" }, Column("select ProductID from BA_Product order by ProductSID"));
            Assert.Equal(new[] { "1 P001-01-S", "1 P001-01-M", "2 P002-01-S" }, Column("select ProductSID +' '+ ProductSKU from BA_ProductSKU order by SKUSID"));
            Assert.Equal(3, Count("SS_LocationStockList"));
        }

        [Fact]
        public void StockExportWritesTheSourceStockToAnExcelFile()
        {
            DBImport db = NewImport(false);
            Assert.True(db.BeginTrans());
            NDataGridView grid = new NDataGridView();
            grid.DataSource = db.GetSKUStockSet();
            string file = Path.Combine(Folder, "stock.xls");
            // The file is SpreadsheetML, so it is read back below as XML through that namespace.
            Assert.True(grid.ExportToExcelByXml(file, true));

            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            string[][] rows = XDocument.Load(file).Descendants(ss + "Row")
                .Select(r => r.Descendants(ss + "Data").Select(d => d.Value).ToArray()).ToArray();
            // A header row of the set's column names comes first, then the one SKU imported
            // without options, with its stock and cost.
            Assert.Equal(new[] { new[] { "条码", "库存数", "成本" }, new[] { "P001-01-S", "5", "40" } }, rows);

            db.IsPAllState = db.IsPAllStock = true;
            // The stock set follows the same options as the import, so with both on it lists all
            // three SKUs.
            Assert.Equal(new[] { "P001-01-S", "P001-01-M", "P002-01-S" }, db.GetSKUStockSet().Rows.Cast<DataRow>().Select(r => (string)r["条码"]));

            // With no source data set there is nothing to export.
            File.Delete(Source());
            grid.DataSource = db.GetSKUStockSet();
            // An empty set makes the export report false.
            Assert.False(grid.ExportToExcelByXml(file, true));
        }

        [Fact]
        public void TillImportTakesEverythingWhateverTheOptions()
        {
            Run("insert into BA_Location values(1,'001','总店',1)");
            DBImportFPOS db = new DBImportFPOS();
            db.Mdbfile = Source();
            // A till file without a unit table: the rest is still imported.
            BRIVETIXSoft.Program.Run(Source(), "drop table BA_Unit");
            // No options are set, yet the off-sale product and the zero-stock SKU come in too. The
            // counts line up with Tables, with 0 for the dropped unit table.
            Assert.True(db.BeginTrans());
            Assert.Equal(new long[] { 4, 2, 1, 1, 1, 1, 0, 1, 2, 1, 1, 2, 3, 3 }, Tables.Select(Count).ToArray());
            Assert.Equal(3, db.GetSKUStockSet().Rows.Count);
        }

        [Fact]
        public void WithoutShopsTheSingleShopImportStaysOffAfterATillImport()
        {
            // Closes the message boxes (no shop, the export question) as they come up.
            using (Timer closer = new Timer { Interval = 100 })
            using (frmImport form = new frmImport())
            {
                closer.Tick += delegate { foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !(f is frmImport)).ToArray()) box.Close(); };
                closer.Start();
                form.Show();
                Control ok = form.Controls.Find("btnOK", true)[0], till = form.Controls.Find("btnImportPOS", true)[0];
                // With no shop in the target, the single-shop import starts disabled.
                Assert.False(ok.Enabled);
                form.Controls.Find("txtDBFile", true)[0].Text = Source();
                ((Button)till).PerformClick();
                // Pumping messages lets the click's work and the closing timer run. The loop stops
                // once the till button is enabled or 30 seconds pass.
                for (DateTime end = DateTime.Now.AddSeconds(30); !till.Enabled && DateTime.Now < end; )
                    Application.DoEvents();
                // Two brands show the till import ran, and OK stays disabled because there is
                // still no shop.
                Assert.Equal(2, Count("BA_Brand"));
                Assert.False(ok.Enabled);
            }
        }

        [Fact]
        public void FailingBrandBatchStopsTheImportWithItsMessage()
        {
            // The trigger makes every brand insert fail with the text "brand refused".
            Run("create trigger NoBrand before insert on BA_Brand begin select raise(abort,'brand refused'); end");
            DBImport db = NewImport(true);
            Assert.False(db.BeginTrans());
            // The message is prefixed with the failing kind, and afterwards no season is in the
            // target.
            Assert.StartsWith("Brand:", AppError.Message);
            Assert.Contains("brand refused", AppError.Message);
            Assert.Equal(0, Count("BA_Season"));
        }
    }
}
