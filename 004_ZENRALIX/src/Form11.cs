/*
 * Edits one register value for the selected axis as fifteen single-bit choices. On load, each
 * drop-down list gets a 0 item and a 1 item captioned from the main form's menu table. The current
 * value is read from the main form's register array, split into bits across the lists, and rebuilt
 * into an eight-digit hex string shown read-only. Changing any list rebuilds that string, but only
 * once the form is visible. The set button parses the string back into the register array and
 * flags a change, and every close asks the main form to redisplay the register.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZENRALIX
{
    public partial class Form11 : Form
    {
        /// <summary>
        /// Main form that owns the register values, the menu captions, and the selected axis and
        /// language; every read and write in this form goes through it, so it must be non-null
        /// before Load runs.
        /// </summary>
        private formMain fm1;

        public Form11(formMain f)
        {
            InitializeComponent();

            //最大化ボタンを表示しない
            this.MaximizeBox = false;

            this.fm1 = f;
        }

        private void Form11_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, whether or not the set button wrote a value, so the main form
            // redraws the register even when nothing changed.
            fm1.DispReg(fm1.RIRQ, fm1.RIRQ, fm1.SelAxis);
        }

        /// <summary>
        /// Spreads a register value over the fifteen lists, bit n going to the nth list from IRME
        /// through IRPR; each masked and shifted result is 0 or 1, matching one item's Value. Bits
        /// 15 and higher have no list and are not shown. Example: 0x00004005 selects 1 in IRME
        /// (bit0), IRSE (bit2) and IRPR (bit14) and 0 in the rest.
        /// </summary>
        private void fnDataSet(uint uintNow)
        {
            //ＩＲＭＥ (bit0)
            cmbIRME.SelectedValue = (uintNow & 0x00000001);

            //ＩＲＰＥ (bit1)
            cmbIRPE.SelectedValue = ((uintNow & 0x00000002) >> 1);

            //ＩＲＳＥ (bit2)
            cmbIRSE.SelectedValue = ((uintNow & 0x00000004) >> 2);

            //ＩＲＣＳ (bit3)
            cmbIRCS.SelectedValue = ((uintNow & 0x00000008) >> 3);

            //ＩＲＵＳ (bit4)
            cmbIRUS.SelectedValue = ((uintNow & 0x00000010) >> 4);

            //ＩＲＵＥ (bit5)
            cmbIRUE.SelectedValue = ((uintNow & 0x00000020) >> 5);

            //ＩＲＤＳ (bit6)
            cmbIRDS.SelectedValue = ((uintNow & 0x00000040) >> 6);

            //ＩＲＤＥ (bit7)
            cmbIRDE.SelectedValue = ((uintNow & 0x00000080) >> 7);

            //ＩＲＰ０ (bit8)
            cmbIRP0.SelectedValue = ((uintNow & 0x00000100) >> 8);

            //ＩＲＰ１ (bit9)
            cmbIRP1.SelectedValue = ((uintNow & 0x00000200) >> 9);

            //ＩＲＰ２ (bit10)
            cmbIRP2.SelectedValue = ((uintNow & 0x00000400) >> 10);

            //ＩＲＰ３ (bit11)
            cmbIRP3.SelectedValue = ((uintNow & 0x00000800) >> 11);

            //ＩＲＷＤ (bit12)
            cmbIRWD.SelectedValue = ((uintNow & 0x00001000) >> 12);

            //ＩＲＰＣ (bit13)
            cmbIRPC.SelectedValue = ((uintNow & 0x00002000) >> 13);

            //ＩＲＰＲ (bit14)
            cmbIRPR.SelectedValue = ((uintNow & 0x00004000) >> 14);

            // When called from Load the form is still hidden, so the change handler skipped every
            // assignment above; this one call builds the hex text after all fifteen lists hold
            // their values.
            fnMakeSetValue();
        }

        private void Form11_Load(object sender, EventArgs e)
        {
            // Running index into the caption row; each list takes two entries, so IRME gets
            // captions 0 and 1 and IRPR gets 28 and 29, and the order of the blocks below fixes
            // that mapping.
            int intTemp = 0;
            // Row of the menu table holding the bit captions; row 13 supplies the label and button
            // text further down.
            int intMenuWord = 10;

            //このタイミングで表示させないと、フォームの表示が
            //ちらつくので。
            this.Visible = false;

            //ＩＲＭＥ
            ComboBox c01 = cmbIRME;
            c01.DisplayMember = "Display";
            c01.ValueMember = "Value";
            List<ListItem> l01 = new List<ListItem>();
            // Item 0 is the bit-clear choice and item 1 the bit-set choice; the Value stored here
            // is what fnMakeSetValue later unboxes as uint.
            l01.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            l01.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            // Binding the data source raises SelectedIndexChanged while the later lists are still
            // unbound; the handler's Visible check keeps fnMakeSetValue from reading them at that
            // point.
            c01.DataSource = l01;

            //ＩＲＰＥ
            ComboBox c02 = cmbIRPE;
            c02.DisplayMember = "Display";
            c02.ValueMember = "Value";
            List<ListItem> l02 = new List<ListItem>();
            l02.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            l02.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            c02.DataSource = l02;

            //ＩＲＳＥ
            ComboBox c03 = cmbIRSE;
            c03.DisplayMember = "Display";
            c03.ValueMember = "Value";
            List<ListItem> l03 = new List<ListItem>();
            l03.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            l03.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            c03.DataSource = l03;

            //ＩＲＣＳ
            ComboBox c04 = cmbIRCS;
            c04.DisplayMember = "Display";
            c04.ValueMember = "Value";
            List<ListItem> l04 = new List<ListItem>();
            l04.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            l04.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            c04.DataSource = l04;

            //ＩＲＵＳ
            ComboBox c05 = cmbIRUS;
            c05.DisplayMember = "Display";
            c05.ValueMember = "Value";
            List<ListItem> l05 = new List<ListItem>();
            l05.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            l05.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            c05.DataSource = l05;

            //ＩＲＵＥ
            ComboBox c06 = cmbIRUE;
            c06.DisplayMember = "Display";
            c06.ValueMember = "Value";
            List<ListItem> l06 = new List<ListItem>();
            l06.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            l06.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            c06.DataSource = l06;

            //ＩＲＤＳ
            ComboBox c07 = cmbIRDS;
            c07.DisplayMember = "Display";
            c07.ValueMember = "Value";
            List<ListItem> l07 = new List<ListItem>();
            l07.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            l07.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            c07.DataSource = l07;

            //ＩＲＤＥ
            ComboBox c08 = cmbIRDE;
            c08.DisplayMember = "Display";
            c08.ValueMember = "Value";
            List<ListItem> l08 = new List<ListItem>();
            l08.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            l08.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            c08.DataSource = l08;

            //ＩＲＰ０
            ComboBox c09 = cmbIRP0;
            c09.DisplayMember = "Display";
            c09.ValueMember = "Value";
            List<ListItem> l09 = new List<ListItem>();
            l09.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            l09.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            c09.DataSource = l09;

            //ＩＲＰ１
            ComboBox c10 = cmbIRP1;
            c10.DisplayMember = "Display";
            c10.ValueMember = "Value";
            List<ListItem> l10 = new List<ListItem>();
            l10.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            l10.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            c10.DataSource = l10;

            //ＩＲＰ２
            ComboBox c11 = cmbIRP2;
            c11.DisplayMember = "Display";
            c11.ValueMember = "Value";
            List<ListItem> l11 = new List<ListItem>();
            l11.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            l11.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            c11.DataSource = l11;

            //ＩＲＰ３
            ComboBox c12 = cmbIRP3;
            c12.DisplayMember = "Display";
            c12.ValueMember = "Value";
            List<ListItem> l12 = new List<ListItem>();
            l12.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            l12.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            c12.DataSource = l12;

            //ＩＲＷＤ
            ComboBox c13 = cmbIRWD;
            c13.DisplayMember = "Display";
            c13.ValueMember = "Value";
            List<ListItem> l13 = new List<ListItem>();
            l13.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            l13.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            c13.DataSource = l13;
                        
            //ＩＲＰＣ
            ComboBox c14 = cmbIRPC;
            c14.DisplayMember = "Display";
            c14.ValueMember = "Value";
            List<ListItem> l14 = new List<ListItem>();
            l14.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            l14.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            c14.DataSource = l14;

            //ＩＲＰＲ
            ComboBox c15 = cmbIRPR;
            c15.DisplayMember = "Display";
            c15.ValueMember = "Value";
            List<ListItem> l15 = new List<ListItem>();
            l15.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            l15.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, intMenuWord, intTemp++] });
            c15.DataSource = l15;

            //固定テキスト/////////////
            label30.Text = fm1.FormMenu[fm1.SelL, 13, 0];
            btnSET.Text = fm1.FormMenu[fm1.SelL, 13, 1];
            //固定テキスト/////////////

            uint uintNow = fm1.RegV_X[fm1.SelAxis, fm1.RIRQ];

            // Must run after every list is bound, since fnDataSet selects items by value and then
            // reads all fifteen lists.
            fnDataSet(uintNow);
        }

        /// <summary>
        /// Making the form visible here also turns on recomputing in the change handler from this
        /// point on.
        /// </summary>
        private void Form11_Shown(object sender, EventArgs e)
        {
            //このタイミングで表示させないと、フォームの表示が
            //ちらつくので。
            this.Visible = true;
        }

        /// <summary>
        /// Rebuilds the register value by shifting each list's 0 or 1 back to its bit position;
        /// each term sits at a distinct bit, so the additions never carry. Example: IRME 1, IRSE 1
        /// and IRPR 1 give 1 + 4 + 16384 = 16389, shown as "00004005".
        /// </summary>
        private void fnMakeSetValue()
        {
            // The unbox cast needs SelectedValue to hold a boxed uint; a null or a boxed value of
            // another numeric type throws.
            uint uint01 = (uint)cmbIRME.SelectedValue;
            uint uint02 = (uint)cmbIRPE.SelectedValue;
            uint uint03 = (uint)cmbIRSE.SelectedValue;
            uint uint04 = (uint)cmbIRCS.SelectedValue;
            uint uint05 = (uint)cmbIRUS.SelectedValue;
            uint uint06 = (uint)cmbIRUE.SelectedValue;
            uint uint07 = (uint)cmbIRDS.SelectedValue;
            uint uint08 = (uint)cmbIRDE.SelectedValue;
            uint uint09 = (uint)cmbIRP0.SelectedValue;
            uint uint10 = (uint)cmbIRP1.SelectedValue;
            uint uint11 = (uint)cmbIRP2.SelectedValue;
            uint uint12 = (uint)cmbIRP3.SelectedValue;
            uint uint13 = (uint)cmbIRWD.SelectedValue;
            uint uint14 = (uint)cmbIRPC.SelectedValue;
            uint uint15 = (uint)cmbIRPR.SelectedValue;

            uint uintNow = (uint)(uint01 + (uint02 << 1) + (uint03 << 2) + (uint04 << 3) + (uint05 << 4) + (uint06 << 5) + (uint07 << 6) + (uint08 << 7)
                                + (uint09 << 8) + (uint10 << 9) + (uint11 << 10) + (uint12 << 11) + (uint13 << 12) + (uint14 << 13)
                                + (uint15 << 14));

            // Eight uppercase hex digits with leading zeros; BtnSET_Click parses this text, so
            // this format is exactly what gets written back.
            this.txtSetValue.Text = uintNow.ToString("X8");
        }

        /// <summary>
        /// 値が変わる毎にSET値計算
        /// </summary>
        private void CmbIRME_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All fifteen lists share this handler, so any single change rebuilds the whole value
            // from every list.
            if (this.Visible)
            {
                fnMakeSetValue();
            }
        }

        /// <summary>
        /// 設定ボタンでデータセット
        /// </summary>
        private void BtnSET_Click(object sender, EventArgs e)
        {
            // Stores the displayed text, not a fresh read of the lists, into the slot for the
            // current axis; the box is read-only and set only by fnMakeSetValue or its designer
            // default, so the base-16 parse receives hex digits.
            fm1.RegV_X[fm1.SelAxis, fm1.RIRQ] = Convert.ToUInt32(this.txtSetValue.Text, 16);
            // Marks the main form's register data as changed.
            fm1.modify = 1;

            // Tag becomes "True" only on this path; closing the form any other way leaves Tag as
            // it was.
            this.Tag = "True";
            // Closing raises FormClosed, which asks the main form to redisplay the register just
            // written.
            this.Close();
        }
    }
}
