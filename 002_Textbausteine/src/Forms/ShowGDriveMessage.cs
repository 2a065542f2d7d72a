/*
 * Dialog that compares the record of the open text-module file with its cloud copy and offers
 * save, reload and file-choice actions. When shown, it fills its boxes from the main form's
 * current model's TbsFileInfo, asks GDrive for the cloud version under the stored ID and reports
 * by message box whether the cloud copy is newer, stale or current. Saving uploads or updates
 * through GDrive and writes the returned ID and time back into the model's TbsFileInfo. Reloading
 * backs up the working file, downloads over it and restarts the application.
 */
using System;
using System.Windows.Forms;
using Textbausteine.Klassen;
using Textbausteine.Model.XML;

namespace Textbausteine.Forms
{
    internal partial class ShowGDriveMessage : Form
    {
        public string Message { get; set; }
        public string DateiInArbeit { get; set; }

        public ShowGDriveMessage(string dateiInArbeit)
        {
            InitializeComponent();
            CenterToScreen();
            DateiInArbeit = dateiInArbeit;
        }


        /// <summary>
        /// Message starts out null, so the first call gives a leading line break, e.g. null plus
        /// "a" becomes NewLine followed by "a".
        /// </summary>
        public void AddMessageLine(string msg)
        {
            Message = Message + Environment.NewLine + msg;
        }

        private void btnBeenden_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            GDrive.HoleTBSDateien(this);
        }

        private void btnNeuLaden_Click(object sender, EventArgs e)
        {
            // The cloud ID is read from the text box, which the Shown handler fills from
            // DateiIDInternet.
            var dateiInternet = txtLokalaVersionID.Text;
            //Sicherungskopie
            System.IO.File.Copy(DateiInArbeit, DateiInArbeit + ".alt", true);
            GDrive.LadeTBSFile(this, dateiInternet, DateiInArbeit);
            MessageBox.Show("Neu-Start erforderlich! Anwendung wird neu gestartet!", @"Info", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            Application.Restart();
        }

        private void btnTBSAuswahl_Click(object sender, EventArgs e)
        {
            var frm = new LadeCloud();
            DialogResult dr = frm.ShowDialog();
            frm.Dispose();

            // Only an OK result proceeds; the target path and cloud ID then come from the
            // LadeCloud dialog, not from DateiInArbeit of this dialog.
            if (dr != DialogResult.OK) return;

            var dateiInArbeit = frm.DateiInArbeit;
            var dateiInternet = frm.FileId;

            GDrive.LadeTBSFile(this, dateiInternet, dateiInArbeit);
            MessageBox.Show("Textbausteine Datei wurde unter " + dateiInArbeit + " gespeichert.", @"Info");
        }

        private void ShowGDriveMessage_Shown(object sender, EventArgs e)
        {
            TBSFileInfo tbsFileInfo = FrmMain.Instance.CurrentMvModel.TbsFileInfo;

            txtLokalaVersionID.Text = tbsFileInfo.DateiIDInternet;
            txtLokalaLastUpdateCloud.Text = tbsFileInfo.AenderDatumInternet.ToString();
            txtLokalUpdate.Text = tbsFileInfo.AenderZeitDatei.ToString();

            // Without a cloud ID the boxes stay filled, but no cloud lookup or status message
            // follows.
            if (string.IsNullOrEmpty(tbsFileInfo.DateiIDInternet))
                return;

            var lokalId = txtLokalaVersionID.Text;
            var version = GDrive.GetVersionTBSFile(lokalId);

            txtCloudUpdate.Text = version.FileDateTime.ToString();

            string msg = "";
            // A cloud time later than the last known upload time enables reloading.
            if (version.FileDateTime > tbsFileInfo.AenderDatumInternet)
            {
                btnNeuLaden.Enabled = true;

                // Local edits count only if they are more than one minute newer than the cloud
                // copy: cloud 10:00 and edit 10:00:30 give 10:00 < 09:59:30, which is false, so
                // there is no warning; edit 10:02 gives 10:00 < 10:01, which is true.
                if(version.FileDateTime < tbsFileInfo.AenderDatum.Value.AddMinutes(-1))
                {
                    msg = "Neuere Version in der Cloud verfügbar von Rechner " + version.Rechner + "! Aber schon Änderungen gemacht!";
                    MessageBox.Show(msg, @"Wichtig", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    msg = "Neuere Version in der Cloud verfügbar von Rechner " + version.Rechner + "!";
                    MessageBox.Show(msg, @"Wichtig", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                if (version.FileDateTime < tbsFileInfo.AenderDatum.Value.AddMinutes(-1))
                {
                    msg = "Cloud-Version veraltet. Bitte speichern!";
                    MessageBox.Show(msg, @"Wichtig", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    msg = "Cloud-Version aktuell!";
                    MessageBox.Show(msg, @"Wichtig", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            var model = FrmMain.Instance.CurrentMvModel;
            // Without an ID the file is uploaded as new; with an ID, AktualisiereDatei may return
            // a different ID.
            if (String.IsNullOrEmpty(model.GetDateiID()))
            {
                //wenn keine ID, dann einfach hochladen
                var now = DateTime.Now;
                string id = GDrive.SpeicherDatei(now);
                MessageBox.Show(@"Datei unter der ID " + id + @" gespeichert.");
                model.SetzeDateiID(id);

                //Bekanntmachen (damit Editieren des aktuellen Inhaltes nicht zul#sssig)
                TBSFileInfo info = model.TbsFileInfo;
                info.DateiIDInternet = id;
                info.AenderDatumInternet = now;
                // The changed info is assigned back so that the model's setter receives it.
                model.TbsFileInfo = info;
            }
            else
            {
                //exisitert schon => prüfen ob gleiche, ggf. aktualisieren, sonst neu anlegen
                var now = DateTime.Now;
                string newFileId = GDrive.AktualisiereDatei(model.GetDateiID(), now);

                //Bekanntmachen (damit Editieren des aktuellen Inhaltes nicht zul#sssig)
                TBSFileInfo info = model.TbsFileInfo;
                info.DateiIDInternet = newFileId;
                info.AenderDatumInternet = now;
                model.TbsFileInfo = info;

                // On a modal dialog this closes it and returns Yes to the caller; the new-upload
                // branch leaves DialogResult unset.
                DialogResult = DialogResult.Yes;
                
                // The message depends on whether the returned ID matches the one the model
                // reports.
                if (model.GetDateiID() == newFileId)
                    MessageBox.Show(@"Erfolgreich aktualisiert.");
                else
                    MessageBox.Show("Neu angelegt unter " + newFileId);
            }
        }
    }
}
