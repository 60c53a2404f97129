/*
 * Holds an id and display-name pair for list items. Both values are set only in the constructor,
 * and ToString returns the name so a list control shows it.
 */
namespace ECAddin.DORDAVIO.Control
{
   public class CombBoxCtrl
    {
        private string m_id = "";
        private string m_name = "";

        /// <summary>
        /// CombBox用クラス
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="name">名前</param>
        public CombBoxCtrl(string id, string name)
        {
            m_id = id;
            m_name = name;
        }
        /// <summary>
        /// キー取得用の名称
        /// </summary>
        public string Id
        {
            get
            {
                return m_id;
            }
        }
        /// <summary>
        /// 表示名称
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
        }


        /// <summary>
        /// A ComboBox displays each item's ToString when no DisplayMember is set.
        /// </summary>
        public override string ToString()
        {
            return m_name;
        }
    }
}
