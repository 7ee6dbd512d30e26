/*
 * Runs the main window of a file checksum tool. Files dropped on the info box, picked in a dialog
 * or passed on the command line are filtered and then hashed on background threads, and the
 * results are appended to Txt_Info. Each hashing run goes through GetHash, which holds a lock on
 * LegalFiles while MyHash fills StrBuffer and starts one asynchronous delegate per name in
 * HashAlgorithmList. A check code typed into Txt_Compare, or taken from the clipboard while
 * monitoring is on, is accepted by its length against VerifyDic and then searched for in the shown
 * results by VerifyCode. The form also joins the Win32 clipboard viewer chain, embeds MiForm or
 * TriForm into panel1 for the other modes, and exports its text to the clipboard or a text file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace HashUtility
{
    public partial class MainForm : Form
    {
        //注册剪贴板
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);
        /// <summary>
        /// Takes a window out of the clipboard viewer chain; MainForm_FormClosed calls it with this
        /// form's handle and the next viewer.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool ChangeClipboardChain(IntPtr HWnd, IntPtr HWndNext);
        /// <summary>
        /// Forwards clipboard chain messages to nextClipHwnd so that viewers after this form in the
        /// chain still receive them.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr GetClipboardOwner();

        //存放当前可进行校验的文件列表
        List<string> LegalFiles = new List<string>();
        /// <summary>
        /// Win32 message sent along the viewer chain each time the clipboard content changes.
        /// </summary>
        const int WM_DRAWCLIPBOARD = 0x0308;
        /// <summary>
        /// Win32 message sent along the chain when a viewer leaves it: wParam is the leaving
        /// window, lParam the window after it.
        /// </summary>
        const int WM_CHANGECBCHAIN = 0x030D;
        //创建一个可变字符串
        StringBuilder StrBuffer = new StringBuilder(200);
        //存储校验算法的列表
        internal static List<string> HashAlgorithmList = new List<string> { "CRC32", "MD5", "SHA1", "SHA256" };
        //存放模式菜单项的列表
        List<ToolStripMenuItem> ModeList = new List<ToolStripMenuItem>();
        //txt状态信息
        string DefaultInfo = "拖拽文件到此，计算校验值";
        //其他模式使用的窗口
        internal static Form MiForm = new MinorForm();
        /// <summary>
        /// MiForm and TriForm are each created once per process, and the mode handlers re-parent
        /// the same instance into panel1 every time their mode is checked.
        /// </summary>
        internal static Form TriForm = new TriForm();
        //状态变量：表示是否监视剪贴板
        internal static bool IsMonitorClip = false;
        //剪贴板查看链中的下一个窗口
        IntPtr nextClipHwnd;
        //弹出窗口
        internal static Form AboutForm = new About();
        /// <summary>
        /// Both dialogs are single shared instances shown modally from the 关于 menu.
        /// </summary>
        internal static Form TipsForm = new Tips();
        //保存剪贴板信息,信息异常时恢复到此状态
        IDataObject ClipTemp = new DataObject();
        //校验比较的算法成员
        Dictionary<string, int> VerifyDic = new Dictionary<string, int> {
           { "CRC32",8},  {"MD2",32},  {"MD4",32},  {"MD5",32},
            {"SHA1",40},  {"SHA256",64},  {"SHA384",96},  {"SHA512",128}
        };
        //校验状态判断
        internal static bool IsChecking = false;
        //存放与处理目录的几个文件列表成员
        DirectoryInfo di;
        /// <summary>
        /// Top-level files of the directory DealDir read last; subdirectories are not searched.
        /// </summary>
        FileInfo[] fiList;
        /// <summary>
        /// Menu items that are enabled and disabled together when classic mode is switched on or
        /// off.
        /// </summary>
        List<ToolStripMenuItem> DealMenu = new List<ToolStripMenuItem>();
        /// <summary>
        /// Paths collected by ImpFiles from a drop or from the command-line arguments;
        /// Txt_Info_DragDrop clears it before each drop.
        /// </summary>
        List<string> outFiles = new List<string>();
        FileInfo fi;
        string[] importFiles;
        string[] args;
        //校验时的正则表达式
        string pattern = @"[0-9a-zA-Z]{8,}";
        /// <summary>
        /// VerifyCode stores its regex matches and search positions in these fields rather than in
        /// locals.
        /// </summary>
        MatchCollection verif;
        int verifIndex, searchIndex, headerIndex, tailIndex;
        /// <summary>
        /// 校验目录ToolStripMenuItem_Click assigns a new list here for every directory run.
        /// </summary>
        List<string> outf = new List<string>();
        //设置窗口模式：1表示非经典窗口界面
        internal static int FormCode = 0;

        /// <summary>
        /// Used when there are no command-line arguments; args stays null and MainForm_Shown skips
        /// importing.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            //不对所创建的控件进行线程的检查
            //在主线程ID与控件所在线程ID不属于一个的时候会引发异常
            CheckForIllegalCrossThreadCalls = false;
        }
        /// <summary>
        /// Keeps the command-line arguments so that MainForm_Shown can hash them once the window is
        /// on screen.
        /// </summary>
        public MainForm(string[] args)
        {
            InitializeComponent();
            //不对所创建的控件进行线程的检查
            //在主线程ID与控件所在线程ID不属于一个的时候会引发异常
            CheckForIllegalCrossThreadCalls = false;
            // Read only in MainForm_Shown, where it is handed to ImpFiles as importFiles.
            this.args = args;
        }

        /// <summary>
        /// Runs once the window handle exists, which SetClipboardViewer needs at the end of this
        /// method. The handle that call returns is the previous first viewer, and it becomes
        /// nextClipHwnd.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            //设置菜单栏
            //此处表示当菜单栏为显示且弹出菜单为不可见状态下自动弹出下拉菜单
            menuStrip1.Items[0].MouseHover += new EventHandler(MainForm_MouseHover);
            //Add XXXMenu to the list
            ModeList.Add(经典模式ToolStripMenuItem);
            ModeList.Add(比对模式ToolStripMenuItem);
            ModeList.Add(自定义模式ToolStripMenuItem);

            // DealMenu feeds the two loops in 经典模式ToolStripMenuItem_CheckedChanged; the order of
            // the items does not matter there.
            DealMenu.Add(校验文件ToolStripMenuItem);
            DealMenu.Add(校验目录ToolStripMenuItem);
            DealMenu.Add(清除ToolStripMenuItem);
            DealMenu.Add(复制ToolStripMenuItem);
            DealMenu.Add(保存ToolStripMenuItem);
            //注册为剪贴板查看器
            nextClipHwnd = SetClipboardViewer(this.Handle);
        }

        //该方法不可作为事件使用，只可重写
        protected override void WndProc(ref Message m)
        {
            // Both clipboard messages return without calling base.WndProc. Every other message
            // goes to the default handling.
            switch (m.Msg)
            {
                case WM_DRAWCLIPBOARD:
                    // Forwarding comes first, so the rest of the chain is notified even when the
                    // monitoring code below throws or does nothing.
                    SendMessage(nextClipHwnd, m.Msg, m.WParam, m.LParam);
                    if (IsMonitorClip)
                    {
                        // WndProc runs on the UI thread, so the clipboard can be read here
                        // directly.
                        IDataObject iDataObject = Clipboard.GetDataObject();
                        // The non-short-circuit | evaluates both checks, but the text itself is
                        // always read in the Text format.
                        if (iDataObject.GetDataPresent(DataFormats.Text) | iDataObject.GetDataPresent(DataFormats.OemText))
                        {
                            string cliptxt = (string)iDataObject.GetData(DataFormats.Text);
                            string matchStr = string.Empty;
                            //剪贴板内容发生改变时接收，然后判断信息是否合法，合法则交给处理
                            if (!IsChecking && IsLegalCheckCode(cliptxt, ref matchStr) > -1)
                            {
                                // Txt_Compare is set on the UI thread, and VerifyCode then runs on
                                // a background thread; VerifyCode sets IsChecking at its start,
                                // which holds off further clipboard checks.
                                Txt_Compare.Text = matchStr;
                                new Thread(() => VerifyCode()) { IsBackground = true }.Start();
                            }
                        }
                    }
                    // The message is fully handled here, including the forwarding to the next
                    // viewer.
                    return;
                case WM_CHANGECBCHAIN:
                    // A viewer leaves the chain: if it is the next one, the viewer after it becomes
                    // the next one; otherwise the message goes on down the chain.
                    if (m.WParam == nextClipHwnd)
                        nextClipHwnd = m.LParam;
                    else
                        SendMessage(nextClipHwnd, m.Msg, m.WParam, m.LParam);
                    return;
            }
            base.WndProc(ref m);
        }

        #region MenuStrip
        /// <summary>
        /// Attached only to the first top-level menu item in MainForm_Load, so hovering over 文件
        /// opens its drop-down without a click.
        /// </summary>
        void MainForm_MouseHover(object sender, EventArgs e)
        {
            if (sender is ToolStripDropDownItem)
            {
                ToolStripDropDownItem item = sender as ToolStripDropDownItem;
                if (item.HasDropDownItems && !item.DropDown.Visible)
                    item.ShowDropDown();
            }
        }
        #endregion

        #region Info Textbox
        //验证文件拖放是否合法：设置拖放状态为可拖放
        private void Txt_Info_DragEnter(object sender, DragEventArgs e)
        {
            // Link is the effect accepted for file drops; any other data is refused, and then
            // DragDrop does not fire.
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Link;
                    //清除默认提示信息
                    if (string.Equals(Txt_Info.Text, DefaultInfo))
                        Txt_Info.Text = "";
                    //移动光标至文末
                    SetCursor(Txt_Info);
                }
                else
                    e.Effect = DragDropEffects.None;
            }
            catch (Exception ax)
            {
                Console.WriteLine(ax);
                throw;
            }
        }

        //验证文件拖放是否成功：扔下文件，事件触发
        private void Txt_Info_DragDrop(object sender, DragEventArgs e)
        {
            // outFiles is shared with the hashing thread that ImpFiles starts, so a new drop
            // empties the same list object.
            outFiles.Clear();
            try
            {
                //获取文件名
                importFiles = e.Data.GetData(DataFormats.FileDrop, false) as string[];
                ImpFiles();
            }
            catch (Exception)
            { }
        }

        //双击文本框值，清除基本全部的文本框内容
        private void Txt_Info_DoubleClick(object sender, EventArgs e)
        {
            // Under 1000 characters the text is removed one character per assignment, and each
            // assignment raises TextChanged; longer text is cleared at once. Both paths end with
            // an empty box.
            if (Txt_Info.TextLength < 1000)
                while (Txt_Info.TextLength > 0)
                    Txt_Info.Text = Txt_Info.Text.Substring(0, Txt_Info.TextLength - 1);
            else
                Txt_Info.Text = "";
        }

        //移动光标至文末
        public void SetCursor(TextBox value)
        {
            // Placing a zero-length selection at TextLength puts the caret after the last
            // character, and ScrollToCaret brings it into view.
            value.Select(value.TextLength, 0);
            value.ScrollToCaret();
        }

        //在显示文件校验之前显示提示信息
        void ShowTip()
        {
            // Clears the placeholder or an empty box, then writes the separator line that starts
            // every new block of output.
            if (string.Equals(Txt_Info.Text, DefaultInfo) || string.Equals(Txt_Info.Text, ""))
                Txt_Info.Text = "";
            Txt_Info.Text += ">>>>>>>>>>>>>>>>>>>>>>>>>>\r\n";
        }

        /// <summary>
        /// Every write to Txt_Info from a hashing or checking thread comes through here. IsTip
        /// false appends without a separator, which MyHash uses for its "*" progress marks.
        /// </summary>
        void ShowInfo(string value, bool IsTip = true)
        {
            InvokeUi(() =>
            {
                SetCursor(Txt_Info);
                if (IsTip)
                    ShowTip();
                Txt_Info.Text += value;
                SetCursor(Txt_Info);
            });
        }

        //处理用户选择的目录:存放目录、输出目录
        bool DealDir(string dirpath, List<string> goodFile)
        {
            // Returns true when at least one file was added to goodFile. A directory with no
            // files, or with 30 or more, adds nothing.
            int count = 0;
            try
            {
                if (!Directory.Exists(dirpath))
                    return false;
                di = new DirectoryInfo(dirpath);
                fiList = di.GetFiles();
                // The size test uses integer division: a file of 20971519 bytes gives 19 and is
                // kept, while one of 20971520 bytes gives 20 and is skipped.
                if (fiList.Length != 0 && fiList.Length < 30)
                {
                    foreach (FileInfo fi in fiList)
                        if (fi.Length / 1024 / 1024 < 20)
                        {
                            goodFile.Add(fi.FullName);
                            count++;
                        }
                }
                if (count > 0)
                    return true;
                return false;
            }
            catch (Exception ax)
            {
                Console.WriteLine(ax);
                return false;
            }
        }
        #endregion

        //多线程校验文件,单线程循环也可
        void MyHash(int delayTime = 150)
        {
            // delayTime is the polling interval in milliseconds while MyHash waits for each hash
            // result. Output is collected in StrBuffer and written to Txt_Info in a single step at
            // the end.
            try
            {

                //文件版本信息
                string version;
                // With nothing to hash, the method returns at once, and the finally block still
                // adds its newline and clears the shared state.
                if (LegalFiles.Count == 0)
                    return;

                InvokeUi(ShowTip);
                //循环对所有合法文件进行校验
                foreach (string path in LegalFiles)
                {
                    // Every file, including a skipped one, starts with "\r\n". The Remove(0, 2)
                    // after the loop therefore always drops exactly that first newline.
                    StrBuffer.Append("\r\n");
                    // The file is checked again here because it may have been deleted or locked
                    // since it was queued.
                    if (!File.Exists(path) || tool.Instance.IsFileInUse(path))
                    {
                        StrBuffer.AppendFormat("{0}不存在或被占用，无法校验\r\n", path);
                        continue;
                    }
                    FileInfo file = new FileInfo(path);

                    //显示文件的原始信息
                    StrBuffer.AppendFormat("文件:{0}\r\n", path);
                    // Example: a length of 1572864 bytes is shown as "1572864字节,1.500MB".
                    StrBuffer.AppendFormat("大小:{0}字节,{1:N3}MB\r\n", file.Length, file.Length / 1024.0 / 1024);
                    //显示文件的版本信息
                    version = FileVersionInfo.GetVersionInfo(path).ProductVersion;
                    // A file without product version information shows no 文件版本 line.
                    if (version != null && version != "")
                        StrBuffer.AppendFormat("文件版本:{0}\r\n", version.Trim());
                    StrBuffer.AppendFormat("修改时间:{0}\r\n", file.LastWriteTime.ToString("yyyy年MM月dd日,HH:mm:ss"));

                    //异步多线程执行Hash算法函数
                    GoHash[] HashFun = new GoHash[HashAlgorithmList.Count];
                    // HashFun and HashArs are parallel arrays, indexed in the same order as
                    // HashAlgorithmList, so result i belongs to algorithm i.
                    IAsyncResult[] HashArs = new IAsyncResult[HashAlgorithmList.Count];
                    //将每个算法委托至线程池执行
                    int i = 0;
                    foreach (string hashname in HashAlgorithmList)
                    {
                        HashFun[i] = new GoHash(tool.Instance.execHash);
                        // BeginInvoke runs each algorithm on the thread pool, so all algorithms
                        // for one file hash at the same time, and the files are processed one
                        // after another.
                        HashArs[i] = HashFun[i].BeginInvoke(path, hashname, null, null);
                        i++;
                    }
                    //获取各个异步执行的结果
                    i = 0;
                    foreach (string hashname in HashAlgorithmList)
                    {
                        // Each wait of delayTime appends one "*" to Txt_Info as a progress mark.
                        // Results are collected in list order, so a slow first algorithm delays
                        // the later ones even when they are already done.
                        while (!HashArs[i].IsCompleted)
                        {
                            //等待异步执行完成的函数结果
                            Thread.Sleep(delayTime);
                            ShowInfo("*", false);
                        }
                        //结果显示
                        StrBuffer.AppendFormat("{0}:{1}\r\n", hashname, HashFun[i].EndInvoke(HashArs[i]));
                        // EndInvoke returns the hash text or rethrows an exception from execHash,
                        // which the catch below reports in a message box.
                        i++;
                    }
                }
                //去掉开头多余的换行
                StrBuffer.Remove(0, 2);
                // Replace strips every "*" from the box, which removes the progress marks, before
                // the collected report is appended.
                InvokeUi(() =>
                {
                    Txt_Info.Text = Txt_Info.Text.Replace("*", "");
                    Txt_Info.Text += StrBuffer.ToString();
                });
            }
            catch (Exception ax)
            {
                MessageBox.Show(string.Format("发生问题，请稍后重试！\r\n错误原因：{0}", ax.Message + ax.GetType()));
            }
            finally
            {
                //视觉一致性处理
                InvokeUi(() =>
                {
                    Txt_Info.Text += "\r\n";
                    SetCursor(Txt_Info);
                });
                //每次处理完成后清空本次的记录
                LegalFiles.Clear();
                // Both are cleared inside the lock GetHash holds, so the next waiting run starts
                // with an empty list and buffer, even after an exception.
                StrBuffer.Remove(0, StrBuffer.Length);
            }
        }

        //校验线程中修改文本框时交给界面线程执行：Mono的文本框不是线程安全的
        void InvokeUi(Action action)
        {
            // Invoke is synchronous: the calling thread waits until the UI thread has run the
            // action.
            if (InvokeRequired)
                Invoke(action);
            else
                action();
        }

        //异步通知得到校验值
        void GetHash(List<string> files)
        {
            // Paths that no longer exist are dropped before hashing. Threads started by several
            // drops or menu picks wait on the same lock and run one after another.
            try
            {
                //各校验线程共用LegalFiles与StrBuffer，逐个进行
                lock (LegalFiles)
                {
                    // The lock covers both the filling of LegalFiles and the whole of MyHash, so
                    // one run cannot add files to another run's list.
                    foreach (string path in files)
                        if (File.Exists(path))
                            LegalFiles.Add(path);
                    MyHash();
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Same steps as the list overload, for the path array returned by
        /// openFileDialog1.FileNames.
        /// </summary>
        void GetHash(string[] files)
        {
            try
            {
                //各校验线程共用LegalFiles与StrBuffer，逐个进行
                lock (LegalFiles)
                {
                    foreach (string path in files)
                        if (File.Exists(path))
                            LegalFiles.Add(path);
                    MyHash();
                }
            }
            catch
            { }
        }

        //激活某个列表中的菜单项，注意菜单子项的位置
        void EnableMode(ToolStripMenuItem tsmi)
        {
            // Each mode item is compared by Name, so exactly one stays checked, and every change
            // of Checked raises that item's CheckedChanged handler.
            foreach (ToolStripMenuItem mode in ModeList)
                mode.Checked = mode.Name == tsmi.Name;
            // The classic-mode handler has just changed 校验框's Enabled state, so the visibility of
            // Txt_Compare is worked out again.
            校验框ToolStripMenuItem_CheckedChanged(null, null);
        }

        #region Save file
        /// <summary>
        /// Builds the export text: a header with the product name without ".exe", the version and
        /// the current time, then the Txt_Info text unless FormCode is 1, then a closing marker.
        /// </summary>
        string SaveDoc()
        {
            //存档文件头部信息
            string Buffer = string.Format("{0}-{1}\r\n校验信息存档\r\n{2}\r\n<<<<<<<<<<<<T·C>>>>>>>>>>>>\r\n\r\n",
                Application.ProductName.Replace(".exe", ""), Application.ProductVersion, DateTime.Now.ToString("yyyy年MM月dd日,HH:mm:ss"));
            // Case 1 leaves the body empty; any other value, including the default 0, appends
            // Txt_Info.
            switch (FormCode)
            {
                case 1: break;//非窗口proc界面
                default: Buffer += Txt_Info.Text; break;//窗口proc
            }
            return Buffer + "<<<<<<<<<<<<T·C>>>>>>>>>>>>\r\n";
        }
        #endregion

        #region 文件校验菜单栏
        /// <summary>
        /// importFiles may contain both files and directories. A directory adds its eligible
        /// top-level files through DealDir, and a file is added only if it exists.
        /// </summary>
        void ImpFiles()
        {
            // A path that is neither an existing file nor a directory is skipped without any
            // message.
            for (int i = 0; i < importFiles.Length; i++)
            {
                //获取一个文件的信息
                fi = new FileInfo(importFiles[i]);
                //判断是否为目录
                if ((fi.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                    //目录合法性检查及文件存储
                    DealDir(fi.FullName, outFiles);
                //文件合法性检查及文件存储
                else if (fi.Exists) outFiles.Add(fi.FullName);
            }
            //如果为零则弹出错误提示信息
            if (outFiles.Count == 0)
            {
                // This runs on the calling thread: the UI thread for a drop or for the
                // command-line arguments.
                ShowTip();
                Txt_Info.Text += "合法文件为零个\r\n\r\n";
                SetCursor(Txt_Info);
                return;
            }

            //开启文件校验的线程
            new Thread(() =>
            {
                // The box is disabled while hashing, so no new drop starts on it until the run has
                // finished.
                InvokeUi(() => Txt_Info.Enabled = false);
                GetHash(outFiles);
                InvokeUi(() => Txt_Info.Enabled = true);
            })
            { IsBackground = true }.Start();

        }
        #endregion

        //查找第一个长度合法的校验码，返回其序号
        int IsLegalCheckCode(string value)
        {
            // Returns the index, among all regex matches, of the first match whose length equals
            // one of the VerifyDic values. Example: in "ver1234567 ABCDEF01" the first match has
            // 10 characters, which is not a listed length, and the second has 8, which is, so the
            // result is 1.
            if (!Regex.IsMatch(value, pattern))
                return -1;
            MatchCollection c = Regex.Matches(value, pattern);

            // Only the lengths in VerifyDic matter here; the algorithm names are not used.
            for (int i = 0; i < c.Count; i++)
                if (VerifyDic.ContainsValue(c[i].Length))
                    return i;
            return -1;
        }
        //上述方法重载，当返回-1不合法时，返回值为String.empty(),解决字符串未初始化
        int IsLegalCheckCode(string value, ref string checkCode)
        {
            // checkCode is set to empty first, so callers get an empty string when the result is
            // -1.
            checkCode = String.Empty;
            if (!Regex.IsMatch(value, pattern))
                return -1;
            MatchCollection c = Regex.Matches(value, pattern);

            for (int i = 0; i < c.Count; i++)
                if (VerifyDic.ContainsValue(c[i].Length))
                {
                    checkCode = c[i].ToString();
                    return i;
                }
            return -1;
        }

        /// <summary>
        /// Runs on the UI thread from the Enter key and on a background thread from the clipboard
        /// path. It reports through message boxes and through ShowInfo.
        /// </summary>
        void VerifyCode()
        {
            try
            {
                // WndProc reads this flag to skip a clipboard check while one is running; the
                // finally block resets it on every return.
                IsChecking = true;
                // The placeholder text is not empty, so an untouched box gets past this test and
                // is judged by the regex checks below.
                if (Txt_Compare.Text == string.Empty || Txt_Info.Text == string.Empty)
                {
                    ShowInfo("无效:校验文件|校验框为空！\r\n");
                    return;
                }
                //检查校验码合法性
                int sig = IsLegalCheckCode(Txt_Compare.Text);
                // -1 means no 8-or-more-character run in the box has one of the hash lengths in
                // VerifyDic.
                if (sig == -1)
                {
                    MessageBox.Show("校验码无效！");
                    ShowInfo("无效:校验框中无合法校验码！\r\n请检查校验码的内容及位数\r\n");
                    return;
                }
                //查看校验文件是否为空
                if (!Regex.IsMatch(Txt_Info.Text, pattern))
                {
                    ShowInfo("无效:校验文件为空！\r\n");
                    return;
                }
                //匹配部分
                verif = Regex.Matches(Txt_Compare.Text, pattern);
                //查找距离最近的校验码位置
                verifIndex = Txt_Info.Text.LastIndexOf(":" + verif[sig]);
                // The search window is at most the 500 characters before the last ":code"
                // occurrence. Example: verifIndex 1200 gives searchIndex 700, and the text from
                // 700 to 1200 is searched for the nearest "文件:" header.
                searchIndex = verifIndex > 500 ? verifIndex - 500 : 0;
                if (verifIndex >= 0)
                {
                    //校验文件中查找最近的关键字
                    headerIndex = Txt_Info.Text.Substring(searchIndex, verifIndex - searchIndex).LastIndexOf("文件:");
                    // headerIndex counts from searchIndex, which is why it is added to searchIndex
                    // when the absolute position is needed.
                    if (headerIndex >= 0)
                    {
                        //查看这两个关键字直接是否能确定是同一个文件
                        tailIndex = Txt_Info.Text.Substring(searchIndex + headerIndex).IndexOf("大小:");
                        // tailIndex counts from the start of "文件:". Example: for
                        // "文件:C:\a.txt\r\n大小:", tailIndex is 13; the path starts 3 characters in
                        // and is 13 - 5 = 8 characters long, leaving out the "\r\n" before "大小:".
                        if (tailIndex >= 0)
                        {
                            MessageBox.Show("匹配");
                            ShowInfo(string.Format("已匹配！\r\n校验码-{0}\r\n匹配到的最近校验文件路径为:{1}\r\n", verif[sig],
                            Txt_Info.Text.Substring(searchIndex + headerIndex + 3, tailIndex - 5)));
                            return;
                        }
                    }
                }
                // Reached whenever the code text, a 文件 header in the window or a following 大小
                // label is not found.
                MessageBox.Show("不匹配");
                ShowInfo("未匹配！没有找到可匹配校验码的校验文件！\r\n");
            }
            catch (Exception ax)
            {
                Console.WriteLine(ax);
                throw;
            }
            finally
            {
                // The flag is reset even when the catch rethrows.
                IsChecking = false;
            }
        }
        #region Menu事件区
        //清除textbox区域文字
        private void 清除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The TextChanged handler then disables clear, copy and save, because the box is
            // empty.
            Txt_Info.Text = "";
        }

        private void 校验文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The thread reads openFileDialog1.FileNames after the dialog has closed; the hashing
            // runs off the UI thread.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                new Thread(() => GetHash(openFileDialog1.FileNames)) { IsBackground = true }.Start();
        }

        private void 校验目录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                //新的列表：等待中的目录校验线程仍持有上一次所选的文件
                outf = new List<string>();
                // DealDir returns false for a missing path, an empty directory, 30 or more files,
                // or no file under 20MB.
                if (!DealDir(folderBrowserDialog1.SelectedPath, outf))
                {
                    ShowInfo("您选择的目录不合法！\r\n注意：合法目录需满足：文件数目少于30个，被校验文件小于20MB！\r\n\r\n");
                    SetCursor(Txt_Info);
                    return;
                }
                // The lambda captures the field outf, so the next directory pick assigns a new
                // list rather than clearing the one this thread will read.
                new Thread(() => GetHash(outf)) { IsBackground = true }.Start();
            }
        }
        #endregion

        #region 模式支持
        /// <summary>
        /// Clicking the mode that is already checked does nothing. Otherwise EnableMode unchecks
        /// the other two items.
        /// </summary>
        private void 经典模式ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!经典模式ToolStripMenuItem.Checked)
                EnableMode(经典模式ToolStripMenuItem);
        }

        private void 比对模式ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!比对模式ToolStripMenuItem.Checked)
                EnableMode(比对模式ToolStripMenuItem);
        }

        private void 自定义模式ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!自定义模式ToolStripMenuItem.Checked)
                EnableMode(自定义模式ToolStripMenuItem);
        }
        #endregion

        #region 存盘支持
        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The exported text is the same one that 保存 writes to a file.
            ClipTemp = tool.Instance.SendClip(SaveDoc());
            // Cancel writes the text that ClipTemp saved back to the clipboard through SendClip.
            if (MessageBox.Show("显示窗口中的文本已复制到剪切板中，本程序关闭后不会被清除！\r\n提示:点击取消可撤销复制操作", "提示信息",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                tool.Instance.SendClip(ClipTemp.GetData(DataFormats.Text) as string ?? string.Empty);
        }


        //根据显示区域进行菜单项调整
        private void Txt_Info_TextChanged(object sender, EventArgs e)
        {
            // Any non-empty text, including the placeholder, enables all three edit items.
            if (Txt_Info.Text == string.Empty)
            {
                清除ToolStripMenuItem.Enabled = false;
                复制ToolStripMenuItem.Enabled = false;
                保存ToolStripMenuItem.Enabled = false;
            }
            else
            {
                清除ToolStripMenuItem.Enabled = true;
                复制ToolStripMenuItem.Enabled = true;
                保存ToolStripMenuItem.Enabled = true;
                SetCursor(Txt_Info);
            }
        }

        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // info keeps the failure message unless every write step succeeds, and it is shown in
            // the box in both cases.
            FileStream file = null;
            StreamWriter sw = null;
            string info = "存档未能完成，请稍后重试！";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // FileMode.Create overwrites an existing file, and FileShare.None locks it for
                    // the time it is being written.
                    file = new FileStream(saveFileDialog1.FileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                    sw = new StreamWriter(file);
                    sw.Write(SaveDoc());
                    sw.Close();
                    // This is set only after Close has flushed the writer, so the success text
                    // implies that the whole export was written.
                    info = string.Format("存档成功完成！\r\n校验信息已保存为{0}.", file.Name);
                }
                catch (Exception)
                { }
                finally
                {
                    // Closing an already closed writer or stream again does nothing, so these
                    // calls are harmless after the Close in the try block.
                    if (sw != null) sw.Close();
                    if (file != null) file.Close();
                    ShowTip();
                    Txt_Info.Text += info + "\r\n\r\n";
                }
            }
        }
        #endregion

        #region 控件显示控制
        //根据模式选择修改菜单项的显示，1：显示菜单；0：不显示
        private void 经典模式ToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // The two classic-mode options can only be used while classic mode is checked.
            校验框ToolStripMenuItem.Enabled = 经典模式ToolStripMenuItem.Checked;
            监视剪贴板ToolStripMenuItem.Enabled = 经典模式ToolStripMenuItem.Checked;
            if (经典模式ToolStripMenuItem.Checked)
            {
                // Puts the two text boxes back in place of an embedded mode form.
                panel1.Controls.Clear();
                panel1.Controls.Add(Txt_Info);
                panel1.Controls.Add(Txt_Compare);
                foreach (ToolStripMenuItem work in DealMenu)
                    work.Enabled = true;
                // Enabling all of DealMenu would also enable copy and save for an empty box or the
                // placeholder, so they are turned off again here; clear stays enabled for the
                // placeholder.
                if (Txt_Info.Text == "" || Txt_Info.Text == DefaultInfo)
                {
                    复制ToolStripMenuItem.Enabled = false;
                    保存ToolStripMenuItem.Enabled = false;
                    清除ToolStripMenuItem.Enabled = !string.Equals(Txt_Info.Text, "");
                }
            }
            else
            {
                // Leaving classic mode disables hashing, clear, copy and save.
                foreach (ToolStripMenuItem work in DealMenu)
                    work.Enabled = false;
            }
        }

        //经典模式勾选值
        private void 校验框ToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // While 校验框 is disabled, which is outside classic mode, the compare box stays hidden
            // whatever its check state.
            if (校验框ToolStripMenuItem.Enabled)
            {
                if (校验框ToolStripMenuItem.Checked)
                    Txt_Compare.Visible = true;
                else
                    Txt_Compare.Visible = false;
            }
            else
                Txt_Compare.Visible = false;
        }
        #endregion

        #region Check对比区域
        private void Txt_Compare_VisibleChanged(object sender, EventArgs e)
        {

        }

        private void Txt_Compare_Enter(object sender, EventArgs e)
        {
            // Clears the prompt text the first time the box gets focus.
            if (Txt_Compare.Text == "请输入校验码......")
                Txt_Compare.Text = "";
        }

        private void Txt_Compare_TextChanged(object sender, EventArgs e)
        {
            // Assigning Text moves the caret, so its position is saved and put back after the
            // spaces are removed.
            int index = Txt_Compare.SelectionStart;
            Txt_Compare.Text = Txt_Compare.Text.Replace(" ", "");
            Txt_Compare.SelectionStart = index;
        }

        //校验码验证比较部分,分段匹配也可实现但不符合规则不能独立匹配
        private void Txt_Compare_KeyDown(object sender, KeyEventArgs e)
        {
            // VerifyCode runs on the UI thread here, so its message boxes block input until they
            // are closed.
            if (e.KeyCode == Keys.Enter)
            {
                VerifyCode();
            }
        }

        private void Txt_Compare_DoubleClick(object sender, EventArgs e)
        {
            // Empties the box with one double-click.
            Txt_Compare.Text = string.Empty;
        }

        private void 比对模式ToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // Also fires on unchecking, which is ignored; only checking the item embeds MiForm.
            if (!比对模式ToolStripMenuItem.Checked)
                return;
            //设置为非顶级窗口
            MiForm.TopLevel = false;
            //去掉窗口边框
            MiForm.FormBorderStyle = FormBorderStyle.None;
            //最大化填满面板
            MiForm.WindowState = FormWindowState.Maximized;
            // A form can be added to a control collection only when it is not top-level, which is
            // why TopLevel is set to false first.
            panel1.Controls.Clear();
            panel1.Controls.Add(MiForm);
            //显示窗口
            MiForm.Show();

        }

        private void 自定义模式ToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (!自定义模式ToolStripMenuItem.Checked)
                return;
            // Same embedding steps as for MiForm, applied to TriForm.
            TriForm.TopLevel = false;
            TriForm.FormBorderStyle = FormBorderStyle.None;
            TriForm.WindowState = FormWindowState.Maximized;
            panel1.Controls.Clear();
            panel1.Controls.Add(TriForm);
            TriForm.Show();
        }

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ends the whole process at once with exit code 0.
            Environment.Exit(0);
        }
        #endregion

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks the main window until the dialog is closed.
            AboutForm.ShowDialog();
        }

        private void tipsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TipsForm.ShowDialog();
        }

        private void Txt_Info_KeyDown(object sender, KeyEventArgs e)
        {
            //回车触发二次剪贴板支持
            if (e.KeyCode == Keys.Enter && Txt_Info.SelectedText != string.Empty)
            {
                // Enter copies the selected text straight to the clipboard, and clearing the
                // selection makes the copy visible.
                tool.Instance.SendClip(Txt_Info.SelectedText);
                Txt_Info.SelectionLength = 0;
            }
        }

        private void Txt_Info_Enter(object sender, EventArgs e)
        {
            SetCursor(Txt_Info);
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            //取消注册
            ChangeClipboardChain(this.Handle, nextClipHwnd);
            // Sends WM_CHANGECBCHAIN to the next viewer with this handle as the leaving window and
            // nextClipHwnd as the one after it.
            SendMessage(nextClipHwnd, WM_CHANGECBCHAIN, this.Handle, nextClipHwnd);
        }

        private void 监视剪贴板ToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // WndProc reads this flag on every clipboard change.
            IsMonitorClip = 监视剪贴板ToolStripMenuItem.Checked;
        }

        private void 置顶ToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // TopMost follows the check state, which changes on each click.
            TopMost = 置顶ToolStripMenuItem.Checked;
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Runs after the window is shown, so the handle exists for the UI calls ImpFiles makes
            // and for the hashing thread it starts.
            if (args != null && args.Length != 0)
            {
                importFiles = args;
                ImpFiles();
            }
        }
    }
}
