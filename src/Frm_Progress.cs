/*
 * Runs a read or write of the device's channel data over a serial port, behind a small progress
 * dialog. The window title picks the mode. In write mode, Load first parses a 161-byte tune file
 * into appData. Start opens the port and starts two threads. One runs DataProtocol.DoIt and sends
 * the result to TransferResult on the UI thread; the other polls the protocol's state and sends
 * label and progress-bar updates the same way. The password boxes and the write checkbox copy
 * their values into static fields, so the values outlive this form instance.
 */
using System;
using System.Windows.Forms;

using System.IO.Ports;
using System.IO;
using System.Threading;

using AnaCps.Data;

namespace AnaCps
{
    /// <summary>
    /// 进度编程的窗体类
    /// </summary>
    public partial class Frm_Progress : Form
    {
        #region 类的变量
        /// <summary>
        /// 创建和操作serialPort对象
        /// </summary>
        private SerialPort sP;

        /// <summary>
        /// 串口名称
        /// </summary>
        public string portName = null;

        /// <summary>
        /// 语言种类
        /// </summary>
        private String language = "";

        /// <summary>
        /// 老密码
        /// </summary>
        private static string optPwd = "";

        /// <summary>
        /// 新密码标识
        /// </summary>
        public static bool FlgPwd = false;

        /// <summary>
        /// 调谐文件已载入标识
        /// </summary>
        public static bool FlgSet = false;

        /// <summary>
        /// 新密码
        /// </summary>
        public static string newPwd = "";

        /// <summary>
        /// 老密码
        /// </summary>
        public static string OptPwd
        {
            get { return Frm_Progress.optPwd; }
            set { Frm_Progress.optPwd = value; }
        }

        /// <summary>
        /// 应用程序使用的数据
        /// </summary>
        public AnaCps.Data.DataSetApp appData = null;

        /// <summary>
        /// 握手线程实体
        /// </summary>
        private Thread TaskTransfer = null;

        /// <summary>
        /// 进度线程实体
        /// </summary>
        private Thread TaskProgress = null;

        /// <summary>
        /// 通讯协议
        /// </summary>
        private DataProtocol DP = null;
        #endregion //(类的变量)

        #region 构造
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="buf">频道数据</param>
        public Frm_Progress(DataSetApp buf)
        {
            InitializeComponent();

            // The caller's channel data; a successful read later replaces this reference with the
            // protocol's buffer.
            appData = buf;

            //支持语言
            language = FormMain.lang;

            // Created unconfigured; OpenPort sets its name and line settings each time Start is
            // pressed.
            sP = new SerialPort();

            // Only the buttons get texts in the two Chinese branches. The password labels and
            // checkbox keep their designer texts. Any other language value, not just English,
            // takes the last branch.
            if (language == "Chinese")
            {
                Btn_Cancel.Text = "取消";
                Btn_Start.Text = "开始";
            }
            else if (language == "Chinese TW") {
                Btn_Cancel.Text = "取消(&C)";
                Btn_Start.Text = "開始(&S)";
            }
            else
            {
                Btn_Cancel.Text = "Cancel";
                Btn_Start.Text = "Start";
                cBox_WriteFlg.Text = "Write";
                label_Pwd.Text = "Password";
                label_NewPwd.Text = "New Password";
            }

            // Resets the old password and the new-password flag for this session; newPwd and
            // FlgSet keep whatever an earlier instance left in them.
            OptPwd = "";
            FlgPwd = false;

        }
        #endregion //(构造)

