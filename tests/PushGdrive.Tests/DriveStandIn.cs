/*
 * Owns the outside processes the PushGdrive tests need, all rooted in one temp Folder that serves
 * as their HOME. That folder holds a copy of the helper's build output, the result of a sign-in
 * script run once, and a Drive server that stores into Data. The constructor's order matters,
 * because the copied config can only be rewritten after the server has printed its port. Tests run
 * the program through Helper and inspect Data or StoredIds. Dispose kills the server and deletes
 * the whole folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace PushGdrive.Tests
{
    /// <summary>
    /// Starts stubs/google_signin.py and stubs/drive_server.py in a folder of its own and runs the
    /// helper from a copy of its build output whose config points BaseUri at that server.
    /// </summary>
    public class DriveStandIn : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "drive-" + Guid.NewGuid().ToString("N"));
        public string Data => Path.Combine(Folder, "data");
        readonly Process _server;

        public DriveStandIn()
        {
            var binDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            var root = binDir;
            while (!File.Exists(Path.Combine(root.FullName, "Textbausteine.slnx"))) root = root.Parent;
            // Mirrors the last two folder names of the test build, so a test built under bin/X/Y
            // runs the helper from 001_PushGdrive/bin/X/Y.
            var helperDir = Path.Combine(root.FullName, "001_PushGdrive", "bin", binDir.Parent.Name, binDir.Name);
            var helper = Path.Combine(Folder, "helper");
            Directory.CreateDirectory(helper);
            foreach (var f in Directory.GetFiles(helperDir)) File.Copy(f, Path.Combine(helper, Path.GetFileName(f)));
            var stubs = Path.Combine(root.FullName, "stubs");
            // The sign-in script runs to completion before the server starts, with HOME set to
            // Folder like every process started here.
            Run("python3", $"\"{stubs}/google_signin.py\"").WaitForExit();
            // Port 0 lets the server choose a free port. The -u flag keeps Python's stdout
            // unbuffered, so the first line, which holds the address, can be read at once.
            _server = Run("python3", $"-u \"{stubs}/drive_server.py\" \"{Data}\" 0");
            // Takes the digits between a colon and the following slash; for example, a line
            // containing :43211/ gives 43211.
            var port = Regex.Match(_server.StandardOutput.ReadLine(), @":(\d+)/").Groups[1].Value;
            var config = Path.Combine(helper, "PushGdrive.exe.config");
            // Only the copied config is edited: its BaseUri is pointed at the local server, and
            // the build output itself stays unchanged.
            File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), "key=\"BaseUri\" value=\"[^\"]*\"", $"key=\"BaseUri\" value=\"http://127.0.0.1:{port}/drive/v3/\""));
        }

        Process Run(string file, string arguments)
        {
            var psi = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true };
            // HOME is set to the temp folder and XDG_DATA_HOME is removed, so XDG data paths fall
            // back to HOME and end up inside Folder.
            psi.EnvironmentVariables["HOME"] = Folder;
            psi.EnvironmentVariables.Remove("XDG_DATA_HOME");
            return Process.Start(psi);
        }

        /// <summary>The helper's console lines, as the README starts it.</summary>
        public string[] Helper(string arguments)
        {
            var p = Run("mono", $"\"{Path.Combine(Folder, "helper", "PushGdrive.exe")}\" -u client -p kw " + arguments);
            // Closing stdin first lets a helper that waits for input see end of stream instead of
            // hanging. Output is read in full before WaitForExit, so the child never blocks on a
            // full pipe.
            p.StandardInput.Close();
            var output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            // Empty entries are kept, so the array usually ends with an empty string after the
            // last newline.
            return output.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
        }

        public string[] StoredIds() => Directory.GetFiles(Data, "*.json").Select(Path.GetFileNameWithoutExtension).ToArray();

        public void Dispose()
        {
            _server.Kill();
            Directory.Delete(Folder, true);
        }
    }
}
