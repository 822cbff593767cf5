/*
 * Runs the main form only if the mutex named after the product can be taken at once, so a second
 * copy ends without a window. ListItem pairs a value with display text for bound lists.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace ZENRALIX
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            //二重起動の抑止
            System.Threading.Mutex hMutex = new System.Threading.Mutex(false, Application.ProductName);

            if (hMutex.WaitOne(0, false))
            {
                Application.Run(new formMain());
            }
            //ガベージコレクタが、Mutexオブジェクトを解放しないようにする
            GC.KeepAlive(hMutex);

            //Mutexを解放する
            hMutex.Close();
        }
    }
    public class ListItem
    {
        public UInt32 Value { get; set; }
        public string Display { get; set; }
    }
}
