using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MP_Builder;
using Xunit;
using static Tests.FormHelpers;

namespace Tests
{
    // MP_Builder's device layer (Form1.hPulGen and its board classes) as the program joins them:
    // MP_Builder starts from a program folder holding board entries (OBROVIK\*.hard written here,
    // with the board ini files that the setup programs ship) and connects over USB to the board
    // of the FTDI stand-in that FTD2XX_BOARD names. Needs a display.
    [Collection("MP_Builder window")]
    public class MPBuilderDeviceTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static string Repo([CallerFilePath] string p = "") { return Path.GetDirectoryName(Path.GetDirectoryName(p)); }

        // A program folder with the given board entries: name, setup program, ini, product description, axes.
        static string Folder(params string[][] boards)
        {
            string dir = Path.Combine(Path.GetTempPath(), "mpbd_" + Guid.NewGuid().ToString("N"));
            string ob = Path.Combine(dir, "OBROVIK");
            Directory.CreateDirectory(ob);
            File.Copy(Path.Combine(Repo(), "005_MPBuilder", "data", "menu_text.ini"), Path.Combine(dir, "menu_text.ini"));
            File.Copy(Path.Combine(Repo(), "004_ZENRALIX", "data", "ZENRALIX_USER_EV.ini"), Path.Combine(ob, "ZENRALIX_USER_EV.ini"));
            File.Copy(Path.Combine(Repo(), "002_BeldeVo", "data", "OBROVIK_PCD46x1_SPC.ini"), Path.Combine(ob, "OBROVIK_PCD46x1_SPC.ini"));
            // The PCL6045BL setting, with a start-side command 0x18 and an undo command 0x10 for X.
            string pcl = File.ReadAllText(Path.Combine(Repo(), "003_OBROVIKPCL6045BL", "data", "OBROVIK_PCL6045BL_PPC.ini"), System.Text.Encoding.Default);
            int c = pcl.IndexOf("# command\n");
            pcl = pcl.Substring(0, c) + "# command\n24\n# command-undo\n16\n" + pcl.Substring(pcl.IndexOf("#####", c));
            File.WriteAllText(Path.Combine(ob, "OBROVIK_PCL6045BL_PPC.ini"), pcl);
            File.WriteAllText(Path.Combine(ob, "OBROVIK_PCL6145_PPC.ini"), pcl);
            File.WriteAllText(Path.Combine(ob, "OBROVIK_PCD2112.ini"), "# 言語\n0\n# 基数\n# レジスタ値\n1000\n100\n500\n500\n0\n0\n1199\n0\n1157\n0\n0\n8388610\n257\n# command\n# command-undo\n");
            for (int i = 0; i < boards.Length; i++)
                File.WriteAllLines(Path.Combine(ob, "b" + i + ".hard"), boards[i].Concat(new[] { "Timer function, Limit Positioning", "19.6608" }));
            return dir;
        }

        static readonly string[] PCL6125 = { "PCL6125-EB", "PCL6125_EB.exe", "OBROVIK_PCL6045BL_PPC.ini", "PCL6125-EB", "2" };
        static readonly string[] PCL6045 = { "PCL6045BL_PPC", "OBROVIK_PCL6045BL.exe", "OBROVIK_PCL6045BL_PPC.ini", "PCL6045BL_PPC", "4" };
        static readonly string[] PCD4641 = { "PCD4641-EV", "BeldeVo.exe", "OBROVIK_PCD46x1_SPC.ini", "PCD4641-EV", "4" };
        static readonly string[] PSPC4 = { "PSPC4-USER-EV", "ZENRALIX_I2C.exe", "ZENRALIX_USER_EV.ini", "GARVIRIO PSPC4-USER-EV SPI", "4" };
        static readonly string[] PCD2112 = { "PCD2112-EV", "OBROVIK_PCD2112.exe", "OBROVIK_PCD2112.ini", "PCD2112-EV", "1" };

        // Starts MP_Builder with the board whose product description is given attached ("none": no
        // board); the MP_Builder.ini line "I2C" makes the PSPC4 use its I2C bus.
        static Form1 Start(string dir, string board, bool i2c = false)
        {
            if (i2c) File.WriteAllText(Path.Combine(dir, "MP_Builder.ini"), "B\r\nH\r\n1\r\n1\r\n1\r\n1\r\n100\r\n100\r\n100\r\n100\r\nI2C\r\n");
            Environment.SetEnvironmentVariable("FTD2XX_BOARD", board);
            Directory.SetCurrentDirectory(dir);
            clsBLE.textLog = "";                // as in a new process: no Bluetooth link of an earlier start
            Form1 f = new Form1();
            f.Show();
            Application.DoEvents();
            return f;
        }

