using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV2
{
    /// <summary>
    /// Die Macroklasse Wrong gibt alle Makrodefinitionen aus, welche weder im Textbaustein noch in der Maropdatei vorhanden sind.  
    /// </summary>
    public class WrongMacro : MacroBasic.MacroBasic
    {
        public static string Description = "Wrong";
        public override MacroTypes MacroType { get; } = MacroTypes.Wrong;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        public WrongMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
        }

        public WrongMacro(string macroText, int macroPosition, string gesamtText) : base(macroText, macroPosition, gesamtText)
        {
        }

        /// <summary>
        /// Unrecognised commands produce no text and always fail validation, so they can be
        /// flagged.
        /// </summary>
        public override string Output()
        {
            return "";
        }

        public override bool Valid()
        {
            return false;
        }
    }
}
