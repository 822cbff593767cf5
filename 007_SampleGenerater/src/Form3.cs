using System;
using System.Windows.Forms;

namespace SampleGenerater
{
    /// <summary>
    /// 処理中・終了のメッセージ（モードレス）。Form1 が l_message と b_ok の位置、高さを決める。
    /// </summary>
    public partial class Form3 : Form
    {
        public Form3()
        {
            InitializeComponent();
        }

        private void B_ok_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
