/*
 * Windows Forms designer code that lays out a fixed-size, centered window for picking a file path,
 * an encoding (Unicode or TCVN3) and a billing month and year, with a menu holding two export
 * items. Button and menu clicks are wired to the form's handlers. The Fkey label, button and text
 * box, and the empty labelMenu, start hidden. Both path text boxes are disabled, so users cannot
 * type into them.
 */
namespace GetXMLData
{
    partial class frmGetXMLFromDBF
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
            // Managed parts are released only when disposing is true; on the finalizer path only
            // the base class runs.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGetXMLFromDBF));
            this.dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnReadAndSave = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbYear = new System.Windows.Forms.TextBox();
            this.lbYear = new System.Windows.Forms.Label();
            this.tbMonth = new System.Windows.Forms.TextBox();
            this.lbMonth = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xuấtDữLiệuKháchHàngToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xuấtDữLiệuHóaĐơnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelMenu = new System.Windows.Forms.Label();
            this.labelFkey = new System.Windows.Forms.Label();
            this.buttonFkey = new System.Windows.Forms.Button();
            this.textBoxFkey = new System.Windows.Forms.TextBox();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtFileName
            // 
            this.txtFileName.Enabled = false;
            this.txtFileName.Location = new System.Drawing.Point(94, 97);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(258, 20);
            this.txtFileName.TabIndex = 3;
            // 
            // btnReadAndSave
            // 
            this.btnReadAndSave.Location = new System.Drawing.Point(138, 182);
            this.btnReadAndSave.Name = "btnReadAndSave";
            this.btnReadAndSave.Size = new System.Drawing.Size(128, 23);
            this.btnReadAndSave.TabIndex = 7;
            this.btnReadAndSave.Text = "Chuyển thành File nén";
            this.btnReadAndSave.UseVisualStyleBackColor = true;
            this.btnReadAndSave.Click += new System.EventHandler(this.btnReadAndSave_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(353, 95);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(43, 23);
            this.btnSelect.TabIndex = 4;
            this.btnSelect.Text = "Chọn";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // comboBox2
            // 
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] {
            "Unicode",
            "TCVN3"});
            this.comboBox2.Location = new System.Drawing.Point(94, 125);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(72, 21);
            this.comboBox2.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 100);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Đường dẫn";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(35, 128);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Encoding";
            // 
            // tbYear
            // 
            this.tbYear.Location = new System.Drawing.Point(284, 67);
            this.tbYear.MaxLength = 4;
            this.tbYear.Name = "tbYear";
            this.tbYear.Size = new System.Drawing.Size(68, 20);
            this.tbYear.TabIndex = 2;
            // 
            // lbYear
            // 
            this.lbYear.AutoSize = true;
            this.lbYear.Location = new System.Drawing.Point(241, 69);
            this.lbYear.Name = "lbYear";
            this.lbYear.Size = new System.Drawing.Size(42, 13);
            this.lbYear.TabIndex = 16;
            this.lbYear.Text = "Năm (*)";
            // 
            // tbMonth
            // 
            this.tbMonth.Location = new System.Drawing.Point(149, 69);
            this.tbMonth.MaxLength = 2;
            this.tbMonth.Name = "tbMonth";
            this.tbMonth.Size = new System.Drawing.Size(68, 20);
            this.tbMonth.TabIndex = 1;
            // 
            // lbMonth
            // 
            this.lbMonth.AutoSize = true;
            this.lbMonth.Location = new System.Drawing.Point(97, 70);
            this.lbMonth.Name = "lbMonth";
            this.lbMonth.Size = new System.Drawing.Size(51, 13);
            this.lbMonth.TabIndex = 15;
            this.lbMonth.Text = "Tháng (*)";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(41, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(46, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Kỳ cước";
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(411, 24);
            this.menuStrip1.TabIndex = 18;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menuToolStripMenuItem
            // 
            this.menuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xuấtDữLiệuKháchHàngToolStripMenuItem,
            this.xuấtDữLiệuHóaĐơnToolStripMenuItem});
            this.menuToolStripMenuItem.Name = "menuToolStripMenuItem";
            this.menuToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.menuToolStripMenuItem.Text = "Menu";
            // 
            // xuấtDữLiệuKháchHàngToolStripMenuItem
            // 
            this.xuấtDữLiệuKháchHàngToolStripMenuItem.Name = "xuấtDữLiệuKháchHàngToolStripMenuItem";
            this.xuấtDữLiệuKháchHàngToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.xuấtDữLiệuKháchHàngToolStripMenuItem.Text = "Xuất dữ liệu khách hàng";
            this.xuấtDữLiệuKháchHàngToolStripMenuItem.Click += new System.EventHandler(this.xuấtDữLiệuKháchHàngToolStripMenuItem_Click);
            // 
            // xuấtDữLiệuHóaĐơnToolStripMenuItem
            // 
            this.xuấtDữLiệuHóaĐơnToolStripMenuItem.Name = "xuấtDữLiệuHóaĐơnToolStripMenuItem";
            this.xuấtDữLiệuHóaĐơnToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.xuấtDữLiệuHóaĐơnToolStripMenuItem.Text = "Xuất dữ liệu hóa đơn";
            this.xuấtDữLiệuHóaĐơnToolStripMenuItem.Click += new System.EventHandler(this.xuấtDữLiệuHóaĐơnToolStripMenuItem_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(135, 33);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(49, 13);
            this.labelTitle.TabIndex = 19;
            this.labelTitle.Text = "labelTitle";
            // 
            // labelMenu
            // 
            this.labelMenu.AutoSize = true;
            this.labelMenu.Location = new System.Drawing.Point(16, 32);
            this.labelMenu.Name = "labelMenu";
            this.labelMenu.Size = new System.Drawing.Size(0, 13);
            this.labelMenu.TabIndex = 20;
            this.labelMenu.Visible = false;
            // 
            // labelFkey
            // 
            this.labelFkey.AutoSize = true;
            this.labelFkey.Location = new System.Drawing.Point(3, 156);
            this.labelFkey.Name = "labelFkey";
            this.labelFkey.Size = new System.Drawing.Size(69, 13);
            this.labelFkey.TabIndex = 24;
            this.labelFkey.Text = "File Fkey hủy";
            this.labelFkey.Visible = false;
            // 
            // buttonFkey
            // 
            this.buttonFkey.Location = new System.Drawing.Point(353, 151);
            this.buttonFkey.Name = "buttonFkey";
            this.buttonFkey.Size = new System.Drawing.Size(43, 23);
            this.buttonFkey.TabIndex = 26;
            this.buttonFkey.Text = "Chọn";
            this.buttonFkey.UseVisualStyleBackColor = true;
            this.buttonFkey.Visible = false;
            this.buttonFkey.Click += new System.EventHandler(this.buttonFkey_Click);
            // 
            // textBoxFkey
            // 
            this.textBoxFkey.Enabled = false;
            this.textBoxFkey.Location = new System.Drawing.Point(94, 153);
            this.textBoxFkey.Name = "textBoxFkey";
            this.textBoxFkey.Size = new System.Drawing.Size(258, 20);
            this.textBoxFkey.TabIndex = 25;
            this.textBoxFkey.Visible = false;
            // 
            // frmGetXMLFromDBF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(411, 215);
            this.Controls.Add(this.labelFkey);
            this.Controls.Add(this.buttonFkey);
            this.Controls.Add(this.textBoxFkey);
            this.Controls.Add(this.labelMenu);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbYear);
            this.Controls.Add(this.lbYear);
            this.Controls.Add(this.tbMonth);
            this.Controls.Add(this.lbMonth);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.btnReadAndSave);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGetXMLFromDBF";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "InvoiceTool";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.OpenFileDialog dlgOpenFile;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button btnReadAndSave;
        private System.Windows.Forms.Button btnSelect;
        /// <summary>
        /// No item is preselected, so the selection stays empty until the user picks Unicode or
        /// TCVN3.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// MaxLength caps typed length only (4 for the year, 2 for the month); it does not force
        /// digits.
        /// </summary>
        private System.Windows.Forms.TextBox tbYear;
        private System.Windows.Forms.Label lbYear;
        private System.Windows.Forms.TextBox tbMonth;
        private System.Windows.Forms.Label lbMonth;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem xuấtDữLiệuKháchHàngToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem xuấtDữLiệuHóaĐơnToolStripMenuItem;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelMenu;
        /// <summary>
        /// These three controls sit on one row between the encoding box and the convert button.
        /// </summary>
        private System.Windows.Forms.Label labelFkey;
        private System.Windows.Forms.Button buttonFkey;
        private System.Windows.Forms.TextBox textBoxFkey;

    }
}
