/*
 * Counter and inching window whose buttons never drive the pulse generator themselves: each click
 * only stores a request code in fm1.TimerFlag for the timer work to pick up. Inching first saves
 * the typed speed and step into fm1.InchingSpeed and InchingStep, so the stored values are the
 * ones the request uses. Controls for axes at or beyond hPulGen.AxisConts are created disabled.
 * hPulGen.hCounter is true only while this window is open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MP_Builder
{
    /// <summary>
    /// カウンタ表示とインチング　操作は Form1.TimerFlag に入れ、タイマーから hPulGen.Inching が実行する
    /// (3000+軸: カウンタクリア、3010+軸: ＋方向、3015+軸: －方向、3020: カウンタ読み出し)
    /// </summary>
    public class Form5 : Form
    {
        Form1 fm1;
        accessPulseGenelator hPulGen;
        public int[] Counter = new int[4];
        public int[] InchingAx = { 0x01, 0x02, 0x04, 0x08 };
        public Label[] l_counter = new Label[4];
        public TextBox[] t_speed = new TextBox[4];
        public TextBox[] t_step = new TextBox[4];
        public Panel p_counter = new Panel { Location = new Point(4, 4), Size = new Size(176, 116) };
        public Panel p_clear = new Panel { Location = new Point(180, 4), Size = new Size(56, 116) };
        public Panel p_inching = new Panel { Location = new Point(236, 4), Size = new Size(240, 116) };
        public Panel p_port = new Panel { Location = new Point(4, 122), Size = new Size(472, 32) };

        public Form5(Form1 fm, accessPulseGenelator pg)
        {
            fm1 = fm;
            hPulGen = pg;
            string[] ax = { "X", "Y", "Z", "U" };
            Text = "  Counter";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(480, 158);
            p_inching.Controls.Add(new Label { Location = new Point(4, 0), Size = new Size(70, 16), Text = "Speed(pps)" });
            p_inching.Controls.Add(new Label { Location = new Point(78, 0), Size = new Size(70, 16), Text = "Step" });
            for (int i = 0; i < 4; i++)
            {
                // Copy of the loop variable, so each button's lambda keeps its own axis number
                // instead of the final value of i.
                int n = i;
                // Rows start at 18 px, below the column headings, and are 24 px apart.
                int y = 18 + i * 24;
                bool use = i < hPulGen.AxisConts;
                p_counter.Controls.Add(new Label { Location = new Point(2, y + 3), Size = new Size(20, 16), Text = ax[i] });
                l_counter[i] = new Label { Location = new Point(24, y), Size = new Size(148, 20), BorderStyle = BorderStyle.Fixed3D, TextAlign = ContentAlignment.MiddleRight, Text = "0", Enabled = use };
                p_counter.Controls.Add(l_counter[i]);
                Button clr = new Button { Location = new Point(2, y - 1), Size = new Size(50, 22), Text = "Clear", Enabled = use };
                // Clear codes run from 3000 for X to 3003 for U.
                clr.Click += (s, e) => Request(3000 + n);
                p_clear.Controls.Add(clr);
                t_speed[i] = new TextBox { Location = new Point(4, y), Size = new Size(70, 19), Text = fm1.InchingSpeed[i].ToString(), Enabled = use };
                t_step[i] = new TextBox { Location = new Point(78, y), Size = new Size(70, 19), Text = fm1.InchingStep[i].ToString(), Enabled = use };
                Button minus = new Button { Location = new Point(152, y - 1), Size = new Size(40, 22), Text = "-", Enabled = use };
                Button plus = new Button { Location = new Point(194, y - 1), Size = new Size(40, 22), Text = "+", Enabled = use };
                // Example for Y (n 1): minus posts 3016 and plus posts 3011.
                minus.Click += (s, e) => Inching(3015 + n, n);
                plus.Click += (s, e) => Inching(3010 + n, n);
                p_inching.Controls.AddRange(new Control[] { t_speed[i], t_step[i], minus, plus });
            }
            Button read = new Button { Location = new Point(2, 4), Size = new Size(120, 24), Text = "Read counters" };
            read.Click += (s, e) => Request(3020);
            p_port.Controls.Add(read);
            Controls.AddRange(new Control[] { p_counter, p_clear, p_inching, p_port });
            p_counter.Controls.Add(new Label { Location = new Point(2, 0), Size = new Size(170, 16), Text = "Counter" });

            // The counter flag is set before CountersEnable is called.
            Load += (s, e) => { hPulGen.hCounter = true; fm1.CountersEnable(); };
            FormClosed += (s, e) => { hPulGen.hCounter = false; };
        }

        private void Inching(int code, int ax)
        {
            int spd, stp;
            // Both values must parse and be above zero, otherwise nothing is stored and no request
            // is made.
            if (!int.TryParse(t_speed[ax].Text, out spd) || spd <= 0 || !int.TryParse(t_step[ax].Text, out stp) || stp <= 0)
            {
                MessageBox.Show("Speed / Step ?", "Error");
                return;
            }
            fm1.InchingSpeed[ax] = spd;
            fm1.InchingStep[ax] = stp;
            Request(code);
        }

        /// <summary>
        /// When disconnected or busy, the request is dropped, not queued, so a click during another
        /// operation is lost.
        /// </summary>
        private void Request(int code)
        {
            // 他の処理中 (TimerFlag != 0) は受け付けない
            if (fm1.FTDI_on && fm1.TimerFlag == 0) fm1.TimerFlag = code;
        }
    }
}
