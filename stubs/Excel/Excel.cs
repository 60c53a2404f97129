// Microsoft.Office.Interop.Excel（Excel のオブジェクトモデル）の代わり: メモリ上のブック・シート・セル。
// コードが使うメンバー（standin-excel-vsto.md §1）と、ホスト（stubs/Host）・テストが使う少しのメンバーだけを持つ。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>貼り付けの種類</summary>
    public enum XlPasteType
    {
        xlPasteAll = -4104,
    }

    /// <summary>貼り付け時の演算</summary>
    public enum XlPasteSpecialOperation
    {
        xlPasteSpecialOperationNone = -4142,
    }

    /// <summary>Excel アプリケーション（ブックを一つ持つ）</summary>
    public class Application
    {
        private object statusBar;

        /// <summary>Sheet1～Sheet3 のブックを一つ作る（Sheet1 がアクティブ、A1 がアクティブセル）</summary>
        public Application()
        {
            // A new Excel Application from the interop library starts with no workbook; this stub
            // creates one at once with Sheet1 to Sheet3, so ActiveWorkbook is never null.
            this.ActiveWorkbook = new Workbook(this);
        }

        public Workbook ActiveWorkbook { get; private set; }

        /// <summary>アクティブシートのアクティブセル。set はそのセルのシートのアクティブセルを変える（ホスト用）</summary>
        public Range ActiveCell
        {
            get
            {
                Worksheet ws = this.ActiveWorkbook.ActiveSheet;
                return new Range(ws, ws.activeRow, ws.activeColumn, ws.activeRow, ws.activeColumn);
            }
            // Excel's ActiveCell has no setter; this stub adds one that moves the active cell of
            // the given range's sheet without activating that sheet.
            set
            {
                value.Worksheet.activeRow = value.Row;
                value.Worksheet.activeColumn = value.Column;
                this.Changed();
            }
        }

        /// <summary>ステータスバーの文字列（"" で消える）。設定すると StatusBarChanged が起きる</summary>
        public object StatusBar
        {
            get { return this.statusBar; }
            // Excel treats StatusBar = false as handing the bar back to its own text; this stub
            // stores whatever value is given, false included.
            set
            {
                this.statusBar = value;
                this.StatusBarChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>StatusBar が設定された（ホスト用）</summary>
        public event EventHandler StatusBarChanged;

        /// <summary>セル・シート・アクティブセルが変わるたびに増える数（ホストが再表示の要否を見る）</summary>
        public int ChangeCount { get; private set; }

        internal void Changed()
        {
            this.ChangeCount++;
        }
    }

    /// <summary>ブック</summary>
    public class Workbook
    {
        internal Workbook(Application app)
        {
            this.Application = app;
            this.Worksheets = new Sheets(this);
            for (int i = 0; i < 3; i++)
            {
                this.Worksheets.Add();
            }
            this.ActiveSheet = this.Worksheets[1];
        }

        public Application Application { get; private set; }

        public Sheets Worksheets { get; private set; }

        /// <summary>アクティブシート（Worksheet.Select() で変わる）</summary>
        public Worksheet ActiveSheet { get; internal set; }
    }

    /// <summary>ブックのシートの集まり（Workbook.Worksheets）</summary>
    public class Sheets : IEnumerable<Worksheet>
    {
        private readonly Workbook book;
        private readonly List<Worksheet> list = new List<Worksheet>();
        private int seq = 0;

        internal Sheets(Workbook book)
        {
            this.book = book;
        }

        /// <summary>1 から始まる番号かシート名で引く。無ければ例外</summary>
        public Worksheet this[object Index]
        {
            get
            {
                if (Index is int)
                {
                    int i = (int)Index;
                    if (i < 1 || i > this.list.Count) throw new ArgumentOutOfRangeException("Index", "シート番号が範囲外です: " + i);
                    return this.list[i - 1];
                }
                string name = Index as string;
                if (name == null) throw new ArgumentException("シートの指定が不正です");
                Worksheet ws = this.Find(name);
                if (ws == null) throw new ArgumentException("シートがありません: " + name);
                return ws;
            }
        }

        /// <summary>新しいシートを末尾に加えてアクティブにする（既定の名前 SheetN）</summary>
        public Worksheet Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            // Excel honours Before, After, Count and Type and, given neither Before nor After,
            // puts the new sheet before the active one; this stub ignores all four and always
            // appends one sheet at the end.
            string name;
            do
            {
                this.seq++;
                name = "Sheet" + this.seq;
            } while (this.Find(name) != null);
            Worksheet ws = new Worksheet(this.book, name);
            this.list.Add(ws);
            this.book.ActiveSheet = ws;
            this.book.Application.Changed();
            return ws;
        }

        internal Worksheet Find(string name)
        {
            foreach (Worksheet ws in this.list)
            {
                if (string.Equals(ws.Name, name, StringComparison.OrdinalIgnoreCase)) return ws;
            }
            return null;
        }

        public IEnumerator<Worksheet> GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.list.GetEnumerator();
        }
    }

    /// <summary>ワークシート（セルはメモリ上に持つ）</summary>
    public class Worksheet
    {
        public const int MaxRows = 1048576;
        public const int MaxColumns = 16384;

        private static readonly Regex cellRx = new Regex(@"^\$?([A-Za-z]{1,3})\$?([1-9][0-9]{0,6})$");
        private static readonly Regex rowsRx = new Regex(@"^\$?([1-9][0-9]{0,6}):\$?([1-9][0-9]{0,6})$");
        private static readonly Regex colsRx = new Regex(@"^\$?([A-Za-z]{1,3}):\$?([A-Za-z]{1,3})$");

        private readonly Workbook book;
        private string name;
        private Dictionary<long, Cell> cells = new Dictionary<long, Cell>();
        internal int activeRow = 1;
        internal int activeColumn = 1;

        internal class Cell
        {
            public object Value;
            public Comment Comment;
            public object Color;
        }

        /// <summary>Range["A1"]、Range["A1", Type.Missing]、Range["A1", "C1"] の形で使う</summary>
        public class RangeIndexer
        {
            private readonly Worksheet ws;

            internal RangeIndexer(Worksheet ws)
            {
                this.ws = ws;
            }

            public Range this[object Cell1, object Cell2 = null]
            {
                get { return this.ws.get_Range(Cell1, Cell2); }
            }
        }

        internal Worksheet(Workbook book, string name)
        {
            this.book = book;
            this.name = name;
            this.Range = new RangeIndexer(this);
        }

        public Application Application
        {
            get { return this.book.Application; }
        }

        /// <summary>シート名（空・31 文字超・他のシートと同じ名前は例外）</summary>
        public string Name
        {
            get { return this.name; }
            set
            {
                // Excel also rejects names containing characters such as : \ / ? * [ ]; this stub
                // checks only emptiness, the 31-character limit and duplicates.
                if (string.IsNullOrEmpty(value) || value.Length > 31) throw new ArgumentException("シート名が不正です: " + value);
                Worksheet other = this.book.Worksheets.Find(value);
                if (other != null && other != this) throw new ArgumentException("同じ名前のシートがあります: " + value);
                this.name = value;
                this.book.Application.Changed();
            }
        }

        public RangeIndexer Range { get; private set; }

        /// <summary>このシートをアクティブにする</summary>
        public void Select(object Replace = null)
        {
            this.book.ActiveSheet = this;
            this.book.Application.Changed();
        }

        /// <summary>Range[...] と同じ（1 つのアドレス、または 2 つのセルで囲む範囲）</summary>
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            int r1, c1, r2, c2;
            Parse(Cell1, out r1, out c1, out r2, out c2);
            if (Cell2 != null && !(Cell2 is System.Reflection.Missing))
            {
                int s1, d1, s2, d2;
                Parse(Cell2, out s1, out d1, out s2, out d2);
                r1 = Math.Min(r1, s1); c1 = Math.Min(c1, d1);
                r2 = Math.Max(r2, s2); c2 = Math.Max(c2, d2);
            }
            return new Range(this, r1, c1, r2, c2);
        }

        private static void Parse(object address, out int r1, out int c1, out int r2, out int c2)
        {
            string s = address as string;
            if (s == null) throw new ArgumentException("アドレスが不正です: " + address);
            Match m;
            if ((m = rowsRx.Match(s)).Success)
            {
                r1 = ParseRow(m.Groups[1].Value); r2 = ParseRow(m.Groups[2].Value);
                c1 = 1; c2 = MaxColumns;
            }
            else if ((m = colsRx.Match(s)).Success)
            {
                c1 = ColumnNumber(m.Groups[1].Value); c2 = ColumnNumber(m.Groups[2].Value);
                r1 = 1; r2 = MaxRows;
            }
            else
            {
                string[] parts = s.Split(':');
                if (parts.Length > 2) throw new ArgumentException("アドレスが不正です: " + s);
                ParseCell(parts[0], out r1, out c1);
                r2 = r1; c2 = c1;
                if (parts.Length == 2) ParseCell(parts[1], out r2, out c2);
            }
            if (r1 > r2) { int t = r1; r1 = r2; r2 = t; }
            if (c1 > c2) { int t = c1; c1 = c2; c2 = t; }
        }

        private static void ParseCell(string s, out int row, out int column)
        {
            Match m = cellRx.Match(s);
            if (!m.Success) throw new ArgumentException("アドレスが不正です: " + s);
            column = ColumnNumber(m.Groups[1].Value);
            row = ParseRow(m.Groups[2].Value);
        }

        private static int ParseRow(string s)
        {
            int row = int.Parse(s);
            if (row > MaxRows) throw new ArgumentException("行が範囲外です: " + s);
            return row;
        }

        private static int ColumnNumber(string letters)
        {
            int col = 0;
            foreach (char ch in letters.ToUpperInvariant())
            {
                col = col * 26 + (ch - 'A' + 1);
            }
            if (col > MaxColumns) throw new ArgumentException("列が範囲外です: " + letters);
            return col;
        }

        /// <summary>列番号（1～）を列記号（A, B, …, XFD）にする（ホスト用）</summary>
        public static string ColumnName(int column)
        {
            string s = "";
            while (column > 0)
            {
                int m = (column - 1) % 26;
                s = (char)('A' + m) + s;
                column = (column - 1) / 26;
            }
            return s;
        }

        private static long Key(int row, int column)
        {
            return ((long)row << 16) | (long)column;
        }

        internal Cell GetCell(int row, int column, bool create)
        {
            Cell c;
            if (!this.cells.TryGetValue(Key(row, column), out c) && create)
            {
                c = new Cell();
                this.cells[Key(row, column)] = c;
            }
            return c;
        }

        /// <summary>セルの値（空なら null）（ホスト用）</summary>
        public object GetValue(int row, int column)
        {
            Cell c = this.GetCell(row, column, false);
            return c == null ? null : c.Value;
        }

        /// <summary>セルに値を入れる（null と "" は空にする）（ホスト用）</summary>
        public void SetValue(int row, int column, object value)
        {
            if (value is string && (string)value == "") value = null;
            if (value == null && this.GetCell(row, column, false) == null) return;
            this.GetCell(row, column, true).Value = value;
            this.book.Application.Changed();
        }

        /// <summary>値・コメント・色のある最大の行番号（無ければ 0）（ホスト用）</summary>
        public int UsedRowCount
        {
            get
            {
                int max = 0;
                foreach (KeyValuePair<long, Cell> kv in this.cells)
                {
                    if (Used(kv.Value)) max = Math.Max(max, (int)(kv.Key >> 16));
                }
                return max;
            }
        }

        /// <summary>値・コメント・色のある最大の列番号（無ければ 0）（ホスト用）</summary>
        public int UsedColumnCount
        {
            get
            {
                int max = 0;
                foreach (KeyValuePair<long, Cell> kv in this.cells)
                {
                    if (Used(kv.Value)) max = Math.Max(max, (int)(kv.Key & 0xFFFF));
                }
                return max;
            }
        }

        private static bool Used(Cell c)
        {
            return c.Value != null || c.Comment != null || c.Color != null;
        }

        /// <summary>first 行目から count 行を挿入し、下の行をずらす</summary>
        internal void InsertRows(int first, int count)
        {
            Dictionary<long, Cell> moved = new Dictionary<long, Cell>();
            foreach (KeyValuePair<long, Cell> kv in this.cells)
            {
                int row = (int)(kv.Key >> 16);
                int col = (int)(kv.Key & 0xFFFF);
                if (row >= first) row += count;
                // Excel refuses an insert that would push non-empty cells off the sheet, while
                // this stub silently drops any cell shifted past MaxRows, and likewise past
                // MaxColumns below.
                if (row <= MaxRows) moved[Key(row, col)] = kv.Value;
            }
            this.cells = moved;
            this.book.Application.Changed();
        }

        /// <summary>first 列目から count 列を挿入し、右の列をずらす</summary>
        internal void InsertColumns(int first, int count)
        {
            Dictionary<long, Cell> moved = new Dictionary<long, Cell>();
            foreach (KeyValuePair<long, Cell> kv in this.cells)
            {
                int row = (int)(kv.Key >> 16);
                int col = (int)(kv.Key & 0xFFFF);
                if (col >= first) col += count;
                if (col <= MaxColumns) moved[Key(row, col)] = kv.Value;
            }
            this.cells = moved;
            this.book.Application.Changed();
        }
    }

    /// <summary>シート上の矩形範囲（セルへの書き込みはそのままシートに入る）</summary>
    public class Range
    {
        private readonly int r1, c1, r2, c2;
        private object wrapText;

        internal Range(Worksheet ws, int r1, int c1, int r2, int c2)
        {
            this.Worksheet = ws;
            this.r1 = r1; this.c1 = c1; this.r2 = r2; this.c2 = c2;
        }

        public Worksheet Worksheet { get; private set; }

        public Application Application
        {
            get { return this.Worksheet.Application; }
        }

        /// <summary>左上のセルの行番号</summary>
        public int Row
        {
            get { return this.r1; }
        }

        /// <summary>左上のセルの列番号</summary>
        public int Column
        {
            get { return this.c1; }
        }

        /// <summary>値（読むのは左上のセル、書くのは範囲の全セル）。空のセルは null</summary>
        public object Value2
        {
            // For a multi-cell range Excel returns a two-dimensional array here; this stub returns
            // only the top-left value.
            get { return this.Worksheet.GetValue(this.r1, this.c1); }
            set
            {
                // Excel spreads an assigned array over the cells, while this stub stores the same
                // object, array or not, in every cell of the range.
                for (int r = this.r1; r <= this.r2; r++)
                    for (int c = this.c1; c <= this.c2; c++)
                        this.Worksheet.SetValue(r, c, value);
            }
        }

        /// <summary>範囲の列全体</summary>
        public Range EntireColumn
        {
            get { return new Range(this.Worksheet, 1, this.c1, Worksheet.MaxRows, this.c2); }
        }

        /// <summary>行全体なら行を、列全体なら列を挿入する（それ以外は例外）</summary>
        public object Insert(object Shift = null, object CopyOrigin = null)
        {
            // Excel can insert partial ranges and shift cells as Shift says; this stub ignores
            // Shift and CopyOrigin and accepts only whole rows or whole columns.
            if (this.c1 == 1 && this.c2 == Worksheet.MaxColumns)
                this.Worksheet.InsertRows(this.r1, this.r2 - this.r1 + 1);
            else if (this.r1 == 1 && this.r2 == Worksheet.MaxRows)
                this.Worksheet.InsertColumns(this.c1, this.c2 - this.c1 + 1);
            else
                throw new NotSupportedException("行全体・列全体以外の挿入はできません");
            return true;
        }

        /// <summary>左上のセルにコメントを付ける（既にあれば例外）</summary>
        public Comment AddComment(object Text = null)
        {
            // The Text argument is ignored, so the comment holds no text, unlike Excel, which sets
            // it.
            Worksheet.Cell cell = this.Worksheet.GetCell(this.r1, this.c1, true);
            if (cell.Comment != null) throw new InvalidOperationException("コメントが既にあります");
            cell.Comment = new Comment();
            this.Application.Changed();
            return cell.Comment;
        }

        public Interior Interior
        {
            get { return new Interior(this); }
        }

        /// <summary>折り返し（保持するだけ）</summary>
        public object WrapText
        {
            get { return this.wrapText; }
            set { this.wrapText = value; }
        }

        /// <summary>クリップボードの文字列（タブ区切りの列、改行区切りの行）を左上のセルから貼り付ける</summary>
        public object PasteSpecial(XlPasteType Paste = XlPasteType.xlPasteAll, XlPasteSpecialOperation Operation = XlPasteSpecialOperation.xlPasteSpecialOperationNone, object SkipBlanks = null, object Transpose = null)
        {
            // Excel pastes what was last copied in the requested form; this stub reads only
            // clipboard text, ignores all four arguments, and stores each field as a string.
            string text = System.Windows.Forms.Clipboard.GetText();
            if (string.IsNullOrEmpty(text)) return true;
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            int count = lines.Length;
            if (lines[count - 1] == "") count--;
            for (int i = 0; i < count; i++)
            {
                string[] fields = lines[i].Split('\t');
                for (int j = 0; j < fields.Length; j++)
                {
                    this.Worksheet.SetValue(this.r1 + i, this.c1 + j, fields[j]);
                }
            }
            return true;
        }

        internal void SetColor(object color)
        {
            for (int r = this.r1; r <= this.r2; r++)
                for (int c = this.c1; c <= this.c2; c++)
                    this.Worksheet.GetCell(r, c, true).Color = color;
            this.Application.Changed();
        }

        internal object GetColor()
        {
            Worksheet.Cell cell = this.Worksheet.GetCell(this.r1, this.c1, false);
            return cell == null ? null : cell.Color;
        }
    }

    /// <summary>セルの塗りつぶし</summary>
    public class Interior
    {
        private readonly Range range;

        internal Interior(Range range)
        {
            this.range = range;
        }

        /// <summary>OLE カラー（int）。範囲の全セルに入る</summary>
        public object Color
        {
            // A cell with no fill gives null here, whereas Excel gives the white colour value
            // 16777215.
            get { return this.range.GetColor(); }
            set { this.range.SetColor(value); }
        }
    }

    /// <summary>セルのコメント</summary>
    public class Comment
    {
        internal Comment()
        {
        }
    }
}
