/*
 * Works on snippet files through the main window: saving and reopening, password files, text and
 * XML imports, moving tree nodes, and remembering open files on exit. Trees are compared as lists
 * of titles, indented one space per level by TestUi.Titel. Snippet data is read from the per-tree
 * table, keyed by each node's Tag.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Textbausteine.Forms;
using Textbausteine.Klassen;
using Textbausteine.Model.Treeview;
using Xunit;

namespace Textbausteine.Tests
{
    public class SnippetFileTest
    {
        /// <summary>
        /// The sample file's tree: Briefe with the children Anrede and Gruss, then Formatiert at
        /// the top level.
        /// </summary>
        static readonly string[] BeispielTitel = { "Briefe", " Anrede", " Gruss", "Formatiert" };

        [Fact]
        public void OpenShowsTreeAndSaveOpensAgainWithSameSnippets()
        {
            var frm = TestUi.Hauptfenster(TestUi.NeueDatei(TestUi.Beispiel));
            var tv = TestUi.Baum(frm);
            Assert.Equal(BeispielTitel, TestUi.Titel(tv.Nodes));
            var ziel = Path.Combine(TestUi.Ordner(), "kopie.xml");
            frm.CurrentMvModel.SpeicherInDatei(tv, TestUi.Tabelle(tv), ziel, "");
            // The file is written twice to the same path, after which exactly one copy must exist
            // in an Archiv folder next to it.
            frm.CurrentMvModel.SpeicherInDatei(tv, TestUi.Tabelle(tv), ziel, "");
            Assert.Single(Directory.GetFiles(Path.Combine(Path.GetDirectoryName(ziel), "Archiv")));

            // Reopening must restore each snippet's title, description, autotext, RTF flag and RTF
            // text.
            Assert.True(frm.OeffneDatei(ziel));
            var kopie = TestUi.Baum(frm);
            Assert.Equal(BeispielTitel, TestUi.Titel(kopie.Nodes));
            var gruss = (KnotenZusatzInfo)TestUi.Tabelle(kopie)[TestUi.Knoten(kopie, "Gruss").Tag];
            Assert.Equal("Mit freundlichen Grüßen", gruss.Beschreibung);
            Assert.Equal("mfg", gruss.Autotext);
            var formatiert = (KnotenZusatzInfo)TestUi.Tabelle(kopie)[TestUi.Knoten(kopie, "Formatiert").Tag];
            Assert.True(formatiert.RtfFormat);
            Assert.Equal(TestUi.Rtf, formatiert.Beschreibung);
        }

        [Fact]
        public void PasswordFileAsksWithTheInputBoxDialogAndOpensWithItsPasswordOnly()
        {
            var frm = TestUi.Hauptfenster(TestUi.NeueDatei(TestUi.Beispiel));
            var tv = TestUi.Baum(frm);
            var ziel = Path.Combine(TestUi.Ordner(), "geheim.tbs");
            // The password is longer than 32 characters, and the saved file must start with the
            // marker bytes V.PrefixPw.
            const string geheim = "geheim, und länger als zweiunddreißig Zeichen";
            frm.CurrentMvModel.SpeicherInDatei(tv, TestUi.Tabelle(tv), ziel, geheim);
            Assert.Equal(V.PrefixPw, File.ReadAllBytes(ziel).Take(V.PrefixPw.Length));

            var kennwort = "falsch";
            // Answers a dialog that has a TextBox by entering kennwort. Any other dialog, such as
            // an error message, is just closed.
            void Antworte(Form f)
            {
                var eingabe = f.Controls.OfType<TextBox>().SingleOrDefault();
                if (eingabe == null) { f.Close(); return; }
                eingabe.Text = kennwort;
                f.AcceptButton.PerformClick();
            }
            // With the wrong password the open fails, and a dialog whose caption contains Fehler
            // appears.
            Assert.Contains("Fehler", TestUi.MitDialogen(() => Assert.False(frm.OeffneDatei(ziel)), Antworte));
            kennwort = geheim;
            // With the right password only the Eingabe prompt appears, the tree matches the
            // sample, and the file is marked as password protected.
            Assert.Equal(new[] { "Eingabe" }, TestUi.MitDialogen(() => Assert.True(frm.OeffneDatei(ziel)), Antworte).Distinct());
            Assert.Equal(BeispielTitel, TestUi.Titel(TestUi.Baum(frm).Nodes));
            Assert.True(((TreeViewProperty)TestUi.Baum(frm).Tag).TBSFileInfo.Kennwort);
        }

        [Fact]
        public void TxtImportAddsOneSnippetPerSeparatorLine()
        {
            var frm = TestUi.Hauptfenster(TestUi.NeueDatei(TestUi.Beispiel));
            var tv = TestUi.Baum(frm);
            // Lines without the separator collect as body text. A line with separators ends a
            // snippet: its first field is the last body line, its second the title, and an
            // optional third the autotext.
            var txt = TestUi.NeueDatei("Zeile eins\nZeile zwei;Zweizeilig;zz\nEinzeilig;Kurz\n", "import.txt");
            frm.CurrentMvModel.ImportTxtDateiInTreeView(tv, TestUi.Tabelle(tv), txt, ';');
            // Both imported snippets land under Briefe, right after Anrede.
            Assert.Equal(new[] { "Briefe", " Anrede", " Zweizeilig", " Kurz", " Gruss", "Formatiert" }, TestUi.Titel(tv.Nodes));
            var zwei = (KnotenZusatzInfo)TestUi.Tabelle(tv)[TestUi.Knoten(tv, "Zweizeilig").Tag];
            // The body lines are joined with Environment.NewLine and an empty line between them.
            Assert.Equal("Zeile eins" + System.Environment.NewLine + System.Environment.NewLine + "Zeile zwei", zwei.Beschreibung);
            Assert.Equal("zz", zwei.Autotext);
            // Without a third field the autotext is the empty string.
            Assert.Equal("", ((KnotenZusatzInfo)TestUi.Tabelle(tv)[TestUi.Knoten(tv, "Kurz").Tag]).Autotext);
        }

        [Fact]
        public void XmlImportAddsSnippetsWithNewGuidsAfterSelectionOrAtEnd()
        {
            var frm = TestUi.Hauptfenster(TestUi.NeueDatei(TestUi.Beispiel));
            var tv = TestUi.Baum(frm);
            // The import file has the same GUIDs as the open one, with two titles changed so its
            // nodes can be told apart.
            var import = TestUi.NeueDatei(TestUi.Beispiel.Replace("Briefe", "Import").Replace("Formatiert", "Neu"));
            frm.CurrentMvModel.ImportXmlDateiInTreeView(tv, TestUi.Tabelle(tv), import);
            // With nothing selected, the import is appended at the top level after the existing
            // nodes.
            Assert.Equal(BeispielTitel.Concat(new[] { "Import", " Anrede", " Gruss", "Neu" }), TestUi.Titel(tv.Nodes));
            // Eight distinct Tags across both levels show that the imported snippets got new GUIDs
            // instead of reusing the four already present.
            Assert.Equal(8, tv.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).Select(n => n.Tag).Distinct().Count());
            // Node 2 is the imported Import, and its second child is the imported Gruss, whose
            // description came along.
            Assert.Equal("Mit freundlichen Grüßen", ((KnotenZusatzInfo)TestUi.Tabelle(tv)[tv.Nodes[2].Nodes[1].Tag]).Beschreibung);

            tv.SelectedNode = TestUi.Knoten(tv, "Anrede");
            frm.CurrentMvModel.ImportXmlDateiInTreeView(tv, TestUi.Tabelle(tv), import);
            // With Anrede selected, the imported top-level nodes go in right after it as its
            // siblings, and their children sit one level deeper.
            Assert.Equal(new[] { "Briefe", " Anrede", " Import", "  Anrede", "  Gruss", " Neu", " Gruss", "Formatiert" }, TestUi.Titel(tv.Nodes).Take(8));
        }

        [Fact]
        public void MovesUpDownHigherAndDeeperKeepEverySnippetInTreeAndFile()
        {
            // Two more top-level snippets, Delta and Epsilon, leave room for moves at the end of
            // the list.
            var datei = TestUi.NeueDatei(TestUi.Beispiel.Replace("</ROOT>",
                @"<Baustein value=""Delta"" guid=""00000000-0000-4000-8000-000000000005"" /><Baustein value=""Epsilon"" guid=""00000000-0000-4000-8000-000000000006"" /></ROOT>"));
            var frm = TestUi.Hauptfenster(datei);
            frm.Show();
            var tv = TestUi.Baum(frm);
            // Selects the node with the given title and clicks the menu item with the given name.
            void Verschiebe(string titel, string eintrag)
            {
                tv.SelectedNode = TestUi.Knoten(tv, titel);
                Menue(frm, eintrag).PerformClick();
            }

            // Up moves Gruss before Anrede inside Briefe.
            Verschiebe("Gruss", "elementNachObenToolStripMenuItem");
            Assert.Equal(new[] { "Briefe", " Gruss", " Anrede", "Formatiert", "Delta", "Epsilon" }, TestUi.Titel(tv.Nodes));
            Verschiebe("Gruss", "elementNachUntenToolStripMenuItem");
            Assert.Equal(BeispielTitel.Concat(new[] { "Delta", "Epsilon" }), TestUi.Titel(tv.Nodes));
            // Higher lifts Gruss out of Briefe to the top level, placing it before its former
            // parent.
            Verschiebe("Gruss", "elementHoeherToolStripMenuItem");
            Assert.Equal(new[] { "Gruss", "Briefe", " Anrede", "Formatiert", "Delta", "Epsilon" }, TestUi.Titel(tv.Nodes));
            // Down on a top-level node swaps it with the next one, so Delta goes after Epsilon.
            Verschiebe("Delta", "elementNachUntenToolStripMenuItem");
            Assert.Equal(new[] { "Gruss", "Briefe", " Anrede", "Formatiert", "Epsilon", "Delta" }, TestUi.Titel(tv.Nodes));
            Verschiebe("Epsilon", "elementNachObenToolStripMenuItem");
            Assert.Equal(new[] { "Gruss", "Briefe", " Anrede", "Epsilon", "Formatiert", "Delta" }, TestUi.Titel(tv.Nodes));
            // Deeper makes Formatiert a child of the node above it, Epsilon.
            Verschiebe("Formatiert", "elementTieferToolStripMenuItem");
            Assert.Equal(new[] { "Gruss", "Briefe", " Anrede", "Epsilon", " Formatiert", "Delta" }, TestUi.Titel(tv.Nodes));
            // Gruss is already first, so Up leaves the tree unchanged.
            Verschiebe("Gruss", "elementNachObenToolStripMenuItem");
            Assert.Equal(new[] { "Gruss", "Briefe", " Anrede", "Epsilon", " Formatiert", "Delta" }, TestUi.Titel(tv.Nodes));

            // After saving over the same file, reopening must give the same tree.
            Menue(frm, "speichernToolStripMenuItem").PerformClick();
            Assert.True(frm.OeffneDatei(datei));
            Assert.Equal(TestUi.Titel(tv.Nodes), TestUi.Titel(TestUi.Baum(frm).Nodes));
        }

        [Fact]
        public void CloseTabAndExitRememberOpenFiles()
        {
            var erste = TestUi.NeueDatei(TestUi.Beispiel);
            var zweite = TestUi.NeueDatei(TestUi.Beispiel);
            var frm = TestUi.Hauptfenster(erste, zweite);
            Historie.AddEintrag("00000000-0000-4000-8000-000000000003");
            // Closing leaves one tab, the one for the first file.
            Menue(frm, "schliessenToolStripMenuItem").PerformClick();
            Assert.Single(frm.OpenTreeViews);
            // On exit the settings store the paths still open and the history, which begins with
            // the entry just added. DoEvents lets the closing finish.
            Menue(frm, "beendenToolStripMenuItem").PerformClick();
            Application.DoEvents();
            Assert.Equal(erste, V.MEinstellungen.HoleEinstell<string>(Einstellung.DateienGeoeffnet));
            Assert.StartsWith("00000000-0000-4000-8000-000000000003", V.MEinstellungen.HoleEinstell<string>(Einstellung.HistorieEintraege));
            // A new main window started with no files reopens the remembered first file.
            // Path.Combine with that file's folder makes the check hold whether LetzterPfad holds
            // a bare name or a full path.
            Assert.Equal(new[] { erste }, TestUi.Hauptfenster().OpenTreeViews.Select(t => ((TreeViewProperty)t.Tag).TBSFileInfo.LetzterPfad).Select(p => Path.Combine(Path.GetDirectoryName(erste), p)));
        }

        /// <summary>
        /// Searches the drop-down items of each top-level menu by control name. Single fails when
        /// nothing matches or when the name is found twice.
        /// </summary>
        static ToolStripMenuItem Menue(Form frm, string name) =>
            frm.Controls.OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>()
                .SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).Single(i => i.Name == name);
    }
}
