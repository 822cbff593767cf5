using System;
using System.Drawing;
using System.Windows.Forms;

namespace OBROVIK_PCL6045BL
{
    /// <summary>
    /// Register dialog for one axis: the 32 bits of one register as check boxes, with the value
    /// beside them. frmEsCheck sets Owner and Tag (the axis), shows it modally and reads nothing
    /// back, so Set writes the value into frmEsCheck.hMonitor itself and raises modify; the grid
    /// shows it at the next timer refresh.
    /// </summary>
    public class tbRegister : Form
    {
        private int FormNum;        /* menu_text のフォーム番号 (キャプション) */
        private int RegNum;         /* REGTABLE の位置 */
        private frmEsCheck frmOwner;
        private int Axis = 0;
        private uint Data = 0;
        private bool Disp = false;

        private CheckBox[] cb_bit = new CheckBox[32];
        private NumericUpDown nud_data;
        private Label l_hex;
        private Button bt_cancel;
        private Button bt_set;

        public tbRegister(int formNum, int regNum)
        {
            FormNum = formNum;
            RegNum = regNum;

            /* bit31 を左上、bit0 を右下に並べる */
            for (int bit = 0; bit < 32; bit++)
            {
                cb_bit[bit] = new CheckBox();
                cb_bit[bit].Text = bit.ToString();
                cb_bit[bit].Location = new Point(12 + 42 * (7 - bit % 8), 12 + 22 * (3 - bit / 8));
                cb_bit[bit].Size = new Size(40, 20);
                cb_bit[bit].CheckedChanged += new EventHandler(this.cb_bit_CheckedChanged);
                Controls.Add(cb_bit[bit]);
            }
            nud_data = new NumericUpDown();
            nud_data.Maximum = uint.MaxValue;
            nud_data.Location = new Point(12, 104);
            nud_data.Size = new Size(100, 19);
            nud_data.ValueChanged += new EventHandler(this.nud_data_ValueChanged);
            l_hex = new Label();
            l_hex.Location = new Point(118, 106);
            l_hex.Size = new Size(80, 19);
            bt_cancel = new Button();
            bt_cancel.Text = "cancel";
            bt_cancel.Location = new Point(204, 102);
            bt_cancel.Size = new Size(54, 23);
            bt_cancel.Click += new EventHandler(this.Bt_cancel_Click);
            bt_set = new Button();
            bt_set.Text = "Set";
            bt_set.Location = new Point(264, 102);
            bt_set.Size = new Size(88, 23);
            bt_set.Click += new EventHandler(this.Bt_set_Click);
            Controls.AddRange(new Control[] { nud_data, l_hex, bt_cancel, bt_set });

            ClientSize = new Size(364, 136);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(this.tbRegister_Load);
        }

        private void tbRegister_Load(object sender, EventArgs e)
        {
            frmOwner = (frmEsCheck)Owner;
            // Tag is the grid's current column, -1 while there is no current cell: X axis then.
            Axis = Math.Max(0, Convert.ToInt32(Tag));
            Text = frmOwner.FormMenu[frmOwner.Lng, FormNum, 0] + "  :  " + frmOwner.FormMenu[frmOwner.Lng, 0, frmOwner.AxixNum + Axis];
            SetData(ReadReg());
        }

        /* REGTABLE 列4 が 1 ならプリレジスタ (grid と同じ選び方) */
        private uint ReadReg()
        {
            if ((int)frmEsCheck.REGTABLE[RegNum, 4] == 0)
            {
                return frmEsCheck.hMonitor[Axis].Register[RegNum];
            }
            return frmEsCheck.hMonitor[Axis].PreRegister[RegNum];
        }

        private void SetData(uint val)
        {
            Data = val;
            Disp = true;
            for (int bit = 0; bit < 32; bit++)
            {
                cb_bit[bit].Checked = (Data & (1u << bit)) != 0;
            }
            nud_data.Value = Data;
            l_hex.Text = Data.ToString("X8") + " h";
            Disp = false;
        }

        private void cb_bit_CheckedChanged(object sender, EventArgs e)
        {
            if (Disp == false)
            {
                int bit = Array.IndexOf(cb_bit, sender);
                SetData(cb_bit[bit].Checked ? Data | (1u << bit) : Data & ~(1u << bit));
            }
        }

        private void nud_data_ValueChanged(object sender, EventArgs e)
        {
            if (Disp == false)
            {
                SetData((uint)nud_data.Value);
            }
        }

        private void Bt_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Bt_set_Click(object sender, EventArgs e)
        {
            // As in LaunchDataSet, modify is raised only when the value changed.
            if (ReadReg() != Data)
            {
                if ((int)frmEsCheck.REGTABLE[RegNum, 4] == 0)
                {
                    frmEsCheck.hMonitor[Axis].Register[RegNum] = Data;
                }
                else
                {
                    frmEsCheck.hMonitor[Axis].PreRegister[RegNum] = Data;
                }
                frmOwner.modify = 1;
            }
            Close();
        }
    }

    /* 各レジスタ設定 : (menu_text のフォーム番号, REGTABLE の位置) */
    public class tbPRMG : tbRegister { public tbPRMG() : base(1, 5) { } }
    public class tbPRMD : tbRegister { public tbPRMD() : base(2, 7) { } }
    public class tbRENV1 : tbRegister { public tbRENV1() : base(3, 12) { } }
    public class tbRENV2 : tbRegister { public tbRENV2() : base(4, 13) { } }
    public class tbRENV3 : tbRegister { public tbRENV3() : base(5, 14) { } }
    public class tbRENV4 : tbRegister { public tbRENV4() : base(6, 15) { } }
    public class tbRENV5 : tbRegister { public tbRENV5() : base(7, 16) { } }
    public class tbRENV6 : tbRegister { public tbRENV6() : base(8, 17) { } }
    public class tbRENV7 : tbRegister { public tbRENV7() : base(9, 18) { } }
    public class tbRIRQ : tbRegister { public tbRIRQ() : base(10, 28) { } }
}
