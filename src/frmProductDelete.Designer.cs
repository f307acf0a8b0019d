namespace AlbeVo
{
    partial class frmProductDelete
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProductDelete));
            this.label10 = new System.Windows.Forms.Label();
            this.cboSeason = new IxridexLib.Controls.MComboBox();
            this.cboBrand = new IxridexLib.Controls.MComboBox();
            this.cboSupplier = new IxridexLib.Controls.MComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cboCategory = new IxridexLib.Controls.TreeCombobox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnConfirm = new IxridexLib.Controls.MButton();
            this.lblTitle = new System.Windows.Forms.Label();
            this.mLoading1 = new IxridexLib.Controls.MLoading();
            this.rdoDelTrans = new System.Windows.Forms.RadioButton();
            this.rdoDelAll = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(59, 100);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 12);
            this.label10.TabIndex = 114;
            this.label10.Text = "供应商:";
            // 
            // cboSeason
            // 
            this.cboSeason.ColumnWidths = "30;168";
            this.cboSeason.ControlBorderStyle = IxridexLib.Controls.ControlBorderStyle.FixedSingle;
            this.cboSeason.DisplayMember = "SeasonName";
            this.cboSeason.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cboSeason.FormattingEnabled = true;
            this.cboSeason.LineColor = System.Drawing.Color.LightSteelBlue;
            this.cboSeason.Location = new System.Drawing.Point(112, 162);
            this.cboSeason.Name = "cboSeason";
            this.cboSeason.Size = new System.Drawing.Size(186, 22);
            this.cboSeason.TabIndex = 100;
            this.cboSeason.ValueMember = "SeasonSID";
            // 
            // cboBrand
            // 
            this.cboBrand.ColumnWidths = "30;168";
            this.cboBrand.ControlBorderStyle = IxridexLib.Controls.ControlBorderStyle.FixedSingle;
            this.cboBrand.DisplayMember = "BrandName";
            this.cboBrand.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cboBrand.FormattingEnabled = true;
            this.cboBrand.LineColor = System.Drawing.Color.LightSteelBlue;
            this.cboBrand.Location = new System.Drawing.Point(112, 129);
            this.cboBrand.Name = "cboBrand";
            this.cboBrand.Size = new System.Drawing.Size(186, 22);
            this.cboBrand.TabIndex = 98;
            this.cboBrand.ValueMember = "BrandSID";
            // 
            // cboSupplier
            // 
            this.cboSupplier.ActiveBackColor = System.Drawing.Color.White;
            this.cboSupplier.ColumnWidths = "30;168";
            this.cboSupplier.ControlBorderStyle = IxridexLib.Controls.ControlBorderStyle.FixedSingle;
            this.cboSupplier.DisplayMember = "SupplierName";
            this.cboSupplier.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cboSupplier.FormattingEnabled = true;
            this.cboSupplier.LineColor = System.Drawing.Color.LightSteelBlue;
            this.cboSupplier.Location = new System.Drawing.Point(112, 95);
            this.cboSupplier.Name = "cboSupplier";
            this.cboSupplier.Size = new System.Drawing.Size(186, 22);
            this.cboSupplier.TabIndex = 99;
            this.cboSupplier.ValueMember = "SupplierSID";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(71, 167);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 12);
            this.label5.TabIndex = 110;
            this.label5.Text = "季节:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(71, 134);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 12);
            this.label4.TabIndex = 109;
            this.label4.Text = "品牌:";
            // 
            // cboCategory
            // 
            this.cboCategory.ControlBorderStyle = IxridexLib.Controls.ControlBorderStyle.FixedSingle;
            this.cboCategory.DisplayMember = "CategoryName";
            this.cboCategory.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cboCategory.DropDownHeight = 200;
            this.cboCategory.DropDownWidth = 200;
            this.cboCategory.FormattingEnabled = true;
            this.cboCategory.IntegralHeight = false;
            this.cboCategory.LineColor = System.Drawing.Color.LightSteelBlue;
            this.cboCategory.Location = new System.Drawing.Point(112, 61);
            this.cboCategory.Name = "cboCategory";
            this.cboCategory.Size = new System.Drawing.Size(186, 22);
            this.cboCategory.TabIndex = 97;
            this.cboCategory.ValueMember = "CategorySID";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(47, 66);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 12);
            this.label6.TabIndex = 108;
            this.label6.Text = "商品类别:";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(35, 225);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(280, 2);
            this.groupBox2.TabIndex = 106;
            this.groupBox2.TabStop = false;
            // 
            // btnConfirm
            // 
            this.btnConfirm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConfirm.Image = ((System.Drawing.Image)(resources.GetObject("btnConfirm.Image")));
            this.btnConfirm.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnConfirm.Location = new System.Drawing.Point(122, 235);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(110, 30);
            this.btnConfirm.TabIndex = 104;
            this.btnConfirm.Text = "执行批量删除";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(204)))), ((int)(((byte)(234)))));
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(350, 48);
            this.lblTitle.TabIndex = 101;
            this.lblTitle.Text = "批量删除商品信息";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mLoading1
            // 
            this.mLoading1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mLoading1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(204)))), ((int)(((byte)(234)))));
            this.mLoading1.InnerCircleRadius = 8;
            this.mLoading1.Location = new System.Drawing.Point(314, 12);
            this.mLoading1.Name = "mLoading1";
            this.mLoading1.OuterCircleRadius = 10;
            this.mLoading1.Size = new System.Drawing.Size(24, 24);
            this.mLoading1.SpokeThickness = 4;
            this.mLoading1.TabIndex = 115;
            this.mLoading1.Text = "mLoading1";
            this.mLoading1.Visible = false;
            // 
            // rdoDelTrans
            // 
            this.rdoDelTrans.AutoSize = true;
            this.rdoDelTrans.Checked = true;
            this.rdoDelTrans.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rdoDelTrans.ForeColor = System.Drawing.Color.Navy;
            this.rdoDelTrans.Location = new System.Drawing.Point(8, 197);
            this.rdoDelTrans.Name = "rdoDelTrans";
            this.rdoDelTrans.Size = new System.Drawing.Size(155, 16);
            this.rdoDelTrans.TabIndex = 116;
            this.rdoDelTrans.TabStop = true;
            this.rdoDelTrans.Text = "仅商品关联的各交易数据";
            this.rdoDelTrans.UseVisualStyleBackColor = true;
            // 
            // rdoDelAll
            // 
            this.rdoDelAll.AutoSize = true;
            this.rdoDelAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rdoDelAll.ForeColor = System.Drawing.Color.Navy;
            this.rdoDelAll.Location = new System.Drawing.Point(188, 197);
            this.rdoDelAll.Name = "rdoDelAll";
            this.rdoDelAll.Size = new System.Drawing.Size(155, 16);
            this.rdoDelAll.TabIndex = 116;
            this.rdoDelAll.Text = "包含商品信息的全部数据";
            this.rdoDelAll.UseVisualStyleBackColor = true;
            // 
            // frmProductDelete
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 272);
            this.Controls.Add(this.rdoDelAll);
            this.Controls.Add(this.rdoDelTrans);
            this.Controls.Add(this.mLoading1);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.cboSeason);
            this.Controls.Add(this.cboBrand);
            this.Controls.Add(this.cboSupplier);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cboCategory);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.lblTitle);
            this.Name = "frmProductDelete";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "批量删除商品信息V1.2";
            this.Load += new System.EventHandler(this.frmProductDelete_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label10;
        private IxridexLib.Controls.MComboBox cboSeason;
        private IxridexLib.Controls.MComboBox cboBrand;
        private IxridexLib.Controls.MComboBox cboSupplier;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private IxridexLib.Controls.TreeCombobox cboCategory;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox2;
        private IxridexLib.Controls.MButton btnConfirm;
        private System.Windows.Forms.Label lblTitle;
        private IxridexLib.Controls.MLoading mLoading1;
        private System.Windows.Forms.RadioButton rdoDelTrans;
        private System.Windows.Forms.RadioButton rdoDelAll;
    }
}
