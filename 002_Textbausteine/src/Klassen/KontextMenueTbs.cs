/*
 * Context menu built from the child nodes of an XML document's root, from a node's children, from
 * a node list, or from a Baustein's child Bausteine. Building and click handling are delegated to
 * inherited methods.
 */
using System;
using System.Xml;
using Textbausteine.Model.XML;

namespace Textbausteine.Klassen
{
    using System.Windows.Forms;

    //Normaler Menü-Kontext von Tray-Icon
    class KontextMenueTbs : ATrayMenuTbs
    {
        public KontextMenueTbs(XmlDocument xmlDoc)
        {
            ShowImageMargin = false;
            // Throws if the document has no root element.
            ErstelleMenuAusXmlDoc(xmlDoc.DocumentElement.ChildNodes);
        }

        public KontextMenueTbs(XmlNode xmlNode)
        {
            ShowImageMargin = false;
            ErstelleMenuAusXmlDoc(xmlNode.ChildNodes);
        }

        public KontextMenueTbs(Baustein baustein)
        {
            ShowImageMargin = false;
            ErstelleMenuAusBausteine(baustein.Bausteine);
        }

        public KontextMenueTbs(XmlNodeList xmlNodeList)
        {
            ShowImageMargin = false;
            ErstelleMenuAusXmlDoc(xmlNodeList);
        }

        protected override void ItemClick(object sender, EventArgs e)
        {
            HandleItemClick(sender);
        }
    }
}
