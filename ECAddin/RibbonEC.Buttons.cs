/*
 * Declares the ribbon's button fields for the RibbonEC partial class as internal, so code in this
 * assembly and in assemblies granted internal access can reach them. Nothing here assigns them, so
 * each stays null until set elsewhere in the class.
 */
namespace ECAddin
{
    partial class RibbonEC
    {
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonYahoo;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonAmazon;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRakuten;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonBCart;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonFoodLive;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonストア選択;
        /// <summary>
        /// The buttonICON fields pair one-to-one by name with the store buttons above, plus
        /// buttonICONFoodlive.
        /// </summary>
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonICONYahoo;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonICONAmazon;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonICONRakuten;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonICONBCart;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonICONFoodlive;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonデータ取得;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton button配送番号返却;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton button在庫更新;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonオービック変換;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonOBICマッピング情報保存;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonLogフォルダ;
    }
}
