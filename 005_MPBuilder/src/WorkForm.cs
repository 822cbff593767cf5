using System.Windows.Forms;

namespace MP_Builder
{
    /// <summary>
    /// 作業用フォーム　Form1.hWork が持つだけで、開かれることはない
    /// </summary>
    public class WorkForm : Form
    {
    }
}
