/*
 * Shows the About dialog. The constructor puts the product name, minus any ".exe", and its version
 * in the name label. OK closes the dialog.
 */
using System;
using System.Windows.Forms;

namespace HashUtility
{
    //关于本软件：名称、版本与用途
    public partial class About : Form
    {
        public About()
        {
            InitializeComponent();
            Lbl_Name.Text = string.Format("{0} v{1}", Application.ProductName.Replace(".exe", ""), Application.ProductVersion);
        }

        private void Btn_OK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
