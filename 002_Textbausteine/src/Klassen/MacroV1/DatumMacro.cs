using System;
using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV1
{
    /// <summary>
    /// Die Macroklasse #datum# gibt das aktuelle Datum als Ausdruck wieder; ein Datumsformat kann
    /// nach dem Doppelpunkt folgen: #Datum:dd.MM.yyyy#
    /// </summary>
    public class DatumMacro : MacroBasic.MacroBasic
    {
        public static string Description = "Datum:dd.MM.yyyy";
        public override MacroTypes MacroType { get; } = MacroTypes.Datum;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        public DatumMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
        }

        /// <summary>
        /// Without a format the short date pattern "d"; otherwise everything after "Datum:".
        /// </summary>
        public override string Output()
        {
            try
            {
                var format = Parameters.Count == 1 ? "d" : MacroText.Substring(6);
                return DateTime.Now.Date.ToString(format);
            }
            catch (FormatException)
            {
                return MacroText;
            }
        }

        public override bool Valid()
        {
            return MacroText.Length == MacroType.ToString().Length || Parameters.Count >= 2;
        }
    }
}
