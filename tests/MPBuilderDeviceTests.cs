using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MP_Builder;
using Xunit;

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
            Stop(f);
        }

        [Fact]
        public void RunsAFlowStepAndTheFlowOnTheBoard()
        {
            Form1 f = Start(Folder(PCL6125), "PCL6125-EB");
            accessPulseGenelator pg = f.hPulGen;
            int tag = AddPattern(f);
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
            Stop(f);
        }

        [Fact]
        public void WorksOutTheRegistersFromSpeedsAndTimes()
        {
            Form1 f = Start(Folder(PCL6125), "PCL6125-EB");
            int tag = AddPattern(f);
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
        }

        // Drops a pattern step on the flow's separator row and selects it (as the tool box does).
        static int AddPattern(Form1 f, int row = 1)
        {
            Type t = typeof(Form1);
            t.GetField("dg_mouse", Any).SetValue(f, 10);
            t.GetField("cusel", Any).SetValue(f, 2);
            var args = new DataGridViewCellMouseEventArgs(1, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            t.GetMethod("FlowChart_CellMouseUp", Any).Invoke(f, new object[] { f.FlowChart, args });
            t.GetField("dg_mouse", Any).SetValue(f, 1);
            t.GetField("RowIndexWork", Any).SetValue(f, row + 1);
            args = new DataGridViewCellMouseEventArgs(1, row + 1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            t.GetMethod("FlowChart_CellMouseClick", Any).Invoke(f, new object[] { f.FlowChart, args });
            return Convert.ToInt32(f.FlowChart[0, row + 1].Tag);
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
            Stop(f);
        }

        // On the UART unit the flow is downloaded to its CPU and run there; a breakpoint holds the
        // run until the stop button ends it.
        [Theory]
        [InlineData("よせる君 PCL6145")]
        [InlineData("よせる君 PCD4641")]
        [InlineData("よせる君")]
        public void RunsAFlowOnTheUartUnit(string board)
        {
            Form1 f = Start(Folder(new[] { "よせる君-A", "ZENRALIX_I2C.exe", "ZENRALIX_USER_EV.ini", board, "4" }), board);
            AddPattern(f);
            Get<TextBox>(f, "t_PRMV").Text = "1234";
            int tag = AddPattern(f, 3);
            Get<TextBox>(f, "t_PRMV").Text = "100";
            Assert.Equal(0, f.ErrorType[tag]);
            f.bt_start.PerformClick();                                          // returns when the run has ended
            Assert.True(f.bt_start.Enabled);
            Assert.Equal(1334, f.hPulGen.Counter[0]);                          // both steps ran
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
            Assert.Equal(1334 + 1234, f.hPulGen.Counter[0]);                   // the first step ran, not the second
            Stop(f);
        }
    }
}
