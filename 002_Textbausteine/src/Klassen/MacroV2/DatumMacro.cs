using System;
using System.Linq;
using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV2
{
    /// <summary>
    /// Die Macroklasse #datum# gibt das aktuelle Datum als Ausdruck wieder. Optional kann auch ein Datumsformat angegeben werden 
    /// in welcher Form das Datum auszugeben ist. 
    /// </summary>
    public class DatumMacro : MacroBasic.MacroBasic
    {
        public static string Description = "Datum -Format=MMMM dd, yyyy";
        public override MacroTypes MacroType { get; } = MacroTypes.Datum;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        public DatumMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
            HasEditorForm = true;
        }

        public DatumMacro(string macroText, int macroPosition, string gesamtText)
            : base(macroText, macroPosition, gesamtText)
        {
            HasEditorForm = true;
        }

        /// <summary>
        /// Das aktuelle Datum. Formatierung wird entsprechend des Arguments Format vorgenommen.
        /// </summary>
        /// <returns></returns>
        public override string Output()
        {
            try
            {
                // Defaults to the short date pattern "d". SingleOrDefault throws if Format is
                // given twice.
                var format = Arguments.SingleOrDefault(c => c.Name == "Format")?.Value ?? "d";
                // Truncates to midnight, so time specifiers in the format print 00:00.
                return DateTime.Now.Date.ToString(format);
            }
            catch (FormatException)
            {
                // An invalid format returns the raw macro text instead of a date.
                return MacroText;
            }
        }

        /// <summary>
        /// Test auf die richtige Kommandoanzahl
        /// </summary>
        /// <returns></returns>
        public override bool Valid()
        {
            // Either the bare command or exactly one argument.
            return MacroText.Length == MacroType.ToString().Length || Arguments.Count == 1;
        }

    }
}
