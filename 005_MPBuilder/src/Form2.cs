/*
 * Fixed-size version dialog with three text labels, an icon with a fixed caption, and an OK
 * button. The labels are public so another form can change their text and position after
 * construction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MP_Builder
{
    /// <summary>
    /// バージョン表示　Form1 (SetVersionForm) が各ラベルの文字と縦位置を決める
    /// </summary>
    public class Form2 : Form
    {
        public Label l_ver = new Label { Location = new Point(12, 12), Size = new Size(330, 18) };
        public Label l_cpuver = new Label { Location = new Point(12, 30), Size = new Size(330, 18) };
        public Label l_date = new Label { Location = new Point(12, 48), Size = new Size(330, 18) };
        public PictureBox pb_npm = new PictureBox { Location = new Point(12, 70), Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.Zoom, Image = Properties.Resources.NPM };
        public Label l_npm = new Label { Location = new Point(50, 78), Size = new Size(290, 18), Text = "Motion Pattern Builder" };
        /// <summary>
        /// Setting DialogResult.OK makes ShowDialog return OK when this button is pressed, and the
        /// Click handler below also closes the form.
        /// </summary>
        Button bt_ok = new Button { Location = new Point(262, 110), Size = new Size(80, 26), Text = "OK", DialogResult = DialogResult.OK };

        public Form2()
        {
            Text = "  Version";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(354, 146);
            Controls.AddRange(new Control[] { l_ver, l_cpuver, l_date, pb_npm, l_npm, bt_ok });
            // AcceptButton lets the Enter key press OK.
            AcceptButton = bt_ok;
            bt_ok.Click += (s, e) => Close();
        }
    }
}
