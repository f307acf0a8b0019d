/*
 * A Windows form where the user picks optional category, brand, season and supplier filters and
 * chooses to remove either only transaction data or the products as well, then runs
 * ProductBatchDelete. On load it sets the connection string from Basic.GetSQLDBString and fills
 * the pickers. The category tree is built with BuildTree and the shared ImageListFruit. The
 * confirm handler copies the selections into a ProductBatchDelete and runs the delete on a
 * background thread. It then returns to the UI thread to clear the busy indicators and report the
 * outcome.
 */
using BRIVETIXSoft.BLL;
using IxridexLib.DBUtility;
using System;
using System.Data;
using System.Windows.Forms;

namespace AlbeVo
{
	public partial class frmProductDelete : System.Windows.Forms.Form
	{
		public frmProductDelete()
		{
			InitializeComponent();
		}

		private void frmProductDelete_Load(object sender, System.EventArgs e)
		{
            this.Icon = AlbeVo.Properties.Resources.eeedb;
            Init();
		}

        #region 生成商品分类器
        /// <summary>
        /// Adds every row of dt whose ParentSID equals parentSId, then recurses for each row's
        /// children under its new node, so starting from 0 builds the whole tree from the roots.
        /// The data must contain no parent cycles, such as a row whose ParentSID is its own
        /// CategorySID, or the recursion never ends.
        /// </summary>
        public static void BuildTree(int parentSId, System.Windows.Forms.TreeNodeCollection nodes, DataTable dt)
        {
            //初始化树节点数据，层级由上向下
            System.Data.DataRow[] rows = dt.Select(" ParentSID=" + parentSId);
            foreach (System.Data.DataRow row in rows)
            {
                System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode();
                node.Text = row["CategoryName"].ToString();
                node.Name = row["CategorySID"].ToString();
                node.Tag = row["SizeGroupSID"];
                // Index 4 is the open icon in ImageListFruit, shown for the selected node.
                node.SelectedImageIndex = 4;
                // The node is added before the switch because node.Level reflects depth only once
                // the node is in a tree. Depths 0, 1 and 2 each get their own image, and deeper
                // levels share index 3.
                nodes.Add(node);
                switch (node.Level)
                {
                    case 0:
                        node.ImageIndex = 0;
                        break;
                    case 1:
                        node.ImageIndex = 1;
                        break;
                    case 2:
                        node.ImageIndex = 2;
                        break;
                    default:
                        node.ImageIndex = 3;
                        break;
                }
                BuildTree((int)row["CategorySID"], node.Nodes, dt);
            }
        }
        #endregion

        #region Control的图像列表
        private static System.Windows.Forms.ImageList imageListFruit;
        /// <summary>
        /// The list is built once on first access and shared across instances. The order of the
        /// adds fixes the indexes 0 to 4 that BuildTree relies on.
        /// </summary>
        public static System.Windows.Forms.ImageList ImageListFruit
        {
            get
            {
                if (imageListFruit == null)
                {
                    imageListFruit = new System.Windows.Forms.ImageList();
                    imageListFruit.Images.Add(GaldalinSoft.Resource.MyIcon.fruit1);
                    imageListFruit.Images.Add(GaldalinSoft.Resource.MyIcon.fruit4);
                    imageListFruit.Images.Add(GaldalinSoft.Resource.MyIcon.fruit3);
                    imageListFruit.Images.Add(GaldalinSoft.Resource.MyIcon.fruit2);
                    imageListFruit.Images.Add(GaldalinSoft.Resource.MyIcon.open);
                }
                return imageListFruit;
            }
        }
        #endregion

        private void Init()
        {
            // Set before any picker is filled.
            DB.ConnectionString = Basic.GetSQLDBString();

            //初始化品牌数据
            cboBrand.DataSource = Brand.GetBrandSet();
            // SelectedIndex -1 leaves the picker blank, so its SelectedValue stays null and that
            // filter is not applied unless the user picks a value.
            cboBrand.SelectedIndex = -1;

            //初始化季节数据
            cboSeason.DataSource = Season.GetSeasonSet();
            cboSeason.SelectedIndex = -1;

            //初始化供应商数据
            cboSupplier.DataSource = Supplier.GetSupplierList();
            cboSupplier.SelectedIndex = -1;

            //初始化商品类别数据
            System.Windows.Forms.TreeView tv = new System.Windows.Forms.TreeView();
            DataTable dtb = Category.GetCategorySet();
            cboCategory.DataSource = dtb;
            tv.ImageList = ImageListFruit;
            // The category picker shows this tree, built from the roots with ParentSID 0 and fully
            // expanded.
            BuildTree(0, tv.Nodes, dtb);
            tv.ExpandAll();
            cboCategory.TreeView = tv;
            cboCategory.SelectedIndex = -1;
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("批量删除商品信息会一起清除全部相关交易数据，此操作不可撤销！\n\n您确定要执行此操作吗？", 
                            Sys.POSID, 
                            MessageBoxButtons.OKCancel, 
                            MessageBoxIcon.Warning) != DialogResult.OK)
                return;

            // The busy cursor and spinner stay on until the background work reports back.
            this.Cursor = Cursors.WaitCursor;
            mLoading1.IsActive = mLoading1.Visible = true;

            var pd = new ProductBatchDelete();
            // A null selection leaves that property at 0, which ProductBatchDelete treats as no
            // filter.
            if (cboBrand.SelectedValue != null)
                pd.BrandSID = Convert.ToInt32(cboBrand.SelectedValue);
            if (cboCategory.SelectedValue != null)
                pd.CateogrySID = Convert.ToInt32(cboCategory.SelectedValue);
            if (cboSeason.SelectedValue != null)
                pd.SeasonSID = Convert.ToInt32(cboSeason.SelectedValue);
            if (cboSupplier.SelectedValue != null)
                pd.SupplierSID = Convert.ToInt32(cboSupplier.SelectedValue);
            pd.IsDeleAll = rdoDelAll.Checked;

            // All selections are read above on the UI thread; only the database work runs in the
            // background.
            MethodInvoker method = new MethodInvoker(() =>
            {
                bool deleResult = pd.BatchDeleteProduct();
                MethodInvoker method1 = new MethodInvoker(() =>
                {
                    this.Cursor = Cursors.Default;
                    mLoading1.IsActive = mLoading1.Visible = false;
                    if (deleResult)
                        MessageBox.Show("商品信息批量删除成功！\n\n请给每一个前台【执行初始化步骤1】重新同步基础信息",
                             Sys.POSID, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show("操作删除操作失败:\r\n" + IxridexLib.Function.AppError.Message,
                            Sys.POSID, MessageBoxButtons.OK, MessageBoxIcon.Error);
                });
                // Form.BeginInvoke posts the result handling to the UI thread, because controls
                // must not be touched from the worker thread.
                BeginInvoke(method1);
            });
            // Delegate BeginInvoke runs the work on a thread-pool thread, so the handler returns
            // at once and the form stays responsive.
            method.BeginInvoke(null, null);
        }
    }
}
