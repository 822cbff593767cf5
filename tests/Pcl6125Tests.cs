/*
 * Drives the register monitor formMain inside the test process, on a board that reads back what
 * was written. The constructor copies the shipped files from the build output into a folder of its
 * own and makes it the current directory; Dispose restores the old directory and deletes the
 * folder. Open shows the form and stops timer1, so each test runs the periodic work itself through
 * Tick. Most tests pick a register by double-clicking its address label, fill the code and data
 * boxes, press Execute (MM30_00), check the pending CommFlag, RCom and WriteDx, then Tick and
 * expect CommFlag back at 0.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PCL6125_EB;
using Xunit;
using static Tests.FormHelpers;

namespace Tests
{
    // PCL6125_EB.exe's register monitor, started on the FTDI stand-in (an idle board that reads back what was written).
    public class Pcl6125Tests : IDisposable
    {
        /// <summary>
        /// Only instance members are searched, unlike the helper of the other test class.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own folder and ini.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "pcl6125_" + Guid.NewGuid().ToString("N"));
        readonly string oldDir = Environment.CurrentDirectory;

        // A folder holding the program's shipped ini, menu text and images.
        public Pcl6125Tests()
        {
            Directory.CreateDirectory(dir);
            // These come from the build output, so they must be copied there next to the test
            // assembly.
            foreach (string f in new[] { "PCL6125_EB.ini", "PCL6125_EB_menu_text.ini", "p_l.png", "p_s.png", "p_c.png" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(dir, f));
            // formMain reads its ini, menu text and images from the current directory, and the ini
            // it writes on Close is read back by the next Open
            // (CloseWritesTheIniTheNextStartReads).
            Environment.CurrentDirectory = dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDir;
            // The recursive delete also removes the ini that formMain writes when it closes.
            Directory.Delete(dir, true);
        }

        // Starts the program from that folder (run under Mono with MONO_IOMAP=all, as the program is).
        static formMain Open()
        {
            var fm = new formMain();
            fm.Show();
            // Stopping the timer makes the ticks happen only where a test calls Tick, so every
            // register read and write happens at a known point.
            F<Timer>(fm, "timer1").Stop();   // the tests run the ticks themselves
            return fm;
        }

        static T F<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);
        static void Tick(formMain fm) => Raise(F<Timer>(fm, "timer1"), "OnTick", EventArgs.Empty);
        /// <summary>
        /// A label's Tag is the axis times 100 plus the register index: "4" is X register 4, "103"
        /// is Y register 3 and "144" is Y register 44, as Base_Y[44] shows in
        /// CloseWritesTheIniTheNextStartReads.
        /// </summary>
        static Label Adr(formMain fm, string tag) => fm.Controls.OfType<Label>().First(l => (string)l.Tag == tag);
        static void DoubleClick(formMain fm, string tag) => Raise(Adr(fm, tag), "OnDoubleClick", EventArgs.Empty);
        /// <summary>
        /// A right-button press on an address label toggles that register's radix.
        /// </summary>
        static void RightClick(formMain fm, string tag) =>
            Raise(Adr(fm, tag), "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
        static void Menu(formMain fm, string name) => F<ToolStripMenuItem>(fm, name).PerformClick();

        [Fact]
        public void MonitorReadsBothAxesAndShowsEachInItsRadix()
        {
            var fm = Open();
            DoubleClick(fm, "4");                            // RFL of X, written as 4D2h
            F<TextBox>(fm, "data_tx").Text = "4D2";
            F<Button>(fm, "MM30_00").PerformClick();
            // RegV_Y[4] is set by hand, yet after the tick it reads 0, because the tick reloads Y
            // from the board. Base_X[4] = 1 shows X register 4 in decimal, so 4D2h appears as
            // 1234.
            fm.RegV_Y[4] = 0x1234; fm.Base_X[4] = 1;
            Tick(fm);
            Assert.Equal("1234", F<Control[]>(fm, "Reg_X")[4].Text);
            Assert.Equal("0000", F<Control[]>(fm, "Reg_Y")[4].Text);
            fm.Close();
        }

        [Fact]
        public void DoubleClickSelectsRegisterAndRightClickTogglesItsRadix()
        {
            var fm = Open();
            DoubleClick(fm, "103");                          // PRMV of Y
            // Double-clicking fills the Y selection and the write code, ticks cb_Y and highlights
            // the register.
            Assert.Equal("02", F<TextBox>(fm, "sel_t").Text);
            Assert.Equal("80", F<TextBox>(fm, "com_t").Text);
            Assert.True(F<CheckBox>(fm, "cb_Y").Checked);
            Assert.Equal(Color.Yellow, F<Control[]>(fm, "Reg_Y")[3].BackColor);
            // In decimal the signed PRMV shows 0xFFFFFFFE as -2.
            fm.RegV_Y[3] = 0xFFFFFFFE;
            RightClick(fm, "103");
            Assert.Equal(1, fm.Base_Y[3]);
            Assert.Equal("-2", F<Control[]>(fm, "Reg_Y")[3].Text);   // PRMV is signed
            fm.Close();
        }

        [Fact]
        public void ExecuteHandsRegisterWritesCommandsStatusAndPortToTheTimer()
        {
            var fm = Open();
            DoubleClick(fm, "3");                            // PRMV of X
            F<TextBox>(fm, "data_tx").Text = "12AB";
            F<Button>(fm, "MM30_00").PerformClick();
            // Execute only queues the write: CommFlag 1 with RCom and WriteDx, and the tick
            // carries it out and clears the flag.
            Assert.Equal(1, fm.CommFlag);
            Assert.Equal(0x80, fm.RCom);
            Assert.Equal(0x12AB, fm.WriteDx);
            Tick(fm);
            Assert.Equal(0, fm.CommFlag);

            F<TextBox>(fm, "com_t").Text = "53";
            // A code typed into com_t that carries no data disables the data box.
            Assert.False(F<TextBox>(fm, "data_tx").Enabled);
            foreach (string sel in new[] { "01", "03", "11", "21", "31" })   // command, both axes, status 0, port, status 1
            {
                F<TextBox>(fm, "sel_t").Text = sel;
                F<Button>(fm, "MM30_00").PerformClick();
                Assert.Equal(1, fm.CommFlag);
                Tick(fm);
                Assert.Equal(0, fm.CommFlag);
                Assert.Equal("FT_OK", fm.ftStatus.ToString());
            }
            fm.Close();
        }

        [Fact]
        public void RegisterWriteFramesCarryDeviceAxisCodeAndDataMsbFirst()
        {
            var fm = Open();
            fm.hAPCL.Write_twoREG(0x12AB, -2, 0x43, 0x80);
            // Two frames are expected back to back, one per value: 0x12AB, and -2 as its 32-bit
            // two's complement FF FF FF FE, each most significant byte first.
            Assert.Equal(new byte[] { 0x80, 0x00, 0x1B, 0x11, 0x05, 0x00, 0x41, 0x80, 0x00, 0x00, 0x12, 0xAB, 0x80, 0x18, 0x1B,
                                      0x80, 0x00, 0x1B, 0x11, 0x05, 0x00, 0x42, 0x80, 0xFF, 0xFF, 0xFF, 0xFE, 0x80, 0x18, 0x1B },
                fm.hAPCL.PileUpBuffer.Take(30));
            fm.Close();
        }

        [Fact]
        public void DecimalDataPastThe32BitRangeIsRefused()
        {
            var fm = Open();
            // The right click switches register 3 to decimal, which base_lx shows as "d" once the
            // register is selected.
            RightClick(fm, "3");
            Raise(Adr(fm, "3"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            DoubleClick(fm, "3");
            var tx = F<TextBox>(fm, "data_tx");
            Assert.Equal("d", F<Label>(fm, "base_lx").Text);
            foreach (var key in new[] { Keys.D8, Keys.D7 })
            {
                // Nine digits with the caret at the end; a tenth digit makes 2147483648, one past
                // int.MaxValue, which is refused by setting Handled. 2147483647 fits exactly.
                tx.Text = "214748364";
                tx.SelectionStart = 9;
                Raise(tx, "OnKeyDown", new KeyEventArgs(Keys.Home));   // a key with no KeyPress
                Raise(tx, "OnKeyDown", new KeyEventArgs(key));
                var press = new KeyPressEventArgs((char)key);
                Raise(tx, "OnKeyPress", press);
                Assert.Equal(key == Keys.D8, press.Handled);   // 2147483648 does not fit, 2147483647 does
            }
            fm.Close();
        }

        [Fact]
        public void BitFieldDialogsWriteTheValueTheirControlsMake()
        {
            var fm = Open();
            Menu(fm, "MM01_11");                                            // RENV4
            fm.hRenv4.cb_l3t.SelectedIndex = 5;
            fm.hRenv4.ck_l4md.Checked = true;
            fm.hRenv4.bt_set.PerformClick();
            // The bit-field dialog's Set queues RENV4's write code and assembled value like
            // Execute does, and shows the value as eight hex digits.
            Assert.Equal((0x9f, 0x2005, 1), (fm.RCom, fm.WriteDx, fm.CommFlag));
            Assert.Equal("00002005", fm.hRenv4.l_renv4.Text);

            Menu(fm, "MM01_12");                                            // RIRQ, Y axis
            fm.hRirq.rb_y.Checked = true;
            fm.hRirq.ck_irl4.Checked = true;
            fm.hRirq.bt_set.PerformClick();
            // With the Y option ticked, the value goes to WriteDy and JSel's low two bits select
            // Y.
            Assert.Equal((0xac, 0x20000, 2), (fm.RCom, fm.WriteDy, fm.JSel & 3));

            Menu(fm, "MM01_13");                                            // PRMG from the magnification
            fm.hRmg.t_rmg.Text = "4";
            fm.hRmg.bt_set.PerformClick();
            Assert.Equal((0x85, 299), (fm.RCom, fm.WriteDx));

            Menu(fm, "MM01_08");                                            // RENV1, one check a bit
            fm.hRenv1.ck[3].Checked = true;
            fm.hRenv1.bt_set.PerformClick();
            // One check box per bit: ck[3] alone gives 1 << 3 = 8.
            Assert.Equal((0x9c, 8), (fm.RCom, fm.WriteDx));
            Tick(fm);
            Assert.Equal(0, fm.CommFlag);
            fm.Close();
        }

        // The bit-setting dialog follows the code typed in com_t, not the register chosen before.
        [Fact]
        public void BitSettingOpensTheDialogOfTheCodeTypedLast()
        {
            var fm = Open();
            DoubleClick(fm, "24");                           // RENV1
            F<TextBox>(fm, "com_t").Text = "87";             // PRMD
            F<Button>(fm, "MM30_01").PerformClick();
            // Only the dialog of the code typed last is opened: PRMD's, with register number 17,
            // while hRenv1 stays null.
            Assert.Null(fm.hRenv1);
            Assert.Equal(17, fm.hRmd.RegNum);
            fm.Close();
        }

        [Fact]
        public void StatusWindowsLightTheSetBits()
        {
            var fm = Open();
            foreach (string m in new[] { "MM01_01", "MM01_03", "MM01_04", "MM01_05", "MM01_06" }) Menu(fm, m);
            fm.RegV_X[0] = 0x4; fm.RegV_Y[39] = 0x1; fm.RegV_Y[43] = 1500;
            fm.Form2_LED_set(); fm.Form5_LED_set(); fm.Form6_set();
            // LED labels are found by their bit text, and sorting by Top gives one label per row,
            // so row 0 and row 1 are separate registers or axes.
            Label Led(Form f, string bit, int row) => f.Controls.OfType<Label>().Where(l => l.Text == bit).OrderBy(l => l.Top).ElementAt(row);
            Assert.Equal(Color.Red, Led(fm.hStatus, "2", 0).BackColor);
            Assert.Equal(Color.Gray, Led(fm.hStatus, "2", 1).BackColor);
            Assert.Equal(Color.Red, Led(fm.hRist, "0", 1).BackColor);
            // The speed window shows register 43 of Y in decimal.
            Assert.Equal("1500", fm.hRspd.t_spdY.Text);
            fm.Close();
        }

        [Fact]
        public void SpeedControlStartsAndStopsEachAxis()
        {
            var fm = Open();
            Menu(fm, "MM01_14");
            var x = fm.hSpCntX;
            x.t_rmv.Text = "500"; x.t_StartSpeed.Text = "100"; x.t_TopSpeed.Text = "1000"; x.t_UpTime.Text = "100"; x.t_DownTime.Text = "50";
            x.bt_exec.PerformClick();
            // Exec loads the move registers from the boxes and queues CommFlag 2 for the X start
            // command.
            Assert.Equal((2, 0x53), (fm.CommFlag, (int)x.RComX));
            Assert.Equal((500, 100, 1000, 1091, 545), (fm.reg_prmv, fm.reg_prfl, fm.reg_prfh, fm.reg_prur, fm.reg_prdr));
            Tick(fm);
            Assert.Equal(0, fm.CommFlag);

            var y = fm.hSpCntY;                              // FH not above FL: refused
            y.bt_exec.PerformClick();
            // Y is left at its defaults, whose top speed is not above the start speed, so nothing
            // is queued and the error label shows the matching menu text.
            Assert.Equal((0, fm.FormMenu[0, 13, 13]), (fm.CommFlag, y.l_ErrorC.Text));
            y.ck_const.Checked = true;
            Assert.False(y.t_TopSpeed.Enabled);
            y.t_StartSpeed.Text = "200";
            y.bt_exec.PerformClick();
            // With constant speed the top speed box is disabled and Y starts through CommFlag 3
            // and a different command.
            Assert.Equal((3, 0x50), (fm.CommFlag, (int)y.RComY));
            Tick(fm);
            y.bt_stop.PerformClick();
            // Stop queues a single-command write for Y: CommFlag 1, with JSel selecting the Y
            // axis.
            Assert.Equal((1, 0x4a, 2), (fm.CommFlag, (int)fm.RCom, fm.JSel & 3));
            Tick(fm);
            Assert.Equal(0, fm.CommFlag);
            // The ramp times follow each axis's RMD (not PRMD): its S-curve bit doubles them.
            foreach (uint[] r in new[] { fm.RegV_X, fm.RegV_Y })
            {
                // Both axes get identical registers, so their ramp times must match; PRMD (17) is
                // 0 and RMD (16) carries the bit that doubles the times.
                r[4] = 0; r[6] = 1000; r[8] = 99; r[10] = 0; r[16] = 0x400; r[17] = 0;
            }
            // Only changes marked in DataChangeX and DataChangeY are recalculated, so RMD's change
            // is flagged before Register_datachange runs.
            fm.DataChangeX = fm.DataChangeY = 0x80;                           // RMD changed
            fm.Register_datachange();
            Assert.Equal((21, 21), (fm.UpTimeX, fm.UpTimeY));
            fm.Close();
        }

        [Fact]
        public void LinearInterpolationStartsBothAxesOnEachPoint()
        {
            var fm = Open();
            Menu(fm, "MM01_15");
            var li = fm.hLinerI;
            li.t_x.Text = "1000"; li.t_y.Text = "500";
            li.bt_add.PerformClick();
            li.t_x.Text = "-200"; li.t_y.Text = "300";
            li.bt_add.PerformClick();
            li.bt_exe.PerformClick();
            // Exec queues the first point, with both axes written in one step (CommFlag 4).
            Assert.Equal(4, fm.CommFlag);
            Tick(fm);                                        // the board reads back what was written
            // After each point, register 19 of both axes holds the larger absolute move of that
            // point: 1000 for (1000, 500) and 300 for (-200, 300).
            Assert.Equal((1000u, 500u, 0x63u, 0x63u, 1000u, 1000u), (fm.RegV_X[3], fm.RegV_Y[3], fm.RegV_X[17], fm.RegV_Y[17], fm.RegV_X[19], fm.RegV_Y[19]));
            li.bt_next.PerformClick();
            Tick(fm);
            Assert.Equal((0, unchecked((uint)-200), 300u, 300u), (fm.CommFlag, fm.RegV_X[3], fm.RegV_Y[3], fm.RegV_X[19]));
            Assert.Contains("PRMV = -200\r\n", li.tb_code.Text);
            // The code box gains one start command per executed point, so two points give two
            // occurrences.
            Assert.Equal(2, li.tb_code.Text.Split(new[] { "STAUD (53h)" }, StringSplitOptions.None).Length - 1);
            fm.Close();
        }

        [Fact]
        public void CloseWritesTheIniTheNextStartReads()
        {
            var fm = Open();
            RightClick(fm, "5");
            RightClick(fm, "144");
            fm.Close();
            var again = Open();
            // Both toggled radixes come back after the restart, while X register 4, never toggled,
            // stays at 0.
            Assert.Equal((1, 1, 0), (again.Base_X[5], again.Base_Y[44], again.Base_X[4]));
            // Register 5 now shows in decimal, so its zero is a single "0".
            Assert.Equal("0", F<Control[]>(again, "Reg_X")[5].Text);
            again.Close();
        }
    }
}
