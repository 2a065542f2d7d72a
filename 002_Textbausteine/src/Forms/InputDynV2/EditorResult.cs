namespace Textbausteine.Forms.InputDynV2
{
    /// <summary>
    /// What the placeholder editor returns; the subclass matches the placeholder type.
    /// </summary>
    public abstract class EditorResult
    {
    }

    /// <summary>Datum and Zeit: the format.</summary>
    public class EditorResultFormat : EditorResult
    {
        public string Format { get; set; }
    }

    /// <summary>InsertVariable, InsertBaustein, Knoten, InputBox: the one parameter.</summary>
    public class EditorResultSimple : EditorResult
    {
        public string StringParameter { get; set; }
    }

    public class EditorResultWenn : EditorResult
    {
        public string WennFirst { get; set; }
        public string WennSecond { get; set; }
        public string WennDann { get; set; }
        public string WennSonst { get; set; }
    }

    public class EditorResultInputForm : EditorResult
    {
        public string Format { get; set; }
        public string Typ { get; set; }
        public string Beschreibung { get; set; }
        public string Erstbelegung { get; set; }
        public string Variable { get; set; }
        public string Option1 { get; set; }
        public string Option1Text { get; set; }
        public string Option2 { get; set; }
        public string Option2Text { get; set; }
        public string Option3 { get; set; }
        public string Option3Text { get; set; }
        public string Option4 { get; set; }
        public string Option4Text { get; set; }
    }
}
