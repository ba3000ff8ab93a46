/*
 * Sends three kinds of check request to the configured server through the base agent, and passes
 * each reply to a MainForm handler. checkNewVersion, CheckDateTime and CheckRegister each build a
 * relative request string and call actionRequest with caching off. Each call is tagged with one of
 * the ACTION_ ids and passes this instance as the listener. onActionResponse is that listener
 * callback: it decodes the reply bytes as ASCII and routes them by id to MainForm.m_This.
 * GetHTMLData is a separate, synchronous path that fetches a full URL directly and returns the
 * body text.
 */
using System;
using System.Text;
using System.Threading;
using System.Management;  //操作硬体资讯必须用到System.Management这个namespace(命名空间) 別忘了在[专案]=>[加入參考]=>[瀏覽]中找到并加入成為参考
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;


namespace FlashPack.Net
{
    public class AppUserAgent : obsaViaUserAgent, obsaViaActionListener
    {

        /// <summary>
        /// Action ids are passed as requestId and matched in the switch in onActionResponse, so
        /// each one must stay distinct.
        /// </summary>
        public const int ACTION_VERSION_CHECK = 0;

        public const int ACTION_DATETIME_CHECK = 1;

        public const int ACTION_REGISTER_CHECK = 2;

        /// <summary>
        /// These repeat the base class constants of the same names and values.
        /// </summary>
        public const string GET = "GET";
        public const string POST = "POST";

        /// <summary>
        /// Each check method overwrites this before passing it on, so it only holds the most recent
        /// request string.
        /// </summary>
        private string requestString;

        /// <summary>
        /// Always uses GET. The base constructor replaces the static cache shared by all agents, so
        /// creating this agent drops any replies cached earlier.
        /// </summary>
        public AppUserAgent(string name, int cacheSize, string serverUrl)
            : base(name, cacheSize, serverUrl, obsaViaUserAgent.GET)
        {
        }

        // interfaces
        public void checkNewVersion()
        {
            requestString = "videodownloader/playerversion.htm";
            actionRequest(this, false, ACTION_VERSION_CHECK, requestString, null);
        }

        public void CheckDateTime()
        {
            requestString = "register.php?id=" + MainForm.GetCPUID();

            actionRequest(this, false, ACTION_DATETIME_CHECK, requestString, null);
        }

        public void CheckRegister(string email, string Token)
        {
            // Values are joined as given, without the base encode, so the caller must pass text
            // that is already safe to put in a query.
            requestString = "register.php?id=" + MainForm.GetCPUID() + "&email=" + email + "&token=" + Token;

            actionRequest(this, false, ACTION_REGISTER_CHECK, requestString, null);
        }

        public void VisitWebsite()
        {
            // The returned body is discarded.
            GetHTMLData("http://www.fentaro.com/videodownloader/index.htm");
        }

        protected WebRequest GetRequest(string url)
        {
            // The timeout is in milliseconds: 30000 is 30 seconds for GetResponse.
            WebRequest request = WebRequest.Create(url);
            //防止Http协议错误
            request.Timeout = 30000;
            return request;
        }
        /// <summary>
        /// Returns the response body, or null if any step throws, because every exception is caught
        /// here. For example, a non-HTTP URL fails the HttpWebRequest cast and yields null.
        /// </summary>
        public string GetHTMLData(string url)
        {

            string data = null;
            try
            {
                //生成Http请求消息
                HttpWebRequest request = (HttpWebRequest)GetRequest(url);

                //获得网站回复结果
                WebResponse Result = request.GetResponse();
                //获得回复结果数据内容
                using (StreamReader sReader = new StreamReader(Result.GetResponseStream()))
                {
                    data = sReader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }

            return data;
        }

        // obsaViaActionListener

        public new Thread actionRequest(obsaViaActionListener listener,
                bool cache, int requestId, string requestString, object paramUserDefined)
        {
            // Hides the base five-argument overload to supply a 45000 ms timeout instead of 0.
            // Because this uses new rather than override, calls made through an obsaViaUserAgent
            // reference still get timeout 0.
            return actionRequest(listener, cache, requestId, requestString, paramUserDefined, 45000);
        }

        /// <summary>
        /// A null response ends the call and failedReason is never read. Any exception from
        /// decoding or from the MainForm handlers is swallowed, so none escapes to the calling
        /// thread.
        /// </summary>
        public void onActionResponse(int action, byte[] response, object paramUserDefined, object failedReason)
        {
            try
            {
                if (response == null)
                {
                    return;
                }

                // 先作为String取数据
                String responseString = null;
                // ASCII decoding turns every byte above 127 into '?', so only plain ASCII replies
                // arrive intact.
                ASCIIEncoding responseEncoding = new ASCIIEncoding();

                switch (action)
                {
                    case ACTION_VERSION_CHECK:
                        {
                            responseString = responseEncoding.GetString(response);
                            MainForm.m_This.DoVersionCheck(responseString);
                        }
                        break;

                    case ACTION_DATETIME_CHECK:
                        {
                            responseString = responseEncoding.GetString(response);
                            MainForm.m_This.DoDateCheck(responseString);
                        }
                        break;
                    case ACTION_REGISTER_CHECK:
                        {
                            responseString = responseEncoding.GetString(response);
                            MainForm.m_This.DoRegisterCheck(responseString);
                        }
                        break;
                    // Unknown action ids are ignored.
                    default:
                        {
                        }
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
    }

}
