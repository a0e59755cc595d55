namespace FullInspector {
    /// <summary>
    /// Filters which inspected members are of interest.
    /// </summary>
    public interface IInspectedMemberFilter {
        /// <summary>
        /// Is the given property of interest?
        /// </summary>
        bool IsInterested(InspectedProperty property);

        /// <summary>
        /// Is the given method of interest?
        /// </summary>
        bool IsInterested(InspectedMethod method);
    }
}
