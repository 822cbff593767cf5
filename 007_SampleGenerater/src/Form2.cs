/*
 * Picks a name, either chosen from a list or typed into a text box, and hands it back through
 * SelectFileName when the dialog closes. Choosing a list item copies it into the name box, and any
 * non-empty name enables the select button. On select, the name box's text is returned while its
 * panel is visible, otherwise the list item; cancel clears the result. Resizing fits the controls
 * to the width only once ReSize is set.
 */
using System;
using System.Windows.Forms;

namespace SampleGenerater
{
    /// <summary>
    /// ファイル（設定ファイル / 上限値）選択用のサブフォーム（モーダル）。
    /// Form1 が文言、表示する項目、ボタン位置と高さを決め、閉じた後に SelectFileName を読む。
    /// 選ばずに閉じたときは SelectFileName が "" のまま。
    /// </summary>
    public partial class Form2 : Form
    {
        // Form1 が配置を決めている間は false（その間の Resize では何もしない）
        public bool ReSize = false;
        public string SelectFileName = "";

        public Form2()
        {
            InitializeComponent();
        }

        private void Lb_FileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lb_FileList.SelectedIndex < 0) return;
            // 一覧で選んだ名前を名前欄へ（保存時はここから書き換えられる）
            t_FileName.Text = lb_FileList.SelectedItem.ToString();
            bt_select.Enabled = true;
        }

        private void T_FileName_TextChanged(object sender, EventArgs e)
        {
            bt_select.Enabled = t_FileName.Text != "";
        }

        private void Bt_select_Click(object sender, EventArgs e)
        {
            if (!bt_select.Enabled) return;
            // 名前欄が出ているときは名前欄の文字列、上限値の選択では一覧の文字列
            if (p_FaleName.Visible)
            {
                SelectFileName = t_FileName.Text;
            }
            else
            {
                SelectFileName = lb_FileList.SelectedItem.ToString();
            }
            Close();
        }

        private void Bt_cancel_Click(object sender, EventArgs e)
        {
            SelectFileName = "";
            Close();
        }

        private void Form2_Resize(object sender, EventArgs e)
        {
            if (!ReSize) return;
            // 横幅だけをフォームに合わせる
            int w = ClientSize.Width - 24;
            // Leaves a 12-pixel margin on each side, so a client width of 400 gives 376.
            l_title.Width = w;
            l_comment.Width = w;
            lb_FileList.Width = w;
            p_FaleName.Width = w;
            t_FileName.Width = w - 6;
            // Right-aligns the select button 12 pixels from the edge with cancel 6 pixels to its
            // left: width 400 and 75-wide buttons give 313 and 232.
            bt_select.Left = ClientSize.Width - 12 - bt_select.Width;
            bt_cancel.Left = bt_select.Left - 6 - bt_cancel.Width;
        }
    }
}
