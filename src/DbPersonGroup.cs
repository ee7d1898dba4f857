using System;
using System.Collections.Generic;
using FTM.Data.DF;

namespace FTM.Data.DB
{
    /// <summary>
    /// Person group record. Its row has nine columns at the positions given by the Column
    /// constants; keep the constants, the table columns and the default constructor array in the
    /// same order.
    /// </summary>
    public sealed class DbPersonGroup : DbRecord, IDbPersonGroup
    {
        public const int ColumnId = 0;
        public const int ColumnName = 1;
        public const int ColumnWithType = 2;
        public const int ColumnColor = 3;
        public const int ColumnRootPersonID = 4;
        public const int ColumnSubgroup1ID = 5;
        public const int ColumnSubgroup2ID = 6;
        public const int ColumnSubgroup3ID = 7;
        public const int ColumnSubgroup4ID = 8;

        // IDbPersonGroup required properties
        public int? Color { get; set; }
        /// <summary>
        /// Like Color above, these are plain properties kept apart from the row array, so GetData
        /// and SetData do not reach them, and Data and the XML form do not carry them.
        /// </summary>
        public string Name { get; set; }
        public int SubgroupFFID { get; set; }
        public int SubgroupFMID { get; set; }
        public int SubgroupMFID { get; set; }
        public int SubgroupMMID { get; set; }

        /// <summary>
        /// ID and Name reject null. FromXmlNode accepts only a node named "PersonGroup", with case
        /// ignored.
        /// </summary>
        private static DbTable TableData =
            new DbTable("PersonGroup", "PersonGroups",
                new DbColumn("ID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay) { AllowDBNull = false },
                new DbColumn("Name", ColumnType.String, 0, IndexType.NoIndex, LoadType.NoDelay) { AllowDBNull = false },
                new DbColumn("Type", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("Color", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("RootPersonID", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("SubgroupFFID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay),
                new DbColumn("SubgroupFMID", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("SubgroupMFID", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("SubgroupMMID", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay));

        public static DbLink[] Link => LinkData;

        /// <summary>
        /// No link definitions are declared, and GetLink returns this empty array.
        /// </summary>
        private static DbLink[] LinkData = new DbLink[0];

        private static DbTrigger[] Triggers => _triggers;

        /// <summary>
        /// With no triggers, PerformTriggers runs nothing for this record type.
        /// </summary>
        private static DbTrigger[] _triggers = new DbTrigger[0];

        protected override DbTrigger[] GetTriggers() { return Triggers; }

        #region IDbPersonGroup implementation

        /// <summary>
        /// Person list
        /// </summary>
        public IEnumerable<long> Persons { get; set; }

        /// <summary>
        /// Gets or sets the subgroup type.
        /// </summary>
        public DataObjectProvider.DynamicFilterType GroupType { get; set; }

        /// <summary>
        /// Gets or sets the identifier of root person.
        /// </summary>
        public long? RootPersonId { get; set; }

        #endregion

        #region DbRecord Methods

        /// <summary>
        /// Person group db object
        /// </summary>
        /// <param name="db">Database connection</param>
        /// <param name="id">Person group ID</param>
        public DbPersonGroup(IFtmDatabase db, int id) : base(db,
            new object[]
        {
            id, // ID
            string.Empty, // Name
            0, // Type
            0,
            0, 0, 0, 0, 0, // Root person and subgroup IDs
        })
        { }

        /// <summary>
        /// Person group db object
        /// </summary>
        /// <param name="db">Database connection</param>
        /// <param name="node">XmlNode</param>
        public DbPersonGroup(IFtmDatabase db, System.Xml.XmlNode node) : base(db, node)
        { }

        /// <summary>
        /// Person group db object
        /// </summary>
        /// <param name="db">Database connection</param>
        /// <param name="data">Person group data</param>
        public DbPersonGroup(IFtmDatabase db, object[] data) : base(db, data)
        { }

        /// <summary>
        /// Person group db object
        /// </summary>
        public override IDbDataObject NewInstance(IFtmDatabase db, object[] data)
        {
            return new DbPersonGroup(db, data);
        }

        /// <summary>
        /// Person group db object
        /// </summary>
        public override IDbDataObject NewInstance(IFtmDatabase db, System.Xml.XmlNode node)
        {
            return new DbPersonGroup(db, node);
        }

        /// <summary>
        /// Person group db object
        /// </summary>
        public override IDbDataObject NewInstance(IFtmDatabase db, int id)
        {
            return new DbPersonGroup(db, id);
        }

        /// <summary>
        /// Gets the table.
        /// </summary>
        public static DbTable Table => TableData;

        /// <summary>
        /// Gets the table.
        /// </summary>
        protected override DbTable GetTable()
        {
            return Table;
        }

        /// <summary>
        /// Gets the link data.
        /// </summary>
        protected override DbLink[] GetLink()
        {
            return Link;
        }

        /// <summary>
        /// The dates live in fields, not in the row array, so Data and ToXmlNode never include
        /// them. Save still sets UpdateDate, which changes only this field and does not mark the
        /// record modified.
        /// </summary>
        private DateTime _createDate;
        private DateTime _modificationDate;
        public override DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

        public override DateTime UpdateDate
        {
            get { return _modificationDate; }
            set { _modificationDate = value; }
        }

        #endregion
    }
}
