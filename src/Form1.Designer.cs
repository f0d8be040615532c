namespace Doozy
{
    partial class Form1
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.terminalModeStatuslabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.APRSlabel = new System.Windows.Forms.Label();
            this.JPNDescription = new System.Windows.Forms.Label();
            this.GPSpictureBox = new System.Windows.Forms.PictureBox();
            this.hisSlowGPSDataText = new System.Windows.Forms.Label();
            this.dynamicCalllabelSmall = new System.Windows.Forms.Label();
            this.hisSlowDataText = new System.Windows.Forms.Label();
            this.PTTlabel = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dynamicDSTARstatus = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dynamicCalllabel = new System.Windows.Forms.Label();
            this.staticCalllabel = new System.Windows.Forms.Label();
            this.terminalModeToggleSwitch = new JCS.ToggleSwitch();
            this.label1 = new System.Windows.Forms.Label();
            this.DSTARProtocolcomboBox = new System.Windows.Forms.ComboBox();
            this.DSTARReflectorsComboBox = new System.Windows.Forms.ComboBox();
            this.ModuleComboBox = new System.Windows.Forms.ComboBox();
            this.connecttoggleSwitch = new JCS.ToggleSwitch();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.setupButton = new System.Windows.Forms.Button();
            this.aboutButton = new System.Windows.Forms.Button();
            this.donateButton = new System.Windows.Forms.Button();
            this.lastheardListView = new System.Windows.Forms.ListView();
            this.Date = new System.Windows.Forms.ColumnHeader();
            this.Call = new System.Windows.Forms.ColumnHeader();
            this.Reflector = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GPSpictureBox)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // terminalModeStatuslabel
            // 
            this.terminalModeStatuslabel.AutoSize = true;
            this.terminalModeStatuslabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.terminalModeStatuslabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.terminalModeStatuslabel.Location = new System.Drawing.Point(10, 15);
            this.terminalModeStatuslabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.terminalModeStatuslabel.Name = "terminalModeStatuslabel";
            this.terminalModeStatuslabel.Size = new System.Drawing.Size(185, 20);
            this.terminalModeStatuslabel.TabIndex = 2;
            this.terminalModeStatuslabel.Text = "terminalModeStatuslabel";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(183)))), ((int)(((byte)(254)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.APRSlabel);
            this.panel1.Controls.Add(this.JPNDescription);
            this.panel1.Controls.Add(this.GPSpictureBox);
            this.panel1.Controls.Add(this.hisSlowGPSDataText);
            this.panel1.Controls.Add(this.dynamicCalllabelSmall);
            this.panel1.Controls.Add(this.hisSlowDataText);
            this.panel1.Controls.Add(this.PTTlabel);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.dynamicCalllabel);
            this.panel1.Controls.Add(this.staticCalllabel);
            this.panel1.Location = new System.Drawing.Point(16, 94);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(488, 157);
            this.panel1.TabIndex = 3;
            // 
            // APRSlabel
            // 
            this.APRSlabel.AutoSize = true;
            this.APRSlabel.Location = new System.Drawing.Point(424, 13);
            this.APRSlabel.Name = "APRSlabel";
            this.APRSlabel.Size = new System.Drawing.Size(0, 13);
            this.APRSlabel.TabIndex = 20;
            this.APRSlabel.Click += new System.EventHandler(this.APRSlabel_Click);
            // 
            // JPNDescription
            // 
            this.JPNDescription.AutoSize = true;
            this.JPNDescription.Location = new System.Drawing.Point(64, 13);
            this.JPNDescription.Name = "JPNDescription";
            this.JPNDescription.Size = new System.Drawing.Size(60, 13);
            this.JPNDescription.TabIndex = 17;
            this.JPNDescription.Text = "Description";
            // 
            // GPSpictureBox
            // 
            this.GPSpictureBox.BackColor = System.Drawing.Color.Transparent;
            this.GPSpictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.GPSpictureBox.Image = ((System.Drawing.Image)(resources.GetObject("GPSpictureBox.Image")));
            this.GPSpictureBox.Location = new System.Drawing.Point(449, 72);
            this.GPSpictureBox.Margin = new System.Windows.Forms.Padding(2);
            this.GPSpictureBox.Name = "GPSpictureBox";
            this.GPSpictureBox.Size = new System.Drawing.Size(31, 41);
            this.GPSpictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.GPSpictureBox.TabIndex = 16;
            this.GPSpictureBox.TabStop = false;
            this.GPSpictureBox.Click += new System.EventHandler(this.GPSpictureBox_Click);
            // 
            // hisSlowGPSDataText
            // 
            this.hisSlowGPSDataText.AutoSize = true;
            this.hisSlowGPSDataText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hisSlowGPSDataText.Location = new System.Drawing.Point(244, 84);
            this.hisSlowGPSDataText.Name = "hisSlowGPSDataText";
            this.hisSlowGPSDataText.Size = new System.Drawing.Size(85, 15);
            this.hisSlowGPSDataText.TabIndex = 19;
            this.hisSlowGPSDataText.Text = "SlowDataGPS";
            // 
            // dynamicCalllabelSmall
            // 
            this.dynamicCalllabelSmall.AutoSize = true;
            this.dynamicCalllabelSmall.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dynamicCalllabelSmall.Location = new System.Drawing.Point(323, 38);
            this.dynamicCalllabelSmall.Name = "dynamicCalllabelSmall";
            this.dynamicCalllabelSmall.Size = new System.Drawing.Size(93, 39);
            this.dynamicCalllabelSmall.TabIndex = 18;
            this.dynamicCalllabelSmall.Text = "ID31";
            // 
            // hisSlowDataText
            // 
            this.hisSlowDataText.AutoSize = true;
            this.hisSlowDataText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hisSlowDataText.Location = new System.Drawing.Point(38, 84);
            this.hisSlowDataText.Name = "hisSlowDataText";
            this.hisSlowDataText.Size = new System.Drawing.Size(78, 20);
            this.hisSlowDataText.TabIndex = 17;
            this.hisSlowDataText.Text = "SlowData";
            // 
            // PTTlabel
            // 
            this.PTTlabel.AutoSize = true;
            this.PTTlabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PTTlabel.ForeColor = System.Drawing.Color.Red;
            this.PTTlabel.Location = new System.Drawing.Point(3, 4);
            this.PTTlabel.Name = "PTTlabel";
            this.PTTlabel.Size = new System.Drawing.Size(55, 25);
            this.PTTlabel.TabIndex = 16;
            this.PTTlabel.Text = "PTT";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dynamicDSTARstatus);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.InfoText;
            this.groupBox2.Location = new System.Drawing.Point(247, 107);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(233, 43);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Reflector";
            // 
            // dynamicDSTARstatus
            // 
            this.dynamicDSTARstatus.AutoSize = true;
            this.dynamicDSTARstatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dynamicDSTARstatus.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dynamicDSTARstatus.Location = new System.Drawing.Point(6, 16);
            this.dynamicDSTARstatus.Name = "dynamicDSTARstatus";
            this.dynamicDSTARstatus.Size = new System.Drawing.Size(166, 20);
            this.dynamicDSTARstatus.TabIndex = 6;
            this.dynamicDSTARstatus.Text = "dynamicDSTARstatus";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.terminalModeStatuslabel);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.InfoText;
            this.groupBox1.Location = new System.Drawing.Point(3, 107);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(233, 43);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Radio";
            // 
            // dynamicCalllabel
            // 
            this.dynamicCalllabel.AutoSize = true;
            this.dynamicCalllabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dynamicCalllabel.Location = new System.Drawing.Point(144, 38);
            this.dynamicCalllabel.Name = "dynamicCalllabel";
            this.dynamicCalllabel.Size = new System.Drawing.Size(145, 39);
            this.dynamicCalllabel.TabIndex = 4;
            this.dynamicCalllabel.Text = "LORBELIA";
            // 
            // staticCalllabel
            // 
            this.staticCalllabel.AutoSize = true;
            this.staticCalllabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.staticCalllabel.Location = new System.Drawing.Point(36, 38);
            this.staticCalllabel.Name = "staticCalllabel";
            this.staticCalllabel.Size = new System.Drawing.Size(107, 39);
            this.staticCalllabel.TabIndex = 3;
            this.staticCalllabel.Text = "CALL";
            // 
            // terminalModeToggleSwitch
            // 
            this.terminalModeToggleSwitch.Location = new System.Drawing.Point(16, 15);
            this.terminalModeToggleSwitch.Margin = new System.Windows.Forms.Padding(2);
            this.terminalModeToggleSwitch.Name = "terminalModeToggleSwitch";
            this.terminalModeToggleSwitch.OffFont = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.terminalModeToggleSwitch.OnFont = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.terminalModeToggleSwitch.Size = new System.Drawing.Size(65, 24);
            this.terminalModeToggleSwitch.Style = JCS.ToggleSwitch.ToggleSwitchStyle.Iphone;
            this.terminalModeToggleSwitch.TabIndex = 1;
            this.terminalModeToggleSwitch.CheckedChanged += new JCS.ToggleSwitch.CheckedChangedDelegate(this.terminalModeToggleSwitch_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(18, 262);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "Doozy by LORBELIA";
            // 
            // DSTARProtocolcomboBox
            // 
            this.DSTARProtocolcomboBox.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.DSTARProtocolcomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DSTARProtocolcomboBox.Enabled = false;
            this.DSTARProtocolcomboBox.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSTARProtocolcomboBox.FormattingEnabled = true;
            this.DSTARProtocolcomboBox.Items.AddRange(new object[] {
            "DCS",
            "REF",
            "XLX"});
            this.DSTARProtocolcomboBox.Location = new System.Drawing.Point(16, 58);
            this.DSTARProtocolcomboBox.Name = "DSTARProtocolcomboBox";
            this.DSTARProtocolcomboBox.Size = new System.Drawing.Size(65, 28);
            this.DSTARProtocolcomboBox.TabIndex = 2;
            this.DSTARProtocolcomboBox.SelectedIndexChanged += new System.EventHandler(this.DSTARProtocolcomboBox_SelectedIndexChanged);
            this.DSTARProtocolcomboBox.SelectionChangeCommitted += new System.EventHandler(this.DSTARProtocolcomboBox_SelectionChangeCommitted);
            // 
            // DSTARReflectorsComboBox
            // 
            this.DSTARReflectorsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DSTARReflectorsComboBox.Enabled = false;
            this.DSTARReflectorsComboBox.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSTARReflectorsComboBox.FormattingEnabled = true;
            this.DSTARReflectorsComboBox.Location = new System.Drawing.Point(88, 58);
            this.DSTARReflectorsComboBox.Name = "DSTARReflectorsComboBox";
            this.DSTARReflectorsComboBox.Size = new System.Drawing.Size(121, 28);
            this.DSTARReflectorsComboBox.TabIndex = 3;
            this.DSTARReflectorsComboBox.SelectionChangeCommitted += new System.EventHandler(this.DSTARReflectorsComboBox_SelectionChangeCommitted);
            // 
            // ModuleComboBox
            // 
            this.ModuleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ModuleComboBox.Enabled = false;
            this.ModuleComboBox.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ModuleComboBox.FormattingEnabled = true;
            this.ModuleComboBox.Location = new System.Drawing.Point(215, 58);
            this.ModuleComboBox.Name = "ModuleComboBox";
            this.ModuleComboBox.Size = new System.Drawing.Size(39, 28);
            this.ModuleComboBox.TabIndex = 4;
            this.ModuleComboBox.SelectionChangeCommitted += new System.EventHandler(this.ModuleComboBox_SelectionChangeCommitted);
            // 
            // connecttoggleSwitch
            // 
            this.connecttoggleSwitch.Enabled = false;
            this.connecttoggleSwitch.Location = new System.Drawing.Point(259, 58);
            this.connecttoggleSwitch.Margin = new System.Windows.Forms.Padding(2);
            this.connecttoggleSwitch.Name = "connecttoggleSwitch";
            this.connecttoggleSwitch.OffFont = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.connecttoggleSwitch.OnFont = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.connecttoggleSwitch.Size = new System.Drawing.Size(65, 28);
            this.connecttoggleSwitch.Style = JCS.ToggleSwitch.ToggleSwitchStyle.Iphone;
            this.connecttoggleSwitch.TabIndex = 5;
            this.connecttoggleSwitch.CheckedChanged += new JCS.ToggleSwitch.CheckedChangedDelegate(this.connecttoggleSwitch_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(551, 262);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(154, 20);
            this.label2.TabIndex = 10;
            this.label2.Text = "ICOM terminal mode";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(329, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "CONNECT";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(90, 26);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(23, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "ON";
            // 
            // versionLabel
            // 
            this.versionLabel.AutoSize = true;
            this.versionLabel.Location = new System.Drawing.Point(212, 265);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(41, 13);
            this.versionLabel.TabIndex = 13;
            this.versionLabel.Text = "version";
            // 
            // setupButton
            // 
            this.setupButton.BackgroundImage = global::Doozy.Properties.Resources.setup_icon_128;
            this.setupButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.setupButton.Location = new System.Drawing.Point(472, 58);
            this.setupButton.Margin = new System.Windows.Forms.Padding(2);
            this.setupButton.Name = "setupButton";
            this.setupButton.Size = new System.Drawing.Size(28, 28);
            this.setupButton.TabIndex = 6;
            this.setupButton.UseVisualStyleBackColor = true;
            this.setupButton.Click += new System.EventHandler(this.setupButton_Click);
            // 
            // aboutButton
            // 
            this.aboutButton.BackgroundImage = global::Doozy.Properties.Resources.About__2;
            this.aboutButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.aboutButton.Location = new System.Drawing.Point(438, 58);
            this.aboutButton.Margin = new System.Windows.Forms.Padding(2);
            this.aboutButton.Name = "aboutButton";
            this.aboutButton.Size = new System.Drawing.Size(27, 28);
            this.aboutButton.TabIndex = 14;
            this.aboutButton.UseVisualStyleBackColor = true;
            this.aboutButton.Click += new System.EventHandler(this.aboutButton_Click);
            // 
            // donateButton
            // 
            this.donateButton.BackColor = System.Drawing.Color.Transparent;
            this.donateButton.BackgroundImage = global::Doozy.Properties.Resources.ppdonate;
            this.donateButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.donateButton.Location = new System.Drawing.Point(405, 15);
            this.donateButton.Margin = new System.Windows.Forms.Padding(2);
            this.donateButton.Name = "donateButton";
            this.donateButton.Size = new System.Drawing.Size(99, 32);
            this.donateButton.TabIndex = 15;
            this.donateButton.UseVisualStyleBackColor = false;
            this.donateButton.Click += new System.EventHandler(this.donateButton_Click);
            // 
            // lastheardListView
            // 
            this.lastheardListView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(183)))), ((int)(((byte)(254)))));
            this.lastheardListView.CausesValidation = false;
            this.lastheardListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Date,
            this.Call,
            this.Reflector});
            this.lastheardListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lastheardListView.FullRowSelect = true;
            this.lastheardListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lastheardListView.HideSelection = false;
            this.lastheardListView.LabelWrap = false;
            this.lastheardListView.Location = new System.Drawing.Point(509, 15);
            this.lastheardListView.MultiSelect = false;
            this.lastheardListView.Name = "lastheardListView";
            this.lastheardListView.Size = new System.Drawing.Size(196, 235);
            this.lastheardListView.TabIndex = 16;
            this.lastheardListView.UseCompatibleStateImageBehavior = false;
            this.lastheardListView.View = System.Windows.Forms.View.Details;
            this.lastheardListView.DoubleClick += new System.EventHandler(this.lastheardListView_DoubleClick);
            // 
            // Date
            // 
            this.Date.Text = "Time";
            this.Date.Width = 58;
            // 
            // Call
            // 
            this.Call.Text = "Call";
            this.Call.Width = 64;
            // 
            // Reflector
            // 
            this.Reflector.Text = "Reflector";
            this.Reflector.Width = 70;
            // 
            // Form1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(720, 284);
            this.Controls.Add(this.lastheardListView);
            this.Controls.Add(this.donateButton);
            this.Controls.Add(this.aboutButton);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.setupButton);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.connecttoggleSwitch);
            this.Controls.Add(this.ModuleComboBox);
            this.Controls.Add(this.DSTARReflectorsComboBox);
            this.Controls.Add(this.DSTARProtocolcomboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.terminalModeToggleSwitch);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "Form1";
            this.Text = "Doozy";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GPSpictureBox)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label terminalModeStatuslabel;
        private System.Windows.Forms.Panel panel1;
        private JCS.ToggleSwitch terminalModeToggleSwitch;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox DSTARProtocolcomboBox;
        private System.Windows.Forms.ComboBox DSTARReflectorsComboBox;
        private System.Windows.Forms.ComboBox ModuleComboBox;
        private JCS.ToggleSwitch connecttoggleSwitch;
        private System.Windows.Forms.Label dynamicCalllabel;
        private System.Windows.Forms.Label staticCalllabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label dynamicDSTARstatus;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button setupButton;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label PTTlabel;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Button aboutButton;
        private System.Windows.Forms.Button donateButton;
        private System.Windows.Forms.Label hisSlowDataText;
        private System.Windows.Forms.Label dynamicCalllabelSmall;
        private System.Windows.Forms.Label hisSlowGPSDataText;
        private System.Windows.Forms.PictureBox GPSpictureBox;
        private System.Windows.Forms.ListView lastheardListView;
        private System.Windows.Forms.ColumnHeader Date;
        private System.Windows.Forms.ColumnHeader Call;
        private System.Windows.Forms.ColumnHeader Reflector;
        private System.Windows.Forms.Label JPNDescription;
        private System.Windows.Forms.Label APRSlabel;
    }
}
