using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Doozy.Properties;
using JCS;
using Xunit;

namespace Doozy.Tests
{
    /// <summary>
    /// The program in a folder of its own, with the radio and reflector stand-ins.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        public readonly StandIn Pty, Radio, Reflector;
        internal Form1 Form;

        public AppFixture()
        {
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "doozy-app-" + Guid.NewGuid())).FullName;
            File.WriteAllText("DCS_Hosts.txt", "# test\nDCS001\t127.0.0.1\nDCS002\t127.0.0.1\n");
            File.WriteAllText("DPlus_Hosts.txt", "REF001\t127.0.0.1\nREF002\t127.0.0.1\n");
            File.WriteAllText("JPN_Hosts.txt", "JPN001\t127.0.0.1\tJapan east\n");
            File.WriteAllText("doozy.ini", "[GENERAL]\nmyCall=PA0ABC\ncomport=/tmp/doozyA0\njpn=true\nAPRSenabled=true\n");
            // A first start: no saved settings yet.
            foreach (var saved in Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "user.config", SearchOption.AllDirectories).Where(f => f.Contains("Doozy.Tests")))
                File.Delete(saved);
            Pty = StandIn.PtyPair("/tmp/doozyA");
            Radio = StandIn.Stub("radio.py", "/tmp/doozyA1");
            Reflector = StandIn.Stub("reflector.py", "--timeout 5");
            Form = new Form1();
        }

        public void Dispose()
        {
            StandIn.Call(Form, "Form1_FormClosing", new FormClosingEventArgs(CloseReason.UserClosing, false));
            Radio.Dispose();
            Reflector.Dispose();
            Pty.Dispose();
        }
    }

    public class AppTests : IClassFixture<AppFixture>
    {
        private readonly AppFixture app;

        public AppTests(AppFixture app)
        {
            this.app = app;
        }

        private T Control<T>(string name)
        {
            return StandIn.Field<T>(app.Form, name);
        }

        private string Text(string name)
        {
            return Control<Control>(name).Text;
        }

        private void Choose(string protocol, string reflector, string module)
        {
            Control<ComboBox>("DSTARProtocolcomboBox").SelectedItem = protocol;
            StandIn.Call(app.Form, "DSTARProtocolcomboBox_SelectionChangeCommitted");
            Control<ComboBox>("DSTARReflectorsComboBox").SelectedValue = reflector;
            StandIn.Call(app.Form, "DSTARReflectorsComboBox_SelectionChangeCommitted");
            Control<ComboBox>("ModuleComboBox").SelectedItem = module;
            StandIn.Call(app.Form, "ModuleComboBox_SelectionChangeCommitted");
        }

        private void Switch(string name, bool on)
        {
            Control<ToggleSwitch>(name).Checked = on;
        }

        [Fact]
        public void Start_ShowsProtocolsReflectorsModulesAndVersion()
        {
            Assert.Equal(new[] { "DCS", "XRF", "REF", "XLX", "JPN" }, Control<ComboBox>("DSTARProtocolcomboBox").Items.Cast<string>());
            Assert.Equal(2, Control<ComboBox>("DSTARReflectorsComboBox").Items.Count);
            Assert.Equal(26, Control<ComboBox>("ModuleComboBox").Items.Count);
            Assert.Equal("Version " + information.doozyVersion, Text("versionLabel"));
        }

        [Fact]
        public void ChosenReflector_IsKeptPerProtocol_AcrossRestart()
        {
            Choose("REF", "REF002", "D");
            Choose("JPN", "JPN001", "A");
            Assert.Equal("Japan east", Text("JPNDescription"));
            Settings.Default.Reload();
            Choose("DCS", "DCS002", "E");
            Settings.Default.Reload();
            Assert.Equal("XRF757", Settings.Default.savedXRFDSTARReflector);

            var restarted = new Form1();
            Assert.Equal(new[] { "DCS", "DCS002", "E" }, new[] { "DSTARProtocolcomboBox", "DSTARReflectorsComboBox", "ModuleComboBox" }.Select(n => StandIn.Field<Control>(restarted, n).Text));
            StandIn.Field<ComboBox>(restarted, "DSTARProtocolcomboBox").SelectedItem = "REF";
            StandIn.Call(restarted, "DSTARProtocolcomboBox_SelectionChangeCommitted");
            Assert.Equal("REF002 D", StandIn.Field<Control>(restarted, "DSTARReflectorsComboBox").Text + " " + StandIn.Field<Control>(restarted, "ModuleComboBox").Text);
        }

        [Fact]
        public void TerminalMode_ConnectsToTheRadio_AndDisconnects()
        {
            Switch("terminalModeToggleSwitch", true);
            // The label and then the switch are set off the UI thread: wait for both.
            Assert.True(StandIn.Until(() => Text("terminalModeStatuslabel") == "Connected" && Control<ToggleSwitch>("connecttoggleSwitch").Enabled));
            Assert.Equal("APRS:ON", Text("APRSlabel"));
            Switch("terminalModeToggleSwitch", false);
            Assert.Equal("Disconnected", Text("terminalModeStatuslabel"));
            Assert.Equal("APRS:OFF", Text("APRSlabel"));
        }

        [Fact]
        public void Connect_LinksAndUnlinks_DcsAndDplus()
        {
            foreach (var protocol in new[] { "DCS", "REF" })
            {
                Choose(protocol, protocol + "001", "C");
                Switch("connecttoggleSwitch", true);
                Assert.True(StandIn.Until(() => Text("dynamicDSTARstatus") == "Linked to " + protocol + "001 C"));
                Assert.NotNull(app.Reflector.WaitFor(" link PA0ABC"));
                Switch("connecttoggleSwitch", false);
                Assert.NotNull(app.Reflector.WaitFor("unlink PA0ABC"));
                Thread.Sleep(200);
                Assert.Equal("Unlinked", Text("dynamicDSTARstatus"));
            }
        }

        /// <summary>
        /// The radio transmits into the echo module: the reflector gets the rewritten header and
        /// every frame, the window shows TX, then the echo shows RX with the caller, a last-heard
        /// row, the text and the position, and the radio gets header, voice and end.
        /// </summary>
        [Fact]
        public void Echo_TransmitsAndReceives_WithTextAndGps()
        {
            foreach (var protocol in new[] { "DCS", "REF" })
            {
                Switch("terminalModeToggleSwitch", true);
                Assert.True(StandIn.Until(() => Text("terminalModeStatuslabel") == "Connected"));
                Choose(protocol, protocol + "001", "E");
                Switch("connecttoggleSwitch", true);
                Assert.True(StandIn.Until(() => Text("dynamicDSTARstatus") == "Linked to " + protocol + "001 E"));
                int rows = Control<ListView>("lastheardListView").Items.Count;

                app.Radio.Send("PA1XYZ/TEST Hello echo | PA1XYZ-9>API51,DSTAR*:!5212.34N/00512.34E>");
                Assert.True(StandIn.Until(() => Text("PTTlabel") == "TX" && Text("dynamicCalllabel") == "PA1XYZ"));
                Assert.EndsWith($"stream from PA0ABC: RPT2={protocol}001 E RPT1=PA0ABC B UR=CQCQCQ MY=PA1XYZ/TEST", app.Reflector.WaitFor(" stream from"));
                Assert.Contains("stream end: 43 frames, text 'Hello echo'", app.Reflector.WaitFor("stream end"));
                Assert.Contains("MY=" + protocol + "001 E", app.Radio.WaitFor("header"));

                // The labels and then the last-heard row are set one after another off the UI
                // thread: wait for all of them.
                var lastheard = Control<ListView>("lastheardListView");
                Assert.True(StandIn.Until(() => Text("PTTlabel") == "RX" && Text("dynamicCalllabel") == "PA1XYZ" && Text("dynamicCalllabelSmall") == "/ TEST" && lastheard.Items.Count == rows + 1));
                Assert.Equal($"header RPT2={protocol}001 E RPT1=PA0ABC B UR=CQCQCQ MY=PA1XYZ/TEST", app.Radio.WaitFor("header"));
                Assert.Equal("voice seq=0 ambe=9e8d3288261a3f61e8 slow=552d16", app.Radio.WaitFor("voice"));
                Assert.NotNull(app.Radio.WaitFor("end"));
                Assert.True(StandIn.Until(() => Text("hisSlowDataText") == "Hello echo" && Text("hisSlowGPSDataText") == "52.20567, 5.20567"));
                var row = lastheard.Items.Cast<ListViewItem>().Last();
                Assert.Equal(new[] { "PA1XYZ", protocol + "001 E" }, new[] { row.SubItems[1].Text, row.SubItems[2].Text });
                Assert.True(StandIn.Until(() => Text("PTTlabel") == "IDLE"));
                Switch("terminalModeToggleSwitch", false);
            }
        }

        [Fact]
        public void About_ShowsNameAndVersion()
        {
            string shown = null;
            var timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
            timer.Tick += (sender, e) =>
            {
                var about = Application.OpenForms.OfType<About>().FirstOrDefault();
                if (about == null)
                    return;
                shown = string.Join("|", about.Controls.Cast<Control>().Select(c => c.Text));
                timer.Stop();
                about.Close();
            };
            StandIn.Call(app.Form, "aboutButton_Click");
            Assert.Equal("Doozy by LORBELIA|Version " + information.doozyVersion + "|OK", shown);
        }
    }
}
