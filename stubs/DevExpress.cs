// Stand-in for the DevExpress controls that BlackListsNET calls (XtraBars, Ribbon, XtraGrid, XtraLayout,
// XtraSplashScreen, Utils, Data), built on System.Windows.Forms. Only the members that the program calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Data
{
    public enum SummaryItemType { Count }
}

namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric }
    public enum DefaultBoolean { Default, True, False }
    public class ImageCollectionStreamer { }

    /// <summary>Imagenes de la forma con sus nombres.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollectionStreamer ImageStream { get; set; }
        public ImageKeys Images { get; } = new ImageKeys();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ImageKeys : List<string>
    {
        public void SetKeyName(int index, string name)
        {
            while (Count <= index) Add(null);
            this[index] = name;
        }
    }
}

namespace DevExpress.Utils.Svg
{
    public class SvgImage { }
}

namespace DevExpress.XtraEditors
{
    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemProgressBar : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraWaitForm
{
    /// <summary>Forma de espera: titulo y descripcion.</summary>
    public class WaitForm : Form
    {
        readonly Label caption = new Label { Dock = DockStyle.Top, Font = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold) };
        readonly Label description = new Label { Dock = DockStyle.Fill };

        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Size = new Size(300, 90);
            Controls.Add(description);
            Controls.Add(caption);
        }

        public void SetCaption(string text) { caption.Text = Text = text; }
        public void SetDescription(string text) { description.Text = text; }
    }
}

namespace DevExpress.XtraSplashScreen
{
    using DevExpress.XtraWaitForm;

    public class SplashScreenManager : IDisposable
    {
        readonly Form owner;
        readonly Type waitFormType;
        WaitForm waitForm;

        /// <summary>
        /// In this stub useFadeIn and useFadeOut are ignored, while DevExpress fades the wait form
        /// in and out when they are true.
        /// </summary>
        public SplashScreenManager(Form parentForm, Type waitFormType, bool useFadeIn, bool useFadeOut)
        {
            owner = parentForm;
            this.waitFormType = waitFormType;
        }

        public bool IsSplashFormVisible => waitForm != null && waitForm.Visible;

        /// <summary>
        /// In this stub the wait form is shown on the calling UI thread, with Application.DoEvents
        /// pumping messages so it paints; DevExpress runs splash and wait forms on a separate
        /// thread.
        /// </summary>
        public void ShowWaitForm()
        {
            waitForm = (WaitForm)Activator.CreateInstance(waitFormType);
            waitForm.Show(owner != null && owner.Visible ? owner : null);
            Application.DoEvents();
        }

        public void SetWaitFormCaption(string caption) { waitForm?.SetCaption(caption); Application.DoEvents(); }
        public void SetWaitFormDescription(string description) { waitForm?.SetDescription(description); Application.DoEvents(); }

        public void CloseWaitForm()
        {
            waitForm?.Close();
            waitForm = null;
        }

        public void Dispose() => CloseWaitForm();
    }
}

namespace DevExpress.XtraBars
{
    public enum BarItemLinkAlignment { Default, Left, Right }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class BarItemImageOptions
    {
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
        public Utils.Svg.SvgImage SvgImage { get; set; }
        public Utils.DefaultBoolean AllowGlyphSkinning { get; set; }
    }

    public class BarItem : Component
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public Ribbon.RibbonItemStyles RibbonStyle { get; set; }
        public event ItemClickEventHandler ItemClick;
        public void PerformClick() => ItemClick?.Invoke(this, new ItemClickEventArgs(this));
    }

    public class BarButtonItem : BarItem { }
    public class BarEditItem : BarItem { public int EditWidth { get; set; } }
}

namespace DevExpress.XtraBars.Ribbon
{
    [Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }

    public class RibbonPage
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public List<RibbonPageGroup> Groups { get; } = new List<RibbonPageGroup>();
    }

    public class RibbonPageGroup
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public List<BarItem> ItemLinks { get; } = new List<BarItem>();
    }

    public class RibbonQuickAccessToolbar { public bool ShowCustomizeItem { get; set; } }

    /// <summary>La cinta: un boton por cada liga de los grupos de sus paginas, que levanta ItemClick.</summary>
    public class RibbonControl : FlowLayoutPanel, ISupportInitialize
    {
        public RibbonControl() { Dock = DockStyle.Top; }

        public BarItemImageOptions ApplicationButtonImageOptions { get; } = new BarItemImageOptions();
        public BarItem ExpandCollapseItem { get; } = new BarItem();
        public BarEditItem SearchEditItem { get; } = new BarEditItem();
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public List<RibbonPage> Pages { get; } = new List<RibbonPage>();
        public int MaxItemId { get; set; }

        public void BeginInit() { }

        /// <summary>
        /// In this stub pages and groups are flattened into one row of buttons, built only here, so
        /// items linked after EndInit get no button; a DevExpress ribbon shows page tabs and groups
        /// and updates when items change.
        /// </summary>
        public void EndInit()
        {
            Controls.Clear();
            foreach (RibbonPage page in Pages)
                foreach (RibbonPageGroup group in page.Groups)
                    foreach (BarItem item in group.ItemLinks)
                    {
                        Button button = new Button
                        {
                            Text = item.Caption,
                            Image = item.ImageOptions.LargeImage ?? item.ImageOptions.Image,
                            TextImageRelation = TextImageRelation.ImageAboveText,
                            AutoSize = true
                        };
                        button.Click += (s, e) => item.PerformClick();
                        Controls.Add(button);
                    }
        }
    }

    public class RibbonForm : Form
    {
        public RibbonForm() { IconOptions = new FormIconOptions(this); }
        public FormIconOptions IconOptions { get; }
    }

    public class FormIconOptions
    {
        readonly Form form;
        public FormIconOptions(Form form) { this.form = form; }
        public Icon Icon { get => form.Icon; set { if (value != null) form.Icon = value; } }
    }
}

