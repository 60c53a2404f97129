/*
 * Writes a batch of Bカート orders into MySQL within one transaction. For each order, 受注データ保存 reads
 * any 受付番号 and 東商マート伝票番号 already stored and optionally assigns new ones. It then upserts the
 * header and deletes and reinserts the detail, shipment and tax-total rows. 行追加 turns every public
 * property of a model into a column of the same name by reflection and appends the extra columns.
 * The commit comes after the last order, so an exception anywhere leaves none of the batch saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MySql.Data.MySqlClient;

namespace dynamicTMS受注BCT.Control
{
    /// <summary>
    /// Bカート受注情報のTMSデータベースへの保存
    /// </summary>
    public static class BCart受注情報Ctrl
    {
        /// <summary>
        /// 受注データ保存（ヘッダ・明細・出荷・税別合計を1トランザクションで保存。エラーは例外で返す）
        /// </summary>
        /// <param name="dbinfo">DB接続情報</param>
        /// <param name="orders">Bカート注文情報リスト</param>
        /// <param name="伝票番号採番">true:伝票番号の無い受注に東商マート伝票番号を採番する</param>
        /// <param name="msg">メッセージ</param>
        public static bool 受注データ保存(interfaceMgr.DBServer dbinfo, List<BCart注文情報> orders, bool 伝票番号採番, out string msg)
        {
            msg = "";

            MySqlConnectionStringBuilder csb = new MySqlConnectionStringBuilder();
            csb.Server = dbinfo.server;
            csb.Port = dbinfo.localport;
            csb.UserID = dbinfo.dbuser;
            csb.Password = dbinfo.dbpassword;
            csb.Database = dbinfo.dbname;
            // utf8mb4 lets the connection carry the full Unicode range, including four-byte
            // characters.
            csb.CharacterSet = "utf8mb4";

            using (MySqlConnection con = new MySqlConnection(csb.ConnectionString))
            {
                con.Open();
                using (MySqlTransaction tran = con.BeginTransaction())
                {
                    foreach (BCart注文情報 ord in orders)
                    {
                        //保存済みの伝票番号
                        object 受付番号 = DBNull.Value;
                        object 伝票番号 = DBNull.Value;
                        // These are read first because the header upsert rewrites every column.
                        // Without this read, an existing order would get 受付番号 and 東商マート伝票番号 set
                        // back to NULL.
                        using (MySqlCommand cmd = new MySqlCommand(@"SELECT 受付番号, 東商マート伝票番号 FROM BCT_受注 WHERE id=@id", con, tran))
                        {
                            cmd.Parameters.AddWithValue("@id", ord.HD.id);
                            using (MySqlDataReader rd = cmd.ExecuteReader())
                            {
                                if (rd.Read())
                                {
                                    受付番号 = rd["受付番号"];
                                    伝票番号 = rd["東商マート伝票番号"];
                                }
                            }
                        }

                        //伝票番号採番
                        if (伝票番号採番 && (伝票番号 == DBNull.Value || 伝票番号.ToString() == ""))
                        {
                            // An empty number counts as failure, and the exception abandons the
                            // whole batch.
                            interfaceMgr.TMS番号モデル tm = TMS伝票番号Ctrl.Get伝票番号(con, "BCT");
                            if (tm.東商マート伝票番号 == "")
                            {
                                throw new Exception("伝票番号の採番に失敗しました。");
                            }
                            受付番号 = tm.受付番号;
                            伝票番号 = tm.東商マート伝票番号;
                        }

                        //ヘッダ（既存の受注は更新）
                        行追加(con, tran, "BCT_受注", ord.HD, new string[] { "受付番号", "東商マート伝票番号" }, new object[] { 受付番号, 伝票番号 }, true);

                        //明細・出荷・税別合計は削除して追加
                        foreach (string table in new string[] { "BCT_受注明細", "BCT_出荷", "BCT_税別合計" })
                        {
                            // Deleting by order_id before inserting makes a re-save replace the
                            // child rows, so lines dropped from the order disappear instead of
                            // lingering beside the new ones.
                            using (MySqlCommand cmd = new MySqlCommand(@"DELETE FROM " + table + " WHERE order_id=@id", con, tran))
                            {
                                cmd.Parameters.AddWithValue("@id", ord.HD.id);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        foreach (BCart注文明細Model dtl in ord.DTL)
                        {
                            行追加(con, tran, "BCT_受注明細", dtl, new string[0], new object[0], false);
                        }
                        foreach (BCart出荷Model logi in ord.LOGI)
                        {
                            行追加(con, tran, "BCT_出荷", logi, new string[0], new object[0], false);
                        }
                        foreach (BCart税別合計Model tot in ord.Totals)
                        {
                            行追加(con, tran, "BCT_税別合計", tot, new string[0], new object[0], false);
                        }
                    }
                    tran.Commit();
                }
            }

            // Failures leave by exception, so the method only ever returns true and msg stays
            // empty.
            return true;
        }

        /// <summary>
        /// モデルのプロパティ名を列名として1行追加（upsert:true なら同じキーの行を更新）
        /// </summary>
        private static void 行追加(MySqlConnection con, MySqlTransaction tran, string table, object model, string[] 追加列, object[] 追加値, bool upsert)
        {
            List<string> cols = new List<string>();
            List<object> vals = new List<object>();
            foreach (PropertyInfo p in model.GetType().GetProperties())
            {
                cols.Add(p.Name);
                vals.Add(p.GetValue(model));
            }
            cols.AddRange(追加列);
            vals.AddRange(追加値);

            // Parameter names follow column position: the header's 44 properties plus 受付番号 and
            // 東商マート伝票番号 give 46 columns, bound as @p0 to @p45.
            string sql = "INSERT INTO " + table + " (" + string.Join(",", cols) + ") VALUES (" + string.Join(",", cols.Select((c, i) => "@p" + i)) + ")";
            if (upsert)
            {
                // When the key already exists, every column, including the two extra ones, is
                // overwritten with the new values.
                sql += " ON DUPLICATE KEY UPDATE " + string.Join(",", cols.Select(c => c + "=VALUES(" + c + ")"));
            }

            using (MySqlCommand cmd = new MySqlCommand(sql, con, tran))
            {
                for (int i = 0; i < vals.Count; i++)
                {
                    // Null values become DBNull, so null strings and nullable ids are stored as
                    // SQL NULL.
                    cmd.Parameters.AddWithValue("@p" + i, vals[i] ?? DBNull.Value);
                }
                cmd.ExecuteNonQuery();
            }
        }
    }
}
