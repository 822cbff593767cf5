// Stand-in for the two user32.dll calls that MP_Builder's Form1 makes (GetInputState and
// SendMessage, Form1.cs). Windows' own user32 can't be had here: this plain stand-in is a part of
// Form1 that MP_Builder's project compiles, with only those two members.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MP_Builder
{
    public partial class Form1
    {
        // 入力待ちを調べる手段が無いため、常に「入力あり」として WaitMAx+1 回ごとにメッセージを処理させる
        static int GetInputState()
        {
            return 1;
        }

        // WM_SETREDRAW (11) だけを扱う: 0 で再配置を止め、1 で再開する (EndControlUpdate が Invalidate する)
        static IntPtr SendMessage(HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            Control c = hWnd.Wrapper as Control;
            if (msg == 11 && c != null)
            {
                if (wParam == IntPtr.Zero) c.SuspendLayout();
                else c.ResumeLayout();
            }
            return IntPtr.Zero;
        }
    }
}
