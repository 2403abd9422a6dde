namespace SharpSetup.UI.Helpers {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using SharpSetup.Base;

    /// <summary>
    /// Computes the figures of the disk cost box from the installer session and the drive the
    /// product goes to.
    /// </summary>
    internal static class SimpleDiskCostBoxHelper {
        static readonly string[] units = { "B", "KB", "MB", "GB", "TB" };

        /// <summary>
        /// The drive is that of PrimaryVolumePath; the required space is PrimaryVolumeSpaceRequired,
        /// in 512-byte units. Returns null when there is no such drive or it is not valid.
        /// </summary>
        public static Dictionary<DiskSpaceInfoType, string> GetData(Predicate<DriveInfo> isDriveValid) {
            string volume = MsiConnection.Instance.GetProperty("PrimaryVolumePath");
            if (string.IsNullOrEmpty(volume)) {
                return null;
            }

            DriveInfo drive;
            try {
                drive = new DriveInfo(volume);
            }
            catch (ArgumentException) {
                return null;
            }
            if (!isDriveValid(drive)) {
                return null;
            }

            long required;
            long.TryParse(MsiConnection.Instance.GetProperty("PrimaryVolumeSpaceRequired"), NumberStyles.Integer, CultureInfo.InvariantCulture, out required);
            required *= 512;

            long free = drive.AvailableFreeSpace;
            var data = new Dictionary<DiskSpaceInfoType, string>();
            data[DiskSpaceInfoType.DiskName] = drive.Name;
            data[DiskSpaceInfoType.DiskSize] = formatSize(drive.TotalSize);
            data[DiskSpaceInfoType.DiskFree] = formatSize(free);
            data[DiskSpaceInfoType.DiskReq] = formatSize(required);
            data[DiskSpaceInfoType.DiskState] = formatSize(free - required);
            return data;
        }

        /// <summary>
        /// A byte count in the largest unit that keeps it at 1 or more, such as "1.5 GB".
        /// </summary>
        static string formatSize(long bytes) {
            double size = bytes;
            int unit = 0;
            while (Math.Abs(size) >= 1024 && unit < units.Length - 1) {
                size /= 1024;
                unit++;
            }
            return string.Format(CultureInfo.CurrentCulture, "{0:0.##} {1}", size, units[unit]);
        }
    }
}
