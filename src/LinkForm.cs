using System;
using System.Windows.Forms;

namespace FlashPack
{
    /// <summary>
    /// Shows a captured link to copy
    /// </summary>
    public partial class LinkForm : Form
    {
        public LinkForm()
        {
            InitializeComponent();
        }

        public void SetLink(string strLink)
        {
            textLink.Text = strLink;
        }

        private void Copy_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(textLink.Text);
        }
    }
}
