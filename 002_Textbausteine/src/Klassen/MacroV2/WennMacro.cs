/*
 * Parses a conditional macro of the form "Wenn X==Y #Dann A #Sonst B" into four named arguments,
 * then picks A or B by comparing variable X's result with Y. Both constructors split the macro
 * text at whitespace followed by '#' and take the segments that begin with "Wenn ", "Dann " and
 * "Sonst " to fill IfArguments. Valid checks that the arguments are complete. ProcessVariables
 * stores the chosen text in a private field, and Output returns that field, so Output is empty
 * until ProcessVariables has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV2
{
    public class WennMacro : MacroBasic.MacroBasic
    {
        /// <summary>
        /// These names are the Argument Name keys in IfArguments, and every lookup compares against
        /// their ToString().
        /// </summary>
        public enum WennOptions
        {
            WennFirst,
            WennSecond,
            Dann,
            Sonst
        }
        public override MacroTypes MacroType { get; } = MacroTypes.Wenn;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        public static string Description = "Wenn $Varname==Wertx #Dann 'Wertx wurde gewählt!' #Sonst 'Wertx wurde nicht gewählt'";
        public static string DescriptionOlli = "If $Varname=Wertx #Then #Insert='Wertx wurde gewählt!' #Else #Insert='Wertx wurde nicht gewählt'";
        /// <summary>
        /// Filled in the order WennFirst, WennSecond, Dann, Sonst. It stays empty when there is no
        /// "Wenn " segment or no '=' in it.
        /// </summary>
        public List<Argument> IfArguments = new List<Argument>();
        /// <summary>
        /// Only ProcessVariables assigns this field.
        /// </summary>
        private string result = string.Empty;

        public WennMacro(string macroText, int macroPosition, string gesamtText) : base(macroText, macroPosition, gesamtText)
        {
            HasEditorForm = true;
            // The captured group keeps the separators in the Split output, which is why " #"
            // entries are removed next. For example, "Wenn a==b #Dann 'x' #Sonst 'y'" becomes
            // "Wenn a==b", "Dann 'x'" and "Sonst 'y'".
            string sPattern = @"(\s#)";

            List<string> lArgs = Regex.Split(macroText, sPattern).ToList();
            lArgs.RemoveAll(x => x == " #");
            string suchExpr = "Wenn ";
            // SingleOrDefault throws InvalidOperationException if more than one segment starts
            // with "Wenn ".
            string wennArgument = lArgs.SingleOrDefault(r => r.StartsWith(suchExpr))?.Remove(0, suchExpr.Length);

            if (wennArgument == null) return;

            // "==" is tried before "=", so a double equals sign splits once: "a==b" gives "a",
            // "==", "b".
            sPattern = @"(==|=)";

            List<string> wenn = Regex.Split(wennArgument, sPattern).ToList();
            wenn.RemoveAll(x => x == "==" || x == "=");

            if (wenn.Count < 2) return;
            // Only quotes are trimmed, not spaces, so "a == b" yields "a " and " b".
            IfArguments.Add(new Argument { Name = WennOptions.WennFirst.ToString(), Value = wenn[0] });
            IfArguments.Add(new Argument { Name = WennOptions.WennSecond.ToString(), Value = wenn[1].Trim('"', '\'') });

            suchExpr = "Dann ";
            string valueArgument = lArgs.SingleOrDefault(r => r.StartsWith(suchExpr))?.Remove(0, suchExpr.Length).Trim('"', '\'');
            // The value is null when there is no "Dann " segment, but the argument is still added.
            IfArguments.Add(new Argument { Name = WennOptions.Dann.ToString(), Value = valueArgument });

            suchExpr = "Sonst ";
            string valueArgument2 = lArgs.SingleOrDefault(r => r.StartsWith(suchExpr))?.Remove(0, suchExpr.Length).Trim('"', '\'');
            IfArguments.Add(new Argument { Name = WennOptions.Sonst.ToString(), Value = valueArgument2 });
        }
        /// <summary>
        /// Parses the same way as the other constructor, but leaves HasEditorForm unset.
        /// </summary>
        public WennMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
            string sPattern = @"(\s#)";

            List<string> lArgs = Regex.Split(macroText, sPattern).ToList();
            lArgs.RemoveAll(x => x == " #");
            string suchExpr = "Wenn ";
            string wennArgument = lArgs.SingleOrDefault(r => r.StartsWith(suchExpr))?.Remove(0, suchExpr.Length);

            if (wennArgument == null) return;

            sPattern = @"(==|=)";

            List<string> wenn = Regex.Split(wennArgument, sPattern).ToList();
            wenn.RemoveAll(x => x == "==" || x == "=");

            if (wenn.Count < 2) return;
            IfArguments.Add(new Argument { Name = WennOptions.WennFirst.ToString(), Value = wenn[0] });
            IfArguments.Add(new Argument { Name = WennOptions.WennSecond.ToString(), Value = wenn[1].Trim('"', '\'') });

            suchExpr = "Dann ";
            string valueArgument = lArgs.SingleOrDefault(r => r.StartsWith(suchExpr))?.Remove(0, suchExpr.Length).Trim('"', '\'');
            IfArguments.Add(new Argument { Name = WennOptions.Dann.ToString(), Value = valueArgument });

            suchExpr = "Sonst ";
            string valueArgument2 = lArgs.SingleOrDefault(r => r.StartsWith(suchExpr))?.Remove(0, suchExpr.Length).Trim('"', '\'');
            IfArguments.Add(new Argument { Name = WennOptions.Sonst.ToString(), Value = valueArgument2 });
        }
        public override string Output()
        {
            return result;
        }

        public override bool Valid()
        {
            // This local shadows the field of the same name, so Valid never changes Output.
            bool result = true;
            string wenn1 = IfArguments.SingleOrDefault(c => c.Name == WennOptions.WennFirst.ToString())?.Value ?? "";
            string wenn2 = IfArguments.SingleOrDefault(c => c.Name == WennOptions.WennSecond.ToString())?.Value ?? "";
            string wennDann = IfArguments.SingleOrDefault(c => c.Name == WennOptions.Dann.ToString())?.Value ?? "";
            string wennSonst = IfArguments.SingleOrDefault(c => c.Name == WennOptions.Sonst.ToString())?.Value ?? "";
            // Both sides of the condition must be non-empty, and at least one branch must be
            // present. For example, "Wenn a=b #Dann x" passes even without Sonst.
            result &= wenn1 != "" && wenn2 != "";
            result &= wennDann != "" || wennSonst != "";
            return result;
        }
        public override void ProcessVariables(List<ResultVariables> lVariables)
        {
            string variableName = IfArguments.SingleOrDefault(c => c.Name == WennOptions.WennFirst.ToString())?.Value ?? "";
            string wenn2 = IfArguments.SingleOrDefault(c => c.Name == WennOptions.WennSecond.ToString())?.Value ?? "";
            string replaceValueTrue = IfArguments.SingleOrDefault(c => c.Name == WennOptions.Dann.ToString())?.Value ?? "";
            string replaceValueFalse = IfArguments.SingleOrDefault(c => c.Name == WennOptions.Sonst.ToString())?.Value ?? "";
            // The name must match exactly, including any '$' or trailing spaces kept in WennFirst.
            ResultVariables selectedVariable = lVariables.FirstOrDefault(c => c.VariableName == variableName);
            // If no variable matches, null differs from wenn2, which is never null because of the
            // ?? "", so the Sonst branch runs.
            if (selectedVariable?.Result == wenn2)
            {
                // Dann text that is not a variable name is output literally. Otherwise the result
                // of that variable is output. For example, Dann 'Ja' with no variable named "Ja"
                // gives "Ja".
                if (lVariables.All(c => c.VariableName != replaceValueTrue)) result = replaceValueTrue;
                else
                {
                    if (selectedVariable?.Result == wenn2
                        && lVariables.Any(c => c.VariableName == replaceValueTrue))
                        result = lVariables.FirstOrDefault(c => c.VariableName == replaceValueTrue)?.Result;
                }

            }
            // This test is the negation of the one above, so exactly one branch assigns result on
            // each call.
            if (selectedVariable?.Result != wenn2)
            {
                // Same lookup for Sonst. A missing Sonst is stored as "", so the output is "" when
                // the condition fails.
                if (lVariables.All(c => c.VariableName != replaceValueFalse)) result = replaceValueFalse;
                else if (lVariables.Any(c => c.VariableName == replaceValueFalse)) result = lVariables.FirstOrDefault(c => c.VariableName == replaceValueFalse)?.Result;
            }
        }
    }
}
