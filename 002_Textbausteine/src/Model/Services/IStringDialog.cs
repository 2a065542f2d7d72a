namespace Textbausteine.Model.Services
{
    /// <summary>
    /// A dialog that asks for one text, e.g. the password of a file.
    /// </summary>
    public interface IStringDialog
    {
        string FormPrompt { get; set; }
        string FormCaption { get; set; }
        string DefaultValue { get; set; }
        string InputResponse { get; }
        void ShowServieDialog();
        void CloseServieDialog();
    }
}
