// Microsoft.VisualBasic.FileIO.TextFieldParser（Visual Basic ランタイム）の代わり: Mono on Debian には無い。
// 区切り文字で分け、ダブルクォートで囲んだフィールド（"" はエスケープ）を読む。空行は読み飛ばす。
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.VisualBasic.FileIO
{
    /// <summary>フィールドの形式</summary>
    public enum FieldType
    {
        Delimited = 0,
        FixedWidth = 1,
    }

    /// <summary>区切りテキストのファイルを 1 行ずつフィールドに分けて読む</summary>
    public class TextFieldParser : IDisposable
    {
        private readonly StreamReader reader;
        private string[] delimiters = new string[] { "," };
        private string next;

        public TextFieldParser(string path, Encoding defaultEncoding)
        {
            this.reader = new StreamReader(path, defaultEncoding);
            this.TextFieldType = FieldType.Delimited;
            this.ReadNext();
        }

        /// <summary>
        /// The value is stored and never read: ReadFields splits on delimiters even for FixedWidth,
        /// which the real class reads by field widths.
        /// </summary>
        public FieldType TextFieldType { get; set; }

        public void SetDelimiters(params string[] delimiters)
        {
            this.delimiters = delimiters;
        }

        /// <summary>空でない行がもう無ければ true</summary>
        public bool EndOfData
        {
            get { return this.next == null; }
        }

        /// <summary>次の行のフィールド（無ければ null）</summary>
        public string[] ReadFields()
        {
            if (this.next == null) return null;
            string line = this.next;
            List<string> fields = new List<string>();
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (true)
            {
                sb.Clear();
                if (i < line.Length && line[i] == '"')
                {
                    i++;
                    while (true)
                    {
                        if (i >= line.Length)
                        {
                            // 囲みの中の改行: 次の行へ続く
                            string more = this.reader.ReadLine();
                            if (more == null) break;
                            sb.Append("\n");
                            line = more;
                            i = 0;
                            continue;
                        }
                        if (line[i] == '"')
                        {
                            if (i + 1 < line.Length && line[i + 1] == '"')
                            {
                                sb.Append('"');
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        sb.Append(line[i]);
                        i++;
                    }
                    // 閉じた後、区切りまでの文字はそのまま付ける
                    int d0 = this.DelimiterAt(line, i);
                    // Characters between a closing quote and the next delimiter are appended to
                    // the field here, whereas the real parser throws MalformedLineException for
                    // such a line.
                    while (i < line.Length && d0 < 0)
                    {
                        sb.Append(line[i]);
                        i++;
                        d0 = this.DelimiterAt(line, i);
                    }
                }
                else
                {
                    // Unquoted fields keep their surrounding spaces, unlike the real class, which
                    // trims white space by default.
                    while (i < line.Length && this.DelimiterAt(line, i) < 0)
                    {
                        sb.Append(line[i]);
                        i++;
                    }
                }
                fields.Add(sb.ToString());
                int d = this.DelimiterAt(line, i);
                if (d < 0) break;
                i += d;
            }
            this.ReadNext();
            return fields.ToArray();
        }

        /// <summary>pos に区切り文字があればその長さ、無ければ -1</summary>
        private int DelimiterAt(string line, int pos)
        {
            foreach (string d in this.delimiters)
            {
                if (!string.IsNullOrEmpty(d) && pos + d.Length <= line.Length && string.CompareOrdinal(line, pos, d, 0, d.Length) == 0) return d.Length;
            }
            return -1;
        }

        private void ReadNext()
        {
            string line;
            while ((line = this.reader.ReadLine()) != null && line.Trim() == "")
            {
            }
            this.next = line;
        }

        public void Close()
        {
            this.reader.Dispose();
        }

        public void Dispose()
        {
            this.reader.Dispose();
        }
    }
}
