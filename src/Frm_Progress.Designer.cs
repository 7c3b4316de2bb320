namespace AnaCps
{
    partial class Frm_Progress
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.Btn_Start = new System.Windows.Forms.Button();
            this.Btn_Cancel = new System.Windows.Forms.Button();
            this.lab_progress = new System.Windows.Forms.Label();
            this.label_Pwd = new System.Windows.Forms.Label();
            this.label_NewPwd = new System.Windows.Forms.Label();
            this.tB_Pwd = new System.Windows.Forms.TextBox();
            this.tB_NewPwd = new System.Windows.Forms.TextBox();
            this.cBox_WriteFlg = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.BackColor = System.Drawing.SystemColors.Control;
            this.progressBar.Location = new System.Drawing.Point(22, 30);
            this.progressBar.Margin = new System.Windows.Forms.Padding(2);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(338, 25);
            this.progressBar.TabIndex = 0;
            // 
            // Btn_Start
            // 
            this.Btn_Start.AutoSize = true;
            this.Btn_Start.Location = new System.Drawing.Point(74, 127);
            this.Btn_Start.Margin = new System.Windows.Forms.Padding(2);
            this.Btn_Start.Name = "Btn_Start";
            this.Btn_Start.Size = new System.Drawing.Size(67, 22);
            this.Btn_Start.TabIndex = 1;
            this.Btn_Start.Text = "开始";
            this.Btn_Start.UseVisualStyleBackColor = true;
            this.Btn_Start.Click += new System.EventHandler(this.Btn_Start_Click);
            // 
            // Btn_Cancel
            // 
            this.Btn_Cancel.AutoSize = true;
            this.Btn_Cancel.Location = new System.Drawing.Point(229, 127);
            this.Btn_Cancel.Margin = new System.Windows.Forms.Padding(2);
            this.Btn_Cancel.Name = "Btn_Cancel";
            this.Btn_Cancel.Size = new System.Drawing.Size(67, 22);
            this.Btn_Cancel.TabIndex = 2;
            this.Btn_Cancel.Text = "取消";
            this.Btn_Cancel.UseVisualStyleBackColor = true;
            this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
            // 
            // lab_progress
            // 
            this.lab_progress.AutoSize = true;
            this.lab_progress.Location = new System.Drawing.Point(22, 14);
            this.lab_progress.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lab_progress.Name = "lab_progress";
            this.lab_progress.Size = new System.Drawing.Size(0, 12);
            this.lab_progress.TabIndex = 3;
            // 
            // label_Pwd
            // 
            this.label_Pwd.Location = new System.Drawing.Point(22, 66);
            this.label_Pwd.Name = "label_Pwd";
            this.label_Pwd.Size = new System.Drawing.Size(100, 23);
            this.label_Pwd.TabIndex = 4;
            this.label_Pwd.Text = "密码:";
            this.label_Pwd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label_Pwd.Visible = false;
            // 
            // label_NewPwd
            // 
            this.label_NewPwd.Location = new System.Drawing.Point(22, 91);
            this.label_NewPwd.Name = "label_NewPwd";
            this.label_NewPwd.Size = new System.Drawing.Size(100, 23);
            this.label_NewPwd.TabIndex = 5;
            this.label_NewPwd.Text = "新密码:";
            this.label_NewPwd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label_NewPwd.Visible = false;
            // 
            // tB_Pwd
            // 
            this.tB_Pwd.Location = new System.Drawing.Point(123, 67);
            this.tB_Pwd.MaxLength = 6;
            this.tB_Pwd.Name = "tB_Pwd";
            this.tB_Pwd.Size = new System.Drawing.Size(100, 21);
            this.tB_Pwd.TabIndex = 6;
            this.tB_Pwd.UseSystemPasswordChar = true;
            this.tB_Pwd.Visible = false;
            this.tB_Pwd.TextChanged += new System.EventHandler(this.tBox_Pwd_TextChanged);
            this.tB_Pwd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tBox_NewPwd_KeyPress);
            // 
            // tB_NewPwd
            // 
            this.tB_NewPwd.Enabled = false;
            this.tB_NewPwd.Location = new System.Drawing.Point(123, 92);
            this.tB_NewPwd.MaxLength = 6;
            this.tB_NewPwd.Name = "tB_NewPwd";
            this.tB_NewPwd.Size = new System.Drawing.Size(100, 21);
            this.tB_NewPwd.TabIndex = 7;
            this.tB_NewPwd.UseSystemPasswordChar = true;
            this.tB_NewPwd.Visible = false;
            this.tB_NewPwd.TextChanged += new System.EventHandler(this.tB_NewPwd_TextChanged);
            this.tB_NewPwd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tBox_NewPwd_KeyPress);
            // 
            // cBox_WriteFlg
            // 
            this.cBox_WriteFlg.AutoSize = true;
            this.cBox_WriteFlg.Location = new System.Drawing.Point(229, 96);
            this.cBox_WriteFlg.Name = "cBox_WriteFlg";
            this.cBox_WriteFlg.Size = new System.Drawing.Size(48, 16);
            this.cBox_WriteFlg.TabIndex = 8;
            this.cBox_WriteFlg.Text = "写入";
            this.cBox_WriteFlg.UseVisualStyleBackColor = true;
            this.cBox_WriteFlg.Visible = false;
            this.cBox_WriteFlg.CheckedChanged += new System.EventHandler(this.cBox_WriteFlg_CheckedChanged);
            // 
            // Frm_Progress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(376, 161);
            this.Controls.Add(this.cBox_WriteFlg);
            this.Controls.Add(this.tB_NewPwd);
            this.Controls.Add(this.tB_Pwd);
            this.Controls.Add(this.label_NewPwd);
            this.Controls.Add(this.label_Pwd);
            this.Controls.Add(this.lab_progress);
            this.Controls.Add(this.Btn_Cancel);
            this.Controls.Add(this.Btn_Start);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_Progress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.Frm_Progress_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm_Progress_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button Btn_Start;
        private System.Windows.Forms.Button Btn_Cancel;
        private System.Windows.Forms.Label lab_progress;
        private System.Windows.Forms.Label label_Pwd;
        private System.Windows.Forms.Label label_NewPwd;
        private System.Windows.Forms.TextBox tB_Pwd;
        private System.Windows.Forms.TextBox tB_NewPwd;
        private System.Windows.Forms.CheckBox cBox_WriteFlg;
    }
}
