// Stand-in for the Excel automation types (Microsoft.Office.Interop.Excel). Excel is a host
// program that can't be had here: this plain stand-in keeps the cells it is given, and SaveAs
// writes them as a plain tab-separated text table so the output can be read. It registers no
// ProgID, so a late-bound "Excel.Application" lookup still finds nothing. Only the members the
// project calls are here; Border and Borders are the project's own file, compiled with this one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlBordersIndex
    {
        xlInsideHorizontal = 12,
        xlInsideVertical = 11,
        xlEdgeBottom = 9,
        xlEdgeLeft = 7,
        xlEdgeRight = 10,
        xlEdgeTop = 8
    }

    public enum XlLineStyle { xlContinuous = 1 }

    public enum XlHAlign { xlHAlignCenter = -4108, xlHAlignRight = -4152 }

    public enum XlSaveAsAccessMode { xlNoChange = 1 }

    public class Application
    {
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();
        public Window ActiveWindow { get; } = new Window();
        public Sheets Worksheets { get { return Workbooks.Last.Sheets; } }

        public void Quit() { }
    }

    public class Window
    {
        public bool FreezePanes { get; set; }
    }

    public class Workbooks
    {
        private readonly List<Workbook> books = new List<Workbook>();

        internal Workbook Last { get { return books[books.Count - 1]; } }

        public Workbook Add(object Template = null)
        {
            Workbook wb = new Workbook();
            books.Add(wb);
            return wb;
        }
    }

    public class Workbook
    {
        public Sheets Sheets { get; } = new Sheets();

        // The sheets are written one after the other, each under its name, as lines of
        // tab-separated cell values.
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode,
            object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            using (StreamWriter sw = new StreamWriter(Filename.ToString(), false, Encoding.UTF8))
            {
                foreach (Worksheet ws in Sheets.list)
                {
                    sw.WriteLine("[" + ws.Name + "]");
                    ws.Write(sw);
                }
            }
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook) { }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> list = new List<Worksheet> { new Worksheet("Sheet1") };

        // 1-based, as in Excel.
        public Worksheet this[object Index] { get { return list[Convert.ToInt32(Index) - 1]; } }
    }

    public class Worksheet
    {
        internal readonly SortedDictionary<int, SortedDictionary<int, object>> cells =
            new SortedDictionary<int, SortedDictionary<int, object>>();

        internal Worksheet(string name) { Name = name; }

        public string Name { get; set; }
        // The whole sheet: Cells[row, col] is one cell, Columns["A"] one column and
        // Range["B2:G2"] or Range[cell, cell] a block.
        public Range Cells { get { return new Range(this, 1, 1, 1048576, 16384); } }
        public Range Columns { get { return Cells; } }
        public Range Range { get { return Cells; } }

        public void Select() { }

        internal void Set(int row, int col, object value)
        {
            if (!cells.TryGetValue(row, out SortedDictionary<int, object> line))
            {
                line = new SortedDictionary<int, object>();
                cells[row] = line;
            }
            line[col] = value;
        }

        internal void Write(TextWriter tw)
        {
            int lastRow = 0;
            foreach (KeyValuePair<int, SortedDictionary<int, object>> row in cells)
            {
                for (; lastRow < row.Key - 1; lastRow++) tw.WriteLine();
                StringBuilder sb = new StringBuilder();
                int lastCol = 1;
                foreach (KeyValuePair<int, object> cell in row.Value)
                {
                    for (; lastCol < cell.Key; lastCol++) sb.Append('\t');
                    sb.Append(cell.Value);
                }
                tw.WriteLine(sb.ToString());
                lastRow = row.Key;
            }
        }
    }

    public class Range
    {
        private readonly Worksheet ws;
        private readonly int top, left, bottom, right;

        internal Range(Worksheet ws, int top, int left, int bottom, int right)
        {
            this.ws = ws; this.top = top; this.left = left; this.bottom = bottom; this.right = right;
        }

        // (row, column) numbers pick one cell counted from this range's corner; an address
        // ("D1", "D1:G1") or a column letter ("A") picks cells of the sheet; two ranges span
        // the block between them.
        public Range this[object Cell1, object Cell2 = null]
        {
            get
            {
                if (Cell2 is Missing) Cell2 = null;
                Range a = Cell1 as Range;
                if (a != null)
                {
                    Range b = (Cell2 as Range) ?? a;
                    return new Range(ws, Math.Min(a.top, b.top), Math.Min(a.left, b.left),
                        Math.Max(a.bottom, b.bottom), Math.Max(a.right, b.right));
                }
                string s = Cell1 as string;
                if (s == null)
                {
                    int r = top + Convert.ToInt32(Cell1) - 1;
                    int c = left + (Cell2 == null ? 0 : Convert.ToInt32(Cell2) - 1);
                    return new Range(ws, r, c, r, c);
                }
                string[] part = s.Split(':');
                Range p1 = Address(part[0]);
                Range p2 = Address(part[part.Length - 1]);
                return new Range(ws, p1.top, p1.left, p2.bottom, p2.right);
            }
        }

        private Range Address(string a)
        {
            int col = 0, i = 0;
            for (; i < a.Length && char.IsLetter(a[i]); i++) col = col * 26 + char.ToUpper(a[i]) - 'A' + 1;
            if (i == a.Length) return new Range(ws, 1, col, 1048576, col);
            int row = int.Parse(a.Substring(i));
            return new Range(ws, row, col, row, col);
        }

        // A block takes an array laid over it from its corner (a 1-D array fills the first row);
        // any other value goes into every cell of the range.
        public object Value2
        {
            set
            {
                Array arr = value as Array;
                for (int r = top; r <= bottom; r++)
                {
                    for (int c = left; c <= right; c++)
                    {
                        object v = value;
                        if (arr != null)
                        {
                            int i = r - top, j = c - left;
                            if (arr.Rank == 2)
                                v = i <= arr.GetUpperBound(0) && j <= arr.GetUpperBound(1) ? arr.GetValue(i, j) : null;
                            else
                                v = i == 0 && j <= arr.GetUpperBound(0) ? arr.GetValue(j) : null;
                        }
                        if (v != null) ws.Set(r, c, v);
                    }
                }
            }
        }

        public object ColumnWidth { get; set; }
        public object HorizontalAlignment { get; set; }
        public Interior Interior { get; } = new Interior();
        public Font Font { get; } = new Font();
        // Typed as the classes: Border and Borders carry TypeIdentifier, and a caller naming
        // them would look for Excel's own interop assembly.
        public RangeBorders Borders { get; } = new RangeBorders();

        public object Merge(object Across = null) { return null; }
        public object Select() { return null; }
    }

    public class Interior
    {
        public object Color { get; set; }
    }

    public class Font
    {
        public object Color { get; set; }
    }

    public class RangeBorders : Borders
    {
        private readonly Dictionary<XlBordersIndex, RangeBorder> edges = new Dictionary<XlBordersIndex, RangeBorder>();

        public RangeBorder this[XlBordersIndex Index]
        {
            get
            {
                if (!edges.TryGetValue(Index, out RangeBorder b))
                {
                    b = new RangeBorder();
                    edges[Index] = b;
                }
                return b;
            }
        }

        Border Borders.this[XlBordersIndex Index] { get { return this[Index]; } }

        public IEnumerator GetEnumerator() { return edges.Values.GetEnumerator(); }
    }

    public class RangeBorder : Border
    {
        public object LineStyle { get; set; }
    }
}
