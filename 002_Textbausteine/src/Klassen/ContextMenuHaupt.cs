/*
 * Builds the right-click menu of the main form. It starts with an optional recently-used header
 * and an optional clipboard header, each added only when its setting is on. Then come the entries
 * built from the given tree views, then a footer with new, show and info items. The constructor's
 * call order fixes the item order in the menu. Both headers start with only a placeholder child,
 * and their content comes from inherited MouseEnter handlers. The form passed in must be a
 * FrmMain, because the show handlers cast it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Textbausteine.Forms;

namespace Textbausteine.Klassen
{
    //Normaler Menü-Kontext am Haupt-Forum
    class ContextMenuHaupt : ATrayMenuTbs
    {
        public ContextMenuHaupt(List<TreeView> treeviews, Form myform)
        {
            HauptForm = myform;
            ShowImageMargin = false;
            if (V.MEinstellungen.HoleEinstell<bool>(Einstellung.HistorieVerwenden))
                ErstelleMenueStripKopf();
            if (V.MEinstellungen.HoleEinstell<bool>(Einstellung.ClipVerwenden))
                ErstelleMenueStripKopfClip();

            ErstelleMenuAusTreeView(ref treeviews);
            ErstelleMenueStripFuss();

            // Key previews for the whole menu go to the inherited PruefeKeyPreviewDown handler.
            PreviewKeyDown+=PruefeKeyPreviewDown;
        }

        private void ErstelleMenueStripKopf()
        {
            //---Zuletzt verwendet
            var toolStripSeparatorZuletztVerwendet = new ToolStripSeparator
            { Name = @"toolStripSeparator11" };
            var tsmiZuletztVerwendet = new ToolStripMenuItem { Text = @"Zuletzt verwendet" };
            tsmiZuletztVerwendet.MouseEnter +=ToolStripMenuItemZuletztVerwendetMouseMove;
            //SubItem für Zuletzt anlegen, wird im MMove-Event aber sofort gelöscht
            var tsmiZuletzt = new ToolStripMenuItem("Bitte warten...");
            tsmiZuletztVerwendet.Tag = CErstelleLetzteMouseMove;
            // A menu item with at least one child opens as a submenu, so the placeholder is needed
            // before any real entries exist.
            tsmiZuletztVerwendet.DropDownItems.Add(tsmiZuletzt);
            Items.Add(tsmiZuletztVerwendet);
            Items.Add(toolStripSeparatorZuletztVerwendet);
        }

        private void ErstelleMenueStripKopfClip()
        {
            //---Zwischenablage
            var toolStripSeparatorZuletztVerwendet = new ToolStripSeparator
            { Name = @"toolStripSeparator11Clip" };
            // Same layout as the recently-used header, but hovering runs the clipboard handler and
            // the separator gets its own name.
            var tsmiZuletztVerwendet = new ToolStripMenuItem { Text = @"Zwischenablage" };
            tsmiZuletztVerwendet.MouseEnter += ToolStripMenuItemClipMouseMove;
            //SubItem für Zwischenablage anlegen, wird im MMove-Event aber sofort gelöscht
            var tsmiZuletzt = new ToolStripMenuItem("Bitte warten...");
            tsmiZuletztVerwendet.Tag = CErstelleLetzteMouseMove;
            tsmiZuletztVerwendet.DropDownItems.Add(tsmiZuletzt);
            Items.Add(tsmiZuletztVerwendet);
            Items.Add(toolStripSeparatorZuletztVerwendet);

        }
        private void ErstelleMenueStripFuss()
        {
            #region beenden
            var toolStripSeparator11 = new ToolStripSeparator
            { Name = @"toolStripSeparator11" };
            var tsmiEinblenden = new ToolStripMenuItem { Text = @"Einblenden" };
            tsmiEinblenden.Click +=ToolStripMenuEinblendenClick;
            var tsmiInfo = new ToolStripMenuItem { Text = @"Info" };
            tsmiInfo.Click += ToolStripMenuInfoClick;
            var tsmiNeuerBaustein = new ToolStripMenuItem { Text = @"Neuer Baustein..." };
            tsmiNeuerBaustein.Click += ToolStripMenuNeuClick;
            #endregion
            Items.Add(toolStripSeparator11);
            Items.Add(tsmiNeuerBaustein);
            Items.Add(tsmiEinblenden);
            Items.Add(tsmiInfo);
        }

        /// <summary>
        /// Throws InvalidCastException if the constructor was given a form that is not a FrmMain.
        /// </summary>
        private void ToolStripMenuEinblendenClick(object sender, EventArgs e)
        {
            ((FrmMain)HauptForm).EinblendenHauptfenster();
        }

        private static void ToolStripMenuInfoClick(object sender, EventArgs e)
        {
            FrmMain.EinblendenInfoFenster();
        }

        /// <summary>
        /// Neuer Baustein only brings up the main window, exactly like Einblenden.
        /// </summary>
        private void ToolStripMenuNeuClick(object sender, EventArgs e)
        {
            ((FrmMain)HauptForm).EinblendenHauptfenster();
        }

        /// <summary>
        /// Menu item clicks are routed to the inherited HandleItemClick, the same way as in the
        /// other menu classes.
        /// </summary>
        protected override void ItemClick(object sender, EventArgs e)
        {
            HandleItemClick(sender);
        }
    }
}
