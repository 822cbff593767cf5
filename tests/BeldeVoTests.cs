/*
 * xUnit tests that run BeldeVo as a user would. Each test gets a fresh temporary OBROVIK folder
 * holding the shipped ini files, and the current directory is moved into it. The process's
 * command-line arguments are replaced with the axis count and ini name before each form is
 * created. Tests then click controls or drive modal dialogs through FormHelpers and check the
 * static register table and the monitor grid. Dispose puts back the directory and the arguments,
 * then deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Tests.FormHelpers;

namespace Tests
{
    // BeldeVo.exe as MP_Builder starts it from its OBROVIK folder, "<axes> OBROVIK_PCD46x1_SPC.ini",
    // with MP_Builder.ini one folder up (run under Mono with MONO_IOMAP=all, as the program is).
    public class BeldeVoTests : IDisposable
    {
        const string Ini = "OBROVIK_PCD46x1_SPC.ini";
        /// <summary>
        /// This is BeldeVo's own static table, not a copy, so every form instance reads and writes
        /// the same registers.
        /// </summary>
        static readonly BeldeVo.RegSts[] Reg = BeldeVo.BeldeVo.hRegSts;
        /// <summary>
        /// A new GUID per test instance keeps runs apart; the parent of OBROVIK stands in for
        /// MP_Builder's folder.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "beldevo_" + Guid.NewGuid().ToString("N"));
        readonly string oldDir = Environment.CurrentDirectory;
        /// <summary>
        /// Captured here so Dispose can hand the process its own arguments back.
        /// </summary>
        readonly string[] oldArgs = Environment.GetCommandLineArgs();

        public BeldeVoTests()
        {
            string dir = Path.Combine(root, "OBROVIK");
            Directory.CreateDirectory(dir);
            foreach (string f in new[] { Ini, "BeldeVo_menu_text.ini" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(dir, f));
            // The form finds its ini files relative to the current directory.
            Environment.CurrentDirectory = dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDir;
            mono_runtime_set_main_args(oldArgs.Length, oldArgs);
            Directory.Delete(root, true);
        }

        static BeldeVo.BeldeVo Start(int axes)
        {
            // Three arguments, as MP_Builder passes them: the exe, the axis count and the ini
            // name.
            mono_runtime_set_main_args(3, new[] { "BeldeVo.exe", axes.ToString(), Ini });
            var f = new BeldeVo.BeldeVo();
            f.Show();   // Load reads the ini, ..\MP_Builder.ini, then set_file.ini
            return f;
        }

        [Fact]
        public void SaveWritesTheIniAndSetFileThatANewStartReadsBack()
        {
            int axes = 4, a = axes - 1;
            var f = Start(axes);
            // Distinct values per register: on axis 3, register 0 holds 3001 and register 15 holds
            // 3016.
            for (int r = 0; r < 16; r++) Reg[a].REG[r] = 1000 * a + r + 1;
            Grid(f)[a, 1].Tag = 0x0a;
            f.Lng = 1;
            f.port_k_v[a, 3] = 1; f.port_v[a, 3] = 27; f.port_u_v[a, 3] = 19;
            Find<Button>(f, "bt_save").PerformClick();
            f.Dispose();
            int[] saved = (int[])Reg[a].REG.Clone();
            // Renamed so the first restart reads only the saved ini.
            File.Move("set_file.ini", "saved_set_file.ini");

            // The saved ini alone, then set_file.ini over the shipped ini (and deleted after).
            for (int start = 0; start < 2; start++)
            {
                if (start == 1)
                {
                    // Overwrites the saved ini with the shipped one, so only set_file.ini carries
                    // the saved values.
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Ini), Ini, true);
                    File.Move("saved_set_file.ini", "set_file.ini");
                }
                f = Start(axes);
                Assert.Equal(saved, Reg[a].REG);
                Assert.Equal(new[] { 1, 27, 19 }, new[] { f.port_k_v[a, 3], f.port_v[a, 3], f.port_u_v[a, 3] });
                // 0x0a comes from the saved ini. On the second start the shipped ini's 0x10 stays,
                // and Lng goes from 1 to 0, because set_file.ini does not carry the tag or the
                // language.
                Assert.Equal(start == 0 ? 0x0a : 0x10, (int)Grid(f)[a, 1].Tag);
                Assert.Equal(1 - start, f.Lng);
                f.Dispose();
            }
            // The form deletes set_file.ini once it has read it.
            Assert.False(File.Exists("set_file.ini"));
        }

        [Fact]
        public void PortChangeAloneAsksBeforeExit()
        {
            var f = Start(4);
            Raise(Find<Label>(f, "l_use_y2"), "OnClick", EventArgs.Empty);
            // "No" must come first: after "Yes" the form is disposed and cannot be clicked again.
            foreach (string answer in new[] { "No", "Yes" })
            {
                OnDialog(() => Find<Button>(f, "bt_exit").PerformClick(),
                         d => d.Controls.OfType<Button>().Single(b => b.Text == answer).PerformClick());
                Assert.Equal(answer == "Yes", f.IsDisposed);
            }
        }

        [Fact]
        public void LanguageOfMPBuilderIniOneFolderUpWinsOverTheIni()
        {
            // This line selects language 1, which gives English menu text even though the ini says
            // 0.
            File.WriteAllText(Path.Combine(root, "MP_Builder.ini"), "B  is selected.\r\n");
            var f = Start(4);   // the shipped ini says 0, Japanese
            Assert.Equal(1, f.Lng);
            Assert.Equal("File(&F)", f.MainMenuStrip.Items[0].Text);
            f.Dispose();
        }

        [Fact]
        public void RiopRowShowsTheRegisterItsEditorChanges()
        {
            var f = Start(4);
            var g = Grid(f);
            Assert.Equal("RIOP", g.Rows[9].HeaderCell.Value);
            OnDialog(() => DoubleClick(g, 1, 9), d =>
            {
                Find<TextBox>(d, "tb_data").Text = "5A";
                Find<Button>(d, "bt_set").PerformClick();
            });
            // Column 1 is axis 1. The hex text "5A" lands in register 11, the register shown on
            // grid row 9.
            Assert.Equal(0x5A, Reg[1].REG[11]);
            Assert.Equal(0x5A, g[1, 9].Value);
            f.Dispose();
        }

        [Fact]
        public void EnvironmentDialogSetsTheBitsOfRenvOfTheCellsAxis()
        {
            var f = Start(4);   // RENV 3 on every axis
            OnDialog(() => DoubleClick(Grid(f), 1, 7), d =>
            {
                d.Controls.OfType<CheckBox>().Single(c => c.Text == "b0").Checked = false;
                d.Controls.OfType<CheckBox>().Single(c => c.Text == "b7").Checked = true;
                Find<Button>(d, "bt_set").PerformClick();
            });
            // 3 has b0 and b1 set. Clearing b0 and setting b7 gives 0x02 | 0x80 = 0x82, on axis 1
            // only.
            Assert.Equal(new[] { 3, 0x82, 3, 3 }, Reg.Select(x => x.REG[7]));
            Assert.Equal(0x82, Grid(f)[1, 7].Value);
            f.Dispose();
        }

        [Fact]
        public void CommandByteDialogSetsItsByteOfPrmdOfTheBoxsAxis()
        {
            var f = Start(4);   // PRMD 20000000h on every axis
            var box = Find<TextBox>(f, "tx_outm_z");
            bool cntmOpen = true;
            OnDialog(() => Raise(box, "OnDoubleClick", EventArgs.Empty), d =>
            {
                cntmOpen = Find<TextBox>(d, "tb_cntm").Enabled;
                Find<TextBox>(d, "tb_outm").Text = "A5";
                Find<Button>(d, "bt_set").PerformClick();
            });
            Assert.False(cntmOpen);
            // The z box belongs to axis index 2. Only PRMD's top byte changes: 20000000h becomes
            // A5000000h.
            Assert.Equal(new[] { 0x20000000, 0x20000000, unchecked((int)0xA5000000), 0x20000000 }, Reg.Select(x => x.REG[15]));
            Assert.Equal("A5", box.Text);
            f.Dispose();
        }

        static DataGridView Grid(Form f) => Find<DataGridView>(f, "dgvMonitor");
    }
}
