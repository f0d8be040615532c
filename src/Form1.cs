/*
 * Drives the main window of a radio linking program. Static status events from the serial
 * terminal, the DCS and DPLUS links, the RX/TX timer and the slow-data decoder are wired to
 * setters that switch to the UI thread before they touch any label. The protocol, reflector and
 * module pickers are rebuilt from host lists and restored from saved settings kept per protocol,
 * and each user pick is written back to Settings at once. The terminal switch opens or closes the
 * serial port and the APRS client. A CONNECTED status enables the link switch and the pickers, and
 * DISCONNECTED disables them; the link switch then picks DCSConnection or DPLUSConnection
 * according to the protocol.
 */
using Doozy.Properties;
using JCS;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using static Doozy.information;

namespace Doozy
{
    public partial class Form1 : Form
        
    {
        

        public Form1()
        {
            // Controls must exist before the handlers below write to them, and loadConfig runs
            // before JPN and the saved selections are read further down.
            InitializeComponent();
            SetupForm.loadConfig();
            // Each handler reads the static status property after its event fires and passes it to
            // a setter that marshals to the UI thread. They are attached before the timer and the
            // queue start at the end, so early status changes still reach the labels.
            SerialTerminal.StatusTextChangedStatusENUM += (sender1, e1) => SetTerminalModeStatusTextENUM(SerialTerminal.StatusTextStatusENUM);
            DCSConnection.StatusTextChangedDCS += (sender1, e1) => SetDSTARText(DCSConnection.StatusTextDCS);
            DCSConnection.StatusCallChangedDCS += (sender1, e1) => SetCallText(DCSConnection.StatusCallDCS);
            DPLUSConnection.StatusTextChangedDPLUS += (sender1, e1) => SetDSTARText(DPLUSConnection.StatusTextDPLUS);
            RXTXTimer2.StatusRXTXChanged += (sender1, e1) => SetRXTXText(RXTXTimer2.StatusRXTX);
            DSTARSlowData.StatusTextChangedSlowData += (sender1, e1) => SetDSTARTextSlowData(DSTARSlowData.StatusTextSlowData);
            DSTARSlowData.StatusTextChangedSlowDataGPS += (sender1, e1) => SetDSTARTextSlowDataGPS(DSTARSlowData.StatusTextSlowDataGPS);

            // Clears the designer's placeholder texts, so nothing shows until a real status
            // arrives.
            terminalModeStatuslabel.Text = "";
            dynamicDSTARstatus.Text = "";
            JPNDescription.Text = "";
            // Modules are the letters A to Z, and each protocol restores its saved letter from
            // this list.
            ModuleComboBox.DataSource = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
            // JPN adds a fifth protocol choice. Either way, this bound list replaces the
            // DCS/REF/XLX items set in the designer.
            if (JPN == false)
            {
                DSTARProtocolcomboBox.DataSource = new string[] { "DCS", "XRF", "REF", "XLX" };
            }
            else
            {
                DSTARProtocolcomboBox.DataSource = new string[] { "DCS", "XRF", "REF", "XLX","JPN" };
            }
          
            // Restores the last protocol. Assigning DataSource or SelectedItem raises
            // SelectedIndexChanged but not SelectionChangeCommitted, so these programmatic picks
            // never overwrite the saved settings.
            DSTARProtocolcomboBox.SelectedItem = Settings.Default.savedDSTARType;
            // Reflector items are shown and matched by their Key property, which lets
            // SelectedValue restore a saved reflector name.
            DSTARReflectorsComboBox.DisplayMember = "Key";
            DSTARReflectorsComboBox.ValueMember = "Key";
            // Each protocol keeps its own saved reflector and module, so each case binds the
            // matching host list and restores both. Protocol text that matches no case binds
            // nothing here.
            switch (DSTARProtocolcomboBox.Text)
            {
                
                case "DCS":
                    DSTARReflectorsComboBox.DataSource = new BindingSource(DSTARHostFiles.returnDCS(), null);
                    DSTARReflectorsComboBox.SelectedValue = Settings.Default.savedDCSDSTARReflector;
                    ModuleComboBox.SelectedItem = Settings.Default.savedDCSDSTARModule;
                    break;
                case "REF":
                    DSTARReflectorsComboBox.DataSource = new BindingSource(DSTARHostFiles.returnREF(), null);
                    DSTARReflectorsComboBox.SelectedValue = Settings.Default.savedREFDSTARReflector;
                    ModuleComboBox.SelectedItem = Settings.Default.savedREFDSTARModule;
                    break;
                case "XLX":
                    DSTARReflectorsComboBox.DataSource = new BindingSource(DSTARHostFiles.returnXLXDSTAR(), null);
                    DSTARReflectorsComboBox.SelectedValue = Settings.Default.savedXLXDSTARReflector;
                    ModuleComboBox.SelectedItem = Settings.Default.savedXLXDSTARModule;
                    break;
                case "XRF":
                    DSTARReflectorsComboBox.DataSource = new BindingSource(DSTARHostFiles.returnXRF(), null);
                    DSTARReflectorsComboBox.SelectedValue = Settings.Default.savedXRFDSTARReflector;
                    ModuleComboBox.SelectedItem = Settings.Default.savedXRFDSTARModule;
                    break;
                case "JPN":
                    DSTARReflectorsComboBox.DataSource = new BindingSource(DSTARHostFiles.returnJPN(), null);
                    DSTARReflectorsComboBox.SelectedValue = Settings.Default.savedJPNDSTARReflector;
                    ModuleComboBox.SelectedItem = Settings.Default.savedJPNDSTARModule;
                    // The description lookup reads the reflector text that was just restored, so
                    // it must come after the SelectedValue assignment.
                    JPNDescription.Text = DSTARHostFiles.searchJPNDescription(DSTARReflectorsComboBox.Text);
                    break;
                default:
                    break;
            }
            
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            versionLabel.Text = "Version " + version.ToString();
            information.doozyVersion = version.ToString();


            //start RXTXTimer
            RXTXTimer2.startTimer();
            // versionCheck runs synchronously inside the constructor, so the window appears only
            // after the download returns or fails.
            ICOMQueus.start();
            versionCheck();
        }
        private void versionCheck()
        {
            try
            {
                string versionSTRING;
                using (var webClient = new System.Net.WebClient())
                {
                    versionSTRING = webClient.DownloadString(
                        "https://software.lorbelia.example/Doozy/VERSION");
                }

                System.Version webVersion;
                // Trim removes surrounding whitespace, such as a trailing newline, so that
                // TryParse sees only the version text.
                if (System.Version.TryParse(versionSTRING.Trim(), out webVersion))
                {
                    var currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                    if (webVersion > currentVersion)
                    {
                        MessageBox.Show("New version available!\nDownload new version at https://software.lorbelia.example/Doozy \nPLEASE UPDATE!!");
                    }
                }
            }
            catch (System.Net.WebException) { }
        }

