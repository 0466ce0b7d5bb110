namespace BlackListsNET.Forms
{
    partial class InvoicesPaymentsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoicesPaymentsForm));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.DetalleGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ResultGridControl = new DevExpress.XtraGrid.GridControl();
            this.ResultGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.VerXMLBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.DescXMLBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.VerPDFBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ExportarExcelBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.DescPDFBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).BeginInit();
            this.ClientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DetalleGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ResultGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ResultGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            // 
            // 
            // 
            this.RibbonControl.ApplicationButtonImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("RibbonControl.ApplicationButtonImageOptions.Image")));
            this.RibbonControl.ExpandCollapseItem.Id = 0;
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.RibbonControl.ExpandCollapseItem,
            this.VerXMLBarButtonItem,
            this.ExportarExcelBarButtonItem,
            this.DescXMLBarButtonItem,
            this.VerPDFBarButtonItem,
            this.DescPDFBarButtonItem});
            this.RibbonControl.MaxItemId = 15;
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.RibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.RibbonControl.SearchEditItem.EditWidth = 150;
            this.RibbonControl.SearchEditItem.Id = -5000;
            this.RibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.RibbonControl.Size = new System.Drawing.Size(800, 141);
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.layoutControl1);
            this.ClientPanel.Location = new System.Drawing.Point(0, 141);
            this.ClientPanel.Size = new System.Drawing.Size(800, 285);
            // 
            // GeneralSmallImageCollection
            // 
            this.GeneralSmallImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("GeneralSmallImageCollection.ImageStream")));
            this.GeneralSmallImageCollection.Images.SetKeyName(0, "exit_24_hot.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(1, "user_32.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(2, "win_32_hot.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(3, "Help.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(4, "1412975925_Revert.png");
            // 
            // DetalleGridView
            // 
            this.DetalleGridView.GridControl = this.ResultGridControl;
            this.DetalleGridView.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Count, "UUID", null, "")});
            this.DetalleGridView.Name = "DetalleGridView";
            // 
            // ResultGridControl
            // 
            gridLevelNode1.LevelTemplate = this.DetalleGridView;
            gridLevelNode1.RelationName = "Detalle";
            this.ResultGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.ResultGridControl.Location = new System.Drawing.Point(12, 12);
            this.ResultGridControl.MainView = this.ResultGridView;
            this.ResultGridControl.MenuManager = this.RibbonControl;
            this.ResultGridControl.Name = "ResultGridControl";
            this.ResultGridControl.Size = new System.Drawing.Size(776, 261);
            this.ResultGridControl.TabIndex = 4;
            this.ResultGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ResultGridView,
            this.DetalleGridView});
            // 
            // ResultGridView
            // 
            this.ResultGridView.GridControl = this.ResultGridControl;
            this.ResultGridView.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Count, "UUID", null, "")});
            this.ResultGridView.Name = "ResultGridView";
            this.ResultGridView.OptionsMenu.ShowFooterItem = true;
            this.ResultGridView.OptionsView.ShowFooter = true;
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup2});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "Opciones";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.VerXMLBarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.DescXMLBarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.VerPDFBarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.DescPDFBarButtonItem);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "Herramientas";
            // 
            // VerXMLBarButtonItem
            // 
            this.VerXMLBarButtonItem.Caption = "VerXML";
            this.VerXMLBarButtonItem.Id = 9;
            this.VerXMLBarButtonItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("VerXMLBarButtonItem.ImageOptions.SvgImage")));
            this.VerXMLBarButtonItem.Name = "VerXMLBarButtonItem";
            this.VerXMLBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.VerXMLBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.VerXMLBarButtonItem_ItemClick);
            // 
            // DescXMLBarButtonItem
            // 
            this.DescXMLBarButtonItem.Caption = "Descargar XML";
            this.DescXMLBarButtonItem.Id = 12;
            this.DescXMLBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("DescXMLBarButtonItem.ImageOptions.Image")));
            this.DescXMLBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("DescXMLBarButtonItem.ImageOptions.LargeImage")));
            this.DescXMLBarButtonItem.Name = "DescXMLBarButtonItem";
            this.DescXMLBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DescXMLBarButtonItem_ItemClick);
            // 
            // VerPDFBarButtonItem
            // 
            this.VerPDFBarButtonItem.Caption = "Ver PDF";
            this.VerPDFBarButtonItem.Id = 13;
            this.VerPDFBarButtonItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("VerPDFBarButtonItem.ImageOptions.SvgImage")));
            this.VerPDFBarButtonItem.Name = "VerPDFBarButtonItem";
            this.VerPDFBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.VerPDFBarButtonItem_ItemClick);
            // 
            // ExportarExcelBarButtonItem
            // 
            this.ExportarExcelBarButtonItem.Caption = "Exportar Excel";
            this.ExportarExcelBarButtonItem.Id = 11;
            this.ExportarExcelBarButtonItem.ImageOptions.Image = global::BlackListsNET.Properties.Resources._2;
            this.ExportarExcelBarButtonItem.Name = "ExportarExcelBarButtonItem";
            this.ExportarExcelBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.ExportarExcelBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ExportarExcelBarButtonItem_ItemClick);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.ResultGridControl);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(800, 285);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(800, 285);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ResultGridControl;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(780, 265);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.ExportarExcelBarButtonItem);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "ribbonPageGroup2";
            // 
            // DescPDFBarButtonItem
            // 
            this.DescPDFBarButtonItem.Caption = "Descargar PDF";
            this.DescPDFBarButtonItem.Id = 14;
            this.DescPDFBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("DescPDFBarButtonItem.ImageOptions.Image")));
            this.DescPDFBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("DescPDFBarButtonItem.ImageOptions.LargeImage")));
            this.DescPDFBarButtonItem.Name = "DescPDFBarButtonItem";
            this.DescPDFBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DescPDFBarButtonItem_ItemClick);
            // 
            // InvoicesPaymentsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("xLNP110101.IconOptions.Icon")));
            this.Name = "InvoicesPaymentsForm";
            this.Text = "Facturas y pagos";
            this.Load += new System.EventHandler(this.InvoicesPaymentsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).EndInit();
            this.ClientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DetalleGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ResultGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ResultGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.BarButtonItem VerXMLBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraGrid.GridControl ResultGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView ResultGridView;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraGrid.Views.Grid.GridView DetalleGridView;
        private DevExpress.XtraBars.BarButtonItem ExportarExcelBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem DescXMLBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem VerPDFBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.BarButtonItem DescPDFBarButtonItem;
    }
}
