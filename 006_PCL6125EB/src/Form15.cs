using System.Drawing;
using System.Windows.Forms;

namespace PCL6125_EB
{
    // ***** 直線補間画面 (formMainが文字と履歴を書く部品だけ; 開くメニューはformMainに無い) *****
    public class Form15 : Form
    {
        public MenuStrip menuStrip1 = new MenuStrip();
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

        public Form15()
        {
            ClientSize = new Size(400, 340);
            MenuStripTop.DropDownItems.AddRange(new ToolStripItem[] { SubMenuS, SubMenu1, SubMenu2, SubMenu3,
                SubMenu4, SubMenu5, SubMenu6, SubMenu7, SubMenu8, SubMenu9, SubMenu10 });
            menuStrip1.Items.Add(MenuStripTop);
            Controls.Add(menuStrip1);
            int x = 8;
            foreach (Button b in new Button[] { bt_add, bt_del, bt_ini, bt_exe, bt_abort, bt_next, bt_save })
            {
                Ui.Put(this, b, x, 30, 52, 24);
                x += 55;
            }
            tb_code.Multiline = true;
            tb_code.ScrollBars = ScrollBars.Vertical;
            Ui.Put(this, tb_code, 8, 60, 384, 270);
        }
    }

    // ***** バージョン画面 *****
    public class Form16 : Form
    {
        public Label l_name = new Label();
        public Label l_ver = new Label();

        public Form16()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(300, 60);
            Ui.Put(this, l_name, 8, 8, 280);
            Ui.Put(this, l_ver, 8, 32, 280);
        }
    }
}
