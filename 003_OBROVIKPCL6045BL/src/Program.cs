using System;
using System.Windows.Forms;

namespace OBROVIK_PCL6045BL
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// 引数 : 軸数 (2 / 4)、iniファイル名 (frmEsCheck のコンストラクタが読む)
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmEsCheck());
        }
    }
}
