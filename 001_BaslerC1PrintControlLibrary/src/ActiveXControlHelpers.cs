using System;
using System.Drawing;
using System.Windows.Forms;

namespace Basler.C1PrintControlLibrary
{
    /// <summary>
    /// What a WinForms UserControl needs to behave as an ActiveX control: OLE colours and focus
    /// events that the COM container would otherwise not see.
    /// </summary>
    internal static class ActiveXControlHelpers
    {
        public static int GetOleColorFromColor(Color color)
        {
            return ColorTranslator.ToOle(color);
        }

        public static Color GetColorFromOleColor(int oleColor)
        {
            return ColorTranslator.FromOle(oleColor);
        }

        /// <summary>
        /// Called when the control itself loses focus. Once focus has left it and its children, the
        /// control forgets its active child, so focus coming back from the container starts anew.
        /// </summary>
        public static void HandleFocus(UserControl control)
        {
            if (!control.ContainsFocus)
            {
                control.ActiveControl = null;
            }
        }

        /// <summary>
        /// Hooks the handler to the losing of focus of the control and of the controls inside it.
        /// </summary>
        public static void WireUpHandlers(Control control, EventHandler handler)
        {
            if (control == null)
            {
                return;
            }
            control.LostFocus += handler;
            foreach (Control child in control.Controls)
            {
                WireUpHandlers(child, handler);
            }
        }
    }
}
