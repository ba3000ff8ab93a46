namespace FlashPack.Sniff
{
    /// <summary>
    /// The protocols carried by an IP packet that the capture tells apart
    /// </summary>
    public enum Protocol
    {
        TCP = 6,
        UDP = 17,
        Unknown = -1
    }

    /// <summary>
    /// The header of a captured IPv4 packet
    /// </summary>
    public class IPHeader
    {
        private byte byProtocol; // Tenth byte of the IPv4 header: the protocol carried

        public IPHeader(byte[] byBuffer, int nReceived)
        {
            if (nReceived > 9)
            {
                byProtocol = byBuffer[9];
            }
        }

        public Protocol ProtocolType
        {
            get
            {
                switch (byProtocol)
                {
                    case 6:
                        return Protocol.TCP;
                    case 17:
                        return Protocol.UDP;
                    default:
                        return Protocol.Unknown;
                }
            }
        }
    }
}
