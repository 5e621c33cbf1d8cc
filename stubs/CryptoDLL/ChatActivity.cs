// Stand-in for CryptoDLL's chat: the lobby chat is not rebuilt, so an activity carries nothing.
namespace CryptoDLL
{
    /// <summary>What happened in a lobby's chat since the last update.</summary>
    public class ChatActivity
    {
    }
}
