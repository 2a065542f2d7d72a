using System;
using Textbausteine.Model.XML;

namespace Textbausteine.Model.Treeview
{
    /// <summary>
    /// What a tree node holds besides its title, kept per node Tag (guid) in the tab's table.
    /// </summary>
    public class KnotenZusatzInfo
    {
        public KnotenZusatzInfo(string guid, string tastenkuerzel, string autotext, string beschreibung, string inhalt,
            DateTime? erstelldatum, DateTime? aenderdatum, bool rtfFormat, TBSType tbsType)
        {
            Guid = guid;
            Tastenkuerzel = tastenkuerzel;
            Autotext = autotext;
            Beschreibung = beschreibung;
            Inhalt = inhalt;
            Erstelldatum = erstelldatum;
            Aenderdatum = aenderdatum;
            RtfFormat = rtfFormat;
            TbsType = tbsType;
        }

        public string Guid { get; set; }
        public string Tastenkuerzel { get; set; }
        public string Autotext { get; set; }
        public string Beschreibung { get; set; }
        public string Inhalt { get; set; }
        public DateTime? Erstelldatum { get; set; }
        public DateTime? Aenderdatum { get; set; }
        public bool RtfFormat { get; set; }
        public TBSType TbsType { get; set; }
    }

    /// <summary>
    /// Where a node moves: Hoeher one level up, Oben and Unten among its neighbours, Tiefer into
    /// the neighbour above.
    /// </summary>
    public enum Bewegung
    {
        Hoeher,
        Oben,
        Tiefer,
        Unten
    }
}
