/*
 * An internal class whose only member is an empty constructor, so it keeps no state and makes no
 * service calls.
 */
using MarketplaceWebServiceOrders;
using MarketplaceWebServiceOrders.Model;

using MarketplaceWebService;
using MarketplaceWebService.Model;
using MarketplaceWebService.Model.ReportInfoLib;
using MarketplaceWebService.Model.ReportRequestInfoLib;

namespace ECAddin.Amazon.Control
{
    class 在庫制御
    {
        public 在庫制御()
        {
        }
    }
} 
