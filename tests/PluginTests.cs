using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using interfaceMgr;
using Xunit;

namespace ECAddin.Tests
{
    /// <summary>
    /// プラグイン dynamicLog / dynamicCSV / dynamicCaldanorCnvObic のテスト
    /// </summary>
    public class PluginTests
    {
        [Fact]
        public void dynamicLog_ログフォルダにShiftJISで1行追記する()
        {
            interfaceLog log = new dynamicLog.Control.Log();
            string msg = "テスト出力" + Guid.NewGuid().ToString("N");
            log.OutputPrintLog("PluginTest", "log", msg);

            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "PluginTest" + DateTime.Now.ToString("dd") + ".log");
            string text = File.ReadAllText(path, Encoding.GetEncoding("Shift_JIS"));
            Assert.Contains("\t" + msg, text);
        }

        [Fact]
        public void dynamicCSV_CSVとTABを囲み文字付きで出力する()
        {
            string path = Path.GetTempFileName();
            using (var csv = new dynamicCSV.Control.CSV())
            {
                interfaceCSV i = csv;
                using (StreamWriter sw = i.OpenTXT(path, false, new UTF8Encoding(false)))
                {
                    i.OutputCSV(sw, new List<string> { "1001", "山田" }, "\"");
                    i.OutputTAB(sw, new List<string> { "a", "b", "c" }, "");
                }
            }
            Assert.Equal(new[] { "\"1001\",\"山田\"", "a\tb\tc" }, File.ReadAllLines(path));
        }

        [Fact]
        public void dynamicCaldanorCnvObic_保存した対応表を読み戻し_ファイルが無ければ空()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "obicmdl.cnv");
            string backup = File.Exists(path) ? File.ReadAllText(path, Encoding.GetEncoding("Shift_JIS")) : null;
            try
            {
                interfaceCaldanorCnvObic io = new dynamicCaldanorCnvObic.Control.IOTable();
                File.Delete(path);
                Assert.Empty(io.LoadFieldList().records);

                var list = new ConvertList { records = new List<ConvertFields> {
                    new ConvertFields { obicfieldname = "受注番号", bcartshtcolnm = "B", fixvalue = "" },
                    new ConvertFields { obicfieldname = "区分", bcartshtcolnm = "", fixvalue = "1" } } };
                io.Save(list);
                var back = io.LoadFieldList().records;
                Assert.Equal(2, back.Count);
                Assert.Equal("受注番号,B,", back[0].obicfieldname + "," + back[0].bcartshtcolnm + "," + back[0].fixvalue);
                Assert.Equal("区分,,1", back[1].obicfieldname + "," + back[1].bcartshtcolnm + "," + back[1].fixvalue);
            }
            finally
            {
                File.Delete(path);
                if (backup != null) File.WriteAllText(path, backup, Encoding.GetEncoding("Shift_JIS"));
            }
        }
    }
}
