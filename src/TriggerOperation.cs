namespace FTM.Data.DB
{
    /// <summary>
    /// The change to a record that runs a trigger.
    /// </summary>
    public enum TriggerOperation
    {
        Insert,
        Update,
        Delete
    }

    /// <summary>
    /// Which row of a trigger context a value is read from.
    /// </summary>
    public enum TriggerDataOption
    {
        /// <summary>
        /// The new row, or the old one when there is no new row.
        /// </summary>
        Current,
        Old,
        New
    }
}
