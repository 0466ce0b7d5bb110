/*
 * Reads voucher rows from the GMAESTRASAT table over the system connection string and writes them
 * to disk. GetIDByUUID turns a quoted UUID list into a comma-separated NUM_DOC list. The two
 * download methods pass that list to the private row query and write one file per row, named after
 * its UUIDSAT. The XML method writes the stored XML text, and the PDF method draws a one-page
 * summary.
 */
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.DataAccess;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using System.Data;
using System.IO;
using System.Linq;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Comprobantes
{
    /// <summary>
    /// Capa de negocios de los comprobantes del proyecto actual (GMAESTRASAT de su base del sistema)
    /// </summary>
    public class ComprobantesBAL
    {
        /// <summary>
        /// Los NUM_DOC de los UUID indicados ('u1','u2'), separados por coma
        /// </summary>
        public string GetIDByUUID(string UUIDs, CLS_Enums_Info.InvoicesModule module)
        {
            // UUIDs goes verbatim into the IN clause, so each value must already be quoted and
            // escaped, as PerformOption does.
            DataTable ids = SqlHelper.ExecuteDatatable(string.Format("select NUM_DOC from GMAESTRASAT where UUIDSAT in ({0})", UUIDs),
                GLOBAL.CONFIG.SystemConnectionString);
            // Rows with NUM_DOC 12 and 40 give "12,40"; no matching row gives an empty string.
            return string.Join(",", ids.Rows.Cast<DataRow>().Select(r => r["NUM_DOC"].ToString()));
        }

        private DataTable GetComprobantes(string ids)
        {
            // ids, as produced by GetIDByUUID, goes unquoted into the IN list.
            return SqlHelper.ExecuteDatatable(string.Format("select * from GMAESTRASAT where NUM_DOC in ({0})", ids),
                GLOBAL.CONFIG.SystemConnectionString);
        }

        /// <summary>
        /// Escribe el XML de cada comprobante en folder\UUID.xml
        /// </summary>
        public void DownloadXMLSubSetAV(string ids, CLS_Enums_Info.InvoicesModule module, string folder)
        {
            // A row whose UUID file already exists overwrites it; File.WriteAllText writes the
            // text as UTF-8 without a byte order mark.
            foreach (DataRow row in GetComprobantes(ids).Rows)
                File.WriteAllText(Path.Combine(folder, row["UUIDSAT"] + ".xml"), row["XMLSAT"].ToString());
        }

        /// <summary>
        /// Escribe la representacion impresa de cada comprobante en folder\UUID.pdf
        /// </summary>
        public void DownloadPDFSubSetAltoVolumen(string ids, CLS_Enums_Info.InvoicesModule module, string folder, CLS_Enums_Info.eCFDDirection direction)
        {
            // The fonts are created once, outside the loop, and shared by every document.
            XFont title = new XFont("DejaVu Sans", 14, XFontStyle.Bold);
            XFont font = new XFont("DejaVu Sans", 10);
            foreach (DataRow row in GetComprobantes(ids).Rows)
            {
                // c2 prints the current culture's currency with two decimals, but only for numeric
                // values; text prints unchanged and DBNull prints empty.
                string[] lines =
                {
                    string.Format("Serie y folio: {0} {1}", row["SERIESAT"], row["FOLIOSAT"]),
                    string.Format("Fecha de facturación: {0}", row["FECHAFACTURACIONSAT"]),
                    string.Format("Fecha de timbrado: {0}", row["FECHATIMBRADOSAT"]),
                    string.Format("Emisor: {0} {1}", row["RFCEMISORSAT"], row["RAZONSOCIALEMISORSAT"]),
                    string.Format("Receptor: {0} {1}", row["RFCRECEPTORSAT"], row["RAZONSOCIALRECEPTORSAT"]),
                    string.Format("UUID: {0}", row["UUIDSAT"]),
                    string.Format("Subtotal: {0:c2}", row["SUBTOTALSAT"]),
                    string.Format("IVA: {0:c2}", row["IVASAT"]),
                    string.Format("Descuento: {0:c2}", row["DESCUENTOSAT"]),
                    string.Format("Total: {0:c2}", row["TOTALSAT"]),
                    string.Format("Moneda: {0}", row["MONEDASAT"])
                };
                // Each row gets its own one-page document; the 11 lines step down by 20 from
                // y=100, so the last sits at 100 + 10 * 20 = 300.
                using (PdfDocument document = new PdfDocument())
                {
                    PdfPage page = document.AddPage();
                    using (XGraphics graphics = XGraphics.FromPdfPage(page))
                    {
                        // The title reads received only for Recibidos and issued otherwise, and
                        // sits at y=60, above the first detail line.
                        graphics.DrawString(direction == CLS_Enums_Info.eCFDDirection.Recibidos ? "Comprobante recibido" : "Comprobante emitido",
                            title, XBrushes.Black, 50, 60);
                        for (int i = 0; i < lines.Length; i++)
                            graphics.DrawString(lines[i], font, XBrushes.Black, 50, 100 + i * 20);
                    }
                    // This UUIDSAT.pdf name is the file PerformOption opens afterwards.
                    document.Save(Path.Combine(folder, row["UUIDSAT"] + ".pdf"));
                }
            }
        }
    }
}
