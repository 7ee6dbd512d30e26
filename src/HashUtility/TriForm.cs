/*
 * Lets the user choose which algorithms the classic mode computes by editing the shared
 * MainForm.HashAlgorithmList directly. After any check change, the list is rebuilt in
 * AllAlgorithms display order, not in the order the items were checked.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace HashUtility
{
    //自定义模式：选择经典模式计算的校验算法
    public partial class TriForm : Form
    {
        //可选的校验算法，与MainForm的校验比较算法一致
        static readonly string[] AllAlgorithms = { "CRC32", "MD2", "MD4", "MD5", "SHA1", "SHA256", "SHA384", "SHA512" };

        public TriForm()
        {
            InitializeComponent();
            //先复制当前列表：加入勾选项时会触发ItemCheck并重建列表
            List<string> chosen = new List<string>(MainForm.HashAlgorithmList);
            foreach (string name in AllAlgorithms)
                Lst_Algorithm.Items.Add(name, chosen.Contains(name));
        }

        //勾选变化时按列表顺序重建算法列表（事件发生在勾选状态改变之前）
        private void Lst_Algorithm_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            MainForm.HashAlgorithmList.Clear();
            for (int i = 0; i < Lst_Algorithm.Items.Count; i++)
            {
                // The new state of the item being changed comes from the event, because
                // GetItemChecked still returns the old state. For example, checking SHA512 while
                // only MD5 is checked gives the list MD5, SHA512.
                bool isChecked = i == e.Index ? e.NewValue == CheckState.Checked : Lst_Algorithm.GetItemChecked(i);
                if (isChecked)
                    MainForm.HashAlgorithmList.Add((string)Lst_Algorithm.Items[i]);
            }
        }
    }
}
