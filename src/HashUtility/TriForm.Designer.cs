namespace HashUtility
{
    partial class TriForm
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
            this.Lbl_Tip = new System.Windows.Forms.Label();
            this.Lst_Algorithm = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // Lbl_Tip
            // 
            this.Lbl_Tip.AutoSize = true;
            this.Lbl_Tip.Location = new System.Drawing.Point(12, 10);
            this.Lbl_Tip.Name = "Lbl_Tip";
            this.Lbl_Tip.Size = new System.Drawing.Size(221, 12);
            this.Lbl_Tip.TabIndex = 0;
            this.Lbl_Tip.Text = "勾选经典模式中要计算的校验算法：";
            // 
            // Lst_Algorithm
            // 
            this.Lst_Algorithm.CheckOnClick = true;
            this.Lst_Algorithm.Location = new System.Drawing.Point(12, 32);
            this.Lst_Algorithm.Name = "Lst_Algorithm";
            this.Lst_Algorithm.Size = new System.Drawing.Size(200, 180);
            this.Lst_Algorithm.TabIndex = 1;
            this.Lst_Algorithm.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.Lst_Algorithm_ItemCheck);
            // 
            // TriForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(232)))), ((int)(((byte)(207)))));
            this.ClientSize = new System.Drawing.Size(492, 322);
            this.Controls.Add(this.Lst_Algorithm);
            this.Controls.Add(this.Lbl_Tip);
            this.Name = "TriForm";
            this.Text = "自定义模式";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label Lbl_Tip;
        private System.Windows.Forms.CheckedListBox Lst_Algorithm;
    }
}
