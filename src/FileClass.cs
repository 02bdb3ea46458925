/*
 * Writes a DataTable to a new CSV file on the desktop, named from the current time to the second.
 * The file has a header row of column names and then one line per row, with every field quoted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace GardaVan
{
    /// <summary>
    /// 파일 저장
    /// </summary>
    static class FileClass
    {
        /// <summary>
        /// 로그 테이블을 바탕화면에 CSV 파일로 저장 (필드는 따옴표로 감싼다)
        /// </summary>
        public static void saveLogCSVFile(DataTable dt)
        {
            string strPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            Directory.CreateDirectory(strPath);
            strPath = Path.Combine(strPath, "Log_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv");

            StringBuilder sb = new StringBuilder();
            List<string> fields = new List<string>();
            foreach (DataColumn col in dt.Columns) fields.Add(csvField(col.ColumnName));
            sb.AppendLine(string.Join(",", fields));
            foreach (DataRow row in dt.Rows)
            {
                fields.Clear();
                // ToString renders each cell, so a DBNull cell becomes an empty field.
                foreach (object item in row.ItemArray) fields.Add(csvField(item.ToString()));
                sb.AppendLine(string.Join(",", fields));
            }
            File.WriteAllText(strPath, sb.ToString(), Encoding.UTF8);
        }

        private static string csvField(string text)
        {
            // Doubling inner quotes keeps commas and quotes inside a field from breaking the row:
            // say "hi" becomes "say ""hi""".
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }
}
