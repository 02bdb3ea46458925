/*
 * Holds the program's shared state as static fields: login results, the test or live switch,
 * timestamps, and the last position and order list read from the exchange. Server addresses come
 * from the [Server] section of Setting.INI beside the executable, falling back to built-in
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GardaVan
{
    /// <summary>
    /// 프로그램 전역변수
    /// </summary>
    static class GlobalConst
    {
        public static string g_ProgramLoginId = "";     //로그인 아이디
        public static string g_TvKey = "";              //트레이딩뷰 메세지 사용자키
        public static string g_LoginPacket = "";        //로그인 유효성체크 패킷

        /// <summary>
        /// Defaults to 1, so requests go to the testnet host until this is set to 0.
        /// </summary>
        public static int g_IsTestNet = 1;              //1:테스트넷 0:실서버
        public static int g_loginFailCnt = 0;           //로그인 유효성체크 실패건수

        public static DateTime g_LastVerChkingTime;
        public static DateTime g_LastAlertTime = DateTime.Now;      //마지막 알림 처리시간(시작시 1시간 전으로)
        public static DateTime g_LastPingTime;
        public static DateTime g_10SecTime;
        public static DateTime g_1MinTime;
        public static DateTime g_3MinTime;
        public static DateTime g_5MinTime;
        public static DateTime g_10MinTime;
        public static DateTime g_15MinTime;
        public static DateTime g_30MinTime;
        public static DateTime g_1HourTime;
        public static DateTime g_4HourTime;

        /// <summary>
        /// OrderClass.GetMyPosition overwrites the fields of this object rather than replacing it.
        /// </summary>
        public static PositionInfo g_Position = new PositionInfo();         //거래소의 내 포지션
        public static List<OrderInfo> g_OrderList = new List<OrderInfo>();  //거래소의 내 주문목록

        //서버주소 : Setting.INI 의 [Server] 항목, 없으면 기본값
        public static string g_RelayHost { get { return getServer("RelayHost", "203.0.113.10"); } }
        public static string g_SiteUrl { get { return getServer("SiteUrl", "http://www.service.example"); } }

        public static string getServer(string key, string defaultValue)
        {
            // The ini file is read on every call, so edits to Setting.INI apply without a restart;
            // an empty value counts as missing.
            string strTemp = CommonFunc.GetIniValue("Server", key, Application.StartupPath + "\\Setting.INI");
            return strTemp == "" ? defaultValue : strTemp;
        }
    }

    /// <summary>
    /// 포지션 정보
    /// </summary>
    class PositionInfo
    {
        public double currentQty;
        public double avgEntryPrice;
        public double leverage;
        public double marginCallPrice;
        /// <summary>
        /// Set from the isOpen field of the position reply.
        /// </summary>
        public bool EnterMargin;        //포지션 진입여부
    }

    /// <summary>
    /// 주문 정보
    /// </summary>
    class OrderInfo
    {
        public double stopPx;
        public double OrderQty;
        public double OrderPrice;
        public string text;
    }
}
