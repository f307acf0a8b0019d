/*
 * Tests for the product batch-delete window, its category tree builder, the batch delete and the
 * product photo helpers, all checked through the base class's Run, Column and Query helpers.
 * AddProducts seeds a five-category tree and three products with a row in every dependent table.
 * Products reads back which product SIDs a table still holds, so each check compares table
 * contents as ordered SID strings.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxridexLib.Controls;
using IxridexLib.Function;
using Xunit;

namespace AlbeVo.Tests
{
    public class DeleteTests : BackOffice
    {
        /// <summary>
        /// These five trade-detail tables are cleared by a batch delete without IsDeleAll, and the
        /// code walks them by splitting on commas.
        /// </summary>
        private const string Trade = "TS_ImportTransDetail,TS_StockTransferDetail,TS_StockTransDetail,TS_StockCheckDetail,TS_SaleTransDetail";

        // Products 1 (T恤), 2 (裤子) and 3 (上衣), each with a SKU, trade rows, stock, a photo and a shop row.
        private void AddProducts()
        {
            // Category 1 is the only root, with 2 and 4 under it, 3 under 2 and 5 under 4, so the
            // subtree of 2 is {2, 3}. Products 1 and 2 have brand 1 and product 3 has brand 2.
            Run("insert into BA_Category(CategorySID,CategoryName,ParentSID,SizeGroupSID) values(1,'服装',0,0),(2,'上衣',1,0),(3,'T恤',2,0),(4,'裤子',1,0),(5,'长裤',4,0);" +
                "insert into BA_Product(ProductSID,ProductID,CategorySID,BrandSID) values(1,'P1',3,1),(2,'P2',4,1),(3,'P3',2,2)");
            foreach (string table in (Trade + ",BA_ProductSKU,SS_LocationStockList,BA_ProductPhoto,SS_LocationProductRef").Split(','))
                Run("insert into " + table + "(ProductSID) values(1),(2),(3)");
            // Stock starts at 5 so that a reset to 0 can be told apart from untouched rows.
            Run("update SS_LocationStockList set StockQuantity=5");
        }

        private static string[] Products(string table)
        {
            return Column("select ProductSID from " + table + " order by ProductSID");
        }

        [Fact]
        public void BatchDeleteWindowOpensWithItsListsAndCategoryTree()
        {
            AddProducts();
            Run("insert into BA_Brand(BrandSID,BrandName) values(1,'A'),(2,'B');insert into BA_Season(SeasonSID,SeasonName) values(1,'春');" +
                "insert into BA_Supplier(SupplierSID,SupplierName) values(1,'S')");
            using (frmProductDelete form = new frmProductDelete())
            {
                form.Show();
                Assert.Equal(0, form.Icon.ToBitmap().GetPixel(8, 8).A); // the blank placeholder icon from the resources
                Assert.Equal(2, ((ComboBox)form.Controls.Find("cboBrand", true)[0]).Items.Count);
                Assert.Single(((ComboBox)form.Controls.Find("cboSeason", true)[0]).Items);
                Assert.Single(((ComboBox)form.Controls.Find("cboSupplier", true)[0]).Items);
                TreeView tree = ((TreeCombobox)form.Controls.Find("cboCategory", true)[0]).TreeView;
                // Only category 1 has ParentSID 0, so it is the single top node.
                Assert.Equal(new[] { "服装" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(5, tree.ImageList.Images.Count);
            }
        }

        [Fact]
        public void CategoryTreeNestsCategoriesWithAnImageForEachLevel()
        {
            Run("insert into BA_Category(CategorySID,CategoryName,ParentSID,SizeGroupSID) values(1,'L0',0,7),(2,'L1',1,0),(3,'L2',2,0),(4,'L3',3,0),(5,'L4',4,0),(6,'B0',0,0)");
            TreeView tree = new TreeView();
            // Building from parent SID 0 puts L0 and B0 at the top in insert order, names each
            // node after its SID and tags it with its SizeGroupSID.
            frmProductDelete.BuildTree(0, tree.Nodes, BRIVETIXSoft.BLL.Category.GetCategorySet());

            Assert.Equal(new[] { "L0", "B0" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("1", tree.Nodes[0].Name);
            Assert.Equal(7, tree.Nodes[0].Tag);
            TreeNode node = tree.Nodes[0];
            // Walking down L0's chain, levels 0 to 2 each get their own image and every deeper
            // level reuses 3, while the selected image is 4 throughout. L4 has no child, so node
            // ends null.
            foreach (int image in new[] { 0, 1, 2, 3, 3 })
            {
                Assert.Equal(image, node.ImageIndex);
                Assert.Equal(4, node.SelectedImageIndex);
                node = node.Nodes.Count > 0 ? node.Nodes[0] : null;
            }
            Assert.Null(node);
        }

        [Fact]
        public void BatchDeleteClearsTradeRowsOrWholeProductsOfACategoryWithItsSubCategories()
        {
            AddProducts();
            ProductBatchDelete pd = new ProductBatchDelete();
            // Category 2 covers products 1 (category 3) and 3 (category 2) but not product 2
            // (category 4). Without IsDeleAll only their trade rows go and their stock drops to 0,
            // while all product rows stay.
            pd.CateogrySID = 2;
            Assert.True(pd.BatchDeleteProduct());
            foreach (string table in Trade.Split(','))
                Assert.Equal(new[] { "2" }, Products(table));
            Assert.Equal(new[] { "1 0", "2 5", "3 0" }, Column("select ProductSID +' '+ StockQuantity from SS_LocationStockList order by ProductSID"));
            Assert.Equal(new[] { "1", "2", "3" }, Products("BA_Product"));

            // The object keeps category 2, so brand 1 narrows the scope to product 1 alone. With
            // IsDeleAll its product, SKU, stock, photo and shop rows are removed.
            pd.IsDeleAll = true;
            pd.BrandSID = 1;
            Assert.True(pd.BatchDeleteProduct());
            foreach (string table in "BA_Product,BA_ProductSKU,SS_LocationStockList,BA_ProductPhoto,SS_LocationProductRef".Split(','))
                Assert.Equal(new[] { "2", "3" }, Products(table));
        }

        [Fact]
        public void FailingBatchDeleteChangesNothingAndReportsTheError()
        {
            AddProducts();
            // With one trade table gone the delete fails, and TS_ImportTransDetail keeping all
            // three rows shows that no part of it is kept.
            Run("drop table TS_SaleTransDetail");
            ProductBatchDelete pd = new ProductBatchDelete();
            pd.IsDeleAll = true;
            Assert.False(pd.BatchDeleteProduct());
            Assert.Contains("TS_SaleTransDetail", AppError.Message);
            Assert.Equal(new[] { "1", "2", "3" }, Products("TS_ImportTransDetail"));
        }

        [Fact]
        public void PhotoCallsFindTheProductAndStoreItsPhotoAsJpeg()
        {
            // The doubled quote stores the code P'5, so the lookup must match a code with an
            // apostrophe. An unknown code gives 0.
            Run("insert into BA_Product(ProductSID,ProductID) values(5,'P''5')");
            Assert.Equal(0, Basic.GetProductSID("P6"));
            Assert.Equal(5, Basic.GetProductSID("P'5"));

            string file = Path.Combine(Folder, "photo.png");
            using (Bitmap bitmap = new Bitmap(4, 4))
                bitmap.Save(file, ImageFormat.Png);
            Assert.True(Basic.AddProductPoto(file, 5));
            // Calling twice for one product still succeeds and leaves a single photo row.
            Assert.True(Basic.AddProductPoto(file, 5));
            Assert.Equal(-1, Basic.GetProductSID("P'5"));
            DataTable photos = Query("select Photo from BA_ProductPhoto where ProductSID=5");
            Assert.Equal(1, photos.Rows.Count);
            // The file is a PNG, yet the stored bytes begin with the JPEG start-of-image marker FF
            // D8.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, ((byte[])photos.Rows[0][0]).Take(2));
        }
    }
}
