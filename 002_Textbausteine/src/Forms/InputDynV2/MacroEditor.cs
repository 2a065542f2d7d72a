/*
 * Edits the settings of a single macro in a dialog. InitEditor stores the macro's MacroType, keeps
 * only the tab page for that type, and fills its controls from the macro's Arguments, Parameters
 * or, for Wenn, IfArguments. On OK, btnResult_Click reads the same controls into an EditorResult
 * subtype picked by the stored MacroType, then closes the form. InitEditor must run before the
 * form is used, because MacroType decides both the page shown and the result built. Picking an
 * InputForm type reveals the matching extra controls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Textbausteine.Klassen.MacroBasic;
using Textbausteine.Klassen.MacroV2;

namespace Textbausteine.Forms.InputDynV2
{
    public partial class MacroEditor : Form
    {
        public MacroEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null on a fresh editor. Only btnResult_Click assigns it, so it stays null after Abbruch
        /// or for a MacroType that has no case there.
        /// </summary>
        public EditorResult EditorResult { get; set; }
        public MacroTypes MacroType { get; set; }

        public void InitEditor(MacroBasic macro)
        {
            this.MacroType = macro.MacroType;
            // Removes every designer page so that only the one added below shows. The page objects
            // stay alive as fields, which lets the matching case add its page back.
            tabControlEditor.TabPages.Clear();
            switch (MacroType)
            {
                case MacroTypes.Datum:
                    tabControlEditor.TabPages.Add(tPDatum);
                    // SingleOrDefault throws if the macro has two arguments named Format. A
                    // missing one gives null through ?., and the combo box then shows empty text.
                    cbDatumFormat.Text = macro.Arguments.SingleOrDefault(c=>c.Name == "Format")?.Value;
                    break;
                case MacroTypes.Zeit:
                    tabControlEditor.TabPages.Add(tPZeit);
                    cbZeitFormat.Text = macro.Arguments.SingleOrDefault(c => c.Name == "Format")?.Value;
                    break;
                case MacroTypes.InsertVariable:
                    tabControlEditor.TabPages.Add(tPInsertVariable);
                    // Only the second parameter is edited. With a Parameters count of 0 or 1 the
                    // box is set to "" instead of indexing out of range.
                    txtVariblenName.Text = macro.Parameters.Count > 1 ? macro.Parameters[1] : "";
                    break;
                case MacroTypes.InsertBaustein:
                    tabControlEditor.TabPages.Add(tPInsertBaustein);
                    txtBaustein.Text = macro.Parameters.Count > 1 ? macro.Parameters[1] : "";
                    break;
                case MacroTypes.Knoten:
                    tabControlEditor.TabPages.Add(tpInsertKnoten);
                    txtKnoten.Text = macro.Parameters.Count > 1 ? macro.Parameters[1] : "";
                    break;
                case MacroTypes.InputBox:
                    tabControlEditor.TabPages.Add(tPInputBox);
                    txtInputbox.Text = macro.Parameters.Count>1 ? macro.Parameters[1] : "";
                    break;
                case MacroTypes.Wenn:
                    tabControlEditor.TabPages.Add(tPWenn);
                    // The macro must really be a WennMacro. Otherwise the cast yields null and the
                    // next line throws a NullReferenceException.
                    var wennmacro = macro as WennMacro;
                    // Argument names are matched against the WennOptions member names through
                    // ToString, so renaming an enum member changes which argument is found.
                    txtWennVariable.Text=wennmacro.IfArguments.SingleOrDefault(c => c.Name == WennMacro.WennOptions.WennFirst.ToString())?.Value;
                    txtWennVergleichWert.Text= wennmacro.IfArguments.SingleOrDefault(c => c.Name == WennMacro.WennOptions.WennSecond.ToString())?.Value;
                    txtWennDann.Text = wennmacro.IfArguments.SingleOrDefault(c => c.Name == WennMacro.WennOptions.Dann.ToString())?.Value;
                    txtWennSonst.Text = wennmacro.IfArguments.SingleOrDefault(c => c.Name == WennMacro.WennOptions.Sonst.ToString())?.Value;
                    break;
                case MacroTypes.InputForm:
                    tabControlEditor.TabPages.Add(tPInputForm);
                    cbInputFormFormat.Text=macro.Arguments.SingleOrDefault(c => c.Name == "Format")?.Value;
                    // The type combo is a DropDownList, so a Typ equal to one of its items selects
                    // it. That can fire cbInputFormType_SelectedIndexChanged and reveal the format
                    // or option controls for a stored Datepicker or Radio macro.
                    cbInputFormType.Text=macro.Arguments.SingleOrDefault(c => c.Name == "Typ")?.Value;
                    tbInputFormBeschreibung.Text=macro.Arguments.SingleOrDefault(c => c.Name == "Beschreibung")?.Value;
                    tbInputFormErstbelegung.Text=macro.Arguments.SingleOrDefault(c => c.Name == "Erstbelegung")?.Value;
                    tbInputFormVariable.Text=macro.Arguments.SingleOrDefault(c => c.Name == "Variable")?.Value;

                    // The option boxes are filled for every InputForm macro, even while their
                    // panel is still hidden.
                    tbInputFormOption1.Text = macro.Arguments.SingleOrDefault(c => c.Name == "Option1")?.Value;
                    tbInputFormOption1Text.Text = macro.Arguments.SingleOrDefault(c => c.Name == "Option1Text")?.Value;

                    tbInputFormOption2.Text = macro.Arguments.SingleOrDefault(c => c.Name == "Option2")?.Value;
                    tbInputFormOption2Text.Text = macro.Arguments.SingleOrDefault(c => c.Name == "Option2Text")?.Value;
                    
                    tbInputFormOption3.Text = macro.Arguments.SingleOrDefault(c => c.Name == "Option3")?.Value;
                    tbInputFormOption3Text.Text = macro.Arguments.SingleOrDefault(c => c.Name == "Option3Text")?.Value;
                    
                    tbInputFormOption4.Text = macro.Arguments.SingleOrDefault(c => c.Name == "Option4")?.Value;
                    tbInputFormOption4Text.Text = macro.Arguments.SingleOrDefault(c => c.Name == "Option4Text")?.Value;
                    break;
            }
        }
        /// <summary>
        /// Builds one result object per MacroType from the page InitEditor showed. Each Format,
        /// Simple or Wenn result carries the raw control text.
        /// </summary>
        private void btnResult_Click(object sender, EventArgs e)
        {
            switch (MacroType)
            {
                case MacroTypes.Datum:
                    EditorResult = new EditorResultFormat()
                    {
                        Format = cbDatumFormat.Text
                    };
                    break;
                case MacroTypes.Zeit:
                    EditorResult = new EditorResultFormat()
                    {
                        Format = cbZeitFormat.Text
                    };
                    break;
                case MacroTypes.InsertVariable:
                    EditorResult = new EditorResultSimple()
                    {
                        StringParameter = txtVariblenName.Text
                    };
                    break;
                case MacroTypes.InsertBaustein:
                    EditorResult = new EditorResultSimple()
                    {
                        StringParameter = txtBaustein.Text
                    };
                    break;
                case MacroTypes.Knoten:
                    EditorResult = new EditorResultSimple()
                    {
                        StringParameter = txtKnoten.Text
                    };
                    break;
                case MacroTypes.InputBox:
                    EditorResult = new EditorResultSimple()
                    {
                        StringParameter = txtInputbox.Text
                    };
                    break;
                case MacroTypes.Wenn:
                    EditorResult = new EditorResultWenn()
                    {
                        WennFirst = txtWennVariable.Text,
                        WennSecond = txtWennVergleichWert.Text,
                        WennDann = txtWennDann.Text,
                        WennSonst = txtWennSonst.Text
                    };
                    break;
                // Besides the quoting below, Format, Typ, Erstbelegung, Variable and the option
                // values are copied as typed, including from controls that are hidden for the
                // chosen type.
                case MacroTypes.InputForm:
                    // Beschreibung and the option texts are stripped of any surrounding
                    // single quotes and then wrapped in exactly one pair. For example, Kunde,
                    // 'Kunde' and ''Kunde'' all become 'Kunde', and an empty box becomes ''.
                    EditorResult = new EditorResultInputForm
                    {
                        Format =cbInputFormFormat.Text,
                        Typ= cbInputFormType.Text,
                        Beschreibung = $"'{tbInputFormBeschreibung.Text.Trim('\'')}'",
                        Erstbelegung= tbInputFormErstbelegung.Text,
                        Variable =tbInputFormVariable.Text,

                        Option1 =tbInputFormOption1.Text,
                        Option1Text= $"'{tbInputFormOption1Text.Text.Trim('\'')}'",
                        Option2 =tbInputFormOption2.Text,
                        Option2Text = $"'{tbInputFormOption2Text.Text.Trim('\'')}'",
                        Option3 =tbInputFormOption3.Text,
                        Option3Text = $"'{tbInputFormOption3Text.Text.Trim('\'')}'",
                        Option4 =tbInputFormOption4.Text,
                        Option4Text = $"'{tbInputFormOption4Text.Text.Trim('\'')}'"

                    };
                    break;
            }
            // The dialog closes for every MacroType, including ones with no case above, in which
            // case EditorResult keeps its earlier value.
            this.Close();
        }        
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // EditorResult is not assigned here, so it keeps its prior value, which is null for an
            // editor that never had OK clicked.
            this.Close();
        }
        /// <summary>
        /// Sets controls visible and never hides them. Datepicker shows the format combo and its
        /// label, and Radio shows the option panel and its label. After choosing Radio and then
        /// Text, the options therefore stay visible, while Text and Check change nothing.
        /// </summary>
        private void cbInputFormType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string typVon = cbInputFormType.Text;
            switch (typVon)
            {
                case "Text":
                    break;
                case "Datepicker":
                    cbInputFormFormat.Visible = labelFormat.Visible = true;
                    break;
                case "Check":
                    break;
                case "Radio":
                    panelOptionen.Visible = labelOptionen.Visible = true;
                    break;
            }
        }
    }
}
