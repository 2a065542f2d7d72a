using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV2
{
    /// <summary>
    /// Die Macroklasse #enter# gibt einen erzwungenen Zeilenumbruch 
    /// als Ausdruck wieder. 
    /// </summary>
    public class EnterMacro : MacroBasic.MacroBasic
    {
        public static string Description = "enter";
        public override MacroTypes MacroType { get; } = MacroTypes.Enter;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        public EnterMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
        }

        public EnterMacro(string macroText, int macroPosition, string gesamtText)
            : base(macroText, macroPosition, gesamtText)
        {
        }

        /// <summary>
        /// gibt einen Zeilenumbruch zurück.
        /// </summary>
        /// <returns></returns>
        public override string Output()
        {
            // Returns CR followed by LF, the Windows line break.
            return "\r\n";
        }

        /// <summary>
        /// Test auf den richtigen Kommdandoaufruf
        /// </summary>
        /// <returns></returns>
        public override bool Valid()
        {
            // Valid only for the bare command, whose text is as long as the type name.
            return MacroText.Length == MacroType.ToString().Length;
        }
    }
}
