/*
 * A macro that replaces itself with the text currently on the clipboard, and is valid only with a
 * single parameter.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV2
{
    public class InsertClipboardMacro : MacroBasic.MacroBasic
    {
        public static string Description = "InsertClipboard";  //nur für Dokumentierung in Doku-Datei
        private string output;
        public override MacroTypes MacroType { get; } = MacroTypes.InsertClipboard;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        public InsertClipboardMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
        }

        public InsertClipboardMacro(string macroText, int macroPosition, string gesamtText) : base(macroText,
            macroPosition, gesamtText)
        {
        }
        /// <summary>
        /// Overridden as a no-op, so this macro skips the base handling of result variables.
        /// </summary>
        public override void ProcessVariables(List<ResultVariables> lVariables)
        {
            return;
        }
        public override string Output()
        {
            // When the clipboard holds no text, for example only an image, the macro outputs an
            // empty string.
            return System.Windows.Forms.Clipboard.ContainsText() ? Clipboard.GetText() : string.Empty;
        }

        public override bool Valid()
        {
            // Exactly one parameter is accepted, so any added argument makes the macro invalid.
            return Parameters.Count == 1;
        }

    }
}
