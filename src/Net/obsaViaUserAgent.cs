/*
 * Runs request strings against a server on background threads and keeps recent replies in a byte
 * ring buffer shared by all instances. When caching is asked for, actionRequest first tries
 * readFromCache and calls the listener at once on a hit. Otherwise it builds an HttpWorkingThread
 * from the agent's server URL and method, records it in workingThreads, starts a new Thread on
 * doRequest and returns that thread. cacheResponse stores replies through addToCache, which evicts
 * the oldest records until the new reply fits. The cache fields and the thread list are static, so
 * every instance shares them.
 */
using System;
using System.Text;
using System.Threading;
using System.Collections.Generic;

namespace FlashPack.Net
{
    public class obsaViaUserAgent
    {
        public const string GET = "GET";
        public const string POST = "POST";

        // 重復Request緩存
        private static byte[] cache;  // 緩存數組
        /// <summary>
        /// Bytes of the buffer not covered by any record; it always equals cache.Length minus the
        /// sum of the record sizes.
        /// </summary>
        private static int cacheSizeFree; // 剩余緩存區塊大小
        /// <summary>
        /// Records in insertion order: each one starts right after the previous one and wraps at
        /// the end of the array, so index 0 is the oldest.
        /// </summary>
        private static List<ResponseRecord> actionRecords;  // 緩存的ResponseRecord

        public string name = "obsaViaUserAgent";
        /// <summary>
        /// Kept when the constructor receives a null serverUrl.
        /// </summary>
        public string serverUrl = "http://www.fentaRo.com/";
        public string requestMethod = obsaViaUserAgent.GET;

        public obsaViaUserAgent(string name, int cacheSize, string serverUrl, string requestMethod)
        {
            this.name = name;
            // A negative size gives an empty buffer, in which no non-empty reply can be stored.
            cache = new byte[Math.Max(0, cacheSize)];
            cacheSizeFree = cache.Length;
            // Every construction replaces the static buffer and records, discarding replies cached
            // by earlier instances.
            actionRecords = new List<ResponseRecord>();

            if (serverUrl != null)
            {
                this.serverUrl = serverUrl;
            }
            this.requestMethod = requestMethod;
        }

        // 工作请求控制机制
        private static List<Object> workingThreads = new List<Object>();  // 工作的線程列表

        private static void addWorkingThread(HttpWorkingThread thread)
        {
            workingThreads.Add(thread);
        }

        /// <summary>
        /// Internal so the working thread side can remove itself; a thread that is not in the list
        /// is ignored.
        /// </summary>
        internal static void removeWorkingThread(HttpWorkingThread thread)
        {
            workingThreads.Remove(thread);
        }

        /// <summary>
        /// Null replies are not cached, and a false result from addToCache is ignored. Storing the
        /// same request string again adds a second record rather than replacing the first.
        /// </summary>
        internal static void cacheResponse(String requestString, byte[] response)
        {
            if (response != null)
            {
                addToCache(new ResponseRecord(requestString), response);
            }
        }

        public static byte[] readFromCache(String requestString)
        {
            byte[] response = null;

            // 判斷是否載入过
            ResponseRecord ar = null;
            // Linear search for the first record whose param equals the request. When a key is
            // stored twice, the older copy still in the buffer wins.
            for (int i = 0, size = actionRecords.Count; i < size; i++)
            {
                ar = actionRecords[i];
                if (ar.param.Equals(requestString))
                {
                    break;
                }
                else
                {
                    ar = null;
                }
            }

            // response
            if (ar != null)
            {
                response = new byte[ar.size];
                // Reads across the wrap. Example: with a buffer of length 10 and a record at 8 of
                // size 5, frontSize is min(2, 5) = 2 bytes from 8–9, then tailSize is 3 bytes from
                // 0–2.
                int frontSize = Math.Min(cache.Length - ar.startIndex, ar.size);
                Array.Copy(cache, ar.startIndex, response, 0, frontSize);
                int tailSize = ar.size - frontSize;
                if (tailSize > 0)
                {
                    Array.Copy(cache, 0, response, frontSize, tailSize);
                }
            }

            return response;
        }

