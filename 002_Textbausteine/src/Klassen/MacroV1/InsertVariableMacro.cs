using System.Collections.Generic;
using System.Linq;
using Textbausteine.Klassen.MacroBasic;


namespace Textbausteine.Klassen.MacroV1
{
    public class InsertVariableMacro : MacroBasic.MacroBasic
    {
        public static string Description = "InsertVariable:$Varname";

        private string output;

        /// <summary>
        /// This type reports InsertBaustein, not InsertVariable, although it reads a variable
        /// value.
        /// </summary>
        public override MacroTypes MacroType { get; } = MacroTypes.InsertBaustein;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        public InsertVariableMacro(string macroText, int macroPosition) : base(macroText, macroPosition) {}

        public override void ProcessVariables(List<ResultVariables> lVariables)
        {
            if (Parameters.Count == 2)
            {
                // Only a parameter count of exactly two is read; any other count leaves output
                // null, so Output yields an empty string. Of two variables that share the name
                // the first is taken.
                output = lVariables.FirstOrDefault(c => c.VariableName == Parameters[1])?.Result;
            }
        }

        public override string Output()
        {
            return output ?? string.Empty;
        }

        public override bool Valid()
        {
            return Parameters.Count == 2;
        }
    }
}
