using System.Windows.Forms;

namespace PCL6125_EB
{
    // ***** 直線補間画面 (formMainが文字と履歴を書く部品だけ; 開くメニューはformMainに無い) *****
    public class Form15 : Form
    {
        public ToolStripMenuItem MenuStripTop = new ToolStripMenuItem();
        public ToolStripMenuItem SubMenuS = new ToolStripMenuItem();
        public ToolStripMenuItem SubMenu1 = new ToolStripMenuItem(), SubMenu2 = new ToolStripMenuItem();
        public ToolStripMenuItem SubMenu3 = new ToolStripMenuItem(), SubMenu4 = new ToolStripMenuItem();
        public ToolStripMenuItem SubMenu5 = new ToolStripMenuItem(), SubMenu6 = new ToolStripMenuItem();
        public ToolStripMenuItem SubMenu7 = new ToolStripMenuItem(), SubMenu8 = new ToolStripMenuItem();
        public ToolStripMenuItem SubMenu9 = new ToolStripMenuItem(), SubMenu10 = new ToolStripMenuItem();
        public Button bt_add = new Button(), bt_del = new Button(), bt_ini = new Button();
        public Button bt_exe = new Button(), bt_abort = new Button(), bt_next = new Button();
        public Button bt_save = new Button();
        public TextBox tb_code = new TextBox();
    }

    // ***** バージョン画面 (formMainが文字を書く部品だけ; 開くメニューはformMainに無い) *****
    public class Form16 : Form
    {
        public Label l_name = new Label();
        public Label l_ver = new Label();
    }
}
