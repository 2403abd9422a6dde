using System;
using System.IO;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Writes what the msi and advapi32 stand-ins read: package files and the registry store.
    /// </summary>
    static class Stores
    {
        public static string TempFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "sharpsetup-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        public static string Package(params string[] lines)
        {
            string path = Path.Combine(TempFolder(), "package.msi");
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>Starts an empty registry store for the advapi32 stand-in.</summary>
        public static string NewRegistry()
        {
            string root = TempFolder();
            Environment.SetEnvironmentVariable("REGISTRY_STUB_ROOT", root);
            return root;
        }

        /// <summary>key is a full name such as HKEY_LOCAL_MACHINE\SOFTWARE\X; view is "64" or "32".</summary>
        public static void RegistryValue(string view, string key, string name, string type, byte[] data)
        {
            string folder = Path.Combine(Environment.GetEnvironmentVariable("REGISTRY_STUB_ROOT"), view, key.Replace('\\', '/'));
            Directory.CreateDirectory(folder);
            using (var file = File.Create(Path.Combine(folder, name)))
            {
                byte[] header = Encoding.ASCII.GetBytes(type + "\n");
                file.Write(header, 0, header.Length);
                file.Write(data, 0, data.Length);
            }
        }

        public static byte[] Wide(params string[] strings)
        {
            return Encoding.Unicode.GetBytes(string.Join("\0", strings) + "\0");
        }
    }

    static class Ui
    {
        /// <summary>Pumps window messages until done() holds or the seconds run out.</summary>
        public static bool PumpUntil(System.Func<bool> done, double seconds = 10)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (!done() && DateTime.UtcNow < deadline)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return done();
        }
    }
}
