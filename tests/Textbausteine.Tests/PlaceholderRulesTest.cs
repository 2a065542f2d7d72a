/*
 * Expands each kind of placeholder through the V2 engine, and some through the V1 engine, and
 * compares the resulting text. Dialogs that an expansion opens are answered through
 * TestUi.MitDialogen. The constructor opens a main window on a snippet file, and the
 * InsertBaustein and Knoten placeholders resolve against its snippets: Name gives "Erika" and
 * Zitate gives "Carpe diem".
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Textbausteine.Forms.InputDynV2;
using Textbausteine.Klassen;
using Xunit;

namespace Textbausteine.Tests
{
    public class PlaceholderRulesTest
    {
        public PlaceholderRulesTest()
        {
            TestUi.Hauptfenster(TestUi.NeueDatei(InsertSnippetTest.Platzhalter));
        }

        /// <summary>
        /// Runs the full expansion, not just the parsing. The rtf flag marks the input as RTF, and
        /// the RTF tests expect RTF back.
        /// </summary>
        static IncludeRequest Expand(string text, bool rtf = false) =>
            new MakroManagerV2().Instance.TextMakrosEinfuegen(new IncludeRequest { Text = text, FormatRTF = rtf });

        static string Rtf(string inhalt) => @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 " + inhalt + @"\par}";

        [Fact]
        public void EachTypeGivesItsOutputAndInvalidOnesStayAsText()
        {
            Clipboard.SetText("Zwischen");
            var jetzt = DateTime.Now;
            // The expected pieces in order: Tab gives a tab, Enter gives CR LF, Back gives a
            // backspace character and Comment gives nothing. Zeit with -Format HH gives the hour,
            // plain Zeit the short time, plain Datum the short date and Datum -Format=yyyy the
            // year. InsertClipboard gives the clipboard text set above.
            Assert.Equal("a\tb\r\nc\b" + jetzt.ToString("HH") + jetzt.ToString("t") + jetzt.Date.ToString("d") + jetzt.Year + "Zwischen" + "Carpe diem",
                Expand("a{#Tab}b{#Enter}c{#Back}{#Comment egal}{#Zeit -Format HH}{#Zeit}{#Datum}{#Datum -Format=yyyy}{#InsertClipboard}{#Knoten:Zitate}").Text);
            // Each of these is malformed or unknown (a parameter where none is allowed, an extra
            // argument, two Knoten parameters), so the whole string must come back unchanged.
            const string ungueltig = "{#Tab:x}{#Cursor 1}{#Datum -Format=a -X=b}{#InsertClipboard:x}{#Knoten:a:b}{#Unbekannt}";
            Assert.Equal(ungueltig, Expand(ungueltig).Text);
            var cursor = Expand("ab{#Cursor}cd");
            Assert.Equal("abcd", cursor.Text);
            // The marker is removed from the text, and -2 matches the two characters "cd" that
            // follow it.
            Assert.Equal(-2, cursor.GoToCursor);
        }

        [Fact]
        public void InputBoxAsksWithItsPrompt()
        {
            string ergebnis = null;
            var dialoge = TestUi.MitDialogen(() => ergebnis = Expand("Name: {#InputBox:Wie heißt du?}").Text, f =>
            {
                Assert.Contains(f.Controls.OfType<Label>(), l => l.Text == "Wie heißt du?");
                f.Controls.OfType<TextBox>().Single().Text = "Otto";
                f.AcceptButton.PerformClick();
            });
            Assert.Equal("Name: Otto", ergebnis);
            // Distinct().Single() requires every dialog that was seen to carry the caption
            // Eingabe.
            Assert.Equal("Eingabe", dialoge.Distinct().Single());
        }

        [Fact]
        public void InputFormAnswersReachInsertVariableAndWennBothBranches()
        {
            // All four InputForm fields are expected in one dialog. Erstbelegung gives each field
            // its initial value, and the Wenn at the end reads $Anrede.
            const string text = "{#InputForm -Typ Text -Variable $Name -Beschreibung 'Name:' -Erstbelegung Max}"
                + "{#InputForm -Typ Datepicker -Variable $Tag -Format yyyy-MM-dd -Erstbelegung 2026-01-02}"
                + "{#InputForm -Typ Check -Variable $Ok -Erstbelegung ja}"
                + "{#InputForm -Typ Radio -Variable $Anrede -Erstbelegung Herr -Option1 Herr -Option1Text 'Anrede Herr' -Option2 Frau}"
                + "{#InsertVariable:$Name}/{#InsertVariable:$Tag}/{#InsertVariable:$Ok}/{#InsertVariable:$Anrede}/"
                + "{#Wenn $Anrede==Frau #Dann 'Liebe' #Sonst 'Lieber'}";
            string ergebnis = null;
            var dialoge = TestUi.MitDialogen(() => ergebnis = Expand(text).Text, f =>
            {
                Assert.IsType<InputboxDyn>(f);
                f.AcceptButton.PerformClick();
            });
            // With the defaults accepted, the checked box reads "wahr" and $Anrede is Herr, so
            // Wenn takes its Sonst branch.
            Assert.Equal("Max/2026-01-02/wahr/Herr/Lieber", ergebnis);
            Assert.Single(dialoge.Distinct());

            TestUi.MitDialogen(() => ergebnis = Expand(text).Text, f =>
            {
                // The fields sit in the dialog's first child control, either directly or one level
                // deeper, so both levels are collected. Radio buttons are told apart by their Tag,
                // and the Text field is the only TextBox.
                var alle = f.Controls[0].Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).ToList();
                alle.OfType<RadioButton>().Single(r => (string)r.Tag == "Frau").Checked = true;
                alle.OfType<CheckBox>().Single().Checked = false;
                alle.OfType<TextBox>().Single().Text = "Eva";
                f.AcceptButton.PerformClick();
            });
            // Unchecking the box gives "falsch", and choosing Frau makes Wenn take its Dann
            // branch.
            Assert.Equal("Eva/2026-01-02/falsch/Frau/Liebe", ergebnis);
        }

        [Fact]
        public void InsertBausteinPlainAndRtfIntoPlainAndRtf()
        {
            Assert.Equal("Hallo Erika", Expand("Hallo {#InsertBaustein:Name}").Text);
            // An RTF snippet inserted into plain text arrives as plain text. TrimEnd ignores any
            // trailing whitespace the conversion leaves.
            Assert.Equal("XFett Text", Expand("X{#InsertBaustein:NameRtf}").Text.TrimEnd());
            // The braces are escaped as \{ and \}, so the RTF shows them as literal text and the
            // placeholder is found in the plain text.
            var plainInRtf = Expand(Rtf(@"Hallo \{#InsertBaustein:Name\}"), true).Text;
            Assert.True(plainInRtf.IsRtfFormat());
            Assert.Equal("Hallo Erika", plainInRtf.RtfToText().TrimEnd());
            // Mono's RichTextBox gives an empty SelectedRtf, so here only the replacement shows.
            var rtfInRtf = Expand(Rtf(@"Hallo \{#InsertBaustein:NameRtf\}"), true).Text;
            Assert.True(rtfInRtf.IsRtfFormat());
            Assert.StartsWith("Hallo", rtfInRtf.RtfToText());
            Assert.DoesNotContain("InsertBaustein", rtfInRtf.RtfToText());
        }

        [Fact]
        public void SnippetThatInsertsItselfStopsAtTheNestingLimit()
        {
            var text = Expand("{#InsertBaustein:Schleife}").Text;
            // Without a limit the recursion would never return. Finishing with about ten copies of
            // x shows that the limit cut it off.
            Assert.InRange(text.Count(c => c == 'x'), 10, 12);
        }

        [Fact]
        public void HashEngineV1ExpandsItsPlaceholders()
        {
            string ergebnis = null;
            // V1 uses the #Name:parameter# syntax, and colons separate the parts of Wenn.
            TestUi.MitDialogen(() => ergebnis = new MakroManagerV1().Instance.TextMakrosEinfuegen(new IncludeRequest
            {
                Text = "Am #Datum:yyyy# #Zeit:HH# #Tab# #InsertBaustein:Name# #InputBox:Frage#"
                       + "#InputForm -Typ Text -Variable $a -Erstbelegung ja##Wenn:$a:ja:Dann:Sonst# #InsertVariable:$a# #Knoten:Zitate#"
            }).Text, f =>
            {
                // Only direct TextBox children get "Antwort". The expected "Dann ja" shows that $a
                // kept its initial value "ja", so Wenn took its Dann branch and InsertVariable
                // printed ja.
                foreach (var box in f.Controls.OfType<TextBox>()) box.Text = "Antwort";
                f.AcceptButton.PerformClick();
            });
            Assert.Equal("Am " + DateTime.Now.Year + " " + DateTime.Now.ToString("HH") + " \t Erika AntwortDann ja Carpe diem", ergebnis);
            // BuildMacrosFromTextNeu on V1 reads the brace syntax and drops the invalid Tab:x, as
            // V2 does.
            Assert.Equal(new[] { "Datum", "Tab" }, new MakroManagerV1().BuildMacrosFromTextNeu("{#Datum}{#Tab}{#Tab:x}").Select(m => m.Name));
        }
    }
}
