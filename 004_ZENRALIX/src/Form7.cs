/*
 * Edits one register value as a set of bit fields chosen from drop-down lists. On load, each list
 * is bound to value/text pairs whose texts come from the owner form's FormMenu table; then the
 * current value RegV_X[SelAxis, PRMD] is split into fields by fnDataSet. Any later selection
 * change repacks the fields into the hex text of l_rmd through fnMakeSetValue, with SetFlag
 * holding this back until every list is bound. On close, that text is parsed and written back to
 * the owner form, which redisplays it and sets its modify flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZENRALIX
{
    public partial class Form7 : Form
    {
        /// <summary>
        /// Owner form, set by the constructor; it supplies the menu texts, the SelL and SelAxis
        /// indexes and the register array that is read on load and written on close.
        /// </summary>
        formMain fm1;

        public uint regX;
        public uint regY;


        /// <summary>
        /// While 0, the shared selection handler does not repack; during Load, binding one list
        /// would otherwise read lists that are not yet bound and have no selected value to cast.
        /// </summary>
        int SetFlag = 0;

        /// <summary>
        /// Hex text right after loading, compared on close to see whether the user changed
        /// anything.
        /// </summary>
        private string loadedText;


        public Form7(formMain f)
        {
            InitializeComponent();
            this.MaximizeBox = false;

            fm1 = f;
            regX = 0;
            regY = 0;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Packs the selections into one value: MOD bits 0-3, SPTP 4-5, LPTP 6, EORD 7, SORD 8-9,
        /// LORD 10, MORD 11, CUNH 12, METM 13, MSY 14, STAM 15. For example, MOD 10, SPTP 2, STAM 1
        /// and the rest 0 give 0xA | 0x20 | 0x8000 = "0000802A".
        /// </summary>
        private void fnMakeSetValue()
        {
            uint UDATA;
            UDATA = (uint)(cmbMOD.SelectedValue);
            UDATA |= (uint)(cmbSPTP.SelectedValue) << 4;
            UDATA |= (uint)(cmbLPTP.SelectedValue) << 6;
            UDATA |= (uint)(cmbEORD.SelectedValue) << 7;
            UDATA |= (uint)(cmbSORD.SelectedValue) << 8;
            UDATA |= (uint)(cmbLORD.SelectedValue) << 10;
            UDATA |= (uint)(cmbMORD.SelectedValue) << 11;
            UDATA |= (uint)(cmbCUNH.SelectedValue) << 12;
            UDATA |= (uint)(cmbMETM.SelectedValue) << 13;
            UDATA |= (uint)(cmbMSY.SelectedValue) << 14;
            UDATA |= (uint)(cmbSTAM.SelectedValue) << 15;

            // Eight hex digits, the form that Form7_FormClosed parses back with base 16.
            l_rmd.Text = UDATA.ToString("X8");
        }
        private void fnDataSet(uint uintNow)
        {
            int i;

            // Same nine codes in the same order as the cmbMOD items, so the matching index is the
            // list index; a low nibble not in the table, such as 1 or 7, selects index 0, code 0.
            int[] MODE = { 0, 8, 2, 10, 3, 4, 12, 5, 13 };
            for (i = 0; i < MODE.Length; i++)
            {
                if (MODE[i] == (uintNow & 0x0f))
                {
                    cmbMOD.SelectedIndex = i;
                    break;
                }
            }
            // i reaches MODE.Length only when the loop ended without a match.
            if (i >= MODE.Length)
            { cmbMOD.SelectedIndex = 0; }

            // Each field is shifted down and masked to its width; for 0x802A, (0x802A >> 4) & 3 =
            // 2 and (0x802A >> 15) & 1 = 1.
            cmbSPTP.SelectedValue = (uintNow >> 4) & 0x03;
            cmbLPTP.SelectedValue = (uintNow >> 6) & 0x01;
            cmbEORD.SelectedValue = (uintNow >> 7) & 0x01;
            cmbSORD.SelectedValue = (uintNow >> 8) & 0x03;
            cmbLORD.SelectedValue = (uintNow >> 10) & 0x01;
            cmbMORD.SelectedValue = (uintNow >> 11) & 0x01;
            cmbCUNH.SelectedValue = (uintNow >> 12) & 0x01;
            cmbMETM.SelectedValue = (uintNow >> 13) & 0x01;
            cmbMSY.SelectedValue = (uintNow >> 14) & 0x01;
            cmbSTAM.SelectedValue = (uintNow >> 15) & 0x01;

            // Repacks even if no selection changed; bits outside the listed fields and unlisted
            // MOD codes are dropped, so l_rmd can differ from the stored value.
            fnMakeSetValue();
        }
        private void Form7_Load(object sender, EventArgs e)
        {
            // j is the fixed column of FormMenu; m advances once per item across all lists, so the
            // texts are taken in Add order, indexes 0 to 32 (MOD 0-8, SPTP 9-12, LPTP 13-14, and
            // so on).
            int j = 6;
            int m = 0;

            SetFlag = 0;

            ComboBox picker = cmbMOD;

            // Picker 1
            picker.DisplayMember = "Display";
            picker.ValueMember = "Value";

            List<ListItem> source = new List<ListItem>();
            // The order of these values must match the MODE table in fnDataSet.
            source.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 8, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 2, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 10, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 3, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 4, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 12, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 5, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 13, Display = fm1.FormMenu[fm1.SelL, j, m++] });

            picker.DataSource = source;

            picker = cmbSPTP;
            picker.DisplayMember = "Display";
            picker.ValueMember = "Value";
            source = new List<ListItem>();
            source.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 2, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 3, Display = fm1.FormMenu[fm1.SelL, j, m++] });

            picker.DataSource = source;

            picker = cmbLPTP;
            picker.DisplayMember = "Display";
            picker.ValueMember = "Value";
            source = new List<ListItem>();
            source.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, j, m++] });

            picker.DataSource = source;

            picker = cmbEORD;
            picker.DisplayMember = "Display";
            picker.ValueMember = "Value";
            source = new List<ListItem>();
            source.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, j, m++] });

            picker.DataSource = source;

            picker = cmbSORD;
            picker.DisplayMember = "Display";
            picker.ValueMember = "Value";
            source = new List<ListItem>();
            source.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 2, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 3, Display = fm1.FormMenu[fm1.SelL, j, m++] });

            picker.DataSource = source;

            picker = cmbLORD;
            picker.DisplayMember = "Display";
            picker.ValueMember = "Value";
            source = new List<ListItem>();
            source.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, j, m++] });

            picker.DataSource = source;

            picker = cmbMORD;
            picker.DisplayMember = "Display";
            picker.ValueMember = "Value";
            source = new List<ListItem>();
            source.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, j, m++] });

            picker.DataSource = source;

            picker = cmbCUNH;
            picker.DisplayMember = "Display";
            picker.ValueMember = "Value";
            source = new List<ListItem>();
            source.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, j, m++] });

            picker.DataSource = source;

            picker = cmbMETM;
            picker.DisplayMember = "Display";
            picker.ValueMember = "Value";
            source = new List<ListItem>();
            source.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, j, m++] });

            picker.DataSource = source;

            picker = cmbMSY;
            picker.DisplayMember = "Display";
            picker.ValueMember = "Value";
            source = new List<ListItem>();
            source.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, j, m++] });

            picker.DataSource = source;

            picker = cmbSTAM;
            picker.DisplayMember = "Display";
            picker.ValueMember = "Value";

            source = new List<ListItem>();
            source.Add(new ListItem { Value = 0, Display = fm1.FormMenu[fm1.SelL, j, m++] });
            source.Add(new ListItem { Value = 1, Display = fm1.FormMenu[fm1.SelL, j, m++] });

            picker.DataSource = source;

            // Every list is bound, so selection changes may now repack.
            SetFlag = 1;

            uint val = fm1.RegV_X[fm1.SelAxis, fm1.PRMD];
            fnDataSet(val);
            // Taken after fnDataSet, so it holds the repacked text and not the raw stored value.
            loadedText = l_rmd.Text;

        }
        /// <summary>
        /// Shared by all eleven lists through the designer wiring.
        /// </summary>
        private void CmbSTAM_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SetFlag == 1)
            {
                fnMakeSetValue();
            }
        }

        /// <summary>
        /// Writes back only when the text changed since load and the parsed value differs from the
        /// stored one; a user who changes a field and changes it back leaves the register
        /// untouched. A stored value with dropped bits, such as 0x10000, is not overwritten unless
        /// some field is changed.
        /// </summary>
        private void Form7_FormClosed(object sender, FormClosedEventArgs e)
        {
            uint val;

            val= Convert.ToUInt32(l_rmd.Text, 16);
            if (l_rmd.Text != loadedText && val != fm1.RegV_X[fm1.SelAxis, fm1.PRMD])
            {
                fm1.RegV_X[fm1.SelAxis, fm1.PRMD] = val;
                // Redisplays the register and marks the owner's data as modified.
                fm1.DispReg(fm1.PRMD, fm1.PRMD, fm1.SelAxis);
                fm1.modify = 1;
            }

        }
    }
}
