/*
 * Drives the running main window through the App helper. It checks the toolbar and list at start,
 * sends HTTP requests over loopback and waits for the capture to list their media links, then
 * exercises delete, double-click and the About box. Work on controls goes through app.Ui. Clicks
 * that open a modal form go through app.Post, which leaves the test thread free to find that form
 * with app.Dialog and close it. Each test builds its own App in a using block, so the window is
 * disposed even when an assertion fails.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FlashPack.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartsCapturingWithItsToolbarAndList()
        {
            using (App app = new App())
            {
                ToolStrip toolStrip = app.Field<ToolStrip>("toolStripxFast");
                Assert.Equal(new[] { "Home", "Donation", "Register", "About", "Start", "Stop" },
                    app.Ui(() => toolStrip.Items.Cast<ToolStripItem>().Select(i => i.Name).ToArray()));
                Assert.True(app.Ui(() => app.Field<ListView>("FileListView").Visible));
                // Capture is already running at start, so Start is disabled and Stop is enabled;
                // the later tests rely on this and click Stop before Start.
                Assert.False(app.Ui(() => app.Field<ToolStripButton>("Start").Enabled));
                Assert.True(app.Ui(() => app.Field<ToolStripButton>("Stop").Enabled));
            }
        }

        /// <summary>Sends a request over loopback, and the answer back when one is given.</summary>
        static void Send(string request, string answer = null)
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the client. The request goes from client to server, and the optional answer goes
            // from server to client, the direction a page response takes.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                using (TcpClient server = listener.AcceptTcpClient())
                {
                    byte[] bytes = Encoding.ASCII.GetBytes(request);
                    client.GetStream().Write(bytes, 0, bytes.Length);
                    if (answer != null)
                    {
                        bytes = Encoding.ASCII.GetBytes(answer);
                        server.GetStream().Write(bytes, 0, bytes.Length);
                    }
                }
            }
            // Each call uses its own listener and port, and stops it once both ends are disposed,
            // so no connection carries over to the next request.
            listener.Stop();
        }

        static string Get(string path, string host = "media.test")
        {
            return "GET " + path + " HTTP/1.1\r\nHost: " + host + "\r\nAccept: */*\r\n\r\n";
        }

        static string[] Links(App app)
        {
            ListView list = app.Field<ListView>("FileListView");
            // Reads the text of each list item on the UI thread, in display order.
            return app.Ui(() => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
        }

        void WaitForLink(App app, string link)
        {
            // Until stops on the first non-null result, so the lambda returns null while the link
            // is still missing.
            App.Until(() => Links(app).Contains(link) ? link : null);
        }

        [Fact]
        public void CaptureListsMediaLinksOnly()
        {
            using (App app = new App())
            {
                Send(Get("/Clips/Movie.FLV", "Media.Test"));
                Send(Get("/clips/movie.flv"));
                // The script, style sheet, image, page query and the .flv on the tracking host
                // must all be left out of the list.
                Send(Get("/app.js"));
                Send(Get("/style.css"));
                Send(Get("/logo.png"));
                Send(Get("/watch?v=1"));
                Send(Get("/track.flv", "www.google-analytics.com"));
                // /play is not a media link itself, but the 302 answer's Location names an .mp3,
                // and that address is what gets listed.
                Send(Get("/play"), "HTTP/1.1 302 Found\r\nLocation: http://cdn.test/song.mp3\r\nContent-Length: 0\r\n\r\n");
                // The whole list is compared only after the last request's link shows up, on the
                // expectation that links appear in the order requests were sent.
                WaitForLink(app, "http://cdn.test/song.mp3");
                Assert.Equal(new[] { "http://media.test/clips/movie.flv", "http://cdn.test/song.mp3" }, Links(app));

                // A request sent while stopped must never show up; its absence is checked only
                // after a later request proves capture is running again.
                app.Ui(() => app.Field<ToolStripButton>("Stop").PerformClick());
                Send(Get("/stopped.flv"));
                app.Ui(() => app.Field<ToolStripButton>("Start").PerformClick());
                Send(Get("/started.mp4"));
                WaitForLink(app, "http://media.test/started.mp4");
                Assert.DoesNotContain("http://media.test/stopped.flv", Links(app));

                // Capture that cannot start (here the address is gone, 192.0.2.1 being only for documents) says so and leaves Start free
                string address = app.Form.m_IPstr[0];
                // Capture is stopped first so that Start is enabled for the click that must fail.
                app.Ui(() => app.Field<ToolStripButton>("Stop").PerformClick());
                app.Form.m_IPstr[0] = "192.0.2.1";
                // Posted rather than run with Ui, because the click opens a message box that holds
                // the UI thread until the test closes it.
                app.Post(() => app.Field<ToolStripButton>("Start").PerformClick());
                Form error = app.Dialog<Form>(f => f.GetType().Name == "MessageBoxForm");
                app.Post(error.Close);
                // Restoring the saved address lets the next Start succeed, and the captured link
                // shows that the failed attempt left capture able to run.
                app.Form.m_IPstr[0] = address;
                app.Ui(() => app.Field<ToolStripButton>("Start").PerformClick());
                Send(Get("/again.mp3"));
                WaitForLink(app, "http://media.test/again.mp3");
                Assert.False(app.DialogOpen());
            }
        }

        [Fact]
        public void DeleteTakesTheSelectedLinkOff()
        {
            using (App app = new App())
            {
                ListView list = app.Field<ListView>("FileListView");
                app.Ui(() =>
                {
                    app.Form.AddVideoItem("http://a.test/1.flv");
                    app.Form.AddVideoItem("http://a.test/2.flv");
                    app.Form.AddVideoItem("http://a.test/3.flv");
                    // AddVideoItem fills the form's video list, and FileListAddItem shows those
                    // entries in the ListView.
                    app.Form.FileListAddItem();
                });
                // Delete with nothing selected removes nothing, so all three links stay.
                app.Ui(() => App.Raise(list, "OnKeyUp", new KeyEventArgs(Keys.Delete)));
                Assert.Equal(3, Links(app).Length);

                app.Ui(() =>
                {
                    list.Items[1].Selected = true;
                    App.Raise(list, "OnKeyUp", new KeyEventArgs(Keys.Delete));
                });
                Assert.Equal(new[] { "http://a.test/1.flv", "http://a.test/3.flv" }, Links(app));
                // The deletion reaches m_VideoList as well as the view, and both keep the same
                // order.
                Assert.Equal(new[] { "http://a.test/1.flv", "http://a.test/3.flv" }, app.Form.m_VideoList.Select(v => v.strUrl));

                // A player asks for its file again and again on the capture thread while the user deletes
                bool deleting = true;
                Exception failed = null;
                // This thread keeps adding one URL until deleting turns false, and it stores any
                // exception so the assertion below can report it.
                Thread capture = new Thread(() =>
                {
                    try
                    {
                        while (deleting)
                        {
                            app.Form.AddVideoItem("http://c.test/movie.flv");
                        }
                    }
                    catch (Exception e)
                    {
                        failed = e;
                    }
                });
                app.Ui(() =>
                {
                    for (int i = 0; i < 100; i++)
                    {
                        app.Form.AddVideoItem("http://b.test/" + i + ".flv");
                    }
                    app.Form.FileListAddItem();
                    // The thread starts after the view was filled with 102 items: 1.flv, 3.flv and
                    // b.test/0 to 99. Deleting item 0 fifty times then removes 1.flv, 3.flv and
                    // b.test/0 to 47 while the thread keeps adding.
                    capture.Start();
                    for (int i = 0; i < 50; i++)
                    {
                        list.Items[0].Selected = true;
                        App.Raise(list, "OnKeyUp", new KeyEventArgs(Keys.Delete));
                    }
                    deleting = false;
                    app.Form.FileListAddItem();
                });
                capture.Join();
                Assert.True(failed == null, failed?.ToString());
                // Once both threads have stopped and the view has been refreshed, the view and
                // m_VideoList must hold the same URLs in the same order.
                Assert.Equal(Links(app), app.Ui(() => app.Form.m_VideoList.Select(v => v.strUrl).ToArray()));
            }
        }

        [Fact]
        public void DoubleClickOpensTheLinkToCopy()
        {
            using (App app = new App())
            {
                ListView list = app.Field<ListView>("FileListView");
                app.Ui(() =>
                {
                    app.Form.AddVideoItem("http://a.test/1.flv");
                    app.Form.AddVideoItem("http://a.test/2.flv");
                    app.Form.FileListAddItem();
                    list.Items[1].Selected = true;
                });
                // Posted because the double click opens LinkForm modally for the selected item,
                // here the second link.
                app.Post(() => App.Raise(list, "OnDoubleClick", EventArgs.Empty));
                LinkForm link = app.Dialog<LinkForm>();
                Assert.Equal("http://a.test/2.flv", app.Ui(() => app.Field<TextBox>("textLink", link).Text));

                app.Ui(() => app.Field<Button>("Copy", link).PerformClick());
                // Copy places the shown link on the clipboard, which is read back on the UI
                // thread.
                Assert.Equal("http://a.test/2.flv", app.Ui(() => Clipboard.GetText()));
                app.Post(link.Close);
            }
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            using (App app = new App())
            {
                app.Post(() => app.Field<ToolStripButton>("About").PerformClick());
                FormAbout about = app.Dialog<FormAbout>();
                // The running version is 1.2.0, the value that the server tests treat as current.
                Assert.Equal("Version 1.2.0", app.Ui(() => app.Field<Label>("labelVersion", about).Text));
                app.Post(about.Close);
            }
        }
    }
}
