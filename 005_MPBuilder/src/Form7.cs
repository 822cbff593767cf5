/*
 * Rename dialog with a fixed 4×8 grid of text boxes, one panel per axis and one row per port, all
 * built in the constructor. On Load, the port labels take any non-empty names from
 * fm1.hPulGen.SignalType, and fm1.SetForm7 then arranges what is shown. OK only sets RenameFlag
 * and closes, and this form never reads the boxes back itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MP_Builder
{
    /// <summary>
    /// ポート名の変更　軸ごとのパネル p_p に、ポートごとのラベル l_p と入力欄 t_p を並べる
    /// 表示する軸・ポートと大きさは Form1.SetForm7 が決める
    /// </summary>
    public class Form7 : Form
    {
        Form1 fm1;
        public bool RenameFlag = false;
        /// <summary>
        /// Indexed [axis, port], and each name is limited to 32 characters by MaxLength.
        /// </summary>
        public TextBox[,] t_p = new TextBox[4, 8];
        public Label[,] l_p = new Label[4, 8];
        public Panel[] p_p = new Panel[4];
        public Panel p_PX;
        public Panel p_port = new Panel { Location = new Point(2, 2), Size = new Size(540, 260) };
        public Panel p_buuton = new Panel { Size = new Size(130, 28) };

        public Form7(Form1 fm)
        {
            fm1 = fm;
            string[] ax = { "X", "Y", "Z", "U" };
            Text = "  Rename port";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            // The window is not centred automatically, so its Location decides where it appears.
            StartPosition = FormStartPosition.Manual;
            for (int t = 0; t < 4; t++)
            {
                // Panels are spaced 133 px apart, so the fourth ends at 531 px inside the 540 px
                // p_port.
                p_p[t] = new Panel { Location = new Point(2 + t * 133, 2), Size = new Size(130, 250), BorderStyle = BorderStyle.FixedSingle };
                p_p[t].Controls.Add(new Label { Location = new Point(4, 4), Size = new Size(120, 16), Text = "Axis " + ax[t] });
                for (int t1 = 0; t1 < 8; t1++)
                {
                    int y = 24 + t1 * 24;
                    l_p[t, t1] = new Label { Location = new Point(4, y + 3), Size = new Size(40, 16), Text = "P" + t1 };
                    t_p[t, t1] = new TextBox { Location = new Point(46, y), Size = new Size(78, 19), MaxLength = 32 };
                    p_p[t].Controls.Add(l_p[t, t1]);
                    p_p[t].Controls.Add(t_p[t, t1]);
                }
                p_port.Controls.Add(p_p[t]);
            }
            // p_PX refers to the X-axis panel.
            p_PX = p_p[0];
            Button ok = new Button { Location = new Point(0, 2), Size = new Size(62, 24), Text = "OK" };
            Button cancel = new Button { Location = new Point(66, 2), Size = new Size(62, 24), Text = "Cancel" };
            ok.Click += (s, e) => { RenameFlag = true; Close(); };
            cancel.Click += (s, e) => Close();
            p_buuton.Controls.AddRange(new Control[] { ok, cancel });
            Controls.AddRange(new Control[] { p_port, p_buuton });
            // Enter presses OK and Esc presses Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
            Load += (s, e) =>
            {
                // An empty SignalType leaves the default label "P" plus the port number.
                for (int t = 0; t < 4; t++)
                    for (int t1 = 0; t1 < 8; t1++)
                        if (fm1.hPulGen.SignalType[t, t1] != "") l_p[t, t1].Text = fm1.hPulGen.SignalType[t, t1];
                // SetForm7 runs on every Load, after the labels are filled.
                fm1.SetForm7();
            };
        }
    }
}
