/*
 * Runs the PushGdrive.exe client from AddIns\GDrive next to the executing assembly, one process
 * per request, and reads its reply over an anonymous pipe. Each public call builds a command line
 * from an action name after -a and the static settings Datei, AnwendungsId and AnwendungsKw.
 * ProcessClient appends the pipe handle after -h, and ProcessPipe hands the framed output lines to
 * a callback for that request. The callbacks store results in shared static fields, which the
 * public method resets before the run and returns afterwards. Because these fields and MessageForm
 * are static, requests must run one at a time.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Text.RegularExpressions;
using NLog;
using PushGdrive;
using Textbausteine.Forms;

namespace Textbausteine.Klassen
{
    public class GDrive
    {
        /// <summary>
        /// Sent quoted after -p by every request that carries credentials, so it must be set before
        /// those calls, like AnwendungsId and Datei.
        /// </summary>
        public static string AnwendungsKw;
        /// <summary>
        /// When set, lines from ProcessMessage go to this form, which must then be a
        /// ShowGDriveMessage; when it is null they are only logged. SpeicherDatei(Form) resets it
        /// afterwards, but HoleTBSDateien(Form) and LadeTBSFile(Form, ...) leave it assigned for
        /// later calls.
        /// </summary>
        public static System.Windows.Forms.Form MessageForm;
        private static readonly string filePath =
            Path.Combine(
                Path.GetDirectoryName(
                    Assembly.GetExecutingAssembly().Location),
                "AddIns", "GDrive", "PushGdrive.exe");

        public static string AnwendungsId { get; set; }
        /// <summary>
        /// The local file sent with -f by the save and version requests; LadeTBSFile takes its path
        /// as a parameter instead.
        /// </summary>
        public static string Datei { get; set; }

        /// <summary>
        /// Result slots that the message callbacks fill during a pipe read. Each public method
        /// resets its slot first, so a run without a result line returns the reset value.
        /// </summary>
        private static string _FileID;
        private static DateTime _FileDateTime;
        private static string _Rechner;
        private static CloudFileInfo _CloudFileInfo;
        private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        internal static bool IsGDriveAvaible()
        {
            return File.Exists(filePath);
        }

        private static string EscapeArgument(string value)
        {
            // Null and empty come back unchanged; placed inside the surrounding quotes, they
            // produce an empty argument.
            if (string.IsNullOrEmpty(value)) return value;
            // Doubles any backslashes directly before a quote and escapes the quote itself, so a"b
            // becomes a\"b and a\"b becomes a\\\"b under the Windows command-line rules.
            var escaped = Regex.Replace(value, "(\\\\*)\"", "$1$1\\\"");
            // Trailing backslashes are doubled because the caller appends a closing quote; C:\dir\
            // becomes C:\dir\\, so that quote still ends the argument.
            return Regex.Replace(escaped, "(\\\\+)$", "$1$1");
        }

        public static string AktualisiereDatei(string fileID, DateTime changeTime)
        {
            // Returns null when the client executable is missing. Callers can tell this apart from
            // the empty string of a run that sent no result.
            if (!File.Exists(filePath)) return null;

            var startInfo = new ProcessStartInfo { FileName = filePath };
            var clientProcess = new Process { StartInfo = startInfo };
            // fileID is appended without quotes, so it stays a single argument only while it has
            // no spaces. The invariant-culture time has the form MM/dd/yyyy HH:mm:ss, the same
            // culture that ProcessMessageGetInfo parses with.
            string arguments = "-f \"" + EscapeArgument(GDrive.Datei) + "\"" + " -a SpeicherTBSFile" +
                               " -i " + fileID +
                               " -t \"" + changeTime.ToString(CultureInfo.InvariantCulture) + "\"" +
                               "  -u \"" + EscapeArgument(GDrive.AnwendungsId) + "\"" +
                               "  -p \"" + EscapeArgument(GDrive.AnwendungsKw) + "\"";
            // Cleared so that a run with no <RESULT> line returns an empty string instead of the
            // ID from the previous call.
            _FileID = "";
            // Blocks until the client sends a line starting with <ENDE> or closes the pipe. The
            // process object is then closed without waiting for the client to exit.
            ProcessClient(clientProcess, arguments, ProcessMessageSpeicherDatei);
            clientProcess.Close();
            return _FileID;
        }

        /// <summary>
        /// Sends the same request as AktualisiereDatei but without -i, and adds -t only when a time
        /// is given.
        /// </summary>
        public static string SpeicherDatei(DateTime? changetime=null)
        {
            if (!File.Exists(filePath))
                return null;
            var startInfo = new ProcessStartInfo { FileName = filePath };
            var clientProcess = new Process { StartInfo = startInfo };
            string arguments = "-f \"" + EscapeArgument(GDrive.Datei) + "\"" + " -a SpeicherTBSFile" +
                               (changetime.HasValue ? " -t \"" + changetime.Value.ToString(CultureInfo.InvariantCulture) + "\"" : "") +
                               " -u \"" + EscapeArgument(GDrive.AnwendungsId) + "\"" +
                               "  -p \"" + EscapeArgument(GDrive.AnwendungsKw) + "\"";
            _FileID = "";
            ProcessClient(clientProcess, arguments, ProcessMessageSpeicherDatei);
            clientProcess.Close();
            return _FileID;
        }

        /// <summary>
        /// Each &lt;RESULT&gt; line overwrites _FileID, so the last one wins: "&lt;RESULT&gt;abc"
        /// stores "abc". All other lines are ignored.
        /// </summary>
        private static void ProcessMessageSpeicherDatei(string msg)
        {
            if (string.IsNullOrEmpty(msg)) return;
            if (msg.StartsWith("<RESULT>"))
            {
                _FileID = msg.Substring("<RESULT>".Length);
            }
        }

        /// <summary>
        /// A result line that begins with Rechner: stores the rest in _Rechner, so
        /// "&lt;RESULT&gt;Rechner:PC1" gives "PC1". Every other result line is read as a date.
        /// </summary>
        private static void ProcessMessageGetInfo(string msg)
        {
            if (string.IsNullOrEmpty(msg)) return;
            if (msg.StartsWith("<RESULT>"))
            {
                var rechner = "Rechner:";
                if (msg.Substring("<RESULT>".Length).StartsWith(rechner))
                {
                    _Rechner=msg.Substring("<RESULT>".Length + rechner.Length);
                }
                else
                {
                    // Must be an invariant-culture date; a FormatException is logged and rethrown
                    // by both ProcessPipe and ProcessClient.
                    _FileDateTime = DateTime.Parse(msg.Substring("<RESULT>".Length), CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Starts the client with the write end of an inheritable pipe, passed as a handle string
        /// after -h. The local copy of that handle is dropped right after start so the pipe breaks
        /// when the client exits. An IOException is shown on MessageForm (logged without one) and
        /// swallowed. Any other error is logged and rethrown.
        /// </summary>
        private static void ProcessClient(Process clientProcess, string arguments, Action<string> writeMsg)
        {
            using (var pipeServer = new AnonymousPipeServerStream(PipeDirection.In, HandleInheritability.Inheritable))
            {
                // The handle string only works in a child process that inherits handles, which is
                // why UseShellExecute is false before Start.
                clientProcess.StartInfo.Arguments = arguments + " -h " + pipeServer.GetClientHandleAsString();
                clientProcess.StartInfo.UseShellExecute = false;
                clientProcess.Start();
                pipeServer.DisposeLocalCopyOfClientHandle();
                try
                {
                    ProcessPipe(pipeServer, writeMsg);
                }
                catch (IOException e)
                {
                    ProcessMessage("[SERVER] Error: " + e.Message);
                }
                catch (Exception e)
                {
                    Log.Error(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Launches the client and handles errors like ProcessClient, but reads through the Func
        /// overload of ProcessPipe, so the callback can end the read early by returning true.
        /// </summary>
        private static void ProcessClientFunc(Process clientProcess, string arguments, Func<string, bool> func)
        {
            using (var pipeServer = new AnonymousPipeServerStream(PipeDirection.In, HandleInheritability.Inheritable))
            {
                clientProcess.StartInfo.Arguments = arguments + " -h " + pipeServer.GetClientHandleAsString();
                clientProcess.StartInfo.UseShellExecute = false;
                clientProcess.Start();
                pipeServer.DisposeLocalCopyOfClientHandle();
                try
                {
                    ProcessPipe(pipeServer, func);
                }
                catch (IOException e)
                {
                    ProcessMessage("[SERVER] Error: " + e.Message);
                }
                catch (Exception e)
                {
                    Log.Error(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Skips lines up to &lt;START&gt;, then passes every line except &lt;START&gt; and
        /// &lt;END&gt; to the action until a line starts with &lt;ENDE&gt;. A closed stream yields
        /// null, which throws an IOException, so the loop cannot spin forever.
        /// </summary>
        private static void ProcessPipe(AnonymousPipeServerStream pipeServer, Action<string> action)
        {
            try
            {
                using (var sr = new StreamReader(pipeServer))
                {
                    string temp;
                    do
                    {
                        temp = sr.ReadLine() ?? throw new IOException("Pipe closed"); //START
                        if (!pipeServer.IsConnected)
                            throw new Exception("AnonymousPipeServerStream not connected");
                    } while (!temp.StartsWith("<START>"));

                    do
                    {
                        temp = (sr.ReadLine() ?? throw new IOException("Pipe closed"));
                        if (!pipeServer.IsConnected)
                            throw new Exception("AnonymousPipeServerStream not connected");

                        // The <ENDE> line itself reaches the action before the loop stops, because
                        // the filter removes only <START> and <END>.
                        if (temp != "<START>" && temp != "<END>")
                            action.Invoke(temp);
                    } while (!temp.StartsWith("<ENDE>"));
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Works like the Action overload but stops early when func returns true.
        /// </summary>
        private static void ProcessPipe(AnonymousPipeServerStream pipeServer, Func<string, bool> func)
        {
            using (var sr = new StreamReader(pipeServer))
            {
                string temp;
                do
                {
                    temp = sr.ReadLine() ?? throw new IOException("Pipe closed"); //START

                } while (!temp.StartsWith("<START>"));

                do
                {
                    temp = (sr.ReadLine() ?? throw new IOException("Pipe closed"));

                    if (temp != "<START>" && temp != "<END>")
                    {
                        // Returning here leaves the rest of the client output unread; disposing
                        // the reader then closes the pipe.
                        if (func.Invoke(temp)) return;
                    }
                } while (!temp.StartsWith("<ENDE>"));
            }
        }

        /// <summary>
        /// Writes a message line to MessageForm and repaints it at once, because this runs on the
        /// UI thread while the pipe is read. MessageForm must be a ShowGDriveMessage; without one
        /// the message is only logged.
        /// </summary>
        private static void ProcessMessage(string msg)
        {
            if (!string.IsNullOrEmpty(msg) && MessageForm == null)
                Log.Info(msg);
            else if (!string.IsNullOrEmpty(msg))
            {
                if (msg.StartsWith("<RESULT>"))
                {
                    ((ShowGDriveMessage)MessageForm).AddMessageLine("RESULT!!!!!!!!!!!!!!");
                }
                ((ShowGDriveMessage)MessageForm).AddMessageLine(msg);
                ((ShowGDriveMessage)MessageForm).Update();
                ((ShowGDriveMessage)MessageForm).Refresh();
            }
        }

        /// <summary>
        /// Shows every non-empty line and returns true at the first &lt;RESULT&gt; line, which
        /// makes the Func overload of ProcessPipe stop there. It has no fallback for a null
        /// MessageForm, so a ShowGDriveMessage must be set.
        /// </summary>
        private static bool ProcessMessageStopWhenResult(string msg)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                ((ShowGDriveMessage)MessageForm).AddMessageLine(msg);
                ((ShowGDriveMessage)MessageForm).Update();
                ((ShowGDriveMessage)MessageForm).Refresh();
                if (msg.StartsWith("<RESULT>"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The finally block restores MessageForm to null even when the save throws, so later calls
        /// without a form only log.
        /// </summary>
        public static string SpeicherDatei(System.Windows.Forms.Form form)
        {
            MessageForm = form;
            try
            {
                return SpeicherDatei();
            }
            finally
            {
                MessageForm = null;
            }
        }

        public static void HoleTBSDateien(System.Windows.Forms.Form form)
        {
            MessageForm = form;
            GDrive.HoleTBSDateien();
        }

        public static void HoleTBSDateien()
        {
            // Sends only the action and the pipe handle, with no file, ID or credentials.
            var startInfo = new ProcessStartInfo { FileName = filePath };
            var clientProcess = new Process { StartInfo = startInfo };

            using (var pipeServer = new AnonymousPipeServerStream(PipeDirection.In,
                HandleInheritability.Inheritable))
            {
                clientProcess.StartInfo.Arguments = "-a \"GetTBSFiles\"" + " -h " +
                                                    pipeServer.GetClientHandleAsString();
                clientProcess.StartInfo.UseShellExecute = false;
                clientProcess.Start();

                pipeServer.DisposeLocalCopyOfClientHandle();
                try
                {
                    using (var sr = new StreamReader(pipeServer))
                    {
                        bool res = true;
                        // The output may hold several <START>…<END> blocks. res stays true until a
                        // line equal to <ENDE> arrives.
                        while (res)
                        {
                            string temp = "";
                            do
                            {
                                // A null line means the client closed the pipe; the IOException
                                // ends the reading like a broken pipe does.
                                temp = (sr.ReadLine() ?? throw new IOException("Pipe closed")); //START
                            } while (!temp.StartsWith("<START>"));

                            // "<ENDE>" also starts with "<END>", so the line that clears res ends
                            // this inner loop as well, and the outer while loop then stops.
                            do
                            {
                                temp = (sr.ReadLine() ?? throw new IOException("Pipe closed"));

                                if (temp != "<START>" && temp != "<END>")
                                {
                                    ProcessMessage(temp);
                                    if (temp == "<ENDE>")
                                    {
                                        ProcessMessage("<ENDE> !!!!!!");
                                        res = false;
                                    }
                                }
                            } while (!temp.StartsWith("<END>"));
                        }
                    }
                }
                catch (IOException e)
                {
                    ProcessMessage("[SERVER] Error: " + e.Message);
                }
            }

            // Unlike most other requests, this one waits for the client to exit before the process
            // object is closed.
            clientProcess.WaitForExit();
            clientProcess.Close();
        }

        /// <summary>
        /// Returns DateTime.MinValue as the time and null as Rechner when no such result arrives.
        /// </summary>
        public static VersionTBSFile GetVersionTBSFile(string fildeID)
        {
            var startInfo = new ProcessStartInfo { FileName = filePath };
            var clientProcess = new Process { StartInfo = startInfo };
            var versionTBSFile = new VersionTBSFile();
            string arguments = "-f \"" + EscapeArgument(GDrive.Datei) + "\"" + " -a GetVersionTBSFile" +
                               " -i " + fildeID +
                               "  -u \"" + EscapeArgument(GDrive.AnwendungsId) + "\"" +
                               "  -p \"" + EscapeArgument(GDrive.AnwendungsKw) + "\"";
            _FileDateTime = DateTime.MinValue;
            _Rechner = null;
            try
            {
                // A single run can deliver both a Rechner line and a date line, and each of them
                // fills its own field.
                ProcessClient(clientProcess, arguments, ProcessMessageGetInfo);
            }
            finally
            {
                // The process object is closed even when the read throws, and the exception still
                // reaches the caller.
                clientProcess.Close();
            }
            versionTBSFile.FileDateTime = _FileDateTime;
            versionTBSFile.Rechner = _Rechner;
            return versionTBSFile;
        }

        /// <summary>
        /// Inside this overload, filePath is the parameter rather than the static client path; it
        /// is passed on as filePathGdrive, which becomes the -f value.
        /// </summary>
        public static void LadeTBSFile(System.Windows.Forms.Form form, string fildeID, string filePath)
        {
            MessageForm = form;
            LadeTBSFile(fildeID, filePath);
        }

        public static void LadeTBSFile(string fildeID, string filePathGdrive)
        {
            var startInfo = new ProcessStartInfo { FileName = filePath };
            var clientProcess = new Process { StartInfo = startInfo };
            var arguments = "-f \"" + EscapeArgument(filePathGdrive) + "\"" +
                            " -i " + fildeID
                            + " -a LadeTBSFile"
                            + " -u \"" + EscapeArgument(GDrive.AnwendungsId) + "\""
                            + "  -p \"" + EscapeArgument(GDrive.AnwendungsKw) + "\"";
            // Nothing from the output is returned. IOExceptions from the pipe are shown or logged
            // through ProcessMessage and are not thrown.
            ProcessClient(clientProcess, arguments, ProcessMessageLadeDatei);
            clientProcess.Close();
        }


        /// <summary>
        /// Sends only -y test, shows every pipe line through ProcessMessage on the given form, and
        /// then waits for the client to exit.
        /// </summary>
        public static void Test(System.Windows.Forms.Form form, string text)
        {
            MessageForm = form;
            var startInfo = new ProcessStartInfo { FileName = filePath };
            var clientProcess = new Process { StartInfo = startInfo };
            var arguments = "-y test";
            ProcessClient(clientProcess, arguments, ProcessMessage);
            clientProcess.WaitForExit();
            clientProcess.Close();
        }


        /// <summary>
        /// Returns null when no &lt;RESULT&gt; line arrives; otherwise it returns the object built
        /// from the last result line.
        /// </summary>
        public static CloudFileInfo GetGFiles()
        {
            var startInfo = new ProcessStartInfo { FileName = filePath };
            var clientProcess = new Process { StartInfo = startInfo };

            string arguments = "-a GetTBSFiles"
                               + " -u \"" + EscapeArgument(GDrive.AnwendungsId) + "\""
                               + "  -p \"" + EscapeArgument(GDrive.AnwendungsKw) + "\"";
            _CloudFileInfo = null;
            ProcessClient(clientProcess, arguments, ProcessMessageGetGFiles);
            clientProcess.Close();
            return _CloudFileInfo;
        }

        private static void ProcessMessageGetGFiles(string msg)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                if (msg.StartsWith("<RESULT>"))
                {
                    _CloudFileInfo = new CloudFileInfo().ToFileInfo(msg.Substring("<RESULT>".Length));
                }
            }
        }

        private static void ProcessMessageLadeDatei(string msg)
        {
            if (string.IsNullOrEmpty(msg)) return;
            if (msg.StartsWith("<RESULT>"))
            {
            }
        }

        #region Nested type: VersionTBSFile

        public class VersionTBSFile
        {
            public string Rechner { get; set; }
            public DateTime FileDateTime { get; set; }
        }

        #endregion
    }
}
