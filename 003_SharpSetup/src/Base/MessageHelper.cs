namespace SharpSetup.Base {
    using System.Collections.Generic;

    /// <summary>
    /// Helper class allowing to show message boxes and intercept them
    /// </summary>
    public sealed class MessageHelper {
        private MessageHelper() { }

        /// <summary>
        /// A static list shared by all callers. Listeners leave it when they raise Disposed.
        /// </summary>
        static List<IMessageListener> messageListeners = new List<IMessageListener>();

        /// <summary>
        /// Registers the message listener
        /// </summary>
        /// <param name="listener">Message listener to be registered</param>
        public static void RegisterListener(IMessageListener listener) {
            // The listener is removed automatically on Disposed. Registering the same listener
            // twice adds it twice.
            listener.Disposed += (sender, e) => {
                messageListeners.Remove(listener);
            };
            messageListeners.Add(listener);
        }

        /// <summary>
        /// Shows message with specified parameters
        /// </summary>
        /// <param name="sender">the sender of the message</param>
        /// <param name="text">text</param>
        /// <param name="caption">caption</param>
        /// <param name="type">type</param>
        /// <param name="icon">icon</param>
        /// <param name="defaultResult">defaultResult</param>
        /// <returns><see cref="MessageResult"/> result</returns>
        public static MessageResult ShowMessage(object sender, string text, string caption, MessageType type, MessageIcon icon, MessageResult defaultResult) {
            MessageEventArgs args = new MessageEventArgs();
            args.Sender = sender;
            args.Text = text;
            args.Caption = caption;
            args.Type = type;
            args.Icon = icon;
            args.Result = defaultResult;

            foreach (var x in messageListeners) {
                x.OnMessage(args);
            }

            return args.Result;
        }

        /// <summary>
        /// Shows the message
        /// </summary>
        /// <param name="sender">The sender of the message</param>
        /// <param name="text">text</param>
        /// <param name="caption">caption</param>
        /// <param name="type">type</param>
        /// <param name="icon">icon</param>
        /// <returns></returns>
        public static MessageResult ShowMessage(object sender, string text, string caption, MessageType type, MessageIcon icon) {
            // The default is Yes for yes/no kinds of messages and Ok for all others.
            return ShowMessage(sender, text, caption, type, icon, type == MessageType.YesNo || type == MessageType.YesNoCancel ? MessageResult.Yes : MessageResult.Ok);
        }

        /// <summary>
        /// Shows the message
        /// </summary>
        /// <param name="sender">The sender of the message</param>
        /// <param name="text">text</param>
        /// <param name="caption">caption</param>
        /// <param name="type">type</param>
        /// <returns></returns>
        public static MessageResult ShowMessage(object sender, string text, string caption, MessageType type) {
            return ShowMessage(sender, text, caption, type, MessageIcon.None);
        }

        /// <summary>
        /// Shows the message
        /// </summary>
        /// <param name="sender">The sender of the message</param>
        /// <param name="text">text</param>
        /// <param name="caption">caption</param>        
        /// <returns></returns>
        public static MessageResult ShowMessage(object sender, string text, string caption) {
            return ShowMessage(sender, text, caption, MessageType.Ok);
        }

        /// <summary>
        /// Shows the message
        /// </summary>
        /// <param name="sender">The sender of the message</param>
        /// <param name="text">text</param>
        /// <returns></returns>
        public static MessageResult ShowMessage(object sender, string text) {
            // A null caption is passed through.
            return ShowMessage(sender, text, null);
        }
    }
}
