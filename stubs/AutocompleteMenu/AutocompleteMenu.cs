// Stand-in for the autocomplete drop-down library that the quick search window (Forms/Uebersicht)
// was written against; no package of it is served here. Written from Uebersicht's calls only:
// it filters its items by what is typed in the target TextBox, lists them in columns with their
// images below the box, and raises Hovered and Selected.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Textbausteien.TP.AutocompleteMenuNS
{
    public enum SearchType
    {
        /// <summary>An item matches when one of its columns holds the typed text.</summary>
        MultiColumnBeschreibung
    }

    public class MulticolumnAutocompleteItem
    {
        public MulticolumnAutocompleteItem(string[] menuTextByColumns, string insertingText, bool compareBySubstring, bool ignoreCase)
        {
            MenuTextByColumns = menuTextByColumns;
            Text = insertingText;
            CompareBySubstring = compareBySubstring;
            IgnoreCase = ignoreCase;
        }

        public string[] MenuTextByColumns { get; }
        public string Text { get; }
        public bool CompareBySubstring { get; }
        public bool IgnoreCase { get; }
        public int[] ColumnWidth { get; set; }
        public int ImageIndex { get; set; } = -1;
        public string ToolTipTitle { get; set; }
        public string ToolTipText { get; set; }

        public bool Passt(string fragment)
        {
            var vergleich = IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return MenuTextByColumns.Any(c => c != null &&
                (CompareBySubstring ? c.IndexOf(fragment, vergleich) >= 0 : c.StartsWith(fragment, vergleich)));
        }
    }

    public class HoveredEventArgs : EventArgs
    {
        public MulticolumnAutocompleteItem Item { get; set; }
    }

    public class SelectedEventArgs : EventArgs
    {
        public MulticolumnAutocompleteItem Item { get; set; }
    }

    public class AutocompleteMenu
    {
        private List<MulticolumnAutocompleteItem> _items = new List<MulticolumnAutocompleteItem>();
        private readonly Form _popup = new Form
        {
            FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, TopMost = true
        };
        private readonly ListView _liste = new ListView
        {
            View = View.Details, HeaderStyle = ColumnHeaderStyle.None, FullRowSelect = true, MultiSelect = false, Dock = DockStyle.Fill
        };
        private readonly ToolTip _toolTip = new ToolTip();
        private Control _target;
        private ListViewItem _hovered;

        public AutocompleteMenu()
        {
            _popup.Controls.Add(_liste);
            _liste.MouseMove += (s, e) => Hover(_liste.GetItemAt(e.X, e.Y));
            _liste.MouseClick += (s, e) => Waehle(_liste.GetItemAt(e.X, e.Y));
            _liste.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Waehle(_liste.FocusedItem); };
        }

        public event EventHandler<HoveredEventArgs> Hovered;
        public event EventHandler<SelectedEventArgs> Selected;

        public Size MaximumSize { get; set; } = new Size(180, 200);
        public Font Font { get => _liste.Font; set => _liste.Font = value; }
        public ImageList ImageList { get => _liste.SmallImageList; set => _liste.SmallImageList = value; }
        public object TargetControlWrapper { get; set; }
        public int MinFragmentLength { get; set; } = 2;
        public SearchType SearchTyp { get; set; }

        /// <summary>All items, as they were set; the drop-down shows those that match the text of the target box.</summary>
        public MulticolumnAutocompleteItem[] Items
        {
            get => _items.ToArray();
            set => SetAutocompleteItems(value ?? new MulticolumnAutocompleteItem[0]);
        }

        public void SetAutocompleteItems(IEnumerable<MulticolumnAutocompleteItem> items)
        {
            _items = items.ToList();
            Filtere(_target?.Text ?? "", true);
        }

        public void AddItem(MulticolumnAutocompleteItem item)
        {
            _items.Add(item);
            Filtere(_target?.Text ?? "", true);
        }

        /// <summary>
        /// Shows the matching items below target; forced shows all items while fewer than
        /// MinFragmentLength characters are typed.
        /// </summary>
        public void Show(Control target, bool forced)
        {
            if (_target != target)
            {
                if (_target != null) { _target.TextChanged -= TextGeaendert; _target.KeyDown -= TasteGedrueckt; }
                _target = target;
                _target.TextChanged += TextGeaendert;
                _target.KeyDown += TasteGedrueckt;
                var form = target.FindForm();
                if (form != null) form.VisibleChanged += (s, e) => { if (!form.Visible) Verstecke(); };
            }
            // The fragment is the whole text of the target box in this stub, while the library
            // takes only the word around the caret, matched by its search pattern.
            Filtere(target.Text, forced);
            if (_liste.Items.Count == 0 || !target.IsHandleCreated || !target.Visible)
            {
                Verstecke();
                return;
            }
            _popup.Location = target.PointToScreen(new Point(0, target.Height));
            _popup.Size = new Size(MaximumSize.Width, Math.Min(MaximumSize.Height, _liste.Items.Count * 18 + 4));
            if (!_popup.Visible) _popup.Show(target.FindForm());
            target.Focus();
        }

        private void TextGeaendert(object sender, EventArgs e)
        {
            Show(_target, false);
        }

        private void TasteGedrueckt(object sender, KeyEventArgs e)
        {
            if (!_popup.Visible || _liste.Items.Count == 0) return;
            var index = _liste.SelectedIndices.Count > 0 ? _liste.SelectedIndices[0] : -1;
            if (e.KeyCode == Keys.Down) index = Math.Min(index + 1, _liste.Items.Count - 1);
            else if (e.KeyCode == Keys.Up) index = Math.Max(index - 1, 0);
            else if (e.KeyCode == Keys.Enter && index >= 0) { Waehle(_liste.Items[index]); e.Handled = true; return; }
            else if (e.KeyCode == Keys.Escape) { Verstecke(); return; }
            else return;
            _liste.Items[index].Selected = true;
            _liste.EnsureVisible(index);
            Hover(_liste.Items[index]);
            e.Handled = true;
        }

        private void Filtere(string fragment, bool forced)
        {
            var treffer = fragment.Length < MinFragmentLength
                ? (forced ? _items : new List<MulticolumnAutocompleteItem>())
                : _items.Where(i => i.Passt(fragment)).ToList();
            _liste.BeginUpdate();
            _liste.Items.Clear();
            _liste.Columns.Clear();
            var breiten = treffer.FirstOrDefault()?.ColumnWidth ?? new[] { MaximumSize.Width };
            foreach (var breite in breiten) _liste.Columns.Add("", breite);
            foreach (var item in treffer)
                _liste.Items.Add(new ListViewItem(item.MenuTextByColumns, item.ImageIndex) { Tag = item });
            _liste.EndUpdate();
            _hovered = null;
            if (treffer.Count == 0) Verstecke();
        }

        private void Hover(ListViewItem zeile)
        {
            if (zeile == null || zeile == _hovered) return;
            _hovered = zeile;
            var item = (MulticolumnAutocompleteItem)zeile.Tag;
            Hovered?.Invoke(this, new HoveredEventArgs { Item = item });
            _toolTip.ToolTipTitle = item.ToolTipTitle ?? "";
            _toolTip.Show(item.ToolTipText ?? "", _liste, zeile.Bounds.Right, zeile.Bounds.Top);
        }

        private void Verstecke()
        {
            _toolTip.Hide(_liste);
            _popup.Hide();
        }

        /// <summary>
        /// Choosing a row here only hides the drop-down and raises Selected; the library also
        /// writes the item's text into the target box in place of the fragment, which this stub
        /// never does.
        /// </summary>
        private void Waehle(ListViewItem zeile)
        {
            if (zeile == null) return;
            Verstecke();
            Selected?.Invoke(this, new SelectedEventArgs { Item = (MulticolumnAutocompleteItem)zeile.Tag });
        }
    }
}
