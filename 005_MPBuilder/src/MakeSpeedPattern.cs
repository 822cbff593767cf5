/*
 * Speed-pattern editor for one block of the owning Form1. It copies the block's points into PV,
 * splits each axis into moves, checks every move for a trapezoid shape and speed limits, and keeps
 * the register values per move. Grid edits, menu commands and mouse drags write straight into
 * fm1.PointValue and InBlockCnt; Store then recomputes the time span, reruns Analysis and redraws.
 * Register math comes from Culc_PCL_dll, set up for the ASIC type by IniReg on every analysis. The
 * views switch between point speeds, accumulated position and per-move results, drawn as four
 * stacked axis strips.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Culc_PCL;

namespace MP_Builder
{
    /// <summary>
    /// 複数運転 (ステップモーションパルス制御) の速度パターン編集と解析。
    /// 速度パターンは軸ごとの点 (Form1.PointValue[ブロック, 軸, 点, 0: 時間 ms / 1: 速度 pps、負は CCW]) を結んだ折れ線。
    /// 速度 0 から 0 までを 1 つの移動とし、移動ごとに台形駆動のレジスタ値を求める (Form1.MultipleOperations_Deployment が使う)。
    /// </summary>
    public class MakeSpeedPattern : Form
    {
        /// <summary>
        /// At most MAXP-1 points are analysed per axis, leaving one slot for the closing LinePoint
        /// entry.
        /// </summary>
        const int MAXP = 257;
        Form1 fm1;
        public int Target = -1;             // ブロック番号
        public int UseAxis = 0;             // 編集中の軸
        public int UseAxisInfo = 1;         // 使う軸 (ビット)
        public int MaxTime = 1000, ViewMinTime = 0, ViewMaxTime = 1000, TimeWidth = 1000;
        public bool GoFlag = false;         // 実行のための解析 (画面は更新しない)
        /// <summary>
        /// Selects the row of fm1.mess_str, and 0 is taken as Japanese.
        /// </summary>
        public int Lng = 0;
        public uint RMG = 0;
        public int[] PC = new int[4];                   // 解析した移動の数 (Error/Warning の数)
        public int[] PcNum = new int[4];                // 移動の数
        public int[,,] LinePoint = new int[4, MAXP, 2]; // 移動の最初と最後の点
        public int[,,] PV = new int[4, MAXP, 2];        // 点の時間と速度
        public int[,] PLSsub = new int[4, MAXP];        // 前の点からのパルス数
        public int[,] Direction = new int[4, MAXP];     // 移動の向き (0: CW、1: CCW)
        public int[,] FLpps = new int[4, MAXP], UpRate = new int[4, MAXP], DwRate = new int[4, MAXP];
        public int[,] Real_RFH = new int[4, MAXP], Real_RDP = new int[4, MAXP], Real_RMD = new int[4, MAXP], Real_COM = new int[4, MAXP];
        public int[,] Error = new int[4, MAXP], Warning = new int[4, MAXP];
        int[] Pnum = new int[4];                        // 点の数

        public ToolStripMenuItem SetPointPps = new ToolStripMenuItem { Checked = true, CheckOnClick = true },
            ChangeTime = new ToolStripMenuItem(), ChangeAllTime = new ToolStripMenuItem(), SetZero = new ToolStripMenuItem(),
            InsertPoint = new ToolStripMenuItem(), AddPoint = new ToolStripMenuItem(), DeletPoint = new ToolStripMenuItem(),
            DispPointInfo = new ToolStripMenuItem { Checked = true }, DispMoveInfo = new ToolStripMenuItem(), DispAnalisysInfo = new ToolStripMenuItem();
        public Label label2 = new Label { Location = new Point(8, 28), Size = new Size(400, 18), Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        PictureBox pb = new PictureBox { Location = new Point(8, 74), Size = new Size(480, 320), BackColor = Color.White, BorderStyle = BorderStyle.FixedSingle };
        DataGridView dg = new DataGridView { Location = new Point(496, 50), Size = new Size(300, 344), AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        RadioButton[] rb_ax = new RadioButton[4];
        int ViewMode = 0;       // 0: 移動量 (点)、1: 移動軌跡、2: 解析結果
        /// <summary>
        /// Index of the point being dragged, or -1 when none is; MouseUp commits the drag through
        /// Store.
        /// </summary>
        int DragPoint = -1;

        public MakeSpeedPattern(Form1 fm, int target)
        {
            fm1 = fm;
            Target = target;
            Text = "  Speed pattern";
            ClientSize = new Size(804, 402);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MenuStrip ms = new MenuStrip();
            ToolStripMenuItem edit = new ToolStripMenuItem("Edit (&E)"), view = new ToolStripMenuItem("View (&V)");
            edit.DropDownItems.AddRange(new ToolStripItem[] { InsertPoint, AddPoint, DeletPoint, new ToolStripSeparator(), ChangeTime, ChangeAllTime, SetZero });
            view.DropDownItems.AddRange(new ToolStripItem[] { DispPointInfo, DispMoveInfo, DispAnalisysInfo, new ToolStripSeparator(), SetPointPps });
            ms.Items.AddRange(new ToolStripItem[] { edit, view });
            string[] axn = { "X", "Y", "Z", "U" };
            for (int i = 0; i < 4; i++)
            {
                int n = i;
                rb_ax[i] = new RadioButton { Location = new Point(8 + i * 50, 50), Size = new Size(46, 20), Text = axn[i] };
                // Stores the new axis in fm1.UseAxis_D so the block keeps it. The UseAxis check
                // stops the Checked change made inside RefreshView from refreshing again.
                rb_ax[i].CheckedChanged += (s, e) => { if (rb_ax[n].Checked && UseAxis != n) { UseAxis = n; fm1.UseAxis_D[Target] = n; RefreshView(); } };
                Controls.Add(rb_ax[i]);
            }
            Controls.AddRange(new Control[] { pb, dg, label2, ms });
            MainMenuStrip = ms;

            InsertPoint.Click += (s, e) => EditPoint(0);
            AddPoint.Click += (s, e) => EditPoint(1);
            DeletPoint.Click += (s, e) => EditPoint(2);
            ChangeTime.Click += (s, e) => ChangeRamp(0);
            ChangeAllTime.Click += (s, e) => ChangeRamp(1);
            SetZero.Click += (s, e) => ChangeRamp(2);
            DispPointInfo.Click += (s, e) => SetView(0);
            DispMoveInfo.Click += (s, e) => SetView(1);
            DispAnalisysInfo.Click += (s, e) => SetView(2);
            SetPointPps.Click += (s, e) => RefreshView();
            dg.CellEndEdit += Dg_CellEndEdit;
            pb.MouseDown += Pb_MouseDown;
            pb.MouseMove += Pb_MouseMove;
            // A drag only updates PV and the picture, and the release runs the full Store once.
            pb.MouseUp += (s, e) => { if (DragPoint >= 0) { DragPoint = -1; Store(); } };
            pb.MouseWheel += Pb_MouseWheel;
            // Focus is taken on enter so wheel events reach the picture box.
            pb.MouseEnter += (s, e) => pb.Focus();
            Load += MakeSpeedPattern_Load;
        }

        //-----------------------------------------------
        // 解析
        //-----------------------------------------------
        public void MakeSpeedPattern_Load(object sender, EventArgs e)
        {
            // 表示文字 (Form1 の言語切り替えでも書き換わる)
            ToolStripMenuItem[] mi = { SetPointPps, ChangeTime, ChangeAllTime, SetZero, InsertPoint, AddPoint, DeletPoint, DispPointInfo, DispMoveInfo, DispAnalisysInfo };
            label2.Text = fm1.mess_str[Lng, 104];
            for (int i = 0; i < mi.Length; i++) mi[i].Text = fm1.mess_str[Lng, 105 + i];
            if (Target < 0) return;
            UseAxisInfo = fm1.UseAxisInfo_D[Target];
            // & 3 keeps the axis within 0..3 whatever value is stored.
            UseAxis = fm1.UseAxis_D[Target] & 3;
            // Analysis runs even when the form is hidden, so register values exist without drawing
            // when GoFlag is set.
            Analysis();
            if (!GoFlag && Visible) RefreshView();
        }

        public void ChangeData(int target)
        {
            // Reloads only when the block changes, and the same target is ignored.
            if (Target == target) return;
            Target = target;
            MakeSpeedPattern_Load(this, EventArgs.Empty);
        }

        // CCW のパルス数は負の値 (2 の補数) で渡す
        public int ConvertPulse2Minus(int dir, int pulse)
        {
            // Example: dir 1 with pulse 500 returns -500.
            return dir == 0 ? pulse : -pulse;
        }

        private void Analysis()
        {
            int type = fm1.ConfirmAsicTyoe();
            double rmg = 0, clk = 0, clk2 = 0;
            int cpu = 0, updw = 0, maxUp = 65535, maxDw = 65535;
            // Fills the clock and limit values for this ASIC type. rmg, clk2 and the two rate
            // maximums are used below, and 65535 is only the value passed in.
            Culc_PCL_dll.IniReg(type, ref rmg, ref clk, ref clk2, ref cpu, ref updw, ref maxUp, ref maxDw);
            RMG = (uint)rmg;
            for (int ax = 0; ax < 4; ax++)
            {
                // The point count is capped at MAXP-1.
                int n = Math.Min(fm1.InBlockCnt[Target, ax], MAXP - 1);
                Pnum[ax] = n;
                // Pulse example: 0 pps at 0 ms to 1000 pps at 100 ms gives |0+1000|×100/2000 = 50.
                // The sign of the speed is dropped here and kept separately in Direction.
                for (int i = 0; i < n; i++)
                {
                    PV[ax, i, 0] = fm1.PointValue[Target, ax, i, 0];
                    PV[ax, i, 1] = fm1.PointValue[Target, ax, i, 1];
                    // 前の点からのパルス数 = 台形の面積 (速度 pps × 時間 ms / 1000)
                    PLSsub[ax, i] = i == 0 ? 0 : (int)Math.Round(Math.Abs((double)PV[ax, i - 1, 1] + PV[ax, i, 1]) * (PV[ax, i, 0] - PV[ax, i - 1, 0]) / 2000.0);
                }
                // 移動は速度 0 の点 (最初の点は速度によらず) から、次に速度 0 になる点 (または最後の点) まで
                int m = 0, k = 0;
                // k walks the points and m counts moves, stopping at MAXP-1 so the closing entry
                // below still fits.
                while (k < n - 1 && m < MAXP - 1)
                {
                    // Skips a step that stays at zero. Example: speeds 0,0,500,0 skip the first
                    // 0→0 step, giving one move from point 1 to point 3. Point 0 starts a move
                    // even when its speed is not zero.
                    if (PV[ax, k + 1, 1] == 0 && (k > 0 || PV[ax, 0, 1] == 0))
                    {
                        k++;
                        continue;
                    }
                    // end then runs forward to the next zero-speed point, or to the last point if
                    // there is none.
                    int end = k + 1;
                    while (end < n - 1 && PV[ax, end, 1] != 0) end++;
                    LinePoint[ax, m, 0] = k;
                    LinePoint[ax, m, 1] = end;
                    AnalysisMove(ax, m, type, clk2, rmg, maxUp, maxDw);
                    m++;
                    // A move's end point is also the next move's start, so adjacent moves share
                    // it.
                    k = end;
                }
                // Closing entry at the last point, not counted in PcNum or PC.
                LinePoint[ax, m, 0] = n - 1;
                LinePoint[ax, m, 1] = n - 1;
                PcNum[ax] = PC[ax] = m;
            }
        }

        /// <summary>
        /// 移動 m (点 s～e) を台形 (初速 FL → 最高速 FH → FL) として扱い、レジスタ値と異常を求める。
        /// Error: 向きが途中で変わる、制限速度を超える、加減速が設定できない。Warning: 台形にならない (指定通りに動かない)。
        /// </summary>
        private void AnalysisMove(int ax, int m, int type, double clk2, double rmg, int maxUp, int maxDw)
        {
            int s = LinePoint[ax, m, 0], e = LinePoint[ax, m, 1];
            // up ends as the first point at the peak speed fh, and dw as the last one.
            int fh = 0, sign = 0, up = s, dw = e;
            Error[ax, m] = Warning[ax, m] = 0;
            for (int k = s; k <= e; k++)
            {
                int v = PV[ax, k, 1];
                if (v != 0)
                {
                    // Any sign change among non-zero speeds flags an Error, and zero speeds in
                    // between do not reset the sign.
                    if (sign != 0 && Math.Sign(v) != sign) Error[ax, m] = 1;
                    sign = Math.Sign(v);
                }
                if (Math.Abs(v) > fh) { fh = Math.Abs(v); up = k; }
            }
            // Walks back from e to the last point holding fh, but never before up.
            for (dw = e; dw > up && Math.Abs(PV[ax, dw, 1]) != fh; dw--) ;
            // The start point's speed is taken as FL.
            int fl = Math.Abs(PV[ax, s, 1]);
            // 加速は上がるだけ、最高速は一定、減速は下がるだけ、終わりの速度は初速と同じでなければ台形にならない
            for (int k = s + 1; k <= e; k++)
            {
                int d = Math.Abs(PV[ax, k, 1]) - Math.Abs(PV[ax, k - 1, 1]);
                // Example: 0,500,800,800,300,0 (up 2, dw 3) rises, stays flat, then falls, so
                // there is no Warning. 0,800,500,800,0 dips inside the top and gets a Warning.
                if ((k <= up && d < 0) || (k > up && k <= dw && d != 0) || (k > dw && d > 0)) Warning[ax, m] = 1;
            }
            // Ending at zero or at FL is accepted.
            if (Math.Abs(PV[ax, e, 1]) != fl && Math.Abs(PV[ax, e, 1]) != 0) Warning[ax, m] = 1;
            // Above LPsel is always an Error, and below LLsel is an Error only when LLsel differs
            // from LinitDefo, because && binds before ||.
            if (fh > fm1.LPsel || fh < fm1.LLsel && fm1.LLsel != fm1.LinitDefo) Error[ax, m] = 1;
            Direction[ax, m] = sign < 0 ? 1 : 0;
            FLpps[ax, m] = fl;
            Real_RFH[ax, m] = fh;
            // Acceleration time is the span s→up, and deceleration time is dw→e.
            UpRate[ax, m] = RampRate(type, clk2, PV[ax, up, 0] - PV[ax, s, 0], fh, fl, maxUp, ax, m);
            DwRate[ax, m] = RampRate(type, clk2, PV[ax, e, 0] - PV[ax, dw, 0], fh, fl, maxDw, ax, m);
            // RDP is computed only when there is a ramp (fh > fl), otherwise it is 0.
            Real_RDP[ax, m] = fh > fl ? Culc_PCL_dll.culc_PLS(type, DwRate[ax, m], rmg, fh, fl, 0) : 0;
            Real_RMD[ax, m] = Culc_PCL_dll.make_RMD_value(type, 2, Direction[ax, m] == 1);
            Real_COM[ax, m] = Culc_PCL_dll.select_START_comm(type, fh > fl ? 3 : 0);
        }

        // 加減速時間 ms から加減速レートを求める。範囲外なら Error
        private int RampRate(int type, double clk2, int ms, int fh, int fl, int max, int ax, int m)
        {
            // A flat move or zero ramp time returns 1 without calling the DLL.
            if (fh <= fl || ms <= 0) return 1;
            int ur = Culc_PCL_dll.culc_UR(type, clk2, ms, fh, fl, 0);
            if (ur < 1 || ur > max)
            {
                Error[ax, m] = 1;
                // After flagging the Error, the rate is clamped so the returned value stays within
                // 1..max.
                ur = Math.Max(1, Math.Min(max, ur));
            }
            return ur;
        }

        //-----------------------------------------------
        // 編集 (点の値は Form1.PointValue に直接書き、解析し直す)
        //-----------------------------------------------
        private void Store()
        {
            int max = 0;
            for (int ax = 0; ax < 4; ax++)
            {
                int n = fm1.InBlockCnt[Target, ax];
                // MaxTime is the latest final-point time among the axes in use, and unused axes do
                // not count.
                if ((UseAxisInfo & (1 << ax)) != 0 && n > 0) max = Math.Max(max, fm1.PointValue[Target, ax, n - 1, 0]);
                // Store only ever raises MxPps, so the graph scale does not shrink when a speed is
                // lowered.
                for (int k = 0; k < n; k++) fm1.MxPps[ax] = Math.Max(fm1.MxPps[ax], Math.Abs(fm1.PointValue[Target, ax, k, 1]));
            }
            // Kept at least 1 ms.
            fm1.MaxTime_D[Target] = MaxTime = Math.Max(max, 1);
            ViewMinTime = 0;
            // Zoom resets to the full span after every edit.
            ViewMaxTime = TimeWidth = MaxTime;
            fm1.ModifyF = 1;
            Analysis();
            RefreshView();
            // The main form's text and image are rebuilt only when entry 3 of the selected COMM
            // row equals Target+1.
            if (fm1.SelTag >= 0 && fm1.COMM[fm1.SelTag, 3] == Target + 1) fm1.MultipleOperationCreationText_and_Image(true);
        }

        private int SelPoint()
        {
            return dg.CurrentRow == null ? -1 : dg.CurrentRow.Index;
        }

        // 0: 選択位置に挿入、1: 選択行の後に追加、2: 削除 (最初と最後の点は消さない)
        private void EditPoint(int op)
        {
            int ax = UseAxis, n = fm1.InBlockCnt[Target, ax], p = SelPoint();
            // Point edits work only in the point view and with a grid row selected.
            if (ViewMode != 0 || p < 0) return;
            if (op == 2)
            {
                if (p == 0 || p == n - 1) return;
                // Later points shift down one place over the deleted one.
                for (int k = p; k < n - 1; k++) Copy(ax, k + 1, k);
                fm1.InBlockCnt[Target, ax] = n - 1;
            }
            else
            {
                // Leaves room so n+1 points stay within MAXP-1.
                if (n >= MAXP - 1) return;
                // Insert never goes before point 0 and add never goes past the last point, so the
                // new point always has neighbours on both sides. Example: n 5, add after row 4
                // gives at 5, clamped to 4, so the point lands between old points 3 and 4.
                int at = op == 0 ? Math.Max(p, 1) : p + 1;
                if (at >= n) at = n - 1;
                // Shifts from the end downward so no point is overwritten before it has moved.
                for (int k = n; k > at; k--) Copy(ax, k - 1, k);
                // 前後の点の中間に置く
                fm1.PointValue[Target, ax, at, 0] = (fm1.PointValue[Target, ax, at - 1, 0] + fm1.PointValue[Target, ax, at + 1, 0]) / 2;
                // Speed is also the integer mean. Example: neighbours at 100 ms/300 pps and 201
                // ms/601 pps give 150 ms and 450 pps.
                fm1.PointValue[Target, ax, at, 1] = (fm1.PointValue[Target, ax, at - 1, 1] + fm1.PointValue[Target, ax, at + 1, 1]) / 2;
                fm1.InBlockCnt[Target, ax] = n + 1;
            }
            Store();
        }

        private void Copy(int ax, int from, int to)
        {
            fm1.PointValue[Target, ax, to, 0] = fm1.PointValue[Target, ax, from, 0];
            fm1.PointValue[Target, ax, to, 1] = fm1.PointValue[Target, ax, from, 1];
        }

        /// <summary>
        /// 加減速時間の変更 (点の時間を動かす)。0: 選択した点の移動の減速時間を加速時間と同じにする、
        /// 1: 全ての移動の加減速時間を選択した移動の加速時間にする、2: 選択した点の移動の加減速時間を 0 にする。
        /// 加速・一定速・減速が 1 段ずつの移動 (点 s, s+1, e-1, e) だけを変える
        /// </summary>
        private void ChangeRamp(int op)
        {
            int ax = UseAxis, p = SelPoint(), sel = -1;
            if (ViewMode != 0 || p < 0) return;
            // Finds the move whose span holds the selected point; a shared boundary point picks
            // the later move.
            for (int m = 0; m < PcNum[ax]; m++)
                if (LinePoint[ax, m, 0] <= p && p <= LinePoint[ax, m, 1]) sel = m;
            if (sel < 0) return;
            // Acceleration time of the selected move, which op 1 applies to every move.
            int time = RampTimes(ax, sel)[0];
            for (int m = 0; m < PcNum[ax]; m++)
            {
                int s = LinePoint[ax, m, 0], e = LinePoint[ax, m, 1];
                int[] r = RampTimes(ax, m);
                // Only moves shaped as one rise, a flat top and one fall are changed: the peak is
                // reached at s+1, left at e-1, and the flat part is not empty.
                if ((op != 1 && m != sel) || r[2] != s + 1 || r[3] != e - 1 || r[3] <= r[2]) continue;
                int total = PV[ax, e, 0] - PV[ax, s, 0];
                // Example op 1: time 300 on a 500 ms move gives up = min(300, 250) = 250 and dw
                // 250. Op 0 keeps up and sets dw to the acceleration time, capped at what is left
                // of the move.
                int up = op == 0 ? r[0] : op == 1 ? Math.Min(time, total / 2) : 0;
                int dw = op == 0 ? Math.Min(r[0], total - r[0]) : up;
                // Only the times of points s+1 and e-1 change, and speeds stay as they are.
                fm1.PointValue[Target, ax, r[2], 0] = PV[ax, s, 0] + up;
                fm1.PointValue[Target, ax, r[3], 0] = PV[ax, e, 0] - dw;
            }
            Store();
        }

        // 移動 m の { 加速時間, 減速時間, 最高速になる最初の点, 最後の点 }
        private int[] RampTimes(int ax, int m)
        {
            int s = LinePoint[ax, m, 0], e = LinePoint[ax, m, 1], fh = Real_RFH[ax, m], up = s, dw = e;
            while (up < e && Math.Abs(PV[ax, up, 1]) != fh) up++;
            while (dw > up && Math.Abs(PV[ax, dw, 1]) != fh) dw--;
            return new int[] { PV[ax, up, 0] - PV[ax, s, 0], PV[ax, e, 0] - PV[ax, dw, 0], up, dw };
        }

        private void Dg_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            int v, ax = UseAxis, n = fm1.InBlockCnt[Target, ax];
            // Only column 1 (time) and column 2 (speed) take edits. Any other column, or
            // non-numeric input, just redraws the grid, which discards the typed value.
            if (ViewMode != 0 || e.ColumnIndex < 1 || e.ColumnIndex > 2 || !int.TryParse(Convert.ToString(dg[e.ColumnIndex, e.RowIndex].Value), out v))
            {
                RefreshView();
                return;
            }
            if (e.ColumnIndex == 1)
            {
                // 時間は前後の点の間 (最初の点は 0)
                int lo = e.RowIndex == 0 ? 0 : fm1.PointValue[Target, ax, e.RowIndex - 1, 0];
                int hi = e.RowIndex == n - 1 ? int.MaxValue : fm1.PointValue[Target, ax, e.RowIndex + 1, 0];
                // Clamped between the neighbouring times so the order is kept, and point 0 stays
                // at 0. Example: neighbours 100 and 200 with 250 typed stores 200.
                v = e.RowIndex == 0 ? 0 : Math.Max(lo, Math.Min(hi, v));
                fm1.PointValue[Target, ax, e.RowIndex, 0] = v;
            }
            else fm1.PointValue[Target, ax, e.RowIndex, 1] = v;
            // Deferred with BeginInvoke so the grid is not cleared and rebuilt while its own edit
            // event is still running.
            BeginInvoke(new Action(Store));
        }

        //-----------------------------------------------
        // 表示
        //-----------------------------------------------
        private void SetView(int mode)
        {
            ViewMode = mode;
            DispPointInfo.Checked = mode == 0;
            DispMoveInfo.Checked = mode == 1;
            DispAnalisysInfo.Checked = mode == 2;
            RefreshView();
        }

        private void RefreshView()
        {
            // Does nothing when no block is set or the form has been disposed.
            if (Target < 0 || IsDisposed) return;
            string[] axn = { "X", "Y", "Z", "U" };
            bool jp = Lng == 0;
            for (int i = 0; i < 4; i++)
            {
                // An axis button is enabled only when the block uses that axis and the hardware
                // has it.
                rb_ax[i].Enabled = (UseAxisInfo & (1 << i)) != 0 && i < fm1.hPulGen.AxisConts;
                if (i == UseAxis && !rb_ax[i].Checked) rb_ax[i].Checked = true;
            }
            int ax = UseAxis;
            dg.Rows.Clear();
            dg.Columns.Clear();
            if (ViewMode == 2)
            {
                foreach (string c in new[] { "No", "Pulse", "FL", "FH", "UR", "DR", jp ? "結果" : "Result" }) dg.Columns.Add(c, c);
                for (int m = 0; m < PcNum[ax]; m++)
                {
                    int pls = 0;
                    // A move's pulse count is the sum of PLSsub over its points after the start
                    // point.
                    for (int k = LinePoint[ax, m, 0] + 1; k <= LinePoint[ax, m, 1]; k++) pls += PLSsub[ax, k];
                    string r = Error[ax, m] != 0 ? "Error" : Warning[ax, m] != 0 ? "Warning" : "OK";
                    // The Pulse column shows negative values for CCW moves.
                    dg.Rows.Add(m, ConvertPulse2Minus(Direction[ax, m], pls), FLpps[ax, m], Real_RFH[ax, m], UpRate[ax, m], DwRate[ax, m], r);
                }
                dg.ReadOnly = true;
            }
            else
            {
                dg.Columns.Add("No", "No");
                dg.Columns.Add("T", jp ? "時間 ms" : "Time ms");
                dg.Columns.Add("V", ViewMode == 1 ? (jp ? "位置 pulse" : "Position pulse") : (jp ? "速度 pps" : "Speed pps"));
                if (SetPointPps.Checked) dg.Columns.Add("P", "pulse");
                int pos = 0;
                for (int k = 0; k < Pnum[ax]; k++)
                {
                    // The position sign comes from the sum of the two speeds. Example: -200 and
                    // -400 pps over 100 ms add -30 pulses.
                    pos += Math.Sign(PV[ax, k, 1] + (k > 0 ? PV[ax, k - 1, 1] : 0)) * PLSsub[ax, k];
                    dg.Rows.Add(k, PV[ax, k, 0], ViewMode == 1 ? pos : PV[ax, k, 1]);
                    if (SetPointPps.Checked) dg[3, k].Value = PLSsub[ax, k];
                }
                // Only the point view is editable, and the No and pulse columns are always
                // read-only.
                dg.ReadOnly = ViewMode != 0;
                dg.Columns[0].ReadOnly = true;
                if (SetPointPps.Checked) dg.Columns[3].ReadOnly = true;
            }
            foreach (DataGridViewColumn c in dg.Columns) c.SortMode = DataGridViewColumnSortMode.NotSortable;
            DrawGraph();
        }

        /// <summary>
        /// Maps a time to an x pixel with a 5 px margin on each side. Example: width 480, view
        /// 0–1000 ms, t 500 gives 500×470/1000+5 = 240.
        /// </summary>
        private double Xof(int t) { return (t - ViewMinTime) * (pb.Width - 10.0) / Math.Max(1, ViewMaxTime - ViewMinTime) + 5; }

        private void DrawGraph()
        {
            Bitmap bmp = new Bitmap(pb.Width, pb.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Each axis gets a quarter-height strip with its zero line in the middle.
                int h = pb.Height / 4;
                for (int ax = 0; ax < 4; ax++)
                {
                    if ((UseAxisInfo & (1 << ax)) == 0) continue;
                    int top = ax * h, c = top + h / 2;
                    g.DrawLine(Pens.LightGray, 0, c, pb.Width, c);
                    g.DrawString("XYZU"[ax].ToString(), SystemFonts.DefaultFont, Brushes.Gray, 2, top + 2);
                    // The speed scale fits ±MxPps into half the strip minus 4 px.
                    double scale = (h / 2 - 4) / (double)Math.Max(1, fm1.MxPps[ax]);
                    int pos = 0, maxpos = 1;
                    if (ViewMode == 1)
                    {
                        // The position view scales by the total pulse count instead, and maxpos
                        // starts at 1 so it is never 0.
                        for (int k = 1; k < Pnum[ax]; k++) maxpos += PLSsub[ax, k];
                        scale = (h / 2 - 4) / (double)maxpos;
                    }
                    Pen pen = new Pen(ax == UseAxis ? Color.MediumBlue : Color.Green, ax == UseAxis ? 2 : 1);
                    PointF last = PointF.Empty;
                    for (int k = 0; k < Pnum[ax]; k++)
                    {
                        if (k > 0) pos += Math.Sign(PV[ax, k, 1] + PV[ax, k - 1, 1]) * PLSsub[ax, k];
                        float y = (float)(c - (ViewMode == 1 ? pos : PV[ax, k, 1]) * scale);
                        PointF p = new PointF((float)Xof(PV[ax, k, 0]), y);
                        if (k > 0) g.DrawLine(pen, last, p);
                        if (ax == UseAxis && ViewMode == 0) g.FillRectangle(Brushes.Red, p.X - 3, p.Y - 3, 6, 6);
                        last = p;
                    }
                    // 異常のある移動を色で示す
                    for (int m = 0; m < PcNum[ax]; m++)
                    {
                        if (Error[ax, m] == 0 && Warning[ax, m] == 0) continue;
                        float x1 = (float)Xof(PV[ax, LinePoint[ax, m, 0], 0]), x2 = (float)Xof(PV[ax, LinePoint[ax, m, 1], 0]);
                        // Translucent overlay (alpha 48) over the move's time span: red for an
                        // Error, orange for a Warning only.
                        g.FillRectangle(new SolidBrush(Color.FromArgb(48, Error[ax, m] != 0 ? Color.Red : Color.Orange)), x1, top, x2 - x1, h);
                    }
                }
            }
            pb.Image = bmp;
        }

        // 編集中の軸の点をつかんで動かす
        private void Pb_MouseDown(object sender, MouseEventArgs e)
        {
            if (ViewMode != 0) return;
            // Uses the same zero line and scale as DrawGraph for this strip; pb.Height/8 is half
            // of a quarter strip.
            int ax = UseAxis, c = ax * (pb.Height / 4) + pb.Height / 8;
            double scale = (pb.Height / 8 - 4) / (double)Math.Max(1, fm1.MxPps[ax]);
            for (int k = 0; k < Pnum[ax]; k++)
            {
                // The hit box is 5 px each way, and the first matching point wins.
                if (Math.Abs(Xof(PV[ax, k, 0]) - e.X) < 5 && Math.Abs(c - PV[ax, k, 1] * scale - e.Y) < 5)
                {
                    DragPoint = k;
                    // Selects the matching grid row so menu edits act on the grabbed point.
                    if (k < dg.Rows.Count) dg.CurrentCell = dg[0, k];
                    return;
                }
            }
        }

        private void Pb_MouseMove(object sender, MouseEventArgs e)
        {
            if (DragPoint < 0 || e.Button != MouseButtons.Left) return;
            int ax = UseAxis, k = DragPoint, n = fm1.InBlockCnt[Target, ax], c = ax * (pb.Height / 4) + pb.Height / 8;
            double scale = (pb.Height / 8 - 4) / (double)Math.Max(1, fm1.MxPps[ax]);
            // Inverse of Xof: turns the pixel back into a time.
            int t = (int)((e.X - 5) * Math.Max(1, ViewMaxTime - ViewMinTime) / (pb.Width - 10.0)) + ViewMinTime;
            int lo = k == 0 ? 0 : fm1.PointValue[Target, ax, k - 1, 0];
            int hi = k == n - 1 ? int.MaxValue : fm1.PointValue[Target, ax, k + 1, 0];
            // Same neighbour clamp as grid edits, and point 0 stays at 0.
            fm1.PointValue[Target, ax, k, 0] = k == 0 ? 0 : Math.Max(lo, Math.Min(hi, t));
            // Speed is clamped to ±MxPps, so a drag cannot go past the current graph scale.
            fm1.PointValue[Target, ax, k, 1] = Math.Max(-fm1.MxPps[ax], Math.Min(fm1.MxPps[ax], (int)Math.Round((c - e.Y) / scale)));
            // PV is updated too, so DrawGraph shows the drag before Store reanalyses.
            PV[ax, k, 0] = fm1.PointValue[Target, ax, k, 0];
            PV[ax, k, 1] = fm1.PointValue[Target, ax, k, 1];
            DrawGraph();
        }

        // ホイールで時間軸を拡大・縮小し、表示範囲をメイン画面に示す
        private void Pb_MouseWheel(object sender, MouseEventArgs e)
        {
            // The time under the cursor becomes the zoom centre.
            int center = (int)((e.X - 5) * Math.Max(1, ViewMaxTime - ViewMinTime) / (pb.Width - 10.0)) + ViewMinTime;
            // Wheel up halves the width and wheel down doubles it, within 10 ms and MaxTime.
            // Example: MaxTime 1000, width 1000, wheel up at 700 ms gives width 500 and a view of
            // 450–950.
            TimeWidth = Math.Max(10, Math.Min(MaxTime, e.Delta > 0 ? TimeWidth / 2 : TimeWidth * 2));
            // The window is kept inside 0..MaxTime.
            ViewMinTime = Math.Max(0, Math.Min(MaxTime - TimeWidth, center - TimeWidth / 2));
            ViewMaxTime = ViewMinTime + TimeWidth;
            fm1.Draw_MultipleOperationRange(Target, ViewMaxTime, ViewMinTime, MaxTime);
            DrawGraph();
        }
    }
}
