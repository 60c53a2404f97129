/*
 * A settings holder of eleven string properties whose names mark them as column titles. It has no
 * logic of its own beyond storing values.
 */
namespace ECAddin.BCart.Model
{
    public class 配送返却情報列モデル
    {
        public string ColMatchingTitlePOST { get; set; }
        public string ColMatchingTitleADD { get; set; }
        public string ColMatchingTitleNAME { get; set; }
        public string ColMatchingTitleTEL { get; set; }
        public string ColMatchingTitleSendDate { get; set; }
        public string ColMatchingTitleMEMO { get; set; }
        public string ColMatchingTitleDeliCD { get; set; }
        public string ColMatchingTitleShipMgrCD { get; set; }
        public string ColMatchingTitleBCartID { get; set; }
        public string ColMatchingTitleBCartCode { get; set; }
        public string ColMatchingTitleBCartShipID { get; set; }
        /// <summary>
        /// The constructor sets every title to an empty string. An unassigned title therefore reads
        /// as empty rather than null and can be compared or concatenated without a null check.
        /// </summary>
        public 配送返却情報列モデル()
        {
            ColMatchingTitlePOST = "";
            ColMatchingTitleADD = "";
            ColMatchingTitleNAME = "";
            ColMatchingTitleTEL = "";
            ColMatchingTitleSendDate = "";
            ColMatchingTitleMEMO = "";
            ColMatchingTitleDeliCD = "";
            ColMatchingTitleShipMgrCD = "";
            ColMatchingTitleBCartID = "";
            ColMatchingTitleBCartCode = "";
            ColMatchingTitleBCartShipID = "";
        }
    }
}
