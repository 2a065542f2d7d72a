using System;
using System.Linq;
using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV2
{
    /// <summary>
    /// Die Macroklasse #zeit# gibt die aktuelle Zeit als 
    /// Ausdruck wieder. Angegebene Zeitformatierungen werden auch berücksichtigt
    /// </summary>
    public class TimeMacro : MacroBasic.MacroBasic
    {
        public static string Description = "Zeit -Format HH:mm:ss";
        public override MacroTypes MacroType { get; } = MacroTypes.Zeit;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        public TimeMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
            HasEditorForm = true;
        }
        public TimeMacro(string macroText, int macroPosition, string gesamtText)
            : base(macroText, macroPosition, gesamtText)
        {
            HasEditorForm = true;
        }

        /// <summary>
        /// Die aktuelle Zeit als Ausdruck mit Formatierung aus dem Argument Format.
        /// </summary>
        /// <returns></returns>
        public override string Output()
        {
            try
            {
                // Defaults to the short time pattern "t". A duplicated Format argument makes
                // SingleOrDefault throw.
                var format = Arguments.SingleOrDefault(c => c.Name == "Format")?.Value ?? "t";
                return DateTime.Now.ToString(format);
            }
            catch (FormatException)
            {
                // An invalid format returns the raw macro text so the problem shows in the output.
                return MacroText;
            }
        }

        /// <summary> 
        /// Test auf die richtige Kommandosyntax 
        /// </summary>
        /// <returns></returns>
        public override bool Valid()
        {
            // Either the bare command or at least one argument; arguments other than Format are
            // accepted too.
            return MacroText.Length == MacroType.ToString().Length || Arguments.Count >= 1;
        }
    }
}
