using UnityEngine;

namespace SollaRix.Client.UI
{
    /// <summary>
    /// One row of the chat panel: the sender's nickname and the message text. The castle screen
    /// clones the table's template row and fills both labels.
    /// </summary>
    public sealed class ChatMessageController : MonoBehaviour
    {
        public UILabel Nickname;
        public UILabel Message;
    }
}
