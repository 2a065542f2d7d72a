/*
 * A macro that has no parameters and is valid only when its text contains no colon; its output is
 * an empty string in every case.
 */
using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV2
{
    public class InsertBausteinTitleMacro : MacroBasic.MacroBasic
    {
        public static string Description = "InsertBausteinTitle";
        public override MacroTypes MacroType { get; } = MacroTypes.InsertBaustein;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        private string InitString;

        public InsertBausteinTitleMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {

        }

        public override string Output()
        {
            var teile = MacroText.Split(':');
            if (teile.Length == 1)
            {
                return "";
            }
            else
            {
                return "";
            }
        }

        public override bool Valid()
        {
           // A name followed by any colon-separated part splits into two or more pieces and is
           // rejected.
           return MacroText.Split(':').Length == 1;

        }
    }
}
