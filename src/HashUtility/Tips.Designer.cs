namespace HashUtility
{
    partial class Tips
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
            this.Lbl_Tips = new System.Windows.Forms.Label();
            this.Btn_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Lbl_Tips
            // 
            this.Lbl_Tips.Location = new System.Drawing.Point(12, 12);
            this.Lbl_Tips.Name = "Lbl_Tips";
            this.Lbl_Tips.Size = new System.Drawing.Size(330, 110);
            this.Lbl_Tips.TabIndex = 0;
            this.Lbl_Tips.Text = "1. 拖拽文件或目录到文本区即可计算校验值。\r\n" +
                "2. 目录中的文件少于30个、每个小于20MB时才会校验。\r\n" +
                "3. 在校验框中输入校验码后按回车，查找匹配的文件。\r\n" +
                "4. 双击文本区清除全部内容。\r\n" +
                "5. 选中文本区中的文字后按回车，复制到剪贴板。\r\n" +
                "6. 经典模式下可勾选“监视剪贴板”，复制的校验码自动比对。";
            // 
            // Btn_OK
            // 
            this.Btn_OK.Location = new System.Drawing.Point(267, 130);
            this.Btn_OK.Name = "Btn_OK";
            this.Btn_OK.Size = new System.Drawing.Size(75, 23);
            this.Btn_OK.TabIndex = 1;
            this.Btn_OK.Text = "确定";
            this.Btn_OK.Click += new System.EventHandler(this.Btn_OK_Click);
            // 
            // Tips
            // 
            this.AcceptButton = this.Btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(354, 165);
            this.Controls.Add(this.Btn_OK);
            this.Controls.Add(this.Lbl_Tips);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Tips";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "小贴士";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label Lbl_Tips;
        private System.Windows.Forms.Button Btn_OK;
    }
}
