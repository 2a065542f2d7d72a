/*
 * Shared helpers for the tests. Each snippet file gets its own temporary folder, and the main
 * window is built with its controls created but not shown. Tree content is read as indented title
 * lists. MitDialogen answers modal dialogs from a timer, because the code under test blocks while
 * a dialog is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Textbausteine.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Textbausteine.Tests
{
    /// <summary>
    /// Files and windows for the tests: snippet files in a temporary folder, the main window as
    /// Program starts it, and dialogs answered while they are open.
    /// </summary>
    public static class TestUi
    {
        /// <summary>
        /// RTF text with a bold run. Beispiel embeds it, and SnippetFileTest compares a reopened
        /// snippet against it.
        /// </summary>
        public const string Rtf = @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 Fett {\b Text}\par}";

        /// <summary>
        /// A snippet file with one folder holding two snippets with autotexts, plus an RTF snippet.
        /// The RTF has &amp; escaped so the file stays valid XML.
        /// </summary>
        public static readonly string Beispiel = @"<?xml version=""1.0"" encoding=""utf-8""?>
<ROOT>
  <Baustein value=""Briefe"" guid=""00000000-0000-4000-8000-000000000001"" image=""2"">
    <Baustein value=""Anrede"" guid=""00000000-0000-4000-8000-000000000002"" autotext=""sgdh""><beschreibung>Sehr geehrte Damen und Herren,</beschreibung></Baustein>
    <Baustein value=""Gruss"" guid=""00000000-0000-4000-8000-000000000003"" autotext=""mfg""><beschreibung>Mit freundlichen Grüßen</beschreibung></Baustein>
  </Baustein>
  <Baustein value=""Formatiert"" guid=""00000000-0000-4000-8000-000000000004"" rtfformat=""True""><beschreibung>" + Rtf.Replace("&", "&amp;") + @"</beschreibung></Baustein>
</ROOT>";

        public static string Ordner()
        {
            // A new GUID per call keeps the files of different tests apart, even when they use the
            // same file name.
            var ordner = Path.Combine(Path.GetTempPath(), "tbs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ordner);
            return ordner;
        }

        public static string NeueDatei(string inhalt, string name = "test.xml")
        {
            var pfad = Path.Combine(Ordner(), name);
            File.WriteAllText(pfad, inhalt);
            return pfad;
        }

        public static FrmMain Hauptfenster(params string[] dateien)
        {
            var frm = new FrmMain(dateien);
            // CreateControl creates the window and its controls without showing it.
            frm.CreateControl();
            return frm;
        }

        /// <summary>
        /// The most recently opened tree is the last one.
        /// </summary>
        public static TreeView Baum(FrmMain frm) => frm.OpenTreeViews.Last();

        /// <summary>
        /// Maps each node's Tag to that snippet's KnotenZusatzInfo.
        /// </summary>
        public static Hashtable Tabelle(TreeView tv) => FrmMain.GetHtTbsZusatzInfoTabByIndex((Klassen.TreeViewProperty)tv.Tag);

        /// <summary>Title lines indented by depth, e.g. "Briefe", " Anrede".</summary>
        public static List<string> Titel(TreeNodeCollection nodes, string einzug = "")
        {
            var titel = new List<string>();
            foreach (TreeNode node in nodes)
            {
                titel.Add(einzug + node.Text);
                titel.AddRange(Titel(node.Nodes, einzug + " "));
            }
            return titel;
        }

        /// <summary>
        /// Searches depth-first in display order and takes the first node with that text. First
        /// throws if there is none.
        /// </summary>
        public static TreeNode Knoten(TreeView tv, string titel) => Alle(tv.Nodes).First(n => n.Text == titel);

        static IEnumerable<TreeNode> Alle(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Alle(n.Nodes)));

        /// <summary>
        /// Runs aktion; each dialog that opens meanwhile is handed to antwort, which answers and
        /// closes it. Returns the captions of those dialogs.
        /// </summary>
        public static List<string> MitDialogen(Action aktion, Action<Form> antwort)
        {
            var titel = new List<string>();
            // A Windows Forms timer ticks through the message loop. A modal dialog runs its own
            // loop, so ticks keep coming while aktion waits in ShowDialog.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList copies the list first, because answering closes forms and changes
                // Application.OpenForms. A dialog still open on the next tick is handed over and
                // recorded again.
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    titel.Add(form.Text);
                    antwort(form);
                }
            };
            timer.Start();
            // finally stops the timer even when aktion throws, so it cannot answer the dialogs of
            // a later test.
            try { aktion(); }
            finally { timer.Stop(); }
            return titel;
        }
    }
}
