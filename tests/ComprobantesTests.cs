/*
 * Tests for the invoices screen that open it through Desktop.Open, tick rows by UUID with Check,
 * and click its Descargar and Ver buttons. Downloads are judged by the files that appear in a
 * temporary folder. Ver is judged by the file path the fake opener logs, read back through
 * WaitOpened. Answer counts the message boxes that appear and types the target folder into the
 * save dialog.
 */
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.BusinessLayer;
using System.IO;
using Xunit;

namespace BlackListsNET.Tests
{
    /// <summary>Ver and Descargar XML and PDF of the checked invoices.</summary>
    public class ComprobantesTests : Desktop
    {
        /// <summary>
        /// UUIDs of the two supplier invoices of PRO990101XY1 in the test data: folio 101 and folio
        /// 900.
        /// </summary>
        const string First = "AAAAAAAA-0000-0000-0000-000000000001", Second = "AAAAAAAA-0000-0000-0000-000000000002";

        [Fact]
        public void DescargarWritesEachCheckedInvoiceIntoTheChosenFolder()
        {
            // The folder is emptied first, so the Assert.Empty check and the files read later
            // reflect only this test.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "blacklists-download")).FullName;
            foreach (string file in Directory.GetFiles(folder)) File.Delete(file);
            Forms.InvoicesPaymentsForm form = Open("Proveedores", "PRO990101XY1");
            // With nothing checked, Descargar XML shows exactly one message box and writes no
            // file, as the next assertion confirms.
            Assert.Equal(1, Answer(() => Click(form, "Descargar XML")));
            Assert.Empty(Directory.GetFiles(folder));

            Check(form, First);
            Check(form, Second);
            // The user types the folder plus a file name into the save dialog, then presses Return
            // on the single message box that follows; the XML files land in the folder itself,
            // named by UUID.
            Assert.Equal(1, Answer(() => Click(form, "Descargar XML"), folder + "/Save Here"));
            Assert.Equal(1, Answer(() => Click(form, "Descargar PDF"), folder + "/Save Here"));
            Assert.Equal("<cfdi:Comprobante Folio=\"101\"/>", File.ReadAllText(Path.Combine(folder, First + ".xml")));
            Assert.Equal("<cfdi:Comprobante Folio=\"900\"/>", File.ReadAllText(Path.Combine(folder, Second + ".xml")));
            // pdftotext turns the generated PDF into text, so its header, UUID, both RFCs and the
            // total formatted for es-MX can be searched for.
            string pdf = PdfText(Path.Combine(folder, Second + ".pdf"));
            foreach (string text in new[] { "Comprobante recibido", Second, "PRO990101XY1", "GOR010101AB1", "Total: $2,220.00" }) Assert.Contains(text, pdf);
            Assert.True(File.Exists(Path.Combine(folder, First + ".pdf")));
            // After downloading from two projects, GLOBAL.CONFIG still carries the ProjectCode it
            // was read with.
            Assert.Equal("1", GLOBAL.CONFIG.ProjectCode);
        }

        [Fact]
        public void VerOpensTheCheckedInvoiceThroughASecondProgram()
        {
            // Sets the logged-in user from the USUARIOS row whose login is ana, as the start-up
            // login would.
            GLOBAL.gUsuario = CLS_USUARIO.GetUsuaurioByLogin_("ana");
            // Removes earlier temporary copies, so the files read below must have been written
            // during this test.
            foreach (string ending in new[] { ".xml", ".pdf" }) File.Delete(Path.Combine(Path.GetTempPath(), Second + ending));
            Forms.InvoicesPaymentsForm form = Open("Proveedores", "PRO990101XY1");
            Check(form, Second);
            Click(form, "VerXML");
            // The XML file path passed to the opener is read back, proving the file's content, not
            // only its name.
            Assert.Equal("<cfdi:Comprobante Folio=\"900\"/>", File.ReadAllText(WaitOpened(Second + ".xml")));
            Click(form, "Ver PDF");
            Assert.Contains("Comprobante recibido", PdfText(WaitOpened(Second + ".pdf")));

            Check(form, First);
            // With two invoices checked, VerXML gives one message box.
            Assert.Equal(1, Answer(() => Click(form, "VerXML")));
        }
    }
}
