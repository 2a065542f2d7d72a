using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV2
{
    /// <summary>
    /// Die Macroklasse #back# gibt einen erzwungenen Backspace als Ausdruck wieder. 
    /// </summary>
    public class BackMacro : MacroBasic.MacroBasic
    {
        public static string Description = "back";
        public override MacroTypes MacroType { get; } = MacroTypes.Back;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        public BackMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
        }

        public BackMacro(string macroText, int macroPosition, string gesamtText) : base(macroText, macroPosition, gesamtText)
        {
        }

        /// <summary>
        /// gibt einen Backspace zurück.
        /// </summary>
        /// <returns></returns>
        public override string Output()
        {
            // Emits a backspace character; its effect is up to whatever consumes the output.
            return "\b";
        }

        /// <summary>
        /// Test auf den richtigen Kommandoaufruf
        /// </summary>
        /// <returns></returns>
        public override bool Valid()
        {
            // Valid only for the bare command, whose text is as long as the type name.
            return MacroText.Length == MacroType.ToString().Length;
        }
    }
} 
