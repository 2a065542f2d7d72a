namespace Textbausteine.Forms
{
    partial class ShowGDriveMessage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnBeenden = new System.Windows.Forms.Button();
            this.btnSpeichern = new System.Windows.Forms.Button();
            this.btnNeuLaden = new System.Windows.Forms.Button();
            this.btnTBSAuswahl = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtLokalaVersionID = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtLokalaLastUpdateCloud = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtCloudUpdate = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtLokalUpdate = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btnBeenden
            // 
            this.btnBeenden.Location = new System.Drawing.Point(12, 121);
            this.btnBeenden.Name = "btnBeenden";
            this.btnBeenden.Size = new System.Drawing.Size(89, 23);
            this.btnBeenden.TabIndex = 30;
            this.btnBeenden.Text = "OK";
            this.btnBeenden.UseVisualStyleBackColor = true;
            this.btnBeenden.Click += new System.EventHandler(this.btnBeenden_Click);
            // 
            // btnSpeichern
            // 
            this.btnSpeichern.Location = new System.Drawing.Point(150, 121);
            this.btnSpeichern.Name = "btnSpeichern";
            this.btnSpeichern.Size = new System.Drawing.Size(82, 23);
            this.btnSpeichern.TabIndex = 31;
            this.btnSpeichern.Tag = "";
            this.btnSpeichern.Text = "Speichern";
            this.toolTip1.SetToolTip(this.btnSpeichern, "Aktuelle Datei speichern");
            this.btnSpeichern.UseVisualStyleBackColor = true;
            this.btnSpeichern.Visible = false;
            this.btnSpeichern.Click += new System.EventHandler(this.btnSpeichern_Click);
            // 
            // btnNeuLaden
            // 
            this.btnNeuLaden.Enabled = false;
            this.btnNeuLaden.Location = new System.Drawing.Point(262, 121);
            this.btnNeuLaden.Name = "btnNeuLaden";
            this.btnNeuLaden.Size = new System.Drawing.Size(82, 23);
            this.btnNeuLaden.TabIndex = 34;
            this.btnNeuLaden.Text = "Neu Laden";
            this.toolTip1.SetToolTip(this.btnNeuLaden, "Aktuellere Version runterladen");
            this.btnNeuLaden.UseVisualStyleBackColor = true;
            this.btnNeuLaden.Visible = false;
            this.btnNeuLaden.Click += new System.EventHandler(this.btnNeuLaden_Click);
            // 
            // btnTBSAuswahl
            // 
            this.btnTBSAuswahl.Location = new System.Drawing.Point(368, 121);
            this.btnTBSAuswahl.Name = "btnTBSAuswahl";
            this.btnTBSAuswahl.Size = new System.Drawing.Size(82, 23);
            this.btnTBSAuswahl.TabIndex = 38;
            this.btnTBSAuswahl.Tag = "";
            this.btnTBSAuswahl.Text = "Tbs-Dateien Auswahl";
            this.toolTip1.SetToolTip(this.btnTBSAuswahl, "Nach Textbaustein Plus Dateien in der Cloud suchen");
            this.btnTBSAuswahl.UseVisualStyleBackColor = true;
            this.btnTBSAuswahl.Visible = false;
            this.btnTBSAuswahl.Click += new System.EventHandler(this.btnTBSAuswahl_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 41);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 13);
            this.label3.TabIndex = 39;
            this.label3.Text = "Lokale Version";
            // 
            // txtLokalaVersionID
            // 
            this.txtLokalaVersionID.Location = new System.Drawing.Point(120, 12);
            this.txtLokalaVersionID.Name = "txtLokalaVersionID";
            this.txtLokalaVersionID.Size = new System.Drawing.Size(369, 20);
            this.txtLokalaVersionID.TabIndex = 40;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(46, 13);
            this.label4.TabIndex = 41;
            this.label4.Text = "Datei ID";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 65);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(109, 13);
            this.label5.TabIndex = 43;
            this.label5.Text = "Letztes Update Cloud";
            // 
            // txtLokalaLastUpdateCloud
            // 
            this.txtLokalaLastUpdateCloud.Location = new System.Drawing.Point(120, 62);
            this.txtLokalaLastUpdateCloud.Name = "txtLokalaLastUpdateCloud";
            this.txtLokalaLastUpdateCloud.Size = new System.Drawing.Size(121, 20);
            this.txtLokalaLastUpdateCloud.TabIndex = 42;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(255, 61);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 13);
            this.label6.TabIndex = 48;
            this.label6.Text = "Letztes Update Cloud";
            // 
            // txtCloudUpdate
            // 
            this.txtCloudUpdate.Location = new System.Drawing.Point(368, 58);
            this.txtCloudUpdate.Name = "txtCloudUpdate";
            this.txtCloudUpdate.Size = new System.Drawing.Size(121, 20);
            this.txtCloudUpdate.TabIndex = 47;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(255, 41);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(72, 13);
            this.label8.TabIndex = 44;
            this.label8.Text = "Cloud Version";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(7, 91);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(108, 13);
            this.label9.TabIndex = 50;
            this.label9.Text = "Letztes Update Lokal";
            // 
            // txtLokalUpdate
            // 
            this.txtLokalUpdate.Location = new System.Drawing.Point(120, 88);
            this.txtLokalUpdate.Name = "txtLokalUpdate";
            this.txtLokalUpdate.Size = new System.Drawing.Size(121, 20);
            this.txtLokalUpdate.TabIndex = 49;
            // 
            // ShowGDriveMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(506, 156);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtLokalUpdate);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtCloudUpdate);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtLokalaLastUpdateCloud);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtLokalaVersionID);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnTBSAuswahl);
            this.Controls.Add(this.btnNeuLaden);
            this.Controls.Add(this.btnSpeichern);
            this.Controls.Add(this.btnBeenden);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowGDriveMessage";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Status";
            this.Shown += new System.EventHandler(this.ShowGDriveMessage_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnBeenden;
        private System.Windows.Forms.Button btnSpeichern;
        private System.Windows.Forms.Button btnNeuLaden;
        private System.Windows.Forms.Button btnTBSAuswahl;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtLokalaVersionID;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtLokalaLastUpdateCloud;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtCloudUpdate;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtLokalUpdate;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
