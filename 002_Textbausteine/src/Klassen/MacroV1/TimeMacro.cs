using System;
using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV1
{
    /// <summary>
    /// Die Macroklasse #zeit# gibt die aktuelle Zeit als 
    /// Ausdruck wieder. Angegebene Zeitformatierungen werden auch berücksichtigt
    /// </summary>
    public class TimeMacro : MacroBasic.MacroBasic
    {
        public static string Description = "Zeit:HH:mm:ss";
        public override MacroTypes MacroType { get; } = MacroTypes.Zeit;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        public TimeMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
        }
        /// <summary>
        /// Die aktuelle Zeit als Ausdruck mit Formatierung er MacroText.Substring(5).
        /// </summary>
        /// <returns></returns>
        public override string Output()
        {
            try
            {
                // With no parameter the short time pattern "t" is used. Otherwise everything after
                // the first five characters is the format, with braces trimmed. Example:
                // "Zeit:HH:mm" gives "HH:mm".
                var format = Parameters.Count == 1 ? "t" : MacroText.Substring(5).Trim('{', '}');
                return DateTime.Now.ToString(format);
            }
            catch (FormatException)
            {
              // An invalid format returns the raw macro text, so the error stays visible in the
              // letter.
              return MacroText;
            }
        }

        /// <summary> 
        /// Test auf die richtige Kommandosyntax 
        /// </summary>
        /// <returns></returns>
        public override bool Valid()
        {
            // Either the bare command or at least one parameter; colons inside the format produce
            // extra parameters, hence >= 2.
            return MacroText.Length == MacroType.ToString().Length || Parameters.Count >= 2;
        }
    }
}
