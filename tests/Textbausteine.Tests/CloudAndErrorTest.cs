/*
 * Drives the cloud dialog, the error dialog and the GDrive helper calls of the snippet program
 * through its forms and their private fields. Feld reads private instance fields by reflection, so
 * renaming a control breaks these tests. The error test needs python3 for a report server on port
 * 8767. The argument test starts the bundled PushGdrive.exe under mono with a fresh HOME.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Textbausteine.Forms;
using Textbausteine.Klassen;
using Xunit;

namespace Textbausteine.Tests
{
    public class CloudAndErrorTest
    {
        /// <summary>
        /// Throws a NullReferenceException when the target's type has no private instance field of
        /// that name.
        /// </summary>
        static T Feld<T>(object ziel, string name) =>
            (T)ziel.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ziel);

        [Fact]
        public void CloudDialogShowsLocalFieldsOfAFileWithoutCloudId()
        {
            V.MEinstellungen.SetzeEinstell(Einstellung.GDrive, "client-id");
            // The added TbsFileInfo block holds only a cloud change date, so the file carries no
            // cloud id.
            var pfad = TestUi.NeueDatei(TestUi.Beispiel.Replace("<ROOT>",
                "<ROOT><TbsFileInfo><AenderDatumInternet>2026-11-30T08:15:00</AenderDatumInternet></TbsFileInfo>"));
            var frm = TestUi.Hauptfenster(pfad);
            string[] felder = null;
            var dialoge = TestUi.MitDialogen(frm.OeffneCloud, f =>
            {
                felder = new[] { "txtLokalaVersionID", "txtLokalaLastUpdateCloud", "txtLokalUpdate", "txtCloudUpdate" }
                    .Select(n => Feld<TextBox>(f, n).Text).ToArray();
                f.Close();
            });
            Assert.Single(dialoge);
            // Expected are an empty local version id, the stored cloud date as DateTime text, the
            // file's UTC write time, and an empty cloud update field.
            Assert.Equal(new[] { "", new DateTime(2026, 11, 30, 8, 15, 0).ToString(), File.GetLastWriteTimeUtc(pfad).ToString(), "" }, felder);
            Assert.Equal(pfad, GDrive.Datei);
            Assert.Equal("client-id", GDrive.AnwendungsId);
        }

        [Fact]
        public void ErrorDialogSendsReportWhenCheckedAndRestartIsFlagged()
        {
            var ordner = TestUi.Ordner();
            // The relative path climbs from the test bin folder, which is set as the working
            // directory, up to the repository's stubs folder.
            var server = Process.Start(new ProcessStartInfo("python3", $"-u ../../../../../stubs/error_report_server.py \"{ordner}\" 8767")
                { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory });
            try
            {
                // Blocks until the server prints its first line, so it is listening before any
                // dialog tries to send.
                server.StandardOutput.ReadLine();
                var beenden = new ShowError("Testfehler");
                TestUi.MitDialogen(() => beenden.ShowDialog(), f =>
                {
                    Feld<CheckBox>(f, "cbVersenden").Checked = true;
                    Feld<Button>(f, "btnBeenden").PerformClick();
                });
                var report = JObject.Parse(File.ReadAllText(Directory.GetFiles(ordner, "*.json").Single()));
                Assert.Equal("Testfehler", (string)report["errorMessage"]);
                // The report carries the message passed to ShowError, an empty info field and the
                // version of the assembly that defines ShowError.
                Assert.Equal("", (string)report["info"]);
                Assert.Equal(typeof(ShowError).Assembly.GetName().Version.ToString(), (string)report["version"]);
                Assert.False(beenden.Neustarten);

                var neu = new ShowError("Zweiter");
                TestUi.MitDialogen(() => neu.ShowDialog(), f =>
                {
                    Feld<CheckBox>(f, "cbVersenden").Checked = false;
                    Feld<Button>(f, "btnNeuStarten").PerformClick();
                });
                Assert.True(neu.Neustarten);
                // With the box unchecked, pressing restart sends nothing, so only the first report
                // is on disk.
                Assert.Single(Directory.GetFiles(ordner, "*.json"));
            }
            finally
            {
                server.Kill();
            }
            // The server is gone by now, yet a checked send must still let the dialog close with
            // restart flagged.
            var ohneServer = new ShowError("Dritter");
            TestUi.MitDialogen(() => ohneServer.ShowDialog(), f =>
            {
                Feld<CheckBox>(f, "cbVersenden").Checked = true;
                Feld<Button>(f, "btnNeuStarten").PerformClick();
            });
            Assert.True(ohneServer.Neustarten);
        }

        [Fact]
        public void FileListEndsWithAnErrorWhenTheHelperClosesThePipe()
        {
            // Under Mono the pipe does not reach the helper, which ends without a line; with no
            // stored sign-in in this HOME it asks no server.
            var home = Environment.GetEnvironmentVariable("HOME");
            // HOME is swapped for an empty folder and restored in finally, because the variable is
            // process-wide and later tests read it too.
            Environment.SetEnvironmentVariable("HOME", TestUi.Ordner());
            try
            {
                var meldung = new ShowGDriveMessage("");
                // The first call runs with no message form and the second with one. Both must
                // return within a minute once the helper closes the pipe.
                GDrive.MessageForm = null;
                Assert.True(Task.Run(() => GDrive.HoleTBSDateien()).Wait(60000), "no end after the helper closed the pipe");
                Assert.True(Task.Run(() => GDrive.HoleTBSDateien(meldung)).Wait(60000), "no end after the helper closed the pipe");
                // The pipe-closed error must be the last text the dialog received.
                Assert.EndsWith("[SERVER] Error: Pipe closed", meldung.Message);
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOME", home);
            }
        }

        [Fact]
        public void HelperReadsBackTheArgumentsTheProgramBuilds()
        {
            // EscapeArgument is private and static, so it is reached through reflection; E wraps
            // the call.
            var escape = typeof(GDrive).GetMethod("EscapeArgument", BindingFlags.NonPublic | BindingFlags.Static);
            string E(string s) => (string)escape.Invoke(null, new object[] { s });
            // The path contains quotes and a trailing backslash, the two cases that change meaning
            // inside a quoted argument.
            const string datei = @"C:\Meine Dateien\""Briefe"" 2026\";
            const string id = "1AbC-xyz";
            var arguments = "-f \"" + E(datei) + "\"" + " -a GetVersionTBSFile" + " -i " + id
                            + "  -u \"" + E("client \"id\"") + "\"" + "  -p \"" + E(@"kw\") + "\"";
            // Each quote gets a backslash, and backslashes are doubled only where a quote follows
            // them. The one before "Briefe" and the trailing one, which precedes the closing quote
            // added by the caller, are doubled; the one after C: stays single.
            Assert.Equal(@"C:\Meine Dateien\\\""Briefe\"" 2026\\", E(datei));
            var helper = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AddIns", "GDrive", "PushGdrive.exe");
            var psi = new ProcessStartInfo("mono", "\"" + helper + "\" " + arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true };
            psi.EnvironmentVariables["HOME"] = TestUi.Ordner();
            var p = Process.Start(psi);
            p.StandardInput.Close();
            // The split is on \n alone, and each expected line must match an entry exactly.
            var zeilen = p.StandardOutput.ReadToEnd().Split('\n');
            p.WaitForExit();
            // The helper echoes the path and the id it parsed, so equality with the unescaped
            // input shows that the escaping round trip works.
            Assert.Contains("Datei: " + datei, zeilen);
            Assert.Contains("DateiID: " + id, zeilen);
        }
    }
}
