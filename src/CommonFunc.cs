using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace GardaVan
{
    /// <summary>
    /// 공통함수
    /// </summary>
    static class CommonFunc
    {
        /// <summary>
        /// ms 만큼 대기 (화면 스레드에서는 메세지를 처리하며 대기)
        /// </summary>
        public static void Delay(int ms)
        {
            DateTime endTime = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < endTime)
            {
                if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                {
                    Application.DoEvents();
                }
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// ini 파일읽기 (없으면 "")
        /// </summary>
        public static string GetIniValue(string section, string key, string path)
        {
            if (!File.Exists(path)) return "";

            string curSection = "";
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string strTemp = line.Trim();
                if (strTemp.StartsWith("[") && strTemp.EndsWith("]"))
                {
                    curSection = strTemp.Substring(1, strTemp.Length - 2).Trim();
                }
                else if (curSection.Equals(section, StringComparison.OrdinalIgnoreCase) && strTemp.IndexOf('=') > 0
                    && strTemp.Substring(0, strTemp.IndexOf('=')).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    return strTemp.Substring(strTemp.IndexOf('=') + 1).Trim();
                }
            }
            return "";
        }

        /// <summary>
        /// ini 파일쓰기 (다른 섹션과 키는 그대로 둔다)
        /// </summary>
        public static void SetIniValue(string section, string key, string value, string path)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.UTF8)) : new List<string>();

            string curSection = "";
            int insertAt = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string strTemp = lines[i].Trim();
                if (strTemp.StartsWith("[") && strTemp.EndsWith("]"))
                {
                    curSection = strTemp.Substring(1, strTemp.Length - 2).Trim();
                    if (curSection.Equals(section, StringComparison.OrdinalIgnoreCase)) insertAt = i + 1;
                }
                else if (curSection.Equals(section, StringComparison.OrdinalIgnoreCase))
                {
                    if (strTemp.IndexOf('=') > 0 && strTemp.Substring(0, strTemp.IndexOf('=')).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                    {
                        lines[i] = key + "=" + value;
                        File.WriteAllLines(path, lines.ToArray(), Encoding.UTF8);
                        return;
                    }
                    if (strTemp != "") insertAt = i + 1;
                }
            }
            if (insertAt == -1)
            {
                lines.Add("[" + section + "]");
                insertAt = lines.Count;
            }
            lines.Insert(insertAt, key + "=" + value);
            File.WriteAllLines(path, lines.ToArray(), Encoding.UTF8);
        }

        /// <summary>
        /// 따옴표를 뺀 거래소 응답에서 "key:" 다음 값을 구한다 (없으면 "")
        /// </summary>
        public static string GetJsonValue(string results, string key)
        {
            results = results.Replace("{", ",");
            int istart = results.IndexOf("," + key + ":");
            if (istart == -1) return "";
            istart = istart + key.Length + 2;
            int iend = results.IndexOfAny(new char[] { ',', '}', ']' }, istart);
            if (iend == -1) iend = results.Length;
            return results.Substring(istart, iend - istart).Trim();
        }
    }
}