        /// <summary>
        /// Returns false only when the reply cannot fit even after every record is evicted, which
        /// means it is longer than cache.Length.
        /// </summary>
        private static bool addToCache(ResponseRecord ar, byte[] response)
        {
            while (cacheSizeFree < response.Length)
            {
                if (!deleteFirstFromCache())
                {
                    return false;
                }
            }

            if (cacheSizeFree < response.Length)
            {
                return false;
            }

            int actionRecordsSize = actionRecords.Count;
            int startIndex = 0;
            if (actionRecordsSize > 0)
            {
                ResponseRecord ars = actionRecords[actionRecordsSize - 1];
                // New data starts right after the newest record, modulo the buffer length.
                // Example: with length 10 and the newest record at 7 with size 3, the start is 0.
                // Because records are contiguous, the free bytes begin exactly here.
                startIndex = (ars.startIndex + ars.size) % cache.Length;
            }
            // Writes across the wrap in the same two pieces that readFromCache reads back.
            int frontSize = Math.Min(cache.Length - startIndex, response.Length);
            Array.Copy(response, 0, cache, startIndex, frontSize);
            int tailSize = response.Length - frontSize;
            if (tailSize > 0)
            {
                Array.Copy(response, frontSize, cache, 0, tailSize);
            }

            ar.startIndex = startIndex;
            ar.size = response.Length;
            actionRecords.Add(ar);

            // Keeps the free-byte count in step with the record sizes.
            cacheSizeFree -= ar.size;

            return true;
        }

        /// <summary>
        /// Evicts the oldest record by counting its bytes free again; the bytes themselves are left
        /// in place. Returns false on an empty list so the loop in addToCache stops.
        /// </summary>
        private static bool deleteFirstFromCache()
        {
            if (actionRecords.Count == 0)
            {
                return false;
            }

            ResponseRecord ar = actionRecords[0];
            // A record with startIndex -1 was never placed in the buffer, and eviction stops at
            // it.
            if (ar.startIndex == -1)
            {
                return false;
            }

            actionRecords.RemoveAt(0);
            cacheSizeFree += ar.size;
            ar = null;

            return true;
        }

        public Thread actionRequest(obsaViaActionListener listener,
            bool cache, int requestId, string requestString, Object paramUserDefined)
        {
            // Passes a timeout of 0 through to the working thread.
            return actionRequest(listener, cache, requestId, requestString, paramUserDefined, 0);
        }

        public Thread actionRequest(obsaViaActionListener listener,
            bool cache, int requestId, string requestString, Object paramUserDefined, int timeout)
        {
            Thread actionThread = null;

            // With cache false the buffer is never read, so every request goes out on a new
            // thread.
            byte[] response = cache ? readFromCache(requestString) : null;
            if (response != null)
            {
                if (listener != null)
                {
                    // On a hit the listener runs synchronously on the caller's thread with a null
                    // failedReason, and the method returns null instead of a thread.
                    listener.onActionResponse(requestId, response, paramUserDefined, null);
                }
            }
            else
            {
                HttpWorkingThread awt = new HttpWorkingThread(listener, cache,
                    requestId, serverUrl, requestMethod, requestString, paramUserDefined, timeout);

                // Registered before the thread starts, so cancelLastAction can find it straight
                // away.
                addWorkingThread(awt);

                actionThread = new Thread(new ThreadStart(awt.doRequest));
                actionThread.Start();
            }
            return actionThread;
        }

