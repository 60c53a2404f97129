/*
 * Holds a seller ID and a list of item codes with quantities, all kept as strings.
 */
using System.Collections.Generic;

namespace ECAddin.Yahoo.Model
{
    public class InventoryListModel
    {
        public string seller_id
        {
            get;
            set;
        }

        public List<在庫モデル> itemList
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One inventory row: an item code paired with its quantity.
    /// </summary>
    public class 在庫モデル
    {
        public string item_code
        {
            get;
            set;
        }

        public string quantity
        {
            get;
            set;
        }
    }
}
