using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZENRALIX
{
    /// <summary>
    /// PRMG (speed multiplier) dialog. The multiplier is 300 / (PRMG + 1): 299 gives x1, 2 gives
    /// x100.
    /// </summary>
    public partial class Form12 : Form
    {
        formMain fm1;

        public Form12(formMain f)
        {
            InitializeComponent();
            this.MaximizeBox = false;
            fm1 = f;
        }

        private void Form12_Load(object sender, EventArgs e)
        {
            // Row 11 of FormMenu holds one caption per multiplier, in this order.
            uint[] PRMG = { 299, 149, 59, 29, 14, 5, 2 };

            cmbPRMG.DisplayMember = "Display";
            cmbPRMG.ValueMember = "Value";
            List<ListItem> items = new List<ListItem>();
            for (int i = 0; i < PRMG.Length; i++)
            {
                items.Add(new ListItem { Value = PRMG[i], Display = fm1.FormMenu[fm1.SelL, 11, i] });
            }
            cmbPRMG.DataSource = items;

            label33.Text = fm1.FormMenu[fm1.SelL, 13, 0];
            btnSET.Text = fm1.FormMenu[fm1.SelL, 13, 1];

            // A value typed in the main window that is not in the list selects nothing and is
            // kept until a multiplier is chosen.
            uint val = fm1.RegV_X[fm1.SelAxis, fm1.PRMG];
            cmbPRMG.SelectedIndex = Array.IndexOf(PRMG, val);
            txtSetValue.Text = fm1.Int2Str(val, fm1.Keta_XY[fm1.PRMG], 0, 1);
        }

        private void CmbPRMG_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbPRMG.SelectedIndex >= 0)
            {
                txtSetValue.Text = fm1.Int2Str((uint)cmbPRMG.SelectedValue, fm1.Keta_XY[fm1.PRMG], 0, 1);
            }
        }

        private void BtnSET_Click(object sender, EventArgs e)
        {
            fm1.RegV_X[fm1.SelAxis, fm1.PRMG] = Convert.ToUInt32(this.txtSetValue.Text, 16);
            fm1.DispReg(fm1.PRMG, fm1.PRMG, fm1.SelAxis);
            fm1.modify = 1;
            this.Close();
        }
    }
}
