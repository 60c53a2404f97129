using ECAddin.BCart.Model;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ECAddin.BCart.Control;
using interfaceMgr;
using Microsoft.Office.Interop.Excel;

namespace ECAddin.BCart.Control
{
    public static class 取得データ展開
    {
        public static bool UpdateOrderStatus(Worksheet xlWSA, string updatestatus, string token, int intervalsecond, List<注文情報Model> lst, out string msg, int upcnt = 100)
        {
            bool r = true;
            msg = "";
            List<注文情報Model> rowords = new List<注文情報Model>();
            foreach (var ord in lst)
            {
                rowords.Add(ord);
                if (rowords.Count > 299)
                {
                    try
                    {
                        注文制御.UpdateOrderStatus(token, updatestatus, rowords, out msg);
                    }
                    catch (Exception ex)
                    {
                        r = false;
                        msg = ex.Message;
                        break;
                    }
                    rowords.Clear();
                    xlWSA.Application.StatusBar = "ロック回避のため" + intervalsecond.ToString() + "秒間待機します。" + DateTime.Now.AddSeconds(intervalsecond).ToString("yyyy-MM-dd HH:mm:ss") + "に再開します。";
                    System.Windows.Forms.Application.DoEvents();
                    int valz = intervalsecond * 1000;
                    System.Threading.Thread.Sleep(valz);
                    xlWSA.Application.StatusBar = "";
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            if (r)
            {
                if (rowords.Count > 0)
                {
                    try
                    {
                        注文制御.UpdateOrderStatus(token, updatestatus, rowords, out msg);
                    }
                    catch (Exception ex)
                    {
                        r = false;
                        msg = ex.Message;
                    }
                }
            }
            return r;
        }
    }
}
