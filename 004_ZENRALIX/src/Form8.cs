/*
 * Edits one register value by splitting it into bit fields, each shown as a drop-down list of
 * (Value, Display) items whose labels come from the main form's menu table. On load, every list is
 * filled, the register for the selected axis is read from the main form, and its bits are spread
 * into the lists. Any later selection change puts the fields back together as an eight-digit hex
 * string. The set button parses that string back into the main form's register array, raises its
 * modify flag and closes the dialog. Closing by any path asks the main form to redisplay the
 * register.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ZENRALIX
{
	public partial class Form8 : Form
	{
		/// <summary>
		/// The main form that owns the menu text, the selected axis and the register array; every
		/// read and write in this dialog goes through it.
		/// </summary>
		private formMain fm1= null;
		
        /// <summary>
        /// The caller must pass its main form, because Form8_Load dereferences fm1 without a null
        /// check.
        /// </summary>
        public Form8(formMain f)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
            MaximizeBox = false;
            fm1 = f;
        }
        /*
        * ダイアログ表示時の値設定
        * 
        * @param  uintNow 現在の値
        * @return なし
        */
        private void fnDataSet(uint uintNow)
        {
            // Field layout: PMD uses bits 0-2, PREV bit 3, FTM0 bits 4-5, FTM2 bits 6-7, P0M bits
            // 8-9, P1M bits 10-11, P2M bits 12-13 and P3M bits 14-15; bits 16 and up are dropped.
            // Example: 0x000000A5 gives PMD=5, PREV=0, FTM0=2, FTM2=2 and zero for the rest.
            this.cmbPMD.SelectedValue = uintNow & 0x00000007;               // PMDビット
            this.cmbPREV.SelectedValue = (uintNow >> 3) & 0x00000001;       // PREVビット
            this.cmbFTM0.SelectedValue = (uintNow >> 4) & 0x00000003;       // FTM0ビット
            this.cmbFTM2.SelectedValue = (uintNow >> 6) & 0x00000003;       // FTM2ビット
            this.cmbP0M.SelectedValue = (uintNow >> 8) & 0x00000003;        // P0Mビット
            this.cmbP1M.SelectedValue = (uintNow >> 10) & 0x00000003;       // P1Mビット
            this.cmbP2M.SelectedValue = (uintNow >> 12) & 0x00000003;       // P2Mビット
            this.cmbP3M.SelectedValue = (uintNow >> 14) & 0x00000003;       // P3Mビット

            // The text box is rebuilt here explicitly, since the selection-change handler skips
            // its work while the form is hidden during load.
            fnMakeSetValue();
        }
        /// <summary>
        /// Turns the PMD list into an owner-drawn list of 30-pixel rows that shows images from
        /// imageList1, and pads it with empty items up to the image count of eight.
        /// </summary>
        void SetComboboxUsePing()
        {
            cmbPMD.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPMD.DrawMode = DrawMode.OwnerDrawFixed;
            cmbPMD.ItemHeight = 30;
            this.cmbPMD.DrawItem += new DrawItemEventHandler(this.comboBox1_DrawItem);

            // Item数決定
            for (int i = cmbPMD.Items.Count; i < imageList1.Images.Count; i++)
            {
                cmbPMD.Items.Add("");
            }
        }
        void comboBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            // When the list is closed, the picture for the current selection is drawn in the edit
            // area, whatever item index the event carries.
            if (!cmbPMD.DroppedDown)    // ドロップダウンリスト表示中以外
            {
                if (e.Index == -1)  // 未選択状態
                {
                    // An item must be selected so that SelectedIndex is a valid image index for
                    // the Draw call below.
                    cmbPMD.SelectedIndex = 0;       // Item選択
                }

                this.imageList1.Draw(e.Graphics, 10, 3, cmbPMD.SelectedIndex);  // 画像表示
            }
            else
            {
                e.DrawBackground();

                if (e.Index >= 0)
                {
                    // The item index is also the image index, so item order must match the image
                    // order. The row offset e.Index * 30 matches the 30-pixel ItemHeight.
                    this.imageList1.Draw(e.Graphics, 3, e.Index * 30, e.Index); // 画像表示
                }

                e.DrawFocusRectangle();
            }
        }

        /*
		 * ダイアログ初期化
		 * パラメータをコンボボックスに表示する。
		 * 
		 * @param  sender 
		 * @param  e
		 * @return なし
		 */
		void Form8_Load(object sender, EventArgs e)
		{
			// intCnt runs on across all eight lists, using menu entries 0 to 33 of group 7 in
			// order: 8 for PMD, 2 for PREV and 4 for each of the other six. Adding or reordering
			// items shifts every label after that point.
			int intCnt = 0;
			int intMeno = 7;

			uint fwData = new uint();

            SetComboboxUsePing();

            // While the form is hidden, the shared handler CmbPMD_SelectedIndexChanged does
            // nothing. Binding a DataSource can change the selection, and rebuilding the value
            // then would unbox a null SelectedValue from lists that are not yet bound.
            this.Visible = false;

            var cmb = cmbPMD;
            cmb.DisplayMember = "Display";
            cmb.ValueMember = "Value";

            var _PMD = new List<ListItem>();
            _PMD.Add(new ListItem() { Value = 0u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _PMD.Add(new ListItem() { Value = 1u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _PMD.Add(new ListItem() { Value = 2u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _PMD.Add(new ListItem() { Value = 3u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _PMD.Add(new ListItem() { Value = 4u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _PMD.Add(new ListItem() { Value = 5u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _PMD.Add(new ListItem() { Value = 6u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _PMD.Add(new ListItem() { Value = 7u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            // The Value members are uint, so the uint values set in fnDataSet and the (uint) casts
            // in fnMakeSetValue line up with them.
            cmb.DataSource = _PMD;

            cmb = cmbPREV;
            cmb.DisplayMember = "Display";
            cmb.ValueMember = "Value";

            var _PREV = new List<ListItem>();
            _PREV.Add(new ListItem() { Value = 0u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _PREV.Add(new ListItem() { Value = 1u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            cmb.DataSource = _PREV;

            cmb = cmbFTM0;
            cmb.DisplayMember = "Display";
            cmb.ValueMember = "Value";

            var _FTM0 = new List<ListItem>();
            _FTM0.Add(new ListItem() { Value = 0u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _FTM0.Add(new ListItem() { Value = 1u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _FTM0.Add(new ListItem() { Value = 2u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _FTM0.Add(new ListItem() { Value = 3u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            cmb.DataSource = _FTM0;

            cmb = cmbFTM2;
            cmb.DisplayMember = "Display";
            cmb.ValueMember = "Value";

            var _FTM2 = new List<ListItem>();
            _FTM2.Add(new ListItem() { Value = 0u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _FTM2.Add(new ListItem() { Value = 1u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _FTM2.Add(new ListItem() { Value = 2u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _FTM2.Add(new ListItem() { Value = 3u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            cmb.DataSource = _FTM2;

            cmb = cmbP0M;
            cmb.DisplayMember = "Display";
            cmb.ValueMember = "Value";

            var _P0M = new List<ListItem>();
            _P0M.Add(new ListItem() { Value = 0u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _P0M.Add(new ListItem() { Value = 1u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _P0M.Add(new ListItem() { Value = 2u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _P0M.Add(new ListItem() { Value = 3u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            cmb.DataSource = _P0M;

            cmb = cmbP1M;
            cmb.DisplayMember = "Display";
            cmb.ValueMember = "Value";

            var _P1M = new List<ListItem>();
            _P1M.Add(new ListItem() { Value = 0u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _P1M.Add(new ListItem() { Value = 1u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _P1M.Add(new ListItem() { Value = 2u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _P1M.Add(new ListItem() { Value = 3u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            cmb.DataSource = _P1M;

            cmb = cmbP2M;
            cmb.DisplayMember = "Display";
            cmb.ValueMember = "Value";

            var _P2M = new List<ListItem>();
            _P2M.Add(new ListItem() { Value = 0u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _P2M.Add(new ListItem() { Value = 1u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _P2M.Add(new ListItem() { Value = 2u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _P2M.Add(new ListItem() { Value = 3u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            cmb.DataSource = _P2M;

            cmb = cmbP3M;
            cmb.DisplayMember = "Display";
            cmb.ValueMember = "Value";

            var _P3M = new List<ListItem>();
            _P3M.Add(new ListItem() { Value = 0u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _P3M.Add(new ListItem() { Value = 1u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _P3M.Add(new ListItem() { Value = 2u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            _P3M.Add(new ListItem() { Value = 3u, Display = fm1.FormMenu[fm1.SelL, intMeno, intCnt++] });
            cmb.DataSource = _P3M;

            // Menu group 13 holds the text shared by dialogs of this kind: entry 0 for the value
            // caption and entry 1 for the set button.
            label33.Text = fm1.FormMenu[fm1.SelL, 13, 0];
            btnSET.Text = fm1.FormMenu[fm1.SelL, 13, 1];

            // Loads the current register value for the selected axis, which fills the lists and
            // the hex text.
            fwData = fm1.RegV_X[fm1.SelAxis, fm1.RENV1];
            fnDataSet(fwData);
        }
        void Form8_Shown(object sender, EventArgs e)
        {
            // From here on, every selection change updates the hex text at once.
            this.Visible = true;
        }
        /*
         * 入力パラメータを設定値に反映
         * 
         * @param  なし
         * @return なし
         */
        private void fnMakeSetValue()
        {
            // 各パラメータの値をorして8桁の16進数に変換
            this.txtSetValue.Text = String.Format("{0:X8}", ((uint)(this.cmbPMD.SelectedValue) |
                                                  ((uint)(this.cmbPREV.SelectedValue) << 3) |
                                                  ((uint)(this.cmbFTM0.SelectedValue) << 4) |
                                                  ((uint)(this.cmbFTM2.SelectedValue) << 6) |
                                                  ((uint)(this.cmbP0M.SelectedValue) << 8) |
                                                  ((uint)(this.cmbP1M.SelectedValue) << 10) |
                                                  ((uint)(this.cmbP2M.SelectedValue) << 12) |
                                                  ((uint)(this.cmbP3M.SelectedValue) << 14)));
        }

        /*
        * コンボボックス選択変更時
        * 
        * @param  sender 
        * @param  e
        * @return なし
        */
        private void CmbPMD_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All eight lists share this handler, so any field change rebuilds the whole value.
            // fnMakeSetValue joins the fields at the bit positions listed in fnDataSet; the
            // largest result is 0000FFFF.
            if (this.Visible)
            {
                fnMakeSetValue();   // 入力パラメータを設定値に反映
            }
        }

        /*
         * レジスタ値表示ダイアログがクローズされたときに発生
         * 
         * @param  sender 
         * @param  e
         * @return なし
         */
        void Form8_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This runs for every close, whether or not the set button was pressed.
            fm1.DispReg(fm1.RENV1, fm1.RENV1, fm1.SelAxis);
        }
        /*
        * 設定ボタン押下時の処理
        * 
        * @param  sender 
        * @param  e
        * @return なし
        */
        void BtnSET_Click(object sender, EventArgs e)
        {
            // The text box is read-only and is written only by fnMakeSetValue, so it always holds
            // eight hex digits that parse as base 16.
            fm1.RegV_X[fm1.SelAxis, fm1.RENV1] = Convert.ToUInt32(this.txtSetValue.Text, 16);
            fm1.modify = 1;
            // The string "True" in Tag separates a close through this button from other closes,
            // which leave Tag unchanged.
            this.Tag = "True";

            Close();                        // ダイアログ閉じる
        }
    }
}
