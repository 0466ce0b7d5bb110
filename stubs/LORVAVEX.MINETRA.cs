// Stand-in for the maker's LORVAVEX.MINETRA framework (CoreFoundation: Estuder, Chk_Net, eBook, the licence web
// service; WinForms: the base ribbon form, the wait form, the grid's check box selector, the Excel export),
// written from BlackListsNET's callers. The licence web service's stand-in always refuses.
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.Classes;
using LORVAVEX.PROCNASA.DataAccess;
using MiniExcelLibs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects
{
    /// <summary>Formato de cultura y tema, de la configuracion "Lorvavex".</summary>
    public class CLS_EstuderConfigurationInfo
    {
        public CLS_EstuderConfigurationInfo() { CLS_Config99.ReadInto(this, "Lorvavex"); }
        public string CultureFormat { get; set; }
        public string Theme { get; set; }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects
{
    public class CLS_ProjectInfo
    {
        public int Id { get; set; }
        public string ConfigurationName { get; set; }
        public string PasswordServer { get; set; }
        public string PasswordUser { get; set; }
        public string PasswordPassword { get; set; }
        public string EstuderDatabase { get; set; }
        public string PasswordDatabase { get; set; }
        public string EbookDatabase { get; set; }
        public int IdSerial { get; set; }
        public string LicenseObjectId { get; set; }
        public string LicenseSerial { get; set; }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer
{
    public class CLS_Project
    {
        /// <summary>El proyecto con ese Id en Projects.sys (junto al programa), o null.</summary>
        public CLS_ProjectInfo GetProjectFromSys(int id)
        {
            using (StreamReader reader = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projects.sys")))
                return ((List<CLS_ProjectInfo>)new XmlSerializer(typeof(List<CLS_ProjectInfo>)).Deserialize(reader)).FirstOrDefault(p => p.Id == id);
        }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService
{
    public class AuthSoapHd { }

    public class CLS_ProjectInfo
    {
        public int Id { get; set; }
        public string ConfigurationName { get; set; }
        public string PasswordServer { get; set; }
        public string PasswordUser { get; set; }
        public string PasswordPassword { get; set; }
        public string EstuderDatabsase { get; set; }
        public string PasswordDatabase { get; set; }
        public string EbookDatabase { get; set; }
        public string LicenseObjectId { get; set; }
    }

    /// <summary>Stand-in for the maker's licence web service: it always refuses, no project is given.</summary>
    public class Service : IDisposable
    {
        public AuthSoapHd AuthSoapHdValue { get; set; }
        public CLS_ProjectInfo GetProject(int id) => null;
        public void Dispose() { }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks
{
    public class CLS_CompaniaInfo
    {
        public string Rfc { get; set; }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks
{
    public class CLS_CompaniaBAL
    {
        /// <summary>La compañia del proyecto actual (tabla COMPANIA de su base del sistema).</summary>
        public CLS_CompaniaInfo GetCompaniaInfo()
        {
            DataTable company = SqlHelper.ExecuteDatatable("select RFC from COMPANIA", GLOBAL.CONFIG.SystemConnectionString);
            return new CLS_CompaniaInfo { Rfc = company.Rows.Count == 0 ? "" : company.Rows[0]["RFC"].ToString() };
        }
    }
}

namespace LORVAVEX.MINETRA.WinForms
{
    /// <summary>Forma base con cinta y panel cliente; toma la cultura de GLOBAL.Customization.</summary>
    public class eBookGeneralRibbonForm : RibbonForm
    {
        protected RibbonControl RibbonControl = new RibbonControl();
        protected PanelControl ClientPanel = new PanelControl { Dock = DockStyle.Fill };
        protected ImageCollection GeneralSmallImageCollection = new ImageCollection();
        protected RepositoryItemProgressBar RepositoryItemProgressBar1 = new RepositoryItemProgressBar();
        protected bool bEnableEvents = true;

        public eBookGeneralRibbonForm()
        {
            if (!string.IsNullOrEmpty(GLOBAL.Customization?.CultureFormat))
                Thread.CurrentThread.CurrentCulture = new CultureInfo(GLOBAL.Customization.CultureFormat);
            Controls.Add(ClientPanel);
            Controls.Add(RibbonControl);
        }
    }

    public class WaitForm1 : DevExpress.XtraWaitForm.WaitForm { }
}

namespace LORVAVEX.MINETRA.WinForms.Common
{
    /// <summary>Una casilla en cada renglon de la vista principal de la rejilla.</summary>
    public class GridCheckBoxRowSelector
    {
        readonly GridControl grid;
        readonly DataGridViewCheckBoxColumn column = new DataGridViewCheckBoxColumn { Name = "CheckMarkSelection", HeaderText = "", Width = 30 };

        public GridCheckBoxRowSelector(GridView view)
        {
            if (view.GridControl.MainView != view) return;
            grid = view.GridControl;
            grid.Columns.Insert(0, column);
            grid.CurrentCellDirtyStateChanged += (s, e) => { if (grid.CurrentCell?.OwningColumn == column) grid.CommitEdit(DataGridViewDataErrorContexts.Commit); };
        }

        List<DataGridViewRow> Selected => grid == null ? new List<DataGridViewRow>()
            : grid.Rows.Cast<DataGridViewRow>().Where(r => true.Equals(r.Cells[column.Index].Value)).ToList();

        public int SelectedCount => Selected.Count;
        public object GetSelectedRow(int index) => Selected[index].DataBoundItem;
    }
}

namespace LORVAVEX.MINETRA.WinForms.Common.Classes
{
    public static class CLS_Excel
    {
        /// <summary>Escribe las columnas y renglones mostrados de la rejilla en un .xlsx nuevo y lo abre.</summary>
        public static void ExportAndOpenExcelFile(GridControl grid)
        {
            List<DataGridViewColumn> columns = grid.Columns.Cast<DataGridViewColumn>()
                .Where(c => c.Visible && !string.IsNullOrEmpty(c.DataPropertyName)).OrderBy(c => c.DisplayIndex).ToList();
            List<Dictionary<string, object>> rows = grid.Rows.Cast<DataGridViewRow>()
                .Select(r => columns.ToDictionary(c => c.HeaderText, c => r.Cells[c.Index].Value)).ToList();
            string file = Path.Combine(Path.GetTempPath(), string.Format("Export_{0:yyyyMMddHHmmssfff}.xlsx", DateTime.Now));
            MiniExcel.SaveAs(file, rows);
            Process.Start("cmd.exe", string.Format("/C start \"\" \"{0}\"", file));
        }
    }
}
