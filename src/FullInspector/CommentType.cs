namespace FullInspector {
    /// <summary>
    /// The type of comment to display.
    /// </summary>
    public enum CommentType {
        /// <summary>
        /// No type, not a comment.
        /// </summary>
        None = 0,

        /// <summary>
        /// A regular informational comment.
        /// </summary>
        Info = 1,

        /// <summary>
        /// A warning with a warning color flare.
        /// </summary>
        Warning = 2,

        /// <summary>
        /// An error with a dire color flare. This is an unusual comment to use.
        /// </summary>
        Error = 3
    }
}
