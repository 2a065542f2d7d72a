using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV2
{
    /// <summary>
    /// Die Macroklasse #tab# gibt einen Tabulator-Zeichen als 
    /// Ausdruck wieder.
    /// </summary>
    public class TabMacro : MacroBasic.MacroBasic
    {
        public static string Description = "tab";
        public override MacroTypes MacroType { get; } = MacroTypes.Tab;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        public TabMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
            
        }

        public TabMacro(string macroText, int macroPosition, string gesamtText) : base(macroText, macroPosition, gesamtText)
        {
        }

        /// <summary>
        /// gibt ein Tabulatorzeichen zurück
        /// </summary>
        /// <returns></returns>
        public override string Output()
        {
            return "\t";
        }

        /// <summary>
        /// Test auf den richtigen Kommandoaufruf
        /// </summary>
        /// <returns></returns>
        public override bool Valid()
        {
            // Valid only for the bare command, whose text is as long as "Tab".
            return MacroText.Length == MacroType.ToString().Length;
        }

    }
}
