using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FlashPack.Tests
{
    /// <summary>
    /// The program started as Program.Main starts it, on a thread of its own, under the stubs script.
    /// </summary>
    sealed class App : IDisposable
    {
        // The stand-in server keeps the first day it saw each id here (stubs/server.py, --days-file).
        public static readonly string DaysFile = Path.Combine(Path.GetTempPath(), "register-days.json");

        public readonly MainForm Form;
        public readonly Thread UiThread;

        /// <param name="daysUsed">The days since the stand-in server first saw this machine's id.</param>
        public App(int daysUsed = 0)
        {
            SetDaysUsed(daysUsed);
            MainForm.m_This = null;
            MainForm.userAgent = null;
            MethodInfo main = typeof(MainForm).Assembly.GetType("FlashPack.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            UiThread = new Thread(() => main.Invoke(null, null));
            UiThread.SetApartmentState(ApartmentState.STA);
            UiThread.Start();
            Form = Until(() => MainForm.m_This != null && MainForm.m_This.IsHandleCreated && MainForm.m_This.Visible ? MainForm.m_This : null);
        }

        public static void SetDaysUsed(int days)
        {
            File.WriteAllText(DaysFile, "{\"" + MainForm.GetCPUID() + "\": \"" + DateTime.Now.AddDays(-days).ToString("s") + "\"}");
        }

        public static T Until<T>(Func<T> found, int seconds = 10) where T : class
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            T result;
            while ((result = found()) == null)
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("Waited in vain for " + typeof(T).Name);
                }
                Thread.Sleep(50);
            }
            return result;
        }

        public T Ui<T>(Func<T> f)
        {
            return (T)Form.Invoke(f);
        }

        public void Ui(Action a)
        {
            Form.Invoke(a);
        }

        /// <summary>Runs an action that opens a dialog, without waiting for it.</summary>
        public void Post(Action a)
        {
            Form.BeginInvoke(a);
        }

        public T Field<T>(string name, object owner = null)
        {
            owner = owner ?? Form;
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public Form[] OpenForms()
        {
            return Ui(() => Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray());
        }

        /// <summary>Waits for an open dialog of type T, closing the update dialog that the start may show meanwhile.</summary>
        public T Dialog<T>(Func<T, bool> match = null) where T : Form
        {
            return Until(() =>
            {
                Form[] open = OpenForms();
                if (typeof(T) != typeof(UpdateForm))
                {
                    foreach (UpdateForm update in open.OfType<UpdateForm>())
                    {
                        Post(update.Close);
                    }
                }
                return open.OfType<T>().FirstOrDefault(f => match == null || match(f));
            });
        }

        /// <summary>Waits for a message box with this text, and closes it.</summary>
        public void CloseMessage(string text)
        {
            Form box = Dialog<Form>(f => f.GetType().Name == "MessageBoxForm" && Field<string>("msgbox_text", f) == text);
            Post(box.Close);
        }

        /// <summary>Whether a message box or dialog is open beside the update dialog.</summary>
        public bool DialogOpen()
        {
            return OpenForms().Any(f => f != Form && !(f is UpdateForm));
        }

        /// <summary>Raises a control's event the way the control itself does, through its On... method.</summary>
        public static void Raise(Control control, string onEvent, EventArgs e)
        {
            typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>Closes the dialogs from the top down, then the main window, as a user would.</summary>
        public void Dispose()
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!UiThread.Join(300) && DateTime.Now < end)
            {
                try
                {
                    Post(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible)?.Close());
                }
                catch (InvalidOperationException)
                {
                    // The main window is gone already
                }
            }
            File.Delete(DaysFile);
            Assert.False(UiThread.IsAlive, "The program did not end");
        }
    }
}
