/*
 * A dialog that lists the entries of the cloud root once it is shown. The user picks an entry and
 * a local file path to load it into. OK only closes when both are set, and then leaves the entry's
 * ID in FileId and the path in DateiInArbeit for the caller to read. Each entry is shown with its
 * "Rechner" property.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PushGdrive;
using Textbausteine.Klassen;

namespace Textbausteine.Forms
{
    /// <summary>
    /// Picks a snippet file in the cloud (GDrive.GetGFiles) and the local path to load it to.
    /// </summary>
    internal class LadeCloud : Form
    {
        private readonly ListBox _dateien = new ListBox { Left = 10, Top = 10, Width = 460, Height = 160 };
        private readonly TextBox _pfad = new TextBox { Left = 10, Top = 180, Width = 380 };

        public LadeCloud()
        {
            Text = "Textbausteine-Datei aus der Cloud laden";
            var auswahl = new Button { Text = "...", Left = 395, Top = 178, Width = 75 };
            auswahl.Click += (s, e) =>
            {
                using (var dialog = new SaveFileDialog { Filter = "Textbausteine (*.xml;*.tbs)|*.xml;*.tbs|Alle Dateien|*.*" })
                    if (dialog.ShowDialog(this) == DialogResult.OK) _pfad.Text = dialog.FileName;
            };
            var ok = new Button { Text = "OK", Left = 314, Top = 215 };
            // The OK button has no DialogResult of its own, so without a selection or a path the
            // click does nothing and the dialog stays open.
            ok.Click += (s, e) =>
            {
                if (!(_dateien.SelectedItem is CloudFileInfo datei) || _pfad.Text == "") return;
                FileId = datei.ID;
                DateiInArbeit = _pfad.Text;
                DialogResult = DialogResult.OK;
            };
            var abbrechen = new Button { Text = "Abbrechen", Left = 395, Top = 215, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { _dateien, _pfad, auswahl, ok, abbrechen });
            CancelButton = abbrechen;
            ClientSize = new System.Drawing.Size(480, 250);
            StartPosition = FormStartPosition.CenterScreen;
            // List items are CloudFileInfo objects, and the Format event builds their text. For
            // example, FileName "a.tbs" with Rechner "PC1" shows "a.tbs (PC1)", and an entry
            // without Properties shows "a.tbs ()".
            _dateien.Format += (s, e) =>
            {
                var datei = (CloudFileInfo)e.ListItem;
                var rechner = datei.Properties != null && datei.Properties.TryGetValue("Rechner", out var r) ? r : "";
                e.Value = datei.FileName + " (" + rechner + ")";
            };
        }

        public string DateiInArbeit { get; set; }
        public string FileId { get; set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The list is loaded after the window is shown; a null root leaves it empty. Only the
            // root's direct entries are listed.
            var root = GDrive.GetGFiles();
            if (root == null) return;
            _dateien.Items.AddRange(root.Files.Cast<object>().ToArray());
        }
    }
}
