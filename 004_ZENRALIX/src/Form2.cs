/*
 * Edits the port settings of the main form's selected axis by decoding three register values
 * (PRMD, RENV1, RENV2) from fm1.RegV_X into combo boxes and check boxes, then encoding the user's
 * choices back. Form2_Load first fills p_type with the four port-type combos. Form2_Activated runs
 * SetForm only when the caller has set setFlag to 1; SetForm snapshots the registers and fills the
 * controls. While the dialog is open, the SelectionChangeCommitted and Click handlers keep the
 * Now_ fields in step with the user, so switching a port between input and output can rebuild the
 * port lists and restore earlier picks. bt_save_Click validates the choices and calls setReg,
 * which writes the registers back, refreshes their display and updates the main form's per-port
 * arrays and indicator colors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENRALIX
{
    public partial class Form2 : Form
    {
        /// <summary>
        /// Main form whose register table, per-port arrays, label grids and message table this
        /// dialog reads and writes; it is set once in the constructor.
        /// </summary>
        formMain fm1;
        /// <summary>
        /// Base index into the hint table read by ShowHint; the handlers add offsets 0 to 5 to it
        /// to pick a message.
        /// </summary>
        int messNum = 19;

        /// <summary>
        /// When 1, the next Activated event reloads the controls from the registers via SetForm and
        /// resets it to 0; this class only ever sets it to 0.
        /// </summary>
        public int setFlag = 0;

        /// <summary>
        /// Port-type combos indexed by port number 0 to 3, filled in Form2_Load; SetForm, setReg
        /// and the port-type handler all index into it.
        /// </summary>
        public ComboBox[] p_type = new ComboBox[4];
        public ComboBox[] p_lebel = new ComboBox[4];
        public Label[] p_com = new Label[4];
        public string[] comment = new string[5] { "で 入力オン", "で 励磁オン", "で カレントダウン", "(動作中の状態)", "" };

        public int[,] matrix = new int[4, 4] { { 0, 1, 3, 4 }, { 0, 1, 2, 3 }, { 0, 1, 3, 4 }, { 0, 1, 2, 3 } };

        /// <summary>
        /// Register values captured by SetForm; setReg keeps some of their low bits and compares
        /// against them to decide whether the main form is marked modified.
        /// </summary>
        uint org_prmd = 0;
        uint org_renv1 = 0;
        uint org_renv2 = 0;

        /// <summary>
        /// Remembered selections for the excitation and current-down groups, with -1 meaning none.
        /// Cb_zk_p0_SelectionChangeCommitted empties and rebuilds the port lists, then uses these
        /// to reselect what the user had chosen.
        /// </summary>
        bool Now_ck_ExControl = false;
        int Now_cb_PortNo_Ex = -1;
        int Now_cb_ExLebel = -1;
        bool Now_ck_CdwControl = false;
        int Now_cb_PortNo_Cdw = -1;
        int Now_cb_CdwLebel = -1;
        int Now_cb_DelayStart = -1;
        int Now_cb_DelayCurrent = -1;
        bool Now_ck_InvertDirection = false;
        ToolTip tt = new ToolTip();

        public Form2(formMain f)
        {
            InitializeComponent();
            this.MaximizeBox = false;
            fm1 = f;
        }

        /// <summary>
        /// Load runs before the first Activated event, so p_type is ready by the time SetForm reads
        /// it.
        /// </summary>
        private void Form2_Load(object sender, EventArgs e)
        {
            // Centers the dialog on the primary screen from its own size, e.g. a 1920-pixel screen
            // and a 500-pixel form give Left = 710.
            this.Left = (Screen.PrimaryScreen.Bounds.Width - this.Width) / 2;
            this.Top = (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2;
            this.StartPosition = FormStartPosition.Manual;

            p_type[0] = this.cb_zk_p0;
            p_type[1] = this.cb_zk_p1;
            p_type[2] = this.cb_zk_p2;
            p_type[3] = this.cb_zk_p3;
        }

        /// <summary>
        /// Decodes the selected axis's three registers into the controls and snapshots both the
        /// register values and the resulting selections. The port lists are rebuilt from scratch
        /// because only ports whose type field is non-zero are offered for excitation or
        /// current-down control.
        /// </summary>
        private void SetForm()
        {
            this.cb_PortNo_Ex.Items.Clear();
            this.cb_PortNo_Cdw.Items.Clear();

            int CdwPortNo = -1;

            uint rg_prmd = fm1.RegV_X[fm1.SelAxis, fm1.PRMD];
            uint rg_renv1 = fm1.RegV_X[fm1.SelAxis, fm1.RENV1];
            uint rg_renv2 = fm1.RegV_X[fm1.SelAxis, fm1.RENV2];
            org_prmd = rg_prmd;
            org_renv1 = rg_renv1;
            org_renv2 = rg_renv2;

            // Noise filter choice comes from RENV1 bits 4-5 and pulse direction inversion from bit
            // 3.
            cb_InFilter.SelectedIndex = (int)(rg_renv1 >> 4) & 0x3;

            bool chkFlag = false;
            if ((rg_renv1 & 0x8) != 0) chkFlag = true;
            ck_InvertDirection.Checked = chkFlag;

            // RENV1 is shifted so each pass reads one port's two-bit field; port i sits at bits
            // 8+2i of the original value, 00 meaning input and any other value output.
            rg_renv1 >>= 8;
            int cdwc = -1;
            for (int i = 0; i < 4; i++)
            {
                uint mtx = rg_renv1 & 3;

                if (mtx == 0)
                {
                    p_type[i].SelectedIndex = 0;
                    rg_renv1 >>= 2;
                    continue;
                }

                p_type[i].SelectedIndex = 1;
                cb_PortNo_Ex.Items.Add(i.ToString());
                // cdwc tracks the position of the entry just added to the current-down list, so
                // the matching item can be selected by index.
                if (i == 1 || i == 3)
                {
                    cb_PortNo_Cdw.Items.Add(i.ToString());
                    cdwc++;
                    // A field of 3 on port 1 or 3 marks it as the current-down port; RENV2 then
                    // supplies start delay (bits 0-1), current-reduction delay (bits 2-3) and
                    // level (bit 4). Example: RENV1 = 0x0C00 leaves port 0 as input and makes port
                    // 1 an output with current-down.
                    if (mtx == 3)
                    {
                        CdwPortNo = i;
                        cb_PortNo_Cdw.SelectedIndex = cdwc;
                        cb_DelayStart.SelectedIndex = (int)(rg_renv2 & 3);
                        cb_DelayCurrent.SelectedIndex = (int)(rg_renv2 >> 2) & 3;
                        cb_CdwLebel.SelectedIndex = (int)(rg_renv2 >> 4) & 0x1;
                    }
                }
                rg_renv1 >>= 2;
            }

            chkFlag = false;
            // Excitation settings are not in the registers but in the main form's per-port arrays:
            // port_k_v marks the port and port_v gives its level. The loop runs from port 3 down
            // without stopping, so if several marked ports are outputs, the lowest-numbered one
            // ends up selected.
            for (int i = 3; i >= 0; i--)
            {
                if (fm1.port_k_v[(int)fm1.SelAxis, i] == 1)
                {
                    for (int j = 0; j < this.cb_PortNo_Ex.Items.Count; j++)
                    {
                        int ptno = int.Parse(cb_PortNo_Ex.Items[j].ToString());
                        if (ptno == i)
                        {
                            cb_PortNo_Ex.SelectedIndex = j;
                            chkFlag = true;
                            cb_ExLebel.SelectedIndex = fm1.port_v[(int)fm1.SelAxis, i];
                            break;
                        }
                    }
                }
            }
            // The excitation group is ticked and enabled only when a marked port was found among
            // the output ports.
            this.ck_ExControl.Checked = chkFlag;
            this.p_ex.Enabled = chkFlag;

            chkFlag = false;
            // CdwPortNo is only ever set to 1 or 3, so any current-down port found ticks this
            // group.
            if (CdwPortNo > 0) chkFlag = true;
            this.ck_CdwControl.Checked = chkFlag;
            this.p_cdw.Enabled = chkFlag;

            // Sensor port comes from PRMD bits 4-5 and the sensor's on level from bit 6.
            cb_sencer.SelectedIndex = (int)(rg_prmd >> 4) & 0x3;
            cb_InLebel.SelectedIndex = (int)(rg_prmd >> 6) & 0x1;

            // Snapshot of the current selections into the Now_ fields; a port and its settings are
            // recorded only when that port combo's selected index is above 0, otherwise they stay
            // -1.
            Now_cb_PortNo_Ex = -1;
            Now_cb_ExLebel = -1;
            Now_cb_PortNo_Cdw = -1;
            Now_cb_CdwLebel = -1;
            Now_cb_DelayStart = -1;
            Now_cb_DelayCurrent = -1;

            Now_ck_ExControl = ck_ExControl.Checked;
            if (cb_PortNo_Ex.Items.Count > 0)
            {
                if (cb_PortNo_Ex.SelectedIndex > 0)
                {
                    Now_cb_PortNo_Ex = int.Parse(cb_PortNo_Ex.Items[cb_PortNo_Ex.SelectedIndex].ToString());
                    Now_cb_ExLebel = cb_ExLebel.SelectedIndex;
                }
                else
                {
                    Now_cb_PortNo_Ex = -1;
                    Now_cb_ExLebel = -1;
                }
            }

            Now_ck_CdwControl = ck_CdwControl.Checked;
            if (cb_PortNo_Cdw.Items.Count > 0)
            {
                if (cb_PortNo_Cdw.SelectedIndex > 0)
                {
                    Now_cb_PortNo_Cdw = int.Parse(cb_PortNo_Cdw.Items[cb_PortNo_Cdw.SelectedIndex].ToString());
                    Now_cb_CdwLebel = cb_CdwLebel.SelectedIndex;
                    Now_cb_DelayStart = cb_DelayStart.SelectedIndex;
                    Now_cb_DelayCurrent = cb_DelayCurrent.SelectedIndex;
                }
                else
                {
                    Now_cb_PortNo_Cdw = -1;
                    Now_cb_CdwLebel = -1;
                    Now_cb_DelayStart = -1;
                    Now_cb_DelayCurrent = -1;
                }
            }

            Now_ck_InvertDirection = ck_InvertDirection.Checked;
        }

        /// <summary>
        /// Activated fires each time the dialog regains focus, for example after a message box
        /// closes; gating on setFlag means the registers are reloaded once per request rather than
        /// overwriting edits in progress.
        /// </summary>
        private void Form2_Activated(object sender, EventArgs e)
        {
            if (setFlag == 1)
            {
                setFlag = 0;
                SetForm();
                tt.InitialDelay = 0;
            }
        }

        /// <summary>
        /// Looks up hint num in row 14 of the main form's message table for its SelL index, turns
        /// literal backslash-n sequences into line breaks, and shows the text for 30 seconds beside
        /// whichever control is not null.
        /// </summary>
        private void ShowHint(int num, CheckBox cb, Label lb)
        {
            string msg = fm1.FormMenu[fm1.SelL, 14, num];
            msg = msg.Replace("\\n", Environment.NewLine);
            msg = "\n" + msg;

            if (cb != null) tt.Show(msg, cb, 30000);
            if (lb != null) tt.Show(msg, lb, 30000);
        }

        /// <summary>
        /// With at least one output port, ticking the box just enables the excitation panel; with
        /// none, the tick is undone and a hint is shown. Setting Checked to false inside the
        /// handler raises CheckedChanged again, which then takes the else path and does nothing.
        /// </summary>
        private void ck_ExControl_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cb_PortNo_Ex.Items.Count > 0)
            {
                this.p_ex.Enabled = this.ck_ExControl.Checked;
            }
            else
            {
                if (this.ck_ExControl.Checked)
                {
                    CheckBox ck1 = (CheckBox)sender;
                    ShowHint(messNum + 3, ck1, null);

                    this.ck_ExControl.Checked = false;
                    this.p_ex.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Same rule as the excitation box, but this list only ever holds ports 1 and 3.
        /// </summary>
        private void ck_CdwControl_CheckedChanged_1(object sender, EventArgs e)
        {
            if (this.cb_PortNo_Cdw.Items.Count > 0)
            {
                this.p_cdw.Enabled = this.ck_CdwControl.Checked;
            }
            else
            {
                if (this.ck_CdwControl.Checked)
                {
                    CheckBox ck1 = (CheckBox)sender;
                    ShowHint(messNum + 5, ck1, null);

                    this.ck_CdwControl.Checked = false;
                    this.p_cdw.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Encodes the dialog back into PRMD, RENV1 and RENV2 for the selected axis, then updates
        /// the main form. Called only from bt_save_Click after its checks, which require a port
        /// selection in each ticked group before the Items lookups below parse it.
        /// </summary>
        private void setReg()
        {
            // Only the low four bits of PRMD and the low three of RENV1 are carried over from the
            // loaded values; everything above is rebuilt from the controls, and RENV2 starts at
            // zero so it stays zero when current-down is off.
            uint prmd = org_prmd & 0xF;
            uint renv1 = org_renv1 & 7;
            uint renv2 = 0;
            uint wk = 0;

            // Puts the sensor level at bit 6 and the sensor port at bits 4-5: level 1 and port 2
            // give ((1 << 2) | 2) << 4 = 0x60.
            wk = (uint)cb_InLebel.SelectedIndex;
            wk <<= 2;
            wk |= (uint)cb_sencer.SelectedIndex;
            wk <<= 4;
            prmd |= wk;

            wk = 0;
            // Packs the port types with port 3 first; after the loop and the extra shift by 6,
            // port i lands at bits 8+2i, matching SetForm's decoding. An output combo contributes
            // 01, so ports 1 and 2 as outputs give 0x1400.
            for (int i = 3; i >= 0; i--)
            {
                wk |= (uint)(p_type[i].SelectedIndex & 0x3);
                wk <<= 2;
            }
            wk <<= 6;
            if (ck_InvertDirection.Checked) wk |= 8;

            renv1 |= wk;

            // The filter index is written to bits 4-5, which SetForm reads back, and also to bits
            // 6-7.
            wk = (uint)(this.cb_InFilter.SelectedIndex & 0x3);
            renv1 |= (wk << 6);
            renv1 |= (wk << 4);

            // For current-down, the chosen port's field is forced to 3: bits 10-11 (0xC00) for
            // port 1 or bits 14-15 (0xC000) for port 3. Any other port number leaves RENV1
            // unchanged.
            if (this.p_cdw.Enabled)
            {
                uint cdw_port = uint.Parse(this.cb_PortNo_Cdw.Items[this.cb_PortNo_Cdw.SelectedIndex].ToString());

                uint and_rn = 0xFFFFFFFF;
                uint or_rn = 0;

                switch (cdw_port)
                {
                    case 1:
                        and_rn = ~(uint)0xc00;
                        or_rn = 0xc00 * (uint)1;
                        break;
                    case 3:
                        and_rn = ~(uint)0xc000;
                        or_rn = 0xc000 * (uint)1;
                        break;
                    default:
                        and_rn = 0xFFFFFFFF;
                        or_rn = 0;
                        break;
                }

                wk = renv1 & and_rn;
                wk |= or_rn;

                renv1 |= wk;

                // RENV2 gets the level at bit 4, current-reduction delay at bits 2-3 and start
                // delay at bits 0-1: level 1, current index 2 and start index 0 give ((1 << 2 | 2)
                // << 2) = 0x18, which SetForm decodes back to the same three choices.
                wk = (uint)this.cb_CdwLebel.SelectedIndex;
                wk = (uint)this.cb_CdwLebel.SelectedIndex;
                wk <<= 2;
                uint t1 = (uint)(this.cb_DelayCurrent.SelectedIndex & 0x3);
                wk |= t1;
                wk <<= 2;
                t1 = (uint)(this.cb_DelayStart.SelectedIndex & 0x3);
                wk |= t1;

                renv2 |= wk;
            }

            // Results go straight into the main form's register table and its display; the
            // modified flag is raised only when at least one value differs from the loaded one.
            fm1.RegV_X[fm1.SelAxis, fm1.PRMD] = prmd;
            fm1.RegV_X[fm1.SelAxis, fm1.RENV1] = renv1;
            fm1.RegV_X[fm1.SelAxis, fm1.RENV2] = renv2;

            fm1.DispReg(fm1.PRMD, fm1.PRMD, fm1.SelAxis);
            fm1.DispReg(fm1.RENV1, fm1.RENV1, fm1.SelAxis);
            fm1.DispReg(fm1.RENV2, fm1.RENV2, fm1.SelAxis);

            if (org_prmd != prmd || org_renv1 != renv1 || org_renv2 != renv2) fm1.modify = 1;


            // 99999 stands for no excitation port and cannot match any j from 0 to 3. The loop
            // clears all four ports' entries for this axis and marks only the excitation port,
            // with port_u_v always the opposite of port_v.
            UInt32 exPort = 99999;
            if (this.p_ex.Enabled) exPort = uint.Parse(this.cb_PortNo_Ex.Items[this.cb_PortNo_Ex.SelectedIndex].ToString());
            int tmp = 0;
            int tmp2 = 0;
            int tmp3 = 0;

            for (UInt32 j = 0; j < 4; j++)
            {
                tmp = 0;
                tmp2 = 0;
                tmp3 = 0;
                if (j == exPort && this.p_ex.Enabled)
                {
                    tmp = 1;    //ck
                    if (this.cb_ExLebel.SelectedIndex == 0)
                    {
                        tmp2 = 0;   //lebel
                        tmp3 = 1;   //u_lebel
                    }
                    else
                    {
                        tmp2 = 1;
                        tmp3 = 0;
                    }
                }
                fm1.port_k_v[(int)fm1.SelAxis, j] = tmp;
                fm1.port_v[(int)fm1.SelAxis, j] = tmp2;
                fm1.port_u_v[(int)fm1.SelAxis, j] = tmp3;
            }

            // Recolors the main form's indicator labels: gray for ports without excitation
            // control, tomato for the marked port, and blue or red for a value of 0 or 1.
            for (int j = 0; j < 4; j++)
            {
                if (fm1.port_k_v[(int)fm1.SelAxis, j] == 0)
                {
                    //k
                    fm1.port_k_l[(int)fm1.SelAxis, j].BackColor = System.Drawing.Color.Gray;
                    //lebel
                    fm1.port_l[(int)fm1.SelAxis, j].BackColor = System.Drawing.Color.Gray;
                    //u_lebel
                    fm1.port_u_l[(int)fm1.SelAxis, j].BackColor = System.Drawing.Color.Gray;
                    continue;
                }

                //k
                fm1.port_k_l[(int)fm1.SelAxis, j].BackColor = System.Drawing.Color.Tomato;
                //lebel
                if (fm1.port_v[(int)fm1.SelAxis, j] == 0)
                {
                    fm1.port_l[(int)fm1.SelAxis, j].BackColor = System.Drawing.Color.Blue;
                }
                else
                {
                    fm1.port_l[(int)fm1.SelAxis, j].BackColor = System.Drawing.Color.Red;
                }

                //u_lebel
                if (fm1.port_u_v[(int)fm1.SelAxis, j] == 0)
                {
                    fm1.port_u_l[(int)fm1.SelAxis, j].BackColor = System.Drawing.Color.Blue;
                }
                else
                {
                    fm1.port_u_l[(int)fm1.SelAxis, j].BackColor = System.Drawing.Color.Red;
                }
            }
        }

        /// <summary>
        /// Closes without calling setReg, so the registers and main-form arrays keep their loaded
        /// values.
        /// </summary>
        private void bt_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Checks each ticked group for missing choices and paints empty combos red;
        /// Cb_PortNo_Ex_SelectionChangeCommitted turns them white again once the user picks a
        /// value.
        /// </summary>
        private void bt_save_Click(object sender, EventArgs e)
        {
            bool errflag = true;
            string errmsg = "";

            if (ck_ExControl.Checked)
            {
                if (cb_PortNo_Ex.SelectedIndex < 0)
                {
                    cb_PortNo_Ex.BackColor = Color.Red;
                    errflag = false;
                }
                if (cb_ExLebel.SelectedIndex < 0)
                {
                    cb_ExLebel.BackColor = Color.Red;
                    errflag = false;
                }
            }

            if (ck_CdwControl.Checked)
            {
                if (cb_PortNo_Cdw.SelectedIndex < 0)
                {
                    cb_PortNo_Cdw.BackColor = Color.Red;
                    errflag = false;
                }
                if (cb_CdwLebel.SelectedIndex < 0)
                {
                    cb_CdwLebel.BackColor = Color.Red;
                    errflag = false;
                }
                if (cb_DelayStart.SelectedIndex < 0)
                {
                    cb_DelayStart.BackColor = Color.Red;
                    errflag = false;
                }
                if (cb_DelayCurrent.SelectedIndex < 0)
                {
                    cb_DelayCurrent.BackColor = Color.Red;
                    errflag = false;
                }
            }

            if (!errflag) errmsg = "未設定の項目があります。";

            // Excitation and current-down must use different ports. This check runs only when both
            // port combos have a selection, so a clash and a missing level or delay can be
            // reported together in one message.
            if (ck_ExControl.Checked && ck_CdwControl.Checked)
            {
                if (cb_PortNo_Ex.SelectedIndex >= 0 && cb_PortNo_Cdw.SelectedIndex >= 0)
                {
                    int PortNo_Ex = int.Parse(cb_PortNo_Ex.Items[cb_PortNo_Ex.SelectedIndex].ToString());
                    int PortNo_Cdw = int.Parse(cb_PortNo_Cdw.Items[cb_PortNo_Cdw.SelectedIndex].ToString());
                    if (PortNo_Ex == PortNo_Cdw)
                    {
                        errflag = false;

                        string errmsg2 = "励磁制御とカレントダウン制御は、異なるポート番号を指定してください。";
                        if (errmsg == "")
                        {
                            errmsg = errmsg2;
                        }
                        else
                        {
                            errmsg = errmsg + "\n\n" + errmsg2;
                        }
                    }
                }
            }

            // Nothing is written unless every check passes; on error the dialog stays open.
            if (!errflag)
            {
                MessageBox.Show(errmsg, "Error !!!");
            }
            else
            {
                setReg();
                this.Close();
            }
        }

        /// <summary>
        /// Shared by the four port-type combos, whose Tag holds the port number. Switching to input
        /// a port that carries a fully set excitation or current-down group asks for confirmation,
        /// defaulting to No; Yes clears that group and No puts the combo back to output. The port
        /// lists are then rebuilt from the new types and earlier choices are reselected.
        /// </summary>
        private void Cb_zk_p0_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            int port = int.Parse((string)cb.Tag);
            int selindex = cb.SelectedIndex;

            int exPortNo = -1;
            int cdwPortNo = -1;

            // A group counts as using a port only when it is ticked and all of its combos have a
            // selection.
            if (ck_ExControl.Checked && cb_PortNo_Ex.SelectedIndex >= 0 && cb_ExLebel.SelectedIndex >= 0)
                exPortNo = int.Parse(cb_PortNo_Ex.Items[cb_PortNo_Ex.SelectedIndex].ToString());

            if (ck_CdwControl.Checked && cb_PortNo_Cdw.SelectedIndex >= 0 && cb_CdwLebel.SelectedIndex >= 0 && 
                cb_DelayStart.SelectedIndex >= 0 && cb_DelayCurrent.SelectedIndex >= 0)
                cdwPortNo = int.Parse(cb_PortNo_Cdw.Items[cb_PortNo_Cdw.SelectedIndex].ToString());

            DialogResult res = DialogResult.Yes;

            if (port == exPortNo && selindex == 0)
            {
                string msg = fm1.FormMenu[fm1.SelL, 1, 0] + "\n\n" + fm1.FormMenu[fm1.SelL, 1, 1];
                res = MessageBox.Show(msg, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (res == DialogResult.Yes)
                {
                    this.cb_PortNo_Ex.SelectedIndex = -1;
                    this.cb_ExLebel.SelectedIndex = -1;
                    Now_ck_ExControl = false;
                    exPortNo = -1;
                }
            }

            if (port == cdwPortNo && selindex == 0)
            {
                string msg = fm1.FormMenu[fm1.SelL, 1, 2] + "\n\n" + fm1.FormMenu[fm1.SelL, 1, 3];
                res = MessageBox.Show(msg, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (res == DialogResult.Yes)
                {
                    this.cb_PortNo_Cdw.SelectedIndex = -1;
                    this.cb_CdwLebel.SelectedIndex = -1;
                    this.cb_DelayStart.SelectedIndex = -1;
                    this.cb_DelayCurrent.SelectedIndex = -1;
                    Now_ck_CdwControl = false;
                    cdwPortNo = -1;
                }
            }

            // res keeps the answer of the last dialog shown and is Yes by default, so with no
            // dialog nothing is reverted.
            if (res == DialogResult.No)
            {
                cb.SelectedIndex = 1;
            }

            // Remembers the choices before the combos are emptied; after a Yes above, the cleared
            // group's values here are already -1.
            Now_cb_PortNo_Ex = exPortNo;
            Now_cb_PortNo_Cdw = cdwPortNo;

            Now_cb_ExLebel = this.cb_ExLebel.SelectedIndex;
            Now_cb_DelayStart = cb_DelayStart.SelectedIndex;
            Now_cb_CdwLebel = this.cb_CdwLebel.SelectedIndex;
            Now_cb_DelayCurrent = cb_DelayCurrent.SelectedIndex;


            this.cb_PortNo_Ex.SelectedIndex = -1;
            this.cb_ExLebel.SelectedIndex = -1;
            this.cb_PortNo_Cdw.SelectedIndex = -1;
            this.cb_CdwLebel.SelectedIndex = -1;
            this.cb_DelayStart.SelectedIndex = -1;
            this.cb_DelayCurrent.SelectedIndex = -1;

            // Items are cleared before the boxes are unticked, so their CheckedChanged handlers
            // see empty lists and leave the panels off.
            this.cb_PortNo_Ex.Items.Clear();
            this.cb_PortNo_Cdw.Items.Clear();

            this.ck_ExControl.Checked = false;
            this.ck_CdwControl.Checked = false;
            this.p_ex.Enabled = false;
            this.p_cdw.Enabled = false;

            // Lists are refilled from the output ports, with current-down again limited to ports 1
            // and 3.
            for (int i = 0; i < 4; i++)
            {
                if (p_type[i].SelectedIndex == 1)
                {
                    cb_PortNo_Ex.Items.Add(i.ToString());
                    if (i == 1 || i == 3)
                    {
                        cb_PortNo_Cdw.Items.Add(i.ToString());
                    }
                }
            }

            // Reselects the remembered excitation port and level if that port is still an output.
            // The box is reticked inside the loop, so it stays unticked when no output port is
            // left; ticking it raises CheckedChanged, which re-enables the panel.
            for (int i = 0; i < cb_PortNo_Ex.Items.Count; i++)
            {
                int xx = int.Parse(cb_PortNo_Ex.Items[i].ToString());
                if (Now_cb_PortNo_Ex == xx)
                {
                    cb_PortNo_Ex.SelectedIndex = i;
                    cb_ExLebel.SelectedIndex = Now_cb_ExLebel;
                }
                ck_ExControl.Checked = Now_ck_ExControl;
            }

            // Same restore for current-down, including both delays, limited to whichever of ports
            // 1 and 3 are still outputs.
            for (int i = 0; i < cb_PortNo_Cdw.Items.Count; i++)
            {
                int xx = int.Parse(cb_PortNo_Cdw.Items[i].ToString());
                if (Now_cb_PortNo_Cdw == xx)
                {
                    cb_PortNo_Cdw.SelectedIndex = i;
                    cb_CdwLebel.SelectedIndex = Now_cb_CdwLebel;
                    cb_DelayStart.SelectedIndex = Now_cb_DelayStart;
                    cb_DelayCurrent.SelectedIndex = Now_cb_DelayCurrent;
                }
                ck_CdwControl.Checked = Now_ck_CdwControl;
            }
        }

        /// <summary>
        /// Click handler shared by both control boxes; Tag 0 means the excitation box and any other
        /// value the current-down box. It copies the box's state into the matching Now_ flag so a
        /// later port-list rebuild restores it.
        /// </summary>
        private void Ck_ExControl_Click(object sender, EventArgs e)
        {
            CheckBox ck = (CheckBox)sender;
            int tag_id = int.Parse((string)ck.Tag);
            if (tag_id == 0)
                this.Now_ck_ExControl = this.ck_ExControl.Checked;
            else
                this.Now_ck_CdwControl = this.ck_CdwControl.Checked;
        }

        /// <summary>
        /// Shared by the six settings combos and dispatched on their Tag: 0 and 10 are the
        /// excitation and current-down ports, 1 and 11 their levels, 12 and 13 the two delays. Each
        /// case records the choice in its Now_ field and clears the red error color set by
        /// bt_save_Click; port cases store the number parsed from the item text, the others the
        /// item index.
        /// </summary>
        private void Cb_PortNo_Ex_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            int tag_id = int.Parse((string)cb.Tag);

            switch (tag_id)
            {
                case 0:
                    Now_cb_PortNo_Ex = int.Parse(cb_PortNo_Ex.Items[cb_PortNo_Ex.SelectedIndex].ToString());
                    cb_PortNo_Ex.BackColor = System.Drawing.Color.White;
                    break;
                case 1:
                    Now_cb_ExLebel = cb_ExLebel.SelectedIndex;
                    cb_ExLebel.BackColor = System.Drawing.Color.White;
                    break;
                case 10:
                    Now_cb_PortNo_Cdw = int.Parse(cb_PortNo_Cdw.Items[cb_PortNo_Cdw.SelectedIndex].ToString());
                    cb_PortNo_Cdw.BackColor = System.Drawing.Color.White;
                    break;
                case 11:
                    Now_cb_CdwLebel = cb_CdwLebel.SelectedIndex;
                    cb_CdwLebel.BackColor = System.Drawing.Color.White;
                    break;
                case 12:
                    Now_cb_DelayStart = cb_DelayStart.SelectedIndex;
                    cb_DelayStart.BackColor = System.Drawing.Color.White;
                    break;
                case 13:
                    Now_cb_DelayCurrent = cb_DelayCurrent.SelectedIndex;
                    cb_DelayCurrent.BackColor = System.Drawing.Color.White;
                    break;

            }
        }

        /// <summary>
        /// Hint offsets from messNum: sensor label 0, sensor level 1, start delay 2,
        /// current-reduction delay 3.
        /// </summary>
        private void L_sencer_MouseHover(object sender, EventArgs e)
        {
            Label lb1 = (Label)sender;
            ShowHint(messNum, null, lb1);
        }

        private void L_InLebel_MouseHover(object sender, EventArgs e)
        {
            Label lb1 = (Label)sender;
            ShowHint(messNum + 1, null, lb1);
        }

        private void L_DelayStart_MouseHover(object sender, EventArgs e)
        {
            Label lb1 = (Label)sender;
            ShowHint(messNum + 2, null, lb1);
        }

        private void L_DelayCurrent_MouseHover(object sender, EventArgs e)
        {
            Label lb1 = (Label)sender;
            ShowHint(messNum + 3, null, lb1);
        }

        /// <summary>
        /// Hints for the two control boxes appear only while their port lists are empty, that is,
        /// when no eligible output port exists.
        /// </summary>
        private void Ck_ExControl_MouseHover(object sender, EventArgs e)
        {
            if (this.cb_PortNo_Ex.Items.Count == 0)
            {
                CheckBox cb1 = (CheckBox)sender;
                ShowHint(messNum + 4, cb1, null);
            }
        }

        private void Ck_CdwControl_MouseHover(object sender, EventArgs e)
        {
            if (this.cb_PortNo_Cdw.Items.Count == 0)
            {
                CheckBox cb1 = (CheckBox)sender;
                ShowHint(messNum + 5, cb1, null);
            }
        }
    }
}
