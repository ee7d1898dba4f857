namespace FTM.Data.DB
{
    /// <summary>
    /// The person table. Its rows are kept by the database.
    /// </summary>
    public static class DbPerson
    {
        private static readonly DbTable TableData = new DbTable("Person", "Persons");

        /// <summary>
        /// The person table.
        /// </summary>
        public static DbTable Table => TableData;
    }
}
