using System.Collections;
using System.Windows.Forms;
using Textbausteine.Model;

namespace Textbausteine.KlassenUI
{
    /// <summary>
    /// One open snippet file in the main window: its tab, tree, node table (node Tag to
    /// KnotenZusatzInfo), model, path and password.
    /// </summary>
    public class DateiTab
    {
        public TabPage TabPage { get; set; }
        public TreeView TreeView { get; set; }
        public Hashtable HtTbsZusatzInfo { get; set; } = new Hashtable();
        public IMvModel MvModel { get; set; }
        public string Pfad { get; set; }
        public string Passwort { get; set; } = "";
    }
}
