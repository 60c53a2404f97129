/*
 * Finds a header title's column on the given row by creating a new dynamicBCartLogistics UsersCtrl
 * and returning its result unchanged.
 */
using Microsoft.Office.Interop.Excel;

namespace dynamicRtnDeliNoToBcart.Control
{
    public partial class CallLogisticsApi
    {
        /// <summary>
        /// 指定行から指定タイトルの列を検索し、列記号を返します。（dynamicBCartLogistics の UsersCtrl と同じ処理）
        /// </summary>
        public string GetTargetHeaderNameColumn(Worksheet xlWSA, int row, string targetname)
        {
            return new dynamicBCartLogistics.Control.UsersCtrl().GetTargetHeaderNameColumn(xlWSA, row, targetname);
        }
    }
}
