/*
 * Holds the linear interpolation dialog (Form15) and a small version dialog (Form16). Form15 keeps
 * its end points as Point items in a list box, and each button shares its handler with a menu
 * item. Execute and next only fill formMain's fields and set CommFlag; this form sends nothing
 * itself, so the fields must be written before the flag. The history text in tb_code can be saved
 * to a text file. Form16 only lays out two labels for the version text.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PCL6125_EB
{
    /// <summary>
    /// X/Y linear interpolation. A list of end points (X and Y pulses from where the axes stand);
    /// execute runs the selected point and next the one after it: each puts PRMV of both axes,
    /// PRMD (63h: linear interpolation 2, positioning) and PRIP (the main axis feed, the longer
    /// of the two moves) into formMain's values and asks the timer for the joint 53h start
    /// (CommFlag 4), which writes the history into tb_code. Abort stops both axes (49h).
    /// </summary>
    public class Form15 : Form
    {
        private formMain fm;
        private MenuStrip menuStrip1 = new MenuStrip();
        public ToolStripMenuItem MenuStripTop = new ToolStripMenuItem();
        public ToolStripMenuItem SubMenuS = new ToolStripMenuItem();
        public ToolStripMenuItem SubMenu1 = new ToolStripMenuItem(), SubMenu2 = new ToolStripMenuItem();
        public ToolStripMenuItem SubMenu3 = new ToolStripMenuItem(), SubMenu4 = new ToolStripMenuItem();
        public ToolStripMenuItem SubMenu5 = new ToolStripMenuItem(), SubMenu6 = new ToolStripMenuItem();
        public ToolStripMenuItem SubMenu7 = new ToolStripMenuItem(), SubMenu8 = new ToolStripMenuItem();
        public ToolStripMenuItem SubMenu9 = new ToolStripMenuItem(), SubMenu10 = new ToolStripMenuItem();
        public TextBox t_x = new TextBox(), t_y = new TextBox();
        public ListBox lb_point = new ListBox();
        public Button bt_add = new Button(), bt_del = new Button(), bt_ini = new Button();
        public Button bt_exe = new Button(), bt_abort = new Button(), bt_next = new Button();
        public Button bt_save = new Button();
        public TextBox tb_code = new TextBox();

        public Form15(formMain f)
        {
            fm = f;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(420, 420);
            // SubMenu7-10 are given no action (their texts are "-"), so they are not shown.
            MenuStripTop.DropDownItems.AddRange(new ToolStripItem[] {
                SubMenu1, SubMenu2, SubMenu3, new ToolStripSeparator(),
                SubMenu4, SubMenu6, SubMenu5, new ToolStripSeparator(), SubMenuS });
            menuStrip1.Items.Add(MenuStripTop);
            Controls.Add(menuStrip1);
            // Marks menuStrip1 as the form's main menu strip.
            MainMenuStrip = menuStrip1;
            Ui.Put(this, new Label(), 8, 34, 70).Text = "X [pulse]";
            Ui.Put(this, t_x, 80, 32, 100);
            Ui.Put(this, new Label(), 200, 34, 70).Text = "Y [pulse]";
            Ui.Put(this, t_y, 272, 32, 100);
            Ui.Put(this, lb_point, 8, 60, 250, 110);
            Ui.Put(this, bt_add, 270, 60, 140, 24);
            Ui.Put(this, bt_del, 270, 88, 140, 24);
            Ui.Put(this, bt_ini, 270, 116, 140, 24);
            Ui.Put(this, bt_exe, 8, 178, 130, 28);
            Ui.Put(this, bt_next, 144, 178, 130, 28);
            Ui.Put(this, bt_abort, 280, 178, 130, 28);
            Ui.Put(this, tb_code, 8, 214, 402, 166);
            tb_code.Multiline = true;
            tb_code.ReadOnly = true;
            tb_code.ScrollBars = ScrollBars.Vertical;
            Ui.Put(this, bt_save, 280, 386, 130, 26);
            bt_add.Click += bt_add_Click;
            bt_del.Click += bt_del_Click;
            bt_ini.Click += bt_ini_Click;
            bt_exe.Click += bt_exe_Click;
            bt_next.Click += bt_next_Click;
            bt_abort.Click += bt_abort_Click;
            bt_save.Click += bt_save_Click;
            SubMenu1.Click += bt_add_Click;
            SubMenu2.Click += bt_del_Click;
            SubMenu3.Click += bt_ini_Click;
            // Menu items reuse the button handlers, so both paths act the same. The menu lists
            // execute, next and abort in the same order as the buttons.
            SubMenu4.Click += bt_exe_Click;
            SubMenu5.Click += bt_abort_Click;
            SubMenu6.Click += bt_next_Click;
            SubMenuS.Click += bt_save_Click;
        }

        private void bt_add_Click(object sender, EventArgs e)
        {
            int x, y;
            // The single | parses both boxes. If either is not an integer, nothing is added and no
            // message is shown.
            if (!int.TryParse(t_x.Text, out x) | !int.TryParse(t_y.Text, out y)) return;
            // Stored as a Point, so the list shows Point's text form and bt_exe_Click can cast it
            // back.
            lb_point.Items.Add(new Point(x, y));
            // Only when nothing is selected yet, the first item becomes selected, so execute can
            // run without a click.
            if (lb_point.SelectedIndex < 0) lb_point.SelectedIndex = 0;
        }

        private void bt_del_Click(object sender, EventArgs e)
        {
            // Does nothing when no point is selected.
            if (lb_point.SelectedIndex >= 0) lb_point.Items.RemoveAt(lb_point.SelectedIndex);
        }

        private void bt_ini_Click(object sender, EventArgs e)
        {
            lb_point.Items.Clear();
        }

        private void bt_exe_Click(object sender, EventArgs e)
        {
            // Nothing starts without a selected point.
            if (lb_point.SelectedIndex < 0) return;
            Point p = (Point)lb_point.SelectedItem;
            fm.prmv_X = p.X;
            fm.prmv_Y = p.Y;
            fm.prmd_X = 0x63;
            fm.prmd_Y = 0x63;
            // The main axis feed is the larger absolute move: point (300, -1200) gives PRIP 1200.
            fm.prip = Math.Max(Math.Abs(p.X), Math.Abs(p.Y));
            // Set last, after both axes' values are written.
            fm.CommFlag = 4;
        }

        private void bt_next_Click(object sender, EventArgs e)
        {
            // At the last point, or with an empty list (-1 + 1 >= 0), next does nothing.
            if (lb_point.SelectedIndex + 1 >= lb_point.Items.Count) return;
            lb_point.SelectedIndex++;
            // SelectedIndex changes first, so the execute handler picks up the new point.
            bt_exe_Click(sender, e);
        }

        private void bt_abort_Click(object sender, EventArgs e)
        {
            // Keeps the top two bits of JSel and sets the low two, so 41h becomes 43h, before RCom
            // 49h and CommFlag 1 request the stop.
            fm.JSel = (byte)((fm.JSel & 0xc0) | 0x03);
            fm.RCom = 0x49;
            fm.CommFlag = 1;
        }

        private void bt_save_Click(object sender, EventArgs e)
        {
            SaveFileDialog sd = new SaveFileDialog();
            sd.Filter = "Text (*.txt)|*.txt";
            // Cancel writes nothing; an existing file of the chosen name is overwritten with the
            // history text.
            if (sd.ShowDialog() == DialogResult.OK) File.WriteAllText(sd.FileName, tb_code.Text);
        }
    }

    // ***** バージョン画面: formMainのSetMenu_Form16が名前とバージョンを書く *****
    public class Form16 : Form
    {
        public Label l_name = new Label();
        public Label l_ver = new Label();

        public Form16(formMain f)
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(300, 70);
            // Both labels start empty and sit one above the other, 26 pixels apart.
            Ui.Put(this, l_name, 16, 14, 270);
            Ui.Put(this, l_ver, 16, 40, 270);
        }
    }
}
