namespace Doozy
{
    partial class SetupForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupForm));
            this.label1 = new System.Windows.Forms.Label();
            this.CallTextBox = new System.Windows.Forms.TextBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.saveButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.updateHostsFilesButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.APRSCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.hostsDownloadStatusLabel = new System.Windows.Forms.Label();
            this.hostsDownloadProgressBar = new System.Windows.Forms.ProgressBar();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 29);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Call";
            // 
            // CallTextBox
            // 
            this.CallTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CallTextBox.Location = new System.Drawing.Point(149, 22);
            this.CallTextBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.CallTextBox.MaxLength = 7;
            this.CallTextBox.Name = "CallTextBox";
            this.CallTextBox.Size = new System.Drawing.Size(75, 20);
            this.CallTextBox.TabIndex = 1;
            this.CallTextBox.TextChanged += new System.EventHandler(this.CallTextBox_TextChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(149, 19);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(75, 21);
            this.comboBox1.TabIndex = 2;
            this.comboBox1.SelectionChangeCommitted += new System.EventHandler(this.comboBox1_SelectionChangeCommitted);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 27);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "ICOM radio";
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(12, 260);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 4;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(93, 260);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // updateHostsFilesButton
            // 
            this.updateHostsFilesButton.Location = new System.Drawing.Point(149, 56);
            this.updateHostsFilesButton.Name = "updateHostsFilesButton";
            this.updateHostsFilesButton.Size = new System.Drawing.Size(75, 23);
            this.updateHostsFilesButton.TabIndex = 6;
            this.updateHostsFilesButton.Text = "Update";
            this.updateHostsFilesButton.UseVisualStyleBackColor = true;
            this.updateHostsFilesButton.Click += new System.EventHandler(this.updateHostsFilesButton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 66);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Update hosts files";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.hostsDownloadProgressBar);
            this.groupBox1.Controls.Add(this.hostsDownloadStatusLabel);
            this.groupBox1.Controls.Add(this.APRSCheckBox);
            this.groupBox1.Controls.Add(this.CallTextBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.updateHostsFilesButton);
            this.groupBox1.Location = new System.Drawing.Point(14, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(244, 166);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Global";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 139);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Enable APRS";
            // 
            // APRSCheckBox
            // 
            this.APRSCheckBox.AutoSize = true;
            this.APRSCheckBox.Location = new System.Drawing.Point(149, 139);
            this.APRSCheckBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.APRSCheckBox.Name = "APRSCheckBox";
            this.APRSCheckBox.Size = new System.Drawing.Size(15, 14);
            this.APRSCheckBox.TabIndex = 8;
            this.APRSCheckBox.UseVisualStyleBackColor = true;
            this.APRSCheckBox.CheckedChanged += new System.EventHandler(this.APRSCheckBox_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboBox1);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(14, 188);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(244, 60);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "ICOM";
            // 
            // hostsDownloadStatusLabel
            // 
            this.hostsDownloadStatusLabel.AutoEllipsis = true;
            this.hostsDownloadStatusLabel.Location = new System.Drawing.Point(13, 87);
            this.hostsDownloadStatusLabel.Name = "hostsDownloadStatusLabel";
            this.hostsDownloadStatusLabel.Size = new System.Drawing.Size(211, 17);
            this.hostsDownloadStatusLabel.TabIndex = 10;
            this.hostsDownloadStatusLabel.Text = "Ready to update.";
            this.hostsDownloadStatusLabel.Visible = false;
            // 
            // hostsDownloadProgressBar
            // 
            this.hostsDownloadProgressBar.Location = new System.Drawing.Point(16, 107);
            this.hostsDownloadProgressBar.Name = "hostsDownloadProgressBar";
            this.hostsDownloadProgressBar.Size = new System.Drawing.Size(208, 13);
            this.hostsDownloadProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.hostsDownloadProgressBar.TabIndex = 11;
            this.hostsDownloadProgressBar.Visible = false;
            // 
            // SetupForm
            // 
            this.AcceptButton = this.saveButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(270, 298);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.saveButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "SetupForm";
            this.Text = "Setup";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SetupForm_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox CallTextBox;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button updateHostsFilesButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox APRSCheckBox;
        private System.Windows.Forms.Label hostsDownloadStatusLabel;
        private System.Windows.Forms.ProgressBar hostsDownloadProgressBar;
    }
}
