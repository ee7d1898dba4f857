namespace FTM.Data.DB
{
    #region Data Types

    #region Imports

    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using System.Xml;
    using FTM.Data.DF.Utils;
    #endregion

    #region DbDynamicFilterItem

    /// <summary>
    /// A dynamic filter item definition.
    /// <para>
    /// Table: DynamicFilterItem (DynamicFilter)
    /// </para>
    /// </summary>
    public sealed partial class DbDynamicFilterItem : DbRecord, IDbDynamicFilterItem
    {
        #region Column Offsets

        /// <summary>
        /// ID - Internal record id
        /// </summary>
        public const Int32 ColumnId = 0;

        /// <summary>
        /// FilterID - filter converted into this Item
        /// </summary>
        public const Int32 ColumnFilterID = 1;

        /// <summary>
        /// FilterItemJson - Filter Json string
        /// </summary>
        public const Int32 ColumnFilterJson = 2;

        /// <summary>
        /// FilterItemSQL - Compiled sql query for this filterItem
        /// </summary>
        public const Int32 ColumnFilterSQL = 3;

        /// <summary>
        /// OperationID - Logical operation between filters: 
        /// Add/Subtract/Intersect/XOR;
        /// </summary>
        public const Int32 ColumnOperationID = 4;

        /// <summary>
        /// IncludeID - Include operation between filters
        /// </summary>
        public const Int32 ColumnIncludeID = 5;

        /// <summary>
        /// IncludeFilter - This will be included to result set prior
        /// Performing indicated operation
        /// </summary>
        public const Int32 ColumnIncludeFilter = 6;

        /// <summary>
        /// OrderNum - Order Number in filter
        /// </summary>
        public const Int32 ColumnOrderNum = 7;

        /// <summary>
        /// ParentItem - This item is included to ParentItem filter
        /// </summary>
        public const Int32 ColumnParentItem = 8;

        /// <summary>
        /// UID - Unique user defined identifier
        /// </summary>
        public const Int32 ColumnUID = 9;

        #endregion
        #region Database Triggers

        /// <summary>
        /// Shared, lazily built empty trigger array, the same pattern as in DbDynamicFilter.
        /// </summary>
        private static DbTrigger[] _triggers;

        // Triggers
        // --------
        // This DynamicFilter can synchronize with:
        // - None

        /// <summary>
        /// No links exist
        /// </summary>
        public static DbLink[] Link
        {
            // Null rather than empty; callers of GetLink must handle null.
            [DebuggerStepThrough]
            get { return null; }
        }

        /// <summary>
        /// Setup database processing triggers
        /// </summary>
        private static DbTrigger[] Triggers
        {
            [DebuggerStepThrough]
            get
            {
                // A race here only creates an extra empty array, so no locking is used.
                if (_triggers == null)
                {
                    _triggers = new DbTrigger[0];
                }
                return _triggers;
            }
        }

        /// <summary>
        /// Setup database processing triggers
        /// </summary>
        /// <returns>Enumeration of database triggers in effect</returns>
        protected override DbTrigger[] GetTriggers()
        {
            // No triggers: saving an item never updates related tables automatically.
            return Triggers;
        }

        #endregion Triggers

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DbDynamicFilterItem"/> class.
        /// </summary>
        /// <param name="db">the database associated with the DynamicFilter</param>
        /// <param name="id">id of object</param>
        public DbDynamicFilterItem(IFtmDatabase db, Int32 id)
            : base(db, new Object[] { id, 0, String.Empty, String.Empty, 0, 0, 0, 0, 0, null })
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbDynamicFilterItem"/> class.
        /// </summary>
        /// <param name="db">the database associated with the DynamicFilter</param>
        /// <param name="node">xml data</param>
        public DbDynamicFilterItem(IFtmDatabase db, XmlNode node)
            : base(db, node)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbDynamicFilterItem"/> class.
        /// </summary>
        /// <param name="db">the database associated with the DynamicFilter</param>
        /// <param name="data">a list of fields to create the object</param>
        public DbDynamicFilterItem(IFtmDatabase db, Object[] data)
            : base(db, data)
        {
        }

        #endregion

        #region Table Information

        /// <summary>
        /// Ten columns, in the order of the Column* constants; FilterID is indexed so that a
        /// filter's items can be looked up by filter.
        /// </summary>
        private static DbTable TableData = new DbTable
        (
            "DynamicFilterItem", // table name
            "DynamicFilterItems", // display name
            new[]
            {   //  name,              type,             size, index,             load
                new DbColumn("ID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay) { AllowDBNull = false },
                new DbColumn("FilterID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay),
                new DbColumn("ColumnFilterJson", ColumnType.String, 10000, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("ColumnFilterSQL", ColumnType.String, 10000, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("OperationID", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay) { AllowDBNull = false },
                new DbColumn("IncludeID", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("IncludeFilter", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("OrderNum", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("ParentItem", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("UID", ColumnType.String, 0, IndexType.NoIndex, LoadType.NoDelay) { AllowDBNull = false },
            }
        );

        /// <summary>
        /// Table definition
        /// </summary>
        public static DbTable Table
        {
            [DebuggerStepThrough]
            get { return TableData; }
        }

        /// <summary>
        /// Answer the table used by this data object
        /// </summary>
        /// <returns></returns>
        protected override DbTable GetTable()
        {
            return Table;
        }

        /// <summary>
        /// Answer the linkage provided by this data object
        /// </summary>
        /// <returns></returns>
        protected override DbLink[] GetLink()
        {
            return Link;
        }

        #endregion Table Information

        #region DbDataObject Members

        /// <summary>
        /// Gets or sets CreateDate property. Provided only for interface IDbDataObject.
        /// There is no such field in database, this property is not actually implemented and returns a current moment.
        /// </summary>
        public override DateTime CreateDate
        {
            // There is no stored creation time; each read returns the current clock and the setter
            // is a no-op.
            [DebuggerStepThrough]
            get { return DateTime.Now; }
            [DebuggerStepThrough]
            set { }
        }

        /// <summary>
        /// Gets or sets UpdateDate property. Provided only for interface IDbDataObject.
        /// There is no such field in database, this property is not actually implemented and returns a current moment.
        /// </summary>
        public override DateTime UpdateDate
        {
            // Not persisted; reads give the current time and writes are dropped.
            [DebuggerStepThrough]
            get { return DateTime.Now; }
            [DebuggerStepThrough]
            set { }
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// Answer a new instance of this object
        /// </summary>
        /// <param name="db">the database to use</param>
        /// <param name="data">create a new object from a list of fields</param>
        /// <returns></returns>
        public override IDbDataObject NewInstance(IFtmDatabase db, Object[] data)
        {
            // The data array must follow the ten-column layout defined in TableData.
            return new DbDynamicFilterItem(db, data);
        }

        /// <summary>
        /// Answer a new instance of this object
        /// </summary>
        /// <param name="db">the database to use</param>
        /// <param name="node">create a new object from xml data</param>
        /// <returns></returns>
        public override IDbDataObject NewInstance(IFtmDatabase db, XmlNode node)
        {
            // Built from XML through the base record; the field layout comes from the same table
            // definition.
            return new DbDynamicFilterItem(db, node);
        }

        /// <summary>
        /// Answer a new instance of this object
        /// </summary>
        /// <param name="db">the database to use.  Null means create an unbound object</param>
        /// <param name="id">Id of the object to load</param>
        /// <returns></returns>
        public override IDbDataObject NewInstance(IFtmDatabase db, Int32 id)
        {
            // Seeds the default field values for a new, unsaved item.
            return new DbDynamicFilterItem(db, id);
        }

        #endregion

        #region Properties

        /// <summary>
        /// FilterID - filter converted into this Item
        /// </summary>
        Int32 IDbDynamicFilterItem.FilterID
        {
            // IntegralUnboxing is used instead of a direct cast so that stored integers of another
            // boxed width still read as Int32.
            get { return IntegralUnboxing.ToInt32(_data[ColumnFilterID]); }
            set
            {
                // Comparison goes through the same conversion, so a stored Int64 equal to value
                // counts as unchanged and Modified stays false.
                if (IntegralUnboxing.ToInt32(_data[ColumnFilterID]) == value)
                {
                    return;
                }
                // Stores a boxed Int32, which may differ from the boxed type produced when
                // loading.
                _data[ColumnFilterID] = value;
                Modified = true;
            }
        }

        /// <summary>
        /// FilterItemJson - Filter Json string
        /// </summary>
        String IDbDynamicFilterItem.FilterItemJson
        {
            // A direct string cast; DBNull in this slot would throw rather than yield null.
            get { return (String)_data[ColumnFilterJson]; }
            set
            {
                // String equality is by value, so reassigning identical JSON does not set
                // Modified.
                if ((String)_data[ColumnFilterJson] == value)
                {
                    return;
                }
                _data[ColumnFilterJson] = value;
                Modified = true;
            }
        }

        /// <summary>
        /// FilterItemSQL - Compiled sql query for this filterItem
        /// </summary>
        String IDbDynamicFilterItem.FilterItemSQL
        {
            // Holds the compiled query text kept alongside the JSON; this class does not keep the
            // two in step.
            get { return (String)_data[ColumnFilterSQL]; }
            set
            {
                // An unchanged query string leaves the record clean.
                if ((String)_data[ColumnFilterSQL] == value)
                {
                    return;
                }
                _data[ColumnFilterSQL] = value;
                Modified = true;
            }
        }

        /// <summary>
        /// OperationID - Internal ID of operation between filters
        /// </summary>
        Int32 IDbDynamicFilterItem.OperationID
        {
            // This value is only stored here; what each number means is decided by the code that
            // interprets it.
            get { return IntegralUnboxing.ToInt32(_data[ColumnOperationID]); }
            set
            {
                if (IntegralUnboxing.ToInt32(_data[ColumnOperationID]) == value)
                {
                    return;
                }
                // Setting Modified only on an actual change avoids needless saves.
                _data[ColumnOperationID] = value;
                Modified = true;
            }
        }

        /// <summary>
        /// IncludeID - Include operation between filters
        /// </summary>
        Int32 IDbDynamicFilterItem.IncludeID
        {
            // Read through IntegralUnboxing, so a boxed Int64 or Int16 still reads as Int32.
            get { return IntegralUnboxing.ToInt32(_data[ColumnIncludeID]); }
            set
            {
                if (IntegralUnboxing.ToInt32(_data[ColumnIncludeID]) == value)
                {
                    return;
                }
                _data[ColumnIncludeID] = value;
                Modified = true;
            }
        }

        /// <summary>
        /// IncludeFilter - Filter included to result set prior performing indicated operation
        /// </summary>
        Int32 IDbDynamicFilterItem.IncludeFilter
        {
            // Stored as a plain integer; no check is made here that it refers to an existing
            // filter.
            get { return IntegralUnboxing.ToInt32(_data[ColumnIncludeFilter]); }
            set
            {
                if (IntegralUnboxing.ToInt32(_data[ColumnIncludeFilter]) == value)
                {
                    return;
                }
                _data[ColumnIncludeFilter] = value;
                Modified = true;
            }
        }

        /// <summary>
        /// OrderNum - Order Number in filter
        /// </summary>
        Int32 IDbDynamicFilterItem.OrderNum
        {
            // Only stored here; nothing in this class enforces unique or contiguous order numbers.
            get { return IntegralUnboxing.ToInt32(_data[ColumnOrderNum]); }
            set
            {
                if (IntegralUnboxing.ToInt32(_data[ColumnOrderNum]) == value)
                {
                    return;
                }
                _data[ColumnOrderNum] = value;
                Modified = true;
            }
        }

        /// <summary>
        /// ParentItem - This item is included to ParentItem filter
        /// </summary>
        Int32 IDbDynamicFilterItem.ParentItem
        {
            // Stored as a plain integer reference; nothing here prevents an item from naming
            // itself or forming a cycle.
            get { return IntegralUnboxing.ToInt32(_data[ColumnParentItem]); }
            set
            {
                if (IntegralUnboxing.ToInt32(_data[ColumnParentItem]) == value)
                {
                    return;
                }
                _data[ColumnParentItem] = value;
                Modified = true;
            }
        }

        /// <summary>
        /// IDMask used to cache certain type of dynamic filter.
        /// </summary>
        public TableIDMask TableIDMask { get; set; }

        #endregion Properties

        #region IComparable implementation
        /// <summary>
        /// Implement IComparable so we can sort
        /// </summary>
        /// <param name="obj">object to compare with this object</param>
        /// <returns>-1, 0, 1</returns>
        Int32 IComparable.CompareTo(object obj)
        {
            // Non-items and null both throw ArgumentException.
            var other = obj as IDbDynamicFilterItem;
            if (other == null)
            {
                StringBuilder message = new StringBuilder();
                message.AppendFormat("Object is not a(n) {0}", GetType().Name);
                throw new ArgumentException(message.ToString());
            }
            // Ordering is by ToString text, so the sort order follows however DbRecord formats
            // itself.
            return ToString().CompareTo(other.ToString());
        }
        #endregion IComparable implementation
    }

    #endregion

    #endregion
}
