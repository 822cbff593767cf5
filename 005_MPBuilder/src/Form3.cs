/*
 * Dialog that edits the limit arrays of the owning Form1 in place, or lists its hardware settings,
 * depending on Form3_type. The caller sets Form3_type, MenuTop and the visibility of panels and
 * buttons before showing it. On Load, texts follow fm1.Lng and ListUp fills the list starting at
 * MenuTop, so a list row plus MenuTop is the array index. Results go back through the public
 * fields SelectLimit, HardSelected and addStr, which are still readable after the form closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MP_Builder
{
    /// <summary>
    /// 制限値の編集・選択とハードウェア設定の選択・追加 (Form1.Form3_Show)
    /// Form3_type 0: 制限値 (p_edit 編集 / p_sel 選択)、1: ハードウェア設定 (p_hard)
    /// </summary>
    public class Form3 : Form
    {
        /// <summary>
        /// The owner's LimitName, LimitPps, LimiLow and LimitCnt are changed directly; no copy is
        /// kept here, so every edit is live at once.
        /// </summary>
        Form1 fm1;
        public int MenuTop = 0;                 // 一覧の先頭が指す Form1 の制限番号
        public int Form3_type = 0;
        public bool SelectLimit = false;        // 制限値が選択・編集された
        public int HardSelected = -1;           // 選んだハードウェア設定の番号 (-1 取消)
        public string addStr = "";              // 追加するハードウェア設定の名前

        public Label l_title = new Label { Location = new Point(8, 6), Size = new Size(400, 18) };
        public ListBox lb_FileList = new ListBox { Location = new Point(8, 28), Size = new Size(200, 184) };
        public Panel p_edit = new Panel { Location = new Point(214, 28), Size = new Size(196, 114) };
        public Panel p_sel = new Panel { Location = new Point(214, 28), Size = new Size(196, 34) };
        public Panel p_hard = new Panel { Location = new Point(214, 28), Size = new Size(196, 104) };
        public Panel p_exit = new Panel { Location = new Point(214, 180), Size = new Size(196, 32) };
        public Label label1 = new Label { Location = new Point(0, 0), Size = new Size(190, 16), Text = "Name" };
        public Label label2 = new Label { Location = new Point(0, 40), Size = new Size(92, 16), Text = "H-pps" };
        public Label label3 = new Label { Location = new Point(96, 40), Size = new Size(92, 16), Text = "L-pps" };
        public Label label4 = new Label { Location = new Point(0, 0), Size = new Size(190, 42) };
        public Button bt_edit = new Button { Location = new Point(64, 84), Size = new Size(60, 26) };
        public Button bt_add = new Button { Location = new Point(0, 84), Size = new Size(60, 26) };
        public Button bt_dell = new Button { Location = new Point(128, 84), Size = new Size(60, 26) };
        public Button bt_exit = new Button { Location = new Point(128, 2), Size = new Size(60, 26) };
        public Button bt_HwAdd = new Button { Location = new Point(0, 72), Size = new Size(90, 26) };
        public Button bt_HwCancel = new Button { Location = new Point(96, 72), Size = new Size(90, 26), Text = "Cancel" };
        TextBox t_name = new TextBox { Location = new Point(0, 16), Size = new Size(188, 19) };
        TextBox t_hpps = new TextBox { Location = new Point(0, 56), Size = new Size(90, 19) };
        TextBox t_lpps = new TextBox { Location = new Point(96, 56), Size = new Size(90, 19) };
        TextBox t_HwName = new TextBox { Location = new Point(0, 46), Size = new Size(188, 19) };
        Button bt_sel = new Button { Location = new Point(0, 4), Size = new Size(90, 26), Text = "OK" };
        Button bt_selCancel = new Button { Location = new Point(96, 4), Size = new Size(90, 26), Text = "Cancel" };
        Button bt_HwSel = new Button { Location = new Point(0, 72), Size = new Size(90, 26), Text = "OK" };
        /// <summary>
        /// Set by any successful edit or delete, and handed to SelectLimit when bt_exit closes the
        /// dialog.
        /// </summary>
        bool changed = false;

        public Form3(Form1 fm)
        {
            fm1 = fm;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(418, 220);
            p_edit.Controls.AddRange(new Control[] { label1, t_name, label2, t_hpps, label3, t_lpps, bt_add, bt_edit, bt_dell });
            p_sel.Controls.AddRange(new Control[] { bt_sel, bt_selCancel });
            p_hard.Controls.AddRange(new Control[] { label4, t_HwName, bt_HwSel, bt_HwAdd, bt_HwCancel });
            p_exit.Controls.Add(bt_exit);
            Controls.AddRange(new Control[] { l_title, lb_FileList, p_edit, p_sel, p_hard, p_exit });

            Load += Form3_Load;
            lb_FileList.SelectedIndexChanged += Lb_FileList_SelectedIndexChanged;
            // A double-click acts as whichever OK applies: the limit-select OK when p_sel is
            // shown, otherwise the hardware OK when it is visible.
            lb_FileList.DoubleClick += (s, e) => { if (p_sel.Visible) bt_sel.PerformClick(); else if (bt_HwSel.Visible) bt_HwSel.PerformClick(); };
            // Adding writes to index LimitCnt, the first unused slot, and EditLimit then raises
            // LimitCnt.
            bt_add.Click += (s, e) => EditLimit(fm1.LimitCnt);
            // Edit maps the list row back to the array index by adding MenuTop.
            bt_edit.Click += (s, e) => { if (lb_FileList.SelectedIndex >= 0) EditLimit(lb_FileList.SelectedIndex + MenuTop); };
            bt_dell.Click += Bt_dell_Click;
            bt_exit.Click += (s, e) => { SelectLimit = changed; Close(); };
            // With no row selected nothing happens and the dialog stays open.
            bt_sel.Click += (s, e) => { if (lb_FileList.SelectedIndex >= 0) { SelectLimit = true; Close(); } };
            bt_selCancel.Click += (s, e) => Close();
            // HardSelected is the raw list row and is not offset by MenuTop.
            bt_HwSel.Click += (s, e) => { if (lb_FileList.SelectedIndex >= 0) { HardSelected = lb_FileList.SelectedIndex; Close(); } };
            bt_HwAdd.Click += Bt_HwAdd_Click;
            // -1 tells the caller the hardware choice was cancelled.
            bt_HwCancel.Click += (s, e) => { HardSelected = -1; Close(); };
        }

        private void Form3_Load(object sender, EventArgs e)
        {
            bool jp = fm1.Lng == 0;
            bt_HwAdd.Text = jp ? "追加" : "Add";
            bt_HwCancel.Text = bt_selCancel.Text = jp ? "キャンセル" : "Cancel";
            // Add mode is read from whether bt_HwAdd is visible, and the name box and hardware OK
            // are shown opposite to it, so one panel serves both picking and adding.
            bt_HwSel.Visible = !bt_HwAdd.Visible;
            t_HwName.Visible = bt_HwAdd.Visible;
            // When Cancel is hidden, OK moves into its place.
            if (!bt_HwCancel.Visible) bt_HwSel.Left = bt_HwCancel.Left;
            ListUp();
        }

        private void ListUp()
        {
            lb_FileList.Items.Clear();
            if (Form3_type == 0)
            {
                // Only the first LimitCnt entries are live, and slots above them are spare
                // storage.
                for (int i = MenuTop; i < fm1.LimitCnt; i++) lb_FileList.Items.Add(fm1.LimitName[i]);
            }
            else
            {
                // 0 番は基本設定、以降はハードウェア設定ファイル
                for (int i = MenuTop; i < fm1.HardSetNameCnt; i++)
                    lb_FileList.Items.Add(i == 0 ? fm1.HardSetName[0] : Path.GetFileNameWithoutExtension(fm1.HardSetName[i]));
            }
        }

        private void Lb_FileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The row index is relative to MenuTop, so adding MenuTop gives the array index.
            int n = lb_FileList.SelectedIndex + MenuTop;
            // Only limit mode copies the selection into the edit boxes, and a cleared selection
            // (-1) leaves them unchanged.
            if (Form3_type != 0 || lb_FileList.SelectedIndex < 0) return;
            t_name.Text = fm1.LimitName[n];
            t_hpps.Text = fm1.LimitPps[n].ToString();
            t_lpps.Text = fm1.LimiLow[n].ToString();
        }

        /// <summary>
        /// n 番の制限を入力値で書き換える (n == LimitCnt なら追加)
        /// </summary>
        private void EditLimit(int n)
        {
            int h, l;
            string name = t_name.Text.Trim();
            // Rejects an empty name, a name starting with '#', non-numeric speeds, L-pps above
            // H-pps, and an index past the array length (a full table when adding). Example: H
            // 1000 with L 2000 is refused, while H 1000 with L 1000 is accepted.
            if (name == "" || name[0] == '#' || !int.TryParse(t_hpps.Text, out h) || !int.TryParse(t_lpps.Text, out l) || l > h
                || n >= fm1.LimitName.Length)
            {
                MessageBox.Show(fm1.Lng == 0 ? "名前と速度 (L-pps ≦ H-pps) を入力してください。" : "Enter a name and speeds (L-pps <= H-pps).", "Error");
                return;
            }
            fm1.LimitName[n] = name;
            fm1.LimitPps[n] = h;
            fm1.LimiLow[n] = l;
            // Only an add at the end grows the count, and editing an existing row leaves it
            // unchanged.
            if (n == fm1.LimitCnt) fm1.LimitCnt++;
            changed = true;
            ListUp();
            // Reselecting the row raises SelectedIndexChanged, which reloads the boxes from the
            // stored values.
            lb_FileList.SelectedIndex = n - MenuTop;
        }

        private void Bt_dell_Click(object sender, EventArgs e)
        {
            if (lb_FileList.SelectedIndex < 0) return;
            // Shifts every later entry down one place to close the gap. Example: count 4, delete
            // index 1: index 2 moves to 1, index 3 moves to 2, and the count becomes 3. The old
            // last slot keeps its values but now lies outside LimitCnt.
            for (int i = lb_FileList.SelectedIndex + MenuTop; i < fm1.LimitCnt - 1; i++)
            {
                fm1.LimitName[i] = fm1.LimitName[i + 1];
                fm1.LimitPps[i] = fm1.LimitPps[i + 1];
                fm1.LimiLow[i] = fm1.LimiLow[i + 1];
            }
            fm1.LimitCnt--;
            changed = true;
            ListUp();
        }

        private void Bt_HwAdd_Click(object sender, EventArgs e)
        {
            string name = t_HwName.Text.Trim();
            // The name must be non-empty, valid in a file name, free of backslashes, and different
            // from every listed entry. Listed entries are file names without extension, plus entry
            // 0 as stored.
            if (name == "" || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.IndexOf('\\') >= 0 || lb_FileList.Items.Contains(name))
            {
                MessageBox.Show(fm1.Lng == 0 ? "ファイル名に使える、まだ無い名前を入力してください。" : "Enter a new name usable as a file name.", "Error");
                return;
            }
            addStr = name;
            // HardSelected 1 together with a filled addStr reports an add request rather than a
            // pick.
            HardSelected = 1;
            Close();
        }
    }
}
