/*
 * Evaluates a conditional macro by comparing the variable named in the second parameter with the
 * third, then outputting the fourth or fifth parameter. The constructor first rejoins insert-macro
 * parameters. ProcessVariables computes result, and Output only returns it, so Output yields an
 * empty string until ProcessVariables has run.
 */
using System.Collections.Generic;
using System.Linq;
using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV1
{
    public class WennMacro : MacroBasic.MacroBasic
    {
        public static string Description = "Wenn:$Varname:Wertx:Wertx wurde gewählt!:Wertx wurde nicht gewählt";
        public static string DescriptionNew = "If $Varname==Wertx #Then='Wertx wurde gewählt!' #Else='Wertx wurde nicht gewählt'";
        public static string DescriptionWelralor = "If $Varname=Wertx #Then #Insert='Wertx wurde gewählt!' #Else #Insert='Wertx wurde nicht gewählt'";

        private string result = string.Empty;

        public override MacroTypes MacroType { get; } = MacroTypes.Wenn;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;

        public WennMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
            // Rejoins a pair such as "%InsertBaustein" and "Kopf%" into "%InsertBaustein:Kopf%",
            // leaving an empty slot behind.
            for (var i = 1; i < Parameters.Count; i++)
            {
                if (Parameters[i - 1].StartsWith("%" + MacroTypes.InsertBaustein) && Parameters[i].EndsWith("%"))
                {
				    //verhindert das teile am ":" unnötigerweise getrennt werden wenn im inserBaustein ein ":" vorkommt
                    Parameters[i - 1] = Parameters[i-1] + ":" + Parameters[i];
                    Parameters[i] = "";
                }
            }
            // Drops the emptied slots, along with any parameter that was empty from the start, so
            // Valid counts the merged list.
            Parameters.RemoveAll(c => c == "");
        }

        public override string Output()
        {
            return result;
        }

        public override bool Valid()
        {
            var valid = Parameters.Count == 4 || Parameters.Count == 5;
                valid |= Parameters.Count == 6;

            return valid;
        }

        public override void ProcessVariables(List<ResultVariables> lVariables)
        {
            // Needs at least four parameters, as Valid checks; with fewer, these index reads throw
            // ArgumentOutOfRangeException.
            var variableName = Parameters[1];
            var variableCompareValue = Parameters[2];
            var replaceValueTrue = Parameters[3];
            // With only four parameters the false branch yields an empty string.
            var replaceValueFalse = Parameters.Count >= 5 ? Parameters[4] : "";

            var variable = lVariables.FirstOrDefault(c => c.VariableName == variableName);

            // A missing variable gives null here, which matches only a null compare value. A
            // replacement text is used literally unless a variable carries that name; in that case
            // its Result is inserted.
            if (variable?.Result == variableCompareValue)
            {
                if (lVariables.All(c => c.VariableName != replaceValueTrue))
                    result = replaceValueTrue;
                else if (variable?.Result == variableCompareValue && lVariables.Any(c => c.VariableName == replaceValueTrue))
                    result = lVariables.FirstOrDefault(c => c.VariableName == replaceValueTrue)?.Result;
            }

            if (variable?.Result != variableCompareValue)
            {

                if (lVariables.All(c => c.VariableName != replaceValueFalse))
                    result = replaceValueFalse;
                else if (lVariables.Any(c => c.VariableName == replaceValueFalse))
                    result = lVariables.FirstOrDefault(c => c.VariableName == replaceValueFalse)?.Result;
            }
            // A matching variable with a null Result leaves result null, which would break the
            // StartsWith call below.
            result = result ?? "";
            // verschachteltes Macro mit Einsetzen eines Textbausteins
            if (result.StartsWith("%" + MacroTypes.InsertBaustein) && result.EndsWith("%"))
            {
                var macroTeile = result.Split(':');
                // Only one colon is rewritten: "%InsertBaustein:Kopf%" becomes
                // "{#InsertBaustein:Kopf}" and HasMacro is set. A name with more colons stays
                // unchanged.
                if (macroTeile.Length == 2)
                {
                    result = "{#" + result.Trim('%') + "}";
                    HasMacro = true;
                }
            }

        }
    }
}