namespace DevExpress.XtraLayout
{
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public bool TextVisible { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
        public Size TextSize { get; set; }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public Utils.DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; }
        public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
    }

    /// <summary>Acomoda el control de cada elemento de su grupo raiz en todo su espacio.</summary>
    public class LayoutControl : Panel, ISupportInitialize
    {
        public LayoutControlGroup Root { get; set; }
        public void BeginInit() { }

        /// <summary>
        /// In this stub each item's control simply fills the panel, and Location, Size and TextSize
        /// are ignored; a DevExpress LayoutControl places every item by its layout settings and
        /// shows its caption.
        /// </summary>
        public void EndInit()
        {
            foreach (BaseLayoutItem item in Root.Items)
                if (item is LayoutControlItem controlItem && controlItem.Control != null) controlItem.Control.Dock = DockStyle.Fill;
        }
    }
}

namespace DevExpress.XtraGrid
{
    using DevExpress.XtraGrid.Views.Base;

    public class GridSummaryItem
    {
        public string FieldName { get; set; }
        public Data.SummaryItemType SummaryType { get; set; }
        public string DisplayFormat { get; set; }
    }

    public class GridGroupSummaryItem : GridSummaryItem
    {
        /// <summary>
        /// In this stub showInColumn is dropped; the DevExpress constructor uses it as the column
        /// under which the group summary is shown.
        /// </summary>
        public GridGroupSummaryItem(Data.SummaryItemType summaryType, string fieldName, object showInColumn, string displayFormat)
        {
            SummaryType = summaryType;
            FieldName = fieldName;
            DisplayFormat = displayFormat;
        }
    }

    public class GridColumnSummaryItem : GridSummaryItem { }

    public class GridLevelNode
    {
        public BaseView LevelTemplate { get; set; }
        public string RelationName { get; set; }
        public List<GridLevelNode> Nodes { get; } = new List<GridLevelNode>();
    }

    /// <summary>La rejilla: muestra su DataSource con las columnas de su vista principal.</summary>
    public class GridControl : DataGridView
    {
        public GridControl()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
        }

        public BaseView MainView { get; set; }
        public object MenuManager { get; set; }
        public GridLevelNode LevelTree { get; } = new GridLevelNode();
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : System.ComponentModel.Component, System.ComponentModel.ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }

    public class GridOptionsView
    {
        /// <summary>
        /// In this stub ShowFooter and the summary lists only hold values and nothing is drawn,
        /// because DataGridView has no footer; DevExpress shows the footer and the summaries.
        /// </summary>
        public bool ShowFooter { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
        public GroupFooterShowMode GroupFooterShowMode { get; set; }
    }

    public class GridOptionsMenu { public bool ShowFooterItem { get; set; } }
    public class GridOptionsBehavior { public bool AutoPopulateColumns { get; set; } = true; }

    public class FormatInfo
    {
        readonly DataGridViewColumn column;
        public FormatInfo(DataGridViewColumn column) { this.column = column; }
        public Utils.FormatType FormatType { get; set; }
        public string FormatString { get => column.DefaultCellStyle.Format; set => column.DefaultCellStyle.Format = value; }
    }

    /// <summary>Columna mostrada de la rejilla.</summary>
    public class GridColumn
    {
        readonly DataGridViewColumn column;
        public GridColumn(DataGridViewColumn column) { this.column = column; DisplayFormat = new FormatInfo(column); }
        public bool Visible { get => column.Visible; set => column.Visible = value; }
        public FormatInfo DisplayFormat { get; }
        public List<GridSummaryItem> Summary { get; } = new List<GridSummaryItem>();
    }

    public class GridView : BaseView
    {
        public List<GridSummaryItem> GroupSummary { get; } = new List<GridSummaryItem>();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();

        /// <summary>
        /// In this stub every read builds a new collection, and the indexer builds a new
        /// GridColumn, so summary items added to one are lost on the next lookup; DevExpress keeps
        /// one persistent column object per field.
        /// </summary>
        public GridColumnCollection Columns => new GridColumnCollection(GridControl);

        public void BestFitColumns() => GridControl.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
    }

    public class GridColumnCollection
    {
        readonly GridControl grid;
        public GridColumnCollection(GridControl grid) { this.grid = grid; }
        public GridColumn this[string fieldName] => grid.Columns[fieldName] == null ? null : new GridColumn(grid.Columns[fieldName]);
    }
}
