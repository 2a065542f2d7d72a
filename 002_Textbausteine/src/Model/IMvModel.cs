using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Textbausteine.Model.Treeview;
using Textbausteine.Model.XML;

namespace Textbausteine.Model
{
    /// <summary>
    /// One open snippet file: its model and what the window does with its tree.
    /// </summary>
    public interface IMvModel
    {
        List<Baustein> Bausteine { get; }
        TBSFileInfo TbsFileInfo { get; set; }
        string GetDateiID();
        void SetzeDateiID(string fileID);
        Baustein HoleBausteinAusGuid(string guid);
        Baustein HoleBausteinAusText(string text);
        TbsModel LadeDateiInModel(string path, ref string sPw);
        void ModelToTreeView(TbsModel tbsModel, TreeView treeview, Hashtable tbsZusatzInfo);
        void UpdateModelFromTreeView(TreeView treeView, Hashtable htTbsZusatzInfo);
        bool SpeicherInDatei(TreeView treeView, Hashtable htTbsZusatzInfo, string path, string pw);
        void ImportTxtDateiInTreeView(TreeView treeView, Hashtable htZusatzInfo, string dateiName, char importSeperator);
        bool ImportXmlDateiInTreeView(TreeView treeView, Hashtable htTbsZusatzInfo, string path);
        void VerschiebeNodeImTreeview(TreeView treeView, Hashtable htTbsZusatzInfo, TreeNode selectedTreeNode, Bewegung richtung);
    }

    /// <summary>
    /// The window that holds the open files; SelectedMvModel is the file of the selected tab.
    /// </summary>
    public interface IMVModelsFromFormWrapper
    {
        IMvModel SelectedMvModel { get; }
    }
}
