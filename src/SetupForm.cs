/*
 * Settings dialog for the user's call, the radio's serial port and APRS. These are kept in the
 * GENERAL section of doozy.ini, which sits in a Doozy folder under the user's Personal folder on
 * Windows and in the working directory elsewhere. The constructor fills the controls from the
 * file, and Save writes them back and then calls loadConfig, which copies the file into the static
 * information fields. Closing the form by any route runs loadConfig again, so information ends up
 * matching the file. The Update button downloads reflector host lists into the same folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;
using STA.Settings;
using System.Net.Http;
using System.IO;
using System.IO.Compression;
using System.Collections.Concurrent;

namespace Doozy
{
    public partial class SetupForm : Form
    {
        /// <summary>
        /// Static, and set from the file by the constructor; only a user's pick in the list changes
        /// it, so Save writes the saved port back even when it is missing from the list.
        /// </summary>
        private static string _icomcomport;

        /// <summary>
        /// Display name, source URL and target file name of one host list.
        /// </summary>
        private sealed class HostFileDownload
        {
            public HostFileDownload(string name, string url, string fileName)
            {
                Name = name;
                Url = url;
                FileName = fileName;
            }

            public string Name { get; private set; }
            public string Url { get; private set; }
            public string FileName { get; private set; }
        }

        /// <summary>
        /// Fills the port list first, so the saved port can be selected. When the saved port is not
        /// found, FindStringExact returns -1, which leaves nothing selected.
        /// </summary>
        public SetupForm()
        {
            InitializeComponent();

            string[] portnames = SerialPort.GetPortNames();
            foreach (string s in portnames)
                comboBox1.Items.Add(s);

            INIFile ini;

            if (utils.RunningPlatform() == Platform.Windows)
            {

                FileInfo file = new FileInfo(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Doozy\doozy.ini");
                file.Directory.Create(); // If the directory already exists, this method does nothing.

                ini = new INIFile(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Doozy\doozy.ini");
            }
            else
            {
                ini = new INIFile("doozy.ini");
            }

            CallTextBox.Text = ini.GetValue("GENERAL", "myCall", "NOCALL");
            _icomcomport = ini.GetValue("GENERAL", "comport", "COM1");
            int index = comboBox1.FindStringExact(_icomcomport);
            comboBox1.SelectedIndex = index;

            this.APRSCheckBox.Checked = ini.GetValue("GENERAL", "APRSenabled", false);
        }

        /// <summary>
        /// Downloads run one at a time and a failed list does not stop the rest. The button stays
        /// disabled meanwhile so a second click cannot start an overlapping run. The progress bar
        /// advances in finally, so it reaches its maximum even when some downloads fail. Example:
        /// with JPN off there are 4 lists, and one failure ends with "3 of 4 updated".
        /// </summary>
        private async void updateHostsFilesButton_Click(object sender, EventArgs e)
        {
            var basePath = utils.RunningPlatform() == Platform.Windows
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Doozy")
                : Environment.CurrentDirectory;

            var downloads = new List<HostFileDownload>
            {
                new HostFileDownload("DExtra hosts", "https://hosts.example/hosts/DExtra_Hosts.txt", "DExtra_Hosts.txt"),
                new HostFileDownload("DCS hosts", "https://hosts.example/hosts/DCS_Hosts.txt", "DCS_Hosts.txt"),
                new HostFileDownload("DPlus hosts", "https://hosts.example/hosts/DPlus_Hosts.txt", "DPlus_Hosts.txt")
            };

            if (information.JPN)
            {
                downloads.Add(new HostFileDownload("JPN hosts", "https://hosts.example/hosts/JPN_Hosts.txt", "JPN_Hosts.txt"));
            }

            // Always last, so with JPN on there are 5 downloads.
            downloads.Add(new HostFileDownload("XLX hosts", "http://xlxapi.rlx.lu/api.php?do=GetReflectors", "XLX_Hosts.txt"));

            updateHostsFilesButton.Enabled = false;
            hostsDownloadProgressBar.Minimum = 0;
            hostsDownloadProgressBar.Maximum = downloads.Count;
            hostsDownloadProgressBar.Value = 0;
            hostsDownloadProgressBar.Visible = true;
            hostsDownloadStatusLabel.Visible = true;

            var failedDownloads = new List<string>();

            for (var i = 0; i < downloads.Count; i++)
            {
                var download = downloads[i];
                hostsDownloadStatusLabel.Text = $"Downloading {download.Name} ({i + 1}/{downloads.Count})...";

                try
                {
                    await FileDownloader.DownloadFileAsync(download.Url, Path.Combine(basePath, download.FileName), 10000);
                }
                catch (Exception)
                {
                    failedDownloads.Add(download.Name);
                }
                finally
                {
                    hostsDownloadProgressBar.Value = i + 1;
                }
            }

            hostsDownloadStatusLabel.Text = failedDownloads.Count == 0
                ? "Hosts files are up to date."
                : $"Some downloads failed ({downloads.Count - failedDownloads.Count} of {downloads.Count} updated).";

            updateHostsFilesButton.Enabled = true;
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // This checks the text now in the box. What gets saved is the box text, uppercased,
            // with everything but letters and digits removed.
            if (CallTextBox.Text.Trim().Length > 7)
            {
                MessageBox.Show("Call can not exceed 7 characters!");
                return;
            }


            // save settings

            INIFile ini;

            if (utils.RunningPlatform() == Platform.Windows)
            {

                FileInfo file = new FileInfo(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Doozy\doozy.ini");
                file.Directory.Create(); // If the directory already exists, this method does nothing.

                ini = new INIFile(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Doozy\doozy.ini");
            }
            else
            {
                ini = new INIFile("doozy.ini");
            }


            // For example, "ab1 c" is stored as AB1C.
            ini.SetValue("GENERAL", "myCall", string.Concat(CallTextBox.Text.ToUpper().Where(char.IsLetterOrDigit)));
            ini.SetValue("GENERAL", "comport", _icomcomport);
            ini.SetValue("GENERAL", "APRSenabled", this.APRSCheckBox.Checked);

            ini.Flush();

            // Copies the new values into information; closing the form below runs loadConfig once
            // more through SetupForm_FormClosed.
            loadConfig();

            Form.ActiveForm.Close();

        }

        /// <summary>
        /// Fires only on a user's choice, not on the constructor's SelectedIndex, so until then
        /// _icomcomport keeps the file's value.
        /// </summary>
        private void comboBox1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            _icomcomport = comboBox1.GetItemText(comboBox1.SelectedItem);
        }

        /// <summary>
        /// Reads the same file as the constructor and Save, falling back to NOCALL, COM1 and false
        /// for missing keys. This form never writes the jpn key, so that value changes only when
        /// the file is edited some other way.
        /// </summary>
        public static void loadConfig()
        {
            INIFile ini;

            if (utils.RunningPlatform() == Platform.Windows)
            {

                FileInfo file = new FileInfo(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Doozy\doozy.ini");
                file.Directory.Create(); // If the directory already exists, this method does nothing.

                ini = new INIFile(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Doozy\doozy.ini");
            }
            else
            {
                ini = new INIFile("doozy.ini");
            }

            information.myCall = ini.GetValue("GENERAL", "myCall", "NOCALL").ToUpper();
            information.terminalSerial = ini.GetValue("GENERAL", "comport", "COM1");
            information.JPN = ini.GetValue("GENERAL", "jpn", false);
            information.APRSenabled = ini.GetValue("GENERAL", "APRSenabled", false);
        }

        /// <summary>
        /// The APRS box sets information.APRSenabled at once, so closing without Save (Cancel, or
        /// the window's close box) reads the saved settings back.
        /// </summary>
        private void SetupForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            loadConfig();
        }

        /// <summary>
        /// Also runs when the constructor sets Checked from a saved true, so
        /// information.APRSenabled follows the file as soon as the dialog opens.
        /// </summary>
        private void APRSCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.APRSCheckBox.Checked)
                information.APRSenabled = true;
            else
                information.APRSenabled = false;
        }

        /// <summary>
        /// Warns on every change while the text holds a slash, backslash, dash or space, but leaves
        /// the text as it is.
        /// </summary>
        private void CallTextBox_TextChanged(object sender, EventArgs e)
        {
            char[] illegalChars = { '/', '\\', '-', ' ' };
            if (CallTextBox.Text.IndexOfAny(illegalChars) >= 0)
            {
                MessageBox.Show("Your Call contains illegal characters. \n Only use your call. No additional characters.");
                return;
            }
        }
    }
}
