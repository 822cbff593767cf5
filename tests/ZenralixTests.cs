/*
 * Runs ZENRALIX_I2C's formMain in a temporary folder with the arguments MP_Builder passes. The
 * tests check that settings round-trip, that decimal display is signed or unsigned per register,
 * and that the tool dialogs mark the settings modified. The constructor sets the process arguments
 * and the working folder before any form exists, because Load reads both; Dispose restores them
 * and removes the folder. Start only constructs and shows the form, so it loads whatever ini and
 * set_file.ini sit in the folder at that moment.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENRALIX;
using static Tests.FormHelpers;

namespace Tests
{
    // ZENRALIX_I2C's formMain as MP_Builder starts it: "4 ZENRALIX_USER_EV.ini" from the folder
    // that holds the ini files (run under Mono with MONO_IOMAP=all, as the program is).
    public class ZenralixTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "zenralix_" + Guid.NewGuid().ToString("N"));
        readonly string oldDir = Environment.CurrentDirectory;
        readonly string[] oldArgs = Environment.GetCommandLineArgs();

        public ZenralixTests()
        {
            mono_runtime_set_main_args(3, new[] { "ZENRALIX_I2C.exe", "4", "ZENRALIX_USER_EV.ini" });
            Directory.CreateDirectory(dir);
            foreach (string f in new[] { "HSW_PSPC4_I2C_menu_text.ini", "ZENRALIX_USER_EV.ini" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(dir, f));
            Environment.CurrentDirectory = dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDir;
            mono_runtime_set_main_args(oldArgs.Length, oldArgs);
            Directory.Delete(dir, true);
        }

        static formMain Start()
        {
            var f = new formMain();
            f.Show();   // Load reads the ini, then set_file.ini
            return f;
        }

        [Fact]
        public void SavedIniAndSetFileReadBackTheSameValues()
        {
            // A fixed seed gives the same values on every run.
            var rnd = new Random(4);
            var f = Start();
            f.SelL = 1;
            for (int ax = 0; ax < 4; ax++)
            {
                for (int r = 0; r < 11; r++)
                {
                    // Next() stays below 2^31, so doubling it and adding 0 or 1 spreads values
                    // over almost the whole uint range, top and bottom bits included.
                    f.RegV_X[ax, r] = (uint)rnd.Next() * 2u + (uint)rnd.Next(2);
                    f.Base_X[ax, r] = rnd.Next(2);
                }
                for (int p = 0; p < 8; p++)
                {
                    f.port_k_v[ax, p] = rnd.Next(2);
                    // Multiplying by port_k_v keeps these at 0 wherever port_k_v is 0.
                    f.port_v[ax, p] = f.port_k_v[ax, p] * rnd.Next(2);
                    f.port_u_v[ax, p] = f.port_k_v[ax, p] * rnd.Next(2);
                }
            }
            Find<Button>(f, "bt_save").PerformClick();
            // Moved aside so that the next start reads the saved ini without set_file.ini.
            File.Move("set_file.ini", "saved_set_file.ini");

            var g = Start();    // the ini alone
            Assert.Equal(1, g.SelL);
            Assert.Equal(f.Base_X, g.Base_X);
            AssertSameRegistersAndPorts(f, g);
            g.Dispose();

            // set_file.ini alone, applied over the shipped default ini, then deleted
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZENRALIX_USER_EV.ini"), "ZENRALIX_USER_EV.ini", true);
            // With the shipped ini restored first, only set_file.ini can bring the saved values
            // back.
            File.Move("saved_set_file.ini", "set_file.ini");
            var h = Start();
            AssertSameRegistersAndPorts(f, h);
            Assert.False(File.Exists("set_file.ini"));
            h.Dispose();
            f.Dispose();
        }

        static void AssertSameRegistersAndPorts(formMain a, formMain b)
        {
            Assert.Equal(a.RegV_X, b.RegV_X);
            Assert.Equal(a.port_k_v, b.port_k_v);
            Assert.Equal(a.port_v, b.port_v);
            Assert.Equal(a.port_u_v, b.port_u_v);
        }

        [Fact]
        public void DecimalPrmvShowsSignedAndPrfhUnsigned()
        {
            var f = Start();
            f.Base_X[0, f.PRMV] = 1;
            f.Base_X[0, f.PRFH] = 1;
            // Base 1 makes both registers decimal; PRMV is shown signed, so this pattern reads
            // -100, while PRFH's 3000000000, above int.MaxValue, stays unsigned.
            f.RegV_X[0, f.PRMV] = unchecked((uint)-100);
            f.RegV_X[0, f.PRFH] = 3000000000;
            f.DispReg(f.PRMV, f.PRMV, 0);
            f.DispReg(f.PRFH, f.PRFH, 0);
            Assert.Equal("-100", Find<TextBox>(f, "prmv_tx").Text);
            Assert.Equal("3000000000", Find<TextBox>(f, "prfh_tx").Text);
            f.Dispose();
        }

        // Tool menu: RENV1 (Form8), RENV2 (Form9), RIRQ (Form11), PRMG (Form12).
        [Theory]
        [InlineData("MM01_08")] [InlineData("MM01_09")] [InlineData("MM01_11")] [InlineData("MM01_12")]
        public void RegisterDialogSetMarksTheSettingsModified(string menuItem)
        {
            var f = Start();
            Assert.Equal(0, f.modify);
            var tool = (ToolStripMenuItem)f.MainMenuStrip.Items["MM01_00"];
            tool.DropDownItems[menuItem].PerformClick();
            // Single also checks that the menu item opened exactly one dialog owned by the form.
            var dialog = f.OwnedForms.Single();
            Find<Button>(dialog, "btnSET").PerformClick();
            // modify was 0 before the menu click and must be 1 after Set.
            Assert.Equal(1, f.modify);
            f.Dispose();
        }
    }
}