        //cross thread calls
        //RXTX FROM ICOM


        delegate void SetTimeoutCallBack(information.QSOSTATUS status);
        /// <summary>
        /// May be called on the thread that raised the timer event. Invoke then re-enters this
        /// method on the UI thread and blocks the caller until it returns. All three labels were
        /// created on the form's thread, so the combined check acts like a single InvokeRequired
        /// test.
        /// </summary>
        private void SetRXTXText(information.QSOSTATUS text1)
        {
            if (this.PTTlabel.InvokeRequired && this.dynamicCalllabel.InvokeRequired && this.dynamicCalllabelSmall.InvokeRequired)
            {
                SetTimeoutCallBack d = new SetTimeoutCallBack(SetRXTXText);
                this.Invoke(d, new object[] { text1 });
            }
            else
            {

                switch (text1)
                {
                    // RX shows the remote call with its short suffix after a slash, turns the
                    // panel green, and adds a last-heard row for each RX status received.
                    case information.QSOSTATUS.RX:
                        this.PTTlabel.ForeColor = Color.Green;
                        this.PTTlabel.Text = "RX";
                        this.dynamicCalllabel.Text = information.hisCall;
                        dynamicCalllabelSmall.Text = "/ " + information.hisCallsmall;
                        this.panel1.BackColor = Color.FromArgb(52, 235, 94);
                        addLastheard();
                        break;
                    // TX shows the radio's own call and suffix with padding trimmed off, on a red
                    // panel.
                    case information.QSOSTATUS.TX:
                        this.PTTlabel.ForeColor = Color.Red;
                        this.PTTlabel.Text = "TX";
                        this.dynamicCalllabel.Text = information.myCallFromICOM.Trim();
                        dynamicCalllabelSmall.Text = information.mySmallCallFromICOM.Trim();
                        this.panel1.BackColor = Color.FromArgb(255, 77, 74);
                        break;
                    // IDLE clears each per-transmission field, hides the GPS icon and restores the
                    // designer's blue panel colour (115, 183, 254).
                    case information.QSOSTATUS.IDLE:
                        this.PTTlabel.ForeColor = Color.Black;
                        this.PTTlabel.Text = "IDLE";
                        this.dynamicCalllabel.Text = "";
                        hisSlowDataText.Text = "";
                        dynamicCalllabelSmall.Text = "";
                        hisSlowGPSDataText.Text = "";
                        GPSpictureBox.Visible = false;
                        this.panel1.BackColor = Color.FromArgb(115, 183, 254);
                        break;
                }
            }
        }
        /// <summary>
        /// Appends a row of time, call and reflector. The time uses a 12-hour invariant format, so
        /// 14:05 reads 02:05 PM. When 12 rows are present the oldest is removed first, so this
        /// method never grows the list past 12 rows, and the newest row is scrolled into view.
        /// </summary>
        private void addLastheard()
        {
            var lastDateItem = new ListViewItem(new[] { DateTime.Now.ToString(@"hh:mm tt", CultureInfo.InvariantCulture), information.hisCall, information.reflectorName });

            if (lastheardListView.Items.Count > 11)
            {
                lastheardListView.Items.RemoveAt(0);
            }
            lastheardListView.Items.Add(lastDateItem);
            lastheardListView.Items[lastheardListView.Items.Count - 1].EnsureVisible();

        }
        //FOR SETTING TEXT

