namespace Textbausteine.Forms
{
    partial class ShowError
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
            this.label1 = new System.Windows.Forms.Label();
            this.tbErrorMeldung = new System.Windows.Forms.TextBox();
            this.cbVersenden = new System.Windows.Forms.CheckBox();
            this.btnBeenden = new System.Windows.Forms.Button();
            this.btnNeuStarten = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(169, 13);
            this.label1.TabIndex = 27;
            this.label1.Text = "Es trat ein unerwarteter Fehler auf:";
            // 
            // tbErrorMeldung
            // 
            this.tbErrorMeldung.Location = new System.Drawing.Point(15, 25);
            this.tbErrorMeldung.Multiline = true;
            this.tbErrorMeldung.Name = "tbErrorMeldung";
            this.tbErrorMeldung.ReadOnly = true;
            this.tbErrorMeldung.Size = new System.Drawing.Size(354, 201);
            this.tbErrorMeldung.TabIndex = 28;
            // 
            // cbVersenden
            // 
            this.cbVersenden.AutoSize = true;
            this.cbVersenden.Checked = true;
            this.cbVersenden.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbVersenden.Location = new System.Drawing.Point(15, 232);
            this.cbVersenden.Name = "cbVersenden";
            this.cbVersenden.Size = new System.Drawing.Size(331, 17);
            this.cbVersenden.TabIndex = 29;
            this.cbVersenden.Text = "Soll die Fehlermeldung an Textbausteine Plus gesendet werden?";
            this.cbVersenden.UseVisualStyleBackColor = true;
            // 
            // btnBeenden
            // 
            this.btnBeenden.Location = new System.Drawing.Point(65, 264);
            this.btnBeenden.Name = "btnBeenden";
            this.btnBeenden.Size = new System.Drawing.Size(102, 23);
            this.btnBeenden.TabIndex = 30;
            this.btnBeenden.Text = "Beenden";
            this.btnBeenden.UseVisualStyleBackColor = true;
            this.btnBeenden.Click += new System.EventHandler(this.btnBeenden_Click);
            // 
            // btnNeuStarten
            // 
            this.btnNeuStarten.Location = new System.Drawing.Point(191, 264);
            this.btnNeuStarten.Name = "btnNeuStarten";
            this.btnNeuStarten.Size = new System.Drawing.Size(120, 23);
            this.btnNeuStarten.TabIndex = 31;
            this.btnNeuStarten.Text = "Programm neu starten";
            this.btnNeuStarten.UseVisualStyleBackColor = true;
            this.btnNeuStarten.Click += new System.EventHandler(this.btnNeuStarten_Click);
            // 
            // ShowError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(381, 299);
            this.Controls.Add(this.btnNeuStarten);
            this.Controls.Add(this.btnBeenden);
            this.Controls.Add(this.cbVersenden);
            this.Controls.Add(this.tbErrorMeldung);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowError";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Unerwarteter Fehler";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbErrorMeldung;
        private System.Windows.Forms.CheckBox cbVersenden;
        private System.Windows.Forms.Button btnBeenden;
        private System.Windows.Forms.Button btnNeuStarten;
    }
}
