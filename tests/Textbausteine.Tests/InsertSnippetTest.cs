/*
 * Checks that the tray menu, the main and group context menus, the recent-history list and the
 * clipboard list all insert a snippet by putting its expanded text on the clipboard. Platzhalter
 * is a sample file with groups, a snippet combining a date, a tab, a comment and another snippet,
 * an RTF snippet and a snippet that includes itself; EditorTest reuses it. Start resets two
 * settings and opens a main window on a fresh copy. Suche searches menu items through all
 * submenus, and Privat calls private handlers by reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Textbausteine.Forms;
using Textbausteine.Klassen;
using Xunit;

namespace Textbausteine.Tests
{
    public class InsertSnippetTest
    {
        public static readonly string Platzhalter = @"<?xml version=""1.0"" encoding=""utf-8""?>
<ROOT>
  <Baustein value=""Briefe"" guid=""10000000-0000-4000-8000-000000000001"" image=""2"">
    <Baustein value=""Kopf"" guid=""10000000-0000-4000-8000-000000000002""><beschreibung>Jahr {#Datum -Format=yyyy}{#Tab}{#Comment Notiz}{#InsertBaustein:Name}</beschreibung></Baustein>
  </Baustein>
  <Baustein value=""Name"" guid=""10000000-0000-4000-8000-000000000003"" autotext=""nam""><beschreibung>Erika</beschreibung></Baustein>
  <Baustein value=""NameRtf"" guid=""10000000-0000-4000-8000-000000000004"" rtfformat=""True""><beschreibung>" + TestUi.Rtf.Replace("&", "&amp;") + @"</beschreibung></Baustein>
  <Baustein value=""Zitate"" guid=""10000000-0000-4000-8000-000000000005"" image=""2"">
    <Baustein value=""Z1"" guid=""10000000-0000-4000-8000-000000000006""><beschreibung>Carpe diem</beschreibung></Baustein>
  </Baustein>
  <Baustein value=""Schleife"" guid=""10000000-0000-4000-8000-000000000007""><beschreibung>x{#InsertBaustein:Schleife}</beschreibung></Baustein>
</ROOT>";

        /// <summary>
        /// Guid of the Kopf snippet; menu items for snippets carry the snippet guid as their Name.
        /// </summary>
        const string Kopf = "10000000-0000-4000-8000-000000000002";

        static FrmMain Start()
        {
            // Sets AnzahlZW to 0 and clears HistorieEintraege, so state written by earlier tests
            // does not carry over.
            V.MEinstellungen.SetzeEinstell(Einstellung.AnzahlZW, 0);
            V.MEinstellungen.SetzeEinstell(Einstellung.HistorieEintraege, "");
            return TestUi.Hauptfenster(TestUi.NeueDatei(Platzhalter));
        }

        /// <summary>
        /// Depth-first: an item that matches is returned, otherwise its dropdown is searched. The
        /// result is null when nothing matches at any level.
        /// </summary>
        static ToolStripItem Suche(ToolStripItemCollection items, Func<ToolStripItem, bool> passt) =>
            items.Cast<ToolStripItem>().Select(i => passt(i) ? i : i is ToolStripMenuItem m ? Suche(m.DropDownItems, passt) : null)
                .FirstOrDefault(i => i != null);

        static object Privat(object ziel, string methode, params object[] args) =>
            ziel.GetType().GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ziel, args);

        [Fact]
        public void TrayMenuClickSendsExpandedSnippetAndAddsHistory()
        {
            var frm = Start();
            var menu = new TrayMenuTbs(frm.OpenTreeViews, frm);
            Clipboard.SetText("vorher");
            Suche(menu.Items, i => i.Name == Kopf).PerformClick();
            // Kopf expands to the year, a tab for {#Tab}, nothing for the comment and then the
            // Name snippet's text, replacing what was on the clipboard.
            Assert.Equal("Jahr " + DateTime.Now.Year + "\tErika", Clipboard.GetText());
            // Inserting a snippet puts its guid at the front of the history.
            Assert.Equal(Kopf, Historie.HoleHistorieListe().First());
        }

        [Fact]
        public void RecentSubmenuListsHistoryAndCtrlCCopiesPlainText()
        {
            var frm = Start();
            Historie.AddEintrag("10000000-0000-4000-8000-000000000004");
            Historie.AddEintrag("10000000-0000-4000-8000-000000000003");
            var menu = new TrayMenuTbs(frm.OpenTreeViews, frm);
            var zuletzt = (ToolStripMenuItem)Suche(menu.Items, i => i.Text == "Zuletzt verwendet");
            // The submenu is filled on mouse move, so that handler is called directly before its
            // items are read.
            Privat(menu, "ToolStripMenuItemZuletztVerwendetMouseMove", zuletzt, EventArgs.Empty);
            // Newest first: ...04 then ...03 were added, so Name (...03) comes before NameRtf
            // (...04).
            Assert.Equal(new[] { "Name", "NameRtf" }, zuletzt.DropDownItems.Cast<ToolStripItem>().Take(2).Select(i => i.Text));
            menu.Show(0, 0);
            zuletzt.ShowDropDown();
            zuletzt.DropDownItems[1].Select();
            // Ctrl+C on the selected NameRtf entry must copy its content as plain text, not as
            // RTF.
            Privat(menu, "OnKeyDownZuletzt", zuletzt.DropDown, new KeyEventArgs(Keys.Control | Keys.C));
            Assert.Equal("Fett Text", Clipboard.GetText().Trim());
            menu.Close();
        }

        [Fact]
        public void ClipboardSubmenuInsertsEntryAndHistoryAndClipListsKeepOrderAndLimit()
        {
            var frm = Start();
            V.MEinstellungen.SetzeEinstell(Einstellung.AnzahlClip, 3);
            foreach (var text in new[] { "a", "b", "c", "a", "d" }) ClipBoardViewer.AddEintrag(text);
            // With a limit of 3, a repeated entry moves to the front instead of appearing twice,
            // and the oldest entries drop off: a, b, c, a, d gives d, a, c.
            Assert.Equal(new[] { "d", "a", "c" }, ClipBoardViewer.HoleClipListe().Select(c => c.DataText));
            Historie.Eintraege = 2;
            foreach (var guid in new[] { "g1", "g2", "g1", "g3" }) Historie.AddEintrag(guid);
            // History follows the same rule with a limit of 2: g1, g2, g1, g3 gives g3, g1.
            Assert.Equal(new[] { "g3", "g1" }, Historie.HoleHistorieListe());
            // Eintraege is static, so the limit is raised again before the menu is built.
            Historie.Eintraege = 10;

            var menu = new TrayMenuTbs(frm.OpenTreeViews, frm);
            var clip = (ToolStripMenuItem)Suche(menu.Items, i => i.Text == "Zwischenablage");
            Assert.Equal(new[] { "d", "a", "c" }, clip.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            // Index 1 is "a", the second most recent entry.
            clip.DropDownItems[1].PerformClick();
            Assert.Equal("a", Clipboard.GetText());
        }

        [Fact]
        public void FooterTogglesPauseAndShowsMainWindow()
        {
            var frm = Start();
            frm.Hide();
            var menu = new TrayMenuTbs(frm.OpenTreeViews, frm);
            Suche(menu.Items, i => i.Text == "Pausieren").PerformClick();
            Assert.True(FrmMain.AbfangenPausieren);
            // The Checked state only appears after UpdateTrayMenu rebuilds the items, which is why
            // the item is looked up again.
            menu.UpdateTrayMenu();
            Assert.True(((ToolStripMenuItem)Suche(menu.Items, i => i.Text == "Pausieren")).Checked);
            Suche(menu.Items, i => i.Text == "Pausieren").PerformClick();
            // The second click clears the static flag again, so later tests do not start paused.
            Assert.False(FrmMain.AbfangenPausieren);
            Suche(menu.Items, i => i.Text == "Einblenden").PerformClick();
            // The window was hidden by this test, so the Einblenden item must have shown it.
            Assert.True(frm.Visible);
        }

        [Fact]
        public void MainAndGroupContextMenusInsertTheSameWay()
        {
            var frm = Start();
            Suche(new ContextMenuHaupt(frm.OpenTreeViews, frm).Items, i => i.Name == Kopf).PerformClick();
            Assert.Equal("Jahr " + DateTime.Now.Year + "\tErika", Clipboard.GetText());
            var gruppe = new KontextMenueTbs(frm.CurrentMvModel.HoleBausteinAusGuid("10000000-0000-4000-8000-000000000005"));
            Assert.Equal(new[] { "Z1" }, gruppe.Items.Cast<ToolStripItem>().Select(i => i.Text));
            gruppe.Items[0].PerformClick();
            Assert.Equal("Carpe diem", Clipboard.GetText());
        }

        [Fact]
        public void TypedTextEscapesBothBracesForSendKeys()
        {
            // SendKeys gives braces a special meaning, so each brace is wrapped: { becomes {{} and
            // } becomes {}}.
            Assert.Equal("a{{}#Foo{}}b", "a{#Foo}b".ToSendString());
            Assert.Equal("x{}}", "x}".ToSendString());
        }
    }
}
