/*
 * Signs in to the service site with an id and password taken from the first two command-line
 * arguments, using empty strings for missing ones. Form1 opens only when webLogin returns 1; a
 * refusal (0) or no answer (-1) shows a message box and exits.
 */
using System;
using System.Windows.Forms;

namespace GardaVan
{
    static class Program
    {
        /// <summary>
        /// 프로그램 시작 : 로그인(아이디 비밀번호) 후 메인화면 실행
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string strId = (args.Length > 0) ? args[0] : "";
            string strPw = (args.Length > 1) ? args[1] : "";

            WinHttp winHttp = new WinHttp();
            int loginChk = winHttp.webLogin(strId, strPw);
            if (loginChk == 0)
            {
                MessageBox.Show("아이디 또는 비밀번호가 올바르지 않습니다.", "로그인 실패");
                return;
            }
            if (loginChk == -1)
            {
                MessageBox.Show("서버에 접속할수 없습니다.", "로그인 실패");
                return;
            }
            Application.Run(new Form1());
        }
    }
}
