/*
 * Runs MP_Builder's report and export jobs in a temporary program folder. Start copies the menu
 * text and the GenelatSource tree, writes a PSPC4 or FMC32 board entry and opens Form1 with that
 * board chosen. Jobs are called through their handlers by reflection inside Answering, which
 * closes every message box and returns the captions so the outcome can be asserted. The FMC32
 * tests import a .dpg/.edt pair with Import before writing the ROM or exporting sources, and
 * output files are read as Shift_JIS. Stop closes the window so the next Start begins fresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using MP_Builder;
using Xunit;
using static Tests.FormHelpers;

namespace Tests
{
    // MP_Builder's report jobs: the origin-analysis report, the source exports and the FMC32
    // import and ROM write, started from a program folder as the user starts MP_Builder, with a
    // board entry written here. Message boxes are answered and their captions kept. Needs a
    // display.
    [Collection("MP_Builder window")]
    public class MPBuilderReportTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// The logs written here and the generated files read back use Shift_JIS.
        /// </summary>
        static readonly Encoding Sjis = Encoding.GetEncoding("shift_jis");

        static string Repo([CallerFilePath] string p = "") { return Path.GetDirectoryName(Path.GetDirectoryName(p)); }

        // A program folder with the shipped menu text and GenelatSource and one board: a PSPC4
        // with the board ini that 004_ZENRALIX ships, or an FMC32 (product "FMC32 board").
        static Form1 Start(bool fmc32)
        {
            string dir = Path.Combine(Path.GetTempPath(), "mpbr_" + Guid.NewGuid().ToString("N"));
            string obr = Path.Combine(dir, "OBROVIK");
            Directory.CreateDirectory(obr);
            string data = Path.Combine(Repo(), "005_MPBuilder", "data");
            File.Copy(Path.Combine(data, "menu_text.ini"), Path.Combine(dir, "menu_text.ini"));
            // The whole GenelatSource tree is copied with its relative paths, so a file at
            // data\GenelatSource\x lands at dir\GenelatSource\x.
            foreach (string f in Directory.GetFiles(Path.Combine(data, "GenelatSource"), "*", SearchOption.AllDirectories))
            {
                string to = dir + f.Substring(data.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            if (fmc32)
            {
                File.WriteAllLines(Path.Combine(obr, "fmc32.hard"), new[] { "FMC32", "-", "FMC32.ini", "FMC32 board", "1", "CPU", "19.6608" });
                // The FMC32 ini holds only its section header lines, with no register or command
                // rows.
                File.WriteAllLines(Path.Combine(obr, "FMC32.ini"), new[] { "#", "#", "# register", "# command", "# command-undo" });
            }
            else
            {
                File.Copy(Path.Combine(Repo(), "004_ZENRALIX", "data", "ZENRALIX_USER_EV.ini"), Path.Combine(obr, "ZENRALIX_USER_EV.ini"));
                File.WriteAllLines(Path.Combine(obr, "pspc4.hard"), new[] { "PSPC4-USER-EV", "ZENRALIX_I2C.exe", "ZENRALIX_USER_EV.ini",
                    "GARVIRIO PSPC4-USER-EV SPI", "4", "Timer function", "19.6608" });
            }
            // The variable carries the product name written in fmc32.hard, and the import test
            // expects FTDI_on with it; PSPC4 runs get none.
            Environment.SetEnvironmentVariable("FTD2XX_BOARD", fmc32 ? "FMC32 board" : "none");
            Directory.SetCurrentDirectory(dir);
            Form1 fm = new Form1();
            fm.Show();
            Application.DoEvents();
            ((ComboBox)Get(fm, "cb_SelHardWare")).SelectedIndex = 0;
            return fm;
        }

        static void Stop(Form1 f)
        {
            f.ModifyF = 0;
            f.Close();
            f.Dispose();
        }

        static object Get(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }
        static void Set(object o, string name, object v) { o.GetType().GetField(name, Any).SetValue(o, v); }
        static object Call(object o, string name, params object[] a) { return o.GetType().GetMethod(name, Any).Invoke(o, a); }
        /// <summary>
        /// Some handlers read their sender, so a named menu item field can be passed in place of
        /// the form; the export handler is given C# or C++ this way.
        /// </summary>
        static void Click(Form1 f, string handler, string item = null)
        {
            Call(f, handler, item == null ? (object)f : Get(f, item), EventArgs.Empty);
        }

        // Runs act while answering every message box it shows; returns their captions.
        static List<string> Answering(Action act)
        {
            List<string> captions = new List<string>();
            // A timer started before act ticks inside each modal box's loop, records the caption
            // and closes the box, so act can return. The timer is stopped in finally even if act
            // throws.
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                foreach (Form d in Application.OpenForms)
                    if (d.GetType().Name == "MessageBoxForm" && d.Visible) { captions.Add(d.Text); d.Close(); return; }
            };
            t.Start();
            try { act(); } finally { t.Stop(); }
            return captions;
        }

        static string Read(Form1 f, string file) { return File.ReadAllText(Path.Combine(f.CurDir, file), Sjis); }

        [Fact]
        public void OriginReportListsEachAxisAgainstTheTolerance()
        {
            Form1 f = Start(false);
            string log = Path.Combine(f.CurDir, "log");
            // Each log has a header, a name line, then for each axis an unindented axis number and
            // three indented values. Axis 0 is X, 1 is Y and 2 is Z, as the CSV rows below show.
            File.WriteAllText(Path.Combine(log, "log4excel_0000.log"),
                "  Motion Pattern Builder      [org.pcl]\r\n#\r\nfirst\r\n0\r\n 1000\r\n 998\r\n 2\r\n2\r\n 500\r\n 480\r\n 20\r\n", Sjis);
            File.WriteAllText(Path.Combine(log, "log4excel_0001.log"),
                "  Motion Pattern Builder      [org.pcl]\r\n#\r\nsecond\r\n1\r\n 300\r\n 0\r\n 0\r\n", Sjis);
            ((CheckBox)Get(f, "cb_excel_out")).Checked = true;
            // These fields are set as the log writer leaves them before the report runs.
            Set(f, "Log4ExcelWriterF", true);
            Set(f, "LogFileCounts", 1);
            // With a tolerance of 5 pulses, X's 998 against 1000 gives -2 and passes, while Z's
            // 480 against 500 gives -20 and does not.
            f.ToleranceValue = 5;
            Assert.Equal(new[] { "Information" }, Answering(() => Call(f, "OutPut_Org_Excel")));
            // No Excel can be started here: the report is the CSV, one row an axis.
            string[] csv = File.ReadAllLines(Path.Combine(log, "org_0000.csv"), Sjis);
            Assert.Contains("\"1\",\"X\",\"1000\",\"998\",\"-2\",\"合格範囲 ＝ ± 5 パルス\",\"first\"", csv);
            Assert.Contains("\"\",\"Z\",\"500\",\"480\",\"-20\",\"目標より近い(不足)\",\"\"", csv);
            Assert.Contains("\"2\",\"Y\",\"300\",\"0\",\"0\",\"原点解析は中断されました\",\"second\"", csv);
            Assert.Contains("\"\",\"\",\"Y軸エラー数\",\"\",\"1\",\"\",\"\"", csv);
            // The total sums the counts where the CSV puts them: X to U in E7:E10 (Y in E8).
            Assert.Contains("Y軸エラー数", csv[7]);
            Assert.Equal("\"\",\"総エラー数\",\"\",\"\",\"=sum(E7:E10)\",\"\",\"\"", csv[10]);
            // The report consumes its input logs and leaves none behind.
            Assert.Empty(Directory.GetFiles(log, "log4excel_*"));
            Stop(f);
        }

        /// <summary>
        /// Record 0 is the ramp that P0 uses, with 2000 pulses, which the import test finds in
        /// PCL_SET_D and PCL_REG_D.
        /// </summary>
        const string Edt =
            "; No, pulses, start pps, top pps, up ms, down ms, direction, speed pattern, operation\r\n" +
            "0, 2000, 500, 5000, 100, 100, 0, 2, 0\r\n" +
            "1, 1000, 800, 800, 0, 0, 1, 0, 0\r\n";
        /// <summary>
        /// Eight statements make eight steps. LOOP labels the third, and N0,LOOP jumps back to it.
        /// </summary>
        const string Dpg =
            "; FMC32 test program\r\n" +
            "        E1              ; excitation on\r\n" +
            "        R0=3            ; three times\r\n" +
            "LOOP:   P0              ; forward\r\n" +
            "        W100\r\n" +
            "        S1              ; back, axis not driven\r\n" +
            "        R0-1\r\n" +
            "        N0,LOOP\r\n" +
            "        E0\r\n";

        // The import as Import_menu_Click does it once the .dpg is chosen.
        static void Import(Form1 f, string dpg)
        {
            string dir = Path.Combine(f.CurDir, "prog");
            Directory.CreateDirectory(Path.Combine(dir, "convert"));
            File.WriteAllText(Path.Combine(dir, "test.edt"), Edt, Sjis);
            File.WriteAllText(Path.Combine(dir, "test.dpg"), dpg, Sjis);
            // The paths are set on hFMC32 as the file choice would set them. Convert2MPB returns
            // an empty string on success and writes the .pcl that LoadFile then opens.
            f.hFMC32.FMC32_prog_file = Path.Combine(dir, "test.dpg");
            f.hFMC32.FMC32_data_file = Path.Combine(dir, "test.edt");
            f.hFMC32.Convert_file = Path.Combine(dir, "convert", "test.pcl");
            Assert.Equal("", f.hFMC32.Convert2MPB(f));
            Assert.Equal(0, Call(f, "LoadFile", f.hFMC32.Convert_file, 0));
            Set(f, "PclFileName", f.hFMC32.Convert_file);
        }

        [Fact]
        public void Fmc32ProgramIsImportedAndWrittenToTheRom()
        {
            Form1 f = Start(true);
            Assert.True(f.FTDI_on);
            Import(f, Dpg);
            // Eight steps at two rows each, plus three, give 19 rows.
            Assert.Equal(3 + 2 * 8, f.FlowChart.RowCount);
            Assert.Equal(new ushort[] { 1035, 256, 0, 768, 0, 260, 517, 1036 }, Enumerable.Range(0, 8).Select(t => f.COMM[t, 0]));
            // E steps get kind 4, R gets 0, P and S get 3, W gets 2 and N gets 1.
            Assert.Equal(new[] { 4, 0, 3, 2, 3, 0, 1, 4 }, Enumerable.Range(0, 8).Select(t => f.ToolSel[t]));
            // The label stays on step 2 (P0), and the jump target on step 6 (N0,LOOP).
            Assert.Equal("LOOP", f.LABEL_S[2]);
            Assert.Equal("LOOP", f.LABEL_J[6]);
            Assert.Equal(new uint[] { 2000, 500, 5000, 100, 100 }, Enumerable.Range(0, 5).Select(k => f.PCL_SET_D[2, 0, k]));
            // P0 drives the axis and S1 does not.
            Assert.Equal(new[] { 1, 0 }, new[] { f.AxisUse[2], f.AxisUse[4] });
            Assert.Equal("forward", f.Comnt[2]);
            Assert.Equal(2000u, f.PCL_REG_D[2, 0, f.PRMV_s]);

            // Written, read back and compared: "Normal end".
            Assert.Equal(new[] { "Message" }, Answering(() => Click(f, "WiteRom_menu_Click")));
            // tmp.sdc holds one hex byte per line and ends in FF. Decoded, it is the program with
            // comments and spaces dropped, a ';' after each statement, and LOOP replaced by its
            // step number 2.
            string[] sdc = File.ReadAllLines(Path.Combine(f.CurDir, "tmp", "FMC32", "tmp.sdc"));
            Assert.Equal("E1;R0=3;P0;W100;S1;R0-1;N0,2;E0;", Encoding.ASCII.GetString(sdc.Take(sdc.Length - 1).Select(l => Convert.ToByte(l, 16)).ToArray()));
            Assert.Equal("FF", sdc.Last());
            Assert.Contains("#P=01", File.ReadAllLines(Path.Combine(f.CurDir, "tmp", "FMC32", "tmp.dat")));
            Stop(f);
        }

        [Fact]
        public void Fmc32RefusesAFlowItCannotHold()
        {
            Form1 f = Start(true);
            Import(f, Dpg.Replace("W100", "W70000"));        // more than the ROM's 16-bit wait
            Assert.Equal(new[] { "Error" }, Answering(() => Click(f, "WiteRom_menu_Click")));
            ListView lv = (ListView)Get(f, "lv_Message");
            // The wait is step index 3 and flows are numbered from 1 in the message list, so the
            // last line names Flow 4.
            Assert.StartsWith("Flow 4 :", lv.Items[lv.Items.Count - 1].Text);
            Stop(f);
        }

        [Fact]
        public void SourceExportRefusesAFlowThatFailsTheCheck()
        {
            Form1 f = Start(true);
            AddStep(f);
            ((TextBox)Get(f, "t_PRFH")).Text = "99999999";          // past the chip's range
            // MakeSourceCode(0) returns whether it wrote anything, and a top speed out of range
            // makes it refuse with an Error box.
            bool written = true;
            Assert.Equal(new[] { "Error" }, Answering(() => written = (bool)Call(f, "MakeSourceCode", 0)));
            Assert.False(written);
            Stop(f);
        }

        [Fact]
        public void SourceExportsWriteTheirFiles()
        {
            Form1 f = Start(true);
            // An empty flow exports nothing.
            Assert.Equal(new[] { "Information" }, Answering(() => Click(f, "csharpToolStripMenuItem_Click", "csharpToolStripMenuItem")));
            Assert.False(Directory.Exists(Path.Combine(f.CurDir, "Samples")));
            Import(f, Dpg);
            // The same handler exports C# or C++ depending on the sender passed.
            Answering(() => Click(f, "csharpToolStripMenuItem_Click", "csharpToolStripMenuItem"));
            Answering(() => Click(f, "csharpToolStripMenuItem_Click", "Cpp"));
            string cs = @"Samples\cs\PCD2112_sample\";
            // A move amount of 2000 is written as 0x000007D0, and W100 becomes WaitExe(100); the
            // FMC32 board exports under PCD2112_sample.
            Assert.Contains("0x000007D0, // RMV", Read(f, cs + "sample_Data.cs"));
            Assert.Contains("goto LOOP;", Read(f, cs + "sample_Flow.cs").Replace("\r", ""));
            Assert.Contains("class FlowProcess", Read(f, cs + "FlowProcess.cs"));
            Assert.Contains("class clsFTDI", Read(f, cs + "clsFTDI.cs"));
            string cpp = @"Samples\cpp\PCD2112_sample\Sample_MPB\";
            Assert.Contains("0x000007D0", Read(f, cpp + "MpbSample_data.h"));
            Assert.Contains("pcd2112_hw.WaitExe(100)", Read(f, cpp + "MpbSample_flow.cpp"));
            foreach (string n in new[] { "Sample_MPB.ino", "LCD_control.cpp", "LCD_control.h", "SW_control.cpp", "SW_control.h", "MpbSample_flow.h", "TargetDevice.cpp", "TargetDevice.h" })
                Assert.True(File.Exists(Path.Combine(f.CurDir, cpp + n)), n);
            Stop(f);

            // The register-setting example (PSPC4 only), beside the saved flow.
            f = Start(false);
            AddStep(f);
            ((TextBox)Get(f, "t_PRMV")).Text = "1234";
            string pcl = Path.Combine(f.CurDir, "flow.pcl");
            Assert.Equal(0, Call(f, "SaveFile", pcl));
            Set(f, "PclFileName", pcl);
            Answering(() => Click(f, "RegisterSetExStripMenuItem_Click"));
            Assert.Contains("PRMV = 0x04D2;", Read(f, @"txt_sample\flow_SPI.txt"));
            Assert.Contains("PRMV = 0x04D2;", Read(f, @"txt_sample\flow_I2C.txt"));
            Answering(() => Click(f, "csharpToolStripMenuItem_Click", "Cpp"));
            Assert.True(File.Exists(Path.Combine(f.CurDir, @"Samples\cpp\PSPC4_sample\Sample_MPB\TargetDevice.cpp")));
            Stop(f);
        }
    }
}
