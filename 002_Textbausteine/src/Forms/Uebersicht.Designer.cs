namespace Textbausteine.Forms
{
  partial class Uebersicht
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Uebersicht));
      this.tbEingabe = new System.Windows.Forms.TextBox();
      this.btnLos = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.rbClip = new System.Windows.Forms.RadioButton();
      this.rbHistorie = new System.Windows.Forms.RadioButton();
      this.rbAlle = new System.Windows.Forms.RadioButton();
      this.btnClose = new System.Windows.Forms.Button();
      this.toolTipUebersicht = new System.Windows.Forms.ToolTip(this.components);
      this.toolTipBallon = new System.Windows.Forms.ToolTip(this.components);
      this.imageListAutoComlete = new System.Windows.Forms.ImageList(this.components);
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // tbEingabe
      // 
      this.tbEingabe.Location = new System.Drawing.Point(4, 35);
      this.tbEingabe.Name = "tbEingabe";
      this.tbEingabe.Size = new System.Drawing.Size(259, 20);
      this.tbEingabe.TabIndex = 0;
      this.tbEingabe.Click += new System.EventHandler(this.tbEingabe_Click);
      this.tbEingabe.Enter += new System.EventHandler(this.tbEingabe_Enter);
      // 
      // btnLos
      // 
      this.btnLos.Location = new System.Drawing.Point(269, 33);
      this.btnLos.Name = "btnLos";
      this.btnLos.Size = new System.Drawing.Size(34, 22);
      this.btnLos.TabIndex = 1;
      this.btnLos.Text = "Los";
      this.btnLos.UseVisualStyleBackColor = true;
      this.btnLos.Click += new System.EventHandler(this.btnLos_Click);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(1, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(175, 13);
      this.label1.TabIndex = 2;
      this.label1.Text = "Übersicht Bausteine (Schnellsuche)";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.rbClip);
      this.panel1.Controls.Add(this.rbHistorie);
      this.panel1.Controls.Add(this.rbAlle);
      this.panel1.Location = new System.Drawing.Point(223, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(121, 29);
      this.panel1.TabIndex = 3;
      // 
      // rbClip
      // 
      this.rbClip.Appearance = System.Windows.Forms.Appearance.Button;
      this.rbClip.AutoSize = true;
      this.rbClip.Location = new System.Drawing.Point(88, 3);
      this.rbClip.Name = "rbClip";
      this.rbClip.Size = new System.Drawing.Size(34, 23);
      this.rbClip.TabIndex = 7;
      this.rbClip.TabStop = true;
      this.rbClip.Text = "Clip";
      this.toolTipUebersicht.SetToolTip(this.rbClip, "Historie der Zwischenablage anzeigen");
      this.rbClip.UseVisualStyleBackColor = true;
      this.rbClip.CheckedChanged += new System.EventHandler(this.rbModus_CheckedChanged);
      // 
      // rbHistorie
      // 
      this.rbHistorie.Appearance = System.Windows.Forms.Appearance.Button;
      this.rbHistorie.AutoSize = true;
      this.rbHistorie.Location = new System.Drawing.Point(47, 3);
      this.rbHistorie.Name = "rbHistorie";
      this.rbHistorie.Size = new System.Drawing.Size(35, 23);
      this.rbHistorie.TabIndex = 6;
      this.rbHistorie.TabStop = true;
      this.rbHistorie.Text = "Hist";
      this.toolTipUebersicht.SetToolTip(this.rbHistorie, "Historie der verwendeten Bausteine suchen");
      this.rbHistorie.UseVisualStyleBackColor = true;
      this.rbHistorie.CheckedChanged += new System.EventHandler(this.rbModus_CheckedChanged);
      // 
      // rbAlle
      // 
      this.rbAlle.Appearance = System.Windows.Forms.Appearance.Button;
      this.rbAlle.AutoSize = true;
      this.rbAlle.Location = new System.Drawing.Point(7, 3);
      this.rbAlle.Name = "rbAlle";
      this.rbAlle.Size = new System.Drawing.Size(34, 23);
      this.rbAlle.TabIndex = 5;
      this.rbAlle.TabStop = true;
      this.rbAlle.Text = "Alle";
      this.toolTipUebersicht.SetToolTip(this.rbAlle, "Alle Textbausteine durchsuchen");
      this.rbAlle.UseVisualStyleBackColor = true;
      this.rbAlle.CheckedChanged += new System.EventHandler(this.rbModus_CheckedChanged);
      // 
      // btnClose
      // 
      this.btnClose.Image = global::Textbausteine.Properties.Resources.door_open;
      this.btnClose.Location = new System.Drawing.Point(310, 32);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(34, 23);
      this.btnClose.TabIndex = 4;
      this.toolTipUebersicht.SetToolTip(this.btnClose, "Übersicht schließen");
      this.btnClose.UseVisualStyleBackColor = true;
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // toolTipBallon
      // 
      this.toolTipBallon.IsBalloon = true;
      this.toolTipBallon.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
      this.toolTipBallon.ToolTipTitle = "Keine Einträge vorhanden";
      // 
      // imageListAutoComlete
      // 
      this.imageListAutoComlete.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListAutoComlete.ImageStream")));
      this.imageListAutoComlete.TransparentColor = System.Drawing.Color.Transparent;
      this.imageListAutoComlete.Images.SetKeyName(0, "database_connect.png");
      this.imageListAutoComlete.Images.SetKeyName(1, "calendar_view_day.png");
      this.imageListAutoComlete.Images.SetKeyName(2, "page_copy.png");
      // 
      // Uebersicht
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(347, 60);
      this.ControlBox = false;
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.btnLos);
      this.Controls.Add(this.tbEingabe);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Uebersicht";
      this.Opacity = 0.9D;
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.TopMost = true;
      this.Activated += new System.EventHandler(this.Uebersicht_Activated);
      this.Deactivate += new System.EventHandler(this.Uebersicht_Deactivate);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Uebersicht_FormClosed);
      this.Load += new System.EventHandler(this.Uebersicht_Load);
      this.Shown += new System.EventHandler(this.Uebersicht_Shown);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TextBox tbEingabe;
    private System.Windows.Forms.Button btnLos;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.RadioButton rbAlle;
    private System.Windows.Forms.RadioButton rbHistorie;
    private System.Windows.Forms.RadioButton rbClip;
    private System.Windows.Forms.Button btnClose;
    private System.Windows.Forms.ToolTip toolTipUebersicht;
    private System.Windows.Forms.ToolTip toolTipBallon;
    private System.Windows.Forms.ImageList imageListAutoComlete;
  }
}