        #region 窗体加载
        private void Frm_Progress_Load(object sender, EventArgs e)
        {
            // The window title decides the mode: "读频"/"Read" reads and "写频"/"Write" writes. A
            // title matching neither loads no tune file.
            try
            {
                int i, LocalAddr;
                // Sized for the full tune layout parsed below, bytes 0 to 160.
                byte[] tuneBuf = new byte[161];

                if (this.Text == "读频" || this.Text == "Read")
                {

                    label_NewPwd.Visible = false;
                    tB_NewPwd.Visible = false;
                    cBox_WriteFlg.Visible = false;

                }
                else
                {

                }

                // Only a write loads tune data. A blank TunePath or a missing file leaves FlgSet
                // false and the current appData values untouched.
                if (this.Text == "写频" || this.Text == "Write")
                {
                    if (AnaCPS.Frm_TunePath.TunePath != "")
                    {

                        if (!File.Exists(AnaCPS.Frm_TunePath.TunePath))
                        {
                            Frm_Progress.FlgSet = false;
                            return;
                        }

                        // A read shorter than 161 bytes still parses the whole buffer; positions
                        // it did not fill keep their earlier content, which is zero on the first
                        // pass.
                        FileStream fs = new FileStream(AnaCPS.Frm_TunePath.TunePath, FileMode.Open, FileAccess.Read);
                        Frm_Progress.FlgSet = false;

                        // Each pass parses the same buffer again, so with a file longer than 161
                        // bytes the last block read wins. An empty file never enters the loop and
                        // leaves FlgSet false.
                        while (fs.Read(tuneBuf, 0, tuneBuf.Length) > 0)
                        {

                            // Bytes 0–99 hold 25 power entries of four bytes each. For example,
                            // entry 2 takes bytes 8, 9, 10 and 11 as Low3Pow, High3Pow, Low4Pow
                            // and High4Pow.
                            for (i = 0; i < 25; ++i)
                            {
                                appData.dataPowerInfor[i].Low3Pow = tuneBuf[i * 4];
                                appData.dataPowerInfor[i].High3Pow = tuneBuf[i * 4 + 1];
                                appData.dataPowerInfor[i].Low4Pow = tuneBuf[i * 4 + 2];
                                appData.dataPowerInfor[i].High4Pow = tuneBuf[i * 4 + 3];
                            }

                            // Bytes 100–125 hold 13 squelch pairs, narrow then wide. Entry 12 ends
                            // at 100 + 24 + 1 = 125.
                            LocalAddr = 100;
                            for (i = 0; i < 13; ++i)
                            {
                                appData.dataSqlInfor[i].Sql1Narrow = tuneBuf[LocalAddr + i * 2];
                                appData.dataSqlInfor[i].Sql1Wide = tuneBuf[LocalAddr + i * 2 + 1];
                            }

                            // Bytes 126–134 hold nine VOX level values, stored through SetVoxLvVal
                            // by index.
                            LocalAddr = 126;
                            for (i = 0; i < 9; i++)
                            {
                                appData.data1846S.SetVoxLvVal(i, tuneBuf[LocalAddr + i]);
                            }

                            LocalAddr = 135;
                            // Two-byte values are little-endian. C# evaluates operands left to
                            // right, so byte 135 is the low byte and 136 the high byte: bytes
                            // 0x34, 0x12 give 0x1234 = 4660. MixFreqW then takes bytes 137–138 the
                            // same way.
                            appData.data1846S.MixFreqN = tuneBuf[LocalAddr++] + (tuneBuf[LocalAddr++] << 8);

                            appData.data1846S.MixFreqW = tuneBuf[LocalAddr++] + (tuneBuf[LocalAddr++] << 8);

                            // From byte 139 each field takes one byte in this order, ending with
                            // Rssi3LN at byte 160, the buffer's last index.
                            appData.data1846S.TxPow = tuneBuf[LocalAddr++];

                            appData.data1846S.MicTune = tuneBuf[LocalAddr++];

                            appData.data1846S.MicDig = tuneBuf[LocalAddr++];

                            appData.data1846S.MicAna = tuneBuf[LocalAddr++];

                            appData.data1846S.VoiCode = tuneBuf[LocalAddr++];
                            appData.data1846S.DtmfCode = tuneBuf[LocalAddr++];

                            appData.data1846S.DcsN = tuneBuf[LocalAddr++];
                            appData.data1846S.DcsW = tuneBuf[LocalAddr++];

                            appData.data1846S.CtcssN = tuneBuf[LocalAddr++];
                            appData.data1846S.CtcssW = tuneBuf[LocalAddr++];

                            appData.data1846S.Noise1HW = tuneBuf[LocalAddr++];
                            appData.data1846S.Noise1LW = tuneBuf[LocalAddr++];
                            appData.data1846S.Noise1HN = tuneBuf[LocalAddr++];
                            appData.data1846S.Noise1LN = tuneBuf[LocalAddr++];

                            appData.data1846S.Noise2HW = tuneBuf[LocalAddr++];
                            appData.data1846S.Noise2LW = tuneBuf[LocalAddr++];
                            appData.data1846S.Noise2HN = tuneBuf[LocalAddr++];
                            appData.data1846S.Noise2LN = tuneBuf[LocalAddr++];

                            appData.data1846S.Rssi3HW = tuneBuf[LocalAddr++];
                            appData.data1846S.Rssi3LW = tuneBuf[LocalAddr++];
                            appData.data1846S.Rssi3HN = tuneBuf[LocalAddr++];
                            appData.data1846S.Rssi3LN = tuneBuf[LocalAddr++];

                            // Set only after a block has been fully parsed, so a failure partway
                            // through leaves it false.
                            Frm_Progress.FlgSet = true;

                        }

                        fs.Close();
                    }
                    else {
                        Frm_Progress.FlgSet = false;
                    }
                }
            }
            catch
            {

                // Any exception while loading the tune file leaves FlgSet false, so the tune data
                // counts as not loaded.
                Frm_Progress.FlgSet = false;
                
            }
        }
        #endregion //(窗体加载)

