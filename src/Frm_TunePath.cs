using System;
using System.Windows.Forms;

namespace AnaCPS
{
    /// <summary>
    /// Picks the tune file that a Write loads into the data before sending it.
    /// </summary>
    public partial class Frm_TunePath : Form
    {
        /// <summary>
        /// The tune file's path; blank means no tune file.
        /// </summary>
        public static string TunePath = "";

        public Frm_TunePath()
        {
            InitializeComponent();
            tB_Path.Text = TunePath;
        }

        private void Btn_Browse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    tB_Path.Text = dlg.FileName;
            }
        }

        private void Btn_OK_Click(object sender, EventArgs e)
        {
            TunePath = tB_Path.Text.Trim();
            DialogResult = DialogResult.OK;
        }
    }
}
