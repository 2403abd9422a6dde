/*
 * Looks up localized strings from the MultiLang resources of this assembly, keyed by an underscore
 * plus a numeric ID. Lookups follow the calling thread's CurrentUICulture, which ml_UseCulture or
 * SetThreadCulture sets.
 */
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;
using Microsoft.VisualBasic;

namespace Basler.C1PrintControlLibrary
{
    static class MLString
    {
        static string RootNamespace = "Basler.C1PrintControlLibrary";
        public static System.Resources.ResourceManager ResMgr = new ResourceManager(RootNamespace + ".MultiLang", Assembly.GetExecutingAssembly());
        public static string[] SupportedCultures = new string[] { "en", "ru" };

        public static void ml_UseCulture(CultureInfo ci)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// For ID 53, the key looked up is "_53".
        /// </summary>
        public static string ml_string(int StringID, string Text = "")
        {
            return ResMgr.GetString("_" + StringID);
        }

        public static string ml_resource(int StringID)
        {
            return ResMgr.GetString("_" + StringID);
        }
    }
}
