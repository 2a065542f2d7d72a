using System;

namespace Textbausteine.Model.XML
{
    /// <summary>
    /// What is known of a snippet file: where it was saved, its dates, whether it has a password,
    /// and its cloud copy (id and the time of the last upload or download).
    /// </summary>
    public class TBSFileInfo
    {
        public string LetzterPfad { get; set; }
        public bool Kennwort { get; set; }
        public bool InBearbeitung { get; set; }
        public DateTime? ErstellDatum { get; set; }
        public DateTime? AenderDatum { get; set; }
        public DateTime AenderZeitDatei { get; set; }
        public int SplitWidth { get; set; }
        public string DateiIDInternet { get; set; }
        public DateTime AenderDatumInternet { get; set; }
    }
}
