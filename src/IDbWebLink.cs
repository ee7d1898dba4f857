namespace FTM.Data.DB
{
    /// <summary>
    /// A web link attached to a record.
    /// </summary>
    public interface IDbWebLink : IDbLinkObject
    {
        /// <summary>
        /// The title shown for the link.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// The address.
        /// </summary>
        string Url { get; set; }

        /// <summary>
        /// Attaches the link to a record and saves it.
        /// </summary>
        void Attach(IDbDataObject dataObject);
    }
}
