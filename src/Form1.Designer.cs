using WebSocketSharp;
using System.Threading;

namespace GardaVan
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.chkIsTestNet = new System.Windows.Forms.CheckBox();
            this.radMarket2 = new System.Windows.Forms.RadioButton();
            this.radMarket1 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtApiKey = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtApiId = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.button9 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.chkPositionClear = new System.Windows.Forms.CheckBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.comCoinname = new System.Windows.Forms.ComboBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.chkStoploss = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtStopLoss = new System.Windows.Forms.TextBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comSide = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.button7 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.button5 = new System.Windows.Forms.Button();
            this.txtTvMsg = new System.Windows.Forms.TextBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.button4 = new System.Windows.Forms.Button();
            this.listView2 = new System.Windows.Forms.ListView();
            this.lblUser = new System.Windows.Forms.Label();
            this.timer3 = new System.Windows.Forms.Timer(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox15);
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Location = new System.Drawing.Point(5, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(239, 367);
            this.groupBox2.TabIndex = 108;
            this.groupBox2.TabStop = false;
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.linkLabel2);
            this.groupBox15.Controls.Add(this.linkLabel1);
            this.groupBox15.Location = new System.Drawing.Point(14, 16);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(220, 51);
            this.groupBox15.TabIndex = 134;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "거래소 회원가입";
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Enabled = false;
            this.linkLabel2.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.linkLabel2.Location = new System.Drawing.Point(113, 22);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(44, 12);
            this.linkLabel2.TabIndex = 1;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "바이빗";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.linkLabel1.Location = new System.Drawing.Point(30, 22);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(57, 12);
            this.linkLabel1.TabIndex = 0;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "비트맥스";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.radioButton2);
            this.groupBox4.Controls.Add(this.radioButton1);
            this.groupBox4.Controls.Add(this.chkIsTestNet);
            this.groupBox4.Controls.Add(this.radMarket2);
            this.groupBox4.Controls.Add(this.radMarket1);
            this.groupBox4.Location = new System.Drawing.Point(13, 71);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(220, 99);
            this.groupBox4.TabIndex = 130;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "거래소 선택";
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Enabled = false;
            this.radioButton2.Location = new System.Drawing.Point(8, 61);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(47, 16);
            this.radioButton2.TabIndex = 126;
            this.radioButton2.Text = "빗썸";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Enabled = false;
            this.radioButton1.Location = new System.Drawing.Point(149, 27);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(59, 16);
            this.radioButton1.TabIndex = 125;
            this.radioButton1.Text = "업비트";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // chkIsTestNet
            // 
            this.chkIsTestNet.AutoSize = true;
            this.chkIsTestNet.Checked = true;
            this.chkIsTestNet.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIsTestNet.Location = new System.Drawing.Point(116, 61);
            this.chkIsTestNet.Name = "chkIsTestNet";
            this.chkIsTestNet.Size = new System.Drawing.Size(72, 16);
            this.chkIsTestNet.TabIndex = 124;
            this.chkIsTestNet.Text = "테스트넷";
            this.chkIsTestNet.UseVisualStyleBackColor = true;
            this.chkIsTestNet.CheckedChanged += new System.EventHandler(this.chkIsTestNet_CheckedChanged);
            // 
            // radMarket2
            // 
            this.radMarket2.AutoSize = true;
            this.radMarket2.Enabled = false;
            this.radMarket2.Location = new System.Drawing.Point(84, 27);
            this.radMarket2.Name = "radMarket2";
            this.radMarket2.Size = new System.Drawing.Size(59, 16);
            this.radMarket2.TabIndex = 1;
            this.radMarket2.Text = "바이빗";
            this.radMarket2.UseVisualStyleBackColor = true;
            // 
            // radMarket1
            // 
            this.radMarket1.AutoSize = true;
            this.radMarket1.Checked = true;
            this.radMarket1.Location = new System.Drawing.Point(8, 27);
            this.radMarket1.Name = "radMarket1";
            this.radMarket1.Size = new System.Drawing.Size(71, 16);
            this.radMarket1.TabIndex = 0;
            this.radMarket1.TabStop = true;
            this.radMarket1.Text = "비트맥스";
            this.radMarket1.UseVisualStyleBackColor = true;
            this.radMarket1.CheckedChanged += new System.EventHandler(this.radMarket1_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtApiKey);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtApiId);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(11, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(229, 85);
            this.groupBox1.TabIndex = 120;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "API Key";
            // 
            // txtApiKey
            // 
            this.txtApiKey.Location = new System.Drawing.Point(43, 51);
            this.txtApiKey.Name = "txtApiKey";
            this.txtApiKey.Size = new System.Drawing.Size(171, 21);
            this.txtApiKey.TabIndex = 118;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 12);
            this.label3.TabIndex = 117;
            this.label3.Text = "Key:";
            // 
            // txtApiId
            // 
            this.txtApiId.Location = new System.Drawing.Point(42, 24);
            this.txtApiId.Name = "txtApiId";
            this.txtApiId.Size = new System.Drawing.Size(172, 21);
            this.txtApiId.TabIndex = 116;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(20, 12);
            this.label2.TabIndex = 114;
            this.label2.Text = "ID:";
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(43, 469);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(87, 39);
            this.button9.TabIndex = 110;
            this.button9.Text = "시 작";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(172, 469);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(87, 39);
            this.button10.TabIndex = 111;
            this.button10.Text = "중 지";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // timer2
            // 
            this.timer2.Enabled = true;
            this.timer2.Interval = 20000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(17, 15);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(260, 431);
            this.tabControl1.TabIndex = 120;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(252, 405);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "기본설정";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(252, 405);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "기타";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage3);
            this.tabControl2.Location = new System.Drawing.Point(283, 34);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(885, 561);
            this.tabControl2.TabIndex = 124;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox14);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(877, 535);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "진행상황";
            this.tabPage3.UseVisualStyleBackColor = true;
            this.tabPage3.Click += new System.EventHandler(this.tabPage3_Click);
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.button1);
            this.groupBox14.Controls.Add(this.button2);
            this.groupBox14.Controls.Add(this.groupBox3);
            this.groupBox14.Controls.Add(this.textBox3);
            this.groupBox14.Controls.Add(this.label4);
            this.groupBox14.Controls.Add(this.button7);
            this.groupBox14.Controls.Add(this.label1);
            this.groupBox14.Controls.Add(this.button5);
            this.groupBox14.Controls.Add(this.txtTvMsg);
            this.groupBox14.Controls.Add(this.listView1);
            this.groupBox14.Controls.Add(this.button4);
            this.groupBox14.Controls.Add(this.listView2);
            this.groupBox14.Location = new System.Drawing.Point(17, 8);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(837, 502);
            this.groupBox14.TabIndex = 0;
            this.groupBox14.TabStop = false;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(247, 340);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(57, 29);
            this.button2.TabIndex = 157;
            this.button2.Text = "복 사";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.groupBox9);
            this.groupBox3.Controls.Add(this.groupBox8);
            this.groupBox3.Controls.Add(this.groupBox7);
            this.groupBox3.Controls.Add(this.groupBox6);
            this.groupBox3.Controls.Add(this.groupBox5);
            this.groupBox3.Location = new System.Drawing.Point(615, 15);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(216, 454);
            this.groupBox3.TabIndex = 156;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "트뷰 메세지작성";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.chkPositionClear);
            this.groupBox9.Location = new System.Drawing.Point(21, 313);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(180, 62);
            this.groupBox9.TabIndex = 140;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "주문 및 포지션정리후 진입";
            // 
            // chkPositionClear
            // 
            this.chkPositionClear.AutoSize = true;
            this.chkPositionClear.Location = new System.Drawing.Point(45, 28);
            this.chkPositionClear.Name = "chkPositionClear";
            this.chkPositionClear.Size = new System.Drawing.Size(48, 16);
            this.chkPositionClear.TabIndex = 0;
            this.chkPositionClear.Text = "사용";
            this.chkPositionClear.UseVisualStyleBackColor = true;
            this.chkPositionClear.CheckedChanged += new System.EventHandler(this.chkPositionClear_CheckedChanged);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.comCoinname);
            this.groupBox8.Location = new System.Drawing.Point(20, 20);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(180, 61);
            this.groupBox8.TabIndex = 139;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "거래코인";
            // 
            // comCoinname
            // 
            this.comCoinname.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comCoinname.FormattingEnabled = true;
            this.comCoinname.Items.AddRange(new object[] {
            "btc"});
            this.comCoinname.Location = new System.Drawing.Point(51, 23);
            this.comCoinname.Name = "comCoinname";
            this.comCoinname.Size = new System.Drawing.Size(84, 20);
            this.comCoinname.TabIndex = 1;
            this.comCoinname.SelectedIndexChanged += new System.EventHandler(this.comCoinname_SelectedIndexChanged);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.chkStoploss);
            this.groupBox7.Controls.Add(this.label7);
            this.groupBox7.Controls.Add(this.txtStopLoss);
            this.groupBox7.Location = new System.Drawing.Point(20, 230);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(180, 72);
            this.groupBox7.TabIndex = 138;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "손절매(stoploss)";
            // 
            // chkStoploss
            // 
            this.chkStoploss.AutoSize = true;
            this.chkStoploss.Location = new System.Drawing.Point(46, 19);
            this.chkStoploss.Name = "chkStoploss";
            this.chkStoploss.Size = new System.Drawing.Size(48, 16);
            this.chkStoploss.TabIndex = 4;
            this.chkStoploss.Text = "사용";
            this.chkStoploss.UseVisualStyleBackColor = true;
            this.chkStoploss.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(103, 46);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(25, 12);
            this.label7.TabIndex = 3;
            this.label7.Text = "(%)";
            // 
            // txtStopLoss
            // 
            this.txtStopLoss.Location = new System.Drawing.Point(33, 41);
            this.txtStopLoss.MaxLength = 2;
            this.txtStopLoss.Name = "txtStopLoss";
            this.txtStopLoss.Size = new System.Drawing.Size(66, 21);
            this.txtStopLoss.TabIndex = 2;
            this.txtStopLoss.Text = "5";
            this.txtStopLoss.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtStopLoss.TextChanged += new System.EventHandler(this.txtStopLoss_TextChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label6);
            this.groupBox6.Controls.Add(this.comSide);
            this.groupBox6.Location = new System.Drawing.Point(20, 163);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(180, 60);
            this.groupBox6.TabIndex = 136;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "매수/매도(side)";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(13, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "side:";
            // 
            // comSide
            // 
            this.comSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comSide.FormattingEnabled = true;
            this.comSide.Items.AddRange(new object[] {
            "buy",
            "sell"});
            this.comSide.Location = new System.Drawing.Point(59, 20);
            this.comSide.Name = "comSide";
            this.comSide.Size = new System.Drawing.Size(84, 20);
            this.comSide.TabIndex = 0;
            this.comSide.SelectedIndexChanged += new System.EventHandler(this.comSide_SelectedIndexChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.txtQty);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Location = new System.Drawing.Point(20, 93);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(180, 60);
            this.groupBox5.TabIndex = 135;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "수량(Qty)";
            // 
            // txtQty
            // 
            this.txtQty.Location = new System.Drawing.Point(59, 17);
            this.txtQty.MaxLength = 10;
            this.txtQty.Name = "txtQty";
            this.txtQty.Size = new System.Drawing.Size(66, 21);
            this.txtQty.TabIndex = 1;
            this.txtQty.Text = "500";
            this.txtQty.TextChanged += new System.EventHandler(this.txtQty_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "수량:";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(20, 341);
            this.textBox3.MaxLength = 2;
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(214, 27);
            this.textBox3.TabIndex = 155;
            this.textBox3.Text = "http://www.service.example/html/tv/";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 326);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(354, 12);
            this.label4.TabIndex = 154;
            this.label4.Text = "트레이딩뷰 웹훅URL주소  (맨끝에 \"/\"(슬러시)를 꼭 포함하세요!)";
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(436, 90);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(87, 20);
            this.button7.TabIndex = 153;
            this.button7.Text = "리스트삭제";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 384);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(157, 12);
            this.label1.TabIndex = 152;
            this.label1.Text = "트레이딩뷰 메시지 확인하기";
            // 
            // button5
            // 
            this.button5.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.button5.Location = new System.Drawing.Point(513, 401);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(76, 78);
            this.button5.TabIndex = 151;
            this.button5.Text = "복 사";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // txtTvMsg
            // 
            this.txtTvMsg.Location = new System.Drawing.Point(17, 401);
            this.txtTvMsg.MaxLength = 10000;
            this.txtTvMsg.Multiline = true;
            this.txtTvMsg.Name = "txtTvMsg";
            this.txtTvMsg.ReadOnly = true;
            this.txtTvMsg.Size = new System.Drawing.Size(483, 78);
            this.txtTvMsg.TabIndex = 150;
            this.txtTvMsg.Text = "{userid:test,symbol:btc,side:buy,stoploss:8000,qty:500,msg:땡스봇}";
            // 
            // listView1
            // 
            this.listView1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(6, 113);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(603, 197);
            this.listView1.TabIndex = 135;
            this.listView1.UseCompatibleStateImageBehavior = false;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(6, 15);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(64, 60);
            this.button4.TabIndex = 123;
            this.button4.Text = "내잔고 새로고침";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // listView2
            // 
            this.listView2.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.listView2.GridLines = true;
            this.listView2.HideSelection = false;
            this.listView2.Location = new System.Drawing.Point(71, 15);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(538, 60);
            this.listView2.TabIndex = 122;
            this.listView2.UseCompatibleStateImageBehavior = false;
            // 
            // lblUser
            // 
            this.lblUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUser.AutoSize = true;
            this.lblUser.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblUser.ForeColor = System.Drawing.Color.Blue;
            this.lblUser.Location = new System.Drawing.Point(1004, 9);
            this.lblUser.Name = "lblUser";
            this.lblUser.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblUser.Size = new System.Drawing.Size(15, 13);
            this.lblUser.TabIndex = 154;
            this.lblUser.Text = "-";
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // timer3
            // 
            this.timer3.Enabled = true;
            this.timer3.Interval = 5000;
            this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(529, 90);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 20);
            this.button1.TabIndex = 158;
            this.button1.Text = "파일저장";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1176, 574);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.tabControl2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.button10);
            this.Controls.Add(this.button9);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "땡스봇(ThanksBot)TV-트레이딩뷰 얼러트를 이용한 자동매매 무료프로그램";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtApiKey;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtApiId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton radMarket2;
        private System.Windows.Forms.RadioButton radMarket1;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.CheckBox chkIsTestNet;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.TextBox txtTvMsg;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox txtQty;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comSide;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtStopLoss;
        private System.Windows.Forms.CheckBox chkStoploss;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.ComboBox comCoinname;
        private System.Windows.Forms.Timer timer3;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.CheckBox chkPositionClear;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.Button button1;
    }
}
