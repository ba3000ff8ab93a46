using System.Windows.Forms;

namespace FlashPack
{
    /// <summary>
    /// The program's name and version
    /// </summary>
    public partial class FormAbout : Form
    {
        public FormAbout()
        {
            InitializeComponent();
            labelVersion.Text = "Version " + MainForm.m_strVersion;
        }
    }
}
