/*
 * Handles one command-line option that shows an issued voucher's XML or PDF. It first runs
 * VerifySelectProject on a short-lived InvoicesPaymentsForm with the project parameter, then asks
 * ComprobantesBAL for the NUM_DOC ids of the given UUID. It has ComprobantesBAL write UUID.xml or
 * UUID.pdf into the temp folder, and then opens that file with its registered program. Any failure
 * along the way ends in a message box and is not rethrown.
 */
using BlackListsNET.Forms;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Comprobantes;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace BlackListsNET.Classes
{
    /// <summary>
    /// Opcion recibida en la linea de comandos: BlackListsNET.exe usuario clave OPCION parametros...
    /// </summary>
    public class CLS_MenuOptions
    {
        private readonly string Option;
        /// <summary>
        /// The caller must fill this before PerformOption: [0] is the project, [1] is the UUID,
        /// possibly in single quotes, and [2] is the origin, read only for the PDF option; a
        /// missing entry throws and is caught below.
        /// </summary>
        public List<string> ParameterList { get; } = new List<string>();

        public CLS_MenuOptions(string option)
        {
            Option = option;
        }

        /// <summary>
        /// VERXMLAUDBYUUID proyecto 'uuid' / VERPDFAUDBYUUID proyecto 'uuid' Origen:
        /// escribe el XML / PDF del comprobante en la carpeta temporal y lo abre
        /// </summary>
        public void PerformOption()
        {
            try
            {
                using (InvoicesPaymentsForm form = new InvoicesPaymentsForm())
                    form.VerifySelectProject(ParameterList[0]);

                // Trim removes quotes only at both ends, so 'abc' gives abc.
                string uuid = ParameterList[1].Trim('\'');
                string folder = Path.GetTempPath();
                ComprobantesBAL cb = new ComprobantesBAL();
                // GetIDByUUID pastes this text straight into an SQL IN list, so inner quotes are
                // doubled and the whole value is wrapped in quotes here.
                string ids = cb.GetIDByUUID("'" + uuid.Replace("'", "''") + "'", CLS_Enums_Info.InvoicesModule.Emitidos);
                string extension;
                switch (Option.ToUpper())
                {
                    case "VERXMLAUDBYUUID":
                        cb.DownloadXMLSubSetAV(ids, CLS_Enums_Info.InvoicesModule.Emitidos, folder);
                        extension = ".xml";
                        break;
                    case "VERPDFAUDBYUUID":
                        // Only the exact, case-sensitive text "Proveedores" prints the voucher as
                        // received; anything else prints it as issued.
                        cb.DownloadPDFSubSetAltoVolumen(ids, CLS_Enums_Info.InvoicesModule.Emitidos, folder,
                            ParameterList[2] == "Proveedores" ? CLS_Enums_Info.eCFDDirection.Recibidos : CLS_Enums_Info.eCFDDirection.Emitidos);
                        extension = ".pdf";
                        break;
                    default:
                        throw new Exception(string.Format("Opcion no valida: {0}", Option));
                }
                // The path repeats the UUIDSAT + extension name that the download methods write;
                // start with an empty quoted title opens the file with its registered program, and
                // /C lets the console close.
                Process.Start("cmd.exe", string.Format("/C start \"\" \"{0}\"", Path.Combine(folder, uuid + extension)));
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("PerformOption: {0}", ex.Message));
            }
        }
    }
}
