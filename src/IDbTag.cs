namespace FTM.Data.DB
{
    /// <summary>
    /// A tag that records can carry.
    /// </summary>
    public interface IDbTag : IDbDataObject
    {
        /// <summary>
        /// The tag name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Is this one of the system's own tags?
        /// </summary>
        bool IsSystem { get; set; }

        /// <summary>
        /// The tag colour, or null.
        /// </summary>
        int? Color { get; set; }

        /// <summary>
        /// Is the tag shown emphasized?
        /// </summary>
        bool Emphasize { get; set; }

        /// <summary>
        /// The table the tag is for, or null.
        /// </summary>
        int? TableId { get; set; }
    }
}
