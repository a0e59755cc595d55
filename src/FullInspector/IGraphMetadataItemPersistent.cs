namespace FullInspector {
    /// <summary>
    /// Marker interface to denote that IGraphMetadataItem should be serialized.
    /// </summary>
    public interface IGraphMetadataItemPersistent {
        /// <summary>
        /// Should the graph metadata itself be persisted? This should be false for instance
        /// if the metadata is to be rebuilt based on an associated type.
        /// </summary>
        bool ShouldSerialize();
    }
}
