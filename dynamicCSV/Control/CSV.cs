/*
 * Writes lists of strings as delimited text lines, comma-separated or tab-separated, through a
 * StreamWriter. OpenTXT creates the writer, and OutputCSV and OutputTAB pass each row to the
 * shared OutPut routine. OutPut wraps every value in the given enclosing characters and joins the
 * values with the chosen separator. Disposing the object closes the writer held in the sw
 * property.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using interfaceMgr;

namespace dynamicCSV.Control
{
    public class CSV : interfaceCSV, IDisposable
    { 
        /// <summary>
        /// オートクローズのためにStreamWriterをプロパティに格納
        /// </summary>
        public StreamWriter sw { get; set; }

        /// <summary>
        /// txtファイルを開く
        /// </summary>
        /// <param name="filepath">ファイルパス</param>
        /// <param name="applend">追記</param>
        /// <param name="encoding">エンコーディング</param>
        public StreamWriter OpenTXT(string filepath, bool applend, Encoding encoding)
        {
            StreamWriter sw = null;
            try
            {
                // Appends when applend is true and overwrites otherwise. The writer is returned
                // but not stored in sw, so the caller must assign it there for Dispose to close
                // it.
                sw = new StreamWriter(filepath, applend, encoding);
            }
            catch
            {
                // Rethrowing here keeps the original exception and its stack trace.
                throw;
            }
            return sw;
        }

        /// <summary>
        /// CSV形式で出力
        /// </summary>
        public void OutputCSV(StreamWriter sw, List<string> columns, string EnclosedCharacters)
        {
            try
            {
                OutPut(sw, columns, EnclosedCharacters, outputTxtType.csv);
            }
            catch
            {
                // Any failure in OutPut reaches the caller as a plain Exception with no message
                // and no inner exception.
                throw new Exception();
            }
        }

        /// <summary>
        /// OutputTAB形式で出力
        /// </summary>
        public void OutputTAB(StreamWriter sw, List<string> columns, string EnclosedCharacters)
        {
            try
            {
                OutPut(sw, columns, EnclosedCharacters, outputTxtType.tab);
            }
            catch
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// 出力
        /// </summary>
        private void OutPut(StreamWriter sw, List<string> columns, string EnclosedCharacters, outputTxtType OutputTxtType)
        {
            try
            {
                string outputText = "";
                bool first = true;
                foreach (string s in columns)
                {
                    // Only the first value has no separator before it. For example, values a and b
                    // with enclosure " in csv mode give "a","b".
                    if (first)
                    {
                        outputText = EnclosedCharacters + s + EnclosedCharacters;
                        first = false;
                    }
                    else
                    {
                        // A type other than csv or tab adds nothing for the later values.
                        switch (OutputTxtType)
                        {
                            case outputTxtType.csv:
                                outputText = outputText + "," + EnclosedCharacters + s + EnclosedCharacters;
                                break;
                            case outputTxtType.tab:
                                outputText = outputText + "\t" + EnclosedCharacters + s + EnclosedCharacters;
                                break;
                        }
                    }
                }
                // When columns is empty, outputText stays "" and a blank line is written.
                sw.WriteLine(outputText);
            }
            catch
            {
                throw new Exception();
            }
        }

        #region IDisposable Support
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing.
            if(!disposedValue)
            {
                if(disposing)
                {
                    // Exceptions are swallowed here, including the one thrown when sw was never
                    // assigned.
                    try
                    {
                        // マネージ状態を破棄します (マネージ オブジェクト)。
                        sw.Close();
                        sw.Dispose();
                        sw = null;
                    }
                    catch
                    {

                    }
                }
                disposedValue = true;
            }
        }
        /// <summary>
        /// 終了処理
        /// </summary>
        void IDisposable.Dispose()
        {
            // This can be reached only through an IDisposable reference or a using block.
            Dispose(true);
        }
        #endregion
    }
}