        /// <summary>
        /// Same network path as actionRequest, but with any server and method and no cache lookup;
        /// false is passed as the cache flag.
        /// </summary>
        public static Thread actionExternalRequest(obsaViaActionListener listener,
                int requestId, string serverUrl, string requestMethod,
                string requestString, object paramUserDefined, int timeout)
        {

            Thread actionThread = null;
            HttpWorkingThread awt = new HttpWorkingThread(listener, false,
                requestId, serverUrl, requestMethod, requestString, paramUserDefined, timeout);
            addWorkingThread(awt);

            actionThread = new Thread(new ThreadStart(awt.doRequest));
            actionThread.Start();
            return actionThread;
        }

        public bool cancelLastAction()
        {
            return cancelLastAction(false);
        }

        /// <summary>
        /// Cancels the most recently added entry still in the static list, which may belong to any
        /// agent. Returns false when the list is empty.
        /// </summary>
        public bool cancelLastAction(bool ignoreResult)
        {
            int size = workingThreads.Count;
            if (size > 0)
            {
                return ((HttpWorkingThread)workingThreads[size - 1]).cancel(ignoreResult);
            }
            return false;
        }

        public bool cancelAction(Thread action)
        {
            workingThreads.Contains(action);

            return false;
        }

        /// <summary>
        /// Percent-encodes a parameter. Space, CR, LF and the listed ASCII punctuation, including
        /// '-', '.' and '~', become uppercase %XX. Other characters below 128, including control
        /// characters such as tab, are copied as they are. A null parameter throws at ToCharArray.
        /// </summary>
        public static String encode(String parameter)
        {
            char[] cs = parameter.ToCharArray();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < cs.Length; i++)
            {
                switch (cs[i])
                {
                    case ' ': sb.Append("%20"); break;
                    case '!': sb.Append("%21"); break;
                    case '\"': sb.Append("%22"); break;
                    case '#': sb.Append("%23"); break;
                    case '$': sb.Append("%24"); break;
                    case '%': sb.Append("%25"); break;
                    case '&': sb.Append("%26"); break;
                    case '\'': sb.Append("%27"); break;
                    case '(': sb.Append("%28"); break;
                    case ')': sb.Append("%29"); break;
                    case '*': sb.Append("%2A"); break;
                    case '+': sb.Append("%2B"); break;
                    case ',': sb.Append("%2C"); break;
                    case '-': sb.Append("%2D"); break;
                    case '.': sb.Append("%2E"); break;
                    case '/': sb.Append("%2F"); break;
                    case ':': sb.Append("%3A"); break;
                    case ';': sb.Append("%3B"); break;
                    case '<': sb.Append("%3C"); break;
                    case '=': sb.Append("%3D"); break;
                    case '>': sb.Append("%3E"); break;
                    case '?': sb.Append("%3F"); break;
                    case '@': sb.Append("%40"); break;
                    case '[': sb.Append("%5B"); break;
                    case '\\': sb.Append("%5C"); break;
                    case ']': sb.Append("%5D"); break;
                    case '^': sb.Append("%5E"); break;
                    case '`': sb.Append("%60"); break;
                    case '{': sb.Append("%7B"); break;
                    case '|': sb.Append("%7C"); break;
                    case '}': sb.Append("%7D"); break;
                    case '~': sb.Append("%7E"); break;
                    case '\n': sb.Append("%0A"); break;
                    case '\r': sb.Append("%0D"); break;
                    default:
                        if (cs[i] < 128)
                        {
                            sb.Append(cs[i]);
                            break;
                        }
                        // Anything else as the percent-escaped bytes of its UTF-8 form, a surrogate pair as one
                        int count = char.IsSurrogatePair(parameter, i) ? 2 : 1;
                        // Each non-ASCII character, or a surrogate pair taken together, becomes
                        // its UTF-8 bytes; for example 'é' becomes %C3%A9. A lone surrogate is
                        // encoded as the replacement character, %EF%BF%BD.
                        foreach (byte b in Encoding.UTF8.GetBytes(parameter.Substring(i, count)))
                        {
                            sb.Append("%" + b.ToString("X2"));
                        }
                        // Skips the low surrogate that has already been encoded.
                        i += count - 1;
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
