/*
 * The program's main window. Each opened snippet file becomes a DateiTab in _tabs: its TabPage, a
 * TreeView whose Tag is its TreeViewProperty, its MvModel and its node table HtTbsZusatzInfo.
 * AktuellerTab looks up the selected page in _tabs, so a tab must be in _tabs before its page is
 * selected. The text box beside the tree edits the selected node's KnotenZusatzInfo through
 * _angezeigt. Static members reach the single window through Instance, so the tray and context
 * menus can find the open trees and their node tables. The window also joins the Win32 clipboard
 * viewer chain when ClipVerwenden is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Textbausteine.Forms.InputDynV2;
using Textbausteine.Klassen;
using Textbausteine.KlassenUI;
using Textbausteine.Model;
using Textbausteine.Model.Treeview;

namespace Textbausteine.Forms
{
    /// <summary>
    /// The main window: one tab a snippet file, each a TreeView whose Tag is its TreeViewProperty,
    /// the selected snippet's text beside it, and the tray icon with its menus.
    /// </summary>
    public class FrmMain : Form, IMVModelsFromFormWrapper
    {
        /// <summary>
        /// Static backing field of AbfangenPausieren, so the flag can be set before any window
        /// exists.
        /// </summary>
        private static bool _abfangenPausieren;
        private readonly List<DateiTab> _tabs = new List<DateiTab>();
        private readonly TabControl _tabControl = new TabControl { Dock = DockStyle.Fill };
        private readonly RichTextBox _text = new RichTextBox { Dock = DockStyle.Fill, AcceptsTab = true };
        private readonly NotifyIcon _notifyIcon = new NotifyIcon { Text = "Textbausteine" };
        /// <summary>
        /// The node whose text is in the text box; TextChanged writes into it. It is null while
        /// nothing is shown and while ZeigeText swaps the text.
        /// </summary>
        private KnotenZusatzInfo _angezeigt;
        /// <summary>
        /// True only while Verschiebe runs; ZeigeText then skips its model update.
        /// </summary>
        private bool _verschiebt;
        /// <summary>
        /// The next window in the clipboard viewer chain, as returned by SetClipboardViewer;
        /// clipboard messages are passed on to it.
        /// </summary>
        private IntPtr _naechsterClipViewer;
        private const int WM_DRAWCLIPBOARD = 0x308;
        private const int WM_CHANGECBCHAIN = 0x30D;

        public FrmMain(string[] dateien)
        {
            // Set before anything else, so the static members that read Instance work from here
            // on.
            Instance = this;
            Text = "Textbausteine";
            Size = new System.Drawing.Size(800, 500);
            var split = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(_tabControl);
            split.Panel2.Controls.Add(_text);
            Controls.Add(split);
            split.SplitterDistance = 260;
            Controls.Add(ErstelleMenue());
            _text.ContextMenuStrip = new ContextMenuStrip { Name = "contextMenuStripEditor" };
            _text.ContextMenuStrip.Items.Add(Eintrag("platzhalterBearbeitenToolStripMenuItem", "Platzhalter bearbeiten...", BearbeitePlatzhalter));
            _text.ContextMenuStrip.Items.Add(Eintrag("platzhalterPruefenToolStripMenuItem", "Platzhalter prüfen",
                () => MessageBox.Show(this, PruefePlatzhalter(), "Platzhalter prüfen")));
            // A tab switch shows the selected node of the new tab; with no tab left, the text box
            // is cleared.
            _tabControl.SelectedIndexChanged += (s, e) => ZeigeText(AktuellerTab?.TreeView.SelectedNode);
            _text.TextChanged += (s, e) =>
            {
                // Writes RTF or plain text, matching the node's format, so that ZeigeText shows it
                // the same way next time.
                if (_angezeigt != null) _angezeigt.Beschreibung = _angezeigt.RtfFormat ? _text.Rtf : _text.Text;
            };

            // The tray menu is built from the open trees each time it opens, so it follows files
            // opened or closed since.
            var trayMenu = new TrayMenuTbs(OpenTreeViews, this);
            trayMenu.Opening += (s, e) => trayMenu.UpdateTrayMenu();
            _notifyIcon.Icon = frmMain.notifyIconTBS_Icon;
            _notifyIcon.ContextMenuStrip = trayMenu;
            _notifyIcon.MouseClick += (s, e) =>
            {
                // A left click shows a new ContextMenuHaupt at the cursor each time; the right
                // click uses the tray menu above.
                if (e.Button == MouseButtons.Left) new ContextMenuHaupt(OpenTreeViews, this).Show(Cursor.Position);
            };
            _notifyIcon.Visible = true;

            // The history size is set before the saved history is loaded.
            Historie.Eintraege = V.MEinstellungen.HoleEinstell<int>(Einstellung.AnzahlHistorie);
            Historie.LadeAusSettings();
            // Without command-line files, the files open at the last exit are opened again; the
            // ';' list is the one BeendeAnwendung writes, and empty entries are dropped, so an
            // empty setting opens nothing.
            if (dateien.Length == 0)
                dateien = V.MEinstellungen.HoleEinstell<string>(Einstellung.DateienGeoeffnet).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // Paths that no longer exist are skipped, and the result of OeffneDatei is not
            // checked, so an unreadable file simply gets no tab.
            foreach (var datei in dateien.Where(File.Exists)) OeffneDatei(datei);
        }

        public static FrmMain Instance { get; private set; }

        /// <summary>Set while the program takes no keys or clicks; shows the inactive tray icon.</summary>
        public static bool AbfangenPausieren
        {
            get => _abfangenPausieren;
            set
            {
                _abfangenPausieren = value;
                // Swaps the tray icon only once the window exists; before that, only the flag is
                // set.
                if (Instance != null) Instance._notifyIcon.Icon = value ? frmMain.notifyIconTBSInaktiv_Icon : frmMain.notifyIconTBS_Icon;
            }
        }

        public static bool BTastenOderMausAbfangen { get; set; } = true;

        /// <summary>
        /// Null while no tab is selected; SelectedMvModel gives the same model.
        /// </summary>
        public IMvModel CurrentMvModel => AktuellerTab?.MvModel;
        public IMvModel SelectedMvModel => CurrentMvModel;
        public IEnumerable<IMvModel> AllMvModels => _tabs.Select(t => t.MvModel);
        /// <summary>
        /// A new list in tab order on each call; its Tags carry the Index that NummeriereTabs set.
        /// </summary>
        public List<TreeView> OpenTreeViews => _tabs.Select(t => t.TreeView).ToList();

        /// <summary>
        /// Null when no tab is open or selected.
        /// </summary>
        public static Hashtable CurrentHtTbsZusatzInfoAktuellTab => Instance.AktuellerTab?.HtTbsZusatzInfo;

        /// <summary>The node table of the tree whose Tag is property; the current tab's for null.</summary>
        public static Hashtable GetHtTbsZusatzInfoTabByIndex(TreeViewProperty property)
        {
            // Tags are compared by reference, so property must be the very TreeViewProperty object
            // of a still open tab, as the menu items carry it.
            return property == null
                ? CurrentHtTbsZusatzInfoAktuellTab
                : Instance._tabs.First(t => t.TreeView.Tag == property).HtTbsZusatzInfo;
        }

        /// <summary>
        /// Null when no tab is open; every caller in this class checks for that or uses ?.
        /// </summary>
        private DateiTab AktuellerTab => _tabs.FirstOrDefault(t => t.TabPage == _tabControl.SelectedTab);

        public void EinblendenHauptfenster()
        {
            Show();
            WindowState = FormWindowState.Normal;
            Activate();
        }

        public static void EinblendenInfoFenster()
        {
            MessageBox.Show("Textbausteine " + typeof(FrmMain).Assembly.GetName().Version, "Info");
        }

        /// <summary>
        /// Saves the history and the open files (opened again at the next start), then ends.
        /// </summary>
        public static void BeendeAnwendung(Form form)
        {
            Historie.SpeicherInSettings();
            // Paths are joined with ';', the separator that the constructor splits on at the next
            // start.
            V.MEinstellungen.SetzeEinstell(Einstellung.DateienGeoeffnet, string.Join(";", Instance._tabs.Select(t => t.Pfad)));
            Instance._notifyIcon.Visible = false;
            // The chain is left under the same setting that made OnHandleCreated join it, passing
            // the stored next viewer so the chain stays linked.
            if (V.MEinstellungen.HoleEinstell<bool>(Einstellung.ClipVerwenden))
                ClipBoardViewer.ChangeClipboardChain(Instance.Handle, Instance._naechsterClipViewer);
            // Application.Exit closes the window with a reason other than UserClosing, so
            // OnFormClosing lets it close and hides the tray icon.
            Application.Exit();
        }

        /// <summary>
        /// Opens a snippet file in a new tab; a password file asks for its password. False when it
        /// could not be read.
        /// </summary>
        public bool OeffneDatei(string pfad)
        {
            // Each tab gets its own MvModel, with an InputBoxDialog as the dialog it can use to
            // ask for text.
            var mvModel = new MvModel(new InputBoxDialog(), this);
            var passwort = "";
            // passwort comes back by ref with the password the file was read with; it is kept in
            // the tab so that Speichern writes the file with the same password.
            var tbsModel = mvModel.LadeDateiInModel(pfad, ref passwort);
            if (tbsModel == null) return false;
            // The TreeViewProperty in the tree's Tag holds the file info; NummeriereTabs later
            // fills its Index and MenueUntereintraege.
            var tab = new DateiTab
            {
                Pfad = pfad, Passwort = passwort, MvModel = mvModel,
                TabPage = new TabPage(Path.GetFileName(pfad)),
                TreeView = new TreeView { Dock = DockStyle.Fill, HideSelection = false, Tag = new TreeViewProperty { TBSFileInfo = tbsModel.TbsFileInfo } }
            };
            // First the tree and node table are filled from the loaded model, then the model is
            // brought in line with that tree, so both agree from the start.
            mvModel.ModelToTreeView(tbsModel, tab.TreeView, tab.HtTbsZusatzInfo);
            mvModel.UpdateModelFromTreeView(tab.TreeView, tab.HtTbsZusatzInfo);
            tab.TreeView.AfterSelect += (s, e) => ZeigeText(e.Node);
            tab.TreeView.NodeMouseClick += (s, e) =>
            {
                // Only group nodes, those with children, get the context menu; its Baustein is
                // found by the guid stored in the node's Tag.
                if (e.Button == MouseButtons.Right && e.Node.Nodes.Count > 0)
                    new KontextMenueTbs(mvModel.HoleBausteinAusGuid(e.Node.Tag.ToString())).Show(tab.TreeView, e.Location);
            };
            tab.TabPage.Controls.Add(tab.TreeView);
            // The tab goes into _tabs before its page is selected, because selecting fires
            // SelectedIndexChanged, which looks the page up in _tabs through AktuellerTab.
            _tabs.Add(tab);
            _tabControl.TabPages.Add(tab.TabPage);
            _tabControl.SelectedTab = tab.TabPage;
            // Renumbers after adding; from two open files on, each file gets its own submenu.
            NummeriereTabs();
            return true;
        }

        /// <summary>
        /// Shows the node's text (RTF when it is RTF); edits go back into its KnotenZusatzInfo.
        /// The model is brought up to date with the tree whenever the selection changes, but not
        /// while a move rebuilds the tree from the model.
        /// </summary>
        private void ZeigeText(TreeNode node)
        {
            var tab = AktuellerTab;
            // Model and tree are synced on each selection change, so the model holds the tree's
            // latest state before another node is shown.
            if (!_verschiebt) tab?.MvModel.UpdateModelFromTreeView(tab.TreeView, tab.HtTbsZusatzInfo);
            // Cleared before the text is replaced: setting Rtf or Text fires TextChanged, which
            // would otherwise write the new node's text into the node shown before.
            _angezeigt = null;
            // The node's Tag is its key in the tab's node table; a node without Tag, or with no
            // entry, shows an empty text.
            var kzi = node?.Tag == null ? null : tab?.HtTbsZusatzInfo[node.Tag] as KnotenZusatzInfo;
            if (kzi != null && kzi.RtfFormat) _text.Rtf = kzi.Beschreibung;
            else _text.Text = kzi?.Beschreibung ?? "";
            _angezeigt = kzi;
        }

        /// <summary>
        /// Opens the placeholder editor for the placeholder at the cursor (if it has one) and
        /// writes its result back in place; Cancel leaves the text as it was.
        /// </summary>
        public void BearbeitePlatzhalter()
        {
            if (_angezeigt == null) return;
            var makros = new MakroManagerV2().BuildAllMacrosFromText(AngezeigterText(), out var falsche);
            // Converts the 0-based caret to a 1-based position. The Select below starts at
            // MacroPosition - 1, so MacroPosition is the 1-based position of "{". For "ab{#Datum}"
            // that is 3, the placeholder has 5 + 3 = 8 characters, and caret positions 2 to 10
            // match, up to just after "}".
            var cursor = _text.SelectionStart + 1;
            // Invalid placeholders can be edited too, if they have an editor; the first match is
            // taken.
            var makro = makros.Concat(falsche).FirstOrDefault(m => m.HasEditorForm && cursor >= m.MacroPosition && cursor <= m.MacroPosition + m.MacroText.Length + 3);
            if (makro == null) return;
            using (var editor = new MacroEditor())
            {
                editor.InitEditor(makro);
                editor.ShowDialog(this);
                // A null EditorResult means Cancel; the text stays as it was.
                if (editor.EditorResult == null) return;
                // Replaces the whole "{#...}", that is MacroText plus the three characters "{",
                // "#" and "}", with the editor's new text.
                _text.Select(makro.MacroPosition - 1, makro.MacroText.Length + 3);
                // Going through SelectedText fires TextChanged, so the change reaches the node as
                // well.
                _text.SelectedText = "{#" + editor.EditorResult.ToMacroText(makro.MacroType) + "}";
            }
        }

        /// <summary>
        /// The unknown and invalid placeholders of the shown text, one a line with position.
        /// </summary>
        public string PruefePlatzhalter()
        {
            if (_angezeigt == null) return "";
            new MakroManagerV2().BuildAllMacrosFromText(AngezeigterText(), out var falsche);
            // Sorted by position, so the lines follow the text; with no invalid placeholder, a
            // single all-clear line is returned.
            return falsche.Any()
                ? string.Join(Environment.NewLine, falsche.OrderBy(m => m.MacroPosition).Select(m => "Position " + m.MacroPosition + ": {#" + m.MacroText + "}"))
                : "Alle Platzhalter sind in Ordnung.";
        }

        /// <summary>
        /// The shown text, so that placeholder positions are those of the text box.
        /// </summary>
        private IncludeRequest AngezeigterText()
        {
            // Reads the text box rather than the stored Beschreibung, so the positions match the
            // text box even before the latest edit is stored.
            return new IncludeRequest { Text = _angezeigt.RtfFormat ? _text.Rtf : _text.Text, FormatRTF = _angezeigt.RtfFormat };
        }

        private void NummeriereTabs()
        {
            // Index is the tab's position in _tabs. With two tabs they get 0 and 1, both with
            // submenus; after one closes, the other gets 0 and no submenu.
            for (var i = 0; i < _tabs.Count; i++)
            {
                var property = (TreeViewProperty)_tabs[i].TreeView.Tag;
                property.Index = i;
                property.MenueUntereintraege = _tabs.Count > 1;
            }
        }

        private MenuStrip ErstelleMenue()
        {
            var menu = new MenuStrip();
            var datei = new ToolStripMenuItem("Datei");
            datei.DropDownItems.AddRange(new ToolStripItem[]
            {
                Eintrag("öffnenToolStripMenuItem", "Öffnen...", Oeffnen),
                Eintrag("speichernToolStripMenuItem", "Speichern", () => Speichern(false)),
                Eintrag("speichernAlsToolStripMenuItem", "Speichern unter...", () => Speichern(true)),
                Eintrag("kennwortToolStripMenuItem", "Kennwort...", Kennwort),
                Eintrag("importBoxToolStripMenuItem", "Importieren...", Importieren),
                Eintrag("cloudToolStripMenuItem", "Cloud...", OeffneCloud),
                Eintrag("schliessenToolStripMenuItem", "Schließen", Schliessen),
                Eintrag("beendenToolStripMenuItem", "Beenden", () => BeendeAnwendung(this))
            });
            var bearbeiten = new ToolStripMenuItem("Bearbeiten");
            bearbeiten.DropDownItems.AddRange(new ToolStripItem[]
            {
                Eintrag("elementNachObenToolStripMenuItem", "Nach oben", () => Verschiebe(Bewegung.Oben)),
                Eintrag("elementNachUntenToolStripMenuItem", "Nach unten", () => Verschiebe(Bewegung.Unten)),
                Eintrag("elementHoeherToolStripMenuItem", "Eine Ebene höher", () => Verschiebe(Bewegung.Hoeher)),
                Eintrag("elementTieferToolStripMenuItem", "Eine Ebene tiefer", () => Verschiebe(Bewegung.Tiefer))
            });
            var schnellsuche = Eintrag("schnellsucheToolStripMenuItem", "Schnellsuche", OeffneSchnellsuche);
            var hilfe = new ToolStripMenuItem("?");
            hilfe.DropDownItems.Add(Eintrag("infoToolStripMenuItem", "Info", EinblendenInfoFenster));
            menu.Items.AddRange(new ToolStripItem[] { datei, bearbeiten, schnellsuche, hilfe });
            return menu;
        }

        /// <summary>
        /// Wraps a parameterless action as a menu item's Click handler; the Name given is the
        /// item's Name.
        /// </summary>
        private static ToolStripMenuItem Eintrag(string name, string text, Action aktion)
        {
            var item = new ToolStripMenuItem(text) { Name = name };
            item.Click += (s, e) => aktion();
            return item;
        }

        private void Oeffnen()
        {
            using (var dialog = new OpenFileDialog { Filter = "Textbausteine (*.xml;*.tbs)|*.xml;*.tbs|Alle Dateien|*.*" })
                if (dialog.ShowDialog(this) == DialogResult.OK) OeffneDatei(dialog.FileName);
        }

        /// <summary>
        /// Saves the current file with its password (none: plain XML); "unter" asks for a path.
        /// </summary>
        private void Speichern(bool unter)
        {
            var tab = AktuellerTab;
            if (tab == null) return;
            if (unter)
                using (var dialog = new SaveFileDialog { Filter = "Textbausteine (*.xml;*.tbs)|*.xml;*.tbs|Alle Dateien|*.*", FileName = tab.Pfad })
                {
                    // Cancel leaves the path as it was and saves nothing.
                    if (dialog.ShowDialog(this) != DialogResult.OK) return;
                    tab.Pfad = dialog.FileName;
                    // The tab title follows the new file name; the model is then written to the
                    // new path.
                    tab.TabPage.Text = Path.GetFileName(tab.Pfad);
                }
            // Writes the tree and node table of the tab with the password it holds; Kennwort sets
            // that password.
            tab.MvModel.SpeicherInDatei(tab.TreeView, tab.HtTbsZusatzInfo, tab.Pfad, tab.Passwort);
        }

        /// <summary>
        /// Sets the password the current file is saved with; empty saves it without one.
        /// </summary>
        private void Kennwort()
        {
            var tab = AktuellerTab;
            if (tab == null) return;
            using (var dialog = new InputBoxDialog { FormPrompt = "Kennwort (leer: ohne Kennwort):", FormCaption = "Kennwort" })
                if (dialog.ShowDialog(this) == DialogResult.OK) tab.Passwort = dialog.InputResponse;
        }

        /// <summary>
        /// Imports a TXT file (asking for its separator) or a saved snippet file into the current tab.
        /// </summary>
        private void Importieren()
        {
            var tab = AktuellerTab;
            if (tab == null) return;
            using (var dialog = new OpenFileDialog { Filter = "Textdatei (*.txt)|*.txt|Textbausteine (*.xml;*.tbs)|*.xml;*.tbs" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                // The extension is compared in lower case, so ".TXT" counts as text as well; any
                // other extension is read as a snippet file.
                if (Path.GetExtension(dialog.FileName).ToLower() == ".txt")
                    using (var trenner = new InputBoxDialog { FormPrompt = "Trennzeichen:", FormCaption = "Import", DefaultValue = ";" })
                    {
                        // Cancel or an empty answer stops the import; only the first character is
                        // used, so "; " splits on ';'.
                        if (trenner.ShowDialog(this) != DialogResult.OK || trenner.InputResponse == "") return;
                        tab.MvModel.ImportTxtDateiInTreeView(tab.TreeView, tab.HtTbsZusatzInfo, dialog.FileName, trenner.InputResponse[0]);
                    }
                else
                    tab.MvModel.ImportXmlDateiInTreeView(tab.TreeView, tab.HtTbsZusatzInfo, dialog.FileName);
            }
            // The import only changes the tree, so the model is synced with it afterwards.
            tab.MvModel.UpdateModelFromTreeView(tab.TreeView, tab.HtTbsZusatzInfo);
        }

        /// <summary>
        /// The cloud dialog for the current file, when the helper lies in AddIns/GDrive.
        /// </summary>
        public void OeffneCloud()
        {
            var tab = AktuellerTab;
            // Does nothing without an open tab or when the helper cannot be found.
            if (tab == null || !GDrive.IsGDriveAvaible()) return;
            // The file and the credentials from the settings are put on GDrive before the dialog
            // opens.
            GDrive.Datei = tab.Pfad;
            GDrive.AnwendungsId = V.MEinstellungen.HoleEinstell<string>(Einstellung.GDrive);
            GDrive.AnwendungsKw = V.MEinstellungen.HoleEinstell<string>(Einstellung.GDriveKW);
            using (var dialog = new ShowGDriveMessage(tab.Pfad))
                dialog.ShowDialog(this);
        }

        /// <summary>
        /// Shows the quick search window; one at a time.
        /// </summary>
        public void OeffneSchnellsuche()
        {
            // A closed window is disposed, so a new one is made then; otherwise the open one is
            // brought to the front.
            var uebersicht = Uebersicht.InstanceForm == null || Uebersicht.InstanceForm.IsDisposed ? new Uebersicht() : Uebersicht.InstanceForm;
            uebersicht.Show();
            uebersicht.Activate();
        }

        private void Verschiebe(Bewegung richtung)
        {
            var tab = AktuellerTab;
            _verschiebt = true;
            // The flag keeps ZeigeText from syncing the model from a tree that is being rebuilt;
            // finally clears it even if the move throws.
            try { tab?.MvModel.VerschiebeNodeImTreeview(tab.TreeView, tab.HtTbsZusatzInfo, tab.TreeView.SelectedNode, richtung); }
            finally { _verschiebt = false; }
        }

        private void Schliessen()
        {
            var tab = AktuellerTab;
            if (tab == null) return;
            // The tab leaves _tabs before its page is removed, so any selection change during the
            // removal only finds tabs that are still open.
            _tabs.Remove(tab);
            _tabControl.TabPages.Remove(tab.TabPage);
            NummeriereTabs();
            // Shows the node of the tab that is now selected, or clears the text box when no tab
            // is left.
            ZeigeText(AktuellerTab?.TreeView.SelectedNode);
        }

        /// <summary>
        /// With ClipVerwenden the window joins the clipboard viewer chain, so that each new
        /// clipboard text reaches the clipboard list.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            // Joining needs the window handle, so it happens here and not in the constructor.
            base.OnHandleCreated(e);
            if (V.MEinstellungen.HoleEinstell<bool>(Einstellung.ClipVerwenden))
                _naechsterClipViewer = ClipBoardViewer.SetClipboardViewer(Handle);
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_DRAWCLIPBOARD:
                    // Only text is recorded; the message is then passed on, so that the other
                    // viewers in the chain get it too.
                    if (Clipboard.ContainsText()) ClipBoardViewer.AddEintrag(Clipboard.GetText());
                    ClipBoardViewer.SendMessage(_naechsterClipViewer, m.Msg, m.WParam, m.LParam);
                    break;
                case WM_CHANGECBCHAIN:
                    // WParam is the window leaving the chain and LParam its successor. If our own
                    // next window leaves, we link to its successor; otherwise the message is
                    // passed on.
                    if (m.WParam == _naechsterClipViewer) _naechsterClipViewer = m.LParam;
                    else ClipBoardViewer.SendMessage(_naechsterClipViewer, m.Msg, m.WParam, m.LParam);
                    break;
                default:
                    // All other messages go to the normal handling; the two clipboard messages
                    // above do not reach it.
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Closing the window only hides it; the program stays in the tray until "Beenden".
        /// When the program ends, the tray icon goes too (Mono's shutdown can hang on a shown one).
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only closing by the user is turned into hiding. Application.Exit, as in
            // BeendeAnwendung, and other reasons close the window and remove the tray icon.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            else _notifyIcon.Visible = false;
            base.OnFormClosing(e);
        }
    }
}
