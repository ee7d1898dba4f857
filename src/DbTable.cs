using System;

namespace FTM.Data.DB
{
    /// <summary>
    /// A table definition: its name and its columns, in row order.
    /// </summary>
    public class DbTable
    {
        /// <summary>
        /// Creates a table definition.
        /// </summary>
        /// <param name="tableName">The singular table name, also the element name in the XML form.</param>
        /// <param name="displayName">The plural name shown to the user.</param>
        /// <param name="columns">The columns, in row order.</param>
        public DbTable(string tableName, string displayName, params DbColumn[] columns)
        {
            TableName = tableName;
            Columns = columns;

            TableID id;
            LinkTableID = Enum.TryParse(tableName, out id) ? (int)id : -1;
        }

        /// <summary>
        /// The singular table name.
        /// </summary>
        public string TableName { get; }

        /// <summary>
        /// The columns, in row order.
        /// </summary>
        public DbColumn[] Columns { get; }

        /// <summary>
        /// The TableID of this table, as links store it; -1 for a table TableID does not name.
        /// </summary>
        public int LinkTableID { get; }
    }
}
