/*
 * Parses the arguments into Options and copies them into static fields of GDrive, then runs the
 * GDrive operation selected by Aktion. The fields must be set first because the operations read
 * them. Any exception, including a bad ChangeTime, is printed and followed by a wait of up to five
 * seconds for a key.
 */
using CommandLine;
using System;
using System.Globalization;

namespace PushGdrive
{
    class Program
    {

        static void Main(string[] args)
        {
            try
            {
                Parser.Default.ParseArguments<Options>(args)
                    .WithParsed(options => {
                        System.Console.WriteLine("Datei: " + options.Datei);
                        System.Console.WriteLine("DateiID: " + options.DateiID);
                        System.Console.WriteLine("options.DateiID == null: " + (options.DateiID == null));
                        System.Console.WriteLine("Computername: " + options.Computername);
                        System.Console.WriteLine("ChangeTime: " + options.ChangeTime);
                        System.Console.WriteLine("Ende, bitte Taste drücken!");
                        GDrive.DateiName = options.Datei;
                        GDrive.DateiID = options.DateiID;
                        GDrive.AnwendungsId = options.AnwendungsId;
                        GDrive.AnwendungsKw = options.AnwendungsKw;
                        GDrive.ClientHandle = options.ClientHandle;
                        // Falls back to the local machine name when no computer name is passed.
                        GDrive.Computername = options.Computername ?? System.Environment.MachineName;
                        // The time is parsed with the invariant culture and defaults to the
                        // current time. An unparsable string throws, and the catch below handles
                        // it.
                        GDrive.ChangeTime = options.ChangeTime != null ? DateTime.Parse(options.ChangeTime, CultureInfo.InvariantCulture) : DateTime.Now;

                        if (!String.IsNullOrEmpty(options.Test))
                        {
                            GDrive.Test();
                        }
                        // Each action is checked by its own if, so an unknown action name runs no
                        // operation. The test step runs before the action, not instead of it.
                        if (String.IsNullOrEmpty(options.Aktion) || options.Aktion == "SpeicherTBSFile")
                            GDrive.AktualisiereOderSpeicherDatei();
                        if (options.Aktion == "GetTBSFiles") GDrive.HoleListTBSFiles();
                        if (options.Aktion == "GetVersionTBSFile") GDrive.GetVersionVonFileId(options.DateiID);
                        if (options.Aktion == "LadeTBSFile")
                        {
                            // When loading, the file option is reused as the download target path.
                            GDrive.DownloadPfad = options.Datei;
                            GDrive.LadeDateiVonID(options.DateiID);
                        }
                        // The key wait only happens when no client handle was passed.
                        if (String.IsNullOrEmpty(options.ClientHandle))
                        {
                            System.Console.WriteLine("Ende, bitte Taste drücken!");
                            WaitForKey(3000);
                        }
                    }
                    );
            } catch (Exception ex)
            {
                System.Console.WriteLine("Error " + ex);
                WaitForKey(5000);
            }
        }

        /// <summary>
        /// Polls every 50 ms and counts only the sleep time, so 3000 allows at most 60 polls.
        /// Returns the pressed key, or a default ConsoleKeyInfo on timeout.
        /// </summary>
        private static ConsoleKeyInfo WaitForKey(int ms) {
            int waited_for = 0;
            while (waited_for < ms)
            {
                if (Console.KeyAvailable)//It will return false if there is no key to be read, so it will not block the thread
                {
                    return Console.ReadKey();
                }

                System.Threading.Thread.Sleep(50);
                waited_for += 50;
            }
            return new ConsoleKeyInfo();
        }
            
    }
}
