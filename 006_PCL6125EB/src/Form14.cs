/*
 * Builds two speed-control dialogs that share one layout and one validation path. Form14 drives
 * the X axis and Form17 the Y axis by overriding Axis, MoveMode, SetError and Start. Execute
 * parses the five number boxes and turns the ramp times into rate values. It writes these with the
 * move amount, speeds and mode into formMain's shared reg_ fields. Only then does Start record the
 * start command and set CommFlag, so every value is in place before the flag changes. Stop skips
 * the flag and sends its command at once through SendFromForm on the form's own axis.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PCL6125_EB
{
    /// <summary>
    /// X-axis speed control. Start puts the move amount, speeds and ramp times into formMain's
    /// preset values (PRMV, PRFL, PRFH, PRUR, PRDR, PRMG, PRDP, PRMD) and asks the timer for the
    /// start sequence (CommFlag 2); stop sends the chosen stop command. Form17 is the Y twin.
    /// </summary>
    public class Form14 : Form
    {
        protected formMain fm;
        /// <summary>
        /// Start command (50h or 53h) last chosen on the X form; it is stored just before CommFlag
        /// changes.
        /// </summary>
        public byte RComX;
        public CheckBox ck_const = new CheckBox();
        public CheckBox ck_curve = new CheckBox();
        public PictureBox p_move = new PictureBox();
        public Label l_move = new Label();
        public TextBox t_rmv = new TextBox();
        public TextBox t_StartSpeed = new TextBox();
        public TextBox t_TopSpeed = new TextBox();
        public TextBox t_UpTime = new TextBox();
        public TextBox t_DownTime = new TextBox();
        public ComboBox cb_selmode = new ComboBox();
        public Label l_com = new Label();
        public ComboBox cb_selstart = new ComboBox();
        public ComboBox cb_selstop = new ComboBox();
        public Button bt_exec = new Button();
        public Button bt_stop = new Button();
        public Label l_ErrorC = new Label();

        // cb_selmodeの順のPRMD動作モード
        private static readonly int[] Modes = { 0x00, 0x08, 0x41, 0x10, 0x18 };

        public Form14(formMain f)
        {
            fm = f;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(420, 320);
            Ui.Put(this, ck_const, 8, 8, 150);
            Ui.Put(this, ck_curve, 170, 8, 150);
            Ui.Put(this, p_move, 8, 34, 200, 80).BorderStyle = BorderStyle.FixedSingle;
            Ui.Put(this, cb_selmode, 220, 34, 190).DropDownStyle = ComboBoxStyle.DropDownList;
            Ui.Put(this, l_move, 8, 124, 100);
            Ui.Put(this, t_rmv, 110, 122, 100);
            Ui.Put(this, new Label(), 8, 150, 100).Text = "FL [pps]";
            Ui.Put(this, t_StartSpeed, 110, 148, 100);
            Ui.Put(this, new Label(), 220, 150, 90).Text = "FH [pps]";
            Ui.Put(this, t_TopSpeed, 310, 148, 100);
            Ui.Put(this, new Label(), 8, 176, 100).Text = "UP [ms]";
            Ui.Put(this, t_UpTime, 110, 174, 100);
            Ui.Put(this, new Label(), 220, 176, 90).Text = "DOWN [ms]";
            Ui.Put(this, t_DownTime, 310, 174, 100);
            Ui.Put(this, l_com, 8, 206, 100);
            Ui.Put(this, cb_selstart, 110, 204, 140).DropDownStyle = ComboBoxStyle.DropDownList;
            Ui.Put(this, cb_selstop, 260, 204, 150).DropDownStyle = ComboBoxStyle.DropDownList;
            cb_selstart.Items.AddRange(new object[] { "50h (FL)", "53h (STAUD)" });
            cb_selstop.Items.AddRange(new object[] { "4Ah (SD)", "49h (STOP)" });
            Ui.Put(this, bt_exec, 110, 236, 140, 28);
            Ui.Put(this, bt_stop, 260, 236, 150, 28);
            Ui.Put(this, l_ErrorC, 8, 278, 400).ForeColor = Color.Red;
            // Both check boxes go to the same handler, so formMain is told of every change to the
            // constant or S-curve choice.
            ck_const.CheckedChanged += (s, e) => MoveMode();
            ck_curve.CheckedChanged += (s, e) => MoveMode();
            bt_exec.Click += bt_exec_Click;
            // Index 1 sends 49h; any other index, including no selection, sends 4Ah. Axis makes
            // Form17 send on axis 1.
            bt_stop.Click += (s, e) => fm.SendFromForm(Axis, (byte)((cb_selstop.SelectedIndex == 1) ? 0x49 : 0x4a), 0);
        }

        /// <summary>
        /// 0 picks the X register set and the X stop target here; Form17 returns 1.
        /// </summary>
        protected virtual int Axis { get { return 0; } }
        protected virtual void MoveMode() { fm.Form14_MoveMode(); }
        protected virtual void SetError(int ErrorF) { fm.SetError_Form14(ErrorF); }
        protected virtual void Start(byte com)
        {
            RComX = com;
            fm.CommFlag = 2;
        }

        private void bt_exec_Click(object sender, EventArgs e)
        {
            int rmv, fl, fh, up, dn;
            bool cst = ck_const.Checked;
            // The single | makes every TryParse run, so all five values are assigned even when an
            // early one fails. FH above FL is required only with acceleration, which also keeps fh
            // - fl from being zero or negative in the rate divisions below.
            if (!int.TryParse(t_rmv.Text, out rmv) | !int.TryParse(t_StartSpeed.Text, out fl) |
                !int.TryParse(t_TopSpeed.Text, out fh) | !int.TryParse(t_UpTime.Text, out up) |
                !int.TryParse(t_DownTime.Text, out dn) || (!cst && fh <= fl))
            {
                SetError(1);
                return;
            }
            l_ErrorC.Text = "";
            // With no mode picked, index 0 (PRMD 00h) is used and shown in the list.
            if (cb_selmode.SelectedIndex < 0) cb_selmode.SelectedIndex = 0;

            // 加減速レートは formMain.Register_datachange の時間の式の逆 (S字は半分の割る数)
            uint[] reg = (Axis == 0) ? fm.RegV_X : fm.RegV_Y;
            // The S-curve halves the divisor. Example: up 100 ms, FL 100, FH 1100 gives
            // 100*9830.4/1000 = 983.04, stored as 982; with the S-curve 491.52 gives 490.
            double div = (ck_curve.Checked && !cst) ? 4915.2 : 9830.4;
            fm.reg_prmv = rmv;
            fm.reg_prfl = fl;
            // Constant speed runs at FL alone: FH equals FL and both ramp rates are 0, so the up
            // and down times are ignored.
            fm.reg_prfh = cst ? fl : fh;
            // Max clamps a result below zero, such as 0 ms giving -1, to 0.
            fm.reg_prur = cst ? 0 : Math.Max(0, (int)(up * div / (fh - fl)) - 1);
            fm.reg_prdr = cst ? 0 : Math.Max(0, (int)(dn * div / (fh - fl)) - 1);
            // PRMG and PRDP are copied unchanged from entries 13 and 15 of the chosen axis's
            // current register values.
            fm.reg_prmg = (int)reg[13];
            fm.reg_prdp = (int)reg[15];
            // A divisor below 9830 means the S-curve branch, which adds 400h to the mode taken
            // from the list.
            fm.reg_prmd = Modes[cb_selmode.SelectedIndex] | ((div < 9830) ? 0x400 : 0);
            // Called last, so every preset value is already written when the start is requested.
            Start((byte)((cb_selstart.SelectedIndex == 0) ? 0x50 : 0x53));
        }
    }

    // ***** Y軸速度制御 *****
    public class Form17 : Form14
    {
        /// <summary>
        /// Y counterpart of RComX, set by the overridden Start.
        /// </summary>
        public byte RComY;

        public Form17(formMain f) : base(f) { }

        protected override int Axis { get { return 1; } }
        protected override void MoveMode() { fm.Form17_MoveMode(); }
        protected override void SetError(int ErrorF) { fm.SetError_Form17(ErrorF); }
        /// <summary>
        /// Same as the base Start, but it stores RComY and sets CommFlag 3.
        /// </summary>
        protected override void Start(byte com)
        {
            RComY = com;
            fm.CommFlag = 3;
        }
    }
}
