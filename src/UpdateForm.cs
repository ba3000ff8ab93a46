using System;
using System.Windows.Forms;

namespace FlashPack
{
    /// <summary>
    /// Tells of a newer version and opens its page
    /// </summary>
    public partial class UpdateForm : Form
    {
        public string m_URL;

        public UpdateForm()
        {
            InitializeComponent();
        }

        private void Download_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(m_URL);
        }
    }
}
