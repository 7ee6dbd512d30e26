/*
 * Compares two files that the user drops on the path boxes or picks with the file buttons. Every
 * path goes through SetFile, which writes it into its box. Once both boxes name existing files,
 * SetFile runs Compare and shows the report. Compare hashes both files with each name in the
 * shared MainForm.HashAlgorithmList, in list order, through tool.Instance.execHash.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace HashUtility
{
    //比对模式：拖入或选择两个文件，按当前算法列表分别计算校验值并判断两个文件是否相同
    public partial class MinorForm : Form
    {
        public MinorForm()
        {
            InitializeComponent();
        }

        //拖放文件到文件框：只接受文件
        private void Txt_File_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get an effect, and it is Link. Other data gets None, so it is never
            // dropped.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Link : DragDropEffects.None;
        }

        private void Txt_File_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            // Only the first dropped path is used. Dropping several files fills just the box they
            // landed on.
            if (files != null && files.Length > 0)
                SetFile((TextBox)sender, files[0]);
        }

        private void Btn_File1_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                SetFile(Txt_File1, openFileDialog1.FileName);
        }

        private void Btn_File2_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                SetFile(Txt_File2, openFileDialog1.FileName);
        }

        //两个文件都已选好时开始比对
        void SetFile(TextBox box, string path)
        {
            box.Text = path;
            // The comparison reruns on every change, so replacing either file refreshes the
            // report. Until both paths exist, the old report text stays.
            if (File.Exists(Txt_File1.Text) && File.Exists(Txt_File2.Text))
                Txt_Result.Text = Compare(Txt_File1.Text, Txt_File2.Text);
        }

        //逐个算法计算两个文件的校验值，全部相同才认为文件相同
        string Compare(string file1, string file2)
        {
            StringBuilder report = new StringBuilder();
            bool same = true;
            report.AppendFormat("文件1:{0}\r\n文件2:{1}\r\n", file1, file2);
            foreach (string hashname in MainForm.HashAlgorithmList)
            {
                string hash1 = tool.Instance.execHash(file1, hashname);
                string hash2 = tool.Instance.execHash(file2, hashname);
                // A single differing algorithm makes the result "different". An empty algorithm
                // list leaves same true, so the report says the files are the same.
                same &= hash1 == hash2;
                report.AppendFormat("{0}:\r\n  {1}\r\n  {2}\r\n", hashname, hash1, hash2);
            }
            report.Append(same ? "结果:两个文件相同" : "结果:两个文件不同");
            return report.ToString();
        }
    }
}
