namespace FullInspector {
    /// <summary>
    /// A serialization system - all stages must run through the same serialization
    /// system in order for circular object graphs to function correctly.
    /// </summary>
    public interface ISerializationOperator {
        /// <summary>
        /// Stores a reference to the given object and returns the allocated storage address
        /// for that object.
        /// </summary>
        int StoreObjectReference(UnityEngine.Object obj);

        /// <summary>
        /// Retrieves the previously stored ID.
        /// </summary>
        UnityEngine.Object RetrieveObjectReference(int storageId);
    }
}
