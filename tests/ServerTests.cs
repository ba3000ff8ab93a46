/*
 * Covers the behaviour driven by server answers: the update prompt, the trial date check and its
 * end, registration answers, and the request agent's response cache. DoVersionCheck, DoDateCheck
 * and DoRegisterCheck take an answer text directly, so tests can feed answers without sending a
 * request. The rest goes through the running App and its dialogs, with App.SetDaysUsed moving the
 * day count across the trial limit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using FlashPack.Net;
using Xunit;

namespace FlashPack.Tests
{
    /// <summary>
    /// The update check, the trial check and registration, against the stand-in server that the stubs script starts.
    /// </summary>
    public class ServerTests
    {
        /// <summary>
        /// The exact text shown when the trial is over, shared with TrialEnd so that both processes
        /// wait for the same box.
        /// </summary>
        public const string TrialMessage = "This build is FlashPack 7-day free trial.Please purchase the full build.";

        [Fact]
        public void NewerVersionOpensTheUpdateDialog()
        {
            using (App app = new App())
            {
                // No click is needed here: the check at start gets version 1.3.0 and opens the
                // dialog on its own.
                UpdateForm update = app.Dialog<UpdateForm>();
                Assert.Equal("FlashPack 1.3.0 is out.\nIt finds more kinds of video.", app.Ui(() => update.richTextMessage.Text));
                Assert.Equal("http://www.mediasoft.example/flashpack/index.htm", update.m_URL);
                app.Post(update.Close);

                // An equal or lower version than the running 1.2.0 must open no update dialog.
                app.Form.DoVersionCheck("{\"version\": \"1.2.0\", \"message\": \"same\", \"url\": \"u\"}");
                app.Form.DoVersionCheck("{\"version\": \"1.1.9\", \"message\": \"older\", \"url\": \"u\"}");
                Assert.Empty(app.OpenForms().OfType<UpdateForm>());
            }
        }

        [Fact]
        public void TrialOverAsksForRegistrationOrEnds()
        {
            // Closing the form without sending ends the whole process: TrialEnd runs it in one of its own.
            Process trial = Process.Start(new ProcessStartInfo("mono", "\"" + new Uri(typeof(TrialEnd).Assembly.CodeBase).LocalPath + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Standard error is read in the background while standard output is read to the end,
            // so a full pipe on either side cannot stall the child.
            Task<string> errors = trial.StandardError.ReadToEndAsync();
            string output = trial.StandardOutput.ReadToEnd();
            Assert.True(trial.WaitForExit(60000));
            // TrialEnd returns 2 or 3 when the program did not end itself, so exit code 0 is what
            // marks a pass.
            Assert.True(trial.ExitCode == 0, "Exit code " + trial.ExitCode + ": " + output + errors.Result);
        }

        [Fact]
        public void RefusedRegistrationChecksTheTrialAgain()
        {
            using (App app = new App())
            {
                // The start's checks have been answered once no request is left: the trial is not over yet.
                IList<object> working = (IList<object>)typeof(obsaViaUserAgent).GetField("workingThreads", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                // The private static workingThreads list is read by reflection, and Until keeps
                // polling until the agent exists and no request thread is left.
                App.Until(() => MainForm.userAgent != null && working.Count == 0 ? working : null);
                Assert.False(app.DialogOpen());
                // Eight days is past the seven that DoDateCheck still accepts, so the next trial
                // check ends the trial.
                App.SetDaysUsed(8);

                app.Post(() => app.Field<ToolStripButton>("Register").PerformClick());
                RegisterForm register = app.Dialog<RegisterForm>();
                Assert.False(register.m_bReg);
                app.Ui(() =>
                {
                    app.Field<TextBox>("textEmail", register).Text = "user@mail.test";
                    app.Field<TextBox>("textToken", register).Text = "TOKEN-1";
                });
                app.Post(() => app.Field<Button>("OK", register).PerformClick());

                // A refused token shows the failure box and then reruns the trial check. That
                // check now shows the trial message and reopens RegisterForm with m_bReg set.
                app.CloseMessage("Register fail.");
                app.CloseMessage(TrialMessage);
                register = app.Dialog<RegisterForm>(f => f.m_bReg);

                // Closing this form without sending would end the test run too: send again, within the trial.
                App.SetDaysUsed(0);
                app.Post(() => app.Field<Button>("OK", register).PerformClick());
                app.CloseMessage("Register fail.");
            }
        }

        [Fact]
        public void DateCheckShowsNothingWithinTheTrialOrWhenRegistered()
        {
            // 8 days and more: TrialOverAsksForRegistrationOrEnds
            using (App app = new App())
            {
                app.Form.DoDateCheck("7");
                app.Form.DoDateCheck("1000000");
                Assert.False(app.DialogOpen());
            }
        }

        [Fact]
        public void AcceptedRegistrationThanks()
        {
            // A refusal: RefusedRegistrationChecksTheTrialAgain
            using (App app = new App())
            {
                // An answer of "1" is taken as accepted and shows the thanks box.
                app.Form.DoRegisterCheck("1");
                app.CloseMessage("Thank you for your purchase.");
            }
        }

        class Listener : obsaViaActionListener
        {
            /// <summary>
            /// Responses and FailedReasons grow together, one entry per callback, so the same index
            /// in both lists belongs to one answer.
            /// </summary>
            public readonly List<byte[]> Responses = new List<byte[]>();
            public readonly List<object> FailedReasons = new List<object>();

            public void onActionResponse(int action, byte[] response, object paramUserDefined, object failedReason)
            {
                Responses.Add(response);
                FailedReasons.Add(failedReason);
            }
        }

        [Fact]
        public void CacheAnswersRepeatsAndDropsTheOldest()
        {
            const string version = "videodownloader/playerversion.htm";
            Listener listener = new Listener();
            // The 1000-byte cache has room for this answer. The first request runs on a thread,
            // which is joined before the listener is read.
            obsaViaUserAgent agent = new obsaViaUserAgent("test", 1000, null, obsaViaUserAgent.GET);
            agent.actionRequest(listener, true, 0, version, null).Join();
            byte[] body = listener.Responses[0];
            Assert.StartsWith("{\"version\": \"1.3.0\"", Encoding.ASCII.GetString(body));
            // A repeat is answered from the cache: no thread is returned, and the listener already
            // holds the same body when the call returns.
            Assert.Null(agent.actionRequest(listener, true, 0, version, null));
            Assert.Equal(body, listener.Responses[1]);

            // Room for two and a half answers: the third wraps around and the first gives way.
            agent = new obsaViaUserAgent("test", body.Length * 5 / 2, null, obsaViaUserAgent.GET);
            // For example, a 40-byte body gives 100 bytes of room; three answers need 120, so
            // storing ?3 drops ?1.
            foreach (string query in new[] { "?1", "?2", "?3" })
            {
                agent.actionRequest(listener, true, 0, version + query, null).Join();
            }
            // readFromCache is static, so these lookups see the cache that the second agent
            // filled.
            Assert.Null(obsaViaUserAgent.readFromCache(version + "?1"));
            Assert.Equal(body, obsaViaUserAgent.readFromCache(version + "?2"));
            Assert.Equal(body, obsaViaUserAgent.readFromCache(version + "?3"));

            // A failed request reaches the listener with its reason, and is not cached.
            agent.actionRequest(listener, true, 0, "missing.htm", null).Join();
            Assert.Null(listener.Responses.Last());
            Assert.NotNull(listener.FailedReasons.Last());
            Assert.Null(obsaViaUserAgent.readFromCache("missing.htm"));
        }
    }
}
