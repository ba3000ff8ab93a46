using System;
using System.IO;
using System.Net;

namespace FlashPack.Net
{
    /// <summary>
    /// One request to the server, run on its own thread
    /// </summary>
    public class HttpWorkingThread
    {
        private obsaViaActionListener listener;
        private bool cache;
        private int requestId;
        private string serverUrl;
        private string requestMethod;
        private string requestString;
        private object paramUserDefined;
        private int timeout;

        private WebRequest request;
        private bool ignoreResult;

        public HttpWorkingThread(obsaViaActionListener listener, bool cache, int requestId, string serverUrl,
            string requestMethod, string requestString, object paramUserDefined, int timeout)
        {
            this.listener = listener;
            this.cache = cache;
            this.requestId = requestId;
            this.serverUrl = serverUrl;
            this.requestMethod = requestMethod;
            this.requestString = requestString;
            this.paramUserDefined = paramUserDefined;
            this.timeout = timeout;
        }

        public void doRequest()
        {
            byte[] response = null;
            object failedReason = null;
            try
            {
                request = WebRequest.Create(serverUrl + requestString);
                request.Method = requestMethod;
                if (timeout > 0)
                {
                    request.Timeout = timeout;
                }
                using (WebResponse result = request.GetResponse())
                using (Stream stream = result.GetResponseStream())
                using (MemoryStream body = new MemoryStream())
                {
                    stream.CopyTo(body);
                    response = body.ToArray();
                }
                if (cache)
                {
                    obsaViaUserAgent.cacheResponse(requestString, response);
                }
            }
            catch (Exception e)
            {
                response = null;
                failedReason = e;
            }

            request = null;

            if (!ignoreResult && listener != null)
            {
                listener.onActionResponse(requestId, response, paramUserDefined, failedReason);
            }
            obsaViaUserAgent.removeWorkingThread(this);
        }

        public bool cancel(bool ignoreResult)
        {
            WebRequest running = request;
            if (running == null)
            {
                return false;
            }
            this.ignoreResult = ignoreResult;
            running.Abort();
            return true;
        }
    }
}
