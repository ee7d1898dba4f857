namespace TaldaTor.Data.Shared
{
    /// <summary>
    /// A media item's ID in the online tree; the default value holds none.
    /// </summary>
    public struct MediaID
    {
        private readonly string _id;

        /// <summary>
        /// Creates the ID from its text.
        /// </summary>
        public MediaID(string id)
        {
            _id = id;
        }

        /// <summary>
        /// Does this hold an ID?
        /// </summary>
        public bool IsValid => !string.IsNullOrEmpty(_id);

        /// <summary>
        /// The ID's text; empty when it holds none.
        /// </summary>
        public override string ToString()
        {
            return _id ?? string.Empty;
        }
    }
}
