/*
 * These dialogs edit one register of the X or Y axis. Each turns its check boxes, combo boxes or
 * text into a 32-bit value and hands it to formMain.SendFromForm, together with the axis and the
 * RegW entry for its RegNum. RegForm keeps the last value per axis in regX and regY. GetValue
 * receives the cached value so bits the dialog does not show survive, and ShowValue passes a value
 * back to formMain. BitForm maps one check box to each of 32 bits, Form11 and Form12 pack fields
 * into part of the register, and Form13 turns a magnification into a count.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PCL6125_EB
{
    /// <summary>
    /// Common part of the register dialogs (Form7 ... Form13): the target axis and the write
    /// button. formMain's SetMenu_FormN shows the value; the button writes the value the dialog's
    /// controls make to register RegNum of the chosen axis on the next timer tick.
    /// </summary>
    public class RegForm : Form
    {
        /// <summary>
        /// Owner form; every write and every redisplay goes through it.
        /// </summary>
        protected formMain fm;
        public RadioButton rb_x = new RadioButton();
        public RadioButton rb_y = new RadioButton();
        public Label l_target = new Label();
        public Button bt_set = new Button();
        /// <summary>
        /// Last value known for each axis. GetValue receives the one for the checked axis as cur,
        /// and a write replaces it with the value sent.
        /// </summary>
        public uint regX, regY;
        /// <summary>
        /// Index into fm.RegW for the register this dialog writes. Form11 and Form12 fix it in
        /// their constructors and Form13 sets it in GetValue; it stays 0 unless assigned.
        /// </summary>
        public int RegNum;

        /// <summary>
        /// h is the height of the dialog's own area below the axis row. The client area adds 40
        /// pixels and the Write button sits at h + 8; e.g. BitForm passes 250, giving a 440 x 290
        /// client area and the button at y 258.
        /// </summary>
        public RegForm(formMain f, int h)
        {
            fm = f;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(440, h + 40);
            Ui.Put(this, l_target, 8, 8, 90);
            Ui.Put(this, rb_x, 100, 6, 70);
            Ui.Put(this, rb_y, 170, 6, 70);
            Ui.Put(this, bt_set, 350, h + 8, 80, 24).Text = "Write";
            // Checked before the handler below is attached, so constructing the dialog never calls
            // ShowValue.
            rb_x.Checked = true;
            // 軸の切替では読んだ値を表示し直す
            rb_x.CheckedChanged += (s, e) => ShowValue(rb_x.Checked ? regX : regY);
            bt_set.Click += bt_set_Click;
        }

        private void bt_set_Click(object sender, EventArgs e)
        {
            // GetValue must run before RegNum is read on the next line, because Form13.GetValue
            // chooses its register by setting RegNum.
            uint v = GetValue(rb_x.Checked ? regX : regY);
            // Axis 0 is X and 1 is Y; the RegW entry is narrowed to a byte.
            fm.SendFromForm(rb_x.Checked ? 0 : 1, (byte)fm.RegW[RegNum], v);
            // The cache of the written axis takes the new value, so a later axis switch or write
            // starts from it.
            if (rb_x.Checked)
            {
                regX = v;
            }
            else
            {
                regY = v;
            }
            ShowValue(v);
        }

        // 画面の設定から書き込む値を作る (cur: 今の値)
        protected virtual uint GetValue(uint cur) { return cur; }
        // formMainのSetMenu_FormN(type 1)で値を表示する
        protected virtual void ShowValue(uint v) { }
    }

    // ***** 1ビット1チェックの設定画面 (RMD/PRMD, RENV1-3) *****
    public class BitForm : RegForm
    {
        public Label l_reg = new Label();
        /// <summary>
        /// ck[i] stands for bit i.
        /// </summary>
        public CheckBox[] ck = new CheckBox[32];

        public BitForm(formMain f) : base(f, 250)
        {
            Ui.Put(this, l_reg, 8, 32, 300);
            for (int i = 0; i < 32; i++)
            {
                // Four columns of eight, where i / 8 counts columns from the right, so bits 24-31
                // are leftmost. E.g. bit 0 lands at x 323, y 58 and bit 31 at x 8, y 226.
                ck[i] = Ui.Put(this, new CheckBox(), 8 + (3 - i / 8) * 105, 58 + (i % 8) * 24, 100);
                ck[i].Text = "bit " + i;
            }
        }

        /// <summary>
        /// Built only from the 32 boxes, so cur is ignored and every bit is replaced; e.g. only
        /// bits 0 and 4 checked give 0x11.
        /// </summary>
        protected override uint GetValue(uint cur)
        {
            uint v = 0;
            for (int i = 0; i < 32; i++)
            {
                if (ck[i].Checked) v |= 1u << i;
            }
            return v;
        }
    }

    // RMD / PRMD
    public class Form7 : BitForm
    {
        public Form7(formMain f) : base(f) { }
        /// <summary>
        /// Also passes RegNum, the only thing that tells the two registers apart here; Forms 8 to
        /// 10 pass only type 1 and the value.
        /// </summary>
        protected override void ShowValue(uint v) { fm.SetMenu_Form7(RegNum, 1, v); }
    }

    // RENV1
    public class Form8 : BitForm
    {
        public Form8(formMain f) : base(f) { }
        protected override void ShowValue(uint v) { fm.SetMenu_Form8(1, v); }
    }

    // RENV2
    public class Form9 : BitForm
    {
        public Form9(formMain f) : base(f) { }
        protected override void ShowValue(uint v) { fm.SetMenu_Form9(1, v); }
    }

    // RENV3
    public class Form10 : BitForm
    {
        public Form10(formMain f) : base(f) { }
        protected override void ShowValue(uint v) { fm.SetMenu_Form10(1, v); }
    }

    // ***** RENV4 *****
    public class Form11 : RegForm
    {
        public Label l_renv4 = new Label();
        public Label t_l3t = new Label();
        public Label t_l3f = new Label();
        public Label t_l4t = new Label();
        public Label t_l4f = new Label();
        public ComboBox cb_l3t = new ComboBox();
        public ComboBox cb_l3f = new ComboBox();
        public ComboBox cb_l4t = new ComboBox();
        public ComboBox cb_l4f = new ComboBox();
        public CheckBox ck_l3tl = new CheckBox();
        public CheckBox ck_l3dt = new CheckBox();
        public CheckBox ck_l3md = new CheckBox();
        public CheckBox ck_l4tl = new CheckBox();
        public CheckBox ck_l4dt = new CheckBox();
        public CheckBox ck_l4md = new CheckBox();

        /// <summary>
        /// The first group of controls fills the left column and the second the column 215 pixels
        /// to the right, one row every 24 pixels.
        /// </summary>
        public Form11(formMain f) : base(f, 230)
        {
            RegNum = 30;
            Ui.Put(this, l_renv4, 8, 32, 200);
            int x = 8;
            foreach (Control[] c in new Control[][] {
                new Control[] { t_l3t, cb_l3t, ck_l3tl, ck_l3dt, ck_l3md, t_l3f, cb_l3f },
                new Control[] { t_l4t, cb_l4t, ck_l4tl, ck_l4dt, ck_l4md, t_l4f, cb_l4f } })
            {
                for (int i = 0; i < c.Length; i++)
                {
                    Ui.Put(this, c[i], x, 58 + i * 24, 200);
                    // DropDownList stops free typing, so SelectedIndex is the only input read from
                    // each box.
                    if (c[i] is ComboBox) ((ComboBox)c[i]).DropDownStyle = ComboBoxStyle.DropDownList;
                }
                x += 215;
            }
        }

        // ビット0-15を画面から作り、16以上は今の値を残す
        protected override uint GetValue(uint cur)
        {
            // Layout of bits 0-15: cb_l3t 0-2, flags 3-5, cb_l3f 6-7, cb_l4t 8-10, flags 11-13,
            // cb_l4f 14-15. Indexes must fit their field (under 8 or under 4) or they spill into
            // neighbours. E.g. indexes 2, 1, 3, 0 with only ck_l3dt checked and cur 0x00120000
            // give 0x00120000 | 2 | 0x40 | 0x300 | 0x10 = 0x00120352.
            uint v = (cur & 0xffff0000u) | (uint)cb_l3t.SelectedIndex | ((uint)cb_l3f.SelectedIndex << 6)
                | ((uint)cb_l4t.SelectedIndex << 8) | ((uint)cb_l4f.SelectedIndex << 14);
            if (ck_l3tl.Checked) v |= 0x8u;
            if (ck_l3dt.Checked) v |= 0x10u;
            if (ck_l3md.Checked) v |= 0x20u;
            if (ck_l4tl.Checked) v |= 0x800u;
            if (ck_l4dt.Checked) v |= 0x1000u;
            if (ck_l4md.Checked) v |= 0x2000u;
            return v;
        }

        protected override void ShowValue(uint v) { fm.SetMenu_Form11(1, v); }
    }

    // ***** RIRQ *****
    public class Form12 : RegForm
    {
        public Label l_rirq = new Label();
        public Label ll_rirq = new Label();
        public CheckBox ck_iren = new CheckBox(), ck_irnm = new CheckBox(), ck_irus = new CheckBox();
        public CheckBox ck_irue = new CheckBox(), ck_irds = new CheckBox(), ck_irde = new CheckBox();
        public CheckBox ck_irc1 = new CheckBox(), ck_irc2 = new CheckBox(), ck_irlt = new CheckBox();
        public CheckBox ck_irol = new CheckBox(), ck_irsd = new CheckBox(), ck_irdr = new CheckBox();
        public CheckBox ck_irsa = new CheckBox(), ck_irez = new CheckBox(), ck_irby = new CheckBox();
        public CheckBox ck_irl3 = new CheckBox(), ck_irl4 = new CheckBox();
        private CheckBox[] bits;

        public Form12(formMain f) : base(f, 300)
        {
            RegNum = 25;
            Ui.Put(this, ll_rirq, 8, 32, 80);
            Ui.Put(this, l_rirq, 90, 32, 100);
            // ビット0-14と16、17 (SetMenu_Form12の順)
            bits = new CheckBox[] { ck_iren, ck_irnm, ck_irus, ck_irue, ck_irds, ck_irde, ck_irc1, ck_irc2,
                ck_irlt, ck_irol, ck_irsd, ck_irdr, ck_irsa, ck_irez, ck_irby, ck_irl3, ck_irl4 };
            // Seventeen boxes in two columns of nine: i / 9 picks the column and i % 9 the row.
            for (int i = 0; i < bits.Length; i++)
            {
                Ui.Put(this, bits[i], 8 + (i / 9) * 215, 58 + (i % 9) * 24, 200);
            }
        }

        protected override uint GetValue(uint cur)
        {
            // Clears bits 0-14, 16 and 17 (0x7fff | 0x30000) and keeps bit 15 and bits 18-31 from
            // cur.
            uint v = cur & ~0x37fffu;
            for (int i = 0; i < bits.Length; i++)
            {
                // The last two boxes skip bit 15: bits[15] (ck_irl3) sets 1 << 16 = 0x10000 and
                // bits[16] sets 0x20000.
                if (bits[i].Checked) v |= (i < 15) ? (1u << i) : (1u << (i + 1));
            }
            return v;
        }

        protected override void ShowValue(uint v) { fm.SetMenu_Form12(1, v); }
    }

    // ***** RMG / PRMG: 倍率から値を作る (RMG = 1200 / 倍率 - 1) *****
    public class Form13 : RegForm
    {
        public Label ll_rmg = new Label();
        public Label lll_rmg = new Label();
        public Label l_rmg = new Label();
        public Label l_mag = new Label();
        public Label l_commt = new Label();
        public TextBox t_rmg = new TextBox();

        /// <summary>
        /// Rows hold the register name with its current value, the magnification entry, and a
        /// comment label.
        /// </summary>
        public Form13(formMain f) : base(f, 90)
        {
            Ui.Put(this, ll_rmg, 8, 34, 60);
            Ui.Put(this, l_rmg, 70, 34, 100);
            Ui.Put(this, l_mag, 8, 60, 60);
            Ui.Put(this, t_rmg, 70, 58, 100);
            Ui.Put(this, lll_rmg, 8, 86, 60);
            Ui.Put(this, l_commt, 70, 86, 250);
        }

        // SetMenu_Form13が付けた名前 (PRMG / RMG) のレジスタ
        private int Reg { get { return ll_rmg.Text.StartsWith("P") ? 13 : 12; } }

        protected override uint GetValue(uint cur)
        {
            double mag;
            // Set before the value is built, so bt_set_Click writes to the register named in
            // ll_rmg.
            RegNum = Reg;
            // Text that does not parse, zero or a negative number writes the cached value back
            // unchanged.
            if (!double.TryParse(t_rmg.Text, out mag) || mag <= 0)
            {
                return cur;
            }
            // Rounds 1200 / mag, subtracts one and clamps at 0. E.g. mag 2.5 gives 480 - 1 = 479,
            // while mag 4000 rounds 0.3 to 0 and clamps -1 to 0.
            return (uint)Math.Max(0, Math.Round(1200d / mag) - 1);
        }

        /// <summary>
        /// Uses Reg rather than RegNum, so the display follows ll_rmg even before any write.
        /// </summary>
        protected override void ShowValue(uint v) { fm.SetMenu_Form13(Reg, 1, v); }
    }
}
