/*
 * Drives the quick-search window (Uebersicht) through its private fields and handlers, found by
 * reflection. The tests check the listed entries, their history marks and tooltips, and what
 * picking an entry or pressing Los puts on the clipboard. The constructor stores Name as the only
 * history entry, lengthens one snippet's description to 250 characters and opens a fresh window
 * from the main window. Picking an entry hides the window, which shows again later, so the tests
 * wait with WarteAufFenster before going on.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Textbausteien.TP.AutocompleteMenuNS;
using Textbausteine.Forms;
using Textbausteine.Klassen;
using Xunit;

namespace Textbausteine.Tests
{
    public class QuickSearchTest
    {
        /// <summary>
        /// GUIDs of snippets in the file the constructor opens. Name carries the text "Erika" and
        /// the autotext "nam".
        /// </summary>
        const string Name = "10000000-0000-4000-8000-000000000003";
        const string Kopf = "10000000-0000-4000-8000-000000000002";
        readonly Uebersicht _uebersicht;

        public QuickSearchTest()
        {
            V.MEinstellungen.SetzeEinstell(Einstellung.AnzahlZW, 0);
            // Setting the history to Name alone makes it the single entry the history view lists.
            V.MEinstellungen.SetzeEinstell(Einstellung.HistorieEintraege, Name);
            var lang = new string('L', 250);
            // The 250 Ls replace the "Carpe diem" description, so the test can check that the
            // hover tooltip cuts the text to 200 characters.
            var frm = TestUi.Hauptfenster(TestUi.NeueDatei(InsertSnippetTest.Platzhalter.Replace("<beschreibung>Carpe diem", "<beschreibung>" + lang)));
            // Closing any instance left by an earlier test makes OeffneSchnellsuche build a new
            // window for this one.
            Uebersicht.InstanceForm?.Close();
            frm.OeffneSchnellsuche();
            _uebersicht = Uebersicht.InstanceForm;
            // Lets queued window messages run, so the window is set up before the tests read it.
            Application.DoEvents();
        }

        /// <summary>
        /// Both helpers reach non-public instance members by name. A wrong name makes the lookup
        /// return null, and the call then throws.
        /// </summary>
        T Feld<T>(string name) => (T)typeof(Uebersicht).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_uebersicht);
        void Rufe(string name, params object[] args) => typeof(Uebersicht).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_uebersicht, args);
        AutocompleteMenu Menue => Feld<AutocompleteMenu>("autocompleteMenu1");
        TextBox Eingabe => Feld<TextBox>("tbEingabe");

        /// <summary>
        /// Menu items carry the snippet GUID as their Text. Single fails when no item, or more than
        /// one item, matches.
        /// </summary>
        MulticolumnAutocompleteItem Eintrag(string guid) => Menue.Items.Single(i => i.Text == guid);

        /// <summary>
        /// Pumps messages for up to five seconds until the window is visible again, and fails if it
        /// is not.
        /// </summary>
        void WarteAufFenster()
        {
            var uhr = Stopwatch.StartNew();
            while (!_uebersicht.Visible && uhr.ElapsedMilliseconds < 5000) Application.DoEvents();
            Assert.True(_uebersicht.Visible);
        }

        [Fact]
        public void ListsSnippetsWithTextAndAutotextHistoryMarkedAndHoverShowsText()
        {
            Assert.Equal(new[] { "Erika", "nam" }, Eintrag(Name).MenuTextByColumns);
            // Image 1 marks entries from the history, and image 0 marks other snippets.
            Assert.Equal(1, Eintrag(Name).ImageIndex);
            Assert.Equal(0, Eintrag(Kopf).ImageIndex);
            var lang = Eintrag("10000000-0000-4000-8000-000000000006");
            // The hover handler is called directly with the item, and the tooltip is read
            // afterwards.
            Rufe("autocompleteMenu1_Hovered", Menue, new HoveredEventArgs { Item = lang });
            Assert.Equal(new string('L', 200), lang.ToolTipText);
            Assert.StartsWith("Textbaustein: LLL", lang.ToolTipTitle);
        }

        [Fact]
        public void PickOfOnlyMatchSendsSnippetAddsHistoryComesBackEmptyAndLosTakesNewAutotext()
        {
            Eingabe.Text = "Jahr";
            // The selection handler is invoked as the menu would invoke it on a pick. The
            // clipboard receives Kopf's expanded text, with the current year and a tab.
            Rufe("autocompleteMenu1_Selected", Menue, new SelectedEventArgs { Item = Eintrag(Kopf) });
            Assert.Equal("Jahr " + DateTime.Now.Year + "\tErika", Clipboard.GetText());
            // Picking an entry puts it at the front of the history.
            Assert.Equal(Kopf, Historie.HoleHistorieListe().First());
            Assert.False(_uebersicht.Visible);
            WarteAufFenster();
            // The window comes back with an empty input box.
            Assert.Equal("", Eingabe.Text);
            Eingabe.Text = "nam";
            // Los looks the input up as an autotext: "nam" belongs to Name, whose text is Erika.
            Feld<Button>("btnLos").PerformClick();
            Assert.Equal("Erika", Clipboard.GetText());
        }

        [Fact]
        public void AutotextAndLosInsertsThatSnippetOnlyOnAMatch()
        {
            Clipboard.SetText("vorher");
            Eingabe.Text = "kein Autotext";
            Feld<Button>("btnLos").PerformClick();
            // No snippet has this autotext, so the clipboard stays as it was and the window stays
            // open.
            Assert.Equal("vorher", Clipboard.GetText());
            Assert.True(_uebersicht.Visible);
            Eingabe.Text = "nam";
            Feld<Button>("btnLos").PerformClick();
            Assert.Equal("Erika", Clipboard.GetText());
            Assert.False(_uebersicht.Visible);
        }

        [Fact]
        public void AllHistoryAndClipListTheirEntries()
        {
            ClipBoardViewer.AddEintrag("aus der Zwischenablage");
            Clipboard.SetText("vorher");
            Feld<RadioButton>("rbHistorie").Checked = true;
            // Switching to the history view opens the menu's popup at once; the popup is read from
            // the private _popup field.
            Assert.True(((Form)typeof(AutocompleteMenu).GetField("_popup", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Menue)).Visible);
            // The history holds only Name, as set in the constructor.
            Rufe("autocompleteMenu1_Selected", Menue, new SelectedEventArgs { Item = Menue.Items.Single() });
            Assert.Equal("Erika", Clipboard.GetText());
            Feld<RadioButton>("rbClip").Checked = true;
            Assert.Equal("aus der Zwischenablage", Menue.Items.First().MenuTextByColumns[0]);
            // Clipboard entries get image 2, unlike snippets (0) and history entries (1).
            Assert.All(Menue.Items, i => Assert.Equal(2, i.ImageIndex));
            Historie.AddEintrag(Kopf);
            Feld<RadioButton>("rbHistorie").Checked = true;
            // After Kopf is added, the history lists it first.
            Assert.Equal(new[] { Kopf, Name }, Menue.Items.Select(i => i.Text));
            WarteAufFenster();
            Feld<RadioButton>("rbAlle").Checked = true;
            Assert.Contains(Menue.Items, i => i.Text == "10000000-0000-4000-8000-000000000006");
            Clipboard.SetText("vorher");
            Eingabe.Text = "nam";
            Feld<Button>("btnLos").PerformClick();
            Assert.Equal("Erika", Clipboard.GetText());
            WarteAufFenster();
            // In the All view the clipboard entry is the item with an empty Text. Picking it puts
            // its text back on the clipboard.
            Rufe("autocompleteMenu1_Selected", Menue, new SelectedEventArgs { Item = Menue.Items.First(i => i.Text == "") });
            Assert.Equal("aus der Zwischenablage", Clipboard.GetText());
        }

        [Fact]
        public void CloseButtonClosesTheWindow()
        {
            Feld<Button>("btnClose").PerformClick();
            // Closing disposes the form, so no later test can reuse it.
            Assert.True(_uebersicht.IsDisposed);
        }
    }
}
