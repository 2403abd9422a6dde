namespace SharpSetup {
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using SharpSetup.Properties;

    internal class MessageBoxHelper {
        private MessageBoxHelper() { /* use static methods only */ }

        /// <summary>
        /// Map the system MessageBox button flags to enum, default to MessageBoxButtons.OK.
        /// </summary>
        /// <returns>A value from enum MessageBoxButtons.</returns>
        internal static MessageBoxButtons MapInt32ToMessageBoxButtons(uint messageBoxFlags) {
            // MB_TYPEMASK isolates the button bits. Values the enum does not define fall back to
            // OK.
            if (Enum.IsDefined(typeof(MessageBoxButtons), (int)(messageBoxFlags & NativeMethods.MB_TYPEMASK))) {
                return (MessageBoxButtons)(messageBoxFlags & NativeMethods.MB_TYPEMASK);
            }
            return MessageBoxButtons.OK;
        }

        /// <summary>
        /// Map the system MessageBox icon flags to enum, default to None.
        /// </summary>
        /// <returns>A value from enum MessageBoxIcon.</returns>
        internal static MessageBoxIcon MapInt32ToMessageBoxIcon(uint messageBoxFlags) {
            if (Enum.IsDefined(typeof(MessageBoxIcon), (int)(messageBoxFlags & NativeMethods.MB_ICONMASK))) {
                return (MessageBoxIcon)(messageBoxFlags & NativeMethods.MB_ICONMASK);
            }
            return MessageBoxIcon.None;
        }

        /// <summary>
        /// Map the system MessageBox default button flags to enum, default to MessageBoxDefaultButton.Button1.
        /// </summary>
        /// <returns>A value from enum MessageBoxDefaultButton.</returns>
        internal static MessageBoxDefaultButton MapInt32ToMessageBoxDefaultButton(uint messageBoxFlags) {
            // 0x300 masks the default-button bits. For example, flags of 0x100 map to Button2.
            if (Enum.IsDefined(typeof(MessageBoxDefaultButton), (int)(messageBoxFlags & 0x00000300u))) {
                return (MessageBoxDefaultButton)(messageBoxFlags & 0x00000300u);
            }
            return MessageBoxDefaultButton.Button1;
        }

        /// <summary>
        /// Show the message box, taking care of RTL display if needed.
        /// </summary>
        /// <returns>The result of showing the message box.</returns>
        internal static DialogResult Show(IWin32Window parent, string text, string caption,
                                          MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon,
                                          MessageBoxDefaultButton messageBoxDefaultButton) {
            MessageBoxOptions messageBoxOptions = new MessageBoxOptions();
            if (IsRightToLeft(parent)) {
                // A right-to-left owner control or a right-to-left culture makes the box
                // right-aligned with RTL reading.
                messageBoxOptions |= MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
            }
            return MessageBox.Show(parent, text, caption, messageBoxButtons, messageBoxIcon, messageBoxDefaultButton, messageBoxOptions);
        }

        private static bool IsRightToLeft(IWin32Window owner) {
            // Only a Control's own RightToLeft setting is checked. Other windows and a null owner
            // use the current culture.
            if (owner is Control) {
                return ((Control)owner).RightToLeft == RightToLeft.Yes;
            }
            return System.Globalization.CultureInfo.CurrentCulture.TextInfo.IsRightToLeft;
        }
    }
}
