/*
 * One form reused for several jobs. The caller sets type and Folder and chooses the panels, and
 * every time the form becomes visible, Prepare sets the texts from fm1.Lng and, for types 3 to 5,
 * rereads the .ini list. The BLE list returns its choice through Selection. The file panels export
 * a setting with a save dialog, delete one after a Yes, and import chosen files into Folder,
 * asking before each overwrite. The wait and status panels have no handlers here, and their labels
 * and text box are public.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MP_Builder
{
    /// <summary>
    /// 汎用フォーム　表示するパネルと大きさは Form1.SetGeneralPurpose(type) が決める
    /// 0: BLE 選択、1/2/10/11: 処理中、3: エクスポート、4: インポート、5: 削除 (ハードウェア設定ファイル)、9: LSI ステータス
    /// </summary>
    public class Form8 : Form
    {
        Form1 fm1;
        public int Selection = -1;      // BLE 一覧で選ばれた番号 (-1 取消)
        public int type = 0;
        public string Folder = "";      // ファイル管理の対象フォルダ (ハードウェア設定ファイル)

        public Panel p_SelBle = new Panel { Size = new Size(260, 180) };
        public ListBox lb_sel = new ListBox { Location = new Point(4, 4), Size = new Size(252, 136) };
        public Button bt_cancel = new Button { Location = new Point(4, 144), Size = new Size(120, 26) };
        public Button bt_select = new Button { Location = new Point(136, 144), Size = new Size(120, 26) };

        public Panel p_wait = new Panel { Size = new Size(300, 90), BorderStyle = BorderStyle.FixedSingle, BackColor = Color.White };
        public Panel p_wait_top = new Panel { Location = new Point(0, 0), Size = new Size(298, 22), BackColor = Color.SteelBlue };
        public Label label1 = new Label { Size = new Size(290, 18) };
        public Label label2 = new Label { Size = new Size(290, 18) };
        public Label label3 = new Label { Size = new Size(290, 18) };

        public Panel p_status = new Panel { Size = new Size(320, 240) };
        /// <summary>
        /// Monospace, read-only, multiline box, so status lines keep their column alignment.
        /// </summary>
        public TextBox l_status = new TextBox { Location = new Point(4, 4), Size = new Size(312, 232), Font = new Font(FontFamily.GenericMonospace, 9f), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

        public Panel p_FileManagement = new Panel();
        public Panel p_exp = new Panel { Size = new Size(200, 180) };
        public Panel p_exp_bt = new Panel { Size = new Size(200, 30) };
        public Panel p_edit = new Panel { Size = new Size(200, 32) };
        public Panel p_inp = new Panel { Size = new Size(200, 212) };
        public Panel p_inp_bt = new Panel { Location = new Point(0, 180), Size = new Size(200, 32) };
        public Button bt_Export = new Button { Location = new Point(1, 2), Size = new Size(100, 26) };
        public Button bt_Delete = new Button { Location = new Point(1, 2), Size = new Size(100, 26) };
        public Button bt_Inport = new Button { Location = new Point(203, 90), Size = new Size(40, 26), Text = ">>" };
        ListBox lb_exp = new ListBox { Location = new Point(4, 20), Size = new Size(192, 156) };
        /// <summary>
        /// MultiExtended lets several files be imported in one click.
        /// </summary>
        ListBox lb_inp = new ListBox { Location = new Point(4, 20), Size = new Size(192, 156), SelectionMode = SelectionMode.MultiExtended };
        Button bt_open = new Button { Location = new Point(4, 2), Size = new Size(120, 26) };
        Button bt_close = new Button { Location = new Point(100, 2), Size = new Size(96, 26) };
        Label l_exp = new Label { Location = new Point(4, 2), Size = new Size(192, 16) };
        Label l_inp = new Label { Location = new Point(4, 2), Size = new Size(192, 16) };

        public Form8(Form1 fm)
        {
            fm1 = fm;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;

            p_SelBle.Controls.AddRange(new Control[] { lb_sel, bt_cancel, bt_select });
            p_wait_top.Controls.Add(new Label { Location = new Point(4, 4), Size = new Size(290, 16), ForeColor = Color.White, Text = "Please wait ..." });
            p_wait.Controls.AddRange(new Control[] { p_wait_top, label1, label2, label3 });
            p_status.Controls.Add(l_status);
            p_exp.Controls.AddRange(new Control[] { l_exp, lb_exp });
            p_exp_bt.Controls.AddRange(new Control[] { bt_Export, bt_Delete });
            p_edit.Controls.Add(bt_close);
            p_inp_bt.Controls.Add(bt_open);
            p_inp.Controls.AddRange(new Control[] { l_inp, lb_inp, p_inp_bt });
            p_FileManagement.Controls.AddRange(new Control[] { p_exp, p_exp_bt, p_edit, p_inp, bt_Inport });
            Controls.AddRange(new Control[] { p_SelBle, p_wait, p_status, p_FileManagement });

            lb_sel.DrawItem += Lb_sel_DrawItem;
            // Select is enabled only while a row is chosen.
            lb_sel.SelectedIndexChanged += (s, e) => bt_select.Enabled = lb_sel.SelectedIndex >= 0;
            bt_select.Click += (s, e) => { Selection = lb_sel.SelectedIndex; Close(); };
            bt_cancel.Click += (s, e) => { Selection = -1; Close(); };
            lb_exp.SelectedIndexChanged += (s, e) => bt_Export.Enabled = bt_Delete.Enabled = lb_exp.SelectedIndex >= 0;
            lb_inp.SelectedIndexChanged += (s, e) => bt_Inport.Enabled = lb_inp.SelectedIndex >= 0;
            bt_Export.Click += Bt_Export_Click;
            bt_Delete.Click += Bt_Delete_Click;
            bt_Inport.Click += Bt_Inport_Click;
            bt_open.Click += Bt_open_Click;
            bt_close.Click += (s, e) => Close();
            // VisibleChanged is used instead of Load, so texts and lists refresh each time the
            // reused form is shown, not only the first time.
            VisibleChanged += (s, e) => { if (Visible) Prepare(); };
        }

        private void Prepare()
        {
            bool jp = fm1.Lng == 0;
            bt_cancel.Text = bt_close.Text = jp ? "キャンセル" : "Cancel";
            bt_select.Text = jp ? "選択" : "Select";
            bt_Export.Text = jp ? "エクスポート" : "Export";
            bt_Delete.Text = jp ? "削除" : "Delete";
            bt_open.Text = jp ? "ファイルを開く..." : "Open files...";
            l_exp.Text = jp ? "ハードウェア設定" : "Hardware settings";
            l_inp.Text = jp ? "インポートするファイル" : "Files to import";
            // The >> import button appears only for type 4, which also hides Export and Delete.
            bt_Inport.Visible = type == 4;
            if (type == 4) p_exp_bt.Visible = false;
            // Types 3 to 5 clear the pending import list and reread the folder.
            if (type >= 3 && type <= 5)
            {
                bt_close.Text = jp ? "閉じる" : "Close";
                lb_inp.Items.Clear();
                ListUp();
            }
        }

        private void ListUp()
        {
            lb_exp.Items.Clear();
            // A missing folder gives an empty list, not an error.
            if (Directory.Exists(Folder))
                foreach (string f in Directory.GetFiles(Folder, "*.ini")) lb_exp.Items.Add(Path.GetFileName(f));
            // Refilling drops the selection, so Export and Delete go back to disabled.
            bt_Export.Enabled = bt_Delete.Enabled = false;
        }

        /// <summary>
        /// Draws each row's text left-aligned and vertically centred. This only takes effect when
        /// lb_sel.DrawMode is an owner-draw mode, which is not set here.
        /// </summary>
        private void Lb_sel_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index is -1 for an empty list, so only the background and the focus rectangle are
            // drawn.
            if (e.Index >= 0)
                TextRenderer.DrawText(e.Graphics, lb_sel.Items[e.Index].ToString(), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            e.DrawFocusRectangle();
        }

        private void Bt_Export_Click(object sender, EventArgs e)
        {
            if (lb_exp.SelectedIndex < 0) return;
            string name = lb_exp.SelectedItem.ToString();
            using (SaveFileDialog sd = new SaveFileDialog { Filter = "Hardware setting|*.ini|All|*.*", FileName = name })
            {
                if (sd.ShowDialog(this) != DialogResult.OK) return;
                // Copies from Folder under the listed name, and true replaces a target the user
                // agreed to overwrite in the dialog.
                File.Copy(Path.Combine(Folder, name), sd.FileName, true);
            }
        }

        private void Bt_Delete_Click(object sender, EventArgs e)
        {
            if (lb_exp.SelectedIndex < 0) return;
            string name = lb_exp.SelectedItem.ToString();
            if (MessageBox.Show(this, name + (fm1.Lng == 0 ? " を削除しますか？" : "\n\nDelete this file?"), "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) return;
            // The list is reread afterwards so the removed name disappears.
            File.Delete(Path.Combine(Folder, name));
            ListUp();
        }

        private void Bt_open_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog od = new OpenFileDialog { Filter = "Hardware setting|*.ini|All|*.*", Multiselect = true })
            {
                if (od.ShowDialog(this) != DialogResult.OK) return;
                lb_inp.Items.Clear();
                // Full paths are kept, so the import knows each source file.
                lb_inp.Items.AddRange(od.FileNames);
            }
            // The new list has no selection yet.
            bt_Inport.Enabled = false;
        }

        private void Bt_Inport_Click(object sender, EventArgs e)
        {
            // Creates Folder if it is missing, and does nothing if it already exists.
            Directory.CreateDirectory(Folder);
            foreach (object o in lb_inp.SelectedItems)
            {
                string to = Path.Combine(Folder, Path.GetFileName(o.ToString()));
                // Answering No skips only that file, and the remaining files are still copied.
                if (File.Exists(to) && MessageBox.Show(this, Path.GetFileName(to) + (fm1.Lng == 0 ? " を上書きしますか？" : "\n\nOverwrite this file?"), "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) continue;
                // true so that a confirmed overwrite replaces the existing file.
                File.Copy(o.ToString(), to, true);
            }
            ListUp();
        }
    }
}
