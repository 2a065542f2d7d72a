namespace Textbausteine.Forms {
    using System.ComponentModel;
    using System.Diagnostics;
    /// &lt;summary&gt;
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// &lt;/summary&gt;
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Namen hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class frmMain {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal frmMain() {
        }
        /// &lt;summary&gt;
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// &lt;/summary&gt;
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Textbausteine.Forms.frmMain", typeof(frmMain).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        /// &lt;summary&gt;
        ///   Überschreibt die CurrentCulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// &lt;/summary&gt;
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static System.Drawing.Bitmap alphabetischToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("alphabetischToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap änderungenVerwerfenToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("änderungenVerwerfenToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap beendenToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("beendenToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Point contextMenuStripEditor_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("contextMenuStripEditor.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        internal static System.Drawing.Point contextMenuStripTab_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("contextMenuStripTab.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        internal static System.Drawing.Point contextMenuStripTBS_TNA_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("contextMenuStripTBS_TNA.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        internal static System.Drawing.Bitmap datumToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("datumToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap elementLöschenToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("elementLöschenToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap elementNachObenToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("elementNachObenToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap elementNachUntenToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("elementNachUntenToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Point helpProviderTBS_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("helpProviderTBS.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        internal static System.Drawing.Bitmap hilfeToolStripMenuItem1_Image {
            get {
                object obj = ResourceManager.GetObject("hilfeToolStripMenuItem1.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Windows.Forms.ImageListStreamer imageList1_ImageStream {
            get {
                object obj = ResourceManager.GetObject("imageList1.ImageStream", resourceCulture);
                return ((System.Windows.Forms.ImageListStreamer)(obj));
            }
        }
        internal static System.Drawing.Point imageList1_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("imageList1.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        internal static System.Drawing.Bitmap importBoxToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("importBoxToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap infoToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("infoToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap kennwortToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("kennwortToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static bool menuStripTBS_Locked {
            get {
                object obj = ResourceManager.GetObject("menuStripTBS.Locked", resourceCulture);
                return ((bool)(obj));
            }
        }
        internal static System.Drawing.Point menuStripTBS_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("menuStripTBS.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        internal static System.Drawing.Bitmap neueGruppeToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("neueGruppeToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap neuToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("neuToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Icon notifyIconTBS_Icon {
            get {
                object obj = ResourceManager.GetObject("notifyIconTBS.Icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Point notifyIconTBS_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("notifyIconTBS.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        internal static System.Drawing.Icon notifyIconTBSInaktiv_Icon {
            get {
                object obj = ResourceManager.GetObject("notifyIconTBSInaktiv.Icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Point notifyIconTBSInaktiv_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("notifyIconTBSInaktiv.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        internal static System.Drawing.Bitmap öffnenToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("öffnenToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Point openFileDialogImport_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("openFileDialogImport.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        internal static System.Drawing.Point openFileDialogTBS_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("openFileDialogTBS.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        internal static System.Drawing.Bitmap optionenToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("optionenToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Point saveFileDialogNeu_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("saveFileDialogNeu.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        internal static System.Drawing.Point saveFileDialogTBS_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("saveFileDialogTBS.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        internal static System.Drawing.Bitmap schliessenToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("schliessenToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap speichernAlsToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("speichernAlsToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap suchenDatumToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("suchenDatumToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap suchenRueckToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("suchenRueckToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap suchenToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("suchenToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap suchenWeiterToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("suchenWeiterToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap textbausteineAktualisierenToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("textbausteineAktualisierenToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap textSpeichernToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("textSpeichernToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Point timerSendeVerzug_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("timerSendeVerzug.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        internal static System.Drawing.Bitmap zeitToolStripMenuItem_Image {
            get {
                object obj = ResourceManager.GetObject("zeitToolStripMenuItem.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
