using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Textbausteine.Forms;
using Textbausteine.Model.Treeview;
using Textbausteine.Model.XML;

namespace Textbausteine.Klassen
{
    /// <summary>
    /// Base of the snippet menus. A snippet item carries the snippet's guid in Name and the
    /// TreeViewProperty of its tree in Tag; a group becomes a submenu.
    /// </summary>
    abstract class ATrayMenuTbs : ContextMenuStrip
    {
        public Form HauptForm { get; set; }

        /// <summary>
        /// Fills the "Zuletzt verwendet" submenu with the history; kept in that item's Tag.
        /// </summary>
        protected readonly Action<ToolStripMenuItem> CErstelleLetzteMouseMove;

        protected ATrayMenuTbs()
        {
            CErstelleLetzteMouseMove = ErstelleLetzte;
        }

        /// <summary>
        /// A snippet item's click; the tray menu keeps this default, the other menus override it.
        /// </summary>
        protected virtual void ItemClick(object sender, EventArgs e)
        {
            HandleItemClick(sender);
        }

        /// <summary>
        /// Inserts the clicked snippet: history first, then its text through TextSender, by
        /// clipboard when it is longer than AnzahlZW.
        /// </summary>
        protected void HandleItemClick(object sender)
        {
            var item = (ToolStripItem)sender;
            var kzi = FrmMain.GetHtTbsZusatzInfoTabByIndex(item.Tag as TreeViewProperty)[item.Name] as KnotenZusatzInfo;
            if (kzi == null) return;
            Historie.AddEintrag(item.Name);
            SendeText(kzi.Beschreibung, kzi.RtfFormat);
        }

        protected void ItemClickFromClip(object sender, EventArgs e)
        {
            SendeText(((ToolStripItem)sender).Tag.ToString(), false);
        }

        private static void SendeText(string text, bool rtf)
        {
            var request = new IncludeRequest { Text = text, FormatRTF = rtf };
            if (text.Length > V.MEinstellungen.HoleEinstell<int>(Einstellung.AnzahlZW))
                TextSender.SendeTextClip(request);
            else
                TextSender.SendeText(request);
        }

        /// <summary>
        /// Lets Ctrl+C reach the KeyDown handlers of the menus.
        /// </summary>
        protected void PruefeKeyPreviewDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C) e.IsInputKey = true;
        }

        protected void ToolStripMenuItemZuletztVerwendetMouseMove(object sender, EventArgs e)
        {
            var item = (ToolStripMenuItem)sender;
            (item.Tag as Action<ToolStripMenuItem>)?.Invoke(item);
        }

        protected void ToolStripMenuItemClipMouseMove(object sender, EventArgs e)
        {
            var item = (ToolStripMenuItem)sender;
            item.DropDownItems.Clear();
            foreach (var clip in ClipBoardViewer.HoleClipListe())
            {
                var eintrag = new ToolStripMenuItem { Text = clip.Description, Tag = clip.DataText };
                eintrag.Click += ItemClickFromClip;
                item.DropDownItems.Add(eintrag);
            }
        }

        private void ErstelleLetzte(ToolStripMenuItem item)
        {
            item.DropDownItems.Clear();
            var tabellen = FrmMain.Instance.OpenTreeViews.Select(tv => (TreeViewProperty)tv.Tag).ToList();
            foreach (var guid in Historie.HoleHistorieListe())
            {
                var property = tabellen.FirstOrDefault(p => FrmMain.GetHtTbsZusatzInfoTabByIndex(p).ContainsKey(guid));
                if (property == null) continue;
                var kzi = (KnotenZusatzInfo)FrmMain.GetHtTbsZusatzInfoTabByIndex(property)[guid];
                item.DropDownItems.Add(NeuesItem(kzi.Inhalt, guid, property));
            }
        }

        private ToolStripMenuItem NeuesItem(string text, string guid, TreeViewProperty property)
        {
            var item = new ToolStripMenuItem { Text = text, Name = guid, Tag = property };
            item.Click += ItemClick;
            return item;
        }

        /// <summary>
        /// The trees of the open files; with MenueUntereintraege a file gets a submenu of its own.
        /// </summary>
        protected void ErstelleMenuAusTreeView(ref List<TreeView> treeviews)
        {
            foreach (var treeView in treeviews)
            {
                var property = (TreeViewProperty)treeView.Tag;
                var ziel = Items;
                if (property.MenueUntereintraege)
                {
                    var datei = new ToolStripMenuItem(System.IO.Path.GetFileNameWithoutExtension(property.TBSFileInfo?.LetzterPfad ?? ""));
                    Items.Add(datei);
                    ziel = datei.DropDownItems;
                }
                ErstelleMenuAusKnoten(treeView.Nodes, ziel, property);
            }
        }

        private void ErstelleMenuAusKnoten(TreeNodeCollection nodes, ToolStripItemCollection ziel, TreeViewProperty property)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count == 0)
                {
                    ziel.Add(NeuesItem(node.Text, node.Tag.ToString(), property));
                    continue;
                }
                var gruppe = new ToolStripMenuItem(node.Text);
                ErstelleMenuAusKnoten(node.Nodes, gruppe.DropDownItems, property);
                ziel.Add(gruppe);
            }
        }

        /// <summary>
        /// Snippets of a saved file's Baustein elements, taken from the current tab's table.
        /// </summary>
        protected void ErstelleMenuAusXmlDoc(XmlNodeList xmlNodeList)
        {
            ErstelleMenuAusXml(xmlNodeList, Items);
        }

        private void ErstelleMenuAusXml(XmlNodeList xmlNodeList, ToolStripItemCollection ziel)
        {
            foreach (var node in xmlNodeList.OfType<XmlElement>().Where(n => n.Name == "Baustein"))
            {
                var kinder = node.SelectNodes("Baustein");
                if (kinder.Count == 0)
                {
                    ziel.Add(NeuesItem(node.GetAttribute("value"), node.GetAttribute("guid"), null));
                    continue;
                }
                var gruppe = new ToolStripMenuItem(node.GetAttribute("value"));
                ErstelleMenuAusXml(kinder, gruppe.DropDownItems);
                ziel.Add(gruppe);
            }
        }

        /// <summary>
        /// Snippets of a group of the current tab.
        /// </summary>
        protected void ErstelleMenuAusBausteine(List<Baustein> bausteine)
        {
            ErstelleMenuAusBausteine(bausteine, Items);
        }

        private void ErstelleMenuAusBausteine(List<Baustein> bausteine, ToolStripItemCollection ziel)
        {
            foreach (var baustein in bausteine)
            {
                if (!baustein.Bausteine.Any())
                {
                    ziel.Add(NeuesItem(baustein.value, baustein.guid, null));
                    continue;
                }
                var gruppe = new ToolStripMenuItem(baustein.value);
                ErstelleMenuAusBausteine(baustein.Bausteine, gruppe.DropDownItems);
                ziel.Add(gruppe);
            }
        }
    }
}
