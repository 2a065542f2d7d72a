using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Textbausteine.Model.XML
{
    /// <summary>
    /// A snippet file: its file info and its tree of snippets, saved as a ROOT element holding
    /// Baustein elements.
    /// </summary>
    [XmlRoot("ROOT")]
    public class TbsModel
    {
        public TBSFileInfo TbsFileInfo { get; set; }

        /// <summary>
        /// The serialized form of Bausteine; UpdateArrayForSerialization and UpdateBausteineList
        /// copy the one into the other.
        /// </summary>
        [XmlElement("Baustein")]
        public Baustein[] BausteinArray { get; set; }

        [XmlIgnore]
        public List<Baustein> Bausteine { get; set; }

        public void UpdateBausteineList()
        {
            Bausteine = (BausteinArray ?? new Baustein[0]).ToList();
            Bausteine.ForEach(b => b.UpdateBausteineList());
        }

        public void UpdateArrayForSerialization()
        {
            BausteinArray = (Bausteine ?? new List<Baustein>()).ToArray();
            foreach (var baustein in BausteinArray) baustein.UpdateArrayForSerialization();
        }

        /// <summary>
        /// The snippet with this guid, then its parent, its grandparent and so on up to the top
        /// level; null if no snippet has the guid.
        /// </summary>
        public List<Baustein> HoleBausteineBaumAusGuid(string guid)
        {
            return HoleBausteineBaum(Bausteine ?? new List<Baustein>(), guid);
        }

        private static List<Baustein> HoleBausteineBaum(List<Baustein> bausteine, string guid)
        {
            foreach (var baustein in bausteine)
            {
                if (baustein.guid == guid) return new List<Baustein> { baustein };
                var baum = HoleBausteineBaum(baustein.Bausteine, guid);
                if (baum == null) continue;
                baum.Add(baustein);
                return baum;
            }
            return null;
        }
    }
}