        // Other programs' tests see the stand-in's usual board again.
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("FTD2XX_BOARD", null);
        }

        static void Stop(Form1 f)
        {
            f.ModifyF = 0;
            f.Close();
            f.Dispose();
        }

        static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }

        // Sets a request for Form1's timer and lets it run until the request is done.
        static void Run(Form1 f, int timerFlag)
        {
            f.TimerFlag = timerFlag;
            Pump(f);
        }

        static void Pump(Form1 f)
        {
            for (int i = 0; i < 3000 && f.TimerFlag != 0; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(1);
            }
            Assert.Equal(0, f.TimerFlag);
        }

        static bool Logged(Form1 f, string text)
        {
            return Get<ListView>(f, "lv_Message").Items.Cast<ListViewItem>().Any(i => i.Text.Contains(text));
        }

        [Theory]
        [InlineData("PCL6125-EB", false, "accessPulseGenelator", 2, 0, 5000u)]
        [InlineData("PCL6045BL_PPC", false, "accessPulseGenelator_PCL6045BL", 4, 20, 5000u)]
        [InlineData("PCD4641-EV", false, "accessPulseGenelator_PCD46x1", 4, 0, 500u)]
        [InlineData("GARVIRIO PSPC4-USER-EV SPI", false, "accessPulseGenelator_PSPC4_I2C", 4, 0, 500u)]
        [InlineData("GARVIRIO PSPC4-USER-EV SPI", true, "accessPulseGenelator_PSPC4_I2C", 4, 1, 500u)]
        [InlineData("PCD2112-EV", false, "accessPulseGenelator_PCD2112", 1, 0, 500u)]
        [InlineData("none", false, null, 0, 0, 0u)]
        public void ConnectsToTheBoardThroughItsDeviceClass(string board, bool i2c, string cls, int axes, int bus, uint topSpeed)
        {
            Form1 f = Start(Folder(PCL6125, PCL6045, PCD4641, PSPC4, PCD2112), board, i2c);
            Assert.Equal(cls != null, f.FTDI_on);
            if (cls != null)
            {
                Assert.Equal(cls, f.hPulGen.GetType().Name);
                Assert.Equal(axes, f.hPulGen.AxisConts);
                Assert.Equal(bus, f.hPulGen.BusType);
                Assert.True(f.UseDevNo[0]);
                Assert.False(f.UseDevNo[1]);
                Assert.Equal(topSpeed, f.hPulGen.c_prfh[0]);               // the board ini's default
                Assert.Equal(FTD2XX_NET.FTDI.FT_STATUS.FT_OK, f.hPulGen.Read_STATUS());
                Assert.Equal(0u, f.hPulGen.MSTS[0] & 3);                   // stopped
            }
            if (i2c)
            {
                // The counters, read as a run with the counter window reads them, follow the
                // seven acknowledges of the I2C sequence.
                f.hPulGen.Write_REG_PileUp(1234, 1, 0x9A);                 // the board's counter (SRCUNL)
                f.hPulGen.SendUsb();
                f.AllReadUsb();                                             // the write's acknowledges
                f.hPulGen.hCounter = true;
                int grade = 0;
                f.hPulGen.WaitStopMotion(1, 1, false, ref grade, true, 0, 0);
                Assert.Equal(1234, f.hPulGen.Counter[0]);
            }
            Stop(f);
        }

        [Fact]
        public void RunsAFlowStepAndTheFlowOnTheBoard()
        {
            Form1 f = Start(Folder(PCL6125), "PCL6125-EB");
            accessPulseGenelator pg = f.hPulGen;
            int tag = AddStep(f);
            Get<TextBox>(f, "t_PRMV").Text = "1234";
            Assert.Equal(0, f.ErrorType[tag]);
            Assert.Equal(1234u, f.PCL_REG_D[tag, 0, f.PRMV_s]);
            // The step alone: its registers go to the board, it is started and waited for.
            f.b_go.PerformClick();
            Pump(f);
            Assert.Equal(FTD2XX_NET.FTDI.FT_STATUS.FT_OK, pg.Read_REG(pg.CT[0]));
            Assert.Equal(1234u, pg.REGD[0, pg.CT[0]]);
            Assert.Equal(FTD2XX_NET.FTDI.FT_STATUS.FT_OK, pg.Read_REG(pg.CT[2]));
            Assert.Equal(f.PCL_REG_D[tag, 0, f.PRFH_s], pg.REGD[0, pg.CT[2]]);
            // The whole flow, to its end (a click on start moves the focus there first).
            f.bt_start.Focus();
            f.bt_start.PerformClick();
            for (int i = 0; i < 5000 && !f.bt_start.Enabled; i++) Application.DoEvents();
            Assert.True(f.bt_start.Enabled);
            Assert.True(Logged(f, "STOP !!"));
            // A double click on any line of the log, the blank one before START too, jumps or
            // does nothing.
            ListView lv = Get<ListView>(f, "lv_Message");
            Assert.True(lv.Items.Cast<ListViewItem>().Any(i => i.Text == ""));
            foreach (ListViewItem i in lv.Items)
            {
                lv.SelectedItems.Clear();
                i.Selected = true;
                typeof(Form1).GetMethod("lv_Message_DoubleClick", Any).Invoke(f, new object[] { lv, EventArgs.Empty });
            }
            Stop(f);
        }

        // The FMC32's device number is found by CheckHard alone: the run is not refused as if no
        // device were attached.
        [Fact]
        public void RunsTheFlowOnTheFmc32Board()
        {
            Form1 f = Start(Folder(new[] { "FMC32", "-", "OBROVIK_PCD2112.ini", "FMC32 board", "1" }), "FMC32 board");
            Assert.Equal("accessPulseGenelator_PCD2112", f.hPulGen.GetType().Name);
            AddStep(f);
            f.bt_start.Focus();
            string refused = null;
            FormHelpers.OnDialog(() =>
            {
                f.bt_start.PerformClick();
                for (int i = 0; i < 5000 && !f.bt_start.Enabled; i++) Application.DoEvents();
            }, d => { refused = d.Text; d.Close(); });
            Assert.Null(refused);
            Assert.True(Logged(f, "STOP !!"));
            Stop(f);
        }

        [Fact]
        public void WorksOutTheRegistersFromSpeedsAndTimes()
        {
            Form1 f = Start(Folder(PCL6125), "PCL6125-EB");
            int tag = AddStep(f);
            Get<ComboBox>(f, "cb_PatMode").SelectedIndex = 2;                   // linear ramps
            Get<TextBox>(f, "t_PRMV").Text = "10000";
            Get<TextBox>(f, "t_PRFL").Text = "200";
            Get<TextBox>(f, "t_PRFH").Text = "20000";
            Get<TextBox>(f, "t_UpTime").Text = "100";
            Get<TextBox>(f, "t_DwTime").Text = "50";
            Assert.Equal(0, f.ErrorType[tag]);
            Assert.Equal("20000", f.l_PRFH.Text);
            Assert.Equal(0x53u, f.PCL_REG_D[tag, 0, f.START_s]);
            // The ramp times that the rates give come close to those asked for.
            Assert.InRange(int.Parse(f.l_UpTime.Text), 95, 100);
            Assert.InRange(int.Parse(f.l_DwTime.Text), 45, 50);
            int up = int.Parse(f.l_UpPulse.Text), dw = int.Parse(f.l_DwPulse.Text);
            Assert.InRange(up, 960, 1010);                                      // (200 + 20000) / 2 pps for ~0.1 s
            Assert.Equal(10000 - up - dw, int.Parse(f.l_PRMV.Text));
            // A top speed past the chip's range is an error and the step can't be tried.
            Get<TextBox>(f, "t_PRFH").Text = "99999999";
            Assert.Equal(1000 + (int)ERROR.too_much, f.ErrorType[tag]);
            Assert.False(f.b_go.Enabled);
            Stop(f);
            // On the PCD2112 the top speed shown is the one its multiplier band gives: 500000 pps
            // is 5000 steps of 100 pps.
            f = Start(Folder(PCD2112), "PCD2112-EV");
            AddStep(f);
            Get<ComboBox>(f, "cb_PatMode").SelectedIndex = 2;
            Get<TextBox>(f, "t_PRFL").Text = "1000";
            Get<TextBox>(f, "t_PRFH").Text = "500000";
            Assert.Equal("500000", f.l_PRFH.Text);
            Stop(f);
        }

        // The two moves of a multiple-operations step (X: 0-2000-0 pps over 0-400 ms, 0-3000-0
        // over 500-1000 ms) each reach the board with their own registers. The run goes step by
        // step, and at each pause the board's X registers (PRMV, PRFH) are read.
        [Fact]
        public void RunsEachMoveOfAMultipleOperationsStepWithItsOwnRegisters()
        {
            Form1 f = Start(Folder(PCL6045), "PCL6045BL_PPC");
            accessPulseGenelator pg = f.hPulGen;
            int tag = AddStep(f);
            ComboBox mode = Get<ComboBox>(f, "cb_OpeMode");
            foreach (Form1.CmbObject o in mode.Items)
                if ((int)o.Key == 9) mode.SelectedItem = o;                 // multiple operations
            int block = f.COMM[tag, 3] - 1;
            int[] ms = { 0, 100, 300, 400, 500, 600, 800, 1000 }, pps = { 0, 2000, 2000, 0, 0, 3000, 3000, 0 };
            for (int i = 0; i < ms.Length; i++)
            {
                f.PointValue[block, 0, i, 0] = ms[i];
                f.PointValue[block, 0, i, 1] = pps[i];
            }
            f.InBlockCnt[block, 0] = ms.Length;
            AddStep(f, 0, 3);                                                   // a step after it to pause at
            var seen = new System.Collections.Generic.SortedDictionary<int, string>();   // by the step paused at
            f.stepExeToolStripMenuItem.PerformClick();
            using (var t = new Timer { Interval = 50 })
            {
                t.Tick += (s, e) =>
                {
                    int row = Get<int>(f, "BreakRow");
                    if (!f.bt_start.Enabled || row < 0) return;                 // not paused
                    pg.Read_REG(pg.CT[0]);
                    pg.Read_REG(pg.CT[2]);
                    seen[row] = pg.REGD[0, pg.CT[0]] + "/" + pg.REGD[0, pg.CT[2]];
                    f.bt_start.PerformClick();                                  // next step
                };
                t.Start();
                f.bt_start.Focus();
                f.bt_start.PerformClick();
            }
            Assert.Equal(3, seen.Count);
            Assert.Equal(new[] { "600/2000", "1050/3000" }, seen.Values.Skip(1));
            Stop(f);
        }

        // A PSPC4 flow whose steps use no axis (output ports X0 High, X1 Low, Y2 High,
        // then REG3 = 40, REG3 = REG3 + 25) runs to its end. The hardware setting makes ports 0
        // and 1 outputs as well (RENV1 0xD502). A run still going after 5 s is stopped as a user
        // would.
        [Fact]
        public void RunsAPspc4FlowWithoutMotionToItsEnd()
        {
            string dir = Folder(PSPC4), ini = Path.Combine(dir, "OBROVIK", "ZENRALIX_USER_EV.ini");
            var latin = System.Text.Encoding.GetEncoding(28591);
            File.WriteAllText(ini, File.ReadAllText(ini, latin).Replace("\n53250\n", "\n54530\n"), latin);
            Form1 f = Start(dir, "GARVIRIO PSPC4-USER-EV SPI");
            AddStep(f, 4);
            ComboBox oth = Get<ComboBox>(f, "cb_oth");
            foreach (Form1.CmbObject o in oth.Items)
                if ((int)o.Key == 4) oth.SelectedItem = o;                      // change the output port
            foreach (Control c in new Control[] { f.ck_X_use_0, f.l_X_level_0, f.ck_X_use_1, f.ck_Y_use_2, f.l_Y_level_2 })
            {
                Assert.True(c.Enabled);
                FormHelpers.Raise(c, "OnClick", EventArgs.Empty);
            }
            Assert.Equal(0x4431, f.COMM[Convert.ToInt32(f.FlowChart[0, 2].Tag), 1]);
            AddStep(f, 0, 3);
            Get<TextBox>(f, "t_RegNum").Text = "3";
            Get<TextBox>(f, "t_SubVal").Text = "40";                            // REG3 = 40
            AddStep(f, 0, 5);
            Get<ComboBox>(f, "cb_AddSub").SelectedIndex = 3;
            Get<TextBox>(f, "t_RegNum").Text = "3";
            Get<TextBox>(f, "t_subv").Text = "25";                              // REG3 = REG3 + 25
            bool stopped = false;
            using (var t = new Timer { Interval = 5000 })
            {
                t.Tick += (s, e) => { stopped = true; f.bt_FStop_sub(); };
                t.Start();
                f.bt_start.Focus();
                f.bt_start.PerformClick();
            }
            Assert.False(stopped);
            Assert.Equal(65, Get<ushort[]>(f, "REG")[3]);
            Assert.True(Logged(f, "STOP !!"));
            Stop(f);
        }

        // Runs a flow of two pattern steps (1234 and 100 pulses on X) to its end.
        static void RunTwoSteps(Form1 f)
        {
            AddStep(f);
            Get<TextBox>(f, "t_PRMV").Text = "1234";
            AddStep(f, 2, 3);
            Get<TextBox>(f, "t_PRMV").Text = "100";
            f.bt_start.Focus();
            f.bt_start.PerformClick();
            for (int i = 0; i < 20000 && !f.bt_start.Enabled; i++) Application.DoEvents();
            Assert.True(f.bt_start.Enabled);
        }

        [Fact]
        public void InitialisesAndUndoesTheHardwareSetting()
        {
            Form1 f = Start(Folder(PCL6045), "PCL6045BL_PPC");
            f.hPulGen.InitAxis = 1;
            Run(f, 1001);
            Assert.True(Logged(f, "RENV1_X = 00000002h"));
            Assert.True(Logged(f, "COMMAND_X = 18h"));
            Assert.Equal(FTD2XX_NET.FTDI.FT_STATUS.FT_OK, f.hPulGen.Read_REG(10));
            Assert.Equal(2u, f.hPulGen.REGD[0, 10]);                            // RENV1 is on the board
            Run(f, 1002);
            Assert.True(Logged(f, "COMMAND_X = 10h"));
            Stop(f);
        }

        [Fact]
        public void CounterWindowClearsReadsAndInches()
        {
            Form1 f = Start(Folder(PCL6125), "PCL6125-EB");
            accessPulseGenelator pg = f.hPulGen;
            typeof(Form1).GetMethod("CounterCheckCToolStripMenuItem_Click", Any).Invoke(f, new object[] { f, EventArgs.Empty });
            Form5 c = f.hCounter;
            Assert.True(pg.hCounter);
            pg.Write_REG_PileUp(1234, 1, (byte)pg.RegW[18]);                    // the board's counter
            pg.SendUsb();
            Run(f, 3020);
            Assert.Equal("1234", c.l_counter[0].Text);
            Run(f, 3000);
            Assert.Equal("0", c.l_counter[0].Text);
            c.t_step[0].Text = "50";
            c.t_speed[0].Text = "300";
            Run(f, 3010);
            Assert.True(f.bt_start.Enabled);
            Assert.Equal(FTD2XX_NET.FTDI.FT_STATUS.FT_OK, pg.Read_REG(pg.CT[0]));
            Assert.Equal(50u, pg.REGD[0, pg.CT[0]]);                            // the step went out
            c.Close();
            Stop(f);
        }

        // The forced-excitation window's "-" of X: one pulse, positioning, the other direction.
        [Fact]
        public void ForcedExcitationInchesOnePulse()
        {
            Form1 f = Start(Folder(PCL6125), "PCL6125-EB");
            accessPulseGenelator pg = f.hPulGen;
            typeof(Form1).GetMethod("ForcedExcitationControlToolStripMenuItem_Click", Any).Invoke(f, new object[] { f, EventArgs.Empty });
            Form6 x = Get<Form6>(f, "hExcitation");
            x.Controls.OfType<Button>().First(b => b.Text == "-").PerformClick();
            Pump(f);
            Assert.Equal(FTD2XX_NET.FTDI.FT_STATUS.FT_OK, pg.Read_REG(pg.CT[0]));
            Assert.Equal(1u, pg.REGD[0, pg.CT[0]]);                             // RMV
            Assert.Equal(FTD2XX_NET.FTDI.FT_STATUS.FT_OK, pg.Read_REG(pg.CT[7]));
            Assert.Equal(0x49u, pg.REGD[0, pg.CT[7]]);                          // RMD
            x.Close();
            Stop(f);
        }

        [Fact]
        public void ShowsTheStatusOfTheLSI()
        {
            Form1 f = Start(Folder(PCD4641), "PCD4641-EV");
            typeof(Form1).GetMethod("Menu_StatusOfLSI_Click", Any).Invoke(f, new object[] { f, EventArgs.Empty });
            string s = f.hGeneralPurpose.l_status.Text;
            Assert.Contains("X-axis", s);
            Assert.Contains("RSTS = 00000000h", s);
            Assert.Contains("Stop", s);
            Stop(f);
        }

        // With no USB unit attached, the UART unit's entry scans for it over Bluetooth LE from the
        // start: the unit is listed, chosen, connected and names its chip. With no unit in range,
        // choosing the entry and connecting ends in the code's own not-found messages.
        [Theory]
        [InlineData(null)]
        [InlineData("none")]
        public void ReachesTheUartUnitOverBluetooth(string unit)
        {
            Environment.SetEnvironmentVariable("BLE_UNIT", unit);
            string shown = "";
            Form1 f = null;
            Timer t = Answer(text => shown += text);
            try
            {
                f = Start(Folder(new[] { "よせる君-A", "ZENRALIX_I2C.exe", "ZENRALIX_USER_EV.ini", "よせる君", "4" }), "none");
                Settle(f);
                if (unit == "none")
                {
                    Get<ComboBox>(f, "cb_SelHardWare").SelectedIndex = 0;
                    typeof(Form1).GetMethod("p_UsbState_Click", Any).Invoke(f, new object[] { f, EventArgs.Empty });
                    Settle(f);
                }
            }
            finally
            {
                t.Dispose();
                Environment.SetEnvironmentVariable("BLE_UNIT", null);
            }
            if (unit == "none")
            {
                Assert.Contains("Bluetooth", shown);
                Assert.Contains("「よせる君」が見つかりません。", shown);
                Assert.False(f.FTDI_on);
            }
            else
            {
                Assert.Equal("よせる君_01", shown);
                Assert.Equal(11, f.BLE_Stage);
                Assert.True(f.FTDI_on);
                Assert.Equal("accessPulseGenelator_PSPC4_UART", f.hPulGen.GetType().Name);
                Assert.Equal(FTD2XX_NET.FTDI.FT_STATUS.FT_OK, f.hPulGen.Read_STATUS());
                Assert.Equal(4u, f.hPulGen.MSTS[0] & 7);                        // stopped
                // A run over Bluetooth is started by the timer; it has ended when the flow is undone.
                AddStep(f);
                Get<TextBox>(f, "t_PRMV").Text = "1234";
                AddStep(f, 2, 3);
                Get<TextBox>(f, "t_PRMV").Text = "100";
                f.bt_start.PerformClick();
                for (int i = 0; i < 20000 && !Logged(f, "-- Undo"); i++) Application.DoEvents();
                Assert.True(f.bt_start.Enabled);
                Assert.Equal(1334, f.hPulGen.Counter[0]);                      // both steps ran
            }
            Stop(f);
        }

        // Over Bluetooth the step alone (実行) is started by the timer: the hardware setting
        // ("-- Initial") and then the step's registers are written, and the step ends. A step
        // still waiting for the timer after 10 s is let go, so that a hang fails here.
        [Fact]
        public void RunsAStepAloneOverBluetooth()
        {
            Timer t = Answer(text => { });
            Form1 f = Start(Folder(new[] { "よせる君-A", "ZENRALIX_I2C.exe", "ZENRALIX_USER_EV.ini", "よせる君", "4" }), "none");
            Settle(f);
            t.Dispose();
            Assert.Equal(11, f.BLE_Stage);
            AddStep(f);
            Get<TextBox>(f, "t_PRMV").Text = "1234";
            using (var w = new Timer { Interval = 10000 })
            {
                w.Tick += (s, e) => { w.Stop(); f.TimerFlag = 0; };
                w.Start();
                f.b_go.PerformClick();
                for (int i = 0; i < 20000 && !Logged(f, "-- Undo"); i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(1);
                }
            }
            Assert.True(Logged(f, "-- Initial"));
            Assert.True(Logged(f, "PRMV = 000004D2h"));
            Assert.True(f.b_go.Enabled);
            Stop(f);
        }

        // A UART-unit flow with a Japanese label, saved and dropped back on the window, loads as it
        // was saved, with no device-type prompt: the unit's name and the label read back.
        [Fact]
        public void SavesAFlowWithJapaneseTextAndLoadsItBack()
        {
            Form1 f = Start(Folder(new[] { "よせる君-A", "ZENRALIX_I2C.exe", "ZENRALIX_USER_EV.ini", "よせる君", "4" }), "よせる君");
            string pcl = Path.Combine(Directory.GetCurrentDirectory(), "flow.pcl");
            AddStep(f);
            Get<TextBox>(f, "t_label").Text = "開始";
            Assert.Equal(0, typeof(Form1).GetMethod("SaveFile", Any).Invoke(f, new object[] { pcl }));
            f.ModifyF = 0;
            string shown = "";
            Timer t = Answer(text => shown += text);
            FormHelpers.Raise(f, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { pcl }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            t.Dispose();
            Assert.Equal("", shown);
            Assert.Equal("開始", f.LABEL_S[Convert.ToInt32(f.FlowChart[0, 2].Tag)]);
            Stop(f);
        }

        // Answers what the code asks while it runs: the first unit of a device list is chosen, a
        // message is read and closed (No where it asks).
        static Timer Answer(Action<string> seen)
        {
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal);
                if (d is Form8 list)
                {
                    list.lb_sel.SelectedIndex = 0;
                    seen(list.lb_sel.Text);
                    list.bt_select.PerformClick();
                }
                else if (d != null && d.GetType().Name == "MessageBoxForm")
                {
                    seen((string)d.GetType().GetField("msgbox_text", Any).GetValue(d));
                    d.DialogResult = DialogResult.No;
                    d.Close();
                }
            };
            t.Start();
            return t;
        }

        // Behind the WIFI edition flag (set here), with no USB board, the PSPC4_Wifi entry looks for
        // its network through netsh wlan (the stand-in, put first on the PATH here), connects over
        // UDP to the Wi-Fi board stand-in started here on this machine, reads its version, and
        // downloads and runs a flow of two steps (as it does with "Do not highlight" on), whose
        // pulses the counter window then reads back; with a breakpoint on the second step the run
        // holds there, the counter window showing the first step's pulses, until the stop button
        // ends it. With "Do not highlight" off the PC runs the flow itself, and STOP (shown at once
        // by its option) ends it at the breakpoint; a step that it runs behind an output port change
        // writes its registers. Closing puts the PC back on its earlier network.
        // With the network not in sight the code says that the target is not found.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ReachesTheWifiBoardThroughItsNetwork(bool inSight)
        {
            string dir = Folder(new[] { "PSPC4_Wifi", "ZENRALIX_I2C.exe", "ZENRALIX_USER_EV.ini", "PSPC4_Wifi_01", "4" });
            File.WriteAllText(Path.Combine(dir, "MP_Builder.ini"), "B\r\nH\r\n1\r\n1\r\n1\r\n1\r\n100\r\n100\r\n100\r\n100\r\nWi-Fi address = 127.0.0.1\r\n");
            string wlan = Path.Combine(dir, "wlan");
            File.WriteAllText(wlan, "network HomeNet\n" + (inSight ? "network PSPC4_Wifi_01\n" : "") + "profile HomeNet\nprofile PSPC4_Wifi_01\nconnected HomeNet\n");
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Repo(), "stubs", "netsh") + Path.PathSeparator + path);
            Environment.SetEnvironmentVariable("NETSH_WLAN", wlan);
            var board = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono", "\"" + Path.Combine(Repo(), "bin", "WifiBoard.exe") + "\" 60") { UseShellExecute = false, RedirectStandardOutput = true });
            string shown = "";
            Timer t = Answer(text => shown += text);
            try
            {
                board.StandardOutput.ReadLine();                                    // listening
                Form1 f = Start(dir, "none");
                f.Wifi_Version = true;
                Get<ComboBox>(f, "cb_SelHardWare").SelectedIndex = 0;
                typeof(Form1).GetMethod("p_UsbState_Click", Any).Invoke(f, new object[] { f, EventArgs.Empty });
                Assert.Equal(inSight, f.Wifi_on);
                if (inSight)
                {
                    Assert.Equal(0x0100, f.WifiVer);
                    Assert.Contains("connected PSPC4_Wifi_01", File.ReadAllText(wlan));
                    f.DoNotHighlight.PerformClick();
                    typeof(Form1).GetMethod("CounterCheckCToolStripMenuItem_Click", Any).Invoke(f, new object[] { f, EventArgs.Empty });
                    RunTwoSteps(f);
                    Assert.True(Logged(f, "END of frow color"));
                    Assert.Equal("1334", f.hCounter.l_counter[0].Text);
                    f.Debug[Convert.ToInt32(f.FlowChart[0, 4].Tag)] = 1;               // a breakpoint on the second step
                    string held = null;
                    var b = new Timer { Interval = 50 };
                    b.Tick += (s, e) =>
                    {
                        if (held == null && f.BreakWifi == 1) { held = f.hCounter.l_counter[0].Text; Get<Button>(f, "bt_FStop").PerformClick(); }
                    };
                    b.Start();
                    f.bt_start.PerformClick();                                          // returns when the run has ended
                    b.Dispose();
                    Assert.Equal("2568", held);                                         // the first step has run again
                    Assert.Equal(-1, f.WifiStart);
                    Get<ToolStripMenuItem>(f, "StopButtonEnabled").PerformClick();     // STOP shows at once
                    Assert.True(Get<Button>(f, "bt_stop").Visible);
                    f.DoNotHighlight.PerformClick();                                    // the PC runs the flow
                    bool stopped = false, late = false;
                    b = new Timer { Interval = 50 };
                    b.Tick += (s, e) =>
                    {
                        if (!stopped && f.bt_start.Enabled && f.TimerFlag == 3020) { stopped = true; Get<Button>(f, "bt_stop").PerformClick(); }
                    };
                    b.Start();
                    // Should STOP leave the run waiting, this frees it after 10 s, so that the test fails.
                    var w = new System.Threading.Timer(x => { late = true; f.WifiStart = -1; f.ThreadRunning = true; f.TimerFlag = 0; }, null, 10000, -1);
                    f.bt_start.PerformClick();
                    b.Dispose();
                    w.Dispose();
                    Assert.True(stopped);                                               // it held at the breakpoint
                    Assert.False(late);                                                 // STOP ended the held run
                    Assert.True(f.bt_start.Enabled);
                    Assert.Equal(0, f.TimerFlag);
                    // A step run by the PC behind an output port change still writes its registers.
                    f.PortComSet[0] = 1;
                    f.PortOutputChangeFlag = true;
                    int wait = 0;
                    f.hPulGen.OneSetExecute(f, 0, Convert.ToInt32(f.FlowChart[0, 4].Tag), ref wait);
                    f.hPulGen.Read_REG(f.hPulGen.CT[0]);
                    Assert.Equal(100u, f.hPulGen.REGD[0, f.hPulGen.CT[0]]);
                    typeof(Form1).GetMethod("p_UsbState_Click", Any).Invoke(f, new object[] { f, EventArgs.Empty });
                    Assert.False(f.Wifi_on);
                }
                else
                {
                    Assert.Contains("ターゲットが見つかりません。", shown);
                }
                Assert.Contains("connected HomeNet", File.ReadAllText(wlan));
                Stop(f);
            }
            finally
            {
                t.Dispose();
                board.Kill();
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("NETSH_WLAN", null);
            }
        }

        // Lets a Bluetooth scan run until it is connected or over.
        static void Settle(Form1 f)
        {
            for (int i = 0; i < 3000 && f.BLE_Stage != 11 && f.BLE_Stage != 0; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(1);
            }
        }

        // Over the UART (the custom-order unit) the board CPU names its chip; MP_Builder then
        // drives it through that chip's class. The frames carry a length and two sums; a 0xFC
        // answer makes the code send the frame again.
        [Theory]
        [InlineData("よせる君 PCL6145", "accessPulseGenelator", 4)]
        [InlineData("よせる君 PCD4621", "accessPulseGenelator_PCD46x1", 2)]
        [InlineData("よせる君", "accessPulseGenelator_PSPC4_UART", 4)]
        public void IdentifiesTheChipOverTheUart(string board, string cls, int axes)
        {
            Form1 f = Start(Folder(new[] { "よせる君-A", "ZENRALIX_I2C.exe", "ZENRALIX_USER_EV.ini", board, "4" }), board);
            Assert.True(f.FTDI_on);
            Assert.Equal(cls, f.hPulGen.GetType().Name);
            Assert.Equal(axes, f.hPulGen.AxisConts);
            Assert.Equal(100, f.hPulGen.BusType);
            Assert.Equal(FTD2XX_NET.FTDI.FT_STATUS.FT_OK, f.hPulGen.Read_STATUS());
            Assert.Equal(4u, f.hPulGen.MSTS[0] & 7);                            // stopped
            // A frame with a wrong sum is answered 0xFC; the next request reads that answer first.
            f.hFTDI.LSI_Write(new byte[] { 3, 1, 2, 3 }, 4);
            Assert.Equal(FTD2XX_NET.FTDI.FT_STATUS.FT_OK, f.hPulGen.Read_STATUS());
            Assert.Equal(4u, f.hPulGen.MSTS[0] & 7);
            // With the cable pulled no status comes: a wait does not take the axes as stopped.
            f.hFTDI.LSI_Close();
            int grade = 0;
            Assert.False(f.hPulGen.WaitStopMotion(1, 1, false, ref grade, true, 0, 0));
            Stop(f);
        }

        // On the UART unit (the shipped entry, its product line naming the chip) the flow is
        // downloaded to its CPU and run there; the counter window then reads the run's pulses from
        // the chip's counter register. A breakpoint holds the run until the stop button ends it;
        // the first step has run again (on the PCD4641 from the counter value of its hardware
        // setting, RCUN, written at each start). Clear X zeroes X's count on the chosen device,
        // not Y's, and inching X on the idle unit shows the count that it reads. With the cable
        // pulled the flow can't be sent; after the message the window is ready for a start.
        [Theory]
        [InlineData(" PCL6145", "2568")]
        [InlineData(" PCD4641", "1234")]
        [InlineData("", "2568")]
        public void RunsAFlowOnTheUartUnit(string chip, string again)
        {
            string dir = Folder();
            byte[] unit = File.ReadAllBytes(Path.Combine(Repo(), "005_MPBuilder", "data", "OBROVIK", "UART_unit.hard"));
            int end = -1;
            for (int i = 0; i < 4; i++) end = Array.IndexOf(unit, (byte)'\r', end + 1);       // the product line's end
            File.WriteAllBytes(Path.Combine(dir, "OBROVIK", "UART_unit.hard"), unit.Take(end).Concat(System.Text.Encoding.ASCII.GetBytes(chip)).Concat(unit.Skip(end)).ToArray());
            Form1 f = Start(dir, "よせる君" + chip);
            typeof(Form1).GetMethod("CounterCheckCToolStripMenuItem_Click", Any).Invoke(f, new object[] { f, EventArgs.Empty });
            AddStep(f);
            Get<TextBox>(f, "t_PRMV").Text = "1234";
            int tag = AddStep(f, 2, 3);
            Get<TextBox>(f, "t_PRMV").Text = "100";
            typeof(Form1).GetMethod("L_SelAxis_X_Click", Any).Invoke(f, new object[] { Get<Label>(f, "l_SelAxis_Y"), EventArgs.Empty });
            FormHelpers.Raise(Get<CheckBox>(f, "cb_use"), "OnClick", EventArgs.Empty);     // Y moves too
            Get<TextBox>(f, "t_PRMV").Text = "900";
            Assert.Equal(0, f.ErrorType[tag]);
            f.bt_start.PerformClick();                                          // returns when the run has ended
            Assert.True(f.bt_start.Enabled);
            Assert.Equal("1334", f.hCounter.l_counter[0].Text);                // both steps ran
            f.Debug[tag] = 1;                                                   // a breakpoint on the second step
            bool held = false;
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                held = f.BreakWifi == 1;
                if (held) { t.Stop(); Get<Button>(f, "bt_FStop").PerformClick(); }     // the unit shows no Stop button, only this one
            };
            t.Start();
            f.bt_start.PerformClick();
            t.Dispose();
            Assert.True(held);
            Assert.Equal(-1, f.WifiStart);
            Assert.Equal(again, f.hCounter.l_counter[0].Text);                 // not the second step
            string y = f.hCounter.l_counter[1].Text;
            f.cb_DevSelNum.SelectedIndex = 1;
            Run(f, 3000);                                                       // Clear X of device 1
            f.cb_DevSelNum.SelectedIndex = 0;
            Run(f, 3020);                                                       // Read counters
            Assert.Equal(again, f.hCounter.l_counter[0].Text);
            Run(f, 3000);                                                       // Clear X
            Run(f, 3020);
            Assert.Equal("0", f.hCounter.l_counter[0].Text);
            Assert.Equal(y, f.hCounter.l_counter[1].Text);
            f.hCounter.t_step[0].Text = "50";
            f.hCounter.t_speed[0].Text = "300";
            Run(f, 3010);                                                       // Inch X
            Assert.Equal("0", f.hCounter.l_counter[0].Text);
            f.hFTDI.LSI_Close();
            string shown = "";
            using (Timer a = Answer(text => shown += text + "|"))
                f.bt_start.PerformClick();
            Assert.Contains("Data transfer failed", shown);
            Assert.True(f.FlowChart.Enabled);
            Assert.True(f.stepExeToolStripMenuItem.Enabled);
            Stop(f);
        }
    }
}
