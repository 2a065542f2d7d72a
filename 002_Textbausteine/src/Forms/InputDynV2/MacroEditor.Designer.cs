namespace Textbausteine.Forms.InputDynV2
{
    partial class MacroEditor
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnResult = new System.Windows.Forms.Button();
            this.tabControlEditor = new System.Windows.Forms.TabControl();
            this.tPDatum = new System.Windows.Forms.TabPage();
            this.cbDatumFormat = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tPZeit = new System.Windows.Forms.TabPage();
            this.cbZeitFormat = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tPInsertVariable = new System.Windows.Forms.TabPage();
            this.txtVariblenName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tPInsertBaustein = new System.Windows.Forms.TabPage();
            this.txtBaustein = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tpInsertKnoten = new System.Windows.Forms.TabPage();
            this.txtKnoten = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tPInputBox = new System.Windows.Forms.TabPage();
            this.txtInputbox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tPWenn = new System.Windows.Forms.TabPage();
            this.txtWennVergleichWert = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txtWennSonst = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtWennDann = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtWennVariable = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tPInputForm = new System.Windows.Forms.TabPage();
            this.panelOptionen = new System.Windows.Forms.Panel();
            this.tbInputFormOption4Text = new System.Windows.Forms.TextBox();
            this.tbInputFormOption4 = new System.Windows.Forms.TextBox();
            this.tbInputFormOption3Text = new System.Windows.Forms.TextBox();
            this.tbInputFormOption3 = new System.Windows.Forms.TextBox();
            this.tbInputFormOption2Text = new System.Windows.Forms.TextBox();
            this.tbInputFormOption2 = new System.Windows.Forms.TextBox();
            this.tbInputFormOption1Text = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.tbInputFormOption1 = new System.Windows.Forms.TextBox();
            this.cbInputFormFormat = new System.Windows.Forms.ComboBox();
            this.labelFormat = new System.Windows.Forms.Label();
            this.tbInputFormVariable = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tbInputFormErstbelegung = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbInputFormBeschreibung = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cbInputFormType = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.labelOptionen = new System.Windows.Forms.Label();
            this.tabControlEditor.SuspendLayout();
            this.tPDatum.SuspendLayout();
            this.tPZeit.SuspendLayout();
            this.tPInsertVariable.SuspendLayout();
            this.tPInsertBaustein.SuspendLayout();
            this.tpInsertKnoten.SuspendLayout();
            this.tPInputBox.SuspendLayout();
            this.tPWenn.SuspendLayout();
            this.tPInputForm.SuspendLayout();
            this.panelOptionen.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnResult
            // 
            this.btnResult.AutoSize = true;
            this.btnResult.Location = new System.Drawing.Point(210, 337);
            this.btnResult.Name = "btnResult";
            this.btnResult.Size = new System.Drawing.Size(85, 23);
            this.btnResult.TabIndex = 3;
            this.btnResult.Text = "OK";
            this.btnResult.UseVisualStyleBackColor = true;
            this.btnResult.Click += new System.EventHandler(this.btnResult_Click);
            // 
            // tabControlEditor
            // 
            this.tabControlEditor.Controls.Add(this.tPDatum);
            this.tabControlEditor.Controls.Add(this.tPZeit);
            this.tabControlEditor.Controls.Add(this.tPInsertVariable);
            this.tabControlEditor.Controls.Add(this.tPInsertBaustein);
            this.tabControlEditor.Controls.Add(this.tpInsertKnoten);
            this.tabControlEditor.Controls.Add(this.tPInputBox);
            this.tabControlEditor.Controls.Add(this.tPWenn);
            this.tabControlEditor.Controls.Add(this.tPInputForm);
            this.tabControlEditor.Location = new System.Drawing.Point(0, 0);
            this.tabControlEditor.Name = "tabControlEditor";
            this.tabControlEditor.SelectedIndex = 0;
            this.tabControlEditor.Size = new System.Drawing.Size(406, 331);
            this.tabControlEditor.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.tabControlEditor.TabIndex = 0;
            // 
            // tPDatum
            // 
            this.tPDatum.Controls.Add(this.cbDatumFormat);
            this.tPDatum.Controls.Add(this.label1);
            this.tPDatum.Location = new System.Drawing.Point(4, 22);
            this.tPDatum.Name = "tPDatum";
            this.tPDatum.Padding = new System.Windows.Forms.Padding(3);
            this.tPDatum.Size = new System.Drawing.Size(398, 295);
            this.tPDatum.TabIndex = 0;
            this.tPDatum.Tag = "MacroTypes.Datum";
            this.tPDatum.Text = "Datum";
            this.tPDatum.UseVisualStyleBackColor = true;
            // 
            // cbDatumFormat
            // 
            this.cbDatumFormat.FormattingEnabled = true;
            this.cbDatumFormat.Items.AddRange(new object[] {
            "MMMM dd, yyyy",
            "dd.MM.yyyy",
            "dd.MM.yy"});
            this.cbDatumFormat.Location = new System.Drawing.Point(54, 24);
            this.cbDatumFormat.Name = "cbDatumFormat";
            this.cbDatumFormat.Size = new System.Drawing.Size(121, 21);
            this.cbDatumFormat.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Format";
            // 
            // tPZeit
            // 
            this.tPZeit.Controls.Add(this.cbZeitFormat);
            this.tPZeit.Controls.Add(this.label2);
            this.tPZeit.Location = new System.Drawing.Point(4, 22);
            this.tPZeit.Name = "tPZeit";
            this.tPZeit.Size = new System.Drawing.Size(398, 295);
            this.tPZeit.TabIndex = 2;
            this.tPZeit.Text = "Zeit";
            this.tPZeit.UseVisualStyleBackColor = true;
            // 
            // cbZeitFormat
            // 
            this.cbZeitFormat.FormattingEnabled = true;
            this.cbZeitFormat.Items.AddRange(new object[] {
            "hh:mm:ss",
            "hh:mm"});
            this.cbZeitFormat.Location = new System.Drawing.Point(54, 20);
            this.cbZeitFormat.Name = "cbZeitFormat";
            this.cbZeitFormat.Size = new System.Drawing.Size(121, 21);
            this.cbZeitFormat.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Format";
            // 
            // tPInsertVariable
            // 
            this.tPInsertVariable.Controls.Add(this.txtVariblenName);
            this.tPInsertVariable.Controls.Add(this.label3);
            this.tPInsertVariable.Location = new System.Drawing.Point(4, 22);
            this.tPInsertVariable.Name = "tPInsertVariable";
            this.tPInsertVariable.Padding = new System.Windows.Forms.Padding(3);
            this.tPInsertVariable.Size = new System.Drawing.Size(398, 295);
            this.tPInsertVariable.TabIndex = 1;
            this.tPInsertVariable.Text = "Variable";
            this.tPInsertVariable.UseVisualStyleBackColor = true;
            // 
            // txtVariblenName
            // 
            this.txtVariblenName.Location = new System.Drawing.Point(75, 28);
            this.txtVariblenName.Name = "txtVariblenName";
            this.txtVariblenName.Size = new System.Drawing.Size(216, 20);
            this.txtVariblenName.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Variable";
            // 
            // tPInsertBaustein
            // 
            this.tPInsertBaustein.Controls.Add(this.txtBaustein);
            this.tPInsertBaustein.Controls.Add(this.label4);
            this.tPInsertBaustein.Location = new System.Drawing.Point(4, 22);
            this.tPInsertBaustein.Name = "tPInsertBaustein";
            this.tPInsertBaustein.Size = new System.Drawing.Size(398, 295);
            this.tPInsertBaustein.TabIndex = 6;
            this.tPInsertBaustein.Text = "Baustein";
            this.tPInsertBaustein.UseVisualStyleBackColor = true;
            // 
            // txtBaustein
            // 
            this.txtBaustein.Location = new System.Drawing.Point(75, 27);
            this.txtBaustein.Name = "txtBaustein";
            this.txtBaustein.Size = new System.Drawing.Size(216, 20);
            this.txtBaustein.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 30);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Baustein";
            // 
            // tpInsertKnoten
            // 
            this.tpInsertKnoten.Controls.Add(this.txtKnoten);
            this.tpInsertKnoten.Controls.Add(this.label5);
            this.tpInsertKnoten.Location = new System.Drawing.Point(4, 22);
            this.tpInsertKnoten.Name = "tpInsertKnoten";
            this.tpInsertKnoten.Padding = new System.Windows.Forms.Padding(3);
            this.tpInsertKnoten.Size = new System.Drawing.Size(398, 295);
            this.tpInsertKnoten.TabIndex = 7;
            this.tpInsertKnoten.Text = "Knoten";
            this.tpInsertKnoten.UseVisualStyleBackColor = true;
            // 
            // txtKnoten
            // 
            this.txtKnoten.Location = new System.Drawing.Point(75, 28);
            this.txtKnoten.Name = "txtKnoten";
            this.txtKnoten.Size = new System.Drawing.Size(216, 20);
            this.txtKnoten.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(22, 31);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Knoten";
            // 
            // tPInputBox
            // 
            this.tPInputBox.Controls.Add(this.txtInputbox);
            this.tPInputBox.Controls.Add(this.label6);
            this.tPInputBox.Location = new System.Drawing.Point(4, 22);
            this.tPInputBox.Name = "tPInputBox";
            this.tPInputBox.Size = new System.Drawing.Size(398, 295);
            this.tPInputBox.TabIndex = 4;
            this.tPInputBox.Text = "InputBox";
            this.tPInputBox.UseVisualStyleBackColor = true;
            // 
            // txtInputbox
            // 
            this.txtInputbox.Location = new System.Drawing.Point(105, 22);
            this.txtInputbox.Name = "txtInputbox";
            this.txtInputbox.Size = new System.Drawing.Size(216, 20);
            this.txtInputbox.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(20, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(66, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Beschriftung";
            // 
            // tPWenn
            // 
            this.tPWenn.Controls.Add(this.txtWennVergleichWert);
            this.tPWenn.Controls.Add(this.label11);
            this.tPWenn.Controls.Add(this.label10);
            this.tPWenn.Controls.Add(this.txtWennSonst);
            this.tPWenn.Controls.Add(this.label9);
            this.tPWenn.Controls.Add(this.txtWennDann);
            this.tPWenn.Controls.Add(this.label8);
            this.tPWenn.Controls.Add(this.txtWennVariable);
            this.tPWenn.Controls.Add(this.label7);
            this.tPWenn.Location = new System.Drawing.Point(4, 22);
            this.tPWenn.Name = "tPWenn";
            this.tPWenn.Size = new System.Drawing.Size(398, 295);
            this.tPWenn.TabIndex = 3;
            this.tPWenn.Text = "Wenn";
            this.tPWenn.UseVisualStyleBackColor = true;
            // 
            // txtWennVergleichWert
            // 
            this.txtWennVergleichWert.Location = new System.Drawing.Point(165, 55);
            this.txtWennVergleichWert.Name = "txtWennVergleichWert";
            this.txtWennVergleichWert.Size = new System.Drawing.Size(153, 20);
            this.txtWennVergleichWert.TabIndex = 16;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(99, 58);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(36, 13);
            this.label11.TabIndex = 15;
            this.label11.Text = "=Wert";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(99, 36);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(45, 13);
            this.label10.TabIndex = 14;
            this.label10.Text = "Variable";
            // 
            // txtWennSonst
            // 
            this.txtWennSonst.Location = new System.Drawing.Point(102, 120);
            this.txtWennSonst.Name = "txtWennSonst";
            this.txtWennSonst.Size = new System.Drawing.Size(216, 20);
            this.txtWennSonst.TabIndex = 13;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(17, 123);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(34, 13);
            this.label9.TabIndex = 12;
            this.label9.Text = "Sonst";
            // 
            // txtWennDann
            // 
            this.txtWennDann.Location = new System.Drawing.Point(102, 94);
            this.txtWennDann.Name = "txtWennDann";
            this.txtWennDann.Size = new System.Drawing.Size(216, 20);
            this.txtWennDann.TabIndex = 11;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(17, 97);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(33, 13);
            this.label8.TabIndex = 10;
            this.label8.Text = "Dann";
            // 
            // txtWennVariable
            // 
            this.txtWennVariable.Location = new System.Drawing.Point(165, 33);
            this.txtWennVariable.Name = "txtWennVariable";
            this.txtWennVariable.Size = new System.Drawing.Size(153, 20);
            this.txtWennVariable.TabIndex = 9;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(17, 33);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 13);
            this.label7.TabIndex = 8;
            this.label7.Text = "Bedingung";
            // 
            // tPInputForm
            // 
            this.tPInputForm.Controls.Add(this.labelOptionen);
            this.tPInputForm.Controls.Add(this.panelOptionen);
            this.tPInputForm.Controls.Add(this.cbInputFormFormat);
            this.tPInputForm.Controls.Add(this.labelFormat);
            this.tPInputForm.Controls.Add(this.tbInputFormVariable);
            this.tPInputForm.Controls.Add(this.label15);
            this.tPInputForm.Controls.Add(this.tbInputFormErstbelegung);
            this.tPInputForm.Controls.Add(this.label14);
            this.tPInputForm.Controls.Add(this.tbInputFormBeschreibung);
            this.tPInputForm.Controls.Add(this.label13);
            this.tPInputForm.Controls.Add(this.label12);
            this.tPInputForm.Controls.Add(this.cbInputFormType);
            this.tPInputForm.Location = new System.Drawing.Point(4, 22);
            this.tPInputForm.Name = "tPInputForm";
            this.tPInputForm.Size = new System.Drawing.Size(398, 305);
            this.tPInputForm.TabIndex = 5;
            this.tPInputForm.Text = "InputForm";
            this.tPInputForm.UseVisualStyleBackColor = true;
            // 
            // panelOptionen
            // 
            this.panelOptionen.Controls.Add(this.tbInputFormOption4Text);
            this.panelOptionen.Controls.Add(this.tbInputFormOption4);
            this.panelOptionen.Controls.Add(this.tbInputFormOption3Text);
            this.panelOptionen.Controls.Add(this.tbInputFormOption3);
            this.panelOptionen.Controls.Add(this.tbInputFormOption2Text);
            this.panelOptionen.Controls.Add(this.tbInputFormOption2);
            this.panelOptionen.Controls.Add(this.tbInputFormOption1Text);
            this.panelOptionen.Controls.Add(this.label17);
            this.panelOptionen.Controls.Add(this.label19);
            this.panelOptionen.Controls.Add(this.tbInputFormOption1);
            this.panelOptionen.Location = new System.Drawing.Point(90, 162);
            this.panelOptionen.Name = "panelOptionen";
            this.panelOptionen.Size = new System.Drawing.Size(305, 133);
            this.panelOptionen.TabIndex = 15;
            this.panelOptionen.Visible = false;
            // 
            // tbInputFormOption4Text
            // 
            this.tbInputFormOption4Text.Location = new System.Drawing.Point(106, 101);
            this.tbInputFormOption4Text.Name = "tbInputFormOption4Text";
            this.tbInputFormOption4Text.Size = new System.Drawing.Size(191, 20);
            this.tbInputFormOption4Text.TabIndex = 25;
            // 
            // tbInputFormOption4
            // 
            this.tbInputFormOption4.Location = new System.Drawing.Point(9, 101);
            this.tbInputFormOption4.Name = "tbInputFormOption4";
            this.tbInputFormOption4.Size = new System.Drawing.Size(76, 20);
            this.tbInputFormOption4.TabIndex = 24;
            // 
            // tbInputFormOption3Text
            // 
            this.tbInputFormOption3Text.Location = new System.Drawing.Point(106, 75);
            this.tbInputFormOption3Text.Name = "tbInputFormOption3Text";
            this.tbInputFormOption3Text.Size = new System.Drawing.Size(191, 20);
            this.tbInputFormOption3Text.TabIndex = 23;
            // 
            // tbInputFormOption3
            // 
            this.tbInputFormOption3.Location = new System.Drawing.Point(9, 75);
            this.tbInputFormOption3.Name = "tbInputFormOption3";
            this.tbInputFormOption3.Size = new System.Drawing.Size(76, 20);
            this.tbInputFormOption3.TabIndex = 22;
            // 
            // tbInputFormOption2Text
            // 
            this.tbInputFormOption2Text.Location = new System.Drawing.Point(106, 49);
            this.tbInputFormOption2Text.Name = "tbInputFormOption2Text";
            this.tbInputFormOption2Text.Size = new System.Drawing.Size(191, 20);
            this.tbInputFormOption2Text.TabIndex = 21;
            // 
            // tbInputFormOption2
            // 
            this.tbInputFormOption2.Location = new System.Drawing.Point(9, 49);
            this.tbInputFormOption2.Name = "tbInputFormOption2";
            this.tbInputFormOption2.Size = new System.Drawing.Size(76, 20);
            this.tbInputFormOption2.TabIndex = 20;
            // 
            // tbInputFormOption1Text
            // 
            this.tbInputFormOption1Text.Location = new System.Drawing.Point(106, 23);
            this.tbInputFormOption1Text.Name = "tbInputFormOption1Text";
            this.tbInputFormOption1Text.Size = new System.Drawing.Size(191, 20);
            this.tbInputFormOption1Text.TabIndex = 19;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(113, 7);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(59, 13);
            this.label17.TabIndex = 18;
            this.label17.Text = "OptionText";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(19, 7);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(63, 13);
            this.label19.TabIndex = 17;
            this.label19.Text = "Optionswert";
            // 
            // tbInputFormOption1
            // 
            this.tbInputFormOption1.Location = new System.Drawing.Point(9, 23);
            this.tbInputFormOption1.Name = "tbInputFormOption1";
            this.tbInputFormOption1.Size = new System.Drawing.Size(76, 20);
            this.tbInputFormOption1.TabIndex = 15;
            // 
            // cbInputFormFormat
            // 
            this.cbInputFormFormat.FormattingEnabled = true;
            this.cbInputFormFormat.Items.AddRange(new object[] {
            "MMMM dd, yyyy",
            "dd.MM.yyyy",
            "dd.MM.yy"});
            this.cbInputFormFormat.Location = new System.Drawing.Point(99, 135);
            this.cbInputFormFormat.Name = "cbInputFormFormat";
            this.cbInputFormFormat.Size = new System.Drawing.Size(186, 21);
            this.cbInputFormFormat.TabIndex = 10;
            this.cbInputFormFormat.Visible = false;
            // 
            // labelFormat
            // 
            this.labelFormat.AutoSize = true;
            this.labelFormat.Location = new System.Drawing.Point(21, 135);
            this.labelFormat.Name = "labelFormat";
            this.labelFormat.Size = new System.Drawing.Size(39, 13);
            this.labelFormat.TabIndex = 8;
            this.labelFormat.Text = "Format";
            this.labelFormat.Visible = false;
            // 
            // tbInputFormVariable
            // 
            this.tbInputFormVariable.Location = new System.Drawing.Point(99, 83);
            this.tbInputFormVariable.Name = "tbInputFormVariable";
            this.tbInputFormVariable.Size = new System.Drawing.Size(186, 20);
            this.tbInputFormVariable.TabIndex = 7;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(21, 86);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(45, 13);
            this.label15.TabIndex = 6;
            this.label15.Text = "Variable";
            // 
            // tbInputFormErstbelegung
            // 
            this.tbInputFormErstbelegung.Location = new System.Drawing.Point(99, 109);
            this.tbInputFormErstbelegung.Name = "tbInputFormErstbelegung";
            this.tbInputFormErstbelegung.Size = new System.Drawing.Size(186, 20);
            this.tbInputFormErstbelegung.TabIndex = 5;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(21, 112);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(69, 13);
            this.label14.TabIndex = 4;
            this.label14.Text = "Erstbelegung";
            // 
            // tbInputFormBeschreibung
            // 
            this.tbInputFormBeschreibung.Location = new System.Drawing.Point(99, 57);
            this.tbInputFormBeschreibung.Name = "tbInputFormBeschreibung";
            this.tbInputFormBeschreibung.Size = new System.Drawing.Size(186, 20);
            this.tbInputFormBeschreibung.TabIndex = 3;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(21, 60);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(72, 13);
            this.label13.TabIndex = 2;
            this.label13.Text = "Beschreibung";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(21, 19);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(31, 13);
            this.label12.TabIndex = 1;
            this.label12.Text = "Type";
            // 
            // cbInputFormType
            // 
            this.cbInputFormType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInputFormType.FormattingEnabled = true;
            this.cbInputFormType.Items.AddRange(new object[] {
            "Text",
            "Datepicker",
            "Check",
            "Radio"});
            this.cbInputFormType.Location = new System.Drawing.Point(99, 19);
            this.cbInputFormType.Name = "cbInputFormType";
            this.cbInputFormType.Size = new System.Drawing.Size(186, 21);
            this.cbInputFormType.TabIndex = 0;
            this.cbInputFormType.SelectedIndexChanged += new System.EventHandler(this.cbInputFormType_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.Location = new System.Drawing.Point(94, 337);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Abbruch";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // labelOptionen
            // 
            this.labelOptionen.AutoSize = true;
            this.labelOptionen.Location = new System.Drawing.Point(21, 162);
            this.labelOptionen.Name = "labelOptionen";
            this.labelOptionen.Size = new System.Drawing.Size(50, 13);
            this.labelOptionen.TabIndex = 17;
            this.labelOptionen.Text = "Optionen";
            this.labelOptionen.Visible = false;
            // 
            // MacroEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 372);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnResult);
            this.Controls.Add(this.tabControlEditor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "MacroEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Editor";
            this.tabControlEditor.ResumeLayout(false);
            this.tPDatum.ResumeLayout(false);
            this.tPDatum.PerformLayout();
            this.tPZeit.ResumeLayout(false);
            this.tPZeit.PerformLayout();
            this.tPInsertVariable.ResumeLayout(false);
            this.tPInsertVariable.PerformLayout();
            this.tPInsertBaustein.ResumeLayout(false);
            this.tPInsertBaustein.PerformLayout();
            this.tpInsertKnoten.ResumeLayout(false);
            this.tpInsertKnoten.PerformLayout();
            this.tPInputBox.ResumeLayout(false);
            this.tPInputBox.PerformLayout();
            this.tPWenn.ResumeLayout(false);
            this.tPWenn.PerformLayout();
            this.tPInputForm.ResumeLayout(false);
            this.tPInputForm.PerformLayout();
            this.panelOptionen.ResumeLayout(false);
            this.panelOptionen.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnResult;
        private System.Windows.Forms.TabControl tabControlEditor;
        private System.Windows.Forms.TabPage tPDatum;
        private System.Windows.Forms.ComboBox cbDatumFormat;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tPInsertVariable;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TabPage tPZeit;
        private System.Windows.Forms.TabPage tPWenn;
        private System.Windows.Forms.TabPage tPInputBox;
        private System.Windows.Forms.TabPage tPInputForm;
        private System.Windows.Forms.ComboBox cbZeitFormat;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtVariblenName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabPage tPInsertBaustein;
        private System.Windows.Forms.TextBox txtBaustein;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tpInsertKnoten;
        private System.Windows.Forms.TextBox txtKnoten;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtInputbox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtWennVergleichWert;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtWennSonst;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtWennDann;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtWennVariable;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbInputFormErstbelegung;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tbInputFormBeschreibung;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cbInputFormType;
        private System.Windows.Forms.TextBox tbInputFormVariable;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Panel panelOptionen;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox tbInputFormOption1;
        private System.Windows.Forms.ComboBox cbInputFormFormat;
        private System.Windows.Forms.Label labelFormat;
        private System.Windows.Forms.Label labelOptionen;
        private System.Windows.Forms.TextBox tbInputFormOption4Text;
        private System.Windows.Forms.TextBox tbInputFormOption4;
        private System.Windows.Forms.TextBox tbInputFormOption3Text;
        private System.Windows.Forms.TextBox tbInputFormOption3;
        private System.Windows.Forms.TextBox tbInputFormOption2Text;
        private System.Windows.Forms.TextBox tbInputFormOption2;
        private System.Windows.Forms.TextBox tbInputFormOption1Text;
    }
}
