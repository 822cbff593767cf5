using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SampleGenerater;
using Xunit;

namespace Tests
{
    // SampleGenerater runs only in the FS environment (Form1_Load): these tests set up what
    // Form1_Load sets up behind that check and call the code behind it (run under Mono with
    // MONO_IOMAP=all, as the program is).
    public class SampleGeneraterTests : IDisposable
    {
        static readonly Encoding sjis = Encoding.GetEncoding("shift_jis");
        readonly string dir = Path.Combine(Path.GetTempPath(), "samplegen_" + Guid.NewGuid().ToString("N"));

        public SampleGeneraterTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // A flow as MP_Builder saves it (005 Form1.FileMenu.cs SaveFile, Form1.HardwareAndOptions.cs
        // SaveFile_hst) for a PSPC4 board, made with a 50000 pps limit (or high / low): one X+Y move
        // of 10000 pulses from 1000 pps to topSpeed with 100 ms ramps.
        void WriteFlow(string name, int topSpeed = 20000, int high = 50000, string low = "Not set")
        {
            var pcl = new List<string> { "#########################################################", "#",
                "#  Motion Pattern Builder   ( for PSPC4_I2C )", "#  Version = 3.00", "#  2024/01/01 0:00:00", "#",
                "#  Target name      = DEMO", "#  High speed limit = " + high, "#  Low speed limit  = " + low, "#",
                "#  ELROVEX Co., Ltd.", "#", "#########################################################", "#",
                "UsePreRegister Hspeed NoStep", "Designation of Accel/Decel is Milli second", "Slope display/Off",
                "Tolerance range for origin analysis = 0", "Timeup value for origin analysis = 10",
                "#-----------", "LINE=00000", "# COMM", "0,0,0,0", "# LABEL_S / J", "", "",
                // ToolSel 3 (move) on the first axis row, AxisUse 3 (X and Y) on the others
                "# ToolSel,PTMODE,cw,OPMODE", "3,2,0,0", "3,2,0,0", "3,2,0,0", "3,2,0,0", "# PCL_SET_D" };
            for (int ax = 0; ax < 4; ax++) pcl.Add(ax < 2 ? "10000,1000," + topSpeed + ",100,100,0" : "0,0,0,0,0,0");
            pcl.Add("# PCL_REG_D");
            for (int ax = 0; ax < 4; ax++) pcl.Add(string.Join(",", Enumerable.Repeat("0", 15)));
            pcl.Add("# Comment");
            pcl.Add("move XY");
            File.WriteAllLines(Path.Combine(dir, name + ".pcl"), pcl, sjis);

            var hst = new List<string>();
            for (int ax = 0; ax < 4; ax++)
            {
                if (ax > 0) hst.AddRange(new[] { "##########################################", "# next axis" });
                hst.AddRange(new[] { "# PendingStart = not use", "# ExcelOut = off", "# DeviceSelectNumber = 0",
                    "# default", "0", "0", "0", "0", "0", "0", "0", "256", "# value", "0", "0", "299", "# command", "# command-undo" });
            }
            hst.AddRange(new[] { "##########################################", "# rename port" });
            File.WriteAllLines(Path.Combine(dir, name + ".hst"), hst, sjis);
        }

        static void Call(Form1 f, string name, params object[] args)
        {
            typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, args);
        }

        // Lists the flow folder and presses the generate button, the start-command mode given as
        // the button's caption; returns the text of each output file.
        Dictionary<string, string> Generate(string mode)
        {
            using (var f = new Form1())
            {
                f.CurDir = AppDomain.CurrentDomain.BaseDirectory;     // CommonSource templates
                f.FlowDir = dir;
                f.SaveDir = Path.Combine(dir, "Generated_Sample");
                f.SmpFil[0] = "Definition_DATA1.inc";
                f.SmpFil[1] = "Definition_DATA2.inc";
                f.SmpFil[2] = "Definition_TBL_ID.inc";
                f.LPsel = 50000;
                f.bt_genelate.Text = mode;
                typeof(Form1).GetField("hDevGen", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, new DeviceSpecific());
                Call(f, "GetAllFlowFile");
                // A run with errors ends in a message box (there is no notepad here to show the
                // log): close it, so that the test fails instead of waiting.
                using (var t = new Timer { Interval = 500 })
                {
                    t.Tick += (s, e) => { foreach (Form o in Application.OpenForms.Cast<Form>().Where(o => o.Modal).ToList()) o.Close(); };
                    t.Start();
                    Call(f, "Bt_genelate_Click", null, EventArgs.Empty);
                }
                var outs = new[] { "Definition_DATA1.inc", "Definition_DATA2.inc", "Definition_TBL_ID.inc", "SampleGenerater.log" }
                    .ToDictionary(n => n, n => File.ReadAllText(Path.Combine(dir, "Generated_Sample", n), sjis));
                Assert.True(f.SampleError + f.SampleWarning == 0, outs["SampleGenerater.log"]);
                return outs;
            }
        }

