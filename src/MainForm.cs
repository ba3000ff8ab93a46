/*
 * Runs the main window of a tool that watches the IP traffic on this machine's first IPv4
 * interface for media URLs and lists them. The constructor collects local IPv4 addresses and opens
 * a raw socket on the first one. OnReceive keeps an asynchronous receive loop going, and ParseData
 * hands each TCP packet as text to ParseUrl, which pulls out request URLs or Location headers,
 * filters them and stores matches in m_VideoList. Capture runs off the UI thread, so list updates
 * and dialogs go through BeginInvoke on m_This, and m_VideoList is locked wherever it is touched.
 * A one-shot timer after Load starts the registration, trial and version checks, whose answers
 * come back through the Do... callbacks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using FlashPack.Net;
using FlashPack.Sniff;
using FlashPack.JSON;
using System.Management;

namespace FlashPack
{
    /// <summary>
    /// Main window
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Static handle to the single window, used by the callbacks and the capture path to reach
        /// BeginInvoke on the UI thread.
        /// </summary>
        public static MainForm m_This = null;
        /// <summary>
        /// Local version, compared with the version string returned by the version check in
        /// DoVersionCheck.
        /// </summary>
        public static string m_strVersion = "1.2.0";
        /// <summary>
        /// IPv4 addresses of this host in DNS order; StartCapture binds to element 0 and refuses to
        /// start while the list is empty.
        /// </summary>
        public List<string> m_IPstr = new List<string>();

        /// <summary>
        /// Replaced on each timer tick; the tick stops the timer, so in practice it is created once
        /// per run.
        /// </summary>
        public static AppUserAgent userAgent;
        /// <summary>
        /// Hold the message and download link between DoVersionCheck and the UI-thread
        /// ShowCheckVersionMessage that displays them.
        /// </summary>
        public JsonString m_message;
        public JsonString m_url;
        public bool bTimerRun = false;

        Socket mainSocket; //socket to capture raw packets
        bool bContinueCapturing = false; // A flag to check whether packet capturing is running or not
        /// <summary>
        /// Receive buffer filled by BeginReceive; OnReceive swaps in a new 8192-byte array before
        /// each further receive.
        /// </summary>
        byte[] byteData = new byte[8192]; // Data buffer to hold raw data received from the socket

        /// <summary>
        /// Whole decoded packets that contain "x-video", kept as raw text, not as URLs.
        /// </summary>
        public List<string> m_ListURL = new List<string>();
        /// <summary>
        /// Shared between the capture thread (AddVideoItem) and the UI thread (FileListAddItem,
        /// delete key), so every access takes a lock on the list itself.
        /// </summary>
        public List<VideoData> m_VideoList;

        [DllImport("kernel32.dll", EntryPoint = "GetVolumeInformation")]
        static extern int GetVolumeInformation(
            string lpRootPathName,
            String lpVolumeNameBuffer,
            int nVolumeNameSize,
            ref int lpVolumeSerialNumber,
            int lpMaximumComponentLength,
            int lpFileSystemFlags,
            String lpFileSystemNameBuffer,
            int nFileSystemNameSize);
        [DllImport("shell32.dll", EntryPoint = "ShellExecuteA")]
        public static extern int ShellExecute(
              int hwnd,
              string lpOperation,
              string lpFile,
              string lpParameters,
              string lpDirectory,
              int nShowCmd);

        /// <summary>
        /// Constructor
        /// </summary>
        public MainForm()
        {
            // m_This is set first so that anything reaching the callbacks during construction
            // already finds the window.
            m_This = this;
            InitializeComponent();

            // Order matters: the buttons must exist before StartCapture toggles them, and
            // GetHostIP must fill m_IPstr before StartCapture binds to its first entry.
            m_VideoList = new List<VideoData>();
            GetHostIP();
            StartCapture();
        }
        public static string GetCPUID()
        {
            // Returns the ProcessorId of the first Win32_Processor instance, null when WMI returns
            // no instance, and an empty string if the query throws.
            try
            {
                ManagementClass mc = new ManagementClass("Win32_Processor");
                ManagementObjectCollection moc = mc.GetInstances();

                string strCpuID = null;
                foreach (ManagementObject mo in moc)
                {
                    strCpuID = mo.Properties["ProcessorId"].Value.ToString();
                    break;
                }
                return strCpuID;
            }
            catch
            {
                return "";
            }
        }
        public string GetHardDiskSerialNumber()
        {
            // Takes the trimmed SerialNumber of the first Win32_PhysicalMedia row; an empty result
            // set or any exception yields an empty string.
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT   *   FROM   Win32_PhysicalMedia");
                String diskSerial = "";
                foreach (ManagementObject mo in searcher.Get())
                {
                    diskSerial = mo["SerialNumber"].ToString().Trim();
                    break;

                }
                return diskSerial;
            }
            catch
            {
                return "";
            }

        }

        private string GetVolOf(string drvID)
        {
            // Only the volume serial number is read; the other outputs are ignored. If the call
            // fails VSNum stays 0 and the result is "0".
            int VSNum = 0;
            int mpcLen = 0;
            int flag = 0;
            String NameBuffer = null;
            String SysNameBuf = null;
            // A drive letter such as "C" becomes the root path "C:\\".
            string s = drvID + ":\\";
            GetVolumeInformation(s, NameBuffer, 256, ref VSNum, mpcLen, flag, SysNameBuf, 256);

            // The serial is formatted in lowercase hex without padding, e.g. 305419896 gives
            // "12345678".
            return VSNum.ToString("x");
        }

        /// <summary>
        /// Home click
        /// </summary>
        private void Home_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.mediasoft.example/flashpack/index.htm");
        }

        /// <summary>
        /// Purchase click
        /// </summary>
        private void Purchase_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=YOUR_BUTTON_ID");
        }

        /// <summary>
        /// E-Mail click
        /// </summary>
        private void Email_Click(object sender, EventArgs e)
        {
            // Wired to the Register toolbar button; shows the registration dialog modally.
            RegisterForm regForm = new RegisterForm();

            regForm.ShowDialog();
        }

        /// <summary>
        /// About click
        /// </summary>
        private void About_Click(object sender, EventArgs e)
        {
            FormAbout formAbout = new FormAbout();
            formAbout.ShowDialog(this);
        }

        /// <summary>
        /// Check folder
        /// </summary>
        /// <param name="FolderName">Foldername</param>
        public void CheckFolder(string FolderName)
        {
            if (!Directory.Exists(FolderName))
            {
                Directory.CreateDirectory(FolderName);
            }
        }
                
        /// <summary>
        /// Download a file
        /// </summary>
        private void Download_Click(object sender, EventArgs e)
        {
        }

        private void Donation_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.mediasoft.example/flashpack/purchase.php");
        }

        #region User Agent Callback Methods

        public void DoRegisterCheck(string str)
        {
            // Int32.Parse throws on anything that is not a plain integer. A reply of 1 thanks the
            // user; any other value reports failure and runs the date check again.
            int nOk = Int32.Parse(str);
            if (nOk == 1)
            {
                // The message boxes are queued onto the UI thread through BeginInvoke, so this
                // method can be called from any thread.
                MethodInvoker showRegisterDelegate = new MethodInvoker(ShowRegisterMessage);
                m_This.BeginInvoke(showRegisterDelegate);
            }
            else
            {
                MethodInvoker showRegDelegate = new MethodInvoker(ShowRegMessage);
                m_This.BeginInvoke(showRegDelegate);
                userAgent.CheckDateTime();
            }
        }

        public void ShowRegMessage()
        {
            MessageBox.Show("Register fail.");
        }

        public void ShowRegisterMessage()
        {
            MessageBox.Show("Thank you for your purchase.");
        }
        public void DoDateCheck(string str)
        {
            // Int32.Parse throws on non-numeric text. The value 1000000 and any value below 8
            // return silently; for example 7 shows nothing, while 8 queues the trial notice and
            // the registration dialog.
            int nDays = Int32.Parse(str);
            if (nDays == 1000000)
            {
                return;
            }

            if (nDays < 8)
            {
                return;
            }


            MethodInvoker showDateDelegate = new MethodInvoker(ShowDateMessage);
            m_This.BeginInvoke(showDateDelegate);

        }

        public void ShowDateMessage()
        {
            MessageBox.Show("This build is FlashPack 7-day free trial.Please purchase the full build.");


            RegisterForm regForm = new RegisterForm();
            // With m_bReg set, the dialog is opened in the mode that RegisterForm ties to that
            // flag.
            regForm.m_bReg = true;
            regForm.ShowDialog();
        }
    
        /// <summary>
        /// Called when there is response to version check
        /// </summary>
        /// <param name="str"></param>
        public void DoVersionCheck(string str)
        {
            // The reply must be a JSON object whose "version", "message" and "url" members are
            // strings; the casts throw otherwise.
            StringReader reader = new StringReader(str);
            JsonParser parser = new JsonParser(reader, true);
            JsonObject obj = parser.ParseObject();
            JsonString jsonVersion = (JsonString)obj["version"];
            // Version compares component by component, so "1.2.0" against "1.10.0" counts as older
            // and shows the update form, unlike a plain string comparison.
            if (new Version(m_strVersion) < new Version(jsonVersion.ToString()))
            {
                m_message = (JsonString)obj["message"];
                m_url = (JsonString)obj["url"];

                MethodInvoker showCheckVersionDelegate = new MethodInvoker(ShowCheckVersionMessage);
                m_This.BeginInvoke(showCheckVersionDelegate);
            }
        }
        void ShowCheckVersionMessage()
        {
            // Runs on the UI thread via BeginInvoke and reads the fields stored by DoVersionCheck.
            UpdateForm updateForm = new UpdateForm();
            updateForm.richTextMessage.Text = m_message.ToString();
            updateForm.m_URL = m_url.ToString();
            updateForm.ShowDialog(this);
        }

        #endregion

        #region Timer Methods

        private void CheckTimer_Tick(object sender, EventArgs e)
        {
            // Fires once, 1000 ms after Load, because the timer is stopped right after the checks
            // are started.
            userAgent = new AppUserAgent("mediasoft.example", 1024, null);
            userAgent.CheckDateTime();
            userAgent.checkNewVersion();

            CheckTimer.Stop();
            CheckTimer.Enabled = false;
        }

        #endregion

        private void MainForm_Load(object sender, EventArgs e)
        {
            CheckTimer.Start();
        }

        /// <summary>
        /// Resolves this host's own name and keeps only the IPv4 addresses, appending to m_IPstr,
        /// so a second call would add duplicates.
        /// </summary>
        public void GetHostIP()
        {
            // Get the IP of the selected network interface
            IPHostEntry HostEntry = Dns.GetHostEntry((Dns.GetHostName()));
            if (HostEntry.AddressList.Length > 0)
            {
                foreach (IPAddress ip in HostEntry.AddressList)
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        m_IPstr.Add(ip.ToString());
                    }
                }
            }
        }

        public void StartCapture()
        {
                // Does nothing while a capture is already running or when no IPv4 address was
                // found.
                if (!bContinueCapturing)
                {
                    if (m_IPstr.Count > 0)
                    {
                    Start.Enabled = false;
                    Stop.Enabled = true;
                    bContinueCapturing = true;

                    try
                    {
                        // Create the socket 
                        mainSocket = new Socket(AddressFamily.InterNetwork, SocketType.Raw, ProtocolType.IP);

                        // Bind the socket to the selected IP address
                        mainSocket.Bind(new IPEndPoint(IPAddress.Parse(m_IPstr[0]), 0));

                        // Set the socket  options
                        mainSocket.SetSocketOption(SocketOptionLevel.IP,            // Applies only to IP packets
                        SocketOptionName.AcceptConnection, //Set the include the header
                        true); //option to true

                        // The 4-byte input value 1, little-endian, switches receive-all on; byOut
                        // only takes the call's output.
                        byte[] byTrue = new byte[4] { 1, 0, 0, 0 };
                        byte[] byOut = new byte[4] { 1, 0, 0, 0 };

                        //Socket.IOControl is analogous to the WSAIoctl method of Winsock 2
                        mainSocket.IOControl(IOControlCode.ReceiveAll,             // Equivalent to SIO_RCVALL constant
                        // of Winsock 2
                        byTrue,
                        byOut);

                        //Start receiving the packets asynchronously
                        mainSocket.BeginReceive(byteData, 0, byteData.Length, SocketFlags.None,
                        new AsyncCallback(OnReceive), null);
                    }
                    catch (System.Exception inEx)
                    {
                        // No raw socket (no administrator rights) or no capture on it: leave Start free to try again
                        if (mainSocket != null)
                        {
                            mainSocket.Close();
                        }
                        bContinueCapturing = false;
                        Start.Enabled = true;
                        Stop.Enabled = false;
                        MessageBox.Show(inEx.Message, "FlashPack", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }


        /// <summary>
        /// Runs as the completion callback of BeginReceive. EndReceive gives the byte count, the
        /// data is parsed, and a new receive is posted only while bContinueCapturing is set, which
        /// is how Stop_Click ends the loop.
        /// </summary>
        private void OnReceive(IAsyncResult ar)
        {
            try
            {
                int nReceived = mainSocket.EndReceive(ar);

                //Analyze the bytes received...
                ParseData(byteData, nReceived);

                if (bContinueCapturing)
                {
                    byteData = new byte[8192];
                    //Another call to BeginReceive so that we continue to receive the incoming packets
                    mainSocket.BeginReceive(byteData, 0, byteData.Length, SocketFlags.None, new AsyncCallback(OnReceive), null);
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (SocketException inEx) when (inEx.SocketErrorCode == SocketError.Interrupted)
            {
                // Mono's answer, where Windows throws ObjectDisposedException, to a socket closed under a pending receive
            }
            catch (System.Exception inEx)
            {
                // Runs on the receive callback's thread, and no new receive is posted after an
                // error.
                MessageBox.Show(inEx.Message, "FlashPack", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Parse http packet to get the URL
        /// </summary>
        /// <param name="packet">packet</param>
        public void ParseUrl(string packet)
        {
            try
            {
                // Packets containing "x-video" are stored whole, then parsing continues.
                if (packet.Contains("x-video"))
                {
                    m_ListURL.Add(packet);
                }
                int index = packet.IndexOf("GET /");
                int endindex = 0;
                int nHost = 0;
                int nHostEnd = 0;
                string str = null;
                string host = null;
                // The decoded text begins with the IP and TCP headers, so a real "GET /" is never
                // at index 0. Packets without it are handled as responses in the else branch.
                if (index > 0)
                {//normal HTTP packet
                    endindex = packet.IndexOf("HTTP/");
                    if (endindex > 0)
                    {
                        // Takes the path from the slash up to the space before "HTTP/". For "GET
                        // /a.flv HTTP/1.1" with "GET /" at i, "HTTP/" is at i+11 and the length is
                        // 11-5 = 6, giving "/a.flv".
                        str = packet.Substring(index + 4, endindex - index - 5);
                        // Static assets are dropped by their path ending before the Host header is
                        // looked up.
                        if (Filter(str) == true)
                        {
                            return;
                        }
                        nHost = packet.IndexOf("Host: ");
                        if (nHost > 0)
                        {
                            nHostEnd = packet.IndexOf("\r\n", nHost);
                            if (nHostEnd > 0)
                            {
                                // Skips the six characters of "Host: " and stops at the line's
                                // CRLF.
                                host = packet.Substring(nHost + 6, nHostEnd - nHost - 6);
                                host = host.Replace("\r\n", "");
                                if (host.Contains("www.google-analytics.com"))
                                {
                                    return;
                                }
                                if (host.Contains("tc.cache.googlevideo.com"))
                                {
                                    return;
                                }

                                // The path is prefixed with scheme and host and lowercased before
                                // the media test, so the extension checks in Support match
                                // case-insensitively.
                                str = "http://" + host + str;
                                str = str.ToLower();
                                if (Support(str))
                                {
                                    // A deduplicated entry is added on this thread, then the UI
                                    // thread is asked to show whatever is still flagged as new.
                                    AddVideoItem(str);
                                    MethodInvoker listAddDelegate = new MethodInvoker(FileListAddItem);
                                    m_This.BeginInvoke(listAddDelegate);
                                }
                            }
                        }
                    }
                }
                else
                {
                    int nUrl = 0;
                    nUrl = packet.IndexOf("Location:");
                    if (nUrl > 0)
                    {
                        nHostEnd = packet.IndexOf("\r\n", nUrl);
                        if (nHostEnd > 0)
                        {
                            // Offset 10 skips "Location:" and the following space; the redirect
                            // target runs to the end of that header line.
                            str = packet.Substring(nUrl + 10, nHostEnd - nUrl - 10);
                            str = str.ToLower();
                            if (str.Contains("www.google-analytics.com"))
                            {
                                return;
                            }
                            if (str.Contains("tc.cache.googlevideo.com"))
                            {
                                return;
                            }
                            // Redirect targets are tested with SupportVideo, whereas request URLs
                            // use Support.
                            if(SupportVideo(str))
                            {
                                AddVideoItem(str);
                                MethodInvoker listAddDelegate = new MethodInvoker(FileListAddItem);
                                m_This.BeginInvoke(listAddDelegate);
                            }
                        }
                    }
                }
            }
            catch (Exception exInner)
            {
                // Any parsing error is shown from the capture thread and the packet is dropped.
                MessageBox.Show(exInner.ToString(), "FlashPack", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Adds the URL unless the same URL is already stored with a Now value less than
        /// TimeSpan.TicksPerSecond away, i.e. within one second; a repeat one second or more later
        /// is added again.
        /// </summary>
        public void AddVideoItem(string URL)
        {
            VideoData videoData = new VideoData(URL);
            bool bAdd = true;
            lock (m_VideoList) // the capture thread adds while the UI thread lists and deletes
            {
                foreach (VideoData vd in m_VideoList)
                {

                    if (vd.strUrl == videoData.strUrl)
                    {
                        if (Math.Abs((videoData.Now - vd.Now)) < TimeSpan.TicksPerSecond)
                        {
                            bAdd = false;
                            break;
                        }
                    }
                }
                if (bAdd == true)
                {
                    m_VideoList.Add(videoData);
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread. It adds one row per entry still marked bNew and clears the flag,
        /// so extra queued calls add nothing twice and rows keep the order of m_VideoList.
        /// </summary>
        public void FileListAddItem()
        {
            try
            {
                lock (m_VideoList)
                {
                    foreach(VideoData vd in m_VideoList)
                    {
                        if (vd.bNew == true)
                        {
                            ListViewItem item = new ListViewItem(vd.strUrl);
                            vd.bNew = false;
                            FileListView.Items.Add(item);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Get Video
        /// </summary>
        /// <param name="Url">URL address</param>
        /// <returns>If the file is video data return true</returns>
        public bool SupportVideo(string Url)
        {
            // Each test can only set bRet, never clear it, so the result is true if any substring
            // rule matches anywhere in the URL, e.g. "/a.flv?start=0" qualifies. ".rm" also
            // matches every ".rmvb" URL.
            bool bRet = false;
            if (Url.Contains("megavideo.com") && Url.Contains("/files/"))
            {
                bRet = true;
            }
            if (Url.Contains(".flv"))
            {
                bRet = true;
            }
            if (Url.Contains(".f4v"))
            {
                bRet = true;
            }
            if (Url.Contains(".mp3"))
            {
                bRet = true;
            }
            if (Url.Contains(".mp4"))
            {
                bRet = true;
            }
            if (Url.Contains(".wmv"))
            {
                bRet = true;
            }
            if (Url.Contains(".wma"))
            {
                bRet = true;
            }
            if (Url.Contains(".avi"))
            {
                bRet = true;
            }
            if (Url.Contains(".rmvb"))
            {
                bRet = true;
            }
            if (Url.Contains(".rm"))
            {
                bRet = true;
            }
            if (Url.Contains(".iflv"))
            {
                bRet = true;
            }
            if (Url.Contains("videoplayback?"))
            {
                bRet = true;
            }
            // Here "get_video?" counts only together with "youtube"; Support requires the
            // opposite.
            if (Url.Contains("get_video?") && Url.Contains("youtube"))
            {
                bRet = true;
            }
            if (Url.Contains("getflv"))
            {
                bRet = true;
            }

            // result
            return bRet;
        }
        /// <summary>
        /// Support media types
        /// </summary>
        /// <param name="Url">URL address</param>
        /// <returns>If the file is media data return true</returns>
        public bool Support(string Url)
        {
            // Same OR of substring tests as SupportVideo, with one extra host-and-"/files/" rule
            // and the "get_video?" rule inverted to URLs without "youtube".
            bool bRet = false;
            if (Url.Contains("megavideo.com") && Url.Contains("/files/"))
            {
                bRet = true;
            }
            if (Url.Contains("megaporn.com") && Url.Contains("/files/"))
            {
                bRet = true;
            }
            if (Url.Contains(".flv"))
            {
                bRet = true;
            }
            if (Url.Contains(".f4v"))
            {
                bRet = true;
            }
            if (Url.Contains(".mp3"))
            {
                bRet = true;
            }
            if (Url.Contains(".mp4"))
            {
                bRet = true;
            }
            if (Url.Contains(".wmv"))
            {
                bRet = true;
            }
            if (Url.Contains(".wma"))
            {
                bRet = true;
            }
            if (Url.Contains(".avi"))
            {
                bRet = true;
            }
            if (Url.Contains(".rmvb"))
            {
                bRet = true;
            }
            if (Url.Contains(".rm"))
            {
                bRet = true;
            }
            if (Url.Contains(".iflv"))
            {
                bRet = true;
            }
            if (Url.Contains("videoplayback?"))
            {
                bRet = true;
            }
            if (Url.Contains("get_video?") && !Url.Contains("youtube"))
            {
                bRet = true;
            }
            if (Url.Contains("getflv"))
            {
                bRet = true;
            }

            // result
            return bRet;
        }

        private void ParseData(byte[] byteData, int nReceived)
        {
            // IPHeader decides the protocol from the received bytes. Only TCP payloads are
            // searched, decoded with the system's default ANSI code page; UDP and other protocols
            // are ignored.
            IPHeader ipHeader = new IPHeader(byteData, nReceived);

            switch (ipHeader.ProtocolType)
            {
                case Protocol.TCP:
                    ParseUrl(Encoding.Default.GetString(byteData));
                    break;

                case Protocol.UDP:
                    break;

                case Protocol.Unknown:
                default:
                    break;
            }
        }

        /// <summary>
        /// Looks only at the last three characters of the lowercased path. "/style.css" ends in
        /// "css" and "/index.html" in "tml", so both are skipped. Paths shorter than 3 characters
        /// pass, and a query string hides the extension, e.g. "/a.js?v=2" ends in "v=2".
        /// </summary>
        public bool Filter(string url)
        {
            bool bRet = false;
            String ret = null;
            if (url.Length < 3)
            {
                return bRet;
            }
            url = url.ToLower();
            ret = url.Substring(url.Length - 3, 3);
            switch (ret)
            {
                case ".js":
                    bRet = true;
                    break;
                case "css":
                    bRet = true;
                    break;
                case "vbs":
                    bRet = true;
                    break;
                case "jpg":
                    bRet = true;
                    break;
                case "gif":
                    bRet = true;
                    break;
                case "png":
                    bRet = true;
                    break;
                case "bmp":
                    bRet = true;
                    break;
                case "swf":
                    bRet = true;
                    break;
                case "tml":
                    bRet = true;
                    break;
                default:
                    break;
            }
            return bRet;
        }

        private void FileListView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // The selection is copied first because removing items while enumerating
                // SelectedItems would change the collection being walked.
                List<ListViewItem> selectedItems = new List<ListViewItem>();
                foreach (ListViewItem selectedItem in FileListView.SelectedItems)
                {
                    selectedItems.Add(selectedItem);
                }
                foreach (ListViewItem selectedItem in selectedItems)
                {
                    lock (m_VideoList)
                    {
                        // Deletion assumes row n and m_VideoList[n] are the same entry, which
                        // holds while rows are only appended in list order; the bounds check skips
                        // the list removal when they differ.
                        int n = selectedItem.Index;
                        FileListView.Items.Remove(selectedItem);
                        if (n >= 0 && n < m_VideoList.Count)
                        {
                            m_VideoList.RemoveAt(n);
                        }
                    }
                }
            }
        }

        private void Stop_Click(object sender, EventArgs e)
        {
            try
            {
                Start.Enabled = true;
                Stop.Enabled = false;
                // The flag is cleared before Close so that the pending OnReceive, woken by the
                // close, does not post another receive.
                bContinueCapturing = false;
                mainSocket.Close();
            }
            catch (System.Exception inEx)
            {
                MessageBox.Show(inEx.Message, "FlashPack", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The socket is closed only while capturing; after Stop it is already closed.
            if (bContinueCapturing)
            {
                mainSocket.Close();
            }
        }

        private void Start_Click(object sender, EventArgs e)
        {
            try
            {
                Start.Enabled = false;
                Stop.Enabled = true;
                // On a socket failure StartCapture itself re-enables Start and disables Stop.
                StartCapture();
            }
            catch (System.Exception inEx)
            {
                MessageBox.Show(inEx.Message, "FlashPack", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Folder_Click(object sender, EventArgs e)
        {
            // Opens the FlashPack folder under the user's Documents folder in the shell.
            Process.Start(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\FlashPack");
        }

        private void FileListView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Selected rows get a blue fill, because with OwnerDraw set the default highlight is
            // not drawn.
            if (e.Item.Selected)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(51, 153, 255)))
                {
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }
            }
            SizeF size = e.Graphics.MeasureString(e.SubItem.Text, e.SubItem.Font);
            // Centres the text vertically, e.g. a 20-pixel-high cell with 12-pixel text starts the
            // text 4 pixels below the cell top.
            RectangleF rec = new RectangleF(e.Bounds.X, e.Bounds.Y + ((e.Bounds.Height - size.Height) / 2), e.Bounds.Width, size.Height);
            e.Graphics.DrawString(e.SubItem.Text, e.SubItem.Font, Brushes.Black, rec);
        }

        /// <summary>
        /// With OwnerDraw in Details view the rows are painted cell by cell in
        /// FileListView_DrawSubItem, so nothing is drawn here.
        /// </summary>
        private void FileListView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {

        }

        private void FileListView_DoubleClick(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one LinkForm opens, showing the selected URL.
            foreach (ListViewItem item in FileListView.Items)
            {
                if (item.Selected)
                {
                    LinkForm frmLink = new LinkForm();
                    frmLink.SetLink(item.SubItems[0].Text);
                    frmLink.ShowDialog(this);
                }
            }
        }
    }
}
