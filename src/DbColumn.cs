namespace FTM.Data.DB
{
    /// <summary>
    /// One column of a table definition.
    /// </summary>
    public class DbColumn
    {
        private readonly LoadType _load;

        /// <summary>
        /// Creates a column; it allows null unless AllowDBNull is set to false.
        /// </summary>
        /// <param name="name">The column name, also the element name in the XML form.</param>
        /// <param name="type">The kind of value the column holds.</param>
        /// <param name="size">The largest size of the value.</param>
        /// <param name="index">Whether the column is indexed.</param>
        /// <param name="load">Whether the column is delay-loaded.</param>
        public DbColumn(string name, ColumnType type, int size, IndexType index, LoadType load)
        {
            Name = name;
            Type = type;
            _load = load;
            AllowDBNull = true;
        }

        /// <summary>
        /// The column name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The kind of value the column holds.
        /// </summary>
        public ColumnType Type { get; }

        /// <summary>
        /// May the column hold null?
        /// </summary>
        public bool AllowDBNull { get; set; }

        /// <summary>
        /// Is the column read from the database only when it is first asked for?
        /// </summary>
        public bool DelayLoad => _load == LoadType.DoDelay;
    }
}
