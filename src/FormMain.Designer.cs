namespace AnaCps
{
    partial class FormMain
    {
        private void InitializeComponent()
        {
            this.cBox_Lang = new System.Windows.Forms.ComboBox();
            this.cBox_Port = new System.Windows.Forms.ComboBox();
            this.Btn_Read = new System.Windows.Forms.Button();
            this.Btn_Write = new System.Windows.Forms.Button();
            this.Btn_TunePath = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cBox_Lang
            // 
            this.cBox_Lang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBox_Lang.Items.AddRange(new object[] { "Chinese", "Chinese TW", "English" });
            this.cBox_Lang.Location = new System.Drawing.Point(12, 12);
            this.cBox_Lang.Size = new System.Drawing.Size(120, 20);
            this.cBox_Lang.SelectedIndexChanged += new System.EventHandler(this.cBox_Lang_SelectedIndexChanged);
            // 
            // cBox_Port
            // 
            this.cBox_Port.Location = new System.Drawing.Point(144, 12);
            this.cBox_Port.Size = new System.Drawing.Size(150, 20);
            // 
            // Btn_Read
            // 
            this.Btn_Read.Location = new System.Drawing.Point(12, 44);
            this.Btn_Read.Size = new System.Drawing.Size(80, 23);
            this.Btn_Read.Text = "Read";
            this.Btn_Read.Click += new System.EventHandler(this.Btn_Read_Click);
            // 
            // Btn_Write
            // 
            this.Btn_Write.Location = new System.Drawing.Point(104, 44);
            this.Btn_Write.Size = new System.Drawing.Size(80, 23);
            this.Btn_Write.Text = "Write";
            this.Btn_Write.Click += new System.EventHandler(this.Btn_Write_Click);
            // 
            // Btn_TunePath
            // 
            this.Btn_TunePath.Location = new System.Drawing.Point(196, 44);
            this.Btn_TunePath.Size = new System.Drawing.Size(98, 23);
            this.Btn_TunePath.Text = "Tune file...";
            this.Btn_TunePath.Click += new System.EventHandler(this.Btn_TunePath_Click);
            // 
            // FormMain
            // 
            this.ClientSize = new System.Drawing.Size(306, 79);
            this.Controls.Add(this.cBox_Lang);
            this.Controls.Add(this.cBox_Port);
            this.Controls.Add(this.Btn_Read);
            this.Controls.Add(this.Btn_Write);
            this.Controls.Add(this.Btn_TunePath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Text = "AnaCps";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox cBox_Lang;
        private System.Windows.Forms.ComboBox cBox_Port;
        private System.Windows.Forms.Button Btn_Read;
        private System.Windows.Forms.Button Btn_Write;
        private System.Windows.Forms.Button Btn_TunePath;
    }
}