        #region 启动
        /// <summary>
        /// 传输
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Start_Click(object sender, EventArgs e)
        {
            // Both buttons stay disabled for the whole transfer; TransferResult re-enables them,
            // or the else branch below does if the port fails to open.
            Btn_Cancel.Enabled = false;
            Btn_Start.Enabled = false;

            if(OpenPort(sP))
            {
                // DoIt blocks until the exchange ends, so it runs off the UI thread and reports
                // back through Invoke.
                TaskTransfer = new Thread(Task_ProcessTransfer);
                TaskTransfer.Start();

                // Started second, but it waits until DP is assigned and transmitting before it
                // reads any state.
                TaskProgress = new Thread(Task_GetProgress);
                TaskProgress.Start();
            }
            else
            {
                Btn_Cancel.Enabled = true;
                Btn_Start.Enabled = true;
            }
        }
        #endregion //(启动)

        #region 取消
        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion //(取消)

        #region 窗口退出
        private void Frm_Progress_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Threads exist only after a successful Start, so closing before that just closes the
            // form. Closing during a transfer aborts both threads and releases the port.
            if (TaskTransfer != null)
            {
                TaskTransfer.Abort();
                TaskProgress.Abort();
                CloseComPort(sP);
            }
        }
        #endregion //(窗口退出)

