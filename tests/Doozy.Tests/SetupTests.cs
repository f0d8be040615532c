using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Doozy.Tests
{
    public class SetupTests
    {
        public SetupTests()
        {
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "doozy-setup-" + Guid.NewGuid())).FullName;
        }

        [Fact]
        public void Setup_ShowsDoozyIni_SaveWritesIt_AndCancelKeepsIt()
        {
            File.WriteAllText("doozy.ini", "[GENERAL]\nmyCall=PA0ABC\ncomport=/tmp/radio\nAPRSenabled=true\n");
            var setup = new SetupForm();
            Assert.Equal("PA0ABC", StandIn.Field<TextBox>(setup, "CallTextBox").Text);
            Assert.True(StandIn.Field<CheckBox>(setup, "APRSCheckBox").Checked);

            StandIn.Field<TextBox>(setup, "CallTextBox").Text = "pa1xy.z";
            StandIn.Field<CheckBox>(setup, "APRSCheckBox").Checked = false;
            // Save ends with Form.ActiveForm.Close(); with no window manager there is no active form.
            Assert.Throws<TargetInvocationException>(() => StandIn.Call(setup, "saveButton_Click"));
            Assert.Equal(new[] { "[GENERAL]", "myCall=PA1XYZ", "comport=/tmp/radio", "APRSenabled=false" }, File.ReadAllLines("doozy.ini"));
            Assert.Equal("PA1XYZ", information.myCall);
            Assert.False(information.APRSenabled);

            // The APRS box ticked, then Cancel: the saved setting stays the one in use.
            setup = new SetupForm();
            var timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                StandIn.Field<CheckBox>(setup, "APRSCheckBox").Checked = true;
                StandIn.Field<Button>(setup, "cancelButton").PerformClick();
            };
            setup.ShowDialog();
            Assert.False(information.APRSenabled);
        }

        [Fact]
        public void Setup_WarnsOfACallWithASlash()
        {
            var setup = new SetupForm();
            string warning = null;
            var timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
            timer.Tick += (sender, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is SetupForm) && !(f is Form1));
                if (box == null)
                    return;
                warning = StandIn.Field<string>(box, "msgbox_text");
                timer.Stop();
                box.Close();
            };
            StandIn.Field<TextBox>(setup, "CallTextBox").Text = "PA0ABC/P";
            Assert.Contains("Your Call contains illegal characters.", warning);
        }

        [Fact]
        public void Update_Offline_CountsTheFailedLists_AndKeepsTheFiles()
        {
            File.WriteAllText("DCS_Hosts.txt", "DCS001\t127.0.0.1\n");
            information.JPN = false;
            var setup = new SetupForm();
            var status = StandIn.Field<Label>(setup, "hostsDownloadStatusLabel");
            StandIn.Call(setup, "updateHostsFilesButton_Click");
            Assert.True(StandIn.Until(() => { Application.DoEvents(); return status.Text.StartsWith("Some"); }, 60000));
            Assert.Equal("Some downloads failed (0 of 4 updated).", status.Text);
            Assert.Equal(4, StandIn.Field<ProgressBar>(setup, "hostsDownloadProgressBar").Value);
            Assert.Equal("DCS001\t127.0.0.1\n", File.ReadAllText("DCS_Hosts.txt"));
        }

        [Fact]
        public async Task Download_WritesTheFile_AndAnHttpErrorKeepsTheOldOne()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:18089/");
            listener.Start();
            new Thread(() =>
            {
                for (int i = 0; i < 2; i++)
                {
                    var context = listener.GetContext();
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/ok" ? 200 : 404;
                    var body = System.Text.Encoding.ASCII.GetBytes("new");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            File.WriteAllText("list.txt", "old");
            await Assert.ThrowsAnyAsync<Exception>(() => FileDownloader.DownloadFileAsync("http://127.0.0.1:18089/missing", "list.txt", 5000));
            Assert.Equal("old", File.ReadAllText("list.txt"));
            await FileDownloader.DownloadFileAsync("http://127.0.0.1:18089/ok", "list.txt", 5000);
            Assert.Equal("new", File.ReadAllText("list.txt"));
            listener.Stop();
        }

        [Fact]
        public void HostsFiles_SkipComments_AndReadEachFormat()
        {
            File.WriteAllText("DExtra_Hosts.txt", "# name address\nXRF001\txrf001.example.net\tL\nXRF002  192.0.2.10\n\nbroken\n");
            File.WriteAllText("JPN_Hosts.txt", "JPN001\tjpn.example.jp\tTokyo east area\n");
            File.WriteAllText("XLX_Hosts.txt", "<xml><reflectorlist><reflector><name>XLX123</name><lastip>192.0.2.7</lastip><country>NL</country></reflector><reflector><name>XLX9</name></reflector></reflectorlist></xml>");

            Assert.Equal(new[] { "XRF001=xrf001.example.net", "XRF002=192.0.2.10" }, DSTARHostFiles.returnXRF().Select(e => e.Key + "=" + e.Value));
            Assert.Equal("192.0.2.10", DSTARHostFiles.searchXRF("xrf002"));
            Assert.Equal("Tokyo east area", DSTARHostFiles.searchJPNDescription("JPN001"));
            Assert.Equal("jpn.example.jp", DSTARHostFiles.searchJPN("JPN001"));
            Assert.Equal(new[] { "XLX123=192.0.2.7" }, DSTARHostFiles.returnXLXDSTAR().Select(e => e.Key + "=" + e.Value));
            Assert.Empty(DSTARHostFiles.returnDCS());
            Assert.Null(DSTARHostFiles.searchDCS("DCS001"));
        }
    }
}
