/*
 * Drives the main window of MP_Builder through reflection, with every check made on the UI thread
 * while the real message loop runs. Each test builds a fresh folder with Folder. Run then makes
 * that folder the current directory, creates Form1 and runs the test body from the Shown event
 * inside Application.Run. Get, Set, Call and Click reach private fields, handlers and methods.
 * OnDialog must be armed before the handler that opens a modal dialog, because its timer acts from
 * inside that dialog's own loop. Tests that need state to last across starts call Run twice on the
 * same folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using MP_Builder;
using Xunit;
using static Tests.FormHelpers;

namespace Tests
{
    // MP_Builder's main window (Form1) and its dialogs, one job each, started as the user starts
    // it: from a program folder holding the shipped menu text and a board entry (OBROVIK\*.hard
    // written here, with the board ini that 004_ZENRALIX ships). No board is attached
    // (FTD2XX_BOARD=none). Needs a display.
    [Collection("MP_Builder window")]
    public class MPBuilderFormTests
    {
        /// <summary>
        /// Static is included so that members of either kind resolve. GetField and GetMethod return
        /// null for a name that is not found, so a renamed member fails in Get, Set or Call with a
        /// NullReferenceException, not a reflection error.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// CallerFilePath fills p with the compile-time path of this source file. Two
        /// GetDirectoryName steps climb from tests/MPBuilderFormTests.cs to the repository root, so
        /// the shipped data is read from the source tree, not from the build output.
        /// </summary>
        static string Repo([CallerFilePath] string p = "") { return Path.GetDirectoryName(Path.GetDirectoryName(p)); }

        // A program folder with the shipped data; ini is the MP_Builder.ini to start with (null: none).
        static string Folder(string ini = null)
        {
            // A GUID-named folder is made on each call, so tests never share files; nothing here
            // deletes these folders.
            string dir = Path.Combine(Path.GetTempPath(), "mpb_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "OBROVIK"));
            Directory.CreateDirectory(Path.Combine(dir, "Setting"));
            // Each file keeps its relative path, which is why Setting is created first: File.Copy
            // throws if the target directory does not exist.
            foreach (string f in new[] { "menu_text.ini", Path.Combine("Setting", "LimitSetting.ini") })
                File.Copy(Path.Combine(Repo(), "005_MPBuilder", "data", f), Path.Combine(dir, f));
            File.Copy(Path.Combine(Repo(), "004_ZENRALIX", "data", "ZENRALIX_USER_EV.ini"), Path.Combine(dir, "OBROVIK", "ZENRALIX_USER_EV.ini"));
            // ChoosesTheBoardFromTheList expects the board this entry describes to be list item 0,
            // with the 4 written here coming back as its axis count.
            File.WriteAllLines(Path.Combine(dir, "OBROVIK", "test.hard"), new[] { "PSPC4-USER-EV", "ZENRALIX_I2C.exe", "ZENRALIX_USER_EV.ini",
                "GARVIRIO PSPC4-USER-EV SPI", "4", "Timer function, Limit Positioning, Analysis Positioning", "19.6608" });
            // With ini null no MP_Builder.ini exists, which OpensInJapaneseAndEnglish relies on to
            // get the Japanese default.
            if (ini != null) File.WriteAllText(Path.Combine(dir, "MP_Builder.ini"), ini);
            return dir;
        }

        // Starts Form1 from dir as Main does, runs act once the window is shown, then closes it.
        static void Run(string dir, Action<Form1> act, bool board = true)
        {
            // This is set before Form1 is constructed and cleared after the loop ends, so it holds
            // for the whole life of the window and no longer.
            Environment.SetEnvironmentVariable("FTD2XX_BOARD", "none");
            string old = Directory.GetCurrentDirectory();
            // Form1 is created with the program folder as its working directory, as it is when
            // started from there; the previous directory is put back after Application.Run
            // returns.
            Directory.SetCurrentDirectory(dir);
            Form1 f = new Form1();
            Exception err = null;
            // Only the first unhandled UI-thread exception is kept. ModifyF is also zeroed, as the
            // Shown handler does before Close, so a failure does not change how the window closes.
            ThreadExceptionEventHandler h = (s, e) => { err = err ?? e.Exception; f.ModifyF = 0; };
            Application.ThreadException += h;
            // The body runs from Shown so that handles, layout and the message loop all exist.
            // Cell rectangles, DoEvents and the polling timer of OnDialog depend on these.
            f.Shown += (s, e) =>
            {
                try
                {
                    // Choosing index 0 selects the single board entry written by Folder; tests
                    // pass board as false to look at the window before any board is chosen.
                    if (board) Get<ComboBox>(f, "cb_SelHardWare").SelectedIndex = 0;
                    act(f);
                }
                catch (Exception x) { err = x; }
                // This runs even after act throws, so the window always closes and Application.Run
                // returns instead of hanging the test.
                f.ModifyF = 0;
                f.Close();
            };
            Application.Run(f);
            // The handler is removed so that later windows do not record their errors into this
            // closure's err.
            Application.ThreadException -= h;
            Directory.SetCurrentDirectory(old);
            Environment.SetEnvironmentVariable("FTD2XX_BOARD", null);
            // ExceptionDispatchInfo rethrows with the original stack trace, so xUnit reports the
            // failing assertion from inside act.
            if (err != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(err).Throw();
        }

        static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }
        static void Set(object o, string name, object v) { o.GetType().GetField(name, Any).SetValue(o, v); }
        static object Call(object o, string name, params object[] a) { return o.GetType().GetMethod(name, Any).Invoke(o, a); }
        /// <summary>
        /// The form itself is passed as the sender, with EventArgs.Empty, the way a menu or button
        /// click would reach the handler.
        /// </summary>
        static void Click(object o, string handler) { Call(o, handler, o, EventArgs.Empty); }

        // Runs act on the dialog T once the code under test has opened it (modal dialogs too).
        static void OnDialog<T>(Action<T> act) where T : Form
        {
            // A Windows Forms timer ticks through the message loop on the UI thread, so it still
            // fires while a modal dialog's ShowDialog loop runs. It stops at the first visible T,
            // so act runs once; if no such dialog ever opens, it keeps polling every 50 ms.
            var t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                // OpenForms also holds Form1 and any other open window, so the type and Visible
                // tests pick out the dialog.
                foreach (Form d in Application.OpenForms)
                    if (d is T && d.Visible) { t.Stop(); act((T)d); return; }
            };
            t.Start();
        }

        static void Select(Form1 f, int row)
        {
            // RowIndexWork is set together with the click, and the handler is called directly with
            // column 1 of row as the clicked cell and a left-button press at 5,5.
            Set(f, "RowIndexWork", row);
            Call(f, "FlowChart_CellMouseClick", f.FlowChart, new DataGridViewCellMouseEventArgs(1, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
        }

        [Fact]
        public void OpensInJapaneseAndEnglish()
        {
            // An MP_Builder.ini whose first line is this text starts the window in English. board
            // is false because only texts are checked.
            Run(Folder("B  is selected.\r\n"), f =>
            {
                // The first index of mess_str is the language (CheckReportsAJumpToAMissingLabel
                // indexes it with f.Lng), so 1 reads the English table.
                Assert.Equal("FILE (&F)", Get<ToolStripMenuItem>(f, "loadDataLToolStripMenuItem").Text);
                // The sections after the pattern texts are read too (the message table is the 13th).
                Assert.Equal("The device type differs, so the file cannot be loaded.", f.mess_str[1, 175]);
            }, false);
            // Without MP_Builder.ini the window is Japanese.
            Run(Folder(), f => Assert.Equal("ファイル (&F)", Get<ToolStripMenuItem>(f, "loadDataLToolStripMenuItem").Text), false);
        }

        [Fact]
        public void ChoosesTheBoardFromTheList()
        {
            Run(Folder(), f =>
            {
                // Run has already chosen list index 0, so HardNum, the pulse-generator class and
                // its 4 axes all come from the single .hard entry.
                Assert.Equal(0, f.HardNum);
                Assert.Equal("accessPulseGenelator_PSPC4_I2C", f.hPulGen.GetType().Name);
                Assert.Equal(4, f.hPulGen.AxisConts);
                Assert.True(f.bt_start.Enabled);
            });
        }

        [Fact]
        public void BuildsAFlowAndEditsItsSteps()
        {
            Run(Folder(), f =>
            {
                // Each AddStep returns the new step's tag, which indexes COMM, LABEL_S, ToolSel
                // and the other per-step arrays. The row passed is the separator row it is
                // inserted at.
                int reg = AddStep(f, 0, 1);
                Get<ComboBox>(f, "cb_AddSub").SelectedIndex = 3;            // REGa = REGa + value
                Get<TextBox>(f, "t_RegNum").Text = "7";
                Get<TextBox>(f, "t_subv").Text = "5";
                // Each text change writes straight into COMM[tag, 0..2], without the box losing
                // focus.
                Assert.Equal(new ushort[] { 0x103, 7, 5 }, new[] { f.COMM[reg, 0], f.COMM[reg, 1], f.COMM[reg, 2] });
                int wait = AddStep(f, 3, 3);
                Get<TextBox>(f, "t_time").Text = "70000";
                // 70000 does not fit a ushort, so it is split into a high word 1 in COMM[wait, 2]
                // and a low word 4464 in COMM[wait, 1]: 1 × 65536 + 4464 = 70000.
                Assert.Equal(70000, f.COMM[wait, 2] * 65536 + f.COMM[wait, 1]);
                int jump = AddStep(f, 1, 5);
                Get<ComboBox>(f, "cb_JumpSel").SelectedIndex = 4;           // REG == value
                Get<TextBox>(f, "tb_CompReg").Text = "7";
                Get<TextBox>(f, "tb_CompVal").Text = "9";
                Assert.Equal(new ushort[] { 0x204, 7, 9 }, new[] { f.COMM[jump, 0], f.COMM[jump, 1], f.COMM[jump, 2] });
                int pat = AddStep(f, 2, 7);
                Get<TextBox>(f, "t_PRMV").Text = "1234";
                Assert.Equal(1234u, f.PCL_SET_D[pat, 0, 0]);
                int oth = AddStep(f, 4, 9);
                Assert.Equal(4, f.ToolSel[oth]);
                // An empty flow has 3 rows and each step adds 2 (the step and the separator below
                // it), so five steps give 3 + 10 = 13.
                Assert.Equal(13, f.FlowChart.RowCount);
                Assert.True(f.ModifyF > 0);
            });
        }

        [Fact]
        public void CopiesCutsPastesIgnoresStopsAndLabelsSteps()
        {
            Run(Folder(), f =>
            {
                int reg = AddStep(f, 0, 1);
                TextBox label = Get<TextBox>(f, "t_label");
                label.Text = "L1";
                // Setting Text does not raise Leave, so the handler that stores the label is
                // called directly.
                Call(f, "t_label_Leave", label, EventArgs.Empty);
                Assert.Equal("L1", f.LABEL_S[reg]);
                // The new label becomes the only jump target offered.
                Assert.Single(Get<ComboBox>(f, "c_jump_label").Items);
                Click(f, "PopMenu_ignore_Click");
                Click(f, "PopMenu_Stop_Click");
                Assert.True(f.Ignore[reg]);
                // Stop is recorded as bit 0 of Debug, separately from the Ignore flag.
                Assert.Equal(1, f.Debug[reg] & 1);
                Click(f, "PopMenu_copy_Click");
                // PasteIndex 3 is the separator below the step on row 2, so the copy lands on row
                // 4 and the flow grows from 5 to 7 rows.
                Set(f, "PasteIndex", 3);
                Click(f, "PopMenu_past_Click");
                Assert.Equal(7, f.FlowChart.RowCount);
                int copy = Convert.ToInt32(f.FlowChart[0, 4].Tag);
                Assert.Equal(f.COMM[reg, 0], f.COMM[copy, 0]);
                // Row 2 selects the original step again; deleting it removes its 2 rows, giving 5.
                Set(f, "RowIndexWork", 2);
                Click(f, "PopMenu_del_Click");                                // cut
                Assert.Equal(5, f.FlowChart.RowCount);
            });
        }

        // Held on a step until the drag starts, released over the separator below the next step.
        [Fact]
        public void DragsAStepBelowTheNext()
        {
            Run(Folder(), f =>
            {
                int wait = AddStep(f, 3, 1), pat = AddStep(f, 2, 3);
                DataGridView g = f.FlowChart;
                // Row 2 holds the first step (the wait step) and row 5 is the separator below the
                // second step, which sits on row 4.
                var from = g.GetCellDisplayRectangle(1, 2, false);
                var to = g.GetCellDisplayRectangle(1, 5, false);
                FormHelpers.Raise(g, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X + 5, from.Y + 5, 0));
                // Messages are pumped for up to about 3000 polls until DragMode reaches 2, the
                // state the drag has started in, because the drag only begins after the button has
                // been held for a while.
                for (int i = 0; i < 3000 && Get<int>(f, "DragMode") != 2; i++) { Application.DoEvents(); Thread.Sleep(1); }
                FormHelpers.Raise(g, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X + 5, to.Y + 5, 0));
                // After the drop the two steps have changed places.
                Assert.Equal(new[] { pat, wait }, new[] { Convert.ToInt32(g[0, 2].Tag), Convert.ToInt32(g[0, 4].Tag) });
            });
        }

        // A log step's text of two lines loads back as two lines. A file whose ramps are set in
        // another unit is not merged: the flow and its unit stay as they are.
        [Fact]
        public void SavesAFlowAndLoadsItBack()
        {
            string dir = Folder(), pcl = Path.Combine(dir, "flow.pcl");
            Run(dir, f =>
            {
                AddStep(f, 0, 1);
                Get<TextBox>(f, "t_RegNum").Text = "12";
                // The label is typed without a Leave, yet it is still expected in the saved file.
                Get<TextBox>(f, "t_label").Text = "TOP";
                AddStep(f, 4, 3);
                ComboBox oth = Get<ComboBox>(f, "cb_oth");
                foreach (Form1.CmbObject o in oth.Items)
                    if ((int)o.Key == 2) oth.SelectedItem = o;                  // log output
                Get<TextBox>(f, "t_log").Text = "ab\r\ncd";
                // SaveFile and LoadFile return 0 on success, as checked here.
                Assert.Equal(0, Call(f, "SaveFile", pcl));
            });
            // A second Run on the same folder starts a fresh window, so the values below can only
            // come from the file.
            Run(dir, f =>
            {
                Assert.Equal(0, Call(f, "LoadFile", pcl, 0));
                int tag = Convert.ToInt32(f.FlowChart[0, 2].Tag);
                Assert.Equal(12, f.COMM[tag, 1]);
                Assert.Equal("TOP", f.LABEL_S[tag]);
                // Selecting the log step's row fills the editing controls from the step, which is
                // how t_log is read back.
                Select(f, 4);
                Assert.Equal("ab\r\ncd", Get<TextBox>(f, "t_log").Text);
                string pulse = Path.Combine(dir, "pulse.pcl");                  // the same flow with its ramps in pulses
                File.WriteAllText(pulse, File.ReadAllText(pcl).Replace("Milli second", "Pulse"));
                Assert.Equal(0, Call(f, "LoadFile", pulse, 0));
                // UseTagNumber marks tags in use; scanning down from 0xFF00 stops with at one past
                // the highest used tag.
                int rows = f.FlowChart.RowCount, at = 0xFF00;
                while (!Get<bool[]>(f, "UseTagNumber")[at - 1]) at--;         // where Insert file puts it
                // Merging the milliseconds file into the flow loaded from the pulse file raises a
                // dialog, which is closed. After that the row count and the AcDcType set by the
                // pulse file are unchanged.
                FormHelpers.OnDialog(() => Call(f, "LoadFile", pcl, at), d => d.Close());
                Assert.Equal(rows, f.FlowChart.RowCount);
                Assert.Equal(1, f.AcDcType);
            });
        }

        [Fact]
        public void ClearsTheFlowAndRestoresTheLastOne()
        {
            string dir = Folder();
            Run(dir, f =>
            {
                AddStep(f, 3, 1);
                // A start saves the flow as work.pcl with its name in work.txt.
                Call(f, "SaveFile", Path.Combine(dir, "work.pcl"));
                // work.txt names the flow the saved work.pcl came from, so a restore has both
                // files to read.
                File.WriteAllText(Path.Combine(dir, "work.txt"), Path.Combine(dir, "mine.pcl") + "\r\n");
                Click(f, "clearDataCToolStripMenuItem_Click");
                // Clearing leaves the 3 rows of an empty flow; the restore brings back the single
                // step and its 2 rows.
                Assert.Equal(3, f.FlowChart.RowCount);
                Click(f, "RestoreFlowchartRToolStripMenuItem_Click");
                Assert.Equal(5, f.FlowChart.RowCount);
                Assert.Equal(2, f.ToolSel[Convert.ToInt32(f.FlowChart[0, 2].Tag)]);
            });
        }

        [Fact]
        public void CheckReportsAJumpToAMissingLabel()
        {
            Run(Folder(), f =>
            {
                int jump = AddStep(f, 1, 1);
                // Typing a name that no step carries still sets LABEL_J, which the check then
                // reports with message 14 in the current language.
                Get<ComboBox>(f, "c_jump_label").Text = "NOWHERE";
                Assert.Equal("NOWHERE", f.LABEL_J[jump]);
                Click(f, "checkCToolStripMenuItem_Click");
                ListView lv = Get<ListView>(f, "lv_Message");
                Assert.Contains(lv.Items.Cast<ListViewItem>(), i => i.Text.EndsWith(f.mess_str[f.Lng, 14]));
            });
        }

        [Fact]
        public void AddsEditsAndChoosesALimit()
        {
            string dir = Folder();
            Run(dir, f =>
            {
                // The dialog handler is armed before the menu click, because the click only
                // returns once the dialog has closed.
                OnDialog<Form3>(d =>
                {
                    d.lb_FileList.SelectedIndex = 0;                           // the shipped limit
                    d.p_edit.Controls[1].Text = "Fast";                        // name, H-pps, L-pps
                    d.p_edit.Controls[3].Text = "9000";
                    d.p_edit.Controls[5].Text = "200";
                    // Adding creates the Fast entry with 9000 and 200; edit then changes its first
                    // speed to 8000, and exit writes LimitSetting.ini.
                    d.bt_add.PerformClick();
                    d.p_edit.Controls[3].Text = "8000";
                    d.bt_edit.PerformClick();
                    d.bt_exit.PerformClick();
                });
                Click(f, "Menu_Edit_LimitSet_Click");
                string[] saved = File.ReadAllLines(Path.Combine(dir, "Setting", "LimitSetting.ini"));
                Assert.Contains("Fast", saved);
                Assert.Contains("8000", saved);
                // Index 2 is expected to be the entry added above, since its 8000 and 200 come
                // back as LPsel and LLsel.
                OnDialog<Form3>(d => { d.lb_FileList.SelectedIndex = 2; ((Button)d.p_sel.Controls[0]).PerformClick(); });
                Click(f, "Button1_Click");
                Assert.Equal(8000, f.LPsel);
                Assert.Equal(200, f.LLsel);
            });
        }

        [Fact]
        public void RenamesPortsOfTheHardwareSetting()
        {
            // set is a folder named after the board ini; line1.ini inside it starts as a copy of
            // that ini.
            string dir = Folder(), set = Path.Combine(dir, "OBROVIK", "ZENRALIX_USER_EV");
            Directory.CreateDirectory(set);
            File.Copy(set + ".ini", Path.Combine(set, "line1.ini"));
            Run(dir, f =>
            {
                // Index 1 is expected to be line1.ini, the only file in that folder, and p_hard's
                // third control applies it.
                OnDialog<Form3>(d => { d.lb_FileList.SelectedIndex = 1; ((Button)d.p_hard.Controls[2]).PerformClick(); });
                Click(f, "menu_data_change_Click");                            // use line1
                OnDialog<Form7>(d =>
                {
                    // The first port box may be disabled, in which case the one next to it is
                    // renamed.
                    TextBox t = d.t_p[0, 0].Enabled ? d.t_p[0, 0] : d.t_p[0, 1];
                    t.Text = "DOOR";
                    ((Button)d.p_buuton.Controls[0]).PerformClick();
                });
                Click(f, "RenamePort_SelOBROVIK_Click");
                // Saving the setting again from the board ini keeps every slot as long as it was.
                string line1 = Path.Combine(set, "line1.ini");
                // Saving twice from the board ini must give the same line count, so repeated saves
                // neither add nor drop slots.
                Call(f, "MakeHardSettingFile", set + ".ini", line1);
                int lines = File.ReadAllLines(line1).Length;
                Call(f, "MakeHardSettingFile", set + ".ini", line1);
                Assert.Equal(lines, File.ReadAllLines(line1).Length);
            });
            // This is read after the window has closed, so the rename has reached the file on
            // disk.
            Assert.Contains("DOOR", File.ReadAllLines(Path.Combine(set, "line1.ini")));
        }

        [Fact]
        public void EditsTheSpeedPatternOfAMultipleOperationsStep()
        {
            Run(Folder(), f =>
            {
                int pat = AddStep(f, 2, 1);
                ComboBox mode = Get<ComboBox>(f, "cb_OpeMode");
                foreach (Form1.CmbObject o in mode.Items)
                    if ((int)o.Key == 9) mode.SelectedItem = o;                 // multiple operations
                // COMM[pat, 3] holds the step's block number counted from 1; 0 here would give -1
                // and fail the next check.
                int block = f.COMM[pat, 3] - 1;
                Assert.True(block >= 0);
                Click(f, "Button2_Click");
                MakeSpeedPattern msp = Get<MakeSpeedPattern>(f, "hMSP");
                DataGridView dg = Get<DataGridView>(msp, "dg");
                // X: 0 ms 0 pps, 100 ms 1000 pps, 900 ms 1000 pps, 1000 ms 0 pps: one trapezoid move
                dg.CurrentCell = dg[0, 0];
                msp.AddPoint.PerformClick();
                msp.AddPoint.PerformClick();
                int[,] pts = { { 0, 0 }, { 100, 1000 }, { 900, 1000 }, { 1000, 0 } };
                for (int i = 1; i < 3; i++)
                    for (int c = 1; c <= 2; c++)
                    {
                        dg[c, i].Value = pts[i, c - 1];
                        // Setting Value does not raise CellEndEdit, so the recalculation is
                        // triggered directly, and DoEvents lets any queued update run.
                        Call(msp, "Dg_CellEndEdit", dg, new DataGridViewCellEventArgs(c, i));
                        Application.DoEvents();
                    }
                Assert.Equal(4, f.InBlockCnt[block, 0]);
                Assert.Equal(1, msp.PcNum[0]);
                // Pulses are the area under speed over time: 0.1 s rising to 1000 pps gives 50,
                // 0.8 s at 1000 pps gives 800, and 0.1 s falling gives 50, for 900 in all.
                Assert.Equal(900, msp.PLSsub[0, 1] + msp.PLSsub[0, 2] + msp.PLSsub[0, 3]);
                Assert.Equal(1000, msp.Real_RFH[0, 0]);
                Assert.Equal(0, msp.Error[0, 0]);
                // A move that turns round without stopping cannot be run.
                dg[2, 2].Value = -1000;
                Call(msp, "Dg_CellEndEdit", dg, new DataGridViewCellEventArgs(2, 2));
                Application.DoEvents();
                Assert.Equal(1, msp.Error[0, 0]);
            });
        }

        [Fact]
        public void UnitsSlopeQualityAndBoardAddressAreReadBackAtTheNextStart()
        {
            // An English start, the quality line, four pairs of values and a board address, which
            // the second start must keep even though only other settings change.
            string dir = Folder("B  is selected.\r\nHigh quality is selected.\r\n1\r\n100\r\n1\r\n100\r\n1\r\n100\r\n1\r\n100\r\nWi-Fi address = 127.0.0.1\r\n");
            Run(dir, f =>
            {
                // SelMilli_Click is called with SelPulse as the sender, so it switches the ramp
                // unit to pulses, which reads back as AcDcType 1.
                Call(f, "SelMilli_Click", Get<ToolStripMenuItem>(f, "SelPulse"), EventArgs.Empty);
                Click(f, "ViewKatamuki_Click");
                Click(f, "NoAiminationNToolStripMenuItem_Click");
            });
            Run(dir, f =>
            {
                Assert.Equal(1, f.AcDcType);
                Assert.True(Get<ToolStripMenuItem>(f, "ViewKatamuki").Checked);
                Assert.True(Get<ToolStripMenuItem>(f, "noAiminationNToolStripMenuItem").Checked);
                Assert.Equal("127.0.0.1", f.WifiAddress);                   // the board address setting is kept
            });
        }

        [Fact]
        public void ShowsTheVersionBox()
        {
            Run(Folder(), f =>
            {
                // The handler creates hVer and shows it without waiting, so it can be checked and
                // closed here.
                Click(f, "versionVToolStripMenuItem_Click");
                Form2 v = Get<Form2>(f, "hVer");
                Assert.True(v.Visible);
                Assert.StartsWith("PC Version = ", v.l_ver.Text);
                // The build label is taken from Form1.date.
                Assert.Equal("Build " + f.date, v.l_date.Text);
                v.Close();
            });
        }
    }
}
