/*
 * Draws the flowchart grid's cells and supports the pattern editor, block numbering, tabs, message
 * boxes, the Wi-Fi link and the connection indicator. Each draw method turns a part's command
 * words into one or two lines of text over an image-list background. It then stores the bitmap in
 * the FlowChart cell of row RowIndexWork. SelTag picks the part whose COMM, Ignore and Debug
 * entries are read, so callers must set both SelTag and RowIndexWork before calling. Ignored parts
 * are stored as a grayscale copy, and parts with Debug bit 0 set get a red dot.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace MP_Builder
{
    public partial class Form1 : Form
    {
        //-----------------------------------------------
        // 定数
        //-----------------------------------------------
        const int MAX_LNG = 20;                     // コンボボックス・メニューの高さ
        const int MarkerH = 30;                     // マーカー行の高さ
        const int ScrolW = 19;                      // スクロールバーの幅・テキストボックスの高さ
        const int CurH = 24;                        // ツール一覧の行の高さ
        const int FlowW = 200;                      // フロー列の幅
        public const int MAX_TAG = 65536;           // 処理番号の最大数
        const int AXISNUM = 4;                      // 軸数
        const int MAX_LIMT = 500;                   // 制限値の最大数
        const int DefaultTimeWidth = 3000;          // インチング用 TimerFlag の先頭
        const int MAX_UART_TRANSFER = 252;          // レジスタ読み出し結果の先頭レジスタ (REG252～255)
        const byte MAX_UART_TRANSFER_2 = 250;       // BLE 切断コマンド
        /// <summary>
        /// Indexes into the third dimension of PCL_SET_D; this file reads PRFL and PRFH as start
        /// and top speed, and PRMG as the push amount.
        /// </summary>
        const int PRMV = 0, PRFL = 1, PRFH = 2, PRUR = 3, PRDR = 4, PRMG = 5, PRDP = 6, PRMD = 7;
        public static int WaitMAx = 100;            // 実行中にメッセージを処理する間隔 (呼び出し回数)
        public int RENV6 = 17;
        public int RENV7 = 18;
        /// <summary>
        /// Sentinel compared by MakeLimitStr: a limit equal to it is shown as the default text, and
        /// a low value equal to it is shown as "-".
        /// </summary>
        public int LinitDefo = 99999999;            // 制限値なし
        const string WifiAddressDefo = "192.168.1.10";

        //-----------------------------------------------
        // 変数
        //-----------------------------------------------
        int NextTagNumber = 0;
        public int InitAxisSub = 0;
        int LanguageNumber = 0;
        int TagWork = 0;
        int PasteIndex = 0;
        int Sub_CommrNum = 0;
        public int LimitCnt = 0;
        Thread Threads;
        string label_work = "";
        Label[] l_SelAxis;
        StreamWriter TstCWriter;
        StreamWriter Log4ExcelWriter;
        Image ImLablWk, ImLablBk, ImFlowWk, ImFlowBk, ImFlow2Wk, ImFlow2Bk, ImJumpWk, ImJumpBk;
        public string WifiAddress = WifiAddressDefo;   // Wi-Fi 基板のアドレス (MP_Builder.ini の "Wi-Fi address = ..." 行)

        //-----------------------------------------------
        // 型
        //-----------------------------------------------
        public class CmbObject
        {
            public object Key;
            public string Text;
            public CmbObject(int key, string text) { Key = key; Text = text; }
            /// <summary>
            /// Combo boxes display whatever ToString returns, so the list shows Text while Key
            /// keeps the boxed int for lookup.
            /// </summary>
            public override string ToString() { return Text; }
        }

        public static class CustomMessageBox
        {
            /// <summary>
            /// Forwards unchanged to MessageBox.Show; WorkMessage and the FMC32 conversion both
            /// show their dialogs through it.
            /// </summary>
            public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
            {
                return MessageBox.Show(owner, text, caption, buttons, icon);
            }
        }

        public static class STGF2
        {
            public const int DICONNECT = 11;        // BLE 接続済み (再接続が必要)
        }

        /// <summary>
        /// Values are FlowChart column indexes: LABL 0, FLOW 1, JUMP 2, COMENT 3.
        /// </summary>
        enum DGCOL { LABL, FLOW, JUMP, COMENT }
        enum DeviceKindOpe { PSPC4 = 0, PCL6145 = 1, PCD2112 = 2, PCD46x1 = 3, OTHERS = 4 }
        enum TypePart { SET = 0, IF = 1, GROUP = 2, ADD = 3, Parallel = 4 }
        enum OBJECTMODE { RUN = 0 }
        enum TabLabel { pauseTab = 5 }
        enum MP_Builder_Mode { Origin_M = 6, Origin_2 = 11 }

        // ミリ秒の時刻
        uint GetTime()
        {
            // TickCount wraps, so callers should compare times by uint subtraction, which stays
            // correct across the wrap.
            return (uint)Environment.TickCount;
        }

        //-----------------------------------------------
        // フローチャートの描画
        //-----------------------------------------------
        /// <summary>
        /// 行 RowIndexWork のセルに、画像リストの画像を下地にして 1～2 行の文字を描く。
        /// 列は画像リストで決まる (iml_flow: フロー列、iml_jmp の 0: ラベル列、それ以外: ジャンプ列)。
        /// bold が 1 なら太字。無視 (Ignore) のパーツは灰色、ブレークポイントは赤丸を付ける。
        /// </summary>
        private void DrawText(string s0, string s1, int bold, Brush br, ImageList il, int idx, int x, int y1, int y2)
        {
            // Example: LabelTextDraw passes iml_jmp with index 0, giving the label column;
            // BranchTextDraw passes iml_jmp with index 2, giving the jump column.
            int col = (il == iml_flow) ? (int)DGCOL.FLOW : (idx == 0) ? (int)DGCOL.LABL : (int)DGCOL.JUMP;
            // The height grows for y2 only when a second line exists; an index past the image
            // count gives a cell with no background.
            Bitmap bmp = NewCell(col, s1 != "" ? y2 : 0, il.Images.Count > idx ? il.Images[idx] : null);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font f = new Font(d_font, bold == 1 ? FontStyle.Bold : FontStyle.Regular))
            {
                // Text is drawn without antialiasing onto the transparent bitmap.
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                g.DrawString(s0, f, br, x, y1);
                if (s1 != "") g.DrawString(s1, f, br, x, y2);
            }
            PutCell(col, bmp);
        }

        /// <summary>
        /// パターンのフロー画像: 使用軸ごとに色 (iml_flow の番号) を並べ、2 行の文字を描く
        /// </summary>
        private void DrawText_PC(string s0, string s1, int[] color, Brush br, int axis, int idx, int x, int y1, int y2)
        {
            Bitmap bmp = NewCell((int)DGCOL.FLOW, y2, iml_flow.Images[idx]);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                // Bits 0-3 of axis mark the axes in use; each gets a 14x14 swatch in a 2x2 grid:
                // axis 0 at (4,5), axis 1 at (19,5), axis 2 at (4,20), axis 3 at (19,20). Colour
                // numbers past the image list are skipped.
                for (int i = 0; i < 4; i++)
                {
                    if ((axis & (1 << i)) != 0 && color[i] < iml_flow.Images.Count)
                        g.DrawImage(iml_flow.Images[color[i]], 4 + (i % 2) * 15, 5 + (i / 2) * 15, 14, 14);
                }
                g.DrawString(s0, d_font, br, x, y1);
                g.DrawString(s1, d_font, br, x, y2);
            }
            PutCell((int)DGCOL.FLOW, bmp);
        }

        /// <summary>
        /// レジスタ演算のフロー画像: 演算式と、value が 0 以上ならその値 (実行中のレジスタ値)
        /// </summary>
        private void DrawText_REG(string s0, Brush br, int idx, int value, int x, int y1, int y2)
        {
            // A negative value hides the second line; value 5 adds "( 5 )" below the expression.
            DrawText(s0, value >= 0 ? "( " + value.ToString() + " )" : "", 0, br, iml_flow, idx, x, y1, y2);
        }

        // 列 col の大きさの透明な画像 (文字の 2 行目 y2 が入る高さ) に下地を描く
        private Bitmap NewCell(int col, int y2, Image back)
        {
            int w = FlowChart.Columns[col].Width;
            // The height is at least FlowH; for example, y2 = 22 with a 12-pixel font needs 36.
            int h = Math.Max(FlowH, y2 + d_font.Height + 2);
            Bitmap bmp = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Backgrounds one pixel wide or less are not drawn, which leaves the cell
                // transparent.
                if (back != null && back.Width > 1) g.DrawImage(back, 0, 0, w, h);
                if (col == (int)DGCOL.FLOW && SelTag >= 0 && (Debug[SelTag] & 1) != 0)
                    g.FillEllipse(Brushes.Red, w - 12, 4, 8, 8);
            }
            return bmp;
        }

        private void PutCell(int col, Bitmap bmp)
        {
            // A row outside the grid is ignored silently, so drawing with a stale RowIndexWork
            // does nothing.
            if (RowIndexWork < 0 || RowIndexWork >= FlowChart.RowCount) return;
            // Ignored parts keep only the grayscale copy, so their cell cannot be recoloured
            // without redrawing.
            FlowChart[col, RowIndexWork].Value = (SelTag >= 0 && Ignore[SelTag]) ? grayscale(bmp) : bmp;
        }

        private Brush SetTextColor()
        {
            if (SelTag >= 0 && Ignore[SelTag]) return Brushes.Gray;
            return Brushes.Blue;
        }

        private void RegTextDraw()
        {
            int a = COMM[SelTag, 1], b = COMM[SelTag, 2];
            string s;
            // The low 4 bits of word 0 choose the operation; word 1 is the target register and
            // word 2 a register or a constant. Example: COMM = {3, 5, 10} reads "REG5 = REG5 +
            // 10".
            switch (COMM[SelTag, 0] & 15)
            {
                case 1: s = "REG" + a + " = REG" + a + " + REG" + b; break;
                case 2: s = "REG" + a + " = REG" + a + " - REG" + b; break;
                case 3: s = "REG" + a + " = REG" + a + " + " + b; break;
                case 4: s = "REG" + a + " = REG" + a + " - " + b; break;
                default: s = "REG" + a + " = " + b; break;
            }
            // 実行中 (フローチャート操作不可) は演算後のレジスタ値も表示する
            DrawText_REG(s, Brushes.Black, 1, FlowChart.Enabled ? -1 : REG[a & 255], 26, 8, 22);
        }

        private void JumpTextDraw()
        {
            int a = COMM[SelTag, 1], b = COMM[SelTag, 2];
            string s;
            switch (COMM[SelTag, 0] & 15)
            {
                case 1: s = "IF ZERO"; break;
                case 2: s = "IF NOT ZERO"; break;
                case 3: s = "IF OVER"; break;
                case 4: s = "IF REG" + a + " == " + b; break;
                case 5: s = "IF REG" + a + " != " + b; break;
                // Cases 6 and 7 test an input signal; a packs the axis and port, and case 6 tests
                // for L while case 7 tests for H.
                case 6:
                case 7:
                    int ax = 0, port = 0;
                    SetJumpString2(a, ref ax, ref port);
                    // A renamed signal is shown in place of its type name.
                    string name = hPulGen.SignalReName[ax, port] != "" ? hPulGen.SignalReName[ax, port] : hPulGen.SignalType[ax, port];
                    s = "IF " + name.Trim() + ((COMM[SelTag, 0] & 15) == 6 ? " = L" : " = H");
                    break;
                default: s = "JUMP"; break;
            }
            DrawText(s, "", 1, Brushes.Black, iml_flow, 1, 40, 15, 10);
        }

        // 分岐パーツ: 分岐先ラベルをジャンプ列に描き、下の区切り行に縦線をつなぐ
        private void BranchTextDraw(string label)
        {
            DrawText(label, "", 0, Brushes.Black, iml_jmp, 2, MAX_LNG, 15, 100);
            // The row below a branch is a separator, and it gets the vertical connector image so
            // the flow line continues.
            if (RowIndexWork + 1 < FlowChart.RowCount) FlowChart[(int)DGCOL.FLOW, RowIndexWork + 1].Value = iml_tate.Images[0];
        }

        private void LabelTextDraw(string label)
        {
            // An empty label draws only the plain background image, with no text.
            if (label == "") FlowChart[(int)DGCOL.LABL, RowIndexWork].Value = iml_jmp.Images[2];
            else DrawText(label, "", 1, SetTextColor(), iml_jmp, 0, 4, 15, 100);
        }

        /// <summary>
        /// 待ち (WAIT) パーツの文字。ms が 0 以上なら残り時間を表示する
        /// </summary>
        private void WaitTextDraw(int ms)
        {
            int type = COMM[SelTag, 0] & 255;
            // The wait time is split into 16-bit words: COMM[2] = 1 and COMM[1] = 500 give 65536 +
            // 500 = 66036 ms.
            uint time = (uint)COMM[SelTag, 2] * MAX_TAG + COMM[SelTag, 1];
            string t = "WAIT " + (ms >= 0 ? ms : (long)time).ToString() + "ms";
            string s1 = "";
            // Types 1 and 3 add a second line, type 2 replaces the text, and type 5 waits for a
            // port level in bit 8 of word 1.
            switch (type)
            {
                case 1: s1 = "Excitation OFF"; break;
                case 2: t = "READ RPLS -> REG252-255"; break;
                case 3: s1 = "Excitation change"; break;
                case 5:
                    t = "WAIT" + MakePortName(SelTag) + (((COMM[SelTag, 1] & 0x100) != 0) ? " = H" : " = L");
                    break;
            }
            // A live countdown (ms ≥ 0) is red. A single line starts at x 64, y 15; two lines
            // start at x 40, with rows at 8 and 22.
            DrawText(t, s1, 0, ms >= 0 ? Brushes.Red : Brushes.Black, iml_flow, 1, s1 == "" ? 64 : 40, s1 == "" ? 15 : 8, 22);
        }

        // 別スレッドからも呼ばれる WaitTextDraw
        private void WaitTextDraw_real(int ms)
        {
            // Invoke is synchronous, so a worker thread waits here until the UI thread has redrawn
            // the cell.
            if (InvokeRequired) Invoke(new Action<int>(WaitTextDraw), ms);
            else WaitTextDraw(ms);
        }

        // 信号待ちのポート名 (COMM[tag,1]: bit8 レベル、bit4-7 軸、bit0-3 ポート)
        private string MakePortName(int tag)
        {
            // Example: word 1 = 0x123 gives level H (bit 8), group 2 and bit 3. Group 4 or more,
            // bit 8 or more, or an empty signal type falls back to " P2-3"-style text.
            int group = (COMM[tag, 1] & 240) >> 4, bit = COMM[tag, 1] & 15;
            if (group < 4 && bit < 8 && hPulGen.SignalType[group, bit] != "")
            {
                string s = " " + hPulGen.SignalType[group, bit];
                if (hPulGen.SignalReName[group, bit] != "") s += " : " + hPulGen.SignalReName[group, bit];
                return s;
            }
            return " P" + group + "-" + bit;
        }

        // 分岐のポート指定 (k*4+i) を軸とポートに分ける
        private void SetJumpString2(int v, ref int axis, ref int port)
        {
            // Example: v = 6 gives axis 1, port 2.
            axis = (v >> 2) & 3;
            port = v & 3;
        }

        private Image grayscale(Image img)
        {
            Bitmap bmp = new Bitmap(img.Width, img.Height);
            // Each output colour channel is 0.3R + 0.59G + 0.11B, and alpha is kept, so
            // transparent areas stay transparent.
            ColorMatrix cm = new ColorMatrix(new float[][] {
                new float[] { .3f, .3f, .3f, 0, 0 }, new float[] { .59f, .59f, .59f, 0, 0 }, new float[] { .11f, .11f, .11f, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 }, new float[] { 0, 0, 0, 0, 1 } });
            using (ImageAttributes ia = new ImageAttributes())
            using (Graphics g = Graphics.FromImage(bmp))
            {
                ia.SetColorMatrix(cm);
                g.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, ia);
            }
            return bmp;
        }

        //-----------------------------------------------
        // パターン
        //-----------------------------------------------
        // 加速・一定速・減速の合計時間 (ms)
        ulong SetTortal_ulong()
        {
            // A label that does not parse counts as 0, so the total is never an error.
            ulong up, dw, top;
            ulong.TryParse(l_UpTime.Text, out up);
            ulong.TryParse(l_DwTime.Text, out dw);
            ulong.TryParse(l_TopTime.Text, out top);
            return up + dw + top;
        }

        string SetTortal()
        {
            return SetTortal_ulong().ToString() + " ms";
        }

        // 傾き (加速・減速 1ms あたりの速度変化 pps) の表示
        private void SetSlop(Label up, Label dw)
        {
            // Slopes are shown only when ViewKatamuki is checked and the axis is in use (cb_use
            // unchecked).
            up.Visible = dw.Visible = ViewKatamuki.Checked && !cb_use.Checked;
            if (SelTag < 0 || !up.Visible) return;
            // Example: FL 100 pps, FH 1100 pps and a 500 ms up time give 1000 / 500 = "2.00" pps
            // per ms; a time that is not a positive number shows "-".
            double d = (double)PCL_SET_D[SelTag, hPulGen.SelAxis, PRFH] - PCL_SET_D[SelTag, hPulGen.SelAxis, PRFL];
            double t;
            up.Text = double.TryParse(l_UpTime.Text, out t) && t > 0 ? (d / t).ToString("0.00") : "-";
            dw.Text = double.TryParse(l_DwTime.Text, out t) && t > 0 ? (d / t).ToString("0.00") : "-";
        }

        // 選択軸を使うときだけパターンを入力できる (cb_use は「使わない」のチェック)
        private void ChangeBool(bool use)
        {
            bool multi = Check_MultipleOperation(SelTag);
            t_PRMV.Enabled = t_PRFH.Enabled = t_PRFL.Enabled = t_UpTime.Enabled = t_DwTime.Enabled = cb_OpeMode.Enabled = use;
            // A part running multiple operation also locks direction and speed pattern, even when
            // the axis is in use.
            cb_cw.Enabled = cb_PatMode.Enabled = use && !multi;
            SetSlop(l_UpKatamuki, l_DwKatamuki);
        }

        // 押し込み量 (PRMG) の入力は原点復帰 (距離の解析+押込) のときだけ
        private void SetVisble_PRMV_sub()
        {
            bool v = SelTag >= 0 && OPMODE[SelTag, hPulGen.SelAxis] == (int)MP_Builder_Mode.Origin_2;
            t_PRMV_sub.Visible = l_PRMV_sub.Visible = v;
            if (v) t_PRMV_sub.Text = PCL_SET_D[SelTag, hPulGen.SelAxis, PRMG].ToString();
        }

        private void SetTimeUpIndex()
        {
            // ProFlag is held true only while the index is set, then restored to its previous
            // value. A time missing from TimeUpList leaves the combo unchanged but still updates
            // the label.
            int i = Array.IndexOf(TimeUpList, OrgTimeUp_ms);
            if (i >= 0 && i < cm_TimeUp.Items.Count)
            {
                bool f = ProFlag;
                ProFlag = true;
                cm_TimeUp.SelectedIndex = i;
                ProFlag = f;
            }
            // Integer division shows whole seconds: 2500 ms shows "2".
            l_tu.Text = (OrgTimeUp_ms / 1000).ToString();
        }

        /// <summary>
        /// 加減速の指定単位 (0: ms、1: パルス数) を変え、全パターンの加減速値を新しい単位に換算する
        /// (加減速中のパルス数 = (初速 + 最高速) / 2 × 時間)
        /// </summary>
        private void SwapUnits(int type)
        {
            // Only pattern parts (ToolSel 3) in use are converted. The values are converted
            // whatever AcDcType currently holds, so callers must call only when the unit really
            // changes.
            for (int tag = 0; tag < MAX_TAG; tag++)
            {
                if (!UseTagNumber[tag] || ToolSel[tag] != 3) continue;
                for (int ax = 0; ax < AXISNUM; ax++)
                {
                    // sp is the mean of start and top speed in pulses per ms. Example: FL 100, FH
                    // 1100 gives 0.6; type 1 turns 500 ms into 300 pulses, and the reverse turns
                    // 300 back into 500.
                    double sp = ((double)PCL_SET_D[tag, ax, PRFL] + PCL_SET_D[tag, ax, PRFH]) / 2000.0;
                    for (int k = UP_mSEC_s; k <= DOWN_mSEC_s; k++)
                    {
                        double v = PCL_SET_D[tag, ax, k];
                        if (type == 1) v = v * sp;
                        else v = sp > 0 ? v / sp : v;
                        // Rounding to uint means a round trip can drift by a unit.
                        PCL_SET_D[tag, ax, k] = (uint)Math.Round(v);
                    }
                }
            }
            AcDcType = type;
            // Marks the flow as modified.
            ModifyF = 1;
        }

        //-----------------------------------------------
        // 複数運転 (ブロック)
        //-----------------------------------------------
        // 動作モード 9 (複数運転) の軸があるパターンか
        private bool Check_MultipleOperation(int tag)
        {
            // Only plain patterns (word 0 = 0) can be multiple operation; a negative tag is false.
            if (tag < 0 || COMM[tag, 0] != 0) return false;
            for (int i = 0; i < AXISNUM; i++)
            {
                if (OPMODE[tag, i] == 9) return true;
            }
            return false;
        }

        private int GetNextBlockNumber()
        {
            for (int i = 0; i < MaxBlockNumbers; i++)
            {
                if (!UseBlockNumber[i]) return i;
            }
            // -1 means every block number is taken.
            return -1;
        }

        // 複数運転の展開で使う、フローでも展開でも使っていない処理番号 (NextTagNumber は実行の最後の命令 AddCOMMr_last が使う)
        private int GetNextTagNumberSub()
        {
            for (int i = 0; i < MAX_TAG; i++)
            {
                if (!UseTagNumberSub[i] && i != NextTagNumber) return i;
            }
            // Returns 0 when every number is taken, the same value as a free number 0.
            return 0;
        }

        // フローの使用状況を展開用にコピーし、使用中のブロックを数え直す
        private void Copy_UseBlockNumber()
        {
            Array.Copy(UseTagNumber, UseTagNumberSub, MAX_TAG);
            Array.Clear(UseBlockNumber, 0, UseBlockNumber.Length);
            // Flow rows start at index 2. COMM word 3 holds a 1-based block number, so block 3
            // marks UseBlockNumber[2].
            for (int i = 2; i < FlowChart.RowCount; i++)
            {
                int tg = Convert.ToInt32(FlowChart[0, i].Tag);
                if (tg >= 0 && COMM[tg, 0] == 0 && COMM[tg, 3] > 0) UseBlockNumber[COMM[tg, 3] - 1] = true;
            }
        }

        private void Block_clear()
        {
            // Restores each block's defaults: no axes, UseAxisInfo_D 1 and MaxTime_D 1000.
            for (int i = 0; i < MaxBlockNumbers; i++)
            {
                UseBlockNumber[i] = false;
                for (int j = 0; j < AXISNUM; j++) InBlockCnt[i, j] = 0;
                UseAxis_D[i] = 0;
                UseAxisInfo_D[i] = 1;
                MaxTime_D[i] = 1000;
            }
        }

        //-----------------------------------------------
        // 画面
        //-----------------------------------------------
        // 単独実行中は、実行ボタン (b_go) 以外でフローを動かせないようにする
        private void SingleExecutionEnableChange(bool en)
        {
            FlowChart.Enabled = en;
            bt_start.Enabled = en;
            startSToolStripMenuItem.Enabled = en;
            bt_HardSet.Enabled = en;
        }

        private void TabPageManager(TabControl tab)
        {
            // Records every page as visible; this must run before ChangeTabPageVisible, which
            // indexes this array.
            _tabControl = tab;
            _tabPageInfos = new TabPageInfo[tab.TabPages.Count];
            for (int i = 0; i < tab.TabPages.Count; i++) _tabPageInfos[i] = new TabPageInfo(tab.TabPages[i], true);
        }

        // タブを順番を保ったまま表示・非表示にする
        private void ChangeTabPageVisible(int index, bool visible)
        {
            // Pages are re-added from the full list, so hiding page 1 of 3 leaves 0 and 2, and
            // showing it again restores the order 0, 1, 2.
            if (index < 0 || index >= _tabPageInfos.Length || _tabPageInfos[index].Visible == visible) return;
            _tabPageInfos[index].Visible = visible;
            _tabControl.SuspendLayout();
            _tabControl.TabPages.Clear();
            foreach (TabPageInfo t in _tabPageInfos)
            {
                if (t.Visible) _tabControl.TabPages.Add(t.TabPage);
            }
            _tabControl.ResumeLayout();
        }

        private void CopyListViewToClipboard(ListView lv)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ListViewItem item in lv.Items) sb.AppendLine(item.Text);
            // An empty list leaves the clipboard as it was.
            if (sb.Length > 0) Clipboard.SetText(sb.ToString());
        }

        // type 4: はい/いいえ、それ以外: OK。はい/OK なら 1
        private int WorkMessage(string text, string caption, int type)
        {
            // Type 4 asks Yes/No with a warning icon; every other type shows OK with an error
            // icon. Yes or OK returns 1, anything else 0.
            DialogResult r = CustomMessageBox.Show(this, text, caption, type == 4 ? MessageBoxButtons.YesNo : MessageBoxButtons.OK,
                type == 4 ? MessageBoxIcon.Warning : MessageBoxIcon.Error);
            return (r == DialogResult.Yes || r == DialogResult.OK) ? 1 : 0;
        }

        // 上限値の表示文字列
        private string MakeLimitStr(string name, int lim, int low)
        {
            if (lim == LinitDefo) return LNselDefo_s;
            // Example: lim 1000, low 200 give "Limit ( 1000/  200) pps : name", with both values
            // right-aligned to width 5.
            string wk = "Limit (" + string.Format("{0, 5}", lim) + "/";
            if (low == LinitDefo) return wk + "    -) pps : " + name;
            return wk + string.Format("{0, 5}", low) + ") pps : " + name;
        }

        /// <summary>
        /// Wi-Fi 基板のネットワーク (profile と同名) を OS の無線コマンド netsh wlan で探して接続する:
        /// 0 接続した、1 名前が無い、-10 無線機能が無い (取得に失敗)、-20 ネットワークは見えるが
        /// 同名のプロファイルが無い、-30 ネットワークが見えない。接続中のネットワークは hFTDI.PreProfile
        /// に覚える (閉じる時にそこへ戻す)。
        /// </summary>
        private int SerachWifi(string profile)
        {
            if (profile == null) return 1;
            string[] ifs = Netsh("show interfaces");
            // No "GUID" line in the interface list is taken to mean no wireless interface, which
            // returns -10.
            if (ifs == null || !Array.Exists(ifs, l => l.Trim().StartsWith("GUID"))) return -10;
            string now = Array.Find(ifs, l => l.Trim().StartsWith("SSID"));
            now = (now == null) ? "" : now.Substring(now.IndexOf(':') + 1).Trim();
            // The current network is remembered only when it differs from the target, so
            // reconnecting to the target does not overwrite it.
            if (now != profile) hFTDI.PreProfile = now;
            Predicate<string> named = l => l.Contains(":") && l.Substring(l.IndexOf(':') + 1).Trim() == profile;
            // Only lines starting with "SSID" count; trimmed BSSID lines start with "B", so they
            // are excluded. A network that is not visible returns -30 before any profile check.
            if (!Array.Exists(Netsh("show networks") ?? new string[0], l => l.Trim().StartsWith("SSID") && named(l))) return -30;
            if (!Array.Exists(Netsh("show profiles") ?? new string[0], named)) return -20;
            // Returns 0 once connect is issued; it does not wait for the link to come up.
            if (now != profile) Netsh("connect name=\"" + profile + "\"");
            return 0;
        }

        // netsh wlan の出力 (行ごと)。起動できなければ null。
        private static string[] Netsh(string args)
        {
            try
            {
                var psi = new System.Diagnostics.ProcessStartInfo("netsh", "wlan " + args) { UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true };
                using (var p = System.Diagnostics.Process.Start(psi))
                {
                    string o = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    // Splitting on '\n' leaves any '\r' in place, which is why callers Trim each
                    // line.
                    return o.Split('\n');
                }
            }
            catch
            {
                // Any failure to start or read netsh returns null, and callers treat null as no
                // output.
                return null;
            }
        }

        /// <summary>
        /// 選択中のデバイス番号に基板が応答したかを l_DevSelNum の色で示す (黄色: 応答なし、実行できない)。
        /// Searching は基板を調べ直している最中 (番号が決まる前)。
        /// </summary>
        public void CheckConected(bool Searching)
        {
            int sel = cb_DevSelNum.SelectedIndex;
            // Only device numbers 0-3 can show as connected, and never while searching.
            bool on = !Searching && sel >= 0 && sel < 4 && UseDevNo[sel];
            l_DevSelNum.ForeColor = on ? SystemColors.ControlText : Color.Yellow;
            l_DevSelNum.BackColor = on ? SystemColors.Control : Color.Gray;
        }
    }
}
