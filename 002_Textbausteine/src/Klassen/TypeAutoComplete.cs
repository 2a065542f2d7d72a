namespace Textbausteine.Klassen
{
    /// <summary>
    /// What the quick search lists: snippets by autotext, clipboard entries, the history, or all.
    /// </summary>
    public enum TypeAutoComplete
    {
        Auto,
        Clip,
        Historie,
        Alle
    }
}
