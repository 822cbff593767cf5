/*
 * Edits one register word for the selected axis through six drop-down lists, one per bit field. On
 * load the lists get their text from the main form's menu table, and the stored word is split into
 * fields to select their items. Any change rebuilds the word as eight hex digits. The button
 * writes that value back and marks it modified, and every close asks the main form to redisplay
 * the register.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZENRALIX
{
    public partial class Form9 : Form
    {
        /// <summary>
        /// Main form holding the register table, menu text, selected axis and language index; every
        /// handler reads or writes through it.
        /// </summary>
        formMain fm1;

        public Form9(formMain f)
        {
            InitializeComponent();
            this.MaximizeBox = false;
            fm1 = f;
        }

        private void Form9_FormClosed(object sender, FormClosedEventArgs e)
        {
            fm1.DispReg(fm1.RENV2, fm1.RENV2, fm1.SelAxis);
        }

        /// <summary>
        /// Bits 0-1, 2-3, 4, 5-7, 8 and 9 go to the six lists in that order; 0x125 selects 1, 1, 0,
        /// 1, 1 and 0. Bits 10 and above are not shown, so the rebuilt word has them as zero.
        /// </summary>
        private void fnDataSet(UInt32 uintNow)
        {
            this.cmbTCUP.SelectedValue = uintNow & 0x00000003;
            this.cmbTCDW.SelectedValue = (uintNow >> 2) & 0x00000003;
            this.cmbLCDW.SelectedValue = (uintNow >> 4) & 0x00000001;
            this.cmbTWDT.SelectedValue = (uintNow >> 5) & 0x00000007;
            this.cmbIMSK.SelectedValue = (uintNow >> 8) & 0x00000001;
            this.cmbCUNL.SelectedValue = (uintNow >> 9) & 0x00000001;
            // Needed because the change handler does nothing while the form is hidden.
            fnMakeSetValue();
        }

        private void Form9_Load(object sender, EventArgs e)
        {
            int iData = 0;
            int i = 8;
            // Hidden so that change events raised while the lists are bound do not rebuild the
            // word before all six have a selection; Form9_Shown makes it visible again.
            this.Visible = false;

            //-------------------------------------------
            ComboBox cmb = this.cmbTCUP;
            cmb.DisplayMember = "Display";
            cmb.ValueMember = "Value";
            List<ListItem> items = new List<ListItem>();
            // Text is read in sequence from index 8 of the current language: iData runs 0-3 here,
            // then 4-7, 8-9, 10-17, 18-19 and 20-21 for the following lists, so their order must
            // match the table.
            items.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 2, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 3, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            cmb.DataSource = items;

            cmb = this.cmbTCDW;
            cmb.DisplayMember = "Display";
            cmb.ValueMember = "Value";
            items = new List<ListItem>();
            items.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 2, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 3, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            cmb.DataSource = items;

            cmb = this.cmbLCDW;
            cmb.DisplayMember = "Display";
            cmb.ValueMember = "Value";
            items = new List<ListItem>();
            items.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            cmb.DataSource = items;

            cmb = this.cmbTWDT;
            cmb.DisplayMember = "Display";
            cmb.ValueMember = "Value";
            items = new List<ListItem>();
            items.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 2, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 3, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 4, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 5, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 6, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 7, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            cmb.DataSource = items;

            cmb = this.cmbIMSK;
            cmb.DisplayMember = "Display";
            cmb.ValueMember = "Value";
            items = new List<ListItem>();
            items.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            cmb.DataSource = items;

            cmb = this.cmbCUNL;
            cmb.DisplayMember = "Display";
            cmb.ValueMember = "Value";
            items = new List<ListItem>();
            items.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            items.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, i, iData++] });
            cmb.DataSource = items;

            this.btnSET.Text = fm1.FormMenu[fm1.SelL, 13, 1];

            //-------------------------------------------

            UInt32 ui = fm1.RegV_X[fm1.SelAxis, fm1.RENV2];
            fnDataSet(ui);
        }

        private void Form9_Shown(object sender, EventArgs e)
        {
            this.Visible = true;
        }

        private void fnMakeSetValue()
        {
            // Reverses fnDataSet by masking each value to its field width and shifting it into
            // place: TCUP 1, TCDW 1, TWDT 1 and IMSK 1 give 1|4|32|256 = 0x125, shown as
            // "00000125". The casts need every list to have a selection.
            String strVal = (((UInt32)cmbTCUP.SelectedValue & 3) |
                            (((UInt32)cmbTCDW.SelectedValue & 3) << 2) |
                            (((UInt32)cmbLCDW.SelectedValue & 1) << 4) |
                            (((UInt32)cmbTWDT.SelectedValue & 7) << 5) |
                            (((UInt32)cmbIMSK.SelectedValue & 1) << 8) |
                            (((UInt32)cmbCUNL.SelectedValue & 1) << 9)).ToString("X8");

            this.txtSetValue.Text = strVal;
        }

        /// <summary>
        /// Shared by all six lists.
        /// </summary>
        private void CmbTCUP_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                fnMakeSetValue();
            }
        }

        private void BtnSET_Click(object sender, EventArgs e)
        {
            // The box is filled only with X8 hex text, so parsing it in base 16 returns the built
            // word.
            fm1.RegV_X[fm1.SelAxis, fm1.RENV2] = Convert.ToUInt32(this.txtSetValue.Text, 16);
            fm1.modify = 1;

            // Tag tells the opener that the value was applied; closing then runs Form9_FormClosed.
            this.Tag = "True";
            this.Close();
        }
    }
}
