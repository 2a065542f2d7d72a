/*
 * Baustein is the XML form of one node of the snippet tree, read and written by XmlSerializer: the
 * short values travel as attributes, the text and dates as elements, and child snippets as nested
 * Baustein elements. Children exist twice, as BausteinArray for the serializer and as the
 * Bausteine list for the program. UpdateBausteineList has to run after deserializing and
 * UpdateArrayForSerialization before serializing, and each of them walks the whole subtree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Textbausteine.Model.XML
{
    /// <summary>
    /// A snippet or a group of snippets as saved in the file. value is the title, beschreibung the
    /// text (RTF when rtfformat is "True").
    /// </summary>
    public class Baustein
    {
        [XmlAttribute] public string value { get; set; }
        [XmlAttribute] public string guid { get; set; }
        [XmlAttribute] public string image { get; set; } = "1";
        [XmlAttribute] public string expanded { get; set; } = "False";
        [XmlAttribute] public string selected { get; set; } = "False";
        [XmlAttribute] public string kuerzel { get; set; }
        [XmlAttribute] public string autotext { get; set; }
        [XmlAttribute] public string rtfformat { get; set; } = "False";
        [XmlAttribute] public TBSType TBSType { get; set; }
        public string beschreibung { get; set; } = "";

        [XmlElement("Erstelldatum")]
        public DateTime? ErstelldatumNull { get; set; }

        [XmlElement("Aenderdatum")]
        public DateTime? AenderdatumNull { get; set; }

        public List<Makro> Makros { get; set; }

        [XmlIgnore]
        public bool Rtfformat
        {
            // "true" in any casing reads as true, while null or any other text reads as false; the
            // setter stores bool.ToString, so the attribute holds "True" or "False".
            get => string.Equals(rtfformat, "true", StringComparison.OrdinalIgnoreCase);
            set => rtfformat = value.ToString();
        }

        [XmlElement("Baustein")]
        public Baustein[] BausteinArray { get; set; }

        [XmlIgnore]
        public List<Baustein> Bausteine { get; set; } = new List<Baustein>();

        public void UpdateBausteineList()
        {
            // A node saved without child elements comes back with a null array, which becomes an
            // empty list here so that the recursion and callers need no null check.
            Bausteine = (BausteinArray ?? new Baustein[0]).ToList();
            Bausteine.ForEach(b => b.UpdateBausteineList());
        }

        public void UpdateArrayForSerialization()
        {
            // Edits made to Bausteine since loading reach the file only through this copy.
            BausteinArray = Bausteine.ToArray();
            foreach (var baustein in BausteinArray) baustein.UpdateArrayForSerialization();
        }
    }

    /// <summary>
    /// A placeholder of a snippet text as saved with the snippet.
    /// </summary>
    public class Makro
    {
        [XmlAttribute] public int MacroPosition { get; set; }
        [XmlAttribute] public string MacroText { get; set; }
        [XmlAttribute] public string Name { get; set; }
    }

    public enum TBSType
    {
        TBS
    }
}
