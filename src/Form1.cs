/*
 * Runs the main window of a bot that places exchange orders in response to alert messages relayed
 * over a WebSocket connection. Settings are loaded from Setting.INI on load, edited in the form
 * and written back on close or forced exit, and each edit also rewrites the alert message template
 * shown for copying. The start button checks the API key, wallet, position and key permissions,
 * registers with the web service, then opens the socket. Incoming messages are parsed on the
 * socket's thread and each alert gets its own worker thread that places orders. Worker and socket
 * threads reach the UI only through the Invoke-based helpers; two timers keep the login and the
 * socket alive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WebSocketSharp;
using System.Threading;
using System.Threading.Tasks;
using marketApi;

namespace GardaVan
{
    /// <summary>
    /// 프로그램 메인화면
    /// </summary>
    /// 
    public partial class Form1 : Form
    {
        /// <summary>
        /// Shared by the UI thread, the socket's event callbacks and the reconnect task; null means
        /// no live connection, and StartConnect, ProgramStop, the OnClose handler and the reconnect
        /// branch are the only places that replace it.
        /// </summary>
        private WebSocket client;   //웹소켓 전역변수선언 

        /// <summary>
        /// Reassigned for every alert; it only keeps the latest alert worker, and earlier workers
        /// keep running on their own.
        /// </summary>
        Thread ThreadGetPrice;      //스레드 핸들러
        Thread ThreadBating;        //스레드 핸들러

        /// <summary>
        /// Cleared by ProgramStop; nothing in this form sets it to a nonzero value.
        /// </summary>
        public static int ThreadRunFlag = 0;       //스레드동작 플래그
        public static int Timer1RunFlag = 0;
        public static int Timer3RunFlag = 0;

        /// <summary>
        /// These delegate types let worker and socket threads marshal calls onto the UI thread via
        /// Invoke, because controls may only be touched by the thread that created them.
        /// </summary>
        delegate void SetListviewCallback(string text);             //리스트뷰1(Node진행상황)표시
        delegate void SetStopBtnCallback(string text);              //폼1의 버튼컨트롤 제어
        delegate void SetalertProcessCallback(string text);

       /// <summary>
       /// 프로그램 시작 - 기본세팅
       /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 메인화면 초기 로딩
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Must run before the list views are built but touches no list rows; setting the
            // checkbox and text values here also fires their change handlers, which is why the
            // template is rebuilt at the end of GetUserConfig.
            GetUserConfig();    //setting.ini 파일읽기
            // Creates the single status row in listView2 that gainMyPositionBM and the balance
            // display later write into by subitem index, so it has to exist before any refresh.
            InitListView();     //리스트뷰 생성
            setTooltip();       //툴팁생성
            CommonFunc.Delay(100);  //타이머 및 블록생성 확인이 로딩되기까지 일정시간 대기

            lblUser.Text = GlobalConst.g_ProgramLoginId + "님 반갑습니다.";

            // Back-dating by six hours makes the check interval count as already elapsed the first
            // time it is compared.
            GlobalConst.g_LastVerChkingTime = DateTime.Now.AddHours(-6);          //버젼업데이트 체크시간(최초 6시간 전시간으로..강제)
            // Starts the consecutive-failure counter that timer2_Tick compares against 15.
            GlobalConst.g_loginFailCnt = 0;                                       //로그인 유효성체크 실패건수
        }

        public void addText(string text)
        {
        }

        /// <summary>
        /// 상태리스트뷰 컬럼구성
        /// </summary>
        private void InitListView()
        {
            // Subitem order here is fixed by gainMyPositionBM: 0 balance, 1 entered flag, 2 side
            // label, 3 quantity, 4 leverage, 5 average entry price, 6 margin-call price.
            listView2.View = View.Details;
            listView2.Columns.Add("내잔고", 80, HorizontalAlignment.Center);
            listView2.Columns.Add("진입여부", 70, HorizontalAlignment.Center);
            listView2.Columns.Add("진입유형", 70, HorizontalAlignment.Center);
            listView2.Columns.Add("수량", 70, HorizontalAlignment.Center);
            listView2.Columns.Add("레버리지", 70, HorizontalAlignment.Center);
            listView2.Columns.Add("평단가", 80, HorizontalAlignment.Center);
            listView2.Columns.Add("마진콜", 80, HorizontalAlignment.Center);

            // The placeholder values stand until a refresh overwrites them; every later write
            // assumes exactly this one row at index 0.
            ListViewItem LVItem = new ListViewItem();
            LVItem.Text = "0";
            LVItem.SubItems.Add("-");
            LVItem.SubItems.Add("미진입");
            LVItem.SubItems.Add("0");
            LVItem.SubItems.Add("0");
            LVItem.SubItems.Add("0");
            LVItem.SubItems.Add("0");
            listView2.Items.Add(LVItem);

            // A SmallImageList's image height sets the row height in details view, so a 1x28 image
            // list makes the single status row 28 pixels tall without showing any image.
            ImageList imgList = new ImageList();
            imgList.ImageSize = new Size(1, 28);
            listView2.SmallImageList = imgList;

            listView1.View = View.Details;
    
            // Two columns, message and timestamp; InputListView1 and the CSV export in
            // button1_Click both rely on this order.
            listView1.Columns.Add("로그", 400, HorizontalAlignment.Center);
            listView1.Columns.Add("시간", 200, HorizontalAlignment.Center);

            ListViewItem LVItem1 = new ListViewItem();
            LVItem1.Text = "대기";
            LVItem1.SubItems.Add(System.DateTime.Now.ToString());
            listView1.Items.Add(LVItem1);
        }

        /// <summary>
        /// 컨트롤별 툴팁설정
        /// </summary>
        private void setTooltip()
        {
            // The tooltip object is only referenced locally; it stays attached to the checkbox
            // after this method returns.
            ToolTip ttSystserial = new ToolTip();
            ttSystserial.AutoPopDelay = 5000;
            ttSystserial.InitialDelay = 1000;
            ttSystserial.ReshowDelay = 500;
            ttSystserial.ShowAlways = true;     //폼이비활성된 상태도 툴팁표시
            ttSystserial.IsBalloon = true;
            ttSystserial.SetToolTip(this.chkIsTestNet, " 테스트서버에서 동작됩니다. ");
        }

        /// <summary>
        /// 폼종료시 웹소켓 종료
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the socket before saving settings means its OnClose handler runs while the
            // form is still open.
            if (client != null)
            {
                client.Close();
            }
            client = null;

            // Saves the form values so the next start restores them through GetUserConfig.
            SetUserConfig();
        }

        /// <summary>
        /// 우리가 만든 델리게이트
        /// </summary>
        /// <param name="text"></param>
        public void SetlblListview(string text)
        {
            // Called from the socket thread and alert workers; Invoke blocks the calling thread
            // until the UI thread has added the log line, so log entries keep the order in which
            // workers produced them.
            if (this.listView1.InvokeRequired)
            {
                SetListviewCallback d = new SetListviewCallback(SetlblListview);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                InputListView1(text);
            }
        }

        /// <summary>
        /// 폼화면의 시작/중지 버튼 제어 delegate
        /// </summary>
        /// <param name="text"></param>
        public void SetbtnStop(string text)
        {
            // Used by the OnClose handler and the reconnect task, which run off the UI thread;
            // ProgramStop changes button and group enabled states, which must happen on the UI
            // thread.
            if (button9.InvokeRequired)
            {
                SetStopBtnCallback d = new SetStopBtnCallback(SetbtnStop);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                ProgramStop(text);
            }
        }

        /// <summary>
        /// ListView1 리스트 add
        /// </summary>
        /// <param name="inMsg"></param>
        private void InputListView1(string inMsg)
        {
            // Appends without limit; the list only shrinks through button7_Click or when a new
            // start clears it.
            ListViewItem LVItem = new ListViewItem();
            LVItem.Text = inMsg;
            LVItem.SubItems.Add(System.DateTime.Now.ToString());
            listView1.Items.Add(LVItem);
        }

        /// <summary>
        /// setting.ini 파일읽기
        /// </summary>
        private void GetUserConfig()
        {
            string strTemp = "";

            // Every key lives in section UserInfo of Setting.INI in the application folder; an
            // empty result is treated as an absent key and replaced by a default.
            strTemp = CommonFunc.GetIniValue("UserInfo", "chkIsTestNet", Application.StartupPath + "\\Setting.INI");
            // Only "1" selects the test network; anything else, including an absent key, selects
            // live trading. The global is set here as well because the checkbox may already be
            // checked, in which case assigning true fires no CheckedChanged.
            if (strTemp == "1")
            {
                chkIsTestNet.Checked = true;
                GlobalConst.g_IsTestNet = 1;
            }
            else
            {
                chkIsTestNet.Checked = false;
                GlobalConst.g_IsTestNet = 0;
            }

            strTemp = CommonFunc.GetIniValue("UserInfo", "txtApiId", Application.StartupPath + "\\Setting.INI");
            if (strTemp == "")
            {
                txtApiId.Text = "";
            }
            else
            {
                txtApiId.Text = strTemp;
            }
            strTemp = CommonFunc.GetIniValue("UserInfo", "txtApiKey", Application.StartupPath + "\\Setting.INI");
            if (strTemp == "")
            {
                txtApiKey.Text = "";
            }
            else
            {
                txtApiKey.Text = strTemp;
            }
            strTemp = CommonFunc.GetIniValue("UserInfo", "comCoinname", Application.StartupPath + "\\Setting.INI");
            if (strTemp == "")
            {
                comCoinname.Text = "btc";
            }
            else
            {
                comCoinname.Text = strTemp;
            }
            strTemp = CommonFunc.GetIniValue("UserInfo", "txtQty", Application.StartupPath + "\\Setting.INI");
            if (strTemp == "")
            {
                // The quantity default here is "10", not the "500" preset on the control, so a
                // missing key ends up as 10.
                txtQty.Text = "10";
            }
            else
            {
                txtQty.Text = strTemp;
            }
            strTemp = CommonFunc.GetIniValue("UserInfo", "comSide", Application.StartupPath + "\\Setting.INI");
            if (strTemp == "")
            {
                comSide.Text = "buy";
            }
            else
            {
                comSide.Text = strTemp;
            }
            strTemp = CommonFunc.GetIniValue("UserInfo", "chkStoploss", Application.StartupPath + "\\Setting.INI");
            // Only an empty value or "0" leaves the option off; any other stored text turns it on.
            if (strTemp == "" || strTemp == "0")
            {
                chkStoploss.Checked = false;
            }
            else
            {
                chkStoploss.Checked = true;
            }
            strTemp = CommonFunc.GetIniValue("UserInfo", "txtStopLoss", Application.StartupPath + "\\Setting.INI");
            if (strTemp == "")
            {
                txtStopLoss.Text = "5";
            }
            else
            {
                txtStopLoss.Text = strTemp;
            }
            strTemp = CommonFunc.GetIniValue("UserInfo", "chkPositionClear", Application.StartupPath + "\\Setting.INI");
            if (strTemp == "" || strTemp == "0")
            {
                chkPositionClear.Checked = false;
            }
            else
            {
                chkPositionClear.Checked = true;
            }
            //트뷰메세지 편집 초기화/////////////////////////////
            txtTvMsg.Text = "{userkey:" + GlobalConst.g_TvKey + ",symbol:btc,side:buy,stoploss:5,qty:500,msg:땡스봇}";
            // The template line above overwrote whatever the change handlers wrote while the
            // controls were loaded, so each tag is reapplied from the current control values;
            // getTagValueChange returns the message with one tag's value replaced.
            clientDataParse objClientDataParse = new clientDataParse();

            txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "qty", txtQty.Text);
            txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "side", comSide.Text);
            txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "symbol", comCoinname.Text);

            // An unchecked stop loss writes an empty stoploss value rather than removing the tag.
            if (chkStoploss.Checked == true) txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "stoploss", txtStopLoss.Text);
            else txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "stoploss", "");

            // The orderposition tag is set to "yes" only when clearing before entry is checked;
            // alertProcess compares against exactly "yes".
            if(chkPositionClear.Checked == true)    txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "orderposition", "yes");
            else    txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "orderposition", "");
            
        }

        /// <summary>
        /// setting.ini 파일쓰기
        /// </summary>
        private void SetUserConfig()
        {
            // Check boxes are stored as "1" or "0", matching what GetUserConfig expects back.
            if (chkIsTestNet.Checked == true)
            {
                CommonFunc.SetIniValue("UserInfo", "chkIsTestNet", "1", Application.StartupPath + "\\Setting.INI");
            }
            else
            {
                CommonFunc.SetIniValue("UserInfo", "chkIsTestNet", "0", Application.StartupPath + "\\Setting.INI");
            }
            // The API ID and key are written as entered, in the same file as the other settings.
            CommonFunc.SetIniValue("UserInfo", "txtApiId", txtApiId.Text, Application.StartupPath + "\\Setting.INI");
            CommonFunc.SetIniValue("UserInfo", "txtApiKey", txtApiKey.Text, Application.StartupPath + "\\Setting.INI");
            CommonFunc.SetIniValue("UserInfo", "comCoinname", comCoinname.Text, Application.StartupPath + "\\Setting.INI");
            CommonFunc.SetIniValue("UserInfo", "txtQty", txtQty.Text, Application.StartupPath + "\\Setting.INI");
            CommonFunc.SetIniValue("UserInfo", "comSide", comSide.Text, Application.StartupPath + "\\Setting.INI");
            if (chkStoploss.Checked == true)
            {
                CommonFunc.SetIniValue("UserInfo", "chkStoploss", "1", Application.StartupPath + "\\Setting.INI");
            }
            else
            {
                CommonFunc.SetIniValue("UserInfo", "chkStoploss", "0", Application.StartupPath + "\\Setting.INI");
            }
            CommonFunc.SetIniValue("UserInfo", "txtStopLoss", txtStopLoss.Text, Application.StartupPath + "\\Setting.INI");
            if (chkPositionClear.Checked == true)
            {
                CommonFunc.SetIniValue("UserInfo", "chkPositionClear", "1", Application.StartupPath + "\\Setting.INI");
            }
            else
            {
                CommonFunc.SetIniValue("UserInfo", "chkPositionClear", "0", Application.StartupPath + "\\Setting.INI");
            }
        }

        /// <summary>
        /// 프로그램 시작 버튼(서버에 접속하여 주문대기)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void button9_Click(object sender, EventArgs e)
        {
            // Disabled first so a second click cannot start while the slow exchange checks and
            // delays below are running; every early return re-enables it.
            button9.Enabled = false;

            // Returns 0 and has already shown a message when the ID or key is blank.
            if (inValidFormChk() == 0)
            {
                button9.Enabled = true;
                return;
            }
            // Only the first exchange option has checks here; with the other option, startup goes
            // straight to the server registration below.
            if (radMarket1.Checked == true)
            {
                BitMaxApi bitMaxapi = new BitMaxApi(GlobalConst.g_IsTestNet);
                bitMaxapi.BitMEXApiSet(
                    txtApiId.Text,
                    txtApiKey.Text,
                    5000);

                //실시간 WalletBalance(가용잔고) 표시.......시작............/////////////////////////
                //----거래소에 접속하여  API키 유효성체크와  내 가용잔고(원장)를 표시....시작-------------
                double d = GetMyWalletBM();
                // GetMyWalletBM returns 0 when the response has no walletBalance field, so a
                // rejected key shows 0 here rather than failing.
                listView2.Items[0].SubItems[0].Text = d.ToString();

                // The pauses between exchange requests space out calls to the exchange; removing
                // them bunches the requests together.
                CommonFunc.Delay(1200);
                // Passing "0" makes gainMyPositionBM return 1 whenever a position is open; only
                // -1, a failed lookup, stops the start.
                if (gainMyPositionBM("0") == -1)
                {
                    System.Windows.Forms.MessageBox.Show("내포지션 정보를 구할수 없습니다.!");
                    button9.Enabled = true;
                    return;
                }
                // The recommender check runs only against the live network; on the test network it
                // is skipped entirely.
                if(GlobalConst.g_IsTestNet == 0)
                { 
                    ProcessInfo objProcessInfo = new ProcessInfo();
                    objProcessInfo.getReferrerAccountBM();
                    if (!ReferrerAccountChk())
                    {
                        System.Windows.Forms.MessageBox.Show("추천인 코드가 올바르지 않습니다.", "추천인오류");
                        button9.Enabled = true;
                        return;
                    }
                    CommonFunc.Delay(1500);
                }

                // Fails unless the key's permission list is exactly the single entry "order"; see
                // getPermission for the parse.
                if(!getPermission())
                {
                    System.Windows.Forms.MessageBox.Show(" API키에 주문넣을수 있는 권한이 없습니다.!\r\n API키 생성시 키사용권한에서 '주문'으로 넣으신후 새로 생성하시기 바랍니다.", "API키 오류");

                    button9.Enabled = true;
                    return;
                }
            }

            //--업데이트나 폼종료에 의한 키유효성 체크미설정으로 인한 강제설정 단계.......시작
            WinHttp winHttp = new WinHttp();
            string strParam = "userkey=" + GlobalConst.g_TvKey;
            // Posts the user key to the service's start check before connecting; the response is
            // not examined.
            winHttp.WinHttp_getPost(GlobalConst.g_SiteUrl + "/html/tv/startchk.asp", strParam, false);
            //--업데이트나 폼종료에 의한 키유효성 체크미설정으로 인한 강제설정 단계.......끝

            StartConnect("", GlobalConst.g_ProgramLoginId, GlobalConst.g_TvKey);
            // StartConnect is async but contains no await, so it runs to completion before
            // returning and client already holds the result here: null means the connect failed.
            if (client == null)
            {
                ProgramStop("서버연결실패");
                return;
            }
            // The log is cleared only after a successful connection, so a failed start keeps the
            // earlier entries.
            listView1.Items.Clear();

            // Each interval marker is back-dated by its own length so every interval counts as
            // already elapsed at start.
            GlobalConst.g_10SecTime = DateTime.Now.AddMinutes(-1);
            GlobalConst.g_1MinTime = DateTime.Now.AddMinutes(-1);
            GlobalConst.g_3MinTime = DateTime.Now.AddMinutes(-3);
            GlobalConst.g_5MinTime = DateTime.Now.AddMinutes(-5);
            GlobalConst.g_10MinTime = DateTime.Now.AddMinutes(-10);
            GlobalConst.g_15MinTime = DateTime.Now.AddMinutes(-15);
            GlobalConst.g_30MinTime = DateTime.Now.AddMinutes(-30);
            GlobalConst.g_1HourTime = DateTime.Now.AddHours(-1);
            GlobalConst.g_4HourTime = DateTime.Now.AddHours(-4);
            // Shifts the last alert time an hour further back, so it lies more than 15 seconds
            // before now and the first alert after start passes the duplicate guard in
            // alertProcess.
            GlobalConst.g_LastAlertTime = GlobalConst.g_LastAlertTime.AddHours(-1);
            InputListView1("프로그램 시작");

            button9.Enabled = false;
            // Exchange, network and API key settings are locked while running; ProgramStop unlocks
            // them.
            groupBox2.Enabled = false;
            groupBox1.Enabled = false;
            return;
        }

        private void button10_Click(object sender, EventArgs e)
        {
            ProgramStop("프로그램 중지");
        }

        /// <summary>
        /// Returns true only when the account value read from the exchange is non-empty and exactly
        /// equals the text the web service returns for the encoded fixed key; an empty account
        /// value fails without contacting the service.
        /// </summary>
        private bool ReferrerAccountChk()
        {
            bool flag = false;
            string strParam = "";
            string haspass = "";
            string retStr = "";

            ProcessInfo objProcessInfo2 = new ProcessInfo();
            retStr = objProcessInfo2.getReferrerAccountBM();

            if (retStr == "")
            {
                return false;
            }
            else
            {
                // The second argument of KM_EncodeStrS selects encoding; the result is sent as
                // keyBM.
                string strTemp = EnDecrypt.KM_EncodeStrS("ThanksBot", true);
                strParam = "keyBM=" + strTemp;

                WinHttp winHttp = new WinHttp();
                haspass = winHttp.WinHttp_getPost(GlobalConst.g_SiteUrl + "/Html/JalsavanBot/getKeyBM.asp", strParam, true);

                // String.Equals is case- and culture-sensitive ordinal comparison, so any
                // difference in case or whitespace fails the check.
                if (retStr.Equals(haspass))
                {
                    flag = true;
                }
            }
            return flag;
        }

        private bool getPermission()
        {
            bool flag = false;
            // The same BitMaxApi.Query call pattern is used in GetMyWalletBM; the key set up by
            // BitMEXApiSet is used for the signed request.
            Dictionary<string, string> obj = new Dictionary<string, string>();
            obj["reverse"] = "false";
            string results = "";
            results = new marketApi.BitMaxApi(GlobalConst.g_IsTestNet).Query(
                                             GlobalConst.g_IsTestNet,
                                             "GET",
                                             "/apiKey",
                                             obj,
                                             true, false);
            // Parses by text search rather than JSON: quotes are stripped, so
            // "permissions":["order"] becomes permissions:[order].
            results = results.Replace("\"", "");

            string startmark = "permissions:";
            int istart = 0;
            istart = results.IndexOf(startmark);
            if(istart == -1)    return false;

            string endmark = "]";
            // Searching from istart + 5 skips into the marker itself so the first "]" after it
            // closes the permission list.
            int iend = results.IndexOf(endmark, istart + 5);
            // Worked example: ...permissions:[order],... yields "permissions:[order", which
            // becomes "order" and passes; permissions:[order,withdraw] yields "order,withdraw" and
            // fails, as does an empty list.
            if (results.Substring(istart, iend - istart).Replace(startmark, "").Replace("[", "").Trim() == "order")
            {
                flag = true;
            }
            return flag;
        }


        private int inValidFormChk()
        {
            // 1 means both fields are filled; 0 means a message was shown and the caller must
            // stop.
            int iRet = 1;

            if (txtApiId.Text == "")
            { iRet = 0; MessageBox.Show("거래소 API ID를 입력하세요!"); return iRet; }
            if (txtApiKey.Text == "")
            { iRet = 0; MessageBox.Show("거래소 API Key를 입력하세요!"); return iRet; }

            return iRet;
        }


        /// <summary>
        /// 프로그램 중지버튼
        /// </summary>
        private void ProgramStop(string Msg)
        {
            // Logged first so the reason appears even when there was no connection to close.
            InputListView1(Msg);

            // Setting client to null before any OnClose callback checks it means that callback
            // sees a different client and returns without calling stop a second time.
            if (client != null)
            {
                client.Close();
            }
            client = null;

            ThreadRunFlag = 0;
            // Restores the state button9_Click locked, so the user can edit settings and start
            // again.
            button9.Enabled = true;
            groupBox2.Enabled = true;
            groupBox1.Enabled = true;
        }

        /// <summary>
        /// 20초마다 유효성체크..강제적용 (짧을수록 부하많음.)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer2_Tick(object sender, EventArgs e)
        {
            // Runs every 20 seconds on the UI thread. webLoginValid returns 0 for an invalid
            // login, -1 for a connection failure, and anything else counts as valid.
            WinHttp objWinHttp = new WinHttp();
            int validChk = objWinHttp.webLoginValid(GlobalConst.g_ProgramLoginId, GlobalConst.g_LoginPacket);
            // An invalid login saves settings, logs out and kills the process at once; Kill skips
            // FormClosing, which is why settings are saved here first.
            if (validChk == 0)
            {
                SetUserConfig();
                objWinHttp.webLogout(GlobalConst.g_ProgramLoginId, GlobalConst.g_LoginPacket);
                System.Diagnostics.Process.GetCurrentProcess().Kill();  //메인프로그램 종료
                return;
            }
            else if (validChk == -1)    //접속불량 15회차 실패시 프로그램종료
            {
                // The test runs before the increment, so the count must already exceed 15: the
                // 17th consecutive failing tick, about 340 seconds of failures at 20 seconds each,
                // ends the program.
                if (GlobalConst.g_loginFailCnt > 15)
                {
                    SetUserConfig();
                    objWinHttp.webLogout(GlobalConst.g_ProgramLoginId, GlobalConst.g_LoginPacket);
                    System.Diagnostics.Process.GetCurrentProcess().Kill();  //메인프로그램 종료
                    return;
                }
                GlobalConst.g_loginFailCnt++;
            }
            else
            {
                // Any valid response resets the counter, so only consecutive failures count toward
                // the limit.
                GlobalConst.g_loginFailCnt = 0;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        
        private void button4_Click(object sender, EventArgs e)
        {
            // Refreshes balance and position without starting; unlike start, it needs no
            // recommender, permission or server checks.
            if (txtApiId.Text == "" || txtApiKey.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("API키값을 입력하세요!");
                return;
            }

            // With the other exchange option selected, nothing is refreshed.
            if (radMarket1.Checked == true)
            {
                //----거래소에 접속하여  API키 유효성체크와  내 가용잔고를 표시....시작-------------
                BitMaxApi bitMaxapi = new BitMaxApi(GlobalConst.g_IsTestNet);
                bitMaxapi.BitMEXApiSet(
                    txtApiId.Text,
                    txtApiKey.Text,
                    5000);

                //실시간 WalletBalance(가용잔고) 표시.......시작............/////////////////////////
                //----거래소에 접속하여  API키 유효성체크와  내 가용잔고(원장)를 표시....시작-------------
                double d = GetMyWalletBM();
                listView2.Items[0].SubItems[0].Text = d.ToString();

                CommonFunc.Delay(1200);
                // The return value 1 for an open position is ignored here; only -1 produces a
                // message.
                if (gainMyPositionBM("0") == -1)
                {
                    System.Windows.Forms.MessageBox.Show("내포지션 정보를 구할수 없습니다.!");
                    return;
                }

            }
        }

        /// <summary>
        /// 내 포지션 조회 및 표시
        /// </summary>
        /// <param name="InQty">신호의 주문수량 체크용도(신호에 100을 진입한경우 100으로 체크)</param>
        /// <returns>=-1 :구해지지 않음, =0 동일수량, =1 다른수량</returns>
        private int gainMyPositionBM(string InQty)
        {
            OrderClass objOrderClass = new OrderClass();

            // GetMyPosition fills GlobalConst.g_Position; 0 means the lookup failed and no display
            // is changed.
            if (objOrderClass.GetMyPosition() == 0) return -1;  //거래소에서 실제포지션을 조회하여 가져온다.

            listView2.Items[0].SubItems[4].Text = GlobalConst.g_Position.leverage.ToString();
            listView2.Items[0].SubItems[5].Text = GlobalConst.g_Position.avgEntryPrice.ToString();
            listView2.Items[0].SubItems[6].Text = GlobalConst.g_Position.marginCallPrice.ToString();
            // EnterMargin marks that the exchange reported a position record; within it the sign
            // of currentQty chooses the side label: negative is red, positive blue, zero black.
            if (GlobalConst.g_Position.EnterMargin)  //포지션 있을시
            {
                listView2.Items[0].SubItems[1].Text = "진입";
                if (GlobalConst.g_Position.currentQty < 0)
                {
                    // Turning off the item style is required for per-subitem ForeColor to take
                    // effect.
                    listView2.Items[0].UseItemStyleForSubItems = false;
                    listView2.Items[0].SubItems[2].Text = "공매도";
                    listView2.Items[0].SubItems[2].ForeColor = Color.Red;
                    listView2.Items[0].SubItems[3].ForeColor = Color.Red;
                    listView2.Items[0].SubItems[3].Text = GlobalConst.g_Position.currentQty.ToString();

                }
                else if (GlobalConst.g_Position.currentQty > 0)
                {
                    listView2.Items[0].UseItemStyleForSubItems = false;
                    listView2.Items[0].SubItems[2].Text = "공매수";
                    listView2.Items[0].SubItems[2].ForeColor = Color.Blue;
                    listView2.Items[0].SubItems[3].ForeColor = Color.Blue;
                    listView2.Items[0].SubItems[3].Text = GlobalConst.g_Position.currentQty.ToString();
                }
                else
                {
                    listView2.Items[0].UseItemStyleForSubItems = false;
                    listView2.Items[0].SubItems[2].Text = "미진입";
                    listView2.Items[0].SubItems[2].ForeColor = Color.Black;
                    listView2.Items[0].SubItems[3].ForeColor = Color.Black;
                    listView2.Items[0].SubItems[3].Text = GlobalConst.g_Position.currentQty.ToString();
                }
            }
            else
            {
                // The colours set by an earlier position are left as they were when there is no
                // position.
                listView2.Items[0].SubItems[1].Text = "-";
                listView2.Items[0].SubItems[2].Text = "미진입";
                listView2.Items[0].SubItems[3].Text = "0";
            }

            // Compares the absolute quantity as text: currentQty -500 becomes "500", so InQty
            // "500" returns 0 and InQty "0" returns 1; only a flat position with "0" returns 0.
            string strTemp = GlobalConst.g_Position.currentQty.ToString();
            strTemp = strTemp.Replace("-", "");   //부호제거
            if (strTemp != InQty)
            {
                return 1;
            }

            return 0;
        }

        //비트맥스 가용잔고(원장) 구하기 
        private double GetMyWalletBM()
        {
            // Asks for one wallet history entry; the balance field of that newest entry is used.
            Dictionary<string, string> obj = new Dictionary<string, string>();
            obj["currency"] = "XBt";   //XBt만 지원..더미
            obj["count"] = "1";
            string results = "";
            results = new marketApi.BitMaxApi(GlobalConst.g_IsTestNet).Query(
                                             GlobalConst.g_IsTestNet,
                                             "GET",
                                             "/user/walletHistory",
                                             obj,
                                             true,false);

            results = results.Replace("\"", "");
            string startmark = "walletBalance:";
            int istart = 0; int iend = 0;
            istart = results.IndexOf(startmark);
            // A response without the field, such as an error body, gives 0 rather than an
            // exception.
            if (istart == -1) return 0;

            string endmark = ",";
            // The value ends at the next comma after the marker; Double.Parse then reads the
            // digits between.
            iend = results.IndexOf(endmark, istart + 5);
            double walletBalance = 0;
            // The raw integer is divided by 100,000,000: walletBalance:150000000 gives 1.5.
            walletBalance = Double.Parse(results.Substring(istart, iend - istart).Replace("walletBalance:", ""))/ 100000000;

            return walletBalance;
        }

        private void chkIsTestNet_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the global in step with the checkbox; BitMaxApi instances take the global when
            // they are created, so a change applies to requests made after it.
            if (chkIsTestNet.Checked == true)
            {
                GlobalConst.g_IsTestNet = 1;
            }
            else
            {
                GlobalConst.g_IsTestNet = 0;
            }
        }


        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.bitmex.com/register/REFERRAL_CODE");
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.bybit.com/app/register?ref=REFERRAL_CODE");
        }

        /// <summary>
        /// 웹소켓 서버에 접속
        /// </summary>
        /// <returns></returns>
        private async Task StartConnect(string Port, string Inid, string InUserKey)
        {
            if (Port == "")
            {
                // An empty port selects 4649; the user ID and key travel as query parameters of
                // the socket address.
                client = new WebSocket("ws://" + GlobalConst.g_RelayHost + ":4649/Echo?userid=" + Inid + "&userkey=" + InUserKey);
            }
            else
            {
                client = new WebSocket("ws://" + GlobalConst.g_RelayHost + ":" + Port + "/Echo?userid=" + Inid + "&userkey=" + InUserKey);
            }
            // Connect blocks until the handshake finishes or fails, which is why IsAlive can be
            // tested right after it.
            client.Connect();

            // A failed connect leaves client null, and callers treat null as failure.
            if (client.IsAlive == false)
            {
                client.Close();
                client = null;
                return;
            }

            // Handlers are attached to this instance only; a reconnect creates a new WebSocket
            // with its own handlers.
            client.OnError += (ss, ee) =>
            {
                Console.WriteLine(ee.Message);
            };

            // Runs on the library's receive thread, so getMessageSplit and everything it calls
            // must not touch controls directly.
            client.OnMessage += (ss, ee) =>
            {
                getMessageSplit(ee.Data);
            };

            client.OnClose += (ss, ee) =>
            {
                // ss is the WebSocket raising the event; comparing it with client lets a replaced
                // or deliberately closed connection end without stopping the program.
                if (client != ss) return;   //재접속으로 교체되었거나 이미 닫은 이전 연결
                client.Close();
                client = null;

                // Marshals onto the UI thread, logs the reason and re-enables the start controls.
                SetbtnStop("서버연결 중지");
            };
        }

        /// <summary>
        /// 서버에서 수신된 메세지 Split
        /// </summary>
        /// <param name="inMsg"></param>
        private void getMessageSplit(string inMsg)
        {
            string strTemp = inMsg;
            string lpStr = "";

            //청키하게 들어올경우를 대비(가끔 앞에 이전 청크가 붙어오는경우가 있다)/////
            //-> IndexOf 대신에 Substring 만들경우 잘못된 패킷과 ping 패킷등과 충돌이 생김.
            strTemp = strTemp.Replace("{", "");
            strTemp = strTemp.Replace("}", "");
            string[] msgSplit = System.Text.RegularExpressions.Regex.Split(strTemp, ",");
            string gubun = msgSplit[0];
            switch (gubun)
            {
                case "type:reconnect":
                    // The second field carries the new port: "port: 4650" becomes "4650".
                    lpStr = msgSplit[1];
                    lpStr = lpStr.Replace("port:", "");
                    lpStr = lpStr.Trim();
                    // The old connection is kept in a local so it can be closed after client is
                    // cleared; the order matters for the OnClose check.
                    WebSocket oldClient = client;
                    client = null;      //이전 연결의 OnClose 가 프로그램을 중지하지 않도록 먼저 해제
                    oldClient.Close();
                    // Waits half a second before reconnecting so the old connection finishes
                    // closing.
                    CommonFunc.Delay(500);
                    // Reconnecting inline from inside OnMessage would block this receive thread;
                    // running it on a task lets the handler return. If the new connect fails, the
                    // stop runs through the UI-thread helper.
                    Task.Run(async () =>    //재접속은 비동기로한다. 이래야 웹소켓이 리턴된다.
                    {
                        await StartConnect(lpStr, GlobalConst.g_ProgramLoginId, GlobalConst.g_TvKey);
                        if (client == null) SetbtnStop("서버연결 중지");   //재접속 실패
                    });
                    return;

                case "type:alert":
                    // Only the type field is stripped, leaving e.g. "symbol:btc,side:buy,qty:100"
                    // for the parser; the order itself runs on a new thread so the socket keeps
                    // receiving.
                    strTemp = strTemp.Replace("type:alert,", "");
                    ThreadGetPrice = new Thread(new ParameterizedThreadStart(alertProcess));    //쓰레드 생성
                    ThreadGetPrice.Start(strTemp);  //쓰레드 시작
                    // The alert text is logged even if the worker later rejects it as a duplicate.
                    SetlblListview(strTemp);
                    break;

                case "type:msg":
                    strTemp = strTemp.Replace("type:msg,", "");
                    SetlblListview(strTemp);
                    break;
                case "type:ping":
                    // Records the time a ping arrived; timer3_Tick sends its own ping only after
                    // 20 minutes without one.
                    GlobalConst.g_LastPingTime = DateTime.Now;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 비트멕스 트뷰 Bot 알람발생시 주문로직 및 프로세스
        /// </summary>
        /// <param name="inMsg">알림 {market:bitmex,symbol:btc,side:buy,stoploss:5,qty:100,msg:땡스봇}</param>
        private void alertProcess(object inMsg)
        {
            // Runs on its own worker thread; all UI output goes through SetlblListview.
            string RecvStr = inMsg.ToString();

            TimeSpan span = DateTime.Now - GlobalConst.g_LastAlertTime;
            // Any alert within 15 seconds of the previous stamp is dropped, measured from the last
            // time this method stamped g_LastAlertTime.
            if (span.TotalSeconds < 15)
            {
                SetlblListview("중복메세지");
                return;
            }
            // Stamped before any order work, so alerts arriving while this one is still placing
            // orders also fall inside the 15-second window.
            GlobalConst.g_LastAlertTime = DateTime.Now;     //주문중 들어온 알림도 중복으로 거른다
            //일단 유효성체크 및 잘못된 메세지 전송은 제외하고 무조건 주문낸다.//////////////////////////////////////
            clientDataParse objClientDataParse = new clientDataParse(RecvStr);
            string I_Market  = objClientDataParse.getMarket();
            string I_Side = objClientDataParse.getSide();
            string I_CoinName = objClientDataParse.getCoinname();
            double I_StopLoss = objClientDataParse.getStopLoss();
            string I_PositionClear = objClientDataParse.getPositionClear();
            double I_QTY = objClientDataParse.getQty();
            /////////////////////////////////////////////////////////////////////
            string retMsg = "";
            // "buy" gives 1, "sell" gives -1, and any other side text leaves the default 1, so an
            // unknown side is placed as a buy.
            int iSign = 1;
            if (I_Side.Equals("buy"))
            {
                iSign = 1;
            }
            else
            {
                if (I_Side.Equals("sell"))
                {
                    iSign = -1;
                }
            }

            //거래소 분기
            Bating objBatingBM = new BatingBM(iSign);
            OrderClass objOrderClass = new OrderClass();

            //주문 및 포지션정리후 진입OX
            if (I_PositionClear.Equals("yes"))
            {
                // Refreshes g_Position so the quantity test below reflects the exchange, then
                // pauses between exchange requests.
                objOrderClass.GetMyPosition();   //현재 포지션수량
                CommonFunc.Delay(1500);

                // A non-zero quantity, long or short, is closed first; open orders are cancelled
                // whether or not a position existed.
                if (GlobalConst.g_Position.currentQty != 0)
                {
                    objBatingBM.SetClearBating(ref retMsg);
                    CommonFunc.Delay(1500);
                }
                objBatingBM.SetClearOrders(ref retMsg);
                CommonFunc.Delay(1500);
            }
            // The quantity is cast to int, so a fractional qty such as 100.7 is sent as 100; 1
            // from SetBating means the entry succeeded.
            if (objBatingBM.SetBating((int)I_QTY, 3, ref retMsg) == 1)
            {
                SetlblListview("진입완료");
            }
            else
            {
                SetlblListview("진입실패-" + retMsg);
            }

            // Stop loss runs only for a positive value, and is attempted even if the entry above
            // failed.
            if (I_StopLoss > 0)
            {
                retMsg = "";
                // Waits for the entry to register before reading the position back.
                CommonFunc.Delay(2500);

                /////기진입포지션 체크//////////////////
                if (objOrderClass.GetMyPosition() == 0)
                {
                    // If the position cannot be read, no stop is placed, and the alert time is
                    // restamped so the 15-second window counts from here.
                    GlobalConst.g_LastAlertTime = DateTime.Now;
                    return;
                }
                else
                {
                    CommonFunc.Delay(1500);
                }
                stopLossBM objStopLossBM = new stopLossBM();
                // The percentage is cast to int; 0 from SetStopLoss means failure and retMsg
                // carries the reason.
                if (objStopLossBM.SetStopLoss((int)I_StopLoss, ref retMsg) == 0)
                {
                    SetlblListview("역지정가 등록실패-" + retMsg);
                }
                else
                {
                    SetlblListview("역지정가 등록완료");
                }
            }
            // Restamped at the end so the duplicate window starts after the whole order sequence
            // has finished.
            GlobalConst.g_LastAlertTime = DateTime.Now;

            return;

        }

        private void tabPage3_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 거래소 선택
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radMarket1_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires when the button is unchecked; either way the market tag
            // follows the test-network checkbox as it stands at that moment.
            clientDataParse objClientDataParse = new clientDataParse();
            if(chkIsTestNet.Checked == true)
            {
                txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "market", "bitmextestnet");
            }
            else
            {
                txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "market", "bitmex");
            }
        }

        /// <summary>
        /// 수량 1자리이상입력시 체크
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtQty_TextChanged(object sender, EventArgs e)
        {
            string tempStr = "";
            tempStr = txtQty.Text;
            // An empty box is allowed so the user can clear it while typing; the template keeps
            // its previous qty meanwhile.
            if (tempStr == "")
            {
                return;
            }
            int ret;
            // Invalid input resets the box to "10", which raises this handler again with valid
            // text and so updates the template: typing "abc" ends with qty:10.
            if (int.TryParse(tempStr, out ret) != true)
            {
                System.Windows.Forms.MessageBox.Show("정수로만 입력하세요!");
                txtQty.Text = "10";
                return;
            }
            if (int.Parse(tempStr) <= 0)
            {
                System.Windows.Forms.MessageBox.Show("0 이상으로 입력하세요!");
                txtQty.Text = "10";
                return;
            }

            clientDataParse objClientDataParse = new clientDataParse();
            txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "qty", txtQty.Text);
        }

        private void comSide_SelectedIndexChanged(object sender, EventArgs e)
        {
            clientDataParse objClientDataParse = new clientDataParse();
            // Any selection other than "buy" writes "sell".
            if (comSide.Text == "buy")
            {
                txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "side", "buy");
            }
            else
            {
                txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "side", "sell");
            }
        }

        private void txtStopLoss_TextChanged(object sender, EventArgs e)
        {
            string tempStr = "";
            tempStr = txtStopLoss.Text;
            // Same reset pattern as the quantity box but with "5" and the range 1 to 99, matching
            // the two-character limit on the box.
            if (tempStr == "")
            {
                return;
            }
            int ret;
            if (int.TryParse(tempStr, out ret) != true)
            {
                System.Windows.Forms.MessageBox.Show("정수로만 입력하세요!");
                txtStopLoss.Text = "5";
                return;
            }
            if (int.Parse(tempStr) <= 0)
            {
                System.Windows.Forms.MessageBox.Show("0 이상으로 입력하세요!");
                txtStopLoss.Text = "5";
                return;
            }
            if (int.Parse(tempStr) > 99)
            {
                System.Windows.Forms.MessageBox.Show("최대 99 까지만 가능합니다.");
                txtStopLoss.Text = "5";
                return;
            }

            clientDataParse objClientDataParse = new clientDataParse();
            txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "stoploss", txtStopLoss.Text);
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            clientDataParse objClientDataParse = new clientDataParse();
            // Unchecking disables the box and blanks the stoploss tag; checking restores the tag
            // from the box's current text.
            if (chkStoploss.Checked == true)
            {
                txtStopLoss.Enabled = true;
                txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "stoploss", txtStopLoss.Text);
            }
            else
            {
                txtStopLoss.Enabled = false;
                txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "stoploss", "");
            }
        }

        private void comCoinname_SelectedIndexChanged(object sender, EventArgs e)
        {
            clientDataParse objClientDataParse = new clientDataParse();
            // An empty selection leaves the symbol tag unchanged.
            if(comCoinname.Text == "")
            {
                return;
            }
            txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "symbol", comCoinname.Text);
        }

        private void chkPositionClear_CheckedChanged(object sender, EventArgs e)
        {
            clientDataParse objClientDataParse = new clientDataParse();
            if (chkPositionClear.Checked == true)
            {
                // alertProcess clears positions and orders only when this tag reads exactly "yes";
                // unchecking writes an empty value.
                txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "orderposition", "yes");
            }
            else
            {
                txtTvMsg.Text = objClientDataParse.getTagValueChange(txtTvMsg.Text, "orderposition", "");
            }
        }

        private void button2_Click_1(object sender, EventArgs e)
        {
            // Copies the webhook address shown in the read-only box.
            Clipboard.SetText(textBox3.Text);
        }

        //텍스트 클립보드에 복사
        private void button5_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(txtTvMsg.Text);
        }

        private void button3_Click(object sender, EventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Column order follows listView1: message first, timestamp second.
            DataTable dt = new DataTable();
            dt.Columns.Add("Log");
            dt.Columns.Add("inputTime");

            int iSize = listView1.Items.Count;

            for (int i = 0; i < iSize; i++)
            {
                // Each row reads subitems 0 and 1, which every row has because InitListView and
                // InputListView1 always add the timestamp.
                string[] str = { listView1.Items[i].SubItems[0].Text,
                                  listView1.Items[i].SubItems[1].Text };
                dt.Rows.Add(str);
            }

            // FileClass.saveLogCSVFile chooses the file location; this method only builds the
            // table.
            FileClass.saveLogCSVFile(dt);
            MessageBox.Show("바탕화면에 저장되었습니다.");
        }

        /// <summary>
        /// 웹소켓서버 연결유지체크-20분마다 유지
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer3_Tick(object sender, EventArgs e)
        {
            // Disabling the timer during the tick keeps a slow send from overlapping the next
            // 5-second tick.
            timer3.Enabled = false;

            // Pings only after 20 minutes without a received ping, so a server that pings
            // regularly keeps this quiet.
            if((DateTime.Now - GlobalConst.g_LastPingTime).TotalMinutes > 20)
            {
                SendMsg("type:ping");
            }
            timer3.Enabled = true;
        }

        /// <summary>
        /// 메세지 리스트뷰 삭제
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button7_Click(object sender, EventArgs e)
        {
            listView1.Items.Clear();
        }

        /// <summary>
        /// 웹소켓 서버에 메세지 보내기
        /// </summary>
        /// <returns></returns>
        private void SendMsg(string Msg)
        {
            // Quietly does nothing when there is no connection or it has dropped, so timer ticks
            // before start or after stop send nothing.
            if (client == null)
            {
                return;
            }
            if (client.IsAlive == false)
            {
                return;
            }
            client.Send(Msg);
        }
    }
}
