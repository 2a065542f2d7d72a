using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV1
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
            // This assigns the shared static field, so after the first instance every reader of
            // TabMacro.Description sees "#tab#".
            Description = "#tab#";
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
            // Valid only when the text has exactly the length of the type name, i.e. no
            // parameters. Example: "tab" is 3 characters, the same as Tab.
            return MacroText.Length == MacroType.ToString().Length;
        }

    }
}
