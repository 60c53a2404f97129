using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ECAddin.DORDAVIO.Control;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace ECAddin.Tests
{
    /// <summary>
    /// ホストから起動したアドインのリボンの仕事（起動、サイト切替、ストア選択）
    /// </summary>
    public class HostJobTests
    {
        [Fact]
        public void 起動_プラグインを見つけ起動ログを出しDefaultSiteのサイトを選ぶ()
        {
            Excel.Application app;
            RibbonEC rib = 環境.起動(out app);

            Assert.NotNull(rib.plugindynamicLog);
            Assert.NotNull(rib.plugindynamicCaldanorCnvObic);
            Assert.NotNull(rib.plugindynamicCSV);
            Assert.NotNull(rib.plugindynamicBCartLogistics);
            Assert.NotNull(rib.plugindynamicTMS受注BCT);
            Assert.Equal("Bカート", rib.label選択中.Label);
            Assert.True(rib.groupBCartCnvObic.Visible);
            Assert.True(rib.button配送番号返却.Enabled);
            Assert.Equal("ver.0.0.0.0", rib.groupMenu.Label);
            string log = File.ReadAllText(Path.Combine(環境.Bin, "Log", "ECAddin" + DateTime.Now.ToString("dd") + ".log"), Encoding.GetEncoding("Shift_JIS"));
            Assert.Contains("0.0.0.0:ECアドインが起動しました。(アドインNo01はインストールされています。)", log);
        }

        [Fact]
        public void サイト切替とストア選択_選んだストアがボタンに出て保存される()
        {
            Excel.Application app;
            RibbonEC rib = 環境.起動(out app);

            rib.buttonYahoo.PerformClick();
            Assert.Equal("Yahoo!", rib.label選択中.Label);
            Assert.False(rib.groupBCartCnvObic.Visible);
            Assert.False(rib.button配送番号返却.Visible);
            Assert.Equal("YHO", AppConfCtrl.GetAppConfig("DefaultSite"));

            rib.buttonストア選択.PerformClick();
            Form frm = Application.OpenForms.Cast<Form>().Single(f => f is DORDAVIO.View.対象ストア選択);
            ComboBox combo = 画面.項目<ComboBox>(frm, "comboBoxストア情報");
            Assert.Equal(new[] { "ystore1" }, combo.Items.Cast<string>().ToArray());
            combo.SelectedIndex = 0;
            frm.Close();

            Assert.Equal("ystore1", rib.buttonストア選択.Label);
            Assert.Equal("ystore1", AppConfCtrl.GetAppConfig("LastSelectedStoreYahoo"));
        }
    }
}
