using System;
using System.Windows.Forms;

namespace ZENRALIX
{
    /// <summary>
    /// Version box. formMain.SetMenu_Form14 fills l_name, l_ver and l_Asic.
    /// </summary>
    public partial class Form14 : Form
    {
        public Form14()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
