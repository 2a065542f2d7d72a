/*
 * Exercises the main window's placeholder editor on the Name snippet of
 * InsertSnippetTest.Platzhalter. Bearbeite writes a placeholder into the private _text box and
 * opens the editor through BearbeitePlatzhalter with the cursor inside it. It then fills the
 * editor's controls by reflection and presses a button. Finally it checks that the snippet's
 * stored description follows the text box and parses the result back with MakroManagerV2. The last
 * test runs the placeholder check report without opening the editor.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Textbausteine.Forms;
using Textbausteine.Forms.InputDynV2;
using Textbausteine.Klassen;
using Textbausteine.Klassen.MacroBasic;
using Textbausteine.Klassen.MacroV2;
using Xunit;

namespace Textbausteine.Tests
{
    public class EditorTest
    {
        readonly FrmMain _frm;
        readonly RichTextBox _text;

        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own window and file.
        /// </summary>
        public EditorTest()
        {
            _frm = TestUi.Hauptfenster(TestUi.NeueDatei(InsertSnippetTest.Platzhalter));
            _frm.Show();
            var tv = TestUi.Baum(_frm);
            tv.SelectedNode = TestUi.Knoten(tv, "Name");
            _text = Feld<RichTextBox>(_frm, "_text");
        }

        static T Feld<T>(object ziel, string name) =>
            (T)ziel.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ziel);

        /// <summary>
        /// Puts "a {#platzhalter} b" in the shown snippet, opens the editor at the placeholder,
        /// lets eingabe fill it and returns the placeholder that the text then holds, parsed.
        /// </summary>
        MacroBasic Bearbeite(string platzhalter, Action<MacroEditor> eingabe, string knopf = "btnResult")
        {
            _text.Text = "a {#" + platzhalter + "} b";
            // Index 4 lies right after "a {#", inside the placeholder the editor is to open.
            _text.SelectionStart = 4;
            TestUi.MitDialogen(_frm.BearbeitePlatzhalter, f =>
            {
                eingabe((MacroEditor)f);
                Feld<Button>(f, knopf).PerformClick();
            });
            // The tree's table maps the selected node's Tag to its extra info. Its description
            // must equal the edited text, which shows the edit reached the snippet and not just
            // the box.
            var kzi = (Model.Treeview.KnotenZusatzInfo)TestUi.Tabelle(TestUi.Baum(_frm))[TestUi.Baum(_frm).SelectedNode.Tag];
            Assert.Equal(_text.Text, kzi.Beschreibung);
            Assert.StartsWith("a {#", _text.Text);
            Assert.EndsWith("} b", _text.Text);
            // Single requires the edited text to still hold exactly one placeholder.
            return new MakroManagerV2().BuildMacrosFromText(new IncludeRequest { Text = _text.Text }).Single();
        }

        /// <summary>
        /// Throws unless exactly one argument has that name.
        /// </summary>
        static string Arg(MacroBasic m, string name) => m.Arguments.Single(a => a.Name == name).Value;

        [Fact]
        public void FormatAndSimplePagesWriteBackWhatWasEntered()
        {
            Assert.Equal("yyyy", Arg(Bearbeite("Datum -Format=dd.MM.yyyy", e =>
            {
                Assert.Equal("dd.MM.yyyy", Feld<ComboBox>(e, "cbDatumFormat").Text);
                Feld<ComboBox>(e, "cbDatumFormat").Text = "yyyy";
            }), "Format"));
            Assert.Equal("H.mm", Arg(Bearbeite("Zeit", e => Feld<ComboBox>(e, "cbZeitFormat").Text = "H.mm"), "Format"));
            // Parameters[1] holds the value after the colon in these placeholders.
            Assert.Equal("$Neu", Bearbeite("InsertVariable:$Alt", e => Feld<TextBox>(e, "txtVariblenName").Text = "$Neu").Parameters[1]);
            Assert.Equal("Name", Bearbeite("InsertBaustein:Alt", e => Feld<TextBox>(e, "txtBaustein").Text = "Name").Parameters[1]);
            Assert.Equal("Zitate", Bearbeite("Knoten:Alt", e => Feld<TextBox>(e, "txtKnoten").Text = "Zitate").Parameters[1]);
            var box = Bearbeite("InputBox:Alt", e => Feld<TextBox>(e, "txtInputbox").Text = "Wer bist du?");
            Assert.IsType<InputBoxMacro>(box);
            Assert.Equal("Wer bist du?", box.Parameters[1]);
            // Cancel must leave the text exactly as it was, not rewritten with the typed value.
            Bearbeite("Knoten:Bleibt", e => Feld<TextBox>(e, "txtKnoten").Text = "Anders", "btnCancel");
            Assert.Equal("a {#Knoten:Bleibt} b", _text.Text);
        }

        [Fact]
        public void WennPageWritesVariableValueAndBothBranches()
        {
            var wenn = (WennMacro)Bearbeite("Wenn $a==x #Dann 'ja' #Sonst 'nein'", e =>
            {
                Assert.Equal("$a", Feld<TextBox>(e, "txtWennVariable").Text);
                Feld<TextBox>(e, "txtWennVergleichWert").Text = "Frau";
                Feld<TextBox>(e, "txtWennDann").Text = "Liebe Frau";
                Feld<TextBox>(e, "txtWennSonst").Text = "Lieber Herr";
            });
            // IfArguments come in the order variable, comparison value, then-text, else-text.
            Assert.Equal(new[] { "$a", "Frau", "Liebe Frau", "Lieber Herr" }, wenn.IfArguments.Select(a => a.Value));
        }

        [Fact]
        public void InputFormPageWritesEachType()
        {
            var text = Bearbeite("InputForm -Typ Text -Variable $n", e =>
            {
                Feld<TextBox>(e, "tbInputFormBeschreibung").Text = "Ihr Name:";
                Feld<TextBox>(e, "tbInputFormErstbelegung").Text = "Max Muster";
            });
            Assert.Equal(new[] { "Text", "$n", "Ihr Name:", "Max Muster" }, new[] { "Typ", "Variable", "Beschreibung", "Erstbelegung" }.Select(a => Arg(text, a)));
            var datum = Bearbeite("InputForm -Typ Text -Variable $d", e =>
            {
                Feld<ComboBox>(e, "cbInputFormType").Text = "Datepicker";
                Feld<ComboBox>(e, "cbInputFormFormat").Text = "dd.MM.yyyy";
            });
            Assert.Equal(new[] { "Datepicker", "dd.MM.yyyy" }, new[] { "Typ", "Format" }.Select(a => Arg(datum, a)));
            // With nothing entered, the editor must keep the existing Erstbelegung of a Check
            // input.
            Assert.Equal("wahr", Arg(Bearbeite("InputForm -Typ Check -Variable $c -Erstbelegung wahr", e => { }), "Erstbelegung"));
            var radio = Bearbeite("InputForm -Typ Radio -Variable $r -Option1 Herr -Option1Text 'Anrede Herr'", e =>
            {
                Feld<TextBox>(e, "tbInputFormOption2").Text = "Frau";
                Feld<TextBox>(e, "tbInputFormOption2Text").Text = "Anrede Frau";
                Feld<TextBox>(e, "tbInputFormOption3").Text = "Divers";
                Feld<TextBox>(e, "tbInputFormOption3Text").Text = "Guten Tag";
            });
            Assert.Equal(new[] { "Radio", "Herr", "Anrede Herr", "Frau", "Anrede Frau", "Divers", "Guten Tag" },
                new[] { "Typ", "Option1", "Option1Text", "Option2", "Option2Text", "Option3", "Option3Text" }.Select(a => Arg(radio, a)));
            // A value containing a space is written back in single quotes.
            Assert.Contains("-Option3Text 'Guten Tag'", radio.MacroText);
        }

        [Fact]
        public void CheckListsUnknownAndInvalidPlaceholdersWithPosition()
        {
            _text.Text = "{#Datum} {#Unbekannt} {#Tab:x}";
            // Positions are one-based: "{#Datum} " is 9 characters long, so {#Unbekannt} starts at
            // index 9 and is reported as 10, and {#Tab:x} at index 22 as 23. The valid {#Datum} is
            // not listed, and entries are joined with Environment.NewLine.
            Assert.Equal("Position 10: {#Unbekannt}" + Environment.NewLine + "Position 23: {#Tab:x}", _frm.PruefePlatzhalter());
            _text.Text = "{#Datum} ok";
            Assert.Equal("Alle Platzhalter sind in Ordnung.", _frm.PruefePlatzhalter());
        }
    }
}
