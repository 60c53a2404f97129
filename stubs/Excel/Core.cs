// Microsoft.Office.Core（Office 共通型ライブラリ）の代わり: コードが使う RibbonControlSize だけ
namespace Microsoft.Office.Core
{
    /// <summary>リボンのコントロールの大きさ</summary>
    public enum RibbonControlSize
    {
        RibbonControlSizeRegular = 0,
        RibbonControlSizeLarge = 1,
    }
}
