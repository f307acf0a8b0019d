/*
 * Imports data from a chosen .dat database file into the chain system: either a standalone
 * Master.dat, using the checkbox selections (option A), or a front-end EEEData.dat imported in
 * full (option B). On load it fills the location combo from Basic.GetActiveLocSet and disables
 * option A if no locations are available. Each import copies its settings into a DBImport or
 * DBImportFPOS object, locks the buttons and runs BeginTrans on a worker thread. The result is
 * then posted back to the UI thread, which unlocks the buttons and reports. After a successful
 * import it can bind GetSKUStockSet to the hidden grid and export it as .xls.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxridexLib.Function;
using IxridexLib.Controls;

namespace AlbeVo
{
    public class frmImport : Form
    {
        private CheckBox chkBrand;
        private CheckBox chkCategory;
        private CheckBox chkColor;
        private CheckBox chkProduct;
        private CheckBox chkSeason;
        private CheckBox chkSize;
        private CheckBox chkSupplier;
        private CheckBox chkUnit;
        private CheckBox chkVIP;
        private CheckBox chkIsAllState;
        private CheckBox chkIsAllStock;
        private IContainer components = null;
        private MButton btnImportPOS;
        private MButton btnImportPhoto;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private MLoading mLoading1;
        private GroupBox grpLoc;

        private MButton btnOK;
        /// <summary>
        /// Read-only, so its text comes only from the file dialog in txtDBFile_ExClick; both import
        /// buttons refuse to run while it is empty.
        /// </summary>
        private ButtonTextBox txtDBFile;
        private ButtonTextBox txtDirPath;
        /// <summary>
        /// Bound in Form1_Load to the active-location table; ValueMember is LocationSID, which
        /// btnOK_Click passes to the importer as the card-issuing store.
        /// </summary>
        private MComboBox cboLocation;
        /// <summary>
        /// Hidden grid used only as a data holder: GetSKUStockSet is bound here so
        /// ExportToExcelByXml can write it out.
        /// </summary>
        private NDataGridView grid;

        public frmImport()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 导入单机版Master.dat数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty path can only mean no file was picked, because the textbox is read-only.
            if (txtDBFile.Text == "")
            {
                MessageBox.Show("请选择要导入的EEE服装进销存单机版数据库文件Master.dat", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            DBImport db = new DBImport();
            db.Mdbfile = this.txtDBFile.Text;
            db.IsCategory = this.chkCategory.Checked;
            db.IsBrand = this.chkBrand.Checked;
            db.IsSeason = this.chkSeason.Checked;
            db.IsSupplier = this.chkSupplier.Checked;
            db.IsColor = this.chkColor.Checked;
            db.IsSize = this.chkSize.Checked;
            db.IsUnit = this.chkUnit.Checked;
            db.IsVIP = this.chkVIP.Checked;
            db.IsPorduct = this.chkProduct.Checked;
            db.IsPAllState = this.chkIsAllState.Checked;
            db.IsPAllStock = this.chkIsAllStock.Checked;
            // Read even when VIP import is unchecked; Convert.ToInt32 turns a null SelectedValue
            // into 0.
            db.LocationSID = Convert.ToInt32(cboLocation.SelectedValue);

            // All three buttons are disabled before the worker starts, so a second import cannot
            // begin while BeginTrans is still running.
            this.mLoading1.Visible = this.mLoading1.IsActive = true;
            this.Cursor = Cursors.WaitCursor;
            this.btnOK.Enabled = this.btnImportPOS.Enabled = this.btnImportPhoto.Enabled = false;
            // This delegate runs off the UI thread, so it must not touch controls; all UI work is
            // wrapped in the inner delegate and posted back with this.BeginInvoke.
            MethodInvoker work =
                delegate
                {
                    // The whole import happens inside this call; only its true/false result
                    // crosses back to the UI thread.
                    bool isFlag = db.BeginTrans();
                    MethodInvoker method = delegate
                    {
                        // The UI is restored before any message box, so the buttons are already
                        // enabled while the export question and save dialog are shown.
                        this.mLoading1.Visible = this.mLoading1.IsActive = false;
                        this.Cursor = Cursors.Default;
                        this.btnOK.Enabled = this.btnImportPOS.Enabled = this.btnImportPhoto.Enabled = true;

                        if (isFlag)
                        {
                            // Stock export is offered only when products were imported; otherwise
                            // a plain success box is shown. If the user answers No to the
                            // question, nothing further is shown.
                            if (db.IsPorduct)
                            {
                                if (MessageBox.Show("导入操作执行成功！\n\n是否需要导出商品库存到Excel？", "库存导出Excel", MessageBoxButtons.YesNo,
                                                 MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    // The grid must be bound before ExportToExcelByXml, which
                                    // exports whatever the grid currently holds.
                                    this.grid.DataSource = db.GetSKUStockSet();

                                    SaveFileDialog sfd = new SaveFileDialog();
                                    sfd.Filter = "Excel Files (*.xls)|*.xls";
                                    sfd.FilterIndex = 0;
                                    sfd.Title = "导出库存到Excel文件到";
                                    if (sfd.ShowDialog() == DialogResult.OK)
                                    {
                                        // isFlag is reused here to hold the export result, not the
                                        // import result.
                                        isFlag = this.grid.ExportToExcelByXml(sfd.FileName, true);
                                        if (isFlag)
                                        {
                                            MessageBox.Show("导出库存到Excel文档操作成功", "成功", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        else
                                        {
                                            MessageBox.Show("导出库存到Excel文档操作失败", "失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        }
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show("导入操作执行成功！", "OK", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            return;
                        }
                        // Reached only when BeginTrans returned false; the text comes from the
                        // shared AppError.Message.
                        MessageBox.Show("导入失败：" + AppError.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    };
                    this.BeginInvoke(method);
                };
            // Starts the worker asynchronously with no callback, so the click handler returns at
            // once and the form keeps repainting the spinner.
            work.BeginInvoke(null, null);

        }

        /// <summary>
        /// 导入前台数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImportPOS_Click(object sender, EventArgs e)
        {
            if (txtDBFile.Text == "")
            {
                MessageBox.Show("请选择要导入的EEE服装连锁版前台数据库文件EEEData.dat", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The front-end importer gets only the file path; none of the checkboxes or the
            // location are passed, so it always imports everything.
            DBImportFPOS db = new DBImportFPOS();
            db.Mdbfile = this.txtDBFile.Text;

            // A) stays disabled afterwards if the form load disabled it.
            bool isOK = this.btnOK.Enabled;
            this.mLoading1.Visible = this.mLoading1.IsActive = true;
            this.Cursor = Cursors.WaitCursor;
            this.btnOK.Enabled = this.btnImportPOS.Enabled = this.btnImportPhoto.Enabled = false;
            MethodInvoker work =
                delegate
                {
                    bool isFlag = db.BeginTrans();
                    MethodInvoker method = delegate
                    {
                        this.mLoading1.Visible = this.mLoading1.IsActive = false;
                        this.Cursor = Cursors.Default;
                        // Restores the state saved before the import, not true, so a button
                        // disabled by Form1_Load stays disabled.
                        this.btnOK.Enabled = isOK;
                        this.btnImportPOS.Enabled = this.btnImportPhoto.Enabled = true;

                        if (isFlag)
                        {
                            // Unlike option A, a successful front-end import always offers the
                            // stock export.
                            if (MessageBox.Show("导入操作执行成功！\n\n是否需要导出商品库存到Excel？", "库存导出Excel", MessageBoxButtons.YesNo,
                                             MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                this.grid.DataSource = db.GetSKUStockSet();

                                SaveFileDialog sfd = new SaveFileDialog();
                                sfd.Filter = "Excel Files (*.xls)|*.xls";
                                sfd.FilterIndex = 0;
                                sfd.Title = "导出库存到Excel文件到";
                                if (sfd.ShowDialog() == DialogResult.OK)
                                {
                                    isFlag = this.grid.ExportToExcelByXml(sfd.FileName, true);
                                    if (isFlag)
                                    {
                                        MessageBox.Show("导出库存到Excel文档操作成功", "成功", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    else
                                    {
                                        MessageBox.Show("导出库存到Excel文档操作失败", "失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    }
                                    return;
                                }
                            }
                            return;
                        }
                        MessageBox.Show("导入失败：" + AppError.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    };
                    this.BeginInvoke(method);
                };
            work.BeginInvoke(null, null);
        }

        private void btnImportPhoto_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 选择图片文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDirPath_ExClick(object sender, EventArgs e)
        {
            // The chosen folder is stored only when the user confirms; cancelling keeps the
            // previous path.
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "请指定EEE单机版Photo路径:";
            fbd.ShowNewFolderButton = false;
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                this.txtDirPath.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// 修复类别
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFixCategory_Click(object sender, EventArgs e)
        {
            if (Basic.FixCategory())
            {
                MessageBox.Show("操作成功！", "OK", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            MessageBox.Show("操作失败:\n" + AppError.Message, "出错啦", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// 选择导入VIP会员时显示开卡店铺
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkVIP_CheckedChanged(object sender, EventArgs e)
        {
            // The location group is only shown or hidden here; the selected location is still sent
            // to the importer when VIP import is off.
            grpLoc.Visible = this.chkVIP.Checked;
        }

        /// <summary>
        /// 选择导入商品款式信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkProduct_CheckedChanged(object sender, EventArgs e)
        {
            // The two sub-options apply only to product import: they are enabled only while
            // products are checked.
            if (this.chkProduct.Checked)
            {
                this.chkIsAllState.Enabled = this.chkIsAllStock.Enabled = true;
            }
            else
            {
                this.chkIsAllState.Enabled = this.chkIsAllStock.Enabled = false;
                // Unchecking products also clears both sub-options, so the importer never gets
                // IsPAllState or IsPAllStock as true without IsPorduct.
                this.chkIsAllState.Checked = this.chkIsAllStock.Checked = false;
            }
        }

        /// <summary>
        /// Disposes the designer component container, if one was created, before the base form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places every control and wires the event handlers; the grid, photo folder
        /// box, its labels and the photo button all start hidden, and the location group starts
        /// hidden until VIP is checked.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.mLoading1 = new IxridexLib.Controls.MLoading();
            this.chkUnit = new System.Windows.Forms.CheckBox();
            this.chkSize = new System.Windows.Forms.CheckBox();
            this.chkSupplier = new System.Windows.Forms.CheckBox();
            this.chkVIP = new System.Windows.Forms.CheckBox();
            this.chkSeason = new System.Windows.Forms.CheckBox();
            this.chkColor = new System.Windows.Forms.CheckBox();
            this.chkCategory = new System.Windows.Forms.CheckBox();
            this.chkBrand = new System.Windows.Forms.CheckBox();
            this.chkProduct = new System.Windows.Forms.CheckBox();
            this.btnOK = new IxridexLib.Controls.MButton();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDBFile = new IxridexLib.Controls.ButtonTextBox();
            this.grpLoc = new System.Windows.Forms.GroupBox();
            this.cboLocation = new IxridexLib.Controls.MComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnImportPOS = new IxridexLib.Controls.MButton();
            this.grid = new IxridexLib.Controls.NDataGridView();
            this.chkIsAllStock = new System.Windows.Forms.CheckBox();
            this.chkIsAllState = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtDirPath = new IxridexLib.Controls.ButtonTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btnImportPhoto = new IxridexLib.Controls.MButton();
            this.grpLoc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(504, 68);
            this.label1.TabIndex = 5;
            this.label1.Text = "EEE连锁版数据导入工具";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mLoading1
            // 
            this.mLoading1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mLoading1.InnerCircleRadius = 8;
            this.mLoading1.Location = new System.Drawing.Point(453, 22);
            this.mLoading1.Name = "mLoading1";
            this.mLoading1.OuterCircleRadius = 10;
            this.mLoading1.Size = new System.Drawing.Size(24, 24);
            this.mLoading1.SpokeThickness = 4;
            this.mLoading1.TabIndex = 6;
            this.mLoading1.Text = "mLoading1";
            this.mLoading1.Visible = false;
            // 
            // chkUnit
            // 
            this.chkUnit.AutoSize = true;
            this.chkUnit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkUnit.Location = new System.Drawing.Point(365, 96);
            this.chkUnit.Name = "chkUnit";
            this.chkUnit.Size = new System.Drawing.Size(96, 16);
            this.chkUnit.TabIndex = 15;
            this.chkUnit.Text = "导入单位信息";
            this.chkUnit.UseVisualStyleBackColor = true;
            // 
            // chkSize
            // 
            this.chkSize.AutoSize = true;
            this.chkSize.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkSize.Location = new System.Drawing.Point(193, 156);
            this.chkSize.Name = "chkSize";
            this.chkSize.Size = new System.Drawing.Size(96, 16);
            this.chkSize.TabIndex = 14;
            this.chkSize.Text = "导入尺码信息";
            this.chkSize.UseVisualStyleBackColor = true;
            // 
            // chkSupplier
            // 
            this.chkSupplier.AutoSize = true;
            this.chkSupplier.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkSupplier.Location = new System.Drawing.Point(193, 96);
            this.chkSupplier.Name = "chkSupplier";
            this.chkSupplier.Size = new System.Drawing.Size(108, 16);
            this.chkSupplier.TabIndex = 17;
            this.chkSupplier.Text = "导入供应商信息";
            this.chkSupplier.UseVisualStyleBackColor = true;
            // 
            // chkVIP
            // 
            this.chkVIP.AutoSize = true;
            this.chkVIP.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkVIP.Location = new System.Drawing.Point(365, 154);
            this.chkVIP.Name = "chkVIP";
            this.chkVIP.Size = new System.Drawing.Size(114, 16);
            this.chkVIP.TabIndex = 16;
            this.chkVIP.Text = "导入VIP会员信息";
            this.chkVIP.UseVisualStyleBackColor = true;
            this.chkVIP.CheckedChanged += new System.EventHandler(this.chkVIP_CheckedChanged);
            // 
            // chkSeason
            // 
            this.chkSeason.AutoSize = true;
            this.chkSeason.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkSeason.Location = new System.Drawing.Point(26, 156);
            this.chkSeason.Name = "chkSeason";
            this.chkSeason.Size = new System.Drawing.Size(96, 16);
            this.chkSeason.TabIndex = 13;
            this.chkSeason.Text = "导入季节信息";
            this.chkSeason.UseVisualStyleBackColor = true;
            // 
            // chkColor
            // 
            this.chkColor.AutoSize = true;
            this.chkColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkColor.Location = new System.Drawing.Point(193, 125);
            this.chkColor.Name = "chkColor";
            this.chkColor.Size = new System.Drawing.Size(96, 16);
            this.chkColor.TabIndex = 10;
            this.chkColor.Text = "导入颜色信息";
            this.chkColor.UseVisualStyleBackColor = true;
            // 
            // chkCategory
            // 
            this.chkCategory.AutoSize = true;
            this.chkCategory.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkCategory.Location = new System.Drawing.Point(26, 96);
            this.chkCategory.Name = "chkCategory";
            this.chkCategory.Size = new System.Drawing.Size(96, 16);
            this.chkCategory.TabIndex = 9;
            this.chkCategory.Text = "导入类别信息";
            this.chkCategory.UseVisualStyleBackColor = true;
            // 
            // chkBrand
            // 
            this.chkBrand.AutoSize = true;
            this.chkBrand.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkBrand.Location = new System.Drawing.Point(26, 125);
            this.chkBrand.Name = "chkBrand";
            this.chkBrand.Size = new System.Drawing.Size(96, 16);
            this.chkBrand.TabIndex = 12;
            this.chkBrand.Text = "导入品牌信息";
            this.chkBrand.UseVisualStyleBackColor = true;
            // 
            // chkProduct
            // 
            this.chkProduct.AutoSize = true;
            this.chkProduct.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkProduct.Location = new System.Drawing.Point(365, 125);
            this.chkProduct.Name = "chkProduct";
            this.chkProduct.Size = new System.Drawing.Size(120, 16);
            this.chkProduct.TabIndex = 11;
            this.chkProduct.Text = "导入商品款式信息";
            this.chkProduct.UseVisualStyleBackColor = true;
            this.chkProduct.CheckedChanged += new System.EventHandler(this.chkProduct_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.BtnStyle = IxridexLib.Controls.emunType.XPStyle.关闭;
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.Location = new System.Drawing.Point(360, 240);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(128, 27);
            this.btnOK.TabIndex = 18;
            this.btnOK.Text = "A）导入单机版数据";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 12);
            this.label2.TabIndex = 19;
            this.label2.Text = "选择dat文件：";
            // 
            // txtDBFile
            // 
            this.txtDBFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtDBFile.ControlBorderStyle = IxridexLib.Controls.ControlBorderStyle.Style1;
            this.txtDBFile.ExpandButton = IxridexLib.Controls.ButtonTextBox.ExpandButtonStyle.Browser;
            this.txtDBFile.IsEnterJump = false;
            this.txtDBFile.LineColor = System.Drawing.Color.LightSteelBlue;
            this.txtDBFile.Location = new System.Drawing.Point(106, 63);
            this.txtDBFile.Name = "txtDBFile";
            this.txtDBFile.ReadOnly = true;
            this.txtDBFile.Size = new System.Drawing.Size(345, 21);
            this.txtDBFile.TabIndex = 20;
            this.txtDBFile.TextTip = "选择要导入的单机版Master.dat或连锁前台EEEData.dat文件";
            this.txtDBFile.ExClick += new System.EventHandler(this.txtDBFile_ExClick);
            // 
            // grpLoc
            // 
            this.grpLoc.Controls.Add(this.cboLocation);
            this.grpLoc.Location = new System.Drawing.Point(351, 177);
            this.grpLoc.Name = "grpLoc";
            this.grpLoc.Size = new System.Drawing.Size(141, 42);
            this.grpLoc.TabIndex = 21;
            this.grpLoc.TabStop = false;
            this.grpLoc.Text = "选择开卡店铺";
            this.grpLoc.Visible = false;
            // 
            // cboLocation
            // 
            this.cboLocation.ColumnWidths = "25;105";
            this.cboLocation.ControlBorderStyle = IxridexLib.Controls.ControlBorderStyle.Style1;
            this.cboLocation.DisplayMember = "LocationName";
            this.cboLocation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cboLocation.FormattingEnabled = true;
            this.cboLocation.LineColor = System.Drawing.Color.LightSteelBlue;
            this.cboLocation.Location = new System.Drawing.Point(6, 14);
            this.cboLocation.Name = "cboLocation";
            this.cboLocation.Size = new System.Drawing.Size(131, 22);
            this.cboLocation.TabIndex = 57;
            this.cboLocation.ValueMember = "LocationSID";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 188);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(335, 48);
            this.label3.TabIndex = 19;
            this.label3.Text = "1、导入VIP会员信息前，请确保仓库店铺与VIP类别已经创建；\r\n\r\n2、导入商品款式信息前，确保类别/品牌/季节/供应商等信息\r\n已建立或被导入。库存数量请通过采购进货批量导入。";
            // 
            // btnImportPOS
            // 
            this.btnImportPOS.BtnStyle = IxridexLib.Controls.emunType.XPStyle.关闭;
            this.btnImportPOS.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnImportPOS.CustomBackColor2 = System.Drawing.Color.GreenYellow;
            this.btnImportPOS.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnImportPOS.Location = new System.Drawing.Point(360, 293);
            this.btnImportPOS.Name = "btnImportPOS";
            this.btnImportPOS.Size = new System.Drawing.Size(128, 27);
            this.btnImportPOS.TabIndex = 23;
            this.btnImportPOS.Text = "B）导入前台数据";
            this.btnImportPOS.UseVisualStyleBackColor = true;
            this.btnImportPOS.Click += new System.EventHandler(this.btnImportPOS_Click);
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(237)))), ((int)(((byte)(255)))));
            this.grid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grid.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(204)))), ((int)(((byte)(234)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grid.ColumnHeadersHeight = 25;
            this.grid.EnableHeadersVisualStyles = false;
            this.grid.HeaderSpanInfo = new IxridexLib.Controls.NDataGridView.SpanInfo[0];
            this.grid.IncorporateColumns = new int[0];
            this.grid.Location = new System.Drawing.Point(310, 415);
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(204)))), ((int)(((byte)(234)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grid.RowTemplate.Height = 20;
            this.grid.Size = new System.Drawing.Size(194, 102);
            this.grid.SubTitle1 = "";
            this.grid.SubTitle2 = "";
            this.grid.SubTitle3 = "";
            this.grid.SubTitle4 = "";
            this.grid.TabIndex = 45;
            this.grid.TextTip = "";
            this.grid.Title = "";
            this.grid.Visible = false;
            // 
            // chkIsAllStock
            // 
            this.chkIsAllStock.AutoSize = true;
            this.chkIsAllStock.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkIsAllStock.Enabled = false;
            this.chkIsAllStock.Location = new System.Drawing.Point(14, 251);
            this.chkIsAllStock.Name = "chkIsAllStock";
            this.chkIsAllStock.Size = new System.Drawing.Size(90, 16);
            this.chkIsAllStock.TabIndex = 46;
            this.chkIsAllStock.Text = "包含库存<=0";
            this.chkIsAllStock.UseVisualStyleBackColor = true;
            // 
            // chkIsAllState
            // 
            this.chkIsAllState.AutoSize = true;
            this.chkIsAllState.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkIsAllState.Enabled = false;
            this.chkIsAllState.Location = new System.Drawing.Point(106, 251);
            this.chkIsAllState.Name = "chkIsAllState";
            this.chkIsAllState.Size = new System.Drawing.Size(96, 16);
            this.chkIsAllState.TabIndex = 46;
            this.chkIsAllState.Text = "包含下架商品";
            this.chkIsAllState.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 293);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(323, 36);
            this.label4.TabIndex = 19;
            this.label4.Text = "3、服务端因故丢失备份，要导入前台数据时，请先在后台\r\n做数据库初始化清除全部试用数据才来操作；\r\n4、导入前台数据时，界面上的条件选项均无效，全导模式；";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Maroon;
            this.label5.Location = new System.Drawing.Point(12, 352);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(305, 12);
            this.label5.TabIndex = 47;
            this.label5.Text = "5、批量导入单机版软件目录Photo文件夹款式图片资源；";
            this.label5.Visible = false;
            // 
            // txtDirPath
            // 
            this.txtDirPath.BackColor = System.Drawing.SystemColors.Window;
            this.txtDirPath.ControlBorderStyle = IxridexLib.Controls.ControlBorderStyle.Style1;
            this.txtDirPath.ExpandButton = IxridexLib.Controls.ButtonTextBox.ExpandButtonStyle.Browser;
            this.txtDirPath.IsEnterJump = false;
            this.txtDirPath.LineColor = System.Drawing.Color.Indigo;
            this.txtDirPath.Location = new System.Drawing.Point(104, 370);
            this.txtDirPath.Name = "txtDirPath";
            this.txtDirPath.ReadOnly = true;
            this.txtDirPath.Size = new System.Drawing.Size(197, 21);
            this.txtDirPath.TabIndex = 49;
            this.txtDirPath.TextTip = "在单机版软件目录Photo文件夹";
            this.txtDirPath.Visible = false;
            this.txtDirPath.ExClick += new System.EventHandler(this.txtDirPath_ExClick);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.Maroon;
            this.label6.Location = new System.Drawing.Point(6, 374);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(101, 12);
            this.label6.TabIndex = 48;
            this.label6.Text = "选择图片文件夹：";
            this.label6.Visible = false;
            // 
            // btnImportPhoto
            // 
            this.btnImportPhoto.BtnStyle = IxridexLib.Controls.emunType.XPStyle.关闭;
            this.btnImportPhoto.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnImportPhoto.CustomBackColor2 = System.Drawing.Color.DarkSlateBlue;
            this.btnImportPhoto.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnImportPhoto.Location = new System.Drawing.Point(360, 357);
            this.btnImportPhoto.Name = "btnImportPhoto";
            this.btnImportPhoto.Size = new System.Drawing.Size(128, 27);
            this.btnImportPhoto.TabIndex = 23;
            this.btnImportPhoto.Text = "C）导入图片数据";
            this.btnImportPhoto.UseVisualStyleBackColor = true;
            this.btnImportPhoto.Visible = false;
            this.btnImportPhoto.Click += new System.EventHandler(this.btnImportPhoto_Click);
            // 
            // frmImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(238)))), ((int)(((byte)(248)))));
            this.ClientSize = new System.Drawing.Size(504, 279);
            this.Controls.Add(this.txtDirPath);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.chkIsAllState);
            this.Controls.Add(this.chkIsAllStock);
            this.Controls.Add(this.btnImportPhoto);
            this.Controls.Add(this.btnImportPOS);
            this.Controls.Add(this.grpLoc);
            this.Controls.Add(this.txtDBFile);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkUnit);
            this.Controls.Add(this.chkSize);
            this.Controls.Add(this.chkSupplier);
            this.Controls.Add(this.chkVIP);
            this.Controls.Add(this.chkSeason);
            this.Controls.Add(this.chkColor);
            this.Controls.Add(this.chkCategory);
            this.Controls.Add(this.chkBrand);
            this.Controls.Add(this.chkProduct);
            this.Controls.Add(this.mLoading1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.grid);
            this.MaximizeBox = false;
            this.Name = "frmImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EEE连锁版数据导入工具 v2.0";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.grpLoc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 选择要导入的数据库文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDBFile_ExClick(object sender, EventArgs e)
        {
            // Cancelling the dialog returns early and leaves any previously chosen path unchanged.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "EEE数据库文件(*.dat)|*.dat";
            ofd.FilterIndex = 0;
            ofd.Title = "选择要导入的EEE单机版数据库文件Master.dat";
            if (ofd.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            this.txtDBFile.Text = ofd.FileName;
        }

        /// <summary>
        /// 窗口加载时运行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_Load(object sender, EventArgs e)
        {
            this.Icon = Properties.Resources.eeedb;
            // A null table and an empty table are handled separately: null gives the "place this
            // tool in the backend folder" message, and zero rows asks for stores to be created
            // first.
            DataTable table = Basic.GetActiveLocSet();
            if (table == null)
            {
                MessageBox.Show("请确保此工具程序放在EEE服装连锁版后台管理文件夹中！", "出错啦", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Only option A is disabled, because it needs a location; front-end import stays
                // available, which is why btnImportPOS_Click saves and restores btnOK.Enabled.
                this.btnOK.Enabled = false;
                return;
            }
            else if (table.Rows.Count == 0)
            {
                MessageBox.Show("请先建立好仓库店铺信息才可使用本工具导入单机版数据！", "出错啦", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.btnOK.Enabled = false;
                return;
            }
            // Binding happens only when at least one location row exists, so
            // cboLocation.SelectedValue can be null only when btnOK is already disabled.
            this.cboLocation.DataSource = table;
        }
    }
}
