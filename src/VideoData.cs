using System;

namespace FlashPack
{
    /// <summary>
    /// A captured media link
    /// </summary>
    public class VideoData
    {
        public string strUrl;

        public long Now; // Ticks of the moment it was captured

        public bool bNew = true; // Not yet shown in the list

        public VideoData(string url)
        {
            strUrl = url;
            Now = DateTime.Now.Ticks;
        }
    }
}
