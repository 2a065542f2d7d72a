using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV2
{
    /// <summary>
    /// Die Macroklasse #cursor# enthält keinen Ausdruck sondern ein Semaphor für die Ausgabe der Textbausteine. Bei der Einzelausgabe
    /// wird hinter dem letzten Zeichen der Cursor gesetzt. 
    /// </summary>
    public class CursorMacro : MacroBasic.MacroBasic
    {
        public static string Description = "cursor";
        public override MacroTypes MacroType { get; } = MacroTypes.Cursor;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Cursor;
        public CursorMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
        }

        public CursorMacro(string macroText, int macroPosition, string gesamtText) : base(macroText, macroPosition, gesamtText)
        {
        }

        /// <summary>
        /// Leerstring wegen Semaphor
        /// </summary>
        /// <returns></returns>
        public override string Output()
        {
            return "";
        }

        /// <summary>
        /// Test auf den richtige Kommdonaufruf.
        /// </summary>
        /// <returns></returns>
        public override bool Valid()
        {
            // Valid only without parameters: the text length must equal the length of "Cursor".
            return MacroText.Length == MacroType.ToString().Length;
        }

    }
}
