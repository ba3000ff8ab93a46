using System;
using System.Windows.Forms;

namespace FlashPack
{
    /// <summary>
    /// Sends the e-mail and the token of a purchase to the server
    /// </summary>
    public partial class RegisterForm : Form
    {
        public bool m_bReg = false; // The trial is over: closing without sending ends the program
        private bool m_bSent = false;

        public RegisterForm()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, EventArgs e)
        {
            m_bSent = true;
            MainForm.userAgent.CheckRegister(textEmail.Text, textToken.Text);
            Close();
        }

        private void RegisterForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_bReg && !m_bSent)
            {
                Environment.Exit(0);
            }
        }
    }
}
