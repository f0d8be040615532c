/*
 * Builds a fixed-size About dialog in code: a larger name label, a version label filled from
 * information.doozyVersion, and an OK button that closes the dialog on a click or on Enter, being
 * both the button with DialogResult.OK and the form's AcceptButton.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Doozy
{
    /// <summary>
    /// Shows the program's name and version, with a button that closes it.
    /// </summary>
    public class About : Form
    {
        public About()
        {
            var nameLabel = new Label { Text = "Doozy by LORBELIA", AutoSize = true, Location = new Point(20, 20), Font = new Font(Font.FontFamily, 12F) };
            var versionLabel = new Label { Text = "Version " + information.doozyVersion, AutoSize = true, Location = new Point(20, 55) };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(95, 85) };
            Controls.AddRange(new Control[] { nameLabel, versionLabel, okButton });
            AcceptButton = okButton;
            Text = "About";
            ClientSize = new Size(260, 125);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            // CenterParent places it over its owner when it is opened with ShowDialog.
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
