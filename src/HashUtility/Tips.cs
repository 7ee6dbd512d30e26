/*
 * Shows the usage tips dialog, which closes when OK is clicked.
 */
using System;
using System.Windows.Forms;

namespace HashUtility
{
    //小贴士：本软件的使用方法
    public partial class Tips : Form
    {
        public Tips()
        {
            InitializeComponent();
        }

        private void Btn_OK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
