/*
 * Event data holding a message's sender, caption, text, type and icon, plus a Result property that
 * any holder of the instance may set.
 */
using System;

namespace SharpSetup.Base
{

    #region Message Event

    public class MessageEventArgs : EventArgs
    {
        public object Sender { get; set; }
        public string Caption { get; set; }
        public string Text { get; set; }
        public MessageType Type { get; set; }
        public MessageIcon Icon { get; set; }
        public MessageResult Result { get; set; }

    }

    #endregion
}
