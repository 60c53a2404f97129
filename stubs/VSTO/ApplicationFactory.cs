// VSTO の Microsoft.Office.Tools.Excel（Globals.Factory の型）の代わり。
// この名前空間には ApplicationFactory 以外の型を置かない（standin-excel-vsto.md §3.6）。
namespace Microsoft.Office.Tools.Excel
{
    /// <summary>Globals.Factory の型: リボンのファクトリーを返す</summary>
    public class ApplicationFactory
    {
        private readonly Microsoft.Office.Tools.Ribbon.RibbonFactory ribbonFactory = new Microsoft.Office.Tools.Ribbon.RibbonFactory();

        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory()
        {
            return this.ribbonFactory;
        }
    }
}
