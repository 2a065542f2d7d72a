/*
 * A small modal prompt that asks for one line of text. FormPrompt, FormCaption and DefaultValue
 * are set before showing; OnLoad copies DefaultValue into the box, so setting it later has no
 * effect. The OK and Cancel buttons carry a DialogResult, which closes the modal dialog and
 * decides InputResponse. OK with an empty box and Cancel both give "", so callers that need to
 * tell them apart also check the result of ShowDialog. It also serves as the IStringDialog that
 * MvModel uses.
 */
using System.Windows.Forms;
using Textbausteine.Model.Services;

namespace Textbausteine.Forms
{
    /// <summary>
    /// Asks for one text: FormPrompt above the box, FormCaption as title, DefaultValue in the box.
    /// InputResponse is the text after OK and empty after Cancel.
    /// </summary>
    public class InputBoxDialog : Form, IStringDialog
    {
        private readonly Label _prompt = new Label { AutoSize = true, Left = 10, Top = 10 };
        private readonly TextBox _eingabe = new TextBox { Left = 10, Top = 35, Width = 300 };

        public InputBoxDialog()
        {
            var ok = new Button { Text = "OK", Left = 154, Top = 65, DialogResult = DialogResult.OK };
            var abbrechen = new Button { Text = "Abbrechen", Left = 235, Top = 65, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { _prompt, _eingabe, ok, abbrechen });
            // Enter and Escape act as OK and Cancel.
            AcceptButton = ok;
            CancelButton = abbrechen;
            ClientSize = new System.Drawing.Size(320, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
        }

        public string FormPrompt { get => _prompt.Text; set => _prompt.Text = value; }
        public string FormCaption { get => Text; set => Text = value; }
        public string DefaultValue { get; set; }
        /// <summary>
        /// Read after the dialog has closed: the typed text after OK, an empty string in all other
        /// cases.
        /// </summary>
        public string InputResponse => DialogResult == DialogResult.OK ? _eingabe.Text : "";

        protected override void OnLoad(System.EventArgs e)
        {
            _eingabe.Text = DefaultValue;
            base.OnLoad(e);
        }

        /// <summary>
        /// Modal without an owner window, so the dialog does not belong to any form.
        /// </summary>
        public void ShowServieDialog()
        {
            ShowDialog();
        }

        public void CloseServieDialog()
        {
            Close();
        }
    }
}
