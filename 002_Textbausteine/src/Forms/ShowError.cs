using System;
using System.Collections.Specialized;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Textbausteine.Klassen;

namespace Textbausteine.Forms
{
    internal partial class ShowError : Form
    {
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Only the restart button sets this. Any other way of closing leaves it false.
        /// </summary>
        public bool Neustarten { get; set; } = false;

        public ShowError(string errorMessage)
        {
            InitializeComponent();
            tbErrorMeldung.Text = ErrorMessage = errorMessage;
            CenterToScreen();
        }

        private void btnBeenden_Click(object sender, EventArgs e)
        {
            if (cbVersenden.Checked)
                SendErrorMessage(ErrorMessage);

            Close();
        }

        /// <summary>
        /// The message and the assembly version are posted as form fields. The call is synchronous,
        /// so the dialog waits for the reply before closing. A report that cannot be sent is
        /// dropped, so the dialog still closes or restarts.
        /// </summary>
        private void SendErrorMessage(string errorMessage)
        {
            var uri = V.LinkSendError;

            using (var wb = new WebClient())
            {
                try
                {
                    wb.UploadValues(uri, new NameValueCollection()
                    {
                        {"errorMessage", errorMessage},
                        {"info", ""},
                        {"version", Assembly.GetExecutingAssembly().GetName().Version.ToString()}
                    });
                }
                catch (WebException)
                {
                }
            }
        }

        private void btnNeuStarten_Click(object sender, EventArgs e)
        {
            // The report is sent before closing, so it goes out even when a restart follows.
            if (cbVersenden.Checked)
                SendErrorMessage(ErrorMessage);

            Neustarten = true;
            Close();
        }
    }
}
