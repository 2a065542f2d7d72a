/*
 * Declares the command-line options that the CommandLine parser fills from the program arguments.
 * Every option is optional, so any option not given stays null. The caller supplies defaults for
 * some of them and chooses its path by whether others are empty.
 */
using CommandLine;

namespace PushGdrive
{
    class Options
    {
        [Option('f', "file", Required = false, HelpText = "Input file to be processed.")]
        public string Datei { get; set; }

        [Option('i', "fileID", Required = false, HelpText = "Input file ID to be processed.")]
        public string DateiID { get; set; }

        /// <summary>
        /// A null or empty action is treated the same as "SpeicherTBSFile" and saves the file.
        /// </summary>
        [Option('a', "Aktion", Required = false, HelpText = "Action to be processed.")]
        public string Aktion { get; set; }

        [Option('t', "time", Required = false, HelpText = "last change time of file.")]
        public string ChangeTime { get; set; }

        [Option('c', "computername", Required = false, HelpText = "name of the sending computer")]
        public string Computername { get; set; }

        [Option('u', "userid", Required = false, HelpText = "AnwendungsId.")]
        public string AnwendungsId { get; set; }

        [Option('p', "pw", Required = false, HelpText = "Anwendungs-Kw.")]
        public string AnwendungsKw { get; set; }

        [Option('h', "handle", Required = false, HelpText = "ClientHandle für Pipe")]
        public string ClientHandle { get; set; }

        /// <summary>
        /// Program only checks this for being non-empty, so any non-empty value runs the test step.
        /// </summary>
        [Option('y', "test", Required = false, HelpText = "Test für Pipe: Wert Länge > 1 eintragen")]
        public string Test { get; set; }

    }
}