        #region new密码的控制
        private void tBox_NewPwd_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Wired to both password boxes. It lets through digits as char.IsNumber sees them,
            // ASCII letters, and backspace (char 8); every other key is swallowed.
            if (char.IsNumber(e.KeyChar) || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') ||
                (e.KeyChar >= 'a' && e.KeyChar <= 'z') || e.KeyChar == (char)8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        #endregion //(new密码的控制)

        #region 打开串口
        /// <summary>
        /// 打开串口
        /// </summary>
        /// <param name="sP"></param>
        /// <returns></returns>
        private Boolean OpenPort(SerialPort sP)
        {
            try
            {
                // Any failure while setting or opening the port, such as an unset or busy port
                // name, is caught below.
                sP.PortName = portName;
                sP.BaudRate = 9600;
                sP.DataBits = 8;
                sP.Parity = Parity.None;
                // Line settings are 9600 baud, 8 data bits, no parity, 2 stop bits; the device
                // side must match them.
                sP.StopBits = StopBits.Two;
                sP.WriteBufferSize = 1024;
                sP.ReadBufferSize = 1024;
                // DTR and RTS follow the form's Enabled state, which is true while the dialog is
                // usable.
                sP.DtrEnable = this.Enabled;
                sP.RtsEnable = this.Enabled;
                sP.Open();
                return true;
            }
            catch
            {
                if (language == "Chinese")
                {
                    MessageBox.Show("串口打开失败!");
                }
                else if (language == "Chinese TW") {
                    MessageBox.Show("串口打開失敗!");
                }
                else
                {
                    MessageBox.Show("Failure!");
                }
                return false;
            }
        }
        #endregion //(打开串口)

        #region 关闭串口
        /// <summary>
        /// 关闭串口
        /// </summary>
        /// <param name="sP"></param>
        private void CloseComPort(SerialPort sP)
        {
            // Checks IsOpen first, so it can be called after a failed open or a second time.
            if (sP.IsOpen)
                sP.Close();
        }
        #endregion //(关闭串口)

        #region 传输
        /// <summary>
        /// 传输
        /// </summary>
        private void Task_ProcessTransfer()
        {
            // Runs on the transfer thread; the title test matches Load's, so both agree on read
            // versus write.
            if (this.Text == "读频" || this.Text == "Read")
            {
                DP = new AnaCps.Data.DataProtocol(sP, appData, OPT_DIR.DIR_READ);
            }
            else
            {
                DP = new AnaCps.Data.DataProtocol(sP, appData, OPT_DIR.DIR_WRITE);
            }

            // Assigning DP above is what releases the progress thread's first wait. DoIt then
            // blocks until the exchange finishes and returns the outcome.
            PROMPT prt = DP.DoIt();

            // Invoke blocks this thread until TransferResult finishes on the UI thread.
            this.Invoke(new delgTransferResult(TransferResult), prt);
        }

        private delegate void delgTransferResult(PROMPT result);
        private void TransferResult(PROMPT result)
        {
            // PROMPT values other than the four handled here leave the label unchanged, but the
            // threads and port are still cleaned up.
            if (result == PROMPT.SUCCESS)
            {
                if (this.Text == "读频" || this.Text == "Read")
                {
                    // A read swaps in the protocol's filled buffer. Setting DialogResult closes
                    // the dialog when it was opened with ShowDialog, and the caller then reads
                    // appData.
                    appData = DP.bufForData;
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    if (language == "Chinese")
                        lab_progress.Text = "成功!";
                    else if (language == "Chinese TW")
                        lab_progress.Text = "成功!";
                    else lab_progress.Text = "Success!";
                    // Forced to 100 because a success may arrive before the progress thread has
                    // posted its last update.
                    progressBar.Value = 100;
                    if (language == "Chinese")
                    {
                        MessageBox.Show("写频成功", "提示", MessageBoxButtons.OK);
                    }
                    else if (language == "Chinese TW") {
                        MessageBox.Show("寫頻成功", "提示", MessageBoxButtons.OK);
                    }
                    else
                    {
                        MessageBox.Show("Success", "Tip", MessageBoxButtons.OK);
                    }
                }

            }
            else
            {
                // Failures only change the label text; the dialog stays open so the user can press
                // Start again.
                if (result == PROMPT.ILLEGAL_DATA)
                {
                    if (language == "Chinese")
                        lab_progress.Text = "无效数据!";
                    else if (language == "Chinese TW")
                        lab_progress.Text = "無效數據!";
                    else lab_progress.Text = "Illeage Data!";
                }
                else if (result == PROMPT.PWD_ERR)
                {
                    if (language == "Chinese")
                        lab_progress.Text = "密码错误!";
                    else if (language == "Chinese TW")
                        lab_progress.Text = "密碼錯誤!";
                    else lab_progress.Text = "Password Wrong!";
                }
                else if (result == PROMPT.FAIL)
                {
                    if (language == "Chinese")
                        lab_progress.Text = "失败!";
                    else if (language == "Chinese TW")
                        lab_progress.Text = "失敗!";
                    else lab_progress.Text = "Failure!";
                }
            }

            // Stops both workers and frees the port whatever the outcome, so the next Start opens
            // the port fresh.
            TaskTransfer.Abort();
            TaskProgress.Abort();
            CloseComPort(sP);

            // Handing focus back to Start lets the user retry with Enter.
            Btn_Cancel.Enabled = true;
            Btn_Start.Enabled = true;
            Btn_Start.Focus();
        }
        #endregion //(传输)

        #region 进度
        /// <summary>
        /// 获取进度
        /// </summary>
        private void Task_GetProgress()
        {
            // Holds the last percent shown. Handshake states repeat it, so the bar does not jump
            // back during a handshake.
            int value = 0;

            while (DP == null) ;
            while (DP.flagTransmitting != true) ;

            // Each pass polls DP.state. Invoke is synchronous, so the loop runs at the pace the UI
            // thread accepts updates.
            while (DP.flagTransmitting == true)
            {
                switch (DP.state)
                {
                    // All seven handshake states show the same text and no new percentage.
                    case STATE.STATE_HANDSHAKE1:
                    case STATE.STATE_HANDSHAKE2:
                    case STATE.STATE_HANDSHAKE3:
                    case STATE.STATE_HANDSHAKE4:
                    case STATE.STATE_HANDSHAKE5:
                    case STATE.STATE_HANDSHAKE6:
                    case STATE.STATE_HANDSHAKE7:

                        string strProgressHandShake = null;

                        if (language == "Chinese")
                        {
                            strProgressHandShake = "握手...";
                        }
                        else if (language == "Chinese TW") {
                            strProgressHandShake = "握手...";
                        }
                        else
                        {
                            strProgressHandShake = "hand shake...";
                        }

                        this.Invoke(new delgUpdateProgress(UpdateProgress), strProgressHandShake, value);

                        break;

                    case STATE.STATE_READ1:
                    case STATE.STATE_READ2:
                    case STATE.STATE_READ3:
                    case STATE.STATE_READ4:
                    case STATE.STATE_WRITE1:
                    case STATE.STATE_WRITE2:
                        string strProgressRead = null;
                        if (language == "Chinese")
                        {
                            strProgressRead = "进度...";

                        }
                        else if (language == "Chinese TW") {
                            strProgressRead = "進度...";

                        }
                        else
                        {
                            strProgressRead = "progress...";
                        }

                        // Percent comes from the EEPROM address divided by 17, using integer
                        // division: address 850 gives 50 and 1700 gives 100. The bar uses the
                        // default 0–100 range.
                        value = DP.eepAddr / 17;

                        this.Invoke(
                            new delgUpdateProgress(UpdateProgress),
                            strProgressRead + value.ToString() + "%",
                            value);
                        break;
                    case STATE.STATE_WRITE3:
                        string strProgressWrite = null;

                        if (language == "Chinese")
                        {
                            strProgressWrite = "进度...";
                        }
                        else if (language == "Chinese TW") {
                            strProgressWrite = "進度...";
                        }
                        else
                        {
                            strProgressWrite = "progress...";
                        }

                        // This write stage has no address to scale, so it shows a fixed 95%.
                        value = 95;

                        this.Invoke(
                            new delgUpdateProgress(UpdateProgress),
                            strProgressWrite + value.ToString() + "%",
                            value);
                        break;
                    case STATE.STATE_READ5:
                    case STATE.STATE_WRITE4:
                        string strProgressWrite1 = null;

                        if (language == "Chinese")
                        {
                            strProgressWrite1 = "进度...";

                        }
                        else if (language == "Chinese TW") {
                            strProgressWrite1 = "進度...";

                        }
                        else
                        {
                            strProgressWrite1 = "progress...";
                        }

                        // The final read and write states show 100%.
                        value = 100;

                        this.Invoke(
                            new delgUpdateProgress(UpdateProgress),
                            strProgressWrite1 + value.ToString() + "%",
                            value);
                        break;
                    // States not listed post no update; the loop just polls again.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 展示进度内容，来显示进度的显示值（界面显示）
        /// </summary>
        /// <param name="text"></param>
        /// <param name="value"></param>
        private delegate void delgUpdateProgress(string text, int value);
        private void UpdateProgress(string text, int value)
        {
            // An update still queued when the transfer ended would overwrite TransferResult's text.
            if (!DP.flagTransmitting)
                return;
            // Runs on the UI thread through Invoke; value is assumed to fall within the bar's
            // default 0–100 range.
            lab_progress.Text = text;
            progressBar.Value = value;
        }
        #endregion //(进度)

        #region 老密码的控制
        private void tBox_Pwd_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts only ASCII digits 0–9 and backspace (char 8).
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        #endregion //(老密码的控制)

        #region 事件
        private void cBox_WriteFlg_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box turns on the new-password flag and the entry box, and starts newPwd
            // empty until the user types.
            if (cBox_WriteFlg.Checked)
            {
                FlgPwd = true;
                tB_NewPwd.Enabled = true;
                newPwd = "";
            }
            else
            {
                // Clearing the text box also fires tB_NewPwd_TextChanged with an empty string;
                // newPwd is cleared here as well either way.
                FlgPwd = false;
                tB_NewPwd.Text = "";
                tB_NewPwd.Enabled = false;
                newPwd = "";
            }
        }

        private void tB_NewPwd_TextChanged(object sender, EventArgs e)
        {
            // Copies every edit, so newPwd always matches the box, at most six characters by
            // MaxLength.
            newPwd = tB_NewPwd.Text;
        }

        private void tBox_Pwd_TextChanged(object sender, EventArgs e)
        {
            // Copies the old password into the static OptPwd on every edit.
            OptPwd = tB_Pwd.Text;
        }
        #endregion
    }
}
