namespace FlashPack.Net
{
    public interface obsaViaActionListener
    {
        void onActionResponse(int action, byte[] response, object paramUserDefined, object failedReason);
    }
}
