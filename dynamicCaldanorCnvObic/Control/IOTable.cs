/*
 * Keeps a list of field mappings in the comma-separated file obicmdl.cnv in the application's base
 * directory, using Shift_JIS encoding. LoadFieldList parses each row into a ConvertFields holding
 * a field name, a column name and a fixed value. Save writes a ConvertList back to the same path
 * in the same three-column layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using interfaceMgr;
using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace dynamicCaldanorCnvObic.Control
{
    public class IOTable : interfaceCaldanorCnvObic
    {

        /// <summary>
        /// ファイルより読み取り、ConvertListに設定する
        /// </summary>
        public ConvertList LoadFieldList()
        {
            // The records list is created before any file access, so a missing file yields an
            // empty list rather than null.
            ConvertList convertlist = new ConvertList();
            convertlist.records = new List<ConvertFields>();

            try
            {
                string filepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "obicmdl.cnv");

                // When the file does not exist nothing is read and no error is raised.
                if (CheckExists(filepath))
                {
                    using (TextFieldParser parser = new TextFieldParser(filepath, Encoding.GetEncoding("Shift_JIS")))
                    {
                        parser.TextFieldType = FieldType.Delimited;
                        parser.SetDelimiters(",");

                        while (!parser.EndOfData)
                        {
                            //Processing row
                            string[] fields = parser.ReadFields();
                            ConvertFields item = new ConvertFields();

                            // A short row falls back per column: the row "A" gives obicfieldname
                            // "A", bcartshtcolnm "未設定" and fixvalue "". Columns after the third
                            // are ignored.
                            try { item.obicfieldname = fields[0]; } catch { item.obicfieldname = "未設定"; }
                            try { item.bcartshtcolnm = fields[1]; } catch { item.bcartshtcolnm = "未設定"; }
                            try { item.fixvalue = fields[2]; } catch { item.fixvalue = ""; }

                            convertlist.records.Add(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is passed on, so callers always see a plain Exception without
                // the inner exception or stack trace.
                throw new Exception(ex.Message);
            }

            return convertlist;
        }

        public void Save(ConvertList convinfo)
        {
            try
            {
                // This is the same path that LoadFieldList reads, so a saved list is what the next
                // load returns.
                string filepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "obicmdl.cnv");

                //ファイルStreamWriterオブジェクトを生成
                using (var sw = new System.IO.StreamWriter(filepath, false, Encoding.GetEncoding("Shift-JIS")))
                {
                    StringBuilder writeline = new StringBuilder();
                    foreach (ConvertFields record in convinfo.records)
                    {
                        // One builder is reused for every record, so it is cleared before each
                        // line.
                        writeline.Clear();
                        writeline.Append(record.obicfieldname);
                        writeline.Append(",");
                        writeline.Append(record.bcartshtcolnm);
                        writeline.Append(",");
                        writeline.Append(record.fixvalue);
                        sw.WriteLine(writeline.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the result of File.Exists for the path.
        /// </summary>
        private bool CheckExists(string filepath)
        {
            bool ret = true;

            if (File.Exists(filepath))
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }
    }
}
