/*
 * Describes one cached reply: the request string used as its key, and where its bytes sit in the
 * shared ring buffer.
 */
using System.Windows.Forms;

namespace FlashPack
{
    public class ResponseRecord
    {
        public string param;

        public int size;

        public int startIndex = -1;

        public ResponseRecord(string param)
        {
            this.param = param;
        }
    }

}
