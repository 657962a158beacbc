/*
 * Main window whose two buttons each open a new modeless window, one for QR codes and one for
 * order lists.
 */
using System;
using System.Windows.Forms;

namespace DRAVATRO
{
    public partial class HuvudDRAVATRO : Form
    {
        public HuvudDRAVATRO()
        {
            InitializeComponent();
        }

        private void btnQRCode_Click(object sender, EventArgs e)
        {
            // Show returns at once, so repeated clicks open several independent windows.
            QRCodeDRAVATRO form = new QRCodeDRAVATRO();
            form.Show();
        }

        private void btnTurordningslistor_Click(object sender, EventArgs e)
        {
            Turordningslistor form = new Turordningslistor();
            form.Show();
        }
    }
}
