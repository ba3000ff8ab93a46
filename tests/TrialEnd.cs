using System.Threading;
using System.Windows.Forms;

namespace FlashPack.Tests
{
    /// <summary>
    /// The end of the program when the trial is over, run in a process of its own (ServerTests.TrialOverAsksForRegistrationOrEnds).
    /// </summary>
    static class TrialEnd
    {
        public const int ProgramDidNotEnd = 3;

        static int Main()
        {
            using (App app = new App(8))
            {
                app.CloseMessage(ServerTests.TrialMessage);
                RegisterForm register = app.Dialog<RegisterForm>();
                if (!register.m_bReg)
                {
                    return 2;
                }
                app.Post(register.Close);
                Thread.Sleep(30000);
                return ProgramDidNotEnd;
            }
        }
    }
}
