namespace HashUtility
{
    partial class MinorForm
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

        private void InitializeComponent()
        {
            this.Txt_File1 = new System.Windows.Forms.TextBox();
            this.Txt_File2 = new System.Windows.Forms.TextBox();
            this.Btn_File1 = new System.Windows.Forms.Button();
            this.Btn_File2 = new System.Windows.Forms.Button();
            this.Txt_Result = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // Txt_File1
            // 
            this.Txt_File1.AllowDrop = true;
            this.Txt_File1.Location = new System.Drawing.Point(12, 8);
            this.Txt_File1.Name = "Txt_File1";
            this.Txt_File1.ReadOnly = true;
            this.Txt_File1.Size = new System.Drawing.Size(380, 21);
            this.Txt_File1.TabIndex = 0;
            this.Txt_File1.DragDrop += new System.Windows.Forms.DragEventHandler(this.Txt_File_DragDrop);
            this.Txt_File1.DragEnter += new System.Windows.Forms.DragEventHandler(this.Txt_File_DragEnter);
            // 
            // Txt_File2
            // 
            this.Txt_File2.AllowDrop = true;
            this.Txt_File2.Location = new System.Drawing.Point(12, 36);
            this.Txt_File2.Name = "Txt_File2";
            this.Txt_File2.ReadOnly = true;
            this.Txt_File2.Size = new System.Drawing.Size(380, 21);
            this.Txt_File2.TabIndex = 2;
            this.Txt_File2.DragDrop += new System.Windows.Forms.DragEventHandler(this.Txt_File_DragDrop);
            this.Txt_File2.DragEnter += new System.Windows.Forms.DragEventHandler(this.Txt_File_DragEnter);
            // 
            // Btn_File1
            // 
            this.Btn_File1.Location = new System.Drawing.Point(398, 6);
            this.Btn_File1.Name = "Btn_File1";
            this.Btn_File1.Size = new System.Drawing.Size(83, 23);
            this.Btn_File1.TabIndex = 1;
            this.Btn_File1.Text = "文件1...";
            this.Btn_File1.Click += new System.EventHandler(this.Btn_File1_Click);
            // 
            // Btn_File2
            // 
            this.Btn_File2.Location = new System.Drawing.Point(398, 34);
            this.Btn_File2.Name = "Btn_File2";
            this.Btn_File2.Size = new System.Drawing.Size(83, 23);
            this.Btn_File2.TabIndex = 3;
            this.Btn_File2.Text = "文件2...";
            this.Btn_File2.Click += new System.EventHandler(this.Btn_File2_Click);
            // 
            // Txt_Result
            // 
            this.Txt_Result.Location = new System.Drawing.Point(12, 64);
            this.Txt_Result.Multiline = true;
            this.Txt_Result.Name = "Txt_Result";
            this.Txt_Result.ReadOnly = true;
            this.Txt_Result.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.Txt_Result.Size = new System.Drawing.Size(469, 244);
            this.Txt_Result.TabIndex = 4;
            this.Txt_Result.Text = "拖拽或选择两个文件，比对是否相同";
            // 
            // MinorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(232)))), ((int)(((byte)(207)))));
            this.ClientSize = new System.Drawing.Size(492, 322);
            this.Controls.Add(this.Txt_Result);
            this.Controls.Add(this.Btn_File2);
            this.Controls.Add(this.Btn_File1);
            this.Controls.Add(this.Txt_File2);
            this.Controls.Add(this.Txt_File1);
            this.Name = "MinorForm";
            this.Text = "比对模式";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox Txt_File1;
        private System.Windows.Forms.TextBox Txt_File2;
        private System.Windows.Forms.Button Btn_File1;
        private System.Windows.Forms.Button Btn_File2;
        private System.Windows.Forms.TextBox Txt_Result;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