        delegate void SetTextCallBackSlowData(string text);
        /// <summary>
        /// Marshals slow-data text onto the UI thread in the same way as SetRXTXText.
        /// </summary>
        private void SetDSTARTextSlowData(string text)
        {
            if (this.hisSlowDataText.InvokeRequired)
            {
                SetTextCallBackSlowData d = new SetTextCallBackSlowData(SetDSTARTextSlowData);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.hisSlowDataText.Text = text;
            }
        }

        delegate void SetTextCallBackSlowDataGPS(string text);
        /// <summary>
        /// Arriving GPS text also shows the map icon. The icon stays visible until an IDLE status
        /// hides it, and clicking it opens the coordinates held in information.lat and
        /// information.lon.
        /// </summary>
        private void SetDSTARTextSlowDataGPS(string text)
        {
            if (this.hisSlowGPSDataText.InvokeRequired)
            {
                SetTextCallBackSlowDataGPS d = new SetTextCallBackSlowDataGPS(SetDSTARTextSlowDataGPS);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.hisSlowGPSDataText.Text = text;
                GPSpictureBox.Visible = true;
            }

        }




        delegate void SetTerminalmodeStatusTextCallbackENUM(SerialTerminal.RADIOSTATUS text);
        /// <summary>
        /// Maps the serial terminal's state onto the status label and onto whether the reflector
        /// controls can be used.
        /// </summary>
        private void SetTerminalModeStatusTextENUM(SerialTerminal.RADIOSTATUS text)
        {
            if (this.terminalModeStatuslabel.InvokeRequired)
            {
                SetTerminalmodeStatusTextCallbackENUM d = new SetTerminalmodeStatusTextCallbackENUM(SetTerminalModeStatusTextENUM);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                switch (text)
                {
                    // CONNECTED unlocks the link switch and the pickers, which start out disabled
                    // in the designer.
                    case SerialTerminal.RADIOSTATUS.CONNECTED:
                        this.terminalModeStatuslabel.Text = "Connected";
                        connecttoggleSwitch.Enabled = true;
                        DSTARProtocolcomboBox.Enabled = true;
                        DSTARReflectorsComboBox.Enabled = true;
                        ModuleComboBox.Enabled = true;
                        break;
                    case SerialTerminal.RADIOSTATUS.CONNECTING:
                        this.terminalModeStatuslabel.Text = "Connecting";
                        break;
                    // The link switch is unchecked before the pickers are disabled. When its
                    // handler runs for an uncheck it unlinks both connections and re-enables the
                    // pickers, so the disable lines must stay after it.
                    case SerialTerminal.RADIOSTATUS.DISCONNECTED:
                        this.terminalModeStatuslabel.Text = "Disconnected";
                        connecttoggleSwitch.Checked = false;
                        connecttoggleSwitch.Enabled = false;
                        DSTARProtocolcomboBox.Enabled = false;
                        DSTARReflectorsComboBox.Enabled = false;
                        ModuleComboBox.Enabled = false;
                        break;

                }
            }
        }

