/*
 * Starts the Windows Forms application: sets rendering defaults, fills the shared static GLOBAL
 * settings, then shows the main form. Loading the settings records the product name and version,
 * reads the configuration only if no system connection string is set yet, applies culture and
 * theme, and checks the database connection. When command-line arguments are passed, it signs in a
 * user and may run one menu option and exit before any form appears. An exception while loading is
 * shown in a message box, and startup then goes on to the form.
 */
using LORVAVEX.PROCNASA;
using System;
using System.Windows.Forms;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.Classes;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.Estuder;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.Forms.xLN;
using BlackListsNET.Forms;
using BlackListsNET.Classes;

namespace BlackListsNET
{
    static class Program
    {
        /// <summary>
        /// Punto de entrada principal para la aplicación.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Must run before the form is created, because it fills GLOBAL and may end the process
            // instead of opening the form.
            LoadMainConfiguration();
            Application.Run(new xLNM100010());
        }

        /// <summary>
        /// Carga la configuracion del archivo de configuracion
        /// para utilizar valores fuera del programa
        /// </summary>
        private static void LoadMainConfiguration()
        {
            try
            {
                LORVAVEX.PROCNASA.GLOBAL.SateliteProductName = "BlackList";
                // The version comes from the file version resource of the running assembly's file,
                // not from the assembly version attribute.
                LORVAVEX.PROCNASA.GLOBAL.SateliteProductVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;

                // An already populated GLOBAL.CONFIG is kept as is; the configuration is read and
                // the connection strings copied only when none is set.
                if (GLOBAL.CONFIG == null || string.IsNullOrEmpty(GLOBAL.CONFIG.SystemConnectionString))
                {
                    GLOBAL.CONFIG = new CLS_Config99("Lorvavex");
                    GLOBAL.CONFIG.Read();
                    GLOBAL.CONFIG.CONN_STRING_SIST = GLOBAL.CONFIG.EstuderConnectionString;
                    GLOBAL.CONFIG.CONN_STRING_PASS = GLOBAL.CONFIG.PassConnectionString;
                    GLOBAL.CONFIG.CONN_STRING_BOOK = GLOBAL.CONFIG.SystemConnectionString;
                    GLOBAL.CONFIG.CLAVE_SISTEMA = Properties.Resources.ProgramName;
                }

                // Estuder Configuration
                CLS_EstuderConfigurationInfo ebsConfiguration = new CLS_EstuderConfigurationInfo();

                if (ebsConfiguration != null)
                {
                    if (GLOBAL.Customization == null) GLOBAL.Customization = new LORVAVEX.CLS_Customization();
                    // Empty values from the Estuder configuration leave the current customization
                    // unchanged.
                    if (!string.IsNullOrEmpty(ebsConfiguration.CultureFormat)) GLOBAL.Customization.CultureFormat = ebsConfiguration.CultureFormat;
                    if (!string.IsNullOrEmpty(ebsConfiguration.Theme)) GLOBAL.Customization.Theme = ebsConfiguration.Theme;
                }

                if (SqlHelper.VerifyDatabaseConnection(GLOBAL.CONFIG.SystemConnectionString))
                {
                    // Verificar Argumentos
                    string[] arrArguments = System.Environment.GetCommandLineArgs();

                    // Element 0 of GetCommandLineArgs is the executable, so the login is at 1, the
                    // password at 2, the menu option at 3 and extra parameters start at 4; more
                    // than two elements means at least a login and password were given.
                    if (arrArguments.Length > 2)
                    {
                        // Clave "-": se lee de la entrada estandar, como la envia Laucher
                        if (arrArguments[2] == "-") arrArguments[2] = Console.In.ReadLine();
                        // Verificar el usuario
                        if (CLS_USUARIO.ExistUsuario_(arrArguments[1], arrArguments[2]))
                            GLOBAL.gUsuario = CLS_USUARIO.GetUsuaurioByLogin_(arrArguments[1]);
                        else
                        {
                            MessageBox.Show("El usuario especificado no existe, favor de verificar los datos.");
                            Environment.Exit(0);
                        }
                        // En caso que existan argumentos
                        if (arrArguments.Length > 3)
                        {
                            string prOpcion = arrArguments[3];
                            CLS_MenuOptions objMenuOption = new CLS_MenuOptions(prOpcion);

                            if (arrArguments.Length > 4)
                            {
                                // For example, "app user - OPT a b" reads the password from
                                // standard input, then runs OPT with parameters a and b.
                                for (int intI = 4; intI < arrArguments.Length; intI++)
                                    objMenuOption.ParameterList.Add(arrArguments[intI]);
                            }
                            objMenuOption.PerformOption();
                            // Ends the process after the option, so the main form is never shown
                            // in this mode.
                            Environment.Exit(0);
                        }
                    }
                }
                else
                {
                    // A failed connection check closes the application after naming the configured
                    // project.
                    MessageBox.Show(string.Format("No fue posible conectarse con los datos de conexion: {0}", GLOBAL.CONFIG.ProjectName));
                    Environment.Exit(0);
                }

            }
            catch (Exception ex)
            {
                // After the message the method returns normally, so Main still opens the main
                // form.
                MessageBox.Show(string.Format("{0} ::: {1}", ex.TargetSite.Name, ex.Message));
            }
        }
    }
}
