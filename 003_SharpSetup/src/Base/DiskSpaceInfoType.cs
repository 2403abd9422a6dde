namespace SharpSetup.Base {
    /// <summary>
    /// Rows of the disk cost box, in the order of its designer rows.
    /// </summary>
    public enum DiskSpaceInfoType {
        DiskName,
        DiskSize,
        DiskFree,
        DiskReq,
        DiskState
    }
}