        delegate void SetDSTARTextCallback(string text);
        /// <summary>
        /// Status events from both DCS and DPLUS feed this one label, so it shows whichever link
        /// reported last.
        /// </summary>
        private void SetDSTARText(string text)
        {
            if (this.dynamicDSTARstatus.InvokeRequired)
            {
                SetDSTARTextCallback d = new SetDSTARTextCallback(SetDSTARText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.dynamicDSTARstatus.Text = text;

            }
        }
        delegate void SetCallCallBack(string call);
        delegate void SetDSTARCallCallback(string text);
        /// <summary>
        /// Set by DCS call events. A later RX, TX or IDLE status from SetRXTXText overwrites the
        /// same label.
        /// </summary>
        private void SetCallText(string text)
        {
            if (this.dynamicCalllabel.InvokeRequired)
            {
                SetDSTARCallCallback d = new SetDSTARCallCallback(SetCallText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.dynamicCalllabel.Text = text;

            }
        }
        private void button1_Click(object sender, EventArgs e)
        {
        }


        private void button2_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checking the switch opens the serial port and disables the setup button, so settings
        /// cannot be changed while the port is open.
        /// </summary>
        private void terminalModeToggleSwitch_CheckedChanged(object sender, EventArgs e)
        {

            if (terminalModeToggleSwitch.Checked)
            {
                setupButton.Enabled = false;

                SerialTerminal.openSerial();
                // The APRS client is closed before it connects, so a repeated toggle does not
                // leave an earlier connection open. With APRS off it is closed as well.
                if(APRSenabled == true)
                { 
                APRSClient.close();
                APRSClient.connect("aprs.lorbelia.example", 14580);
                    APRSlabel.Text = "APRS:ON";
                }
                else
                {
                    APRSlabel.Text = "APRS:OFF";
                    APRSClient.close();
                }
            }

            // The unchecked path closes the port and the APRS client and re-enables setup.
            if (!terminalModeToggleSwitch.Checked)
            {
                APRSlabel.Text = "APRS:OFF";
                SerialTerminal.closeSerial();
                setupButton.Enabled = true;
                APRSClient.close();
            }



        }
        private void connecttoggleSwitch_CheckedChanged(object sender, EventArgs e)
        {
            // The pickers are locked while linked, so the shown reflector and module stay those of
            // the live link.
            if (connecttoggleSwitch.Checked)
            {
                DSTARProtocolcomboBox.Enabled = false;
                DSTARReflectorsComboBox.Enabled = false;
                ModuleComboBox.Enabled = false;
                // The link target is the reflector name padded to six characters, then a space,
                // then the module. DCS001 with module C gives "DCS001 C", and XRF02 gives "XRF02
                // C". The address comes from the host list lookup for that protocol.
                switch (DSTARProtocolcomboBox.Text)
                {
                    case "DCS":
                        m_dstarmodes = information.DSTARMODES.DCS;
                        DCSConnection.link(DSTARReflectorsComboBox.Text.PadRight(6) + " " + ModuleComboBox.Text,
                            DSTARHostFiles.searchDCS(DSTARReflectorsComboBox.Text));
                        break;
                    // XLX reflectors link over DCS. XLX123 becomes "DCS123 C", while the host
                    // lookup still uses the XLX name.
                    case "XLX":
                        m_dstarmodes = information.DSTARMODES.DCS;
                        DCSConnection.link(DSTARReflectorsComboBox.Text.Replace("XLX","DCS").PadRight(6) + " " + ModuleComboBox.Text,
                           DSTARHostFiles.searchXLX(DSTARReflectorsComboBox.Text));
                        break;
                    // REF and XRF both go through DPLUSConnection with mode REF, while DCS, XLX
                    // and JPN use DCSConnection with mode DCS.
                    case "REF":
                        m_dstarmodes = information.DSTARMODES.REF;
                        DPLUSConnection.link(DSTARReflectorsComboBox.Text.PadRight(6) + " " + ModuleComboBox.Text,
                            DSTARHostFiles.searchREF(DSTARReflectorsComboBox.Text));
                        break;
                    case "XRF":
                        m_dstarmodes = information.DSTARMODES.REF;
                        DPLUSConnection.link(DSTARReflectorsComboBox.Text.PadRight(6) + " " + ModuleComboBox.Text,
                            DSTARHostFiles.searchXRF(DSTARReflectorsComboBox.Text));
                        break;
                    case "JPN":
                        m_dstarmodes = information.DSTARMODES.DCS;
                        DCSConnection.link(DSTARReflectorsComboBox.Text.PadRight(6) + " " + ModuleComboBox.Text,
                            DSTARHostFiles.searchJPN(DSTARReflectorsComboBox.Text));
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Both connections are unlinked whichever protocol was linked, then the pickers
                // are unlocked.
                DCSConnection.unlink();
                DPLUSConnection.unlink();
                DSTARProtocolcomboBox.Enabled = true;
                DSTARReflectorsComboBox.Enabled = true;
                ModuleComboBox.Enabled = true;
            }
        }
        /// <summary>
        /// Tears down what the constructor and the switches started: the timer, the serial port,
        /// both links, the queue and the APRS client.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            RXTXTimer2.stop();
            SerialTerminal.closeSerial();
            DCSConnection.unlink();
            DPLUSConnection.unlink();
            ICOMQueus.stop();
            APRSClient.close();
        }
        /// <summary>
        /// Raised only by a user pick. It rebinds the reflector list for the new protocol and
        /// restores that protocol's saved reflector and module.
        /// </summary>
        private void DSTARProtocolcomboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            JPNDescription.Text = "";
            switch (DSTARProtocolcomboBox.Text)
            {
                case "DCS":
                    DSTARReflectorsComboBox.DisplayMember = "Key";
                    DSTARReflectorsComboBox.ValueMember = "Key";
                    DSTARReflectorsComboBox.DataSource = new BindingSource(DSTARHostFiles.returnDCS(), null);
                    DSTARReflectorsComboBox.SelectedValue = Settings.Default.savedDCSDSTARReflector;
                    ModuleComboBox.SelectedItem = Settings.Default.savedDCSDSTARModule;
                    break;
                case "REF":
                    DSTARReflectorsComboBox.DisplayMember = "Key";
                    DSTARReflectorsComboBox.ValueMember = "Key";
                    DSTARReflectorsComboBox.DataSource = new BindingSource(DSTARHostFiles.returnREF(), null);
                    DSTARReflectorsComboBox.SelectedValue = Settings.Default.savedREFDSTARReflector;
                    ModuleComboBox.SelectedItem = Settings.Default.savedREFDSTARModule;
                    break;
                case "XLX":
                    DSTARReflectorsComboBox.DisplayMember = "Key";
                    DSTARReflectorsComboBox.ValueMember = "Key";
                    DSTARReflectorsComboBox.DataSource = new BindingSource(DSTARHostFiles.returnXLXDSTAR(), null);
                    DSTARReflectorsComboBox.SelectedValue = Settings.Default.savedXLXDSTARReflector;
                    ModuleComboBox.SelectedItem = Settings.Default.savedXLXDSTARModule;
                    break;
                case "XRF":
                    DSTARReflectorsComboBox.DisplayMember = "Key";
                    DSTARReflectorsComboBox.ValueMember = "Key";
                    DSTARReflectorsComboBox.DataSource = new BindingSource(DSTARHostFiles.returnXRF(), null);
                    DSTARReflectorsComboBox.SelectedValue = Settings.Default.savedXRFDSTARReflector;
                    ModuleComboBox.SelectedItem = Settings.Default.savedXRFDSTARModule;
                    break;
                case "JPN":
                    DSTARReflectorsComboBox.DisplayMember = "Key";
                    DSTARReflectorsComboBox.ValueMember = "Key";
                    DSTARReflectorsComboBox.DataSource = new BindingSource(DSTARHostFiles.returnJPN(), null);
                    DSTARReflectorsComboBox.SelectedValue = Settings.Default.savedJPNDSTARReflector;
                    ModuleComboBox.SelectedItem = Settings.Default.savedJPNDSTARModule;
                    JPNDescription.Text = DSTARHostFiles.searchJPNDescription(DSTARReflectorsComboBox.Text);
                    break;
                default:
                    break;
            }
            // The protocol is saved last, so the next start restores it in the constructor.
            Settings.Default.savedDSTARType = DSTARProtocolcomboBox.Text;
            Settings.Default.Save();
        }

        /// <summary>
        /// Saves the picked reflector under the current protocol's own setting. The description is
        /// cleared first and filled again only for JPN.
        /// </summary>
        private void DSTARReflectorsComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            JPNDescription.Text = "";
            switch (DSTARProtocolcomboBox.Text)
            {
                case "DCS":
                    Settings.Default.savedDCSDSTARReflector = DSTARReflectorsComboBox.Text;
                    break;
                case "REF":
                    Settings.Default.savedREFDSTARReflector = DSTARReflectorsComboBox.Text;
                    break;
                case "XLX":
                    Settings.Default.savedXLXDSTARReflector = DSTARReflectorsComboBox.Text;
                    break;
                case "XRF":
                    Settings.Default.savedXRFDSTARReflector = DSTARReflectorsComboBox.Text;
                    break;
                case "JPN":
                    Settings.Default.savedJPNDSTARReflector = DSTARReflectorsComboBox.Text;
                    JPNDescription.Text = DSTARHostFiles.searchJPNDescription(DSTARReflectorsComboBox.Text);
                    break;
                default:
                    break;
            }
            Settings.Default.Save();

        }

