/*
 * Shared base for the desktop tests. The static constructor runs once per test process: it reads
 * Lorvavex.ini into GLOBAL.CONFIG, loads data.sql into the database, and puts a logging xdg-open
 * and the stubs folder ahead of PATH. Each test instance deletes the opener log, and Dispose
 * closes every open form. The helpers find controls recursively, press buttons by caption, read
 * and tick grid rows, and let a background thread play the user through xdotool. The assembly
 * attribute turns off parallel runs, since all tests share GLOBAL, the log file and the one
 * desktop.
 */
using DevExpress.XtraGrid;
using LORVAVEX.Forms.xLN;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.Classes;
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BlackListsNET.Tests
{
    /// <summary>
    /// The test data in the stand-in database, the settings as Program reads them, stubs/ on PATH, an opener that
    /// notes what it is given, and a user at the desktop (Xvfb) who answers dialogs with xdotool.
    /// </summary>
    public abstract class Desktop : IDisposable
    {
        protected static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Log file that the fake xdg-open appends one line to per call; WaitOpened reads it.
        /// </summary>
        protected static readonly string Opened = Path.Combine(Path.GetTempPath(), "blacklists-opened.log");

        static Desktop()
        {
            GLOBAL.CONFIG = new CLS_Config99("Lorvavex");
            // Read builds SystemConnectionString from Server, Username, Password and DbSystem; the
            // data load below uses it.
            GLOBAL.CONFIG.Read();
            // es-MX makes the forms format amounts such as $2,220.00 and 106.67, which the tests
            // compare against.
            GLOBAL.Customization = new LORVAVEX.CLS_Customization { CultureFormat = "es-MX" };
            using (MySqlConnection connection = new MySqlConnection(GLOBAL.CONFIG.SystemConnectionString))
            {
                connection.Open();
                // The whole script is sent as one command text, so data.sql may hold several
                // statements.
                new MySqlCommand(File.ReadAllText(Path.Combine(Bin, "data.sql")), connection).ExecuteNonQuery();
            }
            string opener = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "blacklists-opener")).FullName;
            // The fake opener only appends its first argument as one line to the log; nothing is
            // actually opened.
            File.WriteAllText(Path.Combine(opener, "xdg-open"), "#!/bin/sh\necho \"$1\" >> " + Opened + "\n");
            // A file written this way is not executable; chmod must finish before any test can
            // cause xdg-open to run.
            Process.Start("chmod", "+x " + opener + "/xdg-open").WaitForExit();
            // The opener folder comes first, so its xdg-open wins over any other one on PATH; the
            // stubs folder is four levels above the build output.
            Environment.SetEnvironmentVariable("PATH", opener + ":" + Path.GetFullPath(Path.Combine(Bin, "../../../../stubs")) + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        protected Desktop()
        {
            // Starting each test with no log means WaitOpened can only find files opened by this
            // test.
            File.Delete(Opened);
        }

        public void Dispose()
        {
            // The forms are copied to a list first, because disposing a form removes it from
            // Application.OpenForms while the loop runs.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            Application.DoEvents();
        }

        protected static string Xdotool(string arguments)
        {
            // Reading StandardOutput requires UseShellExecute to be false; the output is read to
            // the end before waiting, so a full pipe cannot block xdotool.
            using (Process xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = xdotool.StandardOutput.ReadToEnd();
                xdotool.WaitForExit();
                return output.Trim();
            }
        }

        /// <summary>
        /// The name is an anchored pattern, so only a visible window titled exactly that matches;
        /// xdotool prints window ids only when it finds one.
        /// </summary>
        protected static bool Shown(string name) => Xdotool("search --onlyvisible --name ^" + name + "$") != "";

        /// <summary>Runs the action while a user types savePath into a save dialog and presses Return on each message box; gives the messages answered.</summary>
        protected static int Answer(Action action, string savePath = null)
        {
            int messages = 0;
            bool done = false;
            Thread user = new Thread(() =>
            {
                // done is written by the test thread, so it is read with Volatile.Read to see the
                // change and let the loop end.
                while (!Volatile.Read(ref done))
                {
                    Thread.Sleep(300);
                    // The save dialog is looked for only while there is still a path to type;
                    // otherwise only OK boxes are answered.
                    bool saveDialog = savePath != null && Shown("Save");
                    if (!saveDialog && !Shown("OK")) continue;
                    Thread.Sleep(500);
                    if (saveDialog) Xdotool("type \"" + savePath + "\"");
                    else messages++;
                    // The path is typed at most once; after that, Save windows are no longer
                    // treated as save dialogs. For example, a save then a message returns 1.
                    savePath = saveDialog ? null : savePath;
                    Xdotool("key Return");
                    // Gives the answered window a second to close, so the next poll does not count
                    // it again.
                    Thread.Sleep(1000);
                }
            });
            user.Start();
            // The action runs on the calling thread and blocks there while modal dialogs are open;
            // the user thread answers them meanwhile.
            action();
            Volatile.Write(ref done, true);
            // Join can wait up to one more poll cycle, so each Answer call lasts at least about
            // 300 ms after the action.
            user.Join();
            return messages;
        }

        /// <summary>The invoices screen as the main window opens it for that Origen and RFC.</summary>
        protected static Forms.InvoicesPaymentsForm Open(string origen, string rfc)
        {
            xLNM100010 main = new xLNM100010();
            main.Show();
            // All lists descendants depth-first, children before their parent, so First is the
            // first ComboBox in that order, not necessarily the top-level one.
            All<ComboBox>(main).First().SelectedItem = origen;
            All<TextBox>(main).First().Text = rfc;
            Click(main, "Consultar");
            // Last picks the newest screen, since a test may call Open several times before
            // Dispose closes the forms.
            return Application.OpenForms.OfType<Forms.InvoicesPaymentsForm>().Last();
        }

        protected static IEnumerable<T> All<T>(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => All<T>(c).Concat(c is T t ? new[] { t } : new T[0]));

        protected static void Click(Control form, string caption) => All<Button>(form).First(b => b.Text == caption).PerformClick();

        protected static GridControl Grid(Control form) => All<GridControl>(form).First();

        /// <summary>
        /// Values are the grid's formatted text, sorted so the assertions do not depend on row
        /// order.
        /// </summary>
        protected static List<string> Rows(Control form, string column) =>
            Grid(form).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].FormattedValue)).OrderBy(v => v).ToList();

        /// <summary>
        /// Column 0 is the check box column that GridCheckBoxRowSelector inserts; First throws when
        /// no row has that UUID.
        /// </summary>
        protected static void Check(Control form, string uuid) =>
            Grid(form).Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["UUID"].Value == uuid).Cells[0].Value = true;

        /// <summary>Waits for the opener to be given a file that ends so, and gives it.</summary>
        protected static string WaitOpened(string ending)
        {
            // Polls every 500 ms, 120 times, about 60 seconds, for the most recent matching line
            // of the log.
            for (int i = 0; i < 120; i++, Thread.Sleep(500))
            {
                string file = File.Exists(Opened) ? File.ReadAllLines(Opened).LastOrDefault(l => l.EndsWith(ending)) : null;
                if (file != null) return file;
            }
            throw new TimeoutException("Nothing was opened: " + ending);
        }

        protected static string PdfText(string file)
        {
            // The "-" argument makes pdftotext write the text to standard output instead of a .txt
            // file.
            using (Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true }))
                return pdftotext.StandardOutput.ReadToEnd();
        }
    }
}