        [Fact]
        public void GenerateWritesTheFlowsRegisterWritesIntoTheThreeIncludeFiles()
        {
            WriteFlow("demo[MOVE1]first");
            var outs = Generate("サンプル出力\nスタートコマンドを 合体");

            string data1 = outs["Definition_DATA1.inc"];
            Assert.Contains("const unsigned char MOVE1[][4] = {", data1);
            Assert.Contains("{0x01, 0x80, 0x10, 0x27},", data1);   // X PRMV = 10000
            Assert.Contains("{0x01, 0x96, 0xE8, 0x03},", data1);   // X RFL = 1000
            Assert.Contains("{0x02, 0x81, 0x20, 0x4E},", data1);   // Y PRFH = 20000
            Assert.Contains("{0x02, 0x85, 0x02, 0x01},", data1);   // Y PRMD: hst default 0x100 + linked move
            Assert.Contains("{0x03, 0x53},", data1);               // X and Y started by one command
            Assert.Contains("&MOVE1[0]\t,sizeof(MOVE1) / sizeof(MOVE1[0])", outs["Definition_DATA2.inc"]);
            Assert.Contains(",ID_MOVE1", outs["Definition_TBL_ID.inc"]);
        }

        [Fact]
        public void SeparatedStartCommandModeStartsEachAxisOnItsOwn()
        {
            WriteFlow("demo[MOVE1]first");
            string data1 = Generate("サンプル出力\nスタートコマンドを 分離")["Definition_DATA1.inc"];

            Assert.Contains("{0x01, 0x53},", data1);
            Assert.Contains("{0x02, 0x53},", data1);
            Assert.DoesNotContain("{0x03, 0x53},", data1);
        }

        [Fact]
        public void AMoveFasterThanTheChosenLimitIsLoggedAsAnError()
        {
            WriteFlow("demo[FAST]third", 60000);
            var dev = new DeviceSpecific();
            string logFile = Path.Combine(dir, "log.txt");
            using (var f = new Form1())
            {
                f.LPsel = 50000;
                using (var log = new StreamWriter(logFile, false, sjis))
                {
                    Assert.Equal(0, dev.LoadHstFile(f, Path.Combine(dir, "demo[FAST]third.hst"), log, 0));
                    Assert.Equal(0, dev.LoadPclFile(f, Path.Combine(dir, "demo[FAST]third.pcl"), log));
                    Assert.Equal(-1, dev.Flow_ErrorCheck(f, log));
                }
                Assert.Equal(1, f.SampleError);
            }
            Assert.Contains("最高速度が設定された上限値を超えている", File.ReadAllText(logFile, sjis));
        }

        [Fact]
        public void ALoadedSettingBringsBackItsNameAndTheLowSpeedOfItsLimit()
        {
            WriteFlow("demo[SLOW]first", 5000, 5000, "100");
            string set = Path.Combine(dir, "Setting");
            Directory.CreateDirectory(set);
            // LimitSetting.ini and the .stt are written in shift_jis, as MP_Builder and SaveSetting write them.
            File.WriteAllLines(Path.Combine(set, "LimitSetting.ini"), new[] { "#Start Limit definition",
                "#Target", "低速軸", "#H-pps", "5000", "#L-pps", "100", "#End Limit definition" }, sjis);
            File.WriteAllLines(Path.Combine(set, "slow.stt"), new[] { "# Limit information", "低速軸", "5000",
                "# include file name", "Definition_DATA1.inc", "Definition_DATA2.inc", "Definition_TBL_ID.inc" }, sjis);
            using (var f = new Form1())
            {
                f.CurDir = dir;
                f.SetDir = set;
                FormHelpers.OnDialog(() => Call(f, "LOADToolStripMenuItem_Click", null, EventArgs.Empty), d =>
                {
                    FormHelpers.Find<ListBox>(d, "lb_FileList").SelectedIndex = 0;
                    FormHelpers.Find<Button>(d, "bt_select").PerformClick();
                });
                Assert.Equal("slow", f.SetFil);
                Assert.EndsWith("[slow]", FormHelpers.Find<Label>(f, "l_title").Text);
                using (var log = new StreamWriter(Path.Combine(dir, "log.txt"), false, sjis))
                    Assert.Equal(0, new DeviceSpecific().LoadPclFile(f, Path.Combine(dir, "demo[SLOW]first.pcl"), log));
                Assert.Equal(0, f.SampleError + f.SampleWarning);
                // 上書き保存 rewrites the loaded file.
                Call(f, "OverWriteToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Contains("Sample Generater setting file", File.ReadAllText(Path.Combine(set, "slow.stt"), sjis));
            }
        }
    }
}
