/*
 * Keeps an in-memory TbsModel of nested Baustein entries in step with a WinForms TreeView and a
 * Hashtable of KnotenZusatzInfo keyed by each node's Tag GUID, and loads, imports and saves that
 * model as plain or Rijndael-encrypted XML. TreeNodeToBaustein turns the tree and table into a
 * Baustein hierarchy, and the ModelToTreeView overloads rebuild nodes and table entries from the
 * model's BausteinArray. Edits such as moving or importing follow one pattern: rebuild the model
 * from the tree, change it, refresh the array form, then redraw the tree. Loading compares the
 * file's first bytes with V.PrefixPw to choose between plain XML and password-checked decryption.
 * Saving first copies the existing file into an "Archiv" folder and trims old copies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using NLog;
using Textbausteine.Klassen.MacroBasic;
using Textbausteine.Model;
using Textbausteine.Model.Services;
using Textbausteine.Model.Treeview;
using Textbausteine.Model.XML;

namespace Textbausteine.Klassen
{
    /// <summary>
    /// Works on the tree through the model held in _tbsModel. The static helpers below resolve the
    /// currently selected model through a wrapper, not through this instance.
    /// </summary>
    public class MvModel :IMvModel
    {
        public static IMvModel _debugMVModel=null;
        
        #region statische Methoden -für Vereinfachung des Codes
        /// <summary>
        /// Static and assigned by every constructor, so all instances and the static helpers share
        /// the wrapper passed to the most recently constructed MvModel.
        /// </summary>
        private static IMVModelsFromFormWrapper _imvModelsFromFormWrapper;
        private static IMvModel CurrentTbsModelFromForm => _imvModelsFromFormWrapper.SelectedMvModel;

        /// <summary>
        /// Delegates the GUID search to whichever model the form wrapper currently reports as
        /// selected.
        /// </summary>
        public static Baustein HoleBausteinFromTag(string bausteinGuid)
        {
            return CurrentTbsModelFromForm.HoleBausteinAusGuid(bausteinGuid);
        }
        /// <summary>
        /// The index argument is not used; the lookup is the same as the single-argument overload.
        /// </summary>
        public static Baustein HoleBausteinFromTag(string bausteinGuid,int index)
        {
            return CurrentTbsModelFromForm.HoleBausteinAusGuid(bausteinGuid);
        }

        /// <summary>
        /// Returns the first Baustein whose value matches exactly, searched in the form's selected
        /// model.
        /// </summary>
        public static Baustein HoleBausteinVonText(string bausteinName)
        {
            return CurrentTbsModelFromForm.HoleBausteinAusText(bausteinName);
        }
        #endregion statische Methoden

        #region private Felder
        /// <summary>
        /// The current model. ImportXmlDateiInTreeView, VerschiebeNodeImTreeview, SpeicherInDatei
        /// and HoleModelAusPwDatei replace it with a new instance. LadeXmlDateiInModel only returns
        /// its result and does not store it here.
        /// </summary>
        private TbsModel _tbsModel = new TbsModel();
        static NLog.Logger Log = LogManager.GetCurrentClassLogger();
        

        /// <summary>
        /// Static like the wrapper, so PWBox always uses the dialog from the last constructed
        /// instance.
        /// </summary>
        private   static IStringDialog _PWdialogService;
        /// <summary>
        /// Set while nodes are rebuilt from a Baustein whose selected flag is "true". If several
        /// are flagged, the last one built wins. VerschiebeNodeImTreeview reselects it after the
        /// redraw.
        /// </summary>
        private TreeNode _treeNodeSelected;
        /// <summary>
        /// Only written by LadeXmlDateiInModel, which parses the file here before deserializing it
        /// a second time.
        /// </summary>
        private XmlDocument _xmlDocument;
        #endregion private Felder

        #region Konstruktor

        public MvModel(IStringDialog pwdialogService, IMVModelsFromFormWrapper imvModelsFromFormWrapper)
        {
            _PWdialogService = pwdialogService;
            _imvModelsFromFormWrapper = imvModelsFromFormWrapper;
        }

        #endregion  Konstruktor

        #region öffentliche Methoden
        public List<Baustein> Bausteine
        {
            // Builds the list lazily from the model on first access when it is still null.
            get
            {
                if (_tbsModel.Bausteine == null) _tbsModel.UpdateBausteineList();
                return _tbsModel.Bausteine;
            }
        }

        public string GetDateiID()
        {
            return _tbsModel?.TbsFileInfo?.DateiIDInternet;   
        }

        /// <summary>
        /// Depth-first, pre-order search: each top-level entry is tested before its subtree, and
        /// the first GUID match wins. A null top-level list is treated as empty, so the result is
        /// null.
        /// </summary>
        public Baustein HoleBausteinAusGuid(string guid)
        {
            foreach (var baustein in _tbsModel.Bausteine ?? new List<Baustein>())
            {
                if (baustein.guid == guid) return baustein;
                var found = HoleBausteinRecusiv(baustein, guid);
                if (found != null) return found;
            }
            return null;
        }
        /// <summary>
        /// Same pre-order search as the GUID lookup, but compares the displayed text (value) with
        /// ordinal string equality.
        /// </summary>
        public Baustein HoleBausteinAusText(string text)
        {
            if (_tbsModel?.Bausteine == null)
            {
                Log.Debug("HoleBausteinAusText: _tbsModel?.Bausteine == null");
                return null;
            }

            foreach (var baustein in _tbsModel.Bausteine)
            {
                if (baustein.value == text) return baustein;
                var found = HoleBausteinAusTextR(baustein, text);
                if (found != null) return found;
            }
            return null;
        }
        public Baustein HoleBausteinFromTagNotStatic(string bausteinGuid)
        {
            return HoleBausteinAusGuid(bausteinGuid);
        }

       



        /// <summary>
        /// Hole XML Model aus TreeView 
        /// </summary>
        /// <param name="treeNodeCollection"></param>
        /// <param name="htTbsZusatzInfo"></param>
        /// <returns></returns>
        public TbsModel HoleModelAusTreeView(TreeNodeCollection treeNodeCollection, Hashtable htTbsZusatzInfo)
        {
            // A throwaway parent Baustein collects the top-level entries, and only its child list
            // is kept. TbsFileInfo is left unset; callers that need it fill it afterwards.
            var tbsModel = new TbsModel();
            var baustein = TreeNodeToBaustein(treeNodeCollection, htTbsZusatzInfo, new Baustein());
            tbsModel.Bausteine = baustein.Bausteine;
            return tbsModel;
        }
        /// <summary>
        /// Reads a text file line by line. Lines without the separator are collected as leading
        /// content, and each line with it creates one new leaf node. The Tag of each new node is a
        /// fresh GUID, which is also its key in htZusatzInfo.
        /// </summary>
        public void ImportTxtDateiInTreeView(TreeView treeView, Hashtable htZusatzInfo, string dateiName, char importSeperator)
        {
            int counterZeile = 0;
             
            try
            {
                using (var sr = new System.IO.StreamReader(dateiName,Encoding.Default))
                {
                    string s;
                    string sInhalt = "";
                    while ((s = sr.ReadLine()) != null)
                    {
                        counterZeile++;
                        // A line with no separator is continuation text. It is added, with a line
                        // break, to the content of the next node that a separated line creates.
                        if (s.Count(i=>i==importSeperator) == 0) sInhalt += s + Environment.NewLine;
                        else
                        {
                            // Padding with five separators makes sure felder[0] to felder[2] exist
                            // even for short lines. For example, "A;B" with ';' becomes
                            // "A;B;;;;;", which splits into "A", "B" and six empty strings.
                            string auffuellung = string.Join("", Enumerable.Repeat(importSeperator, 5));
                            string[] felder = (s + auffuellung).Split(importSeperator);

                            // The second field becomes the node caption, and ImageIndex 1 marks it
                            // as a leaf.
                            TreeNode node = new TreeNode(felder[1]) {Tag = Guid.NewGuid().ToString(), ImageIndex = 1};

                            // Pending continuation lines come first, then the first field of the
                            // current line. For example, "x" then "y;Name;z" gives the text "x", a
                            // blank line, then "y", because sInhalt already ends with a newline.
                            var text = sInhalt == "" ? felder[0] : sInhalt + Environment.NewLine + felder[0];
                            // Compared with the argument order used in ModelToTreeView, the third
                            // field goes to the autotext slot and the collected text to the
                            // description slot, while shortcut and content stay empty.
                            htZusatzInfo.Add(node.Tag.ToString(),
                                new KnotenZusatzInfo(node.Tag.ToString(), "", felder[2],
                                    text, "", DateTime.Now, DateTime.Now, false, TBSType.TBS));
                            // Inserts before the last child of the first top-level node. That node
                            // must exist and have at least one child, or Insert throws and the
                            // catch below reports the line counter.
                            treeView.Nodes[0].Nodes.Insert(treeView.Nodes[0].Nodes.Count - 1, node);
                            sInhalt = "";
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Log.Error($"Fehler beim Lesen des Datensatzes Zeile {counterZeile}:{Environment.NewLine}" + ex);
                MessageBox.Show($"Fehler beim Lesen des Datensatzes Zeile {counterZeile}:{Environment.NewLine}" + ex);
            }
        }
    
        /// <summary>
        /// Merges the Baustein elements of an XML file into the current model, placing them after
        /// the selected node's start or at the end. The work is done by text splicing of two
        /// &lt;ROOT&gt;-wrapped XML strings, after which the result is deserialized and the tree is
        /// redrawn.
        /// </summary>
        public bool ImportXmlDateiInTreeView(TreeView treeView, Hashtable htTbsZusatzInfo, string path)
        {
            XmlDocument importXmlDocument = new XmlDocument();
            XmlDocument resultXmlDocument = new XmlDocument();
            // Syncs _tbsModel with the tree first, so that edits not yet saved are part of the
            // merge.
            UpdateModelFromTreeView(treeView, htTbsZusatzInfo);
            XmlDocument resultXmlDocumentObject = new XmlDocumentSerial();

            // Both documents are brought to the bare <ROOT>...</ROOT> form that the string
            // splicing below expects: the current model, and the Baustein elements of the file.
            _tbsModel.UpdateArrayForSerialization();
            var modelXmlDocument = new XmlDocument();
            using (var writer = modelXmlDocument.CreateNavigator().AppendChild())
                new XmlSerializer(typeof(TbsModel)).Serialize(writer, _tbsModel);
            // "*" keeps every child element of the serialized model's root, so file info and
            // entries are both wrapped in <ROOT>.
            resultXmlDocumentObject.LoadXml(HoleRootXml(modelXmlDocument, "*"));
            importXmlDocument.Load(path);
            // Only the top-level Baustein elements of the imported file are kept, again wrapped in
            // <ROOT>.
            importXmlDocument.LoadXml(HoleRootXml(importXmlDocument, "Baustein"));
            // Gives every imported entry a fresh GUID, so imported entries cannot clash with
            // existing Tags or hashtable keys.
            XMLDokumentGUIDErneuern(importXmlDocument);
            // No selection: cut the 7-character "</ROOT>" from the current XML, append the
            // imported XML without its 6-character "<ROOT>" and 7-character "</ROOT>" (6 + 7 = 13
            // characters removed), then close the root again.
            if (treeView.SelectedNode == null) resultXmlDocument.LoadXml(resultXmlDocumentObject.InnerXml.Substring(0, resultXmlDocumentObject.InnerXml.Length - 7) + importXmlDocument.InnerXml.Substring(6, importXmlDocument.InnerXml.Length - 13) + "</ROOT>");
            else
            {
                string SelektierteTag = treeView.SelectedNode.Tag.ToString();
                // Finds the selected entry's guid attribute in the serialized text. The next
                // "<Baustein" after it is either the entry's first child or the next entry that
                // follows it.
                int tagPosition = resultXmlDocumentObject.InnerXml.IndexOf("guid=\"" + SelektierteTag + "\"");
                int BeginnEinzufuegenderKnoten = resultXmlDocumentObject.InnerXml.IndexOf("<Baustein", tagPosition);
                // No later "<Baustein" means the selected entry is the last one, so the import is
                // appended at the end as in the no-selection case.
                if (BeginnEinzufuegenderKnoten == -1) resultXmlDocument.LoadXml(resultXmlDocumentObject.InnerXml.Substring(0, resultXmlDocumentObject.InnerXml.Length - 7) + importXmlDocument.InnerXml.Substring(6, importXmlDocument.InnerXml.Length - 13) + "</ROOT>");
                else
                    resultXmlDocument.LoadXml(resultXmlDocumentObject.InnerXml.Substring(0, BeginnEinzufuegenderKnoten) + importXmlDocument.InnerXml.Substring(6, importXmlDocument.InnerXml.Length - 13) + resultXmlDocumentObject.InnerXml.Substring(BeginnEinzufuegenderKnoten));
            }
            // The spliced XML replaces the current model entirely, and the tree and hashtable are
            // then rebuilt from it.
            _tbsModel = (TbsModel)new XmlSerializer(typeof(TbsModel)).Deserialize(new XmlNodeReader(resultXmlDocument));
            ModelToTreeView(treeView, htTbsZusatzInfo);
            return true;
        }
        /// <summary>
        /// Detects an encrypted file by comparing its first bytes with V.PrefixPw. It then loads
        /// either the encrypted or the plain form and fills TbsFileInfo from the file system. Any
        /// exception is logged and gives null.
        /// </summary>
        public TbsModel LadeDateiInModel(string path, ref string sPw)
        {
            try
            {
                FileStream fs = File.Open(path, FileMode.Open);
                // Only the prefix-length head of the file is read here; the stream is closed
                // before the real loader opens the file again.
                byte[] bPrefix = new byte[V.PrefixPw.Length];
                var bytesRead = fs.Read(bPrefix, 0, V.PrefixPw.Length);
                fs.Close();
                bool verschluesselt = true;
                bytesRead = 0;
                for (; bytesRead < V.PrefixPw.Length; bytesRead++)
                    if (V.PrefixPw[bytesRead] != bPrefix[bytesRead]) verschluesselt = false;


                TbsModel returnModel;
                if (verschluesselt)
                {
                    // A password is asked for only when the file is encrypted and the caller
                    // supplied none. Because sPw is passed by ref, the caller receives the entered
                    // value for later saves.
                    if (string.IsNullOrEmpty(sPw)) sPw = PWBox("Bitte Kennwort eingeben!", "Eingabe", ""); 
                    returnModel= HoleModelAusPwDatei(path, ref sPw);
                }
                else
                    returnModel = LadeXmlDateiInModel(path);
                if (returnModel == null) return null;
                if (returnModel.TbsFileInfo == null) returnModel.TbsFileInfo = new TBSFileInfo();
                returnModel.TbsFileInfo.InBearbeitung = false;
                // Marks the model as password-protected whenever a non-empty password was used.
                returnModel.TbsFileInfo.Kennwort = (sPw.Length > 0);
                // Only the file name is stored here, while saving stores the full path.
                returnModel.TbsFileInfo.LetzterPfad = Path.GetFileName(path);
                returnModel.TbsFileInfo.AenderZeitDatei = File.GetLastWriteTimeUtc(path);
                // Creation and change dates are only taken from the file system when the file did
                // not already carry them.
                if (!returnModel.TbsFileInfo.ErstellDatum.HasValue)
                    returnModel.TbsFileInfo.ErstellDatum = File.GetCreationTime(path);
                if (!returnModel.TbsFileInfo.AenderDatum.HasValue)
                    returnModel.TbsFileInfo.AenderDatum = File.GetLastWriteTime(path);
                return returnModel;
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Daten von Grundenthaltenen Baustein zu TreeView
        /// </summary>
        /// <param name="tbsModel"></param>
        /// <param name="treeview"></param>
        /// <param name="tbsZusatzInfo"> Datenstruktur wird gelöscht!!!</param>
        public void ModelToTreeView(TbsModel tbsModel, TreeView treeview, Hashtable tbsZusatzInfo)
        {
            // Clears both the tree and the passed hashtable before rebuilding, so every entry
            // afterwards comes from tbsModel.
            treeview.Nodes.Clear();
            if (tbsZusatzInfo == null) tbsZusatzInfo = new Hashtable();
            else
                tbsZusatzInfo.Clear();
            ModelToTreeView(tbsModel.BausteinArray, treeview.Nodes, tbsZusatzInfo);
        }

        /// <summary>
        /// Requires TbsFileInfo to be set on the current model.
        /// </summary>
        public void SetzeDateiID(string fileID)
        {
            _tbsModel.TbsFileInfo.DateiIDInternet =fileID;
        }

        /// <summary>
        /// The old file is archived before being overwritten. The rebuilt model becomes the current
        /// one, and a non-empty password chooses the encrypted format.
        /// </summary>
        public bool SpeicherInDatei(TreeView treeView, Hashtable htTbsZusatzInfo, string path, string pw)
        {
            ArchivBackup(path);
            TbsModel tbsModel = GetAndUpdateTbSModellForSaving(treeView, htTbsZusatzInfo, path);
            _tbsModel = tbsModel;
            return (pw.Length > 0 ? SpeicherInPwDatei(tbsModel, path, pw) : SpeicherInXmlDatei(tbsModel, path));
        }
        /// <summary>
        /// Rebuilds the entry hierarchy from the tree. TbsFileInfo is taken from the tree's Tag
        /// when it is a TreeViewProperty, and becomes null otherwise.
        /// </summary>
        public void UpdateModelFromTreeView(TreeView treeView, Hashtable htTbsZusatzInfo)
        {
            Baustein baustein = new Baustein();
            TreeNodeToBaustein(treeView.Nodes, htTbsZusatzInfo, baustein);
            _tbsModel.Bausteine = baustein.Bausteine;
            _tbsModel.TbsFileInfo = (treeView.Tag as TreeViewProperty)?.TBSFileInfo;
        }

        public TBSFileInfo TbsFileInfo
        {
            get => _tbsModel?.TbsFileInfo;
            set => _tbsModel.TbsFileInfo = value;
        }

        /// <summary>
        /// Moves the node with the given Tag one step within the model: up or down among its
        /// siblings, up to its parent's level, or into the previous sibling. The whole tree is then
        /// rebuilt. The list from HoleBausteineBaumAusGuid is used as the node itself at [0], its
        /// parent at [1] and its grandparent at [2].
        /// </summary>
        public void VerschiebeNodeImTreeview(TreeView treeView, Hashtable htTbsZusatzInfo, TreeNode selectedTreeNode,
            Bewegung richtung)
        {
            if (selectedTreeNode == null)
                return;
            _tbsModel = HoleModelAusTreeView(treeView.Nodes, htTbsZusatzInfo);
            var bausteine = _tbsModel.HoleBausteineBaumAusGuid(selectedTreeNode.Tag.ToString());
            if (bausteine == null) return;
            Baustein currentBaustein = bausteine[0];
            List<Baustein> parentBausteine;
            // With no parent in the list, the node is top-level and its siblings are the model's
            // top-level list.
            if (bausteine.Count > 1) parentBausteine = bausteine[1].Bausteine;
            else parentBausteine = _tbsModel.Bausteine;
            var positionInNeightbors = parentBausteine.IndexOf(currentBaustein);
            var countNeightbors = parentBausteine.Count;
            int newIndex;

            switch (richtung)
            {
                // Moves the node out of its parent and inserts it in the grandparent's level, just
                // before the former parent. A top-level node (list of one) cannot move higher.
                case Bewegung.Hoeher:
                    if (bausteine.Count <= 1) return;
                    parentBausteine = bausteine[1].Bausteine;
                    if (bausteine.Count >= 3)
                    {
                        parentBausteine.RemoveAt(positionInNeightbors);
                        int indexOfparentBaustein = bausteine[2].Bausteine.IndexOf(bausteine[1]);
                        bausteine[2].Bausteine.Insert(indexOfparentBaustein, currentBaustein);
                        // The former parent shows image "1" when it has no children left, and "2"
                        // otherwise.
                        bausteine[1].image = bausteine[1].Bausteine.Count == 0 ? "1" : "2";
                    }
                    else if (bausteine.Count == 2)
                    {
                        parentBausteine.RemoveAt(positionInNeightbors);
                        // The parent is top-level here, so the node is inserted into the model's
                        // top-level list in front of it.
                        var index = _tbsModel.Bausteine.IndexOf(bausteine[1]);
                        _tbsModel.Bausteine.Insert(index, currentBaustein);
                    }
                    break;
                case Bewegung.Oben:
                    // Example: at index 2 the node is removed and inserted at index 1. Index 0
                    // cannot move up.
                    if (positionInNeightbors <= 0) return;
                    newIndex = positionInNeightbors - 1;
                    parentBausteine.RemoveAt(positionInNeightbors);
                    parentBausteine.Insert(newIndex, currentBaustein);
                    break;
                case Bewegung.Tiefer:
                    // Makes the node the first child of its previous sibling. That sibling gets
                    // image "2", the same image the other moves assign to a parent with children.
                    if (positionInNeightbors <= 0) return;
                    parentBausteine.RemoveAt(positionInNeightbors);
                    parentBausteine[positionInNeightbors- 1].Bausteine.Insert(0, currentBaustein);
                    parentBausteine[positionInNeightbors - 1].image = "2";
                    break;
                case Bewegung.Unten:
                    // Example: with 3 siblings, index 2 is already last and returns. Index 1 is
                    // removed and inserted at 2.
                    if (positionInNeightbors + 1 >= countNeightbors) return;
                    newIndex = positionInNeightbors + 1;
                    parentBausteine.RemoveAt(positionInNeightbors);
                    parentBausteine.Insert(newIndex, currentBaustein);
                    break;
            }
            treeView.Nodes.Clear();
            // The redraw reads BausteinArray, so the array must be refreshed from the changed list
            // first. The hashtable is not cleared; the existing entries stay valid because GUIDs
            // are unchanged.
            _tbsModel.UpdateArrayForSerialization();
            ModelToTreeView(_tbsModel.BausteinArray, treeView.Nodes, htTbsZusatzInfo);

            treeView.SelectedNode = _treeNodeSelected;
            treeView.Focus();
        }
        #endregion öffentliche Methoden

        #region private Methoden
        /// <summary>
        /// Copies the file into an "Archiv" subfolder with a timestamp suffix, then deletes all but
        /// the newest copies. The number of copies kept comes from the AnzahlSicherungenBackup
        /// setting, and a value of zero or less disables archiving.
        /// </summary>
        private static void ArchivBackup(string fileToArchiv)
        {
            if (!File.Exists(fileToArchiv)) return;
            if (V.MEinstellungen.HoleEinstell<int>(Einstellung.AnzahlSicherungenBackup) <= 0) return;
            int anzahlSicherungen = V.MEinstellungen.HoleEinstell<int>(Einstellung.AnzahlSicherungenBackup);
            var verzeichnis = new FileInfo(fileToArchiv).Directory;
            var ordnerArchiv = Path.Combine(verzeichnis.FullName, "Archiv");
            if (!Directory.Exists(ordnerArchiv)) Directory.CreateDirectory(ordnerArchiv);

            // The suffix "_yyyy_MM_dd_HH_mm_ss" is always 20 characters long. Sortable by name, it
            // places newer copies after older ones.
            var targetFile = Path.Combine(ordnerArchiv, Path.GetFileNameWithoutExtension(fileToArchiv)) + DateTime.Now.ToString("_yyyy_MM_dd_HH_mm_ss") +
                             Path.GetExtension(fileToArchiv);
            // A second save within the same second would produce the same name, so the older copy
            // is replaced.
            if (File.Exists(targetFile))
                File.Delete(targetFile);

            File.Copy(fileToArchiv, targetFile);

            // Twenty '?' wildcards match exactly the 20-character timestamp. The length check
            // below also drops matches of another length, such as names with a longer suffix.
            var fileFilter = Path.GetFileNameWithoutExtension(fileToArchiv) + new string('?', 20) +
                             Path.GetExtension(fileToArchiv);
            IEnumerable<string> alteSicherungen = Directory
                .GetFiles(ordnerArchiv, fileFilter)
                .Where(c => c.Length == targetFile.Length)
                .OrderByDescending(datei => datei)
                .Skip(anzahlSicherungen);

            foreach (var s in alteSicherungen)
            {
                File.Delete(s);
            }
        }

        /// <summary>
        /// Wraps the outer XML of every child of the document element that matches xpath in a bare
        /// &lt;ROOT&gt; element. The splicing in ImportXmlDateiInTreeView relies on this fixed
        /// wrapper.
        /// </summary>
        private static string HoleRootXml(XmlDocument xmlDocument, string xpath)
        {
            return "<ROOT>" + string.Concat(xmlDocument.DocumentElement.SelectNodes(xpath).Cast<XmlNode>().Select(n => n.OuterXml)) + "</ROOT>";
        }

        /// <summary>
        /// Drives the shared dialog service: it sets the texts, shows the dialog, reads the input
        /// and closes the dialog, in that order.
        /// </summary>
        private static string PWBox(string prompt, string title, string defaultValue)
        {
            _PWdialogService.FormPrompt = prompt;
            _PWdialogService.FormCaption = title;
            _PWdialogService.DefaultValue = defaultValue;
            _PWdialogService.ShowServieDialog();
            var sPw = _PWdialogService.InputResponse;
            _PWdialogService.CloseServieDialog();
            return sPw;
        }

        /// <summary>
        /// Replaces the 36 characters after each guid=" in the document text with a new GUID. Each
        /// pass rewrites InnerXml, and the search resumes one character past the last match, so
        /// each guid attribute is renewed exactly once.
        /// </summary>
        private static void XMLDokumentGUIDErneuern(XmlDocument xmlDocument)
        {
            int i = 0;
            while (xmlDocument.InnerXml.IndexOf("guid=\"", i) != -1)
            {
                i = xmlDocument.InnerXml.IndexOf("guid=\"", i);
                xmlDocument.InnerXml = xmlDocument.InnerXml.Substring(0, i + 6) + Guid.NewGuid() + xmlDocument.InnerXml.Substring((i + 6) + new Guid().ToString().Length);
                i++;
            }
        }

        /// <summary>
        /// Builds the model to be saved from the tree and stamps it with the full path, the current
        /// time and the tree width. The array form is refreshed last, so serialization sees the
        /// rebuilt entries.
        /// </summary>
        private TbsModel GetAndUpdateTbSModellForSaving(TreeView treeView, Hashtable htTbsZusatzInfo, string path)
        {
            TbsModel tbsModel = HoleModelAusTreeView(treeView.Nodes, htTbsZusatzInfo);
            tbsModel.TbsFileInfo = (treeView.Tag as TreeViewProperty)?.TBSFileInfo ?? new TBSFileInfo();
            tbsModel.TbsFileInfo.LetzterPfad = path;
            tbsModel.TbsFileInfo.AenderDatum = DateTime.Now;
            tbsModel.TbsFileInfo.SplitWidth = treeView.Size.Width;
            tbsModel.UpdateArrayForSerialization();
            return tbsModel;
        }

        /// <summary>
        /// The SHA-1 digest is 20 bytes and becomes a 28-character Base64 string. The callers copy
        /// this string into a 32-byte, zero-padded buffer.
        /// </summary>
        private string HashPassword(string Password)
        {
            SHA1Managed sha1 = new SHA1Managed();
            string sHash = Convert.ToBase64String(sha1.ComputeHash(Encoding.UTF8.GetBytes(Password)));
            return sHash;
        }

        /// <summary>
        /// Searches only below the given entry and not the entry itself; each child is checked
        /// before its own subtree.
        /// </summary>
        private Baustein HoleBausteinAusTextR(Baustein baustein, string text)
        {
            if (baustein.Bausteine == null) return null;
            foreach (var b in baustein.Bausteine)
            {
                if (b.value == text) return b;
                var found = HoleBausteinRecusivAusText(b, text);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Recursive part of the GUID search; an entry without child list ends that branch.
        /// </summary>
        private Baustein HoleBausteinRecusiv(Baustein baustein, string guid)
        {
            if (baustein.Bausteine == null) return null;
            foreach (var b in baustein.Bausteine)
            {
                if (b.guid == guid) return b;
                var found = HoleBausteinRecusiv(b, guid);
                if (found != null) return found;
            }
            return null;
        }
        private Baustein HoleBausteinRecusivAusText(Baustein baustein, string text)
        {
            if (baustein.Bausteine == null) return null;
            foreach (var b in baustein.Bausteine)
            {
                if (b.value == text) return b;
                var found = HoleBausteinRecusivAusText(b, text);
                if (found != null) return found;
            }

            return null;
        }

        /// <summary>
        /// Expects the layout written by SpeicherInPwDatei: prefix, 32 bytes of password hash, 16
        /// bytes of IV, then the encrypted XML. A hash mismatch shows a message and returns null;
        /// on success the model also becomes _tbsModel.
        /// </summary>
        private TbsModel HoleModelAusPwDatei(string path, ref string pw)
        {
            string sHash = HashPassword(pw);
            byte[] bKey = new byte[32];
            byte[] bPwHash = new byte[32];

            var converterEncoding = new System.Text.ASCIIEncoding();
            byte[] btmp = converterEncoding.GetBytes(pw);
            // The key is the password's ASCII bytes, cut or zero-padded to 32 bytes. For example,
            // "abc" gives 3 bytes followed by 29 zeros.
            Array.Copy(btmp, bKey, Math.Min(btmp.Length, bKey.Length));
            byte[] bHash = converterEncoding.GetBytes(sHash);
            Array.Copy(bHash, bPwHash, bHash.Length);

            Rijndael rijAlg = Rijndael.Create();

            using (FileStream fsSource = File.Open(path, FileMode.Open))
            {
                // read the prefix
                fsSource.Position = V.PrefixPw.Length;

                // check the hash now
                byte[] bStoredHash = new byte[32];
                int bytesRead = fsSource.Read(bStoredHash, 0, 32);
                bool isHashSame = true;
                bytesRead = 0;
                // Compares the stored hash bytes with the one derived from the entered password,
                // one byte at a time over the loop's bound.
                for (; bytesRead < V.PrefixPw.Length;bytesRead++)
                    if (bStoredHash[bytesRead] != bPwHash[bytesRead]) isHashSame = false;
                if (!isHashSame)
                {
                    MessageBox.Show("Passwort stimmt nicht!", "Fehler");
                    return null;
                }

                // read the iv
                byte[] bIV = new byte[16];
                // The IV is read right after the hash, so the CryptoStream begins at the first
                // encrypted byte.
                bytesRead = fsSource.Read(bIV, 0, 16);

                // lets start
                using (CryptoStream csEncrypted = new CryptoStream(fsSource, rijAlg.CreateDecryptor(bKey, bIV), CryptoStreamMode.Read))
                {
                    XmlSerializer xSerializer = new XmlSerializer(typeof(TbsModel));
                    using (StreamReader sr = new StreamReader(csEncrypted, Encoding.UTF8))
                    {
                        _tbsModel = (xSerializer.Deserialize(sr) as TbsModel);
                        return _tbsModel;
                    }
                }
            }
        }
        /// <summary>
        /// Parses the file into _xmlDocument and then deserializes it through a separate reader.
        /// Any failure gives null instead of an exception.
        /// </summary>
        private TbsModel LadeXmlDateiInModel(string path)
        {
            try
            {
                _xmlDocument = new XmlDocument();
                _xmlDocument.Load(path);
                var reader = XmlReader.Create(path);
                XmlSerializer xSerializer = new XmlSerializer(typeof(TbsModel));
                var returnvalue = xSerializer.Deserialize(reader);
                reader.Close();
                return returnvalue as TbsModel;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Daten von Grundenthaltenen Baustein zu TreeView 
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="ht"></param>
        private void ModelToTreeView(TreeView treeView, Hashtable ht)
        {
            // Uses the current model's BausteinArray, which therefore has to be up to date. The
            // hashtable is not cleared here.
            treeView.Nodes.Clear();
            ModelToTreeView(_tbsModel.BausteinArray, treeView.Nodes, ht);

        }

        /// <summary>
        /// Daten von übergebenen Baustein zu TreeView
        /// </summary>
        /// <param name="bausteine"></param>
        /// <param name="treenodecoll"></param>
        /// <param name="tbsZusatzInfo"> Datenstruktur wird NICHT gelöscht!!!</param>
        private void ModelToTreeView(IEnumerable<Baustein> bausteine, TreeNodeCollection treenodecoll, Hashtable tbsZusatzInfo)
        {
            // Each node is added to its collection only after its subtree is built. Tags fall back
            // to a fresh GUID when an entry has none.
            foreach (Baustein baustein in bausteine)
            {
                TreeNode treeNode = new TreeNode(baustein.value);
                // A missing image defaults to "1", the leaf image used elsewhere in this class.
                treeNode.ImageIndex = int.Parse(baustein.image ?? "1");
                if (baustein.expanded.ToLower() == "true") treeNode.Expand();
                if (baustein.selected != null && baustein.selected.ToLower() == "true") _treeNodeSelected = treeNode;
                treeNode.Tag = !string.IsNullOrEmpty(baustein.guid) ? baustein.guid : Guid.NewGuid().ToString();


                string sKuerzel = baustein.kuerzel ?? "";
                string sAutotext = baustein.autotext ?? "";
                string sBeschreibung = baustein.beschreibung ?? "";
                string sInhalt = baustein.value ?? "";
                bool bRTF = (baustein.rtfformat.ToLower() == "true");
                var bErstellDatum = baustein.ErstelldatumNull;// get the date when the value is filled
                var bAendDatum = baustein.AenderdatumNull; // get the date when the value is filled
                var btbsType = baustein.TBSType; // gettype when the value is filled

                // An existing key is left unchanged, so information already in the table for a
                // GUID is kept and not overwritten from the model.
                if (!tbsZusatzInfo.ContainsKey(treeNode.Tag))
                {
                    tbsZusatzInfo.Add(treeNode.Tag, new KnotenZusatzInfo(treeNode.Tag.ToString(), sKuerzel, sAutotext, sBeschreibung, sInhalt, bErstellDatum, bAendDatum, bRTF, btbsType));
                }

                if (baustein.BausteinArray != null) ModelToTreeView(baustein.BausteinArray, treeNode.Nodes, tbsZusatzInfo);


                treenodecoll.Add(treeNode);
            }


        }
        /// <summary>
        /// Writes the prefix, the 32-byte hash and the IV unencrypted, then the model serialized
        /// through the Rijndael encryptor. The order matches what HoleModelAusPwDatei reads back.
        /// </summary>
        private bool SpeicherInPwDatei(TbsModel tbsModel, string path, string pw)
        {

            string sHash = HashPassword(pw);
            byte[] bKey = new byte[32];
            byte[] bPwHash = new byte[32];


            var converterEncoding = new System.Text.ASCIIEncoding();
            byte[] btmp = converterEncoding.GetBytes(pw);
            Array.Copy(btmp, bKey, Math.Min(btmp.Length, bKey.Length));
            byte[] bHash = converterEncoding.GetBytes(sHash);
            Array.Copy(bHash, bPwHash, bHash.Length);

            Rijndael rijAlg = Rijndael.Create();
            using (FileStream fsEncrypted = File.Open(path, FileMode.Create))
            {
                using (CryptoStream csEncrypted = new CryptoStream(fsEncrypted, rijAlg.CreateEncryptor(bKey, rijAlg.IV), CryptoStreamMode.Write))
                {
                    // These writes go straight to the file stream before any data passes through
                    // the CryptoStream, so the header comes before the ciphertext.
                    fsEncrypted.Write(V.PrefixPw, 0, V.PrefixPw.Length);
                    fsEncrypted.Write(bPwHash, 0, 32);
                    fsEncrypted.Write(rijAlg.IV, 0, 16);

                    XmlSerializer xSerializer = new XmlSerializer(typeof(TbsModel));
                    xSerializer.Serialize(csEncrypted, tbsModel);
                    // Writes the final padded block; without it, the last part of the XML would be
                    // missing from the file.
                    csEncrypted.FlushFinalBlock();
                }
            }
            return true;
        }
        /// <summary>
        /// Serializes the model as UTF-8 XML text to the path, replacing the file.
        /// </summary>
        private bool SpeicherInXmlDatei(TbsModel tbsModel, string path)
        {
            XmlSerializer xSerializer = new XmlSerializer(typeof(TbsModel));
            StreamWriter sw = new StreamWriter(path);
            xSerializer.Serialize(sw, tbsModel);
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Save(sw);
            sw.Close();
            return true;
        }

        /// <summary>
        /// Recursively replaces parentBaustein.Bausteine with entries built from the nodes, in tree
        /// order. Flags are stored as "True"/"False", which the reading code accepts by comparing
        /// lower-case values.
        /// </summary>
        private Baustein TreeNodeToBaustein(TreeNodeCollection treeNodeCollection, Hashtable htTbsZusatzInfo, Baustein parentBaustein)
        {
            MakroManagerV2 makroManager = new MakroManagerV2();
            parentBaustein.Bausteine = new List<Baustein>();
            foreach (TreeNode node in treeNodeCollection)
            {
                Baustein baustein = new Baustein
                {
                    value = node.Text,
                    guid = string.IsNullOrEmpty(node.Tag?.ToString()) ? Guid.NewGuid().ToString() : node.Tag.ToString(),
                    image = node.ImageIndex.ToString(CultureInfo.InvariantCulture),
                    expanded = node.IsExpanded.ToString(),
                    selected = node.IsSelected.ToString()
                };
                // Nodes with no entry in the table keep only text, GUID, image and flags, without
                // shortcut, dates or macros.
                if (node.Tag != null && htTbsZusatzInfo.ContainsKey(node.Tag))
                {
                    KnotenZusatzInfo knotenInfo = (KnotenZusatzInfo)htTbsZusatzInfo[node.Tag];
                    baustein.kuerzel = knotenInfo.Tastenkuerzel;
                    baustein.autotext = knotenInfo.Autotext;
                    baustein.beschreibung = knotenInfo.Beschreibung;
                    baustein.rtfformat = knotenInfo.RtfFormat.ToString();
                    baustein.ErstelldatumNull = knotenInfo.Erstelldatum;
                    baustein.AenderdatumNull = knotenInfo.Aenderdatum;
                    baustein.TBSType = knotenInfo.TbsType;
                    // Macros are parsed from the description text, not from the node caption, and
                    // stored with position, text and name.
                    var bausteinBuilderResultList = makroManager.Instance.BuildMacrosFromText(new IncludeRequest { Text = baustein.beschreibung, FormatRTF = false, CountBackshlash = 0 });
                    var bausteinMakros = new List<Makro>();
                    bausteinBuilderResultList.ForEach(i => bausteinMakros.Add(new Makro
                    {
                        MacroPosition = i.MacroPosition,
                        MacroText = i.MacroText,
                        Name = i.Name
                    }));
                    baustein.Makros = bausteinMakros;
                }

                if (node.Nodes.Count > 0)
                {
                    // Children are converted before the entry is added to its parent, so the
                    // finished entry already holds its whole subtree.
                    TreeNodeToBaustein(node.Nodes, htTbsZusatzInfo, baustein);
                }
                parentBaustein.Bausteine.Add(baustein);
            }
            return parentBaustein;
        }
        #endregion private Methoden



    }

    /// <summary>
    /// Klasse ist nötig, damit das von der Datei abgezogene xml-Document an einen seriealisierbaren Typ übergeben werden kann (er ist serialisierbar!)
    /// </summary>
    [Serializable]
    public class XmlDocumentSerial : XmlDocument
    {
        /// <summary>
        /// Used in ImportXmlDateiInTreeView as the container for the current model's
        /// &lt;ROOT&gt;-wrapped XML before splicing.
        /// </summary>
        public XmlDocumentSerial()
        {
        }
    }
}