        /// <summary>
        /// Saves the module per protocol, so each protocol restores its own letter the next time it
        /// is selected.
        /// </summary>
        private void ModuleComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            switch (DSTARProtocolcomboBox.Text)
            {
                case "DCS":
                    Settings.Default.savedDCSDSTARModule = ModuleComboBox.Text;
                    break;
                case "REF":
                    Settings.Default.savedREFDSTARModule = ModuleComboBox.Text;
                    break;
                case "XLX":
                    Settings.Default.savedXLXDSTARModule = ModuleComboBox.Text;
                    break;
                case "XRF":
                    Settings.Default.savedXRFDSTARModule = ModuleComboBox.Text;
                    break;
                case "JPN":
                    Settings.Default.savedJPNDSTARModule = ModuleComboBox.Text;
                    break;
                default:
                    break;
            }
            Settings.Default.Save();

        }

        /// <summary>
        /// ShowDialog blocks until the setup window closes. A form shown modally is not disposed
        /// when it closes, which is why Dispose is called here.
        /// </summary>
        private void setupButton_Click(object sender, EventArgs e)
        {
            SetupForm f1 = new SetupForm();
            f1.ShowDialog(this);
            f1.Dispose();

        }

        private void aboutButton_Click(object sender, EventArgs e)
        {
            About f1 = new About();
            f1.ShowDialog(this);
            f1.Dispose();
        }

