using System.Windows.Forms;

namespace Textbausteine.Klassen
{
    /// <summary>
    /// Sends a snippet to the program the user works in, after its placeholders are expanded:
    /// SendeText types it, SendeTextClip puts it on the clipboard and pastes it.
    /// </summary>
    public static class TextSender
    {
        public static void SendeText(IncludeRequest request)
        {
            request = new MakroManagerV2().Instance.TextMakrosEinfuegen(request);
            SendKeys.SendWait(request.Text.RtfToText().ToSendString());
            SetzeCursor(request);
        }

        public static void SendeTextClip(IncludeRequest request)
        {
            request = new MakroManagerV2().Instance.TextMakrosEinfuegen(request);
            var daten = new DataObject();
            daten.SetData(DataFormats.UnicodeText, request.Text.RtfToText());
            if (request.Text.IsRtfFormat()) daten.SetData(DataFormats.Rtf, request.Text);
            Clipboard.SetDataObject(daten, true);
            SendKeys.SendWait("^v");
            SetzeCursor(request);
        }

        /// <summary>
        /// GoToCursor counts back from the end of the text to where a Cursor placeholder stood.
        /// </summary>
        private static void SetzeCursor(IncludeRequest request)
        {
            if (request.GoToCursor < 0) SendKeys.SendWait("{LEFT " + -request.GoToCursor + "}");
        }
    }
}
