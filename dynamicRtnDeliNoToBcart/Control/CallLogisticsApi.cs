/*
 * Passes an Excel worksheet, row and target header name straight to a shared header-column search.
 */
using Microsoft.Office.Interop.Excel;

namespace dynamicRtnDeliNoToBcart.Control
{
    public partial class CallLogisticsApi : interfaceMgr.interfaceRtnDeliNoToBcart
    {
        public string GetShippingToTelColumn(Worksheet xlWSA, int row, string targetname)
        {
            // The result comes only from GetTargetHeaderNameColumn; no checks are added here.
            return this.GetTargetHeaderNameColumn(xlWSA, row, targetname);
        }
    }

}
