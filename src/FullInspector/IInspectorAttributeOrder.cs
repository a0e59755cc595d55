namespace FullInspector {
    /// <summary>
    /// An attribute that carries an ordering value.
    /// </summary>
    public interface IInspectorAttributeOrder {
        /// <summary>
        /// The order of the attribute.
        /// </summary>
        double Order {
            // Read-only. Used as the sort key for ordering attributes.
            get;
        }
    }
}
