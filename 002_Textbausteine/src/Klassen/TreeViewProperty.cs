/*
 * Plain property bag holding an index, a boolean flag and a TBSFileInfo, with no logic.
 */
using System.Windows.Forms;
using Textbausteine.Model.XML;

namespace Textbausteine.Klassen
{
    public class TreeViewProperty
    {
        public int Index { get; set; }
        public bool MenueUntereintraege { get; set; }
        public TBSFileInfo TBSFileInfo { get; set; }
    }
}
