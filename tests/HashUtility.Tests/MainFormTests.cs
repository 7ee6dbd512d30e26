/*
 * Tests MainForm end to end by building it with command-line style arguments, showing it, and then
 * calling its private handlers, fields and methods by name through Ui and reflection, reading
 * results back from the Txt_Info report box. Each test instance gets its own temporary folder
 * holding abc.txt and other.txt, made in the constructor and deleted in Dispose, so every path
 * printed in a report is unique to one test. The report fills in after a call returns, so tests
 * wait for an expected file line and for the report to stop ending with an asterisk before
 * asserting. The assembly attribute runs tests one at a time because they share the clipboard,
 * Ui's static values and MainForm's static child forms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HashUtility.Tests
{
    /// <summary>
    /// Drives MainForm as Main creates it, under Mono with an X display. Digests are of the
    /// three-byte file "abc".
    /// </summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Expected digests of "abc" in the uppercase hex the report prints; the SHA1 digest
        /// appears only inline in the start-up test.
        /// </summary>
        const string Crc = "352441C2", Md5 = "900150983CD24FB0D6963F7D28E17F72", Sha256 = "BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a fresh folder named with a
        /// GUID and no two tests share files.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "hashutility-" + Guid.NewGuid().ToString("N"))).FullName;
        readonly string abc, other;
        /// <summary>
        /// Set only by Open; it stays null in tests that never open a form, which is why Dispose
        /// checks it.
        /// </summary>
        MainForm form;

        /// <summary>
        /// Ui.Answer and Ui.FileAnswer are static and some tests change them, so each test starts
        /// by setting both back to the same values.
        /// </summary>
        public MainFormTests()
        {
            abc = Write("abc.txt", "abc");
            other = Write("other.txt", "other");
            Ui.Answer = DialogResult.OK;
            Ui.FileAnswer = null;
        }

        /// <summary>
        /// The form is hidden before the folder is deleted recursively, together with everything
        /// tests added to it, including the 150 MB files.
        /// </summary>
        public void Dispose()
        {
            if (form != null)
                Ui.Run(() => form.Hide());
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Returns the full path; the name may include a subfolder, which must already exist or
        /// File.WriteAllText throws.
        /// </summary>
        string Write(string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// The arguments reach MainForm exactly as command-line arguments would, and the form is
        /// created and shown through Ui.Run.
        /// </summary>
        MainForm Open(params string[] args)
        {
            form = Ui.Run(() => { var f = new MainForm(args); f.Show(); return f; });
            // The file dialogs start in this test's small folder, as a user would go there.
            Ui.Run(() => Ui.Get<FileDialog>(form, "openFileDialog1").InitialDirectory = Ui.Get<FileDialog>(form, "saveFileDialog1").InitialDirectory = dir);
            return form;
        }

        /// <summary>
        /// Reads the report again on every use, so conditions polled by WaitFor see new text.
        /// </summary>
        string Info => Ui.Run(() => Ui.Get<TextBox>(form, "Txt_Info").Text);

        /// <summary>
        /// Menu items are found by their label plus a suffix, so Menu("复制") looks up the field
        /// "复制ToolStripMenuItem".
        /// </summary>
        ToolStripMenuItem Menu(string name) => Ui.Get<ToolStripMenuItem>(form, name + "ToolStripMenuItem");

        /// <summary>
        /// These tests treat a trailing asterisk as hashing still under way, so a report is
        /// complete only once the text is present and that marker is gone.
        /// </summary>
        void WaitForReport(string text) => Ui.WaitFor(() => Info.Contains(text) && !Info.EndsWith("*"));

        /// <summary>
        /// Sets the compare box, then calls the KeyDown handler with Enter and a null sender, as
        /// pressing Enter in the box would.
        /// </summary>
        void Compare(string code)
        {
            Ui.Run(() => Ui.Get<TextBox>(form, "Txt_Compare").Text = code);
            Ui.Call(form, "Txt_Compare_KeyDown", null, new KeyEventArgs(Keys.Enter));
        }

        [Fact]
        public void Start_HashesCommandLineFilesOnceShown()
        {
            Open(abc, other);
            // other is the last argument, so waiting for it lets the assertions on abc's earlier
            // lines see a finished report.
            WaitForReport("文件:" + other);
            // A 3-byte file prints 0.000MB because 3 / 1048576 is far below 0.0005.
            Assert.Contains("文件:" + abc + "\r\n大小:3字节,0.000MB\r\n", Info);
            Assert.Contains($"CRC32:{Crc}\r\nMD5:{Md5}\r\nSHA1:A9993E364706816ABA3E25717850C26C9CD0D89D\r\nSHA256:{Sha256}\r\n", Info);
            // Once a report exists, the copy, save and clear menus are all enabled.
            Assert.True(Menu("复制").Enabled && Menu("保存").Enabled && Menu("清除").Enabled);
        }

        [Fact]
        public void DropOfFolderAndFile_HashesEachFile_EmptyDropSaysNone()
        {
            Open();
            string sub = Directory.CreateDirectory(Path.Combine(dir, "sub")).FullName;
            // The copy holds the same bytes as abc.txt, so its line must show the same SHA256.
            File.Copy(abc, Path.Combine(sub, "copy.txt"));
            var drop = new DataObject(DataFormats.FileDrop, new[] { sub, other });
            // A drop of a folder and a file: the folder is expanded into the files inside it.
            Ui.Call(form, "Txt_Info_DragDrop", null, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link));
            WaitForReport("文件:" + other);
            Assert.Contains("文件:" + Path.Combine(sub, "copy.txt"), Info);
            Assert.Contains("SHA256:" + Sha256, Info);

            // A drop of a path that does not exist; the message is asserted without waiting, so
            // the handler writes it before returning.
            Ui.Call(form, "Txt_Info_DragDrop", null, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { Path.Combine(dir, "gone") }), 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link));
            Assert.EndsWith("合法文件为零个\r\n\r\n", Info);
        }

        [Fact]
        public void CheckFilesMenu_HashesEachPickedFile()
        {
            Open();
            // Several picked files are given as quoted paths separated by a space.
            Ui.FileAnswer = $"\"{abc}\" \"{other}\"";
            Ui.Click(form, "校验文件ToolStripMenuItem_Click");
            WaitForReport("文件:" + other);
            Assert.Contains("MD5:" + Md5, Info);

            // Picked while a drop of two large files is still being hashed: every file is hashed once.
            Ui.Click(form, "清除ToolStripMenuItem_Click");
            // SetLength grows each empty file to 157286400 bytes without writing data, so hashing
            // them takes long enough for the later picks to arrive mid-drop.
            string[] drop = { Write("one.bin", ""), Write("two.bin", "") };
            foreach (string path in drop)
                using (var file = File.OpenWrite(path)) file.SetLength(150 * 1024 * 1024);
            Ui.Call(form, "Txt_Info_DragDrop", null, new DragEventArgs(new DataObject(DataFormats.FileDrop, drop), 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link));
            Ui.FileAnswer = $"\"{abc}\"";
            Ui.Click(form, "校验文件ToolStripMenuItem_Click");
            var picker = Ui.Get<FolderBrowserDialog>(form, "folderBrowserDialog1");
            // Lists every file that must appear once: both dropped files, abc, and one new file
            // per picked folder.
            var files = drop.Concat(new[] { abc }).ToList();
            foreach (string folder in new[] { "first", "second" })
            {
                Directory.CreateDirectory(Path.Combine(dir, folder));
                files.Add(Write(Path.Combine(folder, folder + ".txt"), folder));
                Ui.Run(() => picker.SelectedPath = Path.Combine(dir, folder));
                Ui.Click(form, "校验目录ToolStripMenuItem_Click");
            }
            Ui.WaitFor(() => files.All(f => Info.Contains("文件:" + f)) && !Info.EndsWith("*"));
            // Splitting on the file's line yields exactly two pieces only if that line occurs
            // once; a second occurrence would yield three.
            Assert.All(files, f => Assert.Equal(2, Info.Split(new[] { "文件:" + f + "\r\n" }, StringSplitOptions.None).Length));
        }

        [Fact]
        public void CheckFolderMenu_HashesFolder_OrSaysWhyNot()
        {
            Open();
            var picker = Ui.Get<FolderBrowserDialog>(form, "folderBrowserDialog1");
            Ui.Run(() => picker.SelectedPath = dir);
            Ui.Click(form, "校验目录ToolStripMenuItem_Click");
            // Both files already in the folder are hashed; other.txt is waited on as the later
            // one.
            WaitForReport("文件:" + other);

            // An empty folder gets the refusal message right away, with no waiting.
            Ui.Run(() => picker.SelectedPath = Directory.CreateDirectory(Path.Combine(dir, "empty")).FullName);
            Ui.Click(form, "校验目录ToolStripMenuItem_Click");
            Assert.Contains("您选择的目录不合法", Info);
        }

        [Fact]
        public void DealDir_TakesOneToTwentyNineFilesUnderTwentyMegabytes()
        {
            Open();
            // Exactly 20 MB (20971520 bytes) is rejected while one byte less is accepted, so the
            // size limit is strictly below 20971520.
            using (var big = File.Create(Path.Combine(dir, "big.bin"))) big.SetLength(20 * 1024 * 1024);
            using (var under = File.Create(Path.Combine(dir, "under.bin"))) under.SetLength(20 * 1024 * 1024 - 1);
            var good = new List<string>();
            // DealDir returns true and adds the accepted paths to the list passed in.
            Assert.True((bool)Ui.Call(form, "DealDir", dir, good));
            Assert.Equal(new[] { "abc.txt", "other.txt", "under.bin" }, good.Select(Path.GetFileName).OrderBy(n => n));

            // The folder now holds 31 files, 30 of them under 20 MB, and DealDir returns false.
            for (int i = 0; i < 27; i++) Write("f" + i, "x");
            Assert.False((bool)Ui.Call(form, "DealDir", dir, new List<string>()));
            // A missing folder also returns false rather than throwing.
            Assert.False((bool)Ui.Call(form, "DealDir", Path.Combine(dir, "missing"), new List<string>()));
        }

        [Fact]
        public void CompareBox_FindsTheFileOfACode_OrSaysNoMatchOrInvalid()
        {
            Open(abc, other);
            WaitForReport("文件:" + other);
            Compare(Sha256);
            // A matching code reports the path of the file it belongs to, here abc.
            Assert.EndsWith($"已匹配！\r\n校验码-{Sha256}\r\n匹配到的最近校验文件路径为:{abc}\r\n", Info);

            // Thirty-two characters, the MD5 length, that match no hashed file.
            Compare(new string('A', 32));
            Assert.EndsWith("未匹配！没有找到可匹配校验码的校验文件！\r\n", Info);
            // Seven characters match no known code length, so the box is judged to hold no valid
            // code.
            Compare("1234567");
            Assert.Contains("无效:校验框中无合法校验码！", Info);
            Compare("");
            Assert.EndsWith("无效:校验文件|校验框为空！\r\n", Info);
        }

        [Fact]
        public void IsLegalCheckCode_FindsFirstCodeOfAKnownLength()
        {
            Open();
            // Picks the two-parameter overload; its second parameter is an out value, which
            // reflection writes back into args after Invoke.
            var check = typeof(MainForm).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .Single(m => m.Name == "IsLegalCheckCode" && m.GetParameters().Length == 2);
            // The ten-letter word is not hex, and the eight hex digits come before the MD5 digest,
            // so the first code found wins and the result is 1.
            object[] args = { "abcdefghij 1234abcd " + Md5, null };
            Assert.Equal(1, Ui.Run(() => check.Invoke(form, args)));
            Assert.Equal("1234abcd", args[1]);
            // Neither word is a code, so the result is -1 and the out value is empty.
            args = new object[] { "1234567 abcdefghij", null };
            Assert.Equal(-1, Ui.Run(() => check.Invoke(form, args)));
            Assert.Equal("", args[1]);
        }

        [Fact]
        public void MonitoredClipboard_ChecksACopiedCode()
        {
            Open(abc);
            WaitForReport("SHA256:");
            Ui.Run(() => Menu("监视剪贴板").Checked = true);
            // The copied text carries a prefix, yet the compare box ends up holding only the
            // digest, so the code is pulled out of the surrounding text.
            Ui.Run(() => Clipboard.SetDataObject("md5 " + Md5, true));
            Ui.Call(form, "WndProc", Message.Create(Ui.Run(() => form.Handle), 0x0308, IntPtr.Zero, IntPtr.Zero));
            WaitForReport("已匹配！");
            Assert.Equal(Md5, Ui.Get<TextBox>(form, "Txt_Compare").Text);
            Ui.Run(() => Menu("监视剪贴板").Checked = false);

            // The viewer after this one leaves the chain: the one after it becomes the next viewer.
            var next = typeof(MainForm).GetField("nextClipHwnd", BindingFlags.NonPublic | BindingFlags.Instance);
            Ui.Run(() => next.SetValue(form, (IntPtr)0x1234));
            Ui.Call(form, "WndProc", Message.Create(Ui.Run(() => form.Handle), 0x030D, (IntPtr)0x1234, (IntPtr)0x5678));
            Assert.Equal((IntPtr)0x5678, Ui.Get<IntPtr>(form, "nextClipHwnd"));
        }

        [Fact]
        public void ClearAndDoubleClick_EmptyTheReport_AndMenusFollow()
        {
            Open(abc);
            WaitForReport("SHA256:");
            Ui.Click(form, "清除ToolStripMenuItem_Click");
            Assert.Equal("", Info);
            // Clearing also disables the menus that need a report.
            Assert.False(Menu("复制").Enabled || Menu("保存").Enabled || Menu("清除").Enabled);

            // Double-clicking empties the box whatever text it holds.
            Ui.Run(() => Ui.Get<TextBox>(form, "Txt_Info").Text = "some text");
            Ui.Click(form, "Txt_Info_DoubleClick");
            Assert.Equal("", Info);
        }

        [Fact]
        public void Copy_PutsReportOnClipboard_CancelRestoresEarlierText()
        {
            Open(abc);
            WaitForReport("SHA256:");
            Ui.Run(() => Clipboard.SetDataObject("earlier", true));
            // With Cancel as the answer, copying leaves the earlier clipboard text in place.
            Ui.Answer = DialogResult.Cancel;
            Ui.Click(form, "复制ToolStripMenuItem_Click");
            Assert.Equal("earlier", Ui.Run(() => Clipboard.GetText()));

            Ui.Answer = DialogResult.OK;
            Ui.Click(form, "复制ToolStripMenuItem_Click");
            string copied = Ui.Run(() => Clipboard.GetText());
            // The copied text is the archive form of the report, not the raw box contents.
            Assert.Contains("\r\n校验信息存档\r\n", copied);
            Assert.Contains("MD5:" + Md5, copied);
        }

        [Fact]
        public void Save_WritesReportToChosenFile()
        {
            Open(abc);
            WaitForReport("SHA256:");
            Ui.FileAnswer = Path.Combine(dir, "report.txt");
            Ui.Click(form, "保存ToolStripMenuItem_Click");
            string saved = File.ReadAllText(Ui.FileAnswer);
            // The saved file starts with the archive header and ends with the footer line checked
            // below.
            Assert.StartsWith("文件校验实用工具-1.0.0.0\r\n校验信息存档\r\n", saved);
            Assert.Contains("SHA256:" + Sha256, saved);
            Assert.EndsWith("<<<<<<<<<<<<T·C>>>>>>>>>>>>\r\n", saved);
            Assert.Contains("存档成功完成！", Info);
        }

        [Fact]
        public void EnterOnSelectedText_CopiesSelection()
        {
            Open(abc);
            WaitForReport("SHA256:");
            var info = Ui.Get<TextBox>(form, "Txt_Info");
            // Selects only the MD5 digest in the report before pressing Enter.
            Ui.Run(() => info.Select(info.Text.IndexOf(Md5), Md5.Length));
            Ui.Call(form, "Txt_Info_KeyDown", null, new KeyEventArgs(Keys.Enter));
            Assert.Equal(Md5, Ui.Run(() => Clipboard.GetText()));
            // After copying, the selection is cleared to length zero.
            Assert.Equal(0, Ui.Run(() => info.SelectionLength));
        }

        [Fact]
        public void Modes_EmbedTheirForms_AndClassicMenusFollow()
        {
            Open();
            var panel = Ui.Get<Panel>(form, "panel1");
            Ui.Click(form, "比对模式ToolStripMenuItem_Click");
            // Compare mode leaves MiForm as the only control in panel1 and turns off the
            // classic-only menus.
            Assert.Same(MainForm.MiForm, Ui.Run(() => panel.Controls.Cast<Control>().Single()));
            Assert.False(Menu("校验文件").Enabled || Menu("校验框").Enabled || Menu("监视剪贴板").Enabled || Menu("经典模式").Checked);

            Ui.Click(form, "自定义模式ToolStripMenuItem_Click");
            Assert.Same(MainForm.TriForm, Ui.Run(() => panel.Controls.Cast<Control>().Single()));

            Ui.Click(form, "经典模式ToolStripMenuItem_Click");
            // Classic mode puts back exactly the two text boxes.
            Assert.Equal(new[] { "Txt_Compare", "Txt_Info" }, Ui.Run(() => panel.Controls.Cast<Control>().Select(c => c.Name).OrderBy(n => n).ToArray()));
            Assert.True(Menu("校验文件").Enabled && Menu("校验框").Enabled && Ui.Get<TextBox>(form, "Txt_Compare").Visible);
        }

        [Fact]
        public void KeepOnTop_SetsTopMost()
        {
            Open();
            // PerformClick raises the item's own click, so the handler is reached the way a user's
            // click reaches it.
            Ui.Run(() => Menu("置顶").PerformClick());
            Assert.True(Ui.Run(() => form.TopMost));
        }

        [Fact]
        public void AboutAndTips_OpenCloseAndOpenAgain()
        {
            Open();
            // Cleared so that Ui.Answered holds only the forms shown by these four clicks.
            Ui.Answered.Clear();
            foreach (string handler in new[] { "aboutToolStripMenuItem_Click", "tipsToolStripMenuItem_Click", "aboutToolStripMenuItem_Click", "tipsToolStripMenuItem_Click" })
                Ui.Click(form, handler);
            Assert.Equal(new Form[] { MainForm.AboutForm, MainForm.TipsForm, MainForm.AboutForm, MainForm.TipsForm }, Ui.Answered);
            // Each second click shows the same static form instances, which are still not
            // disposed.
            Assert.False(MainForm.AboutForm.IsDisposed || MainForm.TipsForm.IsDisposed);
        }

        /// <summary>
        /// Runs xdotool and returns its output; the output is read to the end before WaitForExit so
        /// a full pipe cannot block the child process.
        /// </summary>
        static string Xdotool(string arguments)
        {
            using (var xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = xdotool.StandardOutput.ReadToEnd();
                xdotool.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void ExitMenu_EndsTheProgram()
        {
            // Started as a user starts it; the menu is clicked with xdotool, since 退出 ends the whole process.
            using (var app = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(MainForm).Assembly.Location + "\"") { UseShellExecute = false }))
            {
                // The finally block kills the program if the test fails before it exits, so no
                // window outlives the test.
                try
                {
                    // --sync blocks until a visible window whose title matches the pattern
                    // appears; the dots are escaped because the name is a regular expression, and
                    // the first line is that window's id.
                    string window = Xdotool("search --sync --onlyvisible --name v1\\.0\\.0\\.0").Split('\n')[0];
                    // Coordinates are relative to the window; the first click and the 600 ms pause
                    // let a menu open before the second click lands on its item.
                    Xdotool($"mousemove --window {window} 33 15 click 1");
                    Thread.Sleep(600);
                    Xdotool($"mousemove --window {window} 62 95 click 1");
                    // The program must end within 10 seconds with exit code 0.
                    Assert.True(app.WaitForExit(10000));
                    Assert.Equal(0, app.ExitCode);
                }
                finally
                {
                    if (!app.HasExited)
                        app.Kill();
                }
            }
        }
    }
}
