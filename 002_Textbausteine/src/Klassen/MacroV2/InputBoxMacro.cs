using Textbausteine.Forms;
using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV2
{
    /// <summary>
    /// Bei der Macroklasse #inputbox# wird ein Eingabedialog geöffnet. Im Textbaustein wird dem Aufruf der Eingabe zur Eingabe aufgefordert.
    ///     Der Rückgabewert wird als Ausdruck des Macroaufrufs eingefügt.
    /// </summary>
    public class InputBoxMacro : MacroBasic.MacroBasic
    {
        public static string Description = "Inputbox:Hallo";
        public override MacroTypes MacroType { get; } = MacroTypes.InputBox;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        public InputBoxMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
            HasEditorForm = true;
        }

        public InputBoxMacro(string macroText, int macroPosition, string gesamtText)
            : base(macroText, macroPosition, gesamtText)
        {
            HasEditorForm = true;
        }

        public override string Output()
        {
            // Assumes a nine-character prefix such as "Inputbox:" and takes the rest as the
            // prompt. Shorter text throws.
            var prompt = MacroText.Substring(9, MacroText.Length - 9);

            var dlg = new InputBoxDialog
            {
                FormPrompt = prompt,
                FormCaption = @"Eingabe",
                DefaultValue = ""
            };
            dlg.ShowDialog();
            // Read before Dispose, because afterwards the dialog is no longer usable.
            var response = dlg.InputResponse;
            dlg.Close();
            dlg.Dispose();
            return response;
        }

        /// <summary>
        /// Parameteranzahl testen
        /// </summary>
        /// <returns></returns>
        public override bool Valid()
        {
            // A colon inside the prompt makes the count exceed two and the macro invalid.
            return Parameters.Count == 2;
        }

    }
}
