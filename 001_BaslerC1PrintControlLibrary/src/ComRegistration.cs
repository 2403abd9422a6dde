/*
 * Marks a COM-registered class as an ActiveX control by adding Control, MiscStatus, TypeLib and
 * Version subkeys under its CLSID key, and removes those same four subkeys again. Both methods
 * find the key through ClassKey: registering creates the key when it is absent, and unregistering
 * does nothing if it is missing.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Basler.C1PrintControlLibrary
{
    /// <summary>
    /// Writes and removes what makes a registered COM class an ActiveX control, under
    /// HKEY_CLASSES_ROOT\CLSID\{guid}. regasm writes the rest of the class's keys.
    /// </summary>
    internal static class ComRegistration
    {
        /// <summary>
        /// OLEMISC flags of a control: RECOMPOSEONRESIZE, CANTLINKINSIDE, INSIDEOUT,
        /// ACTIVATEWHENVISIBLE and SETCLIENTSITEFIRST.
        /// </summary>
        const int MiscStatus = 131457;

        static string ClassKey(Type t)
        {
            // The B format writes the GUID in braces, which is how CLSID key names are written.
            return @"CLSID\" + t.GUID.ToString("B");
        }

        public static void RegisterControl(Type t)
        {
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(ClassKey(t)))
            {
                key.CreateSubKey("Control").Close();

                using (RegistryKey misc = key.CreateSubKey("MiscStatus"))
                {
                    // MiscStatus gets a default value of 0, and its subkey 1 holds the flags as a
                    // decimal string.
                    misc.SetValue("", "0");
                    using (RegistryKey aspect = misc.CreateSubKey("1"))
                    {
                        aspect.SetValue("", MiscStatus.ToString());
                    }
                }

                // Only an assembly with a GuidAttribute gets a TypeLib entry. Parsing the value
                // again writes it in braces whatever form the attribute uses, and throws if it is
                // not a GUID.
                var typeLib = (GuidAttribute)Attribute.GetCustomAttribute(t.Assembly, typeof(GuidAttribute));
                if (typeLib != null)
                {
                    using (RegistryKey typeLibKey = key.CreateSubKey("TypeLib"))
                    {
                        typeLibKey.SetValue("", new Guid(typeLib.Value).ToString("B"));
                    }
                }

                Version version = t.Assembly.GetName().Version;
                using (RegistryKey versionKey = key.CreateSubKey("Version"))
                {
                    versionKey.SetValue("", version.Major + "." + version.Minor);
                }
            }
        }

        public static void UnregisterControl(Type t)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(ClassKey(t), true))
            {
                if (key == null)
                {
                    return;
                }
                foreach (string name in new[] { "Control", "MiscStatus", "TypeLib", "Version" })
                {
                    // False lets a partly registered class be cleaned up without an error for
                    // subkeys that are absent.
                    key.DeleteSubKeyTree(name, false);
                }
            }
        }
    }
}
