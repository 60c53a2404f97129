/*
 * Allocates per-channel sequence numbers from the CTL_番号 table over a MySQL connection the caller
 * supplies. Get伝票番号 keeps one counter per channel and current local date, and Getタスカル受付番号 keeps
 * one dateless counter per channel. Both follow the same steps: lock the channel's row with SELECT
 * … FOR UPDATE, then increment the stored number or insert a starting row, then read the row back
 * to fill a TMS番号モデル. The lock is held only until the caller's transaction ends, so the read,
 * update and re-read must run inside one transaction for two callers never to get the same number.
 * Database errors are caught, and the model is returned with only the fields set before the
 * failure.
 */
using System;
using MySql.Data.MySqlClient;
using interfaceMgr;

namespace dynamicTMS受注BCT.Control
{
    public static class TMS伝票番号Ctrl
    {
        /// <summary>
        /// Builds the result from the stored row, not from the local counter. For example, if
        /// channel AB has 6004 stored for today, the row becomes 6005 and 東商マート伝票番号 becomes the
        /// yyyyMMdd date, then AB, then 6005.
        /// </summary>
        public static interfaceMgr.TMS番号モデル Get伝票番号(MySqlConnection con, string channel)
        {
            interfaceMgr.TMS番号モデル tm = new interfaceMgr.TMS番号モデル();

            bool targetFlg = true;
            long number = 0;
            // Local date in yyyyMMdd form, which keys the counter. On the first call of a new day
            // the locked read finds no row, so the code takes the reset branch.
            string nowdt = DateTime.Now.ToString("yyyyMMdd");

            //タスカルの場合は何もしない
            if (channel.IndexOf("TASUCALL") >= 0)
            {
                // These channels skip the date-keyed counter and get a model with no fields set
                // here; Getタスカル受付番号 keeps their dateless counter.
                return tm;
            }

            //TMS伝票番号を取得（チャネルの行は呼び出し側のトランザクションが終わるまで他の採番を待たせる）
            try
            {
                // FOR UPDATE makes a concurrent allocation for the same channel and date wait
                // until this caller's transaction commits or rolls back. That keeps the
                // read-then-increment step from handing out the same number twice.
                using (MySqlCommand cmd_s = new MySqlCommand(@"SELECT 番号 FROM CTL_番号 WHERE チャネル=@channel AND 年月日=@ymd FOR UPDATE", con))
                {
                    cmd_s.CommandType = System.Data.CommandType.Text;
                    cmd_s.Parameters.AddWithValue("@channel", channel);
                    cmd_s.Parameters.AddWithValue("@ymd", nowdt);
                    using (MySqlDataReader rd = cmd_s.ExecuteReader())
                    {
                        if (rd.HasRows)
                        {
                            rd.Read();
                            // Stays 0 when today's row is missing, and 0 selects the
                            // delete-and-insert branch below.
                            number = Convert.ToInt64(rd[@"番号"].ToString());
                        }
                        rd.Close();
                        rd.Dispose();
                    }
                    cmd_s.Dispose();
                }
            }
            catch
            {
                // If the locked read fails, no counter is changed and the empty model is returned.
                targetFlg = false;
            }

            if (targetFlg)
            {
                //TMS伝票番号の採番
                try
                {
                    // A positive number means today's row exists, so it is advanced by one; for
                    // example, 6004 is written back as 6005.
                    if (number > 0)
                    {
                        //TMS伝票番号に+1する
                        number++;
                        // Matches on channel alone. The reset branch deletes all earlier rows for
                        // the channel before inserting, so the channel normally holds only today's
                        // row.
                        using (MySqlCommand cmd = new MySqlCommand(@"Update CTL_番号 SET 番号 = " + number.ToString() + " WHERE チャネル=@channel", con))
                        {
                            cmd.CommandType = System.Data.CommandType.Text;
                            cmd.Parameters.AddWithValue("@channel", channel);
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                        }
                    }
                    else
                    {
                        //検索件数0件は新規登録
                        using (MySqlCommand delete = new MySqlCommand(@"DELETE FROM CTL_番号 WHERE チャネル=@channel", con))
                        {
                            delete.CommandType = System.Data.CommandType.Text;
                            delete.Parameters.AddWithValue("@channel", channel);
                            delete.ExecuteNonQuery();
                            delete.Dispose();
                        }

                        // The first number of a day is 6000 and is returned unchanged, without a
                        // +1. The preceding DELETE removes earlier days' rows, so the channel
                        // keeps a single row.
                        using (MySqlCommand cmd = new MySqlCommand(@"INSERT INTO CTL_番号 (チャネル, 番号, 年月日) values (@channel,6000,@ymd)", con))
                        {
                            cmd.CommandType = System.Data.CommandType.Text;
                            cmd.Parameters.AddWithValue("@channel", channel);
                            cmd.Parameters.AddWithValue("@ymd", nowdt);
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                        }
                    }

                    //TMS伝票番号を取得
                    using (MySqlCommand cmd_s = new MySqlCommand(@"SELECT 番号,年月日 FROM CTL_番号 WHERE チャネル=@channel AND 年月日=@ymd", con))
                    {
                        cmd_s.CommandType = System.Data.CommandType.Text;
                        cmd_s.Parameters.AddWithValue("@channel", channel);
                        cmd_s.Parameters.AddWithValue("@ymd", nowdt);
                        // Re-reads the row for the channel and today so the returned values match
                        // what is stored. If no row is found, every field of tm stays unset.
                        using (MySqlDataReader rd = cmd_s.ExecuteReader())
                        {
                            if (rd.HasRows)
                            {
                                rd.Read();

                                tm.受付番号 = Convert.ToInt64(rd[@"番号"].ToString());
                                tm.チャネル = channel;
                                tm.年月日 = rd[@"年月日"].ToString();
                                // The slip number is the date, then the channel, then the counter
                                // with no separators. Date AB 6005 reads as yyyyMMddAB6005.
                                tm.東商マート伝票番号 = tm.年月日 + tm.チャネル + tm.受付番号.ToString();
                            }
                            rd.Close();
                            rd.Dispose();
                        }
                        cmd_s.Dispose();
                    }
                }
                catch
                {

                }
            }

            // Also reached after a failed allocation, so callers must check the fields rather than
            // expect an exception.
            return tm;
        }

