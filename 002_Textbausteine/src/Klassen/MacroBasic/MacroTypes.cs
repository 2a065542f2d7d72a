namespace Textbausteine.Klassen.MacroBasic
{
    /// <summary>
    /// Placeholder names. The parsers take the first name that the text starts with, in this order.
    /// </summary>
    public enum MacroTypes
    {
        Datum,
        Zeit,
        Tab,
        InputBox,
        Knoten,
        InsertBaustein,
        InputForm,
        Wenn,
        InsertVariable,
        Enter,
        Back,
        InsertClipboard,
        Comment,
        Cursor,
        Wrong
    }

    public enum MacroPriority
    {
        Output,
        Second,
        Cursor,
        InitVariable
    }

    /// <summary>
    /// The input types of an InputForm placeholder.
    /// </summary>
    public enum GuidTypes
    {
        Text,
        Datepicker,
        Check,
        Radio
    }

    public class Argument
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public static class Tools
    {
        public static bool IsRtfFormat(string text)
        {
            return text.IsRtfFormat();
        }
    }
}
