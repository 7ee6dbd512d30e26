/*
 * Entry point. It runs the main window's message loop on an STA thread and hands the command-line
 * arguments to the window.
 */
using System;
using System.Windows.Forms;

namespace HashUtility
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：命令行中的文件和目录在窗口显示后校验。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new MainForm(args));
        }
    }
}