        /// <summary>
        /// Dateless counter per channel. The first call inserts 1000000 and returns it; later calls
        /// return 1000001, 1000002 and so on. 年月日 is left empty and 東商マート伝票番号 is not set.
        /// </summary>
        public static interfaceMgr.TMS番号モデル Getタスカル受付番号(MySqlConnection con, string channel)
        {
            interfaceMgr.TMS番号モデル tm = new interfaceMgr.TMS番号モデル();

            bool targetFlg = true;
            long number = 0;

            //TMS伝票番号を取得（チャネルの行は呼び出し側のトランザクションが終わるまで他の採番を待たせる）
            try
            {
                // Locks the channel's row whatever its date, so this counter never resets daily.
                using (MySqlCommand cmd_s = new MySqlCommand(@"SELECT 番号 FROM CTL_番号 WHERE チャネル=@channel FOR UPDATE", con))
                {
                    cmd_s.CommandType = System.Data.CommandType.Text;
                    cmd_s.Parameters.AddWithValue("@channel", channel);
                    using (MySqlDataReader rd = cmd_s.ExecuteReader())
                    {
                        if (rd.HasRows)
                        {
                            rd.Read();

                            number = Convert.ToInt64(rd[@"番号"].ToString());

                        }
                        rd.Close();
                        rd.Dispose();
                    }
                    cmd_s.Dispose();
                }
            }
            catch
            {
                targetFlg = false;
            }

            if (targetFlg)
            {
                //受付番号の採番
                try
                {
                    if (number > 0)
                    {
                        //TMS伝票番号に+1する
                        number++;
                        using (MySqlCommand cmd = new MySqlCommand(@"Update CTL_番号 SET 番号 = " + number.ToString() + " WHERE チャネル=@channel", con))
                        {
                            cmd.CommandType = System.Data.CommandType.Text;
                            cmd.Parameters.AddWithValue("@channel", channel);
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                        }

                    }
                    else
                    {
                        // Unlike the date-keyed path, no earlier rows are deleted before the
                        // insert. The row is stored with an empty 年月日 and starts at 1000000.
                        using (MySqlCommand cmd = new MySqlCommand(@"INSERT INTO CTL_番号 (チャネル, 番号, 年月日) values (@channel,1000000,'')", con))
                        {
                            cmd.CommandType = System.Data.CommandType.Text;
                            cmd.Parameters.AddWithValue("@channel", channel);
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                        }
                    }


                    //TMS伝票番号を取得
                    using (MySqlCommand cmd_s = new MySqlCommand(@"SELECT 番号,年月日 FROM CTL_番号 WHERE  チャネル=@channel", con))
                    {
                        cmd_s.CommandType = System.Data.CommandType.Text;
                        cmd_s.Parameters.AddWithValue("@channel", channel);
                        using (MySqlDataReader rd = cmd_s.ExecuteReader())
                        {
                            if (rd.HasRows)
                            {
                                rd.Read();

                                tm.受付番号 = Convert.ToInt64(rd[@"番号"].ToString());
                                tm.チャネル = channel;
                                // Set to empty whatever the row holds, matching the empty date
                                // inserted above.
                                tm.年月日 = "";
                            }
                            rd.Close();
                            rd.Dispose();
                        }
                        cmd_s.Dispose();
                    }
                }
                catch
                {

                }
            }
            return tm;
        }
    }
}
