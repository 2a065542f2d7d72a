/*
 * A dialog that asks for all InputForm variables of a snippet at once. InitForm adds a label and a
 * control for each variable, and for each one a reader delegate to _leser, in the same order as
 * the list. OK calls UebernehmeWerte, which pairs reader i with variable i. So InitForm is called
 * once, before ShowDialog, and the list is not changed while the dialog is open. The results are
 * strings: the formatted date, "wahr" or "falsch", the value of the chosen option, or the typed
 * text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Textbausteine.Klassen;
using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Forms.InputDynV2
{
    /// <summary>
    /// Asks for all InputForm variables of a snippet in one dialog: a text box, date picker, check
    /// box or option group per variable, labelled with its Beschreibung and preset with its
    /// Erstbelegung. OK writes each variable's Result.
    /// </summary>
    public class InputboxDyn : Form
    {
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel
            { FlowDirection = FlowDirection.TopDown, WrapContents = false, Dock = DockStyle.Fill, Padding = new Padding(10) };
        /// <summary>
        /// One function per variable, in list order, that reads its control's current value as a
        /// string.
        /// </summary>
        private readonly List<Func<string>> _leser = new List<Func<string>>();
        private List<ResultVariables> _variablen = new List<ResultVariables>();

        public InputboxDyn()
        {
            Text = "Eingabe";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            Controls.Add(_panel);
        }

        /// <summary>
        /// "OK" after OK, empty otherwise.
        /// </summary>
        public string InputResponse { get; private set; } = "";

        public void InitForm(List<ResultVariables> variablen)
        {
            _variablen = variablen;
            foreach (var variable in variablen)
            {
                // A variable without arguments gets an empty list, so its label and preset are
                // empty; the checks below treat an empty string as a missing key.
                var args = variable.Arguments ?? new List<Argument>();
                var erst = args.GetValueFromKey("Erstbelegung");
                _panel.Controls.Add(new Label { Text = args.GetValueFromKey("Beschreibung"), AutoSize = true });
                switch (variable.GuidType)
                {
                    case GuidTypes.Datepicker:
                        var format = args.GetValueFromKey("Format");
                        // An empty Format falls back to "d". The same CustomFormat formats the
                        // result, so the date comes back as it was shown.
                        var picker = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = format == "" ? "d" : format, Width = 250 };
                        // A preset that cannot be read as a date leaves the picker's default
                        // value.
                        if (DateTime.TryParse(erst, out var datum)) picker.Value = datum;
                        _panel.Controls.Add(picker);
                        _leser.Add(() => picker.Value.ToString(picker.CustomFormat));
                        break;
                    case GuidTypes.Check:
                        // The check box shows the variable name. Its state comes from
                        // IsValueFromKeyTrue on Erstbelegung, and it returns "wahr" or "falsch".
                        var check = new CheckBox { Text = variable.VariableName, Checked = args.IsValueFromKeyTrue("Erstbelegung"), AutoSize = true };
                        _panel.Controls.Add(check);
                        _leser.Add(() => check.Checked ? "wahr" : "falsch");
                        break;
                    case GuidTypes.Radio:
                        var gruppe = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true };
                        for (var i = 1; i <= 4; i++)
                        {
                            var option = args.GetValueFromKey("Option" + i);
                            // Options without a value are skipped, so up to four buttons are made.
                            // For example, Option1 "a" without text and Option2 "b" with text
                            // "Bee" and Erstbelegung "b" give the buttons "a" and "Bee", with the
                            // second one checked.
                            if (option == "") continue;
                            var text = args.GetValueFromKey("Option" + i + "Text");
                            gruppe.Controls.Add(new RadioButton { Text = text == "" ? option : text, Tag = option, Checked = option == erst, AutoSize = true });
                        }
                        _panel.Controls.Add(gruppe);
                        // Returns the Tag, that is the option value and not its shown text; with
                        // no button checked, it returns an empty string.
                        _leser.Add(() => gruppe.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked)?.Tag as string ?? "");
                        break;
                    default:
                        var box = new TextBox { Text = erst, Width = 250 };
                        _panel.Controls.Add(box);
                        _leser.Add(() => box.Text);
                        break;
                }
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            // The values are taken in the click, before the button's DialogResult closes the
            // dialog.
            ok.Click += (s, e) => UebernehmeWerte();
            _panel.Controls.Add(ok);
            AcceptButton = ok;
            // Sizes the window to the panel's preferred size plus a margin, so all the controls
            // fit.
            ClientSize = _panel.GetPreferredSize(Size.Empty) + new Size(10, 20);
        }

        /// <summary>
        /// Writes what was entered into each variable's Result.
        /// </summary>
        public void UebernehmeWerte()
        {
            // Index i only matches because InitForm added exactly one reader per variable, in list
            // order.
            for (var i = 0; i < _variablen.Count; i++) _variablen[i].Result = _leser[i]();
            InputResponse = "OK";
        }
    }
}
