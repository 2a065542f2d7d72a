/*
 * Builds the tray icon's right-click menu from the open tree views and the main form, which must
 * be a FrmMain. Items are ordered headers first, then tree-view entries, then the footer.
 * UpdateTrayMenu clears and rebuilds everything from the form's OpenTreeViews. Changed settings,
 * new clipboard texts and the pause state therefore show up only after a rebuild. The clipboard
 * submenu is filled at build time, while the recently-used submenu starts with a placeholder that
 * is filled on hover. In both submenus, Ctrl+C copies the selected entry to the clipboard as plain
 * text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Textbausteine.Forms;
using Textbausteine.Model.Treeview;

namespace Textbausteine.Klassen
{
    //Kontext bei Rechtsklick auf TrayIcon
    class TrayMenuTbs : ATrayMenuTbs
    {
        public void UpdateTrayMenu()
        {
            var ltv = ((FrmMain)HauptForm).OpenTreeViews;
            // Clearing first stops a rebuild from appending a second set of items.
            Items.Clear();
            CreateTrayMenu(ltv);
        }
        private void CreateTrayMenu(List<TreeView> ltv)
        {
            if (V.MEinstellungen.HoleEinstell<bool>(Einstellung.HistorieVerwenden))
                ErstelleMenueStripKopf();
            if (V.MEinstellungen.HoleEinstell<bool>(Einstellung.ClipVerwenden))
                ErstelleMenueStripKopfClip();
            ErstelleMenuAusTreeView(ref ltv);
            ErstelleMenueStripFuss();
        }
        public TrayMenuTbs(List<TreeView> treeviews, Form myform)
        {
            HauptForm = myform;
            ShowImageMargin = false;
            // The check margin is what makes the Pausieren check mark visible.
            ShowCheckMargin = true;
            CreateTrayMenu(treeviews);
            // Subscribed here rather than in CreateTrayMenu, so rebuilding does not attach the
            // handler a second time.
            PreviewKeyDown += PruefeKeyPreviewDown;
        }

        private void ErstelleMenueStripKopf()
        {
            //---Zuletzt verwendet
            var toolStripSeparatorZuletztVerwendet = new ToolStripSeparator
            { Name = @"toolStripSeparator11" };
            var tsmiZuletztVerwendet = new ToolStripMenuItem { Text = @"Zuletzt verwendet" };
            tsmiZuletztVerwendet.MouseEnter += ToolStripMenuItemZuletztVerwendetMouseMove;
            //SubItem für Zuletzt anlegen, wird im MMove-Event aber sofort gelöscht
            var tsmiZuletzt = new ToolStripMenuItem("Bitte warten...");
            tsmiZuletztVerwendet.Tag = CErstelleLetzteMouseMove;
            tsmiZuletztVerwendet.DropDownItems.Add(tsmiZuletzt);
            // Ctrl+C is caught on the opened submenu's own drop-down.
            tsmiZuletztVerwendet.DropDown.KeyDown += OnKeyDownZuletzt;
            Items.Add(tsmiZuletztVerwendet);
            Items.Add(toolStripSeparatorZuletztVerwendet);
        }

        private void ErstelleMenueStripKopfClip()
        {
            //---Clip
            var toolStripSeparatorZwischenAblage = new ToolStripSeparator
            { Name = @"toolStripSeparatorZw" };
            var tsmiZwischen = new ToolStripMenuItem { Text = @"Zwischenablage", Tag = CErstelleLetzteMouseMove };
            // Reads the clipboard list, newest first, at build time; texts added later appear only
            // after UpdateTrayMenu.
            var clipListe = ClipBoardViewer.HoleClipListe();
            foreach (var iClipeintrag in clipListe)
            {
                // The menu shows the shortened Description, while Tag keeps the full text that
                // Ctrl+C copies.
                var tsmiZwischenIntrag = new ToolStripMenuItem { Text = iClipeintrag.Description, Tag = iClipeintrag.DataText};
                tsmiZwischenIntrag.Click += ItemClickFromClip;
                tsmiZwischen.DropDownItems.Add(tsmiZwischenIntrag);
            }

            tsmiZwischen.DropDown.KeyDown += OnKeyDownClip;
            Items.Add(tsmiZwischen);
            Items.Add(toolStripSeparatorZwischenAblage);
        }


        private void ErstelleMenueStripFuss()
        {
            //---beenden
            var toolStripSeparator11 = new ToolStripSeparator
            { Name = @"toolStripSeparator11" };
            var tsmiEinblenden = new ToolStripMenuItem { Text = @"Einblenden" };
            tsmiEinblenden.Click += ToolStripMenuEinblendenClick;
            // The check state and red colour reflect FrmMain.AbfangenPausieren as it was when the
            // menu was built.
            var tsmiPausieren = new ToolStripMenuItem { Text = @"Pausieren", Checked = FrmMain.AbfangenPausieren, ForeColor = FrmMain.AbfangenPausieren ? Color.Red : Color.Black };
            tsmiPausieren.Click += ToolStripMenuPausierenClick;

            var tsmiInfo = new ToolStripMenuItem { Text = @"Info" };
            tsmiInfo.Click += ToolStripMenuInfoClick;
            var tsmiNeuerBaustein = new ToolStripMenuItem { Text = @"Neuer Baustein..." };
            tsmiNeuerBaustein.Click += ToolStripMenuNeuClick;
            var toolStripSeparator12 = new ToolStripSeparator
            { Name = @"toolStripSeparator11" };
            var tsmiBeenden = new ToolStripMenuItem { Text = @"Beenden" };
            tsmiBeenden.Click += ToolStripMenuBeendenClick;

            Items.Add(toolStripSeparator11);
            Items.Add(tsmiNeuerBaustein);
            Items.Add(tsmiEinblenden);
            Items.Add(tsmiPausieren);
            Items.Add(tsmiInfo);
            Items.Add(toolStripSeparator12);
            Items.Add(tsmiBeenden);
        }

        private void ToolStripMenuEinblendenClick(object sender, EventArgs e)
        {
            ((FrmMain)HauptForm).EinblendenHauptfenster();
        }

        private static void ToolStripMenuInfoClick(object sender, EventArgs e)
        {
            FrmMain.EinblendenInfoFenster();
        }
        private void ToolStripMenuPausierenClick(object sender, EventArgs e)
        {
            var menu = sender as ToolStripMenuItem;
            // CheckOnClick is not set, so Checked still shows the build-time state and the new
            // state is its opposite. Example: unchecked means pausing starts, and the next rebuild
            // shows the item checked and red.
            if (menu != null)
                FrmMain.AbfangenPausieren = !menu.Checked;
        }

        private void ToolStripMenuNeuClick(object sender, EventArgs e)
        {
            ((FrmMain)HauptForm).EinblendenHauptfenster();
        }


        private void ToolStripMenuBeendenClick(object sender, EventArgs e)
        {
            FrmMain.BeendeAnwendung(HauptForm);
        }
        #region auf event für Clip
        private void OnKeyDownClip(object sender, KeyEventArgs e)
        {
            // Only Ctrl+C is handled; any other key leaves this handler at once.
            if (e.KeyCode != Keys.C || !e.Control)
                return;

            // Finds the highlighted top-level item, which is the open header, then the highlighted
            // entry in its submenu, and copies that entry's Tag text.
            foreach (var c in Items)
            {
                if (!((ToolStripItem)c).Selected)
                {

                }
                else
                {
                    foreach (var ts in (c as ToolStripMenuItem).DropDownItems)
                    {
                        if (!(ts as ToolStripMenuItem).Selected)
                        {
                        }
                        else
                        {
                            var text = (ts as ToolStripMenuItem).Tag.ToString();
                            Clipboard.SetText(text);
                        }
                    }
                }
            }
        }
        #endregion
        #region auf event für Zuletztverwendet
        private void OnKeyDownZuletzt(object sender, KeyEventArgs e)
        {
            // Besides Ctrl+C, the sender must be the drop-down menu, since its items are read
            // directly.
            if (e.KeyCode != Keys.C || !e.Control || !(sender is ToolStripDropDownMenu))
                return;
            var dropDown = (ToolStripDropDownMenu)sender;
            foreach (var c in dropDown.Items)
            {
                if (!(c as ToolStripItem).Selected)
                {

                }
                else
                {
                    // Recently-used items carry a TreeViewProperty in Tag and the entry's GUID in
                    // Name; together these select the entry in FrmMain's lookup table.
                    var typ = (c as ToolStripItem).Tag as TreeViewProperty;
                    var sGuid = (c as ToolStripItem).Name;

                    // An unknown GUID ends the handler without touching the clipboard.
                    if (!FrmMain.GetHtTbsZusatzInfoTabByIndex(typ).ContainsKey(sGuid))
                        return;
                    KnotenZusatzInfo kzi = (KnotenZusatzInfo)FrmMain.GetHtTbsZusatzInfoTabByIndex(typ)[sGuid];

                    if (kzi.RtfFormat)
                    {
                        // A temporary RichTextBox converts the stored RTF to plain text and is
                        // disposed right after Text is read.
                        var rtb = new RichTextBox { Rtf = kzi.Beschreibung };
                        var sText = rtb.Text;
                        rtb.Dispose();
                        Clipboard.SetText(sText);
                    }
                    else
                        Clipboard.SetText(kzi.Beschreibung);
                }
            }
        }
        #endregion
    }
}
