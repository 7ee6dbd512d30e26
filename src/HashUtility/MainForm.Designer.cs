namespace HashUtility
{
    partial class MainForm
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.Txt_Info = new System.Windows.Forms.TextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.校验文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.校验目录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.编辑ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.清除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.复制ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.模式ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.经典模式ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.校验框ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.监视剪贴板ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.比对模式ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.自定义模式ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.界面ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.置顶ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.皮肤ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保留ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保留ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.关于ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tipsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Txt_Compare = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Txt_Info
            // 
            this.Txt_Info.AllowDrop = true;
            this.Txt_Info.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.Txt_Info.Font = new System.Drawing.Font("华康楷体W5-A", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Txt_Info.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.Txt_Info.Location = new System.Drawing.Point(12, 23);
            this.Txt_Info.Multiline = true;
            this.Txt_Info.Name = "Txt_Info";
            this.Txt_Info.ReadOnly = true;
            this.Txt_Info.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.Txt_Info.Size = new System.Drawing.Size(469, 285);
            this.Txt_Info.TabIndex = 1;
            this.Txt_Info.Text = "拖拽文件到此，计算校验值";
            this.Txt_Info.TextChanged += new System.EventHandler(this.Txt_Info_TextChanged);
            this.Txt_Info.DragDrop += new System.Windows.Forms.DragEventHandler(this.Txt_Info_DragDrop);
            this.Txt_Info.DragEnter += new System.Windows.Forms.DragEventHandler(this.Txt_Info_DragEnter);
            this.Txt_Info.DoubleClick += new System.EventHandler(this.Txt_Info_DoubleClick);
            this.Txt_Info.Enter += new System.EventHandler(this.Txt_Info_Enter);
            this.Txt_Info.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Txt_Info_KeyDown);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件ToolStripMenuItem,
            this.编辑ToolStripMenuItem,
            this.模式ToolStripMenuItem,
            this.界面ToolStripMenuItem,
            this.保留ToolStripMenuItem,
            this.保留ToolStripMenuItem2,
            this.关于ToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(492, 25);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 文件ToolStripMenuItem
            // 
            this.文件ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.校验文件ToolStripMenuItem,
            this.校验目录ToolStripMenuItem,
            this.toolStripMenuItem1,
            this.退出ToolStripMenuItem});
            this.文件ToolStripMenuItem.Name = "文件ToolStripMenuItem";
            this.文件ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.文件ToolStripMenuItem.Text = "文件";
            // 
            // 校验文件ToolStripMenuItem
            // 
            this.校验文件ToolStripMenuItem.Name = "校验文件ToolStripMenuItem";
            this.校验文件ToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.校验文件ToolStripMenuItem.Text = "校验文件...";
            this.校验文件ToolStripMenuItem.Click += new System.EventHandler(this.校验文件ToolStripMenuItem_Click);
            // 
            // 校验目录ToolStripMenuItem
            // 
            this.校验目录ToolStripMenuItem.Name = "校验目录ToolStripMenuItem";
            this.校验目录ToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.校验目录ToolStripMenuItem.Text = "校验目录...";
            this.校验目录ToolStripMenuItem.Click += new System.EventHandler(this.校验目录ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(130, 6);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.退出ToolStripMenuItem.Text = "退出";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // 编辑ToolStripMenuItem
            // 
            this.编辑ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.清除ToolStripMenuItem,
            this.复制ToolStripMenuItem,
            this.保存ToolStripMenuItem});
            this.编辑ToolStripMenuItem.Name = "编辑ToolStripMenuItem";
            this.编辑ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.编辑ToolStripMenuItem.Text = "编辑";
            // 
            // 清除ToolStripMenuItem
            // 
            this.清除ToolStripMenuItem.Name = "清除ToolStripMenuItem";
            this.清除ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.清除ToolStripMenuItem.Text = "清除";
            this.清除ToolStripMenuItem.Click += new System.EventHandler(this.清除ToolStripMenuItem_Click);
            // 
            // 复制ToolStripMenuItem
            // 
            this.复制ToolStripMenuItem.Enabled = false;
            this.复制ToolStripMenuItem.Name = "复制ToolStripMenuItem";
            this.复制ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.复制ToolStripMenuItem.Text = "复制";
            this.复制ToolStripMenuItem.Click += new System.EventHandler(this.复制ToolStripMenuItem_Click);
            // 
            // 保存ToolStripMenuItem
            // 
            this.保存ToolStripMenuItem.Enabled = false;
            this.保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
            this.保存ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.保存ToolStripMenuItem.Text = "保存";
            this.保存ToolStripMenuItem.Click += new System.EventHandler(this.保存ToolStripMenuItem_Click);
            // 
            // 模式ToolStripMenuItem
            // 
            this.模式ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.经典模式ToolStripMenuItem,
            this.比对模式ToolStripMenuItem,
            this.自定义模式ToolStripMenuItem});
            this.模式ToolStripMenuItem.Name = "模式ToolStripMenuItem";
            this.模式ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.模式ToolStripMenuItem.Text = "模式";
            // 
            // 经典模式ToolStripMenuItem
            // 
            this.经典模式ToolStripMenuItem.Checked = true;
            this.经典模式ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.经典模式ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.校验框ToolStripMenuItem,
            this.监视剪贴板ToolStripMenuItem});
            this.经典模式ToolStripMenuItem.Name = "经典模式ToolStripMenuItem";
            this.经典模式ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.经典模式ToolStripMenuItem.Text = "经典模式";
            this.经典模式ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.经典模式ToolStripMenuItem_CheckedChanged);
            this.经典模式ToolStripMenuItem.Click += new System.EventHandler(this.经典模式ToolStripMenuItem_Click);
            // 
            // 校验框ToolStripMenuItem
            // 
            this.校验框ToolStripMenuItem.Checked = true;
            this.校验框ToolStripMenuItem.CheckOnClick = true;
            this.校验框ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.校验框ToolStripMenuItem.Name = "校验框ToolStripMenuItem";
            this.校验框ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.校验框ToolStripMenuItem.Text = "校验框";
            this.校验框ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.校验框ToolStripMenuItem_CheckedChanged);
            // 
            // 监视剪贴板ToolStripMenuItem
            // 
            this.监视剪贴板ToolStripMenuItem.CheckOnClick = true;
            this.监视剪贴板ToolStripMenuItem.Name = "监视剪贴板ToolStripMenuItem";
            this.监视剪贴板ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.监视剪贴板ToolStripMenuItem.Text = "监视剪贴板";
            this.监视剪贴板ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.监视剪贴板ToolStripMenuItem_CheckedChanged);
            // 
            // 比对模式ToolStripMenuItem
            // 
            this.比对模式ToolStripMenuItem.Name = "比对模式ToolStripMenuItem";
            this.比对模式ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.比对模式ToolStripMenuItem.Text = "比对模式";
            this.比对模式ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.比对模式ToolStripMenuItem_CheckedChanged);
            this.比对模式ToolStripMenuItem.Click += new System.EventHandler(this.比对模式ToolStripMenuItem_Click);
            // 
            // 自定义模式ToolStripMenuItem
            // 
            this.自定义模式ToolStripMenuItem.Name = "自定义模式ToolStripMenuItem";
            this.自定义模式ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.自定义模式ToolStripMenuItem.Text = "自定义模式";
            this.自定义模式ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.自定义模式ToolStripMenuItem_CheckedChanged);
            this.自定义模式ToolStripMenuItem.Click += new System.EventHandler(this.自定义模式ToolStripMenuItem_Click);
            // 
            // 界面ToolStripMenuItem
            // 
            this.界面ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.置顶ToolStripMenuItem,
            this.皮肤ToolStripMenuItem});
            this.界面ToolStripMenuItem.Name = "界面ToolStripMenuItem";
            this.界面ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.界面ToolStripMenuItem.Text = "界面";
            // 
            // 置顶ToolStripMenuItem
            // 
            this.置顶ToolStripMenuItem.CheckOnClick = true;
            this.置顶ToolStripMenuItem.Name = "置顶ToolStripMenuItem";
            this.置顶ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.置顶ToolStripMenuItem.Text = "置顶";
            this.置顶ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.置顶ToolStripMenuItem_CheckedChanged);
            // 
            // 皮肤ToolStripMenuItem
            // 
            this.皮肤ToolStripMenuItem.Enabled = false;
            this.皮肤ToolStripMenuItem.Name = "皮肤ToolStripMenuItem";
            this.皮肤ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.皮肤ToolStripMenuItem.Text = "皮肤";
            // 
            // 保留ToolStripMenuItem
            // 
            this.保留ToolStripMenuItem.Enabled = false;
            this.保留ToolStripMenuItem.Name = "保留ToolStripMenuItem";
            this.保留ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.保留ToolStripMenuItem.Text = "保留";
            // 
            // 保留ToolStripMenuItem2
            // 
            this.保留ToolStripMenuItem2.Enabled = false;
            this.保留ToolStripMenuItem2.Name = "保留ToolStripMenuItem2";
            this.保留ToolStripMenuItem2.Size = new System.Drawing.Size(44, 21);
            this.保留ToolStripMenuItem2.Text = "保留";
            // 
            // 关于ToolStripMenuItem
            // 
            this.关于ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tipsToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.关于ToolStripMenuItem.Name = "关于ToolStripMenuItem";
            this.关于ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.关于ToolStripMenuItem.Text = "关于";
            // 
            // tipsToolStripMenuItem
            // 
            this.tipsToolStripMenuItem.Name = "tipsToolStripMenuItem";
            this.tipsToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.tipsToolStripMenuItem.Text = "小贴士...";
            this.tipsToolStripMenuItem.Click += new System.EventHandler(this.tipsToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.aboutToolStripMenuItem.Text = "本软件...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(232)))), ((int)(((byte)(207)))));
            this.panel1.Controls.Add(this.Txt_Compare);
            this.panel1.Controls.Add(this.Txt_Info);
            this.panel1.Location = new System.Drawing.Point(0, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(492, 322);
            this.panel1.TabIndex = 4;
            // 
            // Txt_Compare
            // 
            this.Txt_Compare.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.Txt_Compare.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.Txt_Compare.Location = new System.Drawing.Point(12, 2);
            this.Txt_Compare.MaxLength = 666;
            this.Txt_Compare.Name = "Txt_Compare";
            this.Txt_Compare.Size = new System.Drawing.Size(469, 21);
            this.Txt_Compare.TabIndex = 2;
            this.Txt_Compare.Text = "请输入校验码......";
            this.Txt_Compare.WordWrap = false;
            this.Txt_Compare.TextChanged += new System.EventHandler(this.Txt_Compare_TextChanged);
            this.Txt_Compare.VisibleChanged += new System.EventHandler(this.Txt_Compare_VisibleChanged);
            this.Txt_Compare.DoubleClick += new System.EventHandler(this.Txt_Compare_DoubleClick);
            this.Txt_Compare.Enter += new System.EventHandler(this.Txt_Compare_Enter);
            this.Txt_Compare.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Txt_Compare_KeyDown);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Multiselect = true;
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.Description = "选择校验目录...";
            this.folderBrowserDialog1.ShowNewFolderButton = false;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "校验文档.txt";
            this.saveFileDialog1.Filter = "文本文档(*.txt)|*.txt|所有文件(*.*)|*.*";
            this.saveFileDialog1.InitialDirectory = "C:\\Users\\用户名\\Desktop";
            this.saveFileDialog1.Title = "保存为...";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(492, 350);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Opacity = 0.99D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "文件校验实用工具 v1.0.0.0 『吾爱专版』";
            this.TransparencyKey = System.Drawing.Color.Maroon;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TextBox Txt_Info;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 文件ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 编辑ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 模式ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 界面ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 保留ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 保留ToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem 关于ToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripMenuItem 置顶ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 清除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 复制ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 保存ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 校验文件ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 校验目录ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ToolStripMenuItem 经典模式ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 比对模式ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 自定义模式ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tipsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 皮肤ToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem 校验框ToolStripMenuItem;
        private System.Windows.Forms.TextBox Txt_Compare;
        private System.Windows.Forms.ToolStripMenuItem 退出ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 监视剪贴板ToolStripMenuItem;
    }
}
