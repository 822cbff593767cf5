/*
 * Runs frmEsCheck in a fresh temporary install folder and checks that its settings survive a save
 * and restart, and that its register dialogs write to the right axis in the right radix. Every
 * test calls NewFolder first and then Start, because Start only points the process at a folder
 * that must already hold the ini files. Start sets the working folder and the process arguments
 * before it builds the form, since Load reads both. Dispose puts both back and deletes the
 * temporary tree. Register values live in frmEsCheck.hMonitor, which is reached through the type;
 * in the grid, columns are axes, rows are registers, and each cell's Tag holds its radix.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OBROVIK_PCL6045BL;
using Xunit;
using static Tests.FormHelpers;

namespace Tests
{
    // OBROVIK_PCL6045BL.exe's frmEsCheck as MP_Builder starts it from its OBROVIK folder,
    // "<axes> OBROVIK_PCL6045BL_PPC.ini", with MP_Builder.ini one folder up.
    public class ObrovikPcl6045Tests : IDisposable
    {
        /// <summary>
        /// Saved before any test changes them, so that Dispose can restore the working folder and
        /// the arguments for later test classes.
        /// </summary>
        readonly string oldDir = Environment.CurrentDirectory;
        readonly string[] oldArgs = Environment.GetCommandLineArgs();
        /// <summary>
        /// Set by NewFolder and left null if a test never calls it, which is why Dispose checks it
        /// before deleting.
        /// </summary>
        string root;

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDir;
            mono_runtime_set_main_args(oldArgs.Length, oldArgs);
            if (root != null) Directory.Delete(root, true);
        }

        [Fact]
        public void SaveWritesTheFilesThatTheNextStartReadsBack()
        {
            int axes = 4;
            string dir = NewFolder();
            var f = Start(dir, axes);
            Assert.Equal(1, f.Lng);     // ..\MP_Builder.ini says English, over the ini's 0
            int ax = axes - 1;
            // With 4 axes the last axis is index 3, and its letter in "xyzu" is "u", so the port
            // labels are named l_use_u3, l_init_u3 and so on.
            string a = "xyzu".Substring(ax, 1);
            frmEsCheck.hMonitor[ax].PreRegister[1] = 123;       // PRFL, row 1
            frmEsCheck.hMonitor[ax].Register[28] = 0x8001;      // RIRQ, row 17
            // Tag 16 makes this cell show hexadecimal; after the restart it must come back as 16,
            // while row 0 keeps its decimal 10.
            f.dgvRegisterMonitor[ax, 1].Tag = 16;
            // The two clicks mark the port and its inversion; after the restart they read back as
            // Tomato and Red, and port 2, never clicked, stays Gray.
            Click(Find<Control>(f, "l_use_" + a + "3"));       // port 3 in use ...
            Click(Find<Control>(f, "l_init_" + a + "3"));      // ... with its command inverted
            Find<Button>(f, "bt_save").PerformClick();
            // A successful save leaves modify at 0.
            Assert.Equal(0, f.modify);
            f.Close();
            Assert.True(File.Exists(Path.Combine(dir, "set_file.ini")));

            // The first start reads set_file.ini too and deletes it; the second reads the ini alone.
            for (int start = 0; start < 2; start++)
            {
                f = Start(dir, axes);
                Assert.False(File.Exists(Path.Combine(dir, "set_file.ini")));
                Assert.Equal(123u, frmEsCheck.hMonitor[ax].PreRegister[1]);
                Assert.Equal(0x8001u, frmEsCheck.hMonitor[ax].Register[28]);
                // A register the test never touched must still hold 2000 after each restart.
                Assert.Equal(2000u, frmEsCheck.hMonitor[0].PreRegister[0]);
                Assert.Equal(16, f.dgvRegisterMonitor[ax, 1].Tag);
                Assert.Equal(10, f.dgvRegisterMonitor[ax, 0].Tag);
                Assert.Equal(Color.Tomato, Find<Control>(f, "l_use_" + a + "3").ForeColor);
                Assert.Equal(Color.Red, Find<Control>(f, "l_init_" + a + "3").ForeColor);
                Assert.Equal(Color.Blue, Find<Control>(f, "l_undo_" + a + "3").ForeColor);
                Assert.Equal(Color.Gray, Find<Control>(f, "l_use_" + a + "2").ForeColor);
                f.Close();
            }
        }

        [Fact]
        public void RegisterDialogWritesItsRegisterOfTheCurrentAxis()
        {
            var f = Start(NewFolder(), 4);
            // Read before the dialog opens, so the asserts can show that only the Y column's
            // register 12 changed.
            uint y = frmEsCheck.hMonitor[1].Register[12], x = frmEsCheck.hMonitor[0].Register[12];
            // Column 1 is the second axis, and the dialog takes the current cell's column as its
            // axis.
            f.dgvRegisterMonitor.CurrentCell = f.dgvRegisterMonitor[1, 0];
            Type shown = null;
            OnDialog(() => ((ToolStripMenuItem)f.MainMenuStrip.Items["レジスタRToolStripMenuItem"]).DropDownItems["tsmiRENV1"].PerformClick(), d =>
            {
                shown = d.GetType();
                d.Controls.OfType<CheckBox>().First(c => c.Text == "4").Checked = true;
                d.Controls.OfType<Button>().First(b => b.Text == "Set").PerformClick();
            });
            Assert.Equal(typeof(tbRENV1), shown);
            // Ticking checkbox 4 ORs in bit 4, 1 << 4 = 0x10, and leaves the other bits as they
            // were.
            Assert.Equal(y | 0x10, frmEsCheck.hMonitor[1].Register[12]);
            Assert.Equal(x, frmEsCheck.hMonitor[0].Register[12]);
            Assert.Equal(1, f.modify);
            // Set back to 0 before Close, which is the value a save leaves.
            f.modify = 0;
            f.Close();
        }

        [Fact]
        public void ValueEditorUnderTheFormSetsInTheCellsRadix()
        {
            var f = Start(NewFolder(), 4);
            var g = f.dgvRegisterMonitor;
            // A right double-click toggles the cell's radix, here from decimal (Tag 10) to hex
            // (Tag 16).
            DoubleClick(g, 0, 1, MouseButtons.Right);           // PRFL of X: decimal to hex
            Assert.Equal(16, g[0, 1].Tag);
            string opened = null;
            OnDialog(() => DoubleClick(g, 0, 1, MouseButtons.Left), d =>
            {
                var data = Find<Control>(d, "tb_data");
                opened = d.Name + " " + Find<Control>(d, "l_base").Text + data.Text;
                var set = d.Controls.OfType<Button>().First(b => b.Text == "Set");
                data.Text = "1F4";
                set.PerformClick();
            });
            // Because of the Tag set above, the editor opens in hex: l_base reads h and the data
            // reads 64, which is 100 in decimal.
            Assert.Equal("tbDataSet h64", opened);
            // The 1F4 typed in hex is stored as 0x1F4, which is 500.
            Assert.Equal(0x1F4u, frmEsCheck.hMonitor[0].PreRegister[1]);
            Assert.Equal(1, f.modify);
            f.modify = 0;
            f.Close();
        }

        // A folder as installed: OBROVIK\ with the shipped ini files, and MP_Builder.ini beside it.
        string NewFolder()
        {
            // Kept in root so that Dispose removes the whole tree, including MP_Builder.ini one
            // level above OBROVIK.
            root = Path.Combine(Path.GetTempPath(), "obrovik_" + Guid.NewGuid().ToString("N"));
            string dir = Path.Combine(root, "OBROVIK");
            Directory.CreateDirectory(dir);
            foreach (string name in new[] { "OBROVIK_PCL6045BL_PPC.ini", "OBROVIK_PCL6045BL_menu_text.ini" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(dir, name));
            File.WriteAllText(Path.Combine(root, "MP_Builder.ini"), "B  is selected.\r\n");
            return dir;
        }

        static frmEsCheck Start(string dir, int axes)
        {
            // The form opens folder + "\\" + name, which Mono finds only with MONO_IOMAP=all
            // (else Load's missing-menu-text message box would wait for a click).
            Assert.Equal("all", Environment.GetEnvironmentVariable("MONO_IOMAP"));
            // Both the working folder and the arguments must be set before the constructor runs,
            // because Load takes the axis count and the ini name from them.
            Environment.CurrentDirectory = dir;
            mono_runtime_set_main_args(3, new[] { "OBROVIK_PCL6045BL.exe", axes.ToString(), "OBROVIK_PCL6045BL_PPC.ini" });
            var f = new frmEsCheck();
            f.Show();               // Load reads the ini, ..\MP_Builder.ini, then set_file.ini
            Application.DoEvents(); // Shown lays out the grid
            return f;
        }

        static void Click(Control c) => Raise(c, "OnClick", EventArgs.Empty);
    }
}
