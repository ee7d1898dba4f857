namespace FTM.Data.DB
{
    /// <summary>
    /// What happens to a dependent row when the record it names is removed.
    /// </summary>
    public enum LinkRemove
    {
        /// <summary>
        /// The dependent row is removed.
        /// </summary>
        Row,

        /// <summary>
        /// The linking column of the dependent row is cleared.
        /// </summary>
        Cell
    }
}
