/*
 * Tests that start BlackListsNET.exe under mono and watch the desktop with xdotool. Each run must
 * either show the main window titled BlackListsNET, or show a message box and exit once it is
 * answered. Any process still running is killed in finally. A copied folder with an unreachable
 * server checks start-up failure, and the VERXMLAUDBYUUID option is checked through the opener
 * log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace BlackListsNET.Tests
{
    /// <summary>BlackListsNET.exe started as a user starts it.</summary>
    public class ProgramTests : Desktop
    {
        /// <summary>Starts the program in that folder: true when its main window opens, false when it shows a message and ends once it is answered.</summary>
        static bool OpensMainWindow(string folder, string arguments)
        {
            // The working directory is the folder, so the program reads the Lorvavex.ini found
            // there.
            using (Process program = Process.Start(new ProcessStartInfo("mono", "BlackListsNET.exe " + arguments) { WorkingDirectory = folder, UseShellExecute = false }))
            {
                try
                {
                    // Polls every 500 ms, 60 times, about 30 seconds, before giving up.
                    for (int i = 0; i < 60; i++, Thread.Sleep(500))
                    {
                        if (Shown("BlackListsNET")) return true;
                        if (!Shown("OK")) continue;
                        Thread.Sleep(500);
                        Xdotool("key Return");
                        // After Return is pressed on the message, the program must exit within 10
                        // seconds.
                        Assert.True(program.WaitForExit(10000));
                        return false;
                    }
                    throw new TimeoutException("Neither the main window nor a message: " + arguments);
                }
                finally
                {
                    // A program whose main window opened is still running, so it is killed to free
                    // the desktop for the next start.
                    if (!program.HasExited) program.Kill();
                    program.WaitForExit();
                }
            }
        }

        [Fact]
        public void StartOpensTheMainWindowForAKnownUserAndEndsForAnUnknownOne()
        {
            Assert.True(OpensMainWindow(Bin, ""));
            Assert.True(OpensMainWindow(Bin, "usuario clave"));
            // The same user with the wrong password "otra" gets a message and the program ends.
            Assert.False(OpensMainWindow(Bin, "usuario otra"));
        }

        [Fact]
        public void StartEndsWhenTheDatabaseCannotBeReached()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "blacklists-down")).FullName;
            foreach (string file in Directory.GetFiles(Bin)) File.Copy(file, Path.Combine(folder, Path.GetFileName(file)), true);
            File.WriteAllText(Path.Combine(folder, "Lorvavex.ini"), File.ReadAllText(Path.Combine(Bin, "Lorvavex.ini")).Replace("Server=127.0.0.1", "Server=127.0.0.1;port=9"));
            Assert.False(OpensMainWindow(folder, "usuario clave"));
        }

        [Fact]
        public void OptionVERXMLAUDBYUUIDOpensTheInvoiceXMLAndEnds()
        {
            string uuid = "AAAAAAAA-0000-0000-0000-000000000002";
            File.Delete(Path.Combine(Path.GetTempPath(), uuid + ".xml"));
            // The option runs without any window; the test waits up to 60 seconds for the process
            // to exit.
            using (Process program = Process.Start(new ProcessStartInfo("mono", "BlackListsNET.exe usuario clave VERXMLAUDBYUUID 2 '" + uuid + "'") { WorkingDirectory = Bin, UseShellExecute = false }))
                Assert.True(program.WaitForExit(60000));
            // The invoice's XML reaches the opener, checked against folio 900.
            Assert.Equal("<cfdi:Comprobante Folio=\"900\"/>", File.ReadAllText(WaitOpened(uuid + ".xml")));
        }
    }
}
