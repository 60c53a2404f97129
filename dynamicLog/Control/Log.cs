/*
 * Appends lines to per-day log files in a Log folder beside the application and opens a log folder
 * in the shell. Both writers name the file from the given name plus the two-digit day of month, so
 * each day number has one file that is reused a month later. Before writing, each call deletes the
 * file for tomorrow's day number, so that file starts empty when its day comes round. Failures
 * while opening or writing the file are swallowed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace dynamicLog.Control
{
    public class Log : interfaceMgr.interfaceLog
    {
        public void OutputPrintLog(string filename, string extension, string msg, bool flgパラメータのみ = false)
        {

            DateTime dt = System.DateTime.Now;

            string logdir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            Directory.CreateDirectory(logdir);

            // For filename "app", extension "log" on the 14th, path is Log\app14.log and nextday
            // is Log\app15.log.
            string path = Path.Combine(logdir, filename + dt.ToString("dd") + "." + extension);
            string nextday = Path.Combine(logdir, filename + dt.AddDays(1).ToString("dd") + "." + extension);
            File.Delete(nextday);


            dt = System.DateTime.Now;

            string rec = null;
            // When set, msg is written exactly as given, with no timestamp or tab before it.
            if(flgパラメータのみ)
            {
                rec = msg;
            }
            else
            {
                rec = dt.ToString("yyyy/MM/dd HH:mm:ss.fff") + "\t" + msg;
            }

            StreamWriter sw = null;
            try
            {
                // The second argument opens the file in append mode, so records from the same day
                // accumulate.
                sw = new StreamWriter(path, true, Encoding.GetEncoding("Shift-JIS"));
                sw.WriteLine(rec);
            }
            catch
            {
            }
            finally
            {
                if (sw != null) sw.Close();
            }
        }

        public void OutputPrintErrLog(string filename, string extension, string msg, Exception ex)
        {

            DateTime dt = System.DateTime.Now;

            string logdir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            Directory.CreateDirectory(logdir);

            string path = Path.Combine(logdir, filename + dt.ToString("dd") + "." + extension);
            string nextday = Path.Combine(logdir, filename + dt.AddDays(1).ToString("dd") + "." + extension);
            File.Delete(nextday);


            dt = System.DateTime.Now;

            string rec = dt.ToString("yyyy/MM/dd HH:mm:ss.fff") + "\t" + msg;

            if (ex != null)
            {
                // The exception's full text, including its stack trace, follows the message on new
                // lines.
                rec = rec + "\n" + ex.ToString();
            }

            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(path, true, Encoding.GetEncoding("Shift-JIS"));
                sw.WriteLine(rec);
            }
            catch
            {
            }
            finally
            {
                if (sw != null) sw.Close();
            }
        }

        public void OpenLogFolder(string folderpath = "")
        {

            string logdir = "";
            // An empty argument falls back to the default Log folder, which is created first so
            // the shell has a folder to open.
            if (folderpath == "")
            {
                logdir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                Directory.CreateDirectory(logdir);
            }
            else
            {
                logdir = folderpath;
            }

            ProcessStartInfo pi = new ProcessStartInfo();
            pi.FileName = logdir;
            // The "explore" verb asks the shell to show the folder in a file browser window.
            pi.Verb = "explore";
            Process.Start(pi);
        }
    }

}