        private void donateButton_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.paypal.com/donate?hosted_button_id=YOUR_BUTTON_ID");
        }

        private void GPSpictureBox_Click(object sender, EventArgs e)
        {
            // Builds a map query from the coordinates kept in information, written as lat,lon.
            Process.Start("https://www.google.com/maps/?q=" + information.lat + "," + information.lon);
        }

        private void lastheardListView_DoubleClick(object sender, EventArgs e)
        {
            // MultiSelect is off, so the loop sees at most one row. SubItems[1] is the Call
            // column. With no selection the text stays empty and the lookup page opens without a
            // call.
            ListView.SelectedListViewItemCollection selectedListViewItemCollection = this.lastheardListView.SelectedItems;
            string text = "";

            foreach (ListViewItem lvi in selectedListViewItemCollection)
            {
                text = lvi.SubItems[1].Text;
            }
            Process.Start("https://www.qrz.com/db/" + text);
        }

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Also fires on programmatic changes, including the DataSource and SelectedItem
        /// assignments in the constructor, and it rebinds the reflector list only when the protocol
        /// is DCS.
        /// </summary>
        private void DSTARProtocolcomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
          
                if(DSTARProtocolcomboBox.Text == "DCS")
                {
                DSTARReflectorsComboBox.DisplayMember = "Key";
                DSTARReflectorsComboBox.ValueMember = "Key";
                DSTARReflectorsComboBox.DataSource = new BindingSource(DSTARHostFiles.returnDCS(), null);
                DSTARReflectorsComboBox.SelectedValue = Settings.Default.savedDCSDSTARReflector;
                }
          
           
        }

        private void APRSlabel_Click(object sender, EventArgs e)
        {
            // Opens the browser at the APRS map for information.myCall, whether or not APRS is
            // enabled.
            Process.Start("https://aprs.fi/#!call=" + information.myCall + "*");

        }
    }
}
