/*
 * Main window. It keeps the chosen language in a static field and the current tuning data in
 * appData. It opens Frm_Progress to read or write on the port named in cBox_Port, and Frm_TunePath
 * to pick a tune file. A read replaces appData only when its dialog ends with OK.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

using AnaCps.Data;

namespace AnaCps
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// 语言种类: "Chinese", "Chinese TW", anything else is English
        /// </summary>
        public static string lang = "English";

        /// <summary>
        /// 应用程序使用的数据
        /// </summary>
        private DataSetApp appData = new DataSetApp();

        public FormMain()
        {
            InitializeComponent();
            cBox_Lang.SelectedItem = lang;
            // Ports are listed once, when the window is built.
            cBox_Port.Items.AddRange(SerialPort.GetPortNames());
        }

        private void cBox_Lang_SelectedIndexChanged(object sender, EventArgs e)
        {
            lang = (string)cBox_Lang.SelectedItem;
        }

        private void Btn_Read_Click(object sender, EventArgs e)
        {
            using (Frm_Progress frm = NewProgress("读频", "Read"))
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                    appData = frm.appData;
            }
        }

        private void Btn_Write_Click(object sender, EventArgs e)
        {
            using (Frm_Progress frm = NewProgress("写频", "Write"))
            {
                // The dialog's result is not used, and appData is not reassigned here.
                frm.ShowDialog(this);
            }
        }

        private void Btn_TunePath_Click(object sender, EventArgs e)
        {
            using (AnaCPS.Frm_TunePath frm = new AnaCPS.Frm_TunePath())
            {
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Frm_Progress tells reading from writing by these exact titles.
        /// </summary>
        private Frm_Progress NewProgress(string chineseTitle, string englishTitle)
        {
            Frm_Progress frm = new Frm_Progress(appData);
            // Text rather than the selected item, so a port name typed into the box is used as it
            // is.
            frm.portName = cBox_Port.Text;
            frm.Text = (lang == "Chinese" || lang == "Chinese TW") ? chineseTitle : englishTitle;
            return frm;
        }
    }
}
