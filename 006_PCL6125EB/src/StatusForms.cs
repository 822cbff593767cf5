/*
 * These are read-only display windows. Ui.Put sizes and places each control; LedForm draws one row
 * of bit lamps per axis for a status register, and Form6 shows speed and position text for both
 * axes. Values reach them only through SetLed and the public labels.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PCL6125_EB
{
    // 子コントロールを位置と幅を決めて置く
    static class Ui
    {
        /// <summary>
        /// Sets bounds before adding to the parent and returns the same control typed as T, so
        /// callers can chain a property or keep it in a field. h defaults to 20.
        /// </summary>
        public static T Put<T>(Control p, T c, int x, int y, int w, int h = 20) where T : Control
        {
            c.SetBounds(x, y, w, h);
            p.Controls.Add(c);
            return c;
        }
    }

    // ***** ステータス画面: X、Yの行にビットごとのLED (左が最上位ビット) *****
    public class LedForm : Form
    {
        public Label l_x = new Label();
        public Label l_y = new Label();
        private Label[,] led;

        /// <summary>
        /// bits sets both the lamps per row and the width of 64 + 22 per bit; e.g. 24 bits give
        /// 592.
        /// </summary>
        public LedForm(int bits)
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(64 + bits * 22, 56);
            Ui.Put(this, l_x, 4, 8, 56);
            Ui.Put(this, l_y, 4, 32, 56);
            led = new Label[2, bits];
            for (int ax = 0; ax < 2; ax++)
            {
                for (int b = 0; b < bits; b++)
                {
                    // Bit b is drawn at x 60 + (bits - 1 - b) * 22, so with 16 bits, bit 15 sits
                    // at 60 and bit 0 at 390. Row 0 (y 6) is X and row 1 (y 30) is Y.
                    led[ax, b] = Ui.Put(this, new Label(), 60 + (bits - 1 - b) * 22, 6 + ax * 24, 20);
                    led[ax, b].Text = b.ToString();
                    led[ax, b].TextAlign = ContentAlignment.MiddleCenter;
                    led[ax, b].BorderStyle = BorderStyle.FixedSingle;
                }
            }
            // Every lamp starts grey.
            SetLed(0, 0);
            SetLed(1, 0);
        }

        // 1のビットを赤、0を灰色に
        public void SetLed(int axis, uint val)
        {
            // Only the low led.GetLength(1) bits of val are read and higher bits are ignored. axis
            // must be 0 or 1, or the array access throws.
            for (int b = 0; b < led.GetLength(1); b++)
            {
                led[axis, b].BackColor = (((val >> b) & 1) != 0) ? Color.Red : Color.Gray;
            }
        }
    }

    // MSTS
    public class Form2 : LedForm
    {
        /// <summary>
        /// 16 lamps per axis; Forms 3 to 5 use 24.
        /// </summary>
        public Form2(formMain f) : base(16) { }
    }

    // RSTS
    public class Form3 : LedForm
    {
        public Form3(formMain f) : base(24) { }
    }

    // REST
    public class Form4 : LedForm
    {
        public Form4(formMain f) : base(24) { }
    }

    // RIST
    public class Form5 : LedForm
    {
        public Form5(formMain f) : base(24) { }
    }

    // ***** 速度画面: 現在速度(RSPD)と位置(RCUN1) *****
    public class Form6 : Form
    {
        public Label l_spd = new Label();
        public Label l_pos = new Label();
        public Label l_x = new Label();
        public Label l_y = new Label();
        public Label t_spdX = new Label();
        public Label t_posX = new Label();
        public Label t_spdY = new Label();
        public Label t_posY = new Label();

        public Form6(formMain f)
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(300, 84);
            Ui.Put(this, l_spd, 70, 6, 100);
            Ui.Put(this, l_pos, 190, 6, 100);
            Ui.Put(this, l_x, 6, 32, 60);
            Ui.Put(this, l_y, 6, 58, 60);
            // Value cells get their look before placement. They are Labels, so the user cannot
            // edit them.
            foreach (Label t in new Label[] { t_spdX, t_posX, t_spdY, t_posY })
            {
                t.BorderStyle = BorderStyle.FixedSingle;
                t.BackColor = Color.White;
                t.TextAlign = ContentAlignment.MiddleRight;
            }
            Ui.Put(this, t_spdX, 70, 30, 100);
            Ui.Put(this, t_posX, 190, 30, 100);
            Ui.Put(this, t_spdY, 70, 56, 100);
            Ui.Put(this, t_posY, 190, 56, 100);
        }
    }
}
