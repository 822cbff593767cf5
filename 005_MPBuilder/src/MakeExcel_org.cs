/*
 * Turns the numbered log files in the working folder's log directory into a result report: one
 * table row per reported axis, holding two values, their gap and a verdict against a tolerance,
 * plus a per-axis error summary. ReadAndExcel first tries ProgIDs in turn until an Excel
 * automation object can be created. If one is created, it parses the logs into a 2-D object table,
 * writes that table into a new workbook, formats it, and saves it under the next free numbered
 * .xlsx name. If no Excel can be created, or any step of the Excel path throws, the same parse
 * runs again and the table is written as a CSV instead. Only after a report file is written are
 * the logs deleted; the helper methods colour cells and test whether an output file is held open.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

using System.Drawing;
using Microsoft.Office.Interop.Excel;
using _Excel = Microsoft.Office.Interop.Excel;

namespace MP_Builder
{
    /// <summary>
    /// Apart from the probe object and its type, the class keeps no state; ReadAndExcel sets both
    /// only while Excel output is still being attempted.
    /// </summary>
    public class MakeExcel_org
    {
        /// <summary>
        /// Late-bound instance from the first ProgID that could be created; it only confirms that
        /// automation works and is quit before the typed Application does the real work.
        /// </summary>
        private object xlApplication;
        /// <summary>
        /// Type resolved from the current ProgID; an unregistered ProgID yields null, which makes
        /// CreateInstance throw and moves the loop on to the next entry.
        /// </summary>
        private System.Type classType;

        //=======================================================
        private void SetCellTop(Worksheet ws1, string str, int col, int Top)
        {
            Range rng;
            // Cells takes (row, column), so Top is the row and col the column despite the
            // parameter order.
            rng = ws1.Cells[Top, col];
            rng.Value2 = str;
            rng.Interior.Color = Color.LemonChiffon;
        }

        //=======================================================
        private void SetCellColor(Worksheet ws1, int col, int Top)
        {
            Range rng;
            // Called with (2, 2) to tint B2, the merged title cell that holds the import file
            // name.
            rng = ws1.Cells[Top, col];
            rng.Interior.Color = Color.LemonChiffon;
        }

        //=======================================================
        private bool FileAccessCheck(string fname)
        {
            FileStream fs = null;

            try{
                // Opening read-write with FileShare.None fails with an IOException while another
                // process has the file open, so true means "in use"; other exception types such as
                // access denied are not caught here and reach the caller.
                fs = new FileStream(fname, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException){
                // A missing file also raises an IOException subclass, which is why both callers
                // test File.Exists first.
                return true;
            }
            finally{
                if (fs != null){
                    // The handle is released even on success, otherwise the File.Delete that
                    // follows would fail on this method's own lock.
                    fs.Close();
                }
            }
            return false;
        }

        //=======================================================
        public void ReadAndExcel(Form1 fm1, int LogFileCounts, int ToleranceValue)
        {
            // ProgIDs are tried in this order until one can be instantiated; the trailing "X" is a
            // sentinel marking the end of the list, not a ProgID.
            string[] file_ext = new string[]{
                "Excel.Application.17",
                "Excel.Application.16",
                "Excel.Application",
                "Excel.Application.20",
                "Excel.Application.19",
                "Excel.Application.18",
                "Excel.Application.15",
                "Excel.Application.14",
                "Excel.Application.12",
                    "X"
            };

            // ix indexes file_ext; ssp stays true while Excel output is the goal and becomes false
            // once CSV is the fallback.
            int ix = 0;
            bool ssp = true;
            // Each pass creates Excel (while ssp) and then builds the whole report; the loop ends
            // by return on success, by the break at the bottom after a CSV error, or when the list
            // is exhausted in CSV mode.
            while (true)
            {
                try{
                    if (ssp)
                    {
                        classType = Type.GetTypeFromProgID(file_ext[ix]);
                        xlApplication = Activator.CreateInstance(classType);
                    }


                    // All buffers are rebuilt on each pass, so switching to CSV reparses the logs
                    // from scratch, which works because the logs are only deleted after success.
                    try{
                        //============================================
                        string[] Cmt = new string[100000];
                        // Fixed capacity of 100000 records, each with four axis slots 0–3; result
                        // marks which axes a record actually reported, and more records than this
                        // throw into the catch.
                        bool[,] result = new bool[100000, 4];
                        int[,] SimVal = new int[100000, 4];
                        int[,] NormVal = new int[100000, 4];
                        int[,] Gap = new int[100000, 4];

                        // Index of the current record, -1 until the first '#' line; after the read
                        // loop it is incremented to become the record count.
                        int rc_max = -1;
                        int ans_dtl_start_line = 2;
                        int filecol = 13;
                        int work_ix = 1;
                        // The result header sits at table row filecol (13) and data rows follow;
                        // lineNo starts one past the header and grows by one per axis entry, so it
                        // ends as the table's row count.
                        int lineNo = filecol + 1;
                        // Per-axis count of entries that did not pass, including interrupted ones.
                        int[] ansNG = new int[4];
                        string ImportFileName = "";
                        // Becomes the output name prefix; it keeps this placeholder when log 0000
                        // is missing.
                        string ExcelFileName = "NameGetFalse";
                        //ログファイル解析作業

                        for (int ni = 0; ni <= LogFileCounts; ni++)
                        {
                            // Files log4excel_0000.log through the number LogFileCounts,
                            // inclusive, are read; gaps in the numbering are skipped.
                            string fname = fm1.CurDir + @"\log\log4excel_" + ni.ToString("d04") + @".log";
                            if (!File.Exists(fname))
                            {
                                continue;
                            }

                            System.IO.StreamReader file = new System.IO.StreamReader(
                                fname, System.Text.Encoding.GetEncoding("shift_jis"));

                            // Every file starts with a header line; only the one in file 0000 is
                            // parsed, the others are read and dropped.
                            string line = file.ReadLine();
                            if (ni == 0)
                            {
                                string sstr = "";
                                int six;
                                // Moves to just past the first '['; with no '[' the index ends at
                                // the line length and the next loop copies nothing.
                                for (six = 0; six < line.Length; six++)
                                {
                                    if (line[six] == '[')
                                    {
                                        break;
                                    }
                                }
                                six++;
                                // Copies up to but excluding the last character. Example: header
                                // "x[C:\in\a[1].txt]" gives ImportFileName "C:\in\a[1].txt", sstr
                                // with full-width brackets "C:\in\a［1］.txt", and prefix "a［1］_".
                                for (; six < line.Length - 1; six++)
                                {
                                    if (line[six] == '[')
                                    {
                                        sstr += "［";
                                    }
                                    else if (line[six] == ']')
                                    {
                                        sstr += "］";
                                    }
                                    else
                                    {
                                        sstr += line[six].ToString();
                                    }
                                    ImportFileName += line[six].ToString();
                                }
                                ExcelFileName = System.IO.Path.GetFileNameWithoutExtension(sstr) + "_";
                            }


                            // A '#' line opens a record and the line after it is the record's
                            // comment; any other line is an axis index 0–3 followed by three
                            // integer lines, and an empty or non-numeric line throws into the
                            // catch.
                            while ((line = file.ReadLine()) != null)
                            {
                                //ログファイルパース作業
                                if (line[0] == '#')
                                {
                                    rc_max++;
                                    // Reading the comment here consumes it, so it is never taken
                                    // for an axis line.
                                    Cmt[rc_max] = file.ReadLine();
                                    for (int six = 0; six < 4; six++)
                                    {
                                        result[rc_max, six] = false;
                                    }
                                }
                                else
                                {
                                    // An axis line before any '#' would index row -1 and throw; an
                                    // index outside 0–3 throws the same way.
                                    int six = int.Parse(line);
                                    result[rc_max, six] = true;
                                    SimVal[rc_max, six] = int.Parse(file.ReadLine());
                                    NormVal[rc_max, six] = int.Parse(file.ReadLine());
                                    int WKInt = int.Parse(file.ReadLine());
                                    // The gap is stored with its sign flipped: with tolerance 2, a
                                    // logged 4 becomes -4, and -4 + 2 < 0 later marks it too
                                    // close.
                                    Gap[rc_max, six] = WKInt * -1;
                                    // One table row per axis entry; a repeated axis in one record
                                    // still adds a row here.
                                    lineNo++;
                                }
                            }

                            file.Close();
                            file.Dispose();
                        }

                        //テーブル用データ作成
                        rc_max++;
                        // Axis letters indexed by the 0–3 value read from the log.
                        string[] posName = new string[] { "X", "Y", "Z", "U" };
                        // Rows 0..lineNo-1 and columns 0..7; the table is pasted at A1, so at[r,
                        // c] lands in Excel row r+1, column c+1 (at[13, 1] is B14). Row 0 and
                        // column 0 are never filled.
                        object[,] at = new object[lineNo, work_ix + 7];
                        // Lands in B2; the version line and timestamp below land in C3 and C4.
                        at[ans_dtl_start_line - 1, 1] = ImportFileName;
                        at[ans_dtl_start_line, 2] =
                            "Motion Pattern Builder   ( " + fm1.MakeVersion() + " / " + fm1.date + " )";
                        at[ans_dtl_start_line + 1, 2] = "作成日 = " + DateTime.Now.ToString();


                        // Header of the result table, Excel row 14, columns B–H.
                        at[filecol, work_ix] = "番号";
                        at[filecol, work_ix + 1] = "軸";
                        at[filecol, work_ix + 2] = "期待値";
                        at[filecol, work_ix + 3] = "結果";
                        at[filecol, work_ix + 4] = "誤差";
                        at[filecol, work_ix + 5] = "結論";
                        at[filecol, work_ix + 6] = "Comment";


                        // Next free table row; it advances only for axes a record reported.
                        int tbpos = filecol + 1;
                        for (int i = 0; i < rc_max; i++)
                        {
                            // Number and comment are written only on a record's first axis row. A
                            // record with no axes writes its number at tbpos without advancing, so
                            // the next record overwrites it.
                            bool fcommt = true;
                            at[tbpos, work_ix] = i + 1;
                            for (int six = 0; six < 4; six++)
                            {
                                if (result[i, six])
                                {
                                    at[tbpos, work_ix + 1] = posName[six];
                                    at[tbpos, work_ix + 2] = SimVal[i, six];
                                    at[tbpos, work_ix + 3] = NormVal[i, six];
                                    at[tbpos, work_ix + 4] = Gap[i, six];
                                    // Both values zero is treated as an interrupted run and
                                    // counted as an error before any tolerance test.
                                    if (NormVal[i, six] == 0 && Gap[i, six] == 0)
                                    {
                                        ansNG[six]++;
                                        at[tbpos, work_ix + 5] = "原点解析は中断されました";
                                    }
                                    else if (Gap[i, six] + ToleranceValue < 0)
                                    {
                                        // Gap below -ToleranceValue: with tolerance 5, a gap of -7
                                        // gives -2 < 0.
                                        ansNG[six]++;
                                        at[tbpos, work_ix + 5] = "目標より近い(不足)";
                                    }
                                    else if (Gap[i, six] - ToleranceValue > 0)
                                    {
                                        // Gap above +ToleranceValue: with tolerance 5, a gap of 6
                                        // gives 1 > 0; the bounds -5 and 5 themselves still pass.
                                        ansNG[six]++;
                                        at[tbpos, work_ix + 5] = "目標より遠い(過剰)";
                                    }
                                    else
                                    {
                                        // Pass: an exact zero and a nonzero in-tolerance gap get
                                        // different texts, and only the latter contains the text
                                        // the colouring loop looks for, so a zero gap stays
                                        // uncoloured.
                                        string strWK = "";
                                        if(Gap[i, six] == 0)
                                        {
                                            strWK = "誤差無し";
                                        }
                                        else
                                        {
                                            strWK = "合格範囲 ＝ ± " + ToleranceValue.ToString() + " パルス";
                                        }
                                        at[tbpos, work_ix + 5] = strWK;
                                    }
                                    if (fcommt)
                                    {
                                        at[tbpos, work_ix + 6] = Cmt[i];
                                        fcommt = false;
                                    }
                                    tbpos++;
                                }
                            }
                        }
                        //テーブル「原点解析フロー結果」
                        at[ans_dtl_start_line + 3, 1] = "原点解析結果";
                        // Summary block in Excel rows 7–12: labels in columns C or D, values in
                        // column F.
                        at[ans_dtl_start_line + 4, 2] = "原点解析フロー数";
                        // rc_max now counts every record, including ones with no axis lines.
                        at[ans_dtl_start_line + 4, 5] = rc_max.ToString();
                        //テーブル軸別NGフロー数
                        at[ans_dtl_start_line + 5, 3] = "X軸エラー数";
                        at[ans_dtl_start_line + 5, 5] = ansNG[0].ToString();
                        at[ans_dtl_start_line + 6, 3] = "Y軸エラー数";
                        at[ans_dtl_start_line + 6, 5] = ansNG[1].ToString();
                        at[ans_dtl_start_line + 7, 3] = "Z軸エラー数";
                        at[ans_dtl_start_line + 7, 5] = ansNG[2].ToString();
                        at[ans_dtl_start_line + 8, 3] = "U軸エラー数";
                        at[ans_dtl_start_line + 8, 5] = ansNG[3].ToString();
                        at[ans_dtl_start_line + 9, 2] = "総エラー数";
                        // Sums F8:F11, where at[7..10, 5] land; the CSV branch replaces this for
                        // its shifted layout.
                        at[ans_dtl_start_line + 9, 5] = "=sum(F8:F11)";

                        if (ssp)
                        {
                            // Next output number is the highest four-digit suffix among existing
                            // <prefix>NNNN.xlsx files plus one, or 0000 when there are none.
                            int outfm = -1;
                            //出力先のフォルダパスを取得
                            string sourcePath = fm1.CurDir + @"\log";
                            string keyword = ExcelFileName + "????.xlsx";
                            // 指定したフォルダから該当するファイルを取得
                            string[] txtFiles = System.IO.Directory.GetFiles( sourcePath, keyword );
                            // 取得したファイルを順次処理していく
                            foreach (string f in txtFiles)
                            {
                                // Length - 9 is the start of the four characters before ".xlsx".
                                // Example: with a_0003.xlsx and a_0007.xlsx present, the new file
                                // is a_0008.xlsx; suffixes that don't parse as numbers are
                                // ignored.
                                int four = f.Length - 4 - 5;
                                string nimstr = "";
                                for (int six = four; six < four + 4; six++)
                                {
                                    nimstr += f[six].ToString();
                                }

                                if (int.TryParse(nimstr, out four))
                                {
                                    if(outfm< four)
                                    {
                                        outfm = four;
                                    }
                                }
                            }
                            outfm++;
                            string CFileName = fm1.CurDir + @"\log\" + ExcelFileName + outfm.ToString("d04") + @".xlsx";
                            // Probe on the ProgID instance: disabling alerts, adding a workbook
                            // and reading Sheets must all succeed, or the catch switches to CSV;
                            // the instance is then quit and not used again.
                            xlApplication.GetType().InvokeMember("DisplayAlerts",
                                System.Reflection.BindingFlags.SetProperty,
                                null, xlApplication,
                                new object[] { false });
                            object objWorkBooks = xlApplication.GetType().InvokeMember("Workbooks",
                                System.Reflection.BindingFlags.GetProperty,
                                null, xlApplication, null);
                            object objWorkBook = objWorkBooks.GetType().InvokeMember("Add",
                                System.Reflection.BindingFlags.InvokeMethod,
                                null, objWorkBooks, null);

                            // This variable is reassigned below to the first worksheet of the
                            // typed Application.
                            dynamic objWorkSheets = objWorkBook.GetType().InvokeMember("Sheets",
                                System.Reflection.BindingFlags.GetProperty,
                                null, objWorkBook, null);
                            xlApplication.GetType().InvokeMember("Quit",
                                System.Reflection.BindingFlags.InvokeMethod,
                                null, xlApplication, null);
                            //============================================
                            while (true)
                            {
                                // If the chosen name already exists, the user is asked to close it
                                // while another process holds it; once free it is deleted so
                                // SaveAs writes a fresh file.
                                if (File.Exists(CFileName))
                                {
                                    if (FileAccessCheck(CFileName))
                                    {
                                        //CFileNameが開かれたままだった時、
                                        DialogResult result1;
                                        string ssmsg = CFileName + " が開かれたままです。\n\n";
                                        ssmsg += "ファイルをを閉じてください。";
                                        result1 = MessageBox.Show(
                                            ssmsg,
                                            "EEROR",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning,
                                            MessageBoxDefaultButton.Button2
                                        );
                                        if (result1 == DialogResult.OK)
                                        {
                                            // The dialog offers only OK, so the check repeats
                                            // until the file is released.
                                            continue;
                                        }
                                    }
                                    File.Delete(CFileName);
                                }
                                break;
                            }
                            // DoEvents lets the form repaint the status labels before the next
                            // long step.
                            fm1.hGeneralPurpose.label1.Text = "Excel起動";
                            System.Windows.Forms.Application.DoEvents();
                            //============================================
                            _Excel.Application app1 = new _Excel.Application();
                            app1.Visible = false;
                            _Excel.Workbook wb1 = app1.Workbooks.Add();
                            //新しいワークシートをつくる
                            _Excel.Worksheet ws1;
                            ws1 = (Worksheet)wb1.Sheets[1];
                            ws1.Select();
                            ws1.Name = "Summary";

                            // Widths in character units: A is an empty margin, B–C hold number and
                            // axis, D–F the values and gap, G the verdict and H the comment.
                            int max_col_no = 8;
                            int WidthVal = 24;
                            int WidthVal2 = 60;
                            //セルの位置指定
                            objWorkSheets = (_Excel.Worksheet)app1.Worksheets[1];
                            objWorkSheets.Columns["A"].ColumnWidth = 1;
                            objWorkSheets.Columns["B"].ColumnWidth = 4;
                            objWorkSheets.Columns["C"].ColumnWidth = 3;
                            objWorkSheets.Columns["D"].ColumnWidth = max_col_no;
                            objWorkSheets.Columns["E"].ColumnWidth = max_col_no;
                            objWorkSheets.Columns["F"].ColumnWidth = max_col_no;
                            objWorkSheets.Columns["G"].ColumnWidth = WidthVal;
                            objWorkSheets.Columns["H"].ColumnWidth = WidthVal2;
                            //セルの結合
                            ws1.Range["B2:G2"].Merge();
                            ws1.Range["C7:E7"].Merge();
                            ws1.Range["D8:E8"].Merge();
                            ws1.Range["D9:E9"].Merge();
                            ws1.Range["D10:E10"].Merge();
                            ws1.Range["D11:E11"].Merge();
                            ws1.Range["C12:E12"].Merge();

                            // Tints B2.
                            SetCellColor(ws1, 2, ans_dtl_start_line);

                            int itmp = 1;
                            // One bulk write of the whole table; the range is lineNo rows by 8
                            // columns, exactly the size of at.
                            objWorkSheets.Range[objWorkSheets.Cells[itmp, 1],
                                objWorkSheets.Cells[lineNo, work_ix + 7]].Value2 = at;

                            fm1.hGeneralPurpose.label1.Text = "Excelファイル作成中";
                            fm1.hGeneralPurpose.label3.Text = "0 %";
                            System.Windows.Forms.Application.DoEvents();

                            int it = 0;
                            // Tints B14:H14, the header row.
                            objWorkSheets.Range[objWorkSheets.Cells[filecol + 1, work_ix + 1],
                                objWorkSheets.Cells[filecol + 1, work_ix + 7]].Interior.Color = System.Drawing.Color.Azure;
                            //エラー・正常部分のセルに色を付ける
                            for (int i = filecol + 1; i < lineNo; i++)
                            {
                                // Progress text refreshes about every 102 rows; for example, row
                                // 500 of lineNo 1000 shows 50 %.
                                if (it++ > 100)
                                {
                                    it = 0;
                                    fm1.hGeneralPurpose.label3.Text = ((i * 100) / lineNo).ToString() + " %";
                                    System.Windows.Forms.Application.DoEvents();
                                }

                                // Table row i is Excel row i+1, and at column 6 is column G, so
                                // the verdict cell itself is coloured: in-tolerance turquoise, too
                                // close or too far pink.
                                if (at[i, work_ix + 5].ToString().Contains("合格範囲"))
                                {
                                    ws1.Cells[i + 1, work_ix + 6].Interior.Color = System.Drawing.Color.PaleTurquoise;
                                }
                                else if (at[i, work_ix + 5].ToString().Contains("目標より"))
                                {
                                    ws1.Cells[i + 1, work_ix + 6].Interior.Color = System.Drawing.Color.Pink;
                                }
                            }//テーブル for (int i = filecol+1; i < lineNo; i++) ここまで
                             //============================================

                            //エラーがあったらそのセルに色を付ける
                            bool bool_err = false;
                            // Axis counts sit in F8:F11 (row 2 + 6 + j, column 6); any nonzero
                            // count turns its number tomato and marks the total in F12 red.
                            for (int j = 0; j < 4; j++)
                            {
                                if (ansNG[j] != 0)
                                {
                                    ws1.Cells[ans_dtl_start_line + (6 + j), 6].Font.Color = System.Drawing.Color.Tomato;
                                    bool_err = true;
                                }
                            }

                            //エラー総数
                            if (bool_err)
                            {
                                ws1.Cells[ans_dtl_start_line + 10, 6].Font.Color = System.Drawing.Color.Red;
                            }

                            fm1.hGeneralPurpose.label3.Text = "100 %";
                            System.Windows.Forms.Application.DoEvents();

                            _Excel.Range range;
                            // Cells() here is 1-based, unlike at; the borders add horizontal lines
                            // through the result table and summary block and vertical lines
                            // through the data rows and summary columns.
                            range = objWorkSheets.Range[objWorkSheets.Cells[filecol, work_ix + 1],
                                objWorkSheets.Cells[lineNo + 1, work_ix + 7]];
                            range.Borders[XlBordersIndex.xlInsideHorizontal].LineStyle = XlLineStyle.xlContinuous;
                            range = objWorkSheets.Range[objWorkSheets.Cells[ans_dtl_start_line + 4, work_ix + 2],
                                objWorkSheets.Cells[ans_dtl_start_line + 11, work_ix + 5]];
                            range.Borders[XlBordersIndex.xlInsideHorizontal].LineStyle = XlLineStyle.xlContinuous;
                            range = objWorkSheets.Range[objWorkSheets.Cells[filecol + 1, work_ix],
                                objWorkSheets.Cells[lineNo, work_ix + 7 + 1]];
                            range.Borders[XlBordersIndex.xlInsideVertical].LineStyle = XlLineStyle.xlContinuous;
                            range = objWorkSheets.Range[objWorkSheets.Cells[ans_dtl_start_line + 5, work_ix + 1],
                                objWorkSheets.Cells[ans_dtl_start_line + 10, work_ix + 2]];
                            range.Borders[XlBordersIndex.xlInsideVertical].LineStyle = XlLineStyle.xlContinuous;
                            range = objWorkSheets.Range[objWorkSheets.Cells[ans_dtl_start_line + 5, work_ix + 4],
                                objWorkSheets.Cells[ans_dtl_start_line + 10, work_ix + 5]];
                            range.Borders[XlBordersIndex.xlInsideVertical].LineStyle = XlLineStyle.xlContinuous;
                            range = objWorkSheets.Range[objWorkSheets.Cells[ans_dtl_start_line + 5, work_ix + 5],
                                objWorkSheets.Cells[ans_dtl_start_line + 10, work_ix + 6]];
                            range.Borders[XlBordersIndex.xlInsideVertical].LineStyle = XlLineStyle.xlContinuous;
                            //---------------------------------------------------------------------

                            ws1.Range[objWorkSheets.Cells[filecol + 2, 1], objWorkSheets.Cells[filecol + 2, 8]].Select();
                            app1.ActiveWindow.FreezePanes = true;
                            // The target was deleted above or never existed, so SaveAs writes a
                            // new file.
                            wb1.SaveAs(CFileName,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                    XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing,
                                    Type.Missing, Type.Missing);
                            // Closing without saving again and quitting ends the hidden instance.
                            wb1.Close(false, Type.Missing, Type.Missing); //false=保存を求めてこない
                            app1.Quit();
                        }//Excel切り替え
                        else
                        {//csv出力 20201028
                            //---------------------------------------------------------------------
                            //---------------------------------------------------------------------
                            string strWK;
                            // Same numbering scheme as the Excel path, matched against .csv files.
                            int outfm = -1;
                            //出力先のフォルダパスを取得
                            string sourcePath = fm1.CurDir + @"\log";
                            string keyword = ExcelFileName + "????.csv";
                            // 指定したフォルダから該当するファイルを取得
                            string[] txtFiles = System.IO.Directory.GetFiles(sourcePath, keyword);
                            // 取得したファイルを順次処理していく
                            foreach (string f in txtFiles)
                            {
                                // Length - 8 is the start of the four characters before the
                                // 4-character ".csv".
                                int four = f.Length - 4 - 4;
                                string nimstr = "";
                                for (int six = four; six < four + 4; six++)
                                {
                                    nimstr += f[six].ToString();
                                }

                                if (int.TryParse(nimstr, out four))
                                {
                                    if (outfm < four)
                                    {
                                        outfm = four;
                                    }
                                }
                            }
                            outfm++;
                            string CFileName = fm1.CurDir + @"\log\" + ExcelFileName + outfm.ToString("d04") + @".csv";

                            // Same in-use handling as the Excel path.
                            while (true)
                            {
                                if (File.Exists(CFileName))
                                {
                                    if (FileAccessCheck(CFileName))
                                    {
                                        //CFileNameが開かれたままだった時、
                                        DialogResult result1;
                                        string ssmsg = CFileName + " が開かれたままです。\n\n";
                                        ssmsg += "ファイルをを閉じてください。";
                                        result1 = MessageBox.Show(
                                            ssmsg,
                                            "EEROR",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning,
                                            MessageBoxDefaultButton.Button2
                                        );
                                        if (result1 == DialogResult.OK)
                                        {
                                            continue;
                                        }
                                    }
                                    File.Delete(CFileName);
                                }
                                break;
                            }
                            // Shift_JIS so that the Japanese labels open correctly in Excel on
                            // Japanese Windows.
                            // Without row 0 and column 0 of at, the error counts sit in E7:E10.
                            at[ans_dtl_start_line + 9, 5] = "=sum(E7:E10)";
                            StreamWriter sw = new StreamWriter(CFileName, false, Encoding.GetEncoding("shift_jis"));
                            // Writes table rows 1..lineNo-1 and columns 1..7, dropping the
                            // never-filled row 0 and column 0, so CSV line n and field k hold
                            // at[n, k].
                            for (int ss = 1; ss < lineNo; ss++)
                            {
                                //セルの文字列を記述する
                                strWK = ""; 
                                // Every field is wrapped in double quotes and followed by a comma
                                // except the seventh; null cells become empty quoted fields.
                                string sstr = ",";
                                for (int six = 1; six <= 7; six++)
                                {
                                    if (six == 7)
                                    {
                                        sstr = "";
                                    }
                                    string str_wk = "";
                                    if (at[ss, six] != null) {
                                        str_wk = at[ss, six].ToString();
                                    }
                                    strWK += "\"" + str_wk + "\"" + sstr;
                                }
                                sw.WriteLine(strWK);
                            }
                            sw.Close();
                            sw.Dispose();
                            MessageBox.Show("CSV 形式で出力しました。", "Information");
                        }
                        // Each log is deleted once the report is written, so a later run only sees new logs.
                        for (int ni = 0; ni <= LogFileCounts; ni++)
                        {
                            string fname = fm1.CurDir + @"\log\log4excel_" + ni.ToString("d04") + @".log";
                            if (File.Exists(fname))
                            {
                                System.IO.File.Delete(fname);
                            }
                        }
                        // Success ends the method here; a failure in either branch jumps to the
                        // catch and skips the deletion above, leaving the logs for another run.
                        return;
                    }
                    catch (Exception ex)
                    {
                        // On the first failure while aiming for Excel, the loop switches to CSV
                        // and restarts, which skips creation and reparses the logs.
                        if (ssp)
                        {
                            ssp = false;
                            continue;
                        }
                        else
                        {
                            // A failure in CSV mode is shown to the user, and the break after this
                            // try then ends the method.
                            MessageBox.Show(ex.Message, "ERROR");
                        }
                    }
                }
                catch
                {
                    // Creation failed, so the next ProgID is tried.
                    ix++;
                    // Reaching the sentinel means the list is exhausted. The first time, the
                    // method falls back to CSV and steps ix back so it stays in range; if the
                    // sentinel is hit again in CSV mode, it gives up.
                    if (file_ext[ix] == "X")
                    {
                        if (ssp)
                        {
                            ssp = false;
                            ix--;
                        }
                        else
                        {
                            break;
                        }
                    }
                    continue;
                }
                // Reached only after a CSV-mode error message; the loop ends without deleting the
                // logs.
                break;
            }
        }//ReadAndExcel() ここまで
    }
}
