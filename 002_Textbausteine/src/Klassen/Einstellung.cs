/*
 * Supplies the names of program settings as static string properties, each returning text
 * identical to its own member name. Other code passes these names as keys, as MakroManagerV2 does
 * with ActiveForeground when it calls HoleEinstell<bool>. Changing a returned string therefore
 * changes the key used for that setting.
 */
using System.Windows.Forms;
using NLog;

namespace Textbausteine.Klassen
{
    /// <summary>
    /// Has only static members, so callers write Einstellung.Name without an instance, and each
    /// property returns the same literal on every call.
    /// </summary>
    public class Einstellung
    {

        #region Programmeinstellungen



        /// <summary>
        /// Starts with a lowercase letter, like defaultSchriftart and defaultSchriftgroesse, and
        /// the returned text keeps that casing exactly.
        /// </summary>
        public static string keineFormatierung  => "keineFormatierung";


        /// <summary>
        /// Short keys such as PW and PWH follow the same rule: the key is exactly the letters of
        /// the property name.
        /// </summary>
        public static string PW => "PW";


        public static string PWH => "PWH";

        // sucheMakierung
        public static string SucheMakierung => "SucheMakierung";



        public static string UpdateLetztes => "UpdateLetztes";

        // ActiveForeground
        public static string ActiveForeground => "ActiveForeground";

        public static string TastMenue => "TastMenue";

        public static string TastNeu => "TastNeu";

        public static string TastHistVor => "TastHistVor";

        public static string TastHistZu => "TastHistZu";

        public static string TastSchnellsuche => "TastSchnellsuche";

        // SendInput
        public static string SendInput => "SendInput";

        // History
        public static string HistorieVerwenden => "HistorieVerwenden";


        public static string AnzahlHistorie => "AnzahlHistorie";


        public static string HistorieEintraege => "HistorieEintraege";

        // HistoryAnzahlSicherungen
        public static string AnzahlSicherungenBackup => "AnzahlSicherungenBackup";

        // Clipboard
        public static string ClipVerwenden => "ClipVerwenden";


        public static string AnzahlClip => "AnzahlClip";

        // Dateiname soll gemerkt werden
        public static string Dateiname => "Dateiname";

        // Fenster-Location
        public static string WindowsLocation => "WindowsLocation";


        public static string WindowsSize => "WindowsSize";


        public static string SplitterDistance => "SplitterDistance";




        // Die zuletzt geöffneten Dateien
        public static string DateienGeoeffnet => "DateienGeoeffnet";


        // sofortiges Speichern
        public static string SofortSpeichern => "SofortSpeichern";

        // Fenster, das Löschen bestätigen soll
        public static string LoeschenBestaetigungFenster => "LoeschenBestaetigungFenster";


        public static string AnzahlTextPuffer => "AnzahlTextPuffer";

        public static string AnzahlZW => "AnzahlZW";
        // Leerzeichen-Count
        public static string Leerzeichen => "Leerzeichen";
        // Lesezeichen-Count
        public static string Lesezeichen => "Lesezeichen";

        // UpdateArt
        public static string UpdateArt => "UpdateArt";


        public static string UpdateZahl => "UpdateZahl";

        // Standart-Schriftart
        public static string defaultSchriftart => "defaultSchriftart";


        public static string defaultSchriftgroesse => "defaultSchriftgroesse";

        public static string Mini => "Mini";

        public static string GDrive => "GDrive";

        public static string GDriveKW => "GDriveKW";


        public static string UpdateAk => "UpdateAk";
        
        public static string MakroUmbruch => "MakroUmbruch";
        public static string MakroFormular => "MakroFormular";
        public static string MakroHervorheben => "MakroHervorheben";

        /// <summary>
        /// New setting keys follow the same pattern, as another static property that returns its
        /// own name.
        /// </summary>
        public static string BetaFreischalten => "BetaFreischalten";


        #endregion
    }

}
