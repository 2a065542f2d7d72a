using System.Collections.Generic;
using System.Linq;
using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV2
{
    /// <summary>
    /// Die Macroklasse #InsertVariable# fügt den Wert einer Variablen in den Textbaustein ein
    /// </summary>
    public class InsertVariableMacro : MacroBasic.MacroBasic
    {
        public static string Description = "InsertVariable:$Varname";

        private string output;

        public override MacroTypes MacroType { get; } = MacroTypes.InsertVariable;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        public InsertVariableMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
            HasEditorForm = true;
        }

        public InsertVariableMacro(string macroText, int macroPosition, string gesamtText)
            : base(macroText, macroPosition, gesamtText)
        {
            HasEditorForm = true;
        }

        public override void ProcessVariables(List<ResultVariables> lVariables)
        {
            if (Parameters.Count == 2)
            {
                // Outputs nothing unless there are exactly two parameters. Of duplicate variable
                // names the first is taken.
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
