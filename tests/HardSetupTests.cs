/*
 * Runs MP_Builder's hardware setup round trip against each board's setup program in one process. A
 * temporary program folder is filled with the shipped menu text and every board's data, and the
 * board is picked in Form1. Its settings are written to set_file.ini, and the setup program's main
 * form is created with the arguments MP_Builder would pass. One register is changed there and
 * saved, and Form1 reads the file back. A second test checks the message shown when the setup
 * program is missing, using a timer that answers the modal box.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MP_Builder;
using Xunit;
using static Tests.FormHelpers;

namespace Tests
{
    // MP_Builder's Hardware setup (Bt_HardSet_Click) with the shipped OBROVIK\*.hard files, in a
    // program folder laid out as the build lays it out. The board's setup program runs here
    // in-process, as it runs when MP_Builder starts it from OBROVIK with "<axes> <ini>". No
    // board is attached (FTD2XX_BOARD=none).
    public class HardSetupTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Each test gets its own folder, so copies never clash and Dispose can delete it whole.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "hardset_" + Guid.NewGuid().ToString("N"));
        readonly string oldDir = Environment.CurrentDirectory;
        /// <summary>
        /// The tests change the current directory and the process arguments, and Dispose puts both
        /// back from these.
        /// </summary>
        readonly string[] oldArgs = Environment.GetCommandLineArgs();

        /// <summary>
        /// The caller's source path sits in the tests folder, so two directory steps up give the
        /// repository root the data is copied from.
        /// </summary>
        static string Repo([CallerFilePath] string p = "") { return Path.GetDirectoryName(Path.GetDirectoryName(p)); }

        public HardSetupTests()
        {
            string ob = Path.Combine(dir, "OBROVIK");
            Directory.CreateDirectory(ob);
            File.Copy(Path.Combine(Repo(), "005_MPBuilder", "data", "menu_text.ini"), Path.Combine(dir, "menu_text.ini"));
            // All board data lands flat in OBROVIK, where the .hard files and the setup programs'
            // ini files are looked up; a file name shared by two folders would make File.Copy
            // throw.
            foreach (string d in new[] { "002_BeldeVo/data", "003_OBROVIKPCL6045BL/data", "004_ZENRALIX/data", "005_MPBuilder/data/OBROVIK" })
                foreach (string f in Directory.GetFiles(Path.Combine(Repo(), d)))
                    File.Copy(f, Path.Combine(ob, Path.GetFileName(f)));
            Environment.SetEnvironmentVariable("FTD2XX_BOARD", "none");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("FTD2XX_BOARD", null);
            Environment.CurrentDirectory = oldDir;
            mono_runtime_set_main_args(oldArgs.Length, oldArgs);
            Directory.Delete(dir, true);
        }

        // MP_Builder started from the program folder, with the board chosen from the list.
        Form1 Start(string board)
        {
            // Form1 reads its data relative to the current directory, so that directory is set
            // before the form is built.
            Environment.CurrentDirectory = dir;
            var f = new Form1();
            f.Show();
            Application.DoEvents();
            var cb = (ComboBox)typeof(Form1).GetField("cb_SelHardWare", Any).GetValue(f);
            // Selecting the board by its list text makes Form1 build the matching pulse generator,
            // which the test checks through hPulGen's type name.
            cb.SelectedIndex = cb.Items.IndexOf(board);
            return f;
        }

        static object Call(object o, string name, params object[] a) { return o.GetType().GetMethod(name, Any).Invoke(o, a); }

        static void Save(Form p)
        {
            ((Button)p.Controls.Find("bt_save", true)[0]).PerformClick();
            p.Dispose();
        }

        // MP_Builder writes set_file.ini in OBROVIK, the setup program reads it at its start, gets
        // X's top speed changed and saves, and MP_Builder reads what it saved.
        [Theory]
        [InlineData("PSPC4-USER-EV", "accessPulseGenelator_PSPC4_I2C", 500u)]
        [InlineData("PCD4641-EV", "accessPulseGenelator_PCD46x1", 500u)]
        [InlineData("PCL6045BL_PPC", "accessPulseGenelator_PCL6045BL", 5000u)]
        public void SetupProgramTakesAndHandsBackTheSetFile(string board, string cls, uint iniTopSpeed)
        {
            Form1 f = Start(board);
            var g = f.hPulGen;
            Assert.Equal(cls, g.GetType().Name);
            Assert.Equal(iniTopSpeed, g.c_prfh[0]);                    // the board ini the .hard names
            // The arrays are sized by the generator's own counts for four axes, as
            // GetRegInitialDat fills them.
            uint[,] reg = new uint[4, g.s_NumberOfRegTypes], com = new uint[4, g.s_MaxComm], undo = new uint[4, g.s_MaxComm];
            g.GetRegInitialDat(reg, com, undo);
            // This changes a value that only MP_Builder holds, which shows that the setup program
            // carries untouched values through its save.
            reg[0, 0] = 4321;                                           // X's move amount, in MP_Builder only
            // The command counts are cloned, so the arrays handed in are copies and not the
            // generator's own.
            g.SetRegInitialDat(reg, com, (int[])g.scomCnt.Clone(), undo, (int[])g.ucomCnt.Clone());

            // set_file.ini is a relative name, so MP_Builder's save, the setup program's read and
            // the load below all meet in OBROVIK.
            Environment.CurrentDirectory = Path.Combine(dir, "OBROVIK");
            Call(f, "SaveFile_hst", "set_file.ini", "ini", false);
            // The setup program reads its start arguments when its form is built, so they are set
            // first: the exe name, then the axes and the ini, as MP_Builder passes them.
            mono_runtime_set_main_args(3, new[] { f.OBROVIK_EXE[f.HardNum], f.OBROVIK_AX[f.HardNum], f.OBROVIK_INI[f.HardNum] });
            switch (board)
            {
                case "PSPC4-USER-EV":
                    var z = new ZENRALIX.formMain();
                    z.Show();
                    z.RegV_X[0, z.PRFH] = 2000;
                    Save(z);
                    break;
                case "PCD4641-EV":
                    var b = new BeldeVo.BeldeVo();
                    b.Show();
                    BeldeVo.BeldeVo.hRegSts[0].REG[2] = 2000;              // RFH
                    Save(b);
                    break;
                default:
                    var o = new OBROVIK_PCL6045BL.frmEsCheck();
                    o.Show();
                    OBROVIK_PCL6045BL.frmEsCheck.hMonitor[0].PreRegister[2] = 2000;   // PRFH
                    Save(o);
                    break;
            }
            // Reading the saved file back must return both the move amount kept from MP_Builder
            // and the setup program's new top speed.
            Call(f, "LoadHardSet", "set_file.ini", false, true);
            Assert.Equal(4321u, g.c_prmv[0]);
            Assert.Equal(2000u, g.c_prfh[0]);
            // ModifyF is cleared so the window closes with the flow counted as unchanged.
            f.ModifyF = 0;
            f.Close();
        }

        [Fact]
        public void HardwareSetupNamesTheSetupProgramItDidNotFind()
        {
            Form1 f = Start("PCL6125-EB");                              // no PCL6125_EB.exe in OBROVIK
            string text = null;
            // The click shows a modal message box and does not return until that box closes. A
            // timer is therefore started first; it ticks inside the box's loop, keeps its text and
            // closes it.
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                foreach (Form d in Application.OpenForms)
                    if (d.GetType().Name == "MessageBoxForm" && d.Visible)
                    {
                        t.Stop();
                        text = (string)d.GetType().GetField("msgbox_text", Any).GetValue(d);
                        d.Close();
                        return;
                    }
            };
            t.Start();
            Call(f, "Bt_HardSet_Click", f, EventArgs.Empty);
            t.Dispose();
            Assert.Equal("「PCL6125_EB.exe」が見つかりません。", text);
            // After the failure the main window must be usable again.
            Assert.True(f.Enabled);
            f.ModifyF = 0;
            f.Close();
        }
    }
}
