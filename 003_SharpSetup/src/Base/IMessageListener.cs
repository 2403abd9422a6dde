namespace SharpSetup.Base {
    using System;

    /// <summary>
    /// Answers the messages shown through MessageHelper until it raises Disposed.
    /// </summary>
    public interface IMessageListener {
        event EventHandler Disposed;

        /// <summary>
        /// Called for every message; sets e.Result to answer it.
        /// </summary>
        void OnMessage(MessageEventArgs e);
    }
}
