namespace SharpSetup.Base {
    /// <summary>
    /// A check shown in the prerequisite list and answered by its Check handlers.
    /// </summary>
    public class PrerequisiteCheckItem {
        public string Title { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// 0 keeps the order in which the items were added.
        /// </summary>
        public int SortOrder { get; set; }
    }
}
