/*
 * Forced-excitation panel for up to four axes. ON and OFF call hPulGen at once with the axis bit
 * mask, while the jog buttons only post a code into fm1.TimerFlag for the timer to carry out.
 * Every button checks Idle first, so clicks do nothing while disconnected, during a run, or while
 * another timer request is pending.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MP_Builder
{
    /// <summary>
    /// 強制励磁　軸ごとの励磁 ON/OFF と 1 パルスのインチング (Form1.TimerFlag 3500+軸: ＋方向、3510+軸: －方向)
    /// </summary>
    public class Form6 : Form
    {
        Form1 fm1;
        accessPulseGenelator hPulGen;
        public int first = 0;       // 1: 次に表示されたときに軸の有効・無効を設定し直す
        Button[] bt_on = new Button[4], bt_off = new Button[4], bt_minus = new Button[4], bt_plus = new Button[4];

        public Form6(Form1 fm, accessPulseGenelator pg)
        {
            fm1 = fm;
            hPulGen = pg;
            string[] ax = { "X", "Y", "Z", "U" };
            Text = "  Forced excitation";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(260, 116);
            for (int i = 0; i < 4; i++)
            {
                // mask is the axis bit (X 1, Y 2, Z 4, U 8), and n copies i for the lambdas.
                int mask = 1 << i, n = i, y = 4 + i * 28;
                Controls.Add(new Label { Location = new Point(4, y + 5), Size = new Size(20, 16), Text = ax[i] });
                bt_on[i] = new Button { Location = new Point(26, y), Size = new Size(54, 24), Text = "ON" };
                bt_off[i] = new Button { Location = new Point(82, y), Size = new Size(54, 24), Text = "OFF" };
                bt_minus[i] = new Button { Location = new Point(150, y), Size = new Size(50, 24), Text = "-" };
                bt_plus[i] = new Button { Location = new Point(202, y), Size = new Size(50, 24), Text = "+" };
                bt_on[i].Click += (s, e) => { if (Idle()) hPulGen.ChangeExcitation_ON(mask); };
                bt_off[i].Click += (s, e) => { if (Idle()) hPulGen.ChangeExcitation_OFF(mask); };
                bt_minus[i].Click += (s, e) => { if (Idle()) fm1.TimerFlag = 3510 + n; };
                bt_plus[i].Click += (s, e) => { if (Idle()) fm1.TimerFlag = 3500 + n; };
                Controls.AddRange(new Control[] { bt_on[i], bt_off[i], bt_minus[i], bt_plus[i] });
            }
            // Axis enabling runs once after first is set to 1, then resets first to 0, and
            // disables all buttons for axes at or beyond AxisConts.
            Activated += (s, e) =>
            {
                if (first != 1) return;
                first = 0;
                for (int i = 0; i < 4; i++)
                    bt_on[i].Enabled = bt_off[i].Enabled = bt_minus[i].Enabled = bt_plus[i].Enabled = i < hPulGen.AxisConts;
            };
        }

        // 接続中で、フローもタイマー処理も動いていないときだけ操作する
        private bool Idle()
        {
            return fm1.FTDI_on && fm1.bt_start.Enabled && fm1.TimerFlag == 0;
        }
    }
}
