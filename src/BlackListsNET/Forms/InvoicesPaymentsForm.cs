/*
 * Loads vouchers (comprobantes) from several project databases and shows them in a grid. Each
 * listed project's RFC must match the company's. Ribbon buttons can open one selected voucher in
 * an external process or download the XML or PDF of many. On load, Process reads
 * MultiEmpresaConfigHUB.xml and calls VerifySelectProject for each matching project. That call
 * rewrites the shared GLOBAL.CONFIG connection settings, and the per-project SQL text is then
 * built from them. Process then switches back to the project that was active when the form opened
 * and runs one combined batch. Any code that switches projects must switch back to
 * idProyectConcentrador afterwards, because every later database call reads GLOBAL.CONFIG.
 */
using DevExpress.XtraBars;
using DevExpress.XtraSplashScreen;
using LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.WinForms.Common.Classes;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Comprobantes;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.DataAccess;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BlackListsNET.Forms
{
    public partial class InvoicesPaymentsForm : eBookGeneralRibbonForm
    {
        /// <summary>
        /// Wait form shared by every method that reports progress. MessageToSplash creates it on
        /// first use, and CloseSplash disposes it and sets it back to null.
        /// </summary>
        SplashScreenManager splash;
        /// <summary>
        /// Capa de Negocios de datos generales de la compañía
        /// </summary>
        CLS_CompaniaBAL CompanyBAL;
        /// <summary>
        /// Entidad de Datos de Información de Compañía
        /// </summary>
        CLS_CompaniaInfo CompanyInfo;
        /// <summary>
        /// Checkbox selector over the main grid view, created in the Load handler. The view,
        /// download and launch handlers read the chosen rows from it, using the UUID and hidden
        /// Project columns.
        /// </summary>
        GridCheckBoxRowSelector TempGridCheckMark;
        /// <summary>
        /// Checkbox selector attached to the detail ("Detalle") level view in the Load handler.
        /// </summary>
        GridCheckBoxRowSelector TempGridCheckMarkP;
        /// <summary>
        /// Project code that was active when the form loaded. Process and both download handlers
        /// pass it to VerifySelectProject to restore GLOBAL.CONFIG after visiting other projects.
        /// </summary>
        string idProyectConcentrador;
        /// <summary>
        /// Filled from MultiEmpresaConfigHUB.xml when that file exists. Each table is filtered on
        /// an RFC column and must also have a ProjectId column. When the file is missing, the set
        /// has no tables and no project is queried.
        /// </summary>
        DataSet dsProjects;
        /// <summary>
        /// Must be set before the form loads, because Process calls Origen.ToUpper() and a null
        /// value ends up as the Load error message. Process compares it case-insensitively with
        /// "PROVEEDORES", while the PDF download compares it case-sensitively with "Proveedores".
        /// </summary>
        public string Origen { get; set; }
        /// <summary>
        /// Counterpart RFC used in the WHERE clause. A null value formats as an empty string, so
        /// the filter becomes a comparison with ''.
        /// </summary>
        public string RFC { get; set; }


        /// <summary>
        /// Only builds the designer controls. The caller sets Origen and RFC after construction and
        /// before the form is shown, since loading starts the query.
        /// </summary>
        public InvoicesPaymentsForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Shows or updates the shared wait form. The first call creates the manager and later
        /// calls only change the caption and description. Any failure is rethrown as a new
        /// exception carrying only the original message, prefixed with the method name.
        /// </summary>
        private void MessageToSplash(string _caption, string _description)
        {
            try
            {
                if (splash == null)
                    splash = new SplashScreenManager(this, typeof(LORVAVEX.MINETRA.WinForms.WaitForm1), false, false);

                if (!splash.IsSplashFormVisible)
                    splash.ShowWaitForm();

                splash.SetWaitFormCaption(_caption);
                splash.SetWaitFormDescription(_description);
            }
            catch (Exception err)
            {
                throw new Exception(string.Format("MessageToSplash(): {0}", err.Message));
            }
        }
        /// <summary>
        /// Closes and disposes the wait form and clears the field, so the next MessageToSplash call
        /// builds a new manager. It does nothing when no wait form exists.
        /// </summary>
        private void CloseSplash()
        {
            try
            {
                if (splash != null)
                {
                    if (splash.IsSplashFormVisible) splash.CloseWaitForm();
                    splash.Dispose();
                    splash = null;
                }
            }
            catch (Exception err)
            {
                throw new Exception(string.Format("CloseSplash(): {0}", err.Message));
            }
        }
        /// <summary>
        /// Starts BlackListsNET.exe from the application folder, hidden, and returns without
        /// waiting for it to exit. For example, project "7", function "VERXMLAUDBYUUID" and
        /// parameters "'abc'" give the arguments "login - VERXMLAUDBYUUID 7 'abc' ". Errors are
        /// rethrown prefixed with "Laucher: ", and the wait form is closed whatever happens.
        /// </summary>
        public void Laucher(string Project, string Funcion, string Parametros)
        {
            try
            {
                MessageToSplash("Por favor espere...", "");
                Process _procLorvavex = new Process();
                _procLorvavex.StartInfo.FileName = Path.Combine(System.Windows.Forms.Application.StartupPath, "BlackListsNET.exe");
                // La clave no va en la linea de comandos: "-" indica que se lee de la entrada estandar
                _procLorvavex.StartInfo.Arguments = $"{ GLOBAL.gUsuario.Login} - { Funcion} { Project} { Parametros } ";
                _procLorvavex.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // Standard input can only be redirected when UseShellExecute is false.
                _procLorvavex.StartInfo.UseShellExecute = false;
                _procLorvavex.StartInfo.RedirectStandardInput = true;
                _procLorvavex.Start();
                _procLorvavex.StandardInput.WriteLine(GLOBAL.gUsuario.Password);
                // Closing the stream marks the end of input, so the child process sees the
                // password line followed by end-of-file.
                _procLorvavex.StandardInput.Close();
            }
            catch (Exception e1)
            {
                throw new Exception("Laucher: " + e1.Message);
            }
            finally
            {
                CloseSplash();
                splash = null;
            }
        }
        /// <summary>
        /// Makes the given project the current one by filling GLOBAL.CONFIG and its three
        /// connection strings. It looks the project up first in the local project list, then
        /// through the license web service. It throws if the web service also returns nothing or
        /// the system database cannot be reached. A non-numeric id fails in Convert.ToInt32, and
        /// that error is wrapped like the others.
        /// </summary>
        public void VerifySelectProject(string ProjectId)
        {
            try
            {
                CLS_Project bCLS_Project = new CLS_Project();
                LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo proj = bCLS_Project.GetProjectFromSys(Convert.ToInt32(ProjectId));

                //si no se encuentra el proyecto y no es local, se buscar en los proyectos web
                if (proj == null)
                {
                    using (Service ws = new Service() { AuthSoapHdValue = new AuthSoapHd() })
                    {
                        LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.CLS_ProjectInfo projectInfo = ws.GetProject(Convert.ToInt32(ProjectId));
                        if (projectInfo == null)
                        {
                            throw new Exception(string.Format("No fue posible encontrar al proyecto [{0}] especificado en el Projects.sys", ProjectId));
                        }
                        else
                        {
                            // Builds the local project entity from the web service result. This
                            // result carries no serial, so IdSerial is 0 and LicenseSerial is
                            // empty.
                            proj = new LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo
                            {
                                EstuderDatabase = projectInfo.EstuderDatabsase,
                                PasswordDatabase = projectInfo.PasswordDatabase,
                                EbookDatabase = projectInfo.EbookDatabase,
                                PasswordPassword = projectInfo.PasswordPassword,
                                ConfigurationName = projectInfo.ConfigurationName,
                                PasswordServer = projectInfo.PasswordServer,
                                PasswordUser = projectInfo.PasswordUser,
                                IdSerial = 0,
                                Id = projectInfo.Id,
                                LicenseObjectId = projectInfo.LicenseObjectId,
                                LicenseSerial = string.Empty
                            };
                        }
                    }
                }

                // From here on, every SqlHelper call that reads GLOBAL.CONFIG targets this
                // project.
                GLOBAL.CONFIG.DbEstuder = proj.EstuderDatabase;
                GLOBAL.CONFIG.DbPass = proj.PasswordDatabase;
                GLOBAL.CONFIG.DbSystem = proj.EbookDatabase;
                GLOBAL.CONFIG.Password = proj.PasswordPassword;
                GLOBAL.CONFIG.ProjectName = proj.ConfigurationName;
                GLOBAL.CONFIG.Server = proj.PasswordServer;
                GLOBAL.CONFIG.Username = proj.PasswordUser;
                GLOBAL.CONFIG.LicenseCode = proj.IdSerial.ToString();
                GLOBAL.CONFIG.ProjectCode = proj.Id.ToString();
                GLOBAL.CONFIG.LicenseObjectId = proj.LicenseObjectId;
                GLOBAL.CONFIG.LicenseSerial = proj.LicenseSerial;



                // A non-empty user name selects SQL authentication with user and password.
                // Otherwise the strings use integrated Windows security and include only server
                // and catalog.
                if (!string.IsNullOrEmpty(GLOBAL.CONFIG.Username))
                {
                    GLOBAL.CONFIG.SystemConnectionString =
                        string.Format("server={0};uid={1};pwd={2};database={3}",
                        GLOBAL.CONFIG.Server.ToString().Trim(),
                        GLOBAL.CONFIG.Username.ToString().Trim(),
                        GLOBAL.CONFIG.Password.ToString().Trim(),
                        GLOBAL.CONFIG.DbSystem.ToString().Trim());

                    GLOBAL.CONFIG.PassConnectionString =
                        string.Format("server={0};uid={1};pwd={2};database={3}",
                        GLOBAL.CONFIG.Server.ToString().Trim(),
                        GLOBAL.CONFIG.Username.ToString().Trim(),
                        GLOBAL.CONFIG.Password.ToString().Trim(),
                        GLOBAL.CONFIG.DbPass.ToString().Trim());

                    GLOBAL.CONFIG.EstuderConnectionString =
                        string.Format("server={0};uid={1};pwd={2};database={3}",
                        GLOBAL.CONFIG.Server.ToString().Trim(),
                        GLOBAL.CONFIG.Username.ToString().Trim(),
                        GLOBAL.CONFIG.Password.ToString().Trim(),
                        GLOBAL.CONFIG.DbEstuder.ToString().Trim());

                }
                else
                {
                    GLOBAL.CONFIG.SystemConnectionString =
                        string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}",
                        GLOBAL.CONFIG.DbSystem.ToString().Trim(),
                        GLOBAL.CONFIG.Server.ToString().Trim());

                    GLOBAL.CONFIG.PassConnectionString =
                        string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}",
                        GLOBAL.CONFIG.DbPass.ToString().Trim(),
                        GLOBAL.CONFIG.Server.ToString().Trim());

                    GLOBAL.CONFIG.EstuderConnectionString =
                        string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}",
                        GLOBAL.CONFIG.DbEstuder.ToString().Trim(),
                        GLOBAL.CONFIG.Server.ToString().Trim());
                }

                // The older setting names are mapped crosswise: CONN_STRING_SIST receives the
                // Estuder string and CONN_STRING_BOOK receives the system string.
                GLOBAL.CONFIG.CONN_STRING_SIST = GLOBAL.CONFIG.EstuderConnectionString;
                GLOBAL.CONFIG.CONN_STRING_PASS = GLOBAL.CONFIG.PassConnectionString;
                GLOBAL.CONFIG.CONN_STRING_BOOK = GLOBAL.CONFIG.SystemConnectionString;
                GLOBAL.CONFIG.CLAVE_SISTEMA = BlackListsNET.Properties.Resources.ProgramName;

                //comprobante si la conexion es valida.
                if (!SqlHelper.VerifyDatabaseConnection(GLOBAL.CONFIG.SystemConnectionString))
                {
                    throw new Exception(string.Format("No fue posible contectarse al proyecto especificado: {0}", ProjectId));
                }
            }
            catch (Exception e)
            {
                // Callers add their own prefixes, so a failure during loading reads
                // "InvoicesPaymentsForm_Load: Process(): VerifySelectProject: ...".
                throw new Exception(string.Format("VerifySelectProject: {0}", e.Message));
            }
        }

        /// <summary>
        /// Opens the XML of exactly one selected voucher in the external program. No selection, or
        /// more than one, only shows a message. The return inside try still runs the finally block,
        /// so events and the cursor are restored.
        /// </summary>
        private void VerXMLBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                bEnableEvents = false;
                this.Cursor = Cursors.WaitCursor;
                
                if (TempGridCheckMark != null)
                {
                    if (TempGridCheckMark.SelectedCount == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("No se ha seleccionado comprobante a visualizar",
                                                           "Información",
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (TempGridCheckMark.SelectedCount == 1)
                    {
                        // Project is hidden in the grid but remains in the bound DataRowView. It
                        // holds the code of the project the row came from.
                        string tempProject = ((TempGridCheckMark.GetSelectedRow(0) as DataRowView)["Project"].ToString());

                        string tempvalue = ((TempGridCheckMark.GetSelectedRow(0) as DataRowView)["UUID"].ToString());
                        
                        // The UUID is wrapped in single quotes, so the external program receives
                        // it as one quoted token.
                        Laucher(tempProject, "VERXMLAUDBYUUID", "'" + tempvalue + "'");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Solo se puede seleccionar un comprobante ala vez",
                                                          "Información",
                                                          MessageBoxButtons.OK,
                                                          MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("No se ha seleccionado comprobante a visualizar",
                                                          "Información",
                                                          MessageBoxButtons.OK,
                                                          MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
                bEnableEvents = true;
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Attaches the row selectors, remembers the current project and runs the query. Errors
        /// only show a message, leaving the form open with whatever the grid already holds. The
        /// finally block closes the wait form that Process opened.
        /// </summary>
        private void InvoicesPaymentsForm_Load(object sender, EventArgs e)
        {
            try
            {
                TempGridCheckMark = new LORVAVEX.MINETRA.WinForms.Common.GridCheckBoxRowSelector(ResultGridView);
                TempGridCheckMarkP = new LORVAVEX.MINETRA.WinForms.Common.GridCheckBoxRowSelector(DetalleGridView);
                // Captured before Process, because Process changes GLOBAL.CONFIG.ProjectCode once
                // for each project it visits.
                idProyectConcentrador = GLOBAL.CONFIG.ProjectCode;

                Process();

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("InvoicesPaymentsForm_Load: {0}", ex.Message));
            }
            finally
            {
                bEnableEvents = true;
                this.Cursor = Cursors.Default;
                CloseSplash();
                splash = null;
            }
        }


        private void Process()
        {
            try
            {
                MessageToSplash("Por favor espere...", "");
                CompanyBAL = new CLS_CompaniaBAL();
                CompanyInfo = CompanyBAL.GetCompaniaInfo();

                dsProjects = new DataSet("miDataSet");
                
                string miXmlPath = Path.Combine(Environment.CurrentDirectory, "MultiEmpresaConfigHUB.xml");

                string result = "";
                string Encabezado = "";
                // The column list ends with en.Conceptos, which comes from the per-project
                // #tempConceptos table joined as "en".
                string sqlcampos = string.Format(@"GM.NUM_DOC AS ID, GM.SERIESAT AS SERIE,GM.FOLIOSAT AS FOLIO, GM.FECHAFACTURACIONSAT AS FECHAFACTURACION,GM.FECHATIMBRADOSAT AS FECHATIMBRADO, GM.RFCEMISORSAT AS RFCEMISOR, GM.RAZONSOCIALEMISORSAT AS RAZONSOCIALEMISOR, GM.RFCRECEPTORSAT AS RFCRECEPTOR,GM.RAZONSOCIALRECEPTORSAT AS RAZONSOCIALRECEPTOR,GM.UUIDSAT AS UUID,GM.SUBTOTALSAT AS SUBTOTAL, GM.IVASAT AS IVA,GM.DESCUENTOSAT AS DESCUENTO,GM.TOTALSAT AS TOTAL,GM.TIPOCAMBIOSAT AS TIPOCAMBIO,GM.MONEDASAT AS MONEDA,GM.FORMADEPAGOSAT AS FORMADEPAGO, GM.METODODEPAGOSAT AS METODODEPAGO,CASE WHEN ISNULL(CANCELADOSAT, 0) = 0 THEN ''VIGENTE'' ELSE ''CANCELADO'' END AS CANCELADO, en.Conceptos {0} ", Environment.NewLine);
                string sqlcondicion;
                // For "PROVEEDORES" the counterpart RFC is matched on the emitter column,
                // otherwise on the receiver column. Rows with type PAGO and UUIDs longer than 36
                // characters are excluded.
                if (Origen.ToUpper() == "PROVEEDORES")
                {
                    // One quote becomes four here, then two inside the exec text, and one within
                    // the value. For example, RFC A'B becomes A''''B in the batch, exec sees
                    // 'A''B', and the comparison uses A'B.
                    sqlcondicion = string.Format(@"{2} WHERE GM.ORIGENSAT =''{0}'' AND GM.RFCEMISORSAT=''{1}'' AND GM.TIPOCOMPROBANTESAT <>''PAGO'' AND LEN(GM.UUIDSAT)<=36", Origen.Replace("'", "''''"), RFC?.Replace("'", "''''"), Environment.NewLine);
                }
                else
                {
                    sqlcondicion = string.Format(@"{2} WHERE GM.ORIGENSAT =''{0}'' AND GM.RFCRECEPTORSAT=''{1}'' AND GM.TIPOCOMPROBANTESAT <>''PAGO'' AND LEN(GM.UUIDSAT)<=36", Origen.Replace("'", "''''"), RFC?.Replace("'", "''''"), Environment.NewLine);
                }
                MessageToSplash("Por favor espere...", "Verificando XML Config");
                if (File.Exists(miXmlPath))
                {
                    dsProjects.ReadXml(miXmlPath);
                }
                // Numbers each matching project, so the first one uses @Enc0 and #tempConceptos0,
                // the second @Enc1 and #tempConceptos1.
                int i = 0;
                string ConConceptos = "";
                string DelConceptos = "";
                //Union de consultas
                foreach (DataTable dt in dsProjects.Tables)
                {

                    // Every table in the XML is scanned, and only rows whose RFC equals the
                    // company's RFC are used.
                    DataRow[] rows = dt.Select("RFC ='" + CompanyInfo.Rfc + "'");
                    foreach (var proj in rows)
                    {
                        // The count shown is that of the current table's matching rows, not of all
                        // projects.
                        MessageToSplash("Por favor espere...", rows.Count().ToString() + " Proyecto encontrados");
                        // Switching here is what makes GLOBAL.CONFIG.DbSystem and ProjectCode
                        // below refer to this project's database and code.
                        VerifySelectProject(proj["ProjectId"].ToString());

                        // Retenciones y traslados sumados por comprobante antes del join, para que uno no multiplique las filas del otro
                        string join = Environment.NewLine + " LEFT JOIN (SELECT IDCOMPROBANTE, SUM(CASE WHEN IMPUESTO =''ISR''THEN IMPORTE ELSE 0 END) AS ISR, SUM(CASE WHEN IMPUESTO =''IVA''THEN IMPORTE ELSE 0 END) AS IVA FROM " + GLOBAL.CONFIG.DbSystem + ".[dbo].AUD_IMPUESTOSRETENCIONES GROUP BY IDCOMPROBANTE) IR ON IR.IDCOMPROBANTE = GM.NUM_DOC ";
                        join = join + " " + Environment.NewLine + " LEFT JOIN (SELECT IDCOMPROBANTE, SUM(CASE WHEN IMPUESTO =''IEPS''THEN IMPORTE ELSE 0 END) AS IEPS, SUM(CASE WHEN IMPUESTO =''IVA''THEN IMPORTE ELSE 0 END) AS IVA FROM " + GLOBAL.CONFIG.DbSystem + ".[dbo].AUD_IMPUESTOSTRASLADOS GROUP BY IDCOMPROBANTE) IT ON IT.IDCOMPROBANTE = GM.NUM_DOC ";

                        // ISNULL turns vouchers without matching tax rows into zeros, so the four
                        // tax columns never come out null.
                        string conp = " Sum(ISNULL(IR.ISR, 0))AS ''ISR_R'',"+ Environment.NewLine
                            +"sum(ISNULL(IR.IVA, 0)) AS ''IVA_R'',"+ Environment.NewLine
                            +"SUM(ISNULL(IT.IEPS, 0)) AS ''IEPS_T'', " + Environment.NewLine
                            +" SUM(ISNULL(IT.IVA, 0)) AS ''IVA_T'' ";

                        // Joins detail descriptions with " | " and STUFF removes the first
                        // character. For example, descriptions A and B give " | A | B", which
                        // becomes "| A | B". The detail and header table names are completed at
                        // run time with the @Enc value spliced into the exec string.
                        ConConceptos = ConConceptos + string.Format(@"Select GM.UUIDSAT, STUFF(( SELECT '' | ''+det.descripcion FROM {0}.[dbo].dbdet'+@Enc{1}+' det " +
                                               " WHERE det.num_doc = en.NUM_DOC FOR XML PATH('''') ),1,1,'''') As Conceptos {2} ", GLOBAL.CONFIG.DbSystem,i, System.Environment.NewLine);
                        ConConceptos = ConConceptos + string.Format("into #tempConceptos{0} from [{1}].[dbo].[gmaestraSAt] GM ", i, GLOBAL.CONFIG.DbSystem);
                        ConConceptos = ConConceptos + string.Format("{0} left join [{1}].[dbo].dbenc'+@Enc{2}+' en on en.idGmaestraSat = GM.num_doc    {3} ;",
                                               Environment.NewLine, GLOBAL.CONFIG.DbSystem, i, sqlcondicion);

                        // Lists every non-aggregated column, so the four tax SUMs collapse to one
                        // row per document.
                        string groupBy = " group by GM.NUM_DOC, GM.SERIESAT ,GM.FOLIOSAT, GM.FECHAFACTURACIONSAT ,GM.FECHATIMBRADOSAT , GM.RFCEMISORSAT , GM.RAZONSOCIALEMISORSAT , GM.RFCRECEPTORSAT ,  GM.RAZONSOCIALRECEPTORSAT ,GM.UUIDSAT ,GM.SUBTOTALSAT , GM.IVASAT ,GM.DESCUENTOSAT ,  GM.TOTALSAT ,GM.TIPOCAMBIOSAT ,GM.MONEDASAT ,GM.FORMADEPAGOSAT , GM.METODODEPAGOSAT,GM.CANCELADOSAT ,en.Conceptos";

                        // The first project starts both the declarations and the query. Later
                        // projects are appended with UNION, which also removes identical rows
                        // across projects.
                        if (string.IsNullOrEmpty(result))
                        {
                            Encabezado = string.Format(" Declare @Enc{0} Varchar(10) "+
                                                       "; set @Enc{1} = (select  CVE_BLOQ from [{2}].[dbo].dbConf_Bloq where des_bloq like 'GCOMPROBANTESATENC'  ) ;{3}",
                                                      i, i, GLOBAL.CONFIG.DbSystem, Environment.NewLine);
                            
                            // {3} embeds the current project code as the Project column, which is
                            // how each grid row records the database it came from.
                            result = string.Format(@"select {0} ,{3} as Project , {6} from [{1}].[dbo].[gmaestraSAt] GM " +
                                                   "left join #tempConceptos{4} en on en.UUIDSAT = GM.UUIDSAT {5} {2} {7}", 
                                                   sqlcampos, GLOBAL.CONFIG.DbSystem, sqlcondicion, GLOBAL.CONFIG.ProjectCode, i, join, conp, groupBy);
                        }
                        else
                        {
                            Encabezado = Encabezado + string.Format(" Declare @Enc{0} Varchar(10) " +
                                                      " ; set @Enc{1} = (select  CVE_BLOQ from [{2}].[dbo].dbConf_Bloq where des_bloq like 'GCOMPROBANTESATENC'  ); {3}", 
                                                     i, i, GLOBAL.CONFIG.DbSystem, Environment.NewLine);
                            result = result + Environment.NewLine + " UNION " + Environment.NewLine + " ";
                            result = result + string.Format(@"select {0},{3} as Project  , {6} from [{1}].[dbo].[gmaestraSAt] GM " +
                              " left join #tempConceptos{4} en on en.UUIDSAT = GM.UUIDSAT {5} {2} {7}",
                                                   sqlcampos, GLOBAL.CONFIG.DbSystem, sqlcondicion, GLOBAL.CONFIG.ProjectCode, i,join, conp, groupBy);
                        }
                        // DROP statements are collected to run after the exec block.
                        DelConceptos = DelConceptos + string.Format(" drop table #tempConceptos{0} {1}", i, Environment.NewLine);
                        i++;
                    }
                }
                //Proyecto concentrador
                VerifySelectProject(idProyectConcentrador);

                MessageToSplash("Por favor espere...", "Obteniendo Comprobantes"); 

                // The temp-table creation and the union go inside the same exec string, because
                // temporary tables created inside exec only exist within that exec.
                string sql = string.Format("exec('{1} select * into #tempgMaestra from( {0} ) X ", result, ConConceptos);

                // Groups again over all visible columns and takes MAX(Project). A voucher returned
                // with identical data by several projects therefore appears once, tagged with the
                // largest project code.
                sql = sql + Environment.NewLine + " select SERIE,FOLIO,FECHAFACTURACION,FECHATIMBRADO,RFCEMISOR,RAZONSOCIALEMISOR,RFCRECEPTOR"
                    +",RAZONSOCIALRECEPTOR ,UUID,Conceptos,SUBTOTAL,IVA,DESCUENTO,TOTAL,ISR_R as ISR,iva_R AS IVA_RETENIDO,IEPS_T AS IEPS,IVA_T AS IVA_TRASLADADO"
                    +",TIPOCAMBIO,MONEDA,FORMADEPAGO,METODODEPAGO,CANCELADO  , MAX (Project) AS Project from #tempgMaestra group by SERIE,FOLIO,FECHAFACTURACION,"
                    +"FECHATIMBRADO,RFCEMISOR,RAZONSOCIALEMISOR,RFCRECEPTOR"
                    + ",RAZONSOCIALRECEPTOR ,UUID,Conceptos,SUBTOTAL,IVA,DESCUENTO,TOTAL,ISR_R,iva_R,IEPS_T,IVA_T"
                    + ",TIPOCAMBIO,MONEDA,FORMADEPAGO,METODODEPAGO,CANCELADO ";

                sql = sql + Environment.NewLine + " drop table #tempgMaestra ')";

                // Order matters: the @Enc variables must be declared and set before the exec text
                // that concatenates them.
                sql = Encabezado + sql + DelConceptos;
                // The whole batch runs on the restored project's system connection and relies on
                // three-part database names to reach the other projects.
                DataTable tempDataTab = SqlHelper.ExecuteDatatable(sql, GLOBAL.CONFIG.SystemConnectionString);

                ResultGridControl.DataSource = tempDataTab;
                // Hidden but kept in the data source, because the action handlers read Project
                // from the selected rows.
                ResultGridView.Columns["Project"].Visible = false;
                ResultGridView.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleAlways;
                // Counts rows in the SERIE footer. For 12 rows the footer reads "Total = 12".
                DevExpress.XtraGrid.GridColumnSummaryItem item = new DevExpress.XtraGrid.GridColumnSummaryItem();
                item.FieldName = "SERIE";
                item.SummaryType = DevExpress.Data.SummaryItemType.Count;
                item.DisplayFormat = "Total = {0:#.#}";

                var tot = ResultGridView.Columns["TOTAL"];
                tot.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                // "c2" formats with the current culture's currency symbol and two decimals. The
                // same format is applied to TIPOCAMBIO below.
                tot.DisplayFormat.FormatString = "c2";

                var su = ResultGridView.Columns["SUBTOTAL"];
                su.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                su.DisplayFormat.FormatString = "c2";

                var iva = ResultGridView.Columns["IVA"];
                iva.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                iva.DisplayFormat.FormatString = "c2";

                var des = ResultGridView.Columns["DESCUENTO"];
                des.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                des.DisplayFormat.FormatString = "c2";

                var tipo = ResultGridView.Columns["TIPOCAMBIO"];
                tipo.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                tipo.DisplayFormat.FormatString = "c2";

                ResultGridView.Columns["SERIE"].Summary.Add(item);

                ResultGridView.OptionsBehavior.AutoPopulateColumns = true;

                // With automatic width off, the widths computed by BestFitColumns are kept and the
                // grid can scroll horizontally.
                ResultGridView.OptionsView.ColumnAutoWidth = false;
                ResultGridView.BestFitColumns();
                ResultGridControl.Refresh();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Process(): {0}", ex.Message));
            }
        }

        /// <summary>
        /// Exports the grid to Excel and opens the file. The bEnableEvents check ignores clicks
        /// while another handler has cleared the flag.
        /// </summary>
        private void ExportarExcelBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (bEnableEvents)
                {
                    this.Cursor = Cursors.WaitCursor;
                    bEnableEvents = false;
                    if (ResultGridControl != null) CLS_Excel.ExportAndOpenExcelFile(ResultGridControl);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("ExportarExcelBarButtonItem_ItemClick: {0}", ex.Message));
            }
            finally
            {
                bEnableEvents = true;
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Downloads the XML of every selected voucher into a chosen folder, one project at a time.
        /// For each project it switches connections, turns the quoted UUIDs into ids with
        /// GetIDByUUID and calls DownloadXMLSubSetAV.
        /// </summary>
        private void DescXMLBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                bEnableEvents = false;
                this.Cursor = Cursors.WaitCursor;

                MessageToSplash("Por favor espere...", "");
                DataTable dtResult = new DataTable();
                dtResult.Columns.Add("UUID", typeof(System.String));
                dtResult.Columns.Add("IdProject", typeof(System.String));
                dtResult.Columns.Add("Origen", typeof(System.String));



                if (TempGridCheckMark != null)
                {

                    if (TempGridCheckMark.SelectedCount == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("No se ha seleccionado comprobante a visualizar",
                                                           "Información",
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Asterisk);
                        return;
                    }



                    // Copies each selected UUID and its source project into a local table, so the
                    // selection can be grouped by project.
                    for (int c = 0; c < TempGridCheckMark.SelectedCount; c++)
                    {
                        DataRow drresult = dtResult.NewRow();
                        drresult["UUID"] = (TempGridCheckMark.GetSelectedRow(c) as DataRowView)["UUID"].ToString();
                        drresult["IdProject"] = (TempGridCheckMark.GetSelectedRow(c) as DataRowView)["Project"].ToString();
                        drresult["Origen"] = Origen;
                        dtResult.Rows.Add(drresult);
                    }

                    // Gives the distinct project codes in the selection. For example, rows from
                    // projects 3, 3 and 5 give ["3", "5"].
                    var distproject = dtResult.DefaultView.ToTable(true, "IdProject").AsEnumerable().Select(r => r.Field<string>("IdProject")).ToArray();

                    // A save dialog is used as a folder picker; only the directory of the chosen
                    // file name is kept.
                    SaveFileDialog folderBrowserDialog = new SaveFileDialog();
                    folderBrowserDialog.FileName = "Save Here";

                    String folderpath = String.Empty; //Here it will come the full path of the folder selected. 

                    // If the dialog is cancelled, folderpath stays empty. The loop still switches
                    // projects and looks up ids, but skips every download, and the completion
                    // message is still shown.
                    if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                    {
                        folderpath = Path.GetDirectoryName(folderBrowserDialog.FileName);
                    }

                    foreach (var st in distproject)
                    {

                        string FacturasConc = String.Empty;
                        DataRow[] rows = dtResult.Select("IdProject ='" + st + "'");
                        VerifySelectProject(st);

                        if (rows.Count() > 0)
                        {
                            foreach (var dr in rows)
                            {

                                // Builds a comma-separated list of quoted UUIDs. For example,
                                // UUIDs a and b give "'a','b'".
                                if (string.IsNullOrEmpty(FacturasConc))
                                {
                                    FacturasConc = "'" + dr["UUID"].ToString() + "'";
                                }
                                else
                                {
                                    FacturasConc = FacturasConc + ",'" + dr["UUID"].ToString() + "'";
                                }
                            }

                            ComprobantesBAL cb = new ComprobantesBAL();

                            // The lookup always uses the Emitidos module, whatever the value of
                            // Origen.
                            string ids = cb.GetIDByUUID(FacturasConc, CLS_Enums_Info.InvoicesModule.Emitidos);
                            char delimiter = ',';
                            string[] substrings = ids.Split(delimiter);

                            if (substrings.Length == 0)
                            {

                                System.Windows.Forms.MessageBox.Show("No se ha seleccionado XML a descargar.", "", System.Windows.Forms.MessageBoxButtons.OK);
                                return;
                            }
                            if (!string.IsNullOrEmpty(folderpath)) cb.DownloadXMLSubSetAV(ids, CLS_Enums_Info.InvoicesModule.Emitidos, folderpath);
                        }
                        
                    }
                    // Restores the original project after the loop. This line is reached only when
                    // the loop finishes; an exception or the return above leaves GLOBAL.CONFIG on
                    // the last project switched to.
                    VerifySelectProject(idProyectConcentrador);

                    System.Windows.Forms.MessageBox.Show("Proceso descarga XML finalizado.",
                                                         "Información",
                                                          MessageBoxButtons.OK,
                                                          MessageBoxIcon.Asterisk);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("No se ha seleccionado comprobante a visualizar",
                                                          "Información",
                                                          MessageBoxButtons.OK,
                                                          MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
                bEnableEvents = true;
                this.Cursor = Cursors.Default;
                CloseSplash();
                splash = null;
            }
        }

        /// <summary>
        /// Opens the PDF of exactly one selected voucher through the external program. It works
        /// like the XML view, except that the parameters also carry Origen.
        /// </summary>
        private void VerPDFBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                bEnableEvents = false;
                this.Cursor = Cursors.WaitCursor;

                if (TempGridCheckMark != null)
                {
                    if (TempGridCheckMark.SelectedCount == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("No se ha seleccionado comprobante a visualizar",
                                                           "Información",
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (TempGridCheckMark.SelectedCount == 1)
                    {
                        string tempProject = ((TempGridCheckMark.GetSelectedRow(0) as DataRowView)["Project"].ToString());

                        string tempvalue = "'" + ((TempGridCheckMark.GetSelectedRow(0) as DataRowView)["UUID"].ToString()) + "'";
                        // For example, UUID abc with Origen Proveedores gives the parameters
                        // "'abc' Proveedores".
                        tempvalue = tempvalue + " " +  this.Origen;
                        Laucher(tempProject, "VERPDFAUDBYUUID", tempvalue);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Solo se puede seleccionar un comprobante ala vez",
                                                          "Información",
                                                          MessageBoxButtons.OK,
                                                          MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("No se ha seleccionado comprobante a visualizar",
                                                          "Información",
                                                          MessageBoxButtons.OK,
                                                          MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
                bEnableEvents = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Downloads PDFs for the selected vouchers, grouped by project, following the same steps
        /// as the XML download. It shows no wait form of its own, but still closes one in the
        /// finally block.
        /// </summary>
        private void DescPDFBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                bEnableEvents = false;
                this.Cursor = Cursors.WaitCursor;
                DataTable dtResult = new DataTable();
                dtResult.Columns.Add("UUID", typeof(System.String));
                dtResult.Columns.Add("IdProject", typeof(System.String));
                dtResult.Columns.Add("Origen", typeof(System.String));

                if (TempGridCheckMark != null)
                {
                    if (TempGridCheckMark.SelectedCount == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("No se ha seleccionado comprobante a visualizar",
                                                           "Información",
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Asterisk);
                        return;
                    }


                    for (int c = 0; c < TempGridCheckMark.SelectedCount; c++)
                    {
                        DataRow drresult = dtResult.NewRow();
                        drresult["UUID"] = (TempGridCheckMark.GetSelectedRow(c) as DataRowView)["UUID"].ToString();
                        drresult["IdProject"] = (TempGridCheckMark.GetSelectedRow(c) as DataRowView)["Project"].ToString();
                        drresult["Origen"] = Origen;
                        dtResult.Rows.Add(drresult);
                    }

                    // Gives the distinct project codes in the selection, so each project's
                    // database is visited once.
                    var distproject = dtResult.DefaultView.ToTable(true, "IdProject").AsEnumerable().Select(r => r.Field<string>("IdProject")).ToArray();

                    SaveFileDialog folderBrowserDialog = new SaveFileDialog();
                    folderBrowserDialog.FileName = "Save Here";

                    String folderpath = String.Empty; //Here it will come the full path of the folder selected. 

                    // A cancelled dialog leaves folderpath empty, so no PDF is written, yet the
                    // completion message still appears.
                    if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                    {
                        folderpath = Path.GetDirectoryName(folderBrowserDialog.FileName);
                    }

                    foreach (var st in distproject)
                    {

                        string FacturasConc = String.Empty;
                        DataRow[] rows = dtResult.Select("IdProject ='" + st + "'");
                        VerifySelectProject(st);

                        if (rows.Count() > 0)
                        {
                            foreach (var dr in rows)
                            {

                                if (string.IsNullOrEmpty(FacturasConc))
                                {
                                    FacturasConc = "'" + dr["UUID"].ToString() + "'";
                                }
                                else
                                {
                                    FacturasConc = FacturasConc + ",'" + dr["UUID"].ToString() + "'";
                                }
                            }

                            ComprobantesBAL cb = new ComprobantesBAL();

                            string ids = cb.GetIDByUUID(FacturasConc, CLS_Enums_Info.InvoicesModule.Emitidos);
                            char delimiter = ',';
                            string[] substrings = ids.Split(delimiter);

                            if (substrings.Length == 0)
                            {

                                System.Windows.Forms.MessageBox.Show("No se ha seleccionado PDF a descargar.", "", System.Windows.Forms.MessageBoxButtons.OK);
                                return;
                            }
                            // The direction is Recibidos only when Origen is exactly "Proveedores"
                            // (case-sensitive); any other value downloads as Emitidos.
                            if (!string.IsNullOrEmpty(folderpath)) cb.DownloadPDFSubSetAltoVolumen(ids, CLS_Enums_Info.InvoicesModule.Emitidos, folderpath,
                                this.Origen == "Proveedores" ? CLS_Enums_Info.eCFDDirection.Recibidos : CLS_Enums_Info.eCFDDirection.Emitidos);
                        }

                    }
                    // Switches back to the project captured at load. It is skipped if the loop
                    // throws or returns early.
                    VerifySelectProject(idProyectConcentrador);

                    System.Windows.Forms.MessageBox.Show("Proceso descarga PDF finalizado.",
                                                         "Información",
                                                          MessageBoxButtons.OK,
                                                          MessageBoxIcon.Asterisk);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("No se ha seleccionado comprobante a visualizar",
                                                          "Información",
                                                          MessageBoxButtons.OK,
                                                          MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
                bEnableEvents = true;
                this.Cursor = Cursors.Default;
                CloseSplash();
                splash = null;
            }
        }    
    }
}
