namespace FTM.Data.DF
{
    /// <summary>
    /// Provides the data objects that dynamic filters work on.
    /// </summary>
    public static class DataObjectProvider
    {
        /// <summary>
        /// The kind of a dynamic filter.
        /// </summary>
        public enum DynamicFilterType
        {
        }
    }
}
