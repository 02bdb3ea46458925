using System;
using System.Collections.Generic;
using System.Globalization;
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
                // On an STA thread, normally the form's, pending window messages are processed
                // every 10 ms, so the window keeps repainting and handling input during the wait;
                // other threads only sleep.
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
            // Sections are matched case-insensitively and the first matching key in the section
            // wins. For the line ApiUrl = abc under [Server], the value is abc: the text after the
            // first = sign, trimmed.
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string strTemp = line.Trim();
                if (iniSection(strTemp) is string name)
                {
                    curSection = name;
                }
                else if (curSection.Equals(section, StringComparison.OrdinalIgnoreCase) && isIniKey(strTemp, key))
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
                if (iniSection(strTemp) is string name)
                {
                    curSection = name;
                    // If the section header appears more than once, insertAt follows the last one.
                    if (curSection.Equals(section, StringComparison.OrdinalIgnoreCase)) insertAt = i + 1;
                }
                else if (curSection.Equals(section, StringComparison.OrdinalIgnoreCase))
                {
                    if (isIniKey(strTemp, key))
                    {
                        lines[i] = key + "=" + value;
                        File.WriteAllLines(path, lines.ToArray(), Encoding.UTF8);
                        return;
                    }
                    // insertAt moves to just after each non-blank line of the section, so a new
                    // key lands after the last entry and before any blank lines. Setting B=2 on
                    // the lines [Server], A=1, a blank line, [X] puts B=2 right after A=1.
                    if (strTemp != "") insertAt = i + 1;
                }
            }
            // When the section does not exist, its header is appended at the end and the key
            // follows it.
            if (insertAt == -1)
            {
                lines.Add("[" + section + "]");
                insertAt = lines.Count;
            }
            lines.Insert(insertAt, key + "=" + value);
            File.WriteAllLines(path, lines.ToArray(), Encoding.UTF8);
        }

        //ini 의 [섹션] 줄이면 섹션이름, 아니면 null
        private static string iniSection(string line)
        {
            return (line.StartsWith("[") && line.EndsWith("]")) ? line.Substring(1, line.Length - 2).Trim() : null;
        }

        //ini 의 key=값 줄인지
        private static bool isIniKey(string line, string key)
        {
            return line.IndexOf('=') > 0 && line.Substring(0, line.IndexOf('=')).Trim().Equals(key, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 문자열을 숫자로 (숫자가 아니면 0)
        /// </summary>
        public static double ToDouble(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>
        /// 따옴표를 뺀 거래소 응답에서 "key:" 다음 값을 구한다 (없으면 "")
        /// </summary>
        public static string GetJsonValue(string results, string key)
        {
            // Turning { into a comma lets a key at the start of an object match the same ,key:
            // pattern. [{currentQty:100,leverage:2}] becomes [,currentQty:100,... and the value
            // runs from after the colon to the next comma, } or ], which gives 100. Only the first
            // occurrence is read.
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
