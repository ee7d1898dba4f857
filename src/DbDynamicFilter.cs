namespace FTM.Data.DB
{
    #region Data Types

    #region Imports

    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using FTM.Data.DF;

    #endregion

    #region DbDynamicFilter

    /// <summary>
    /// A dynamic filter definition.
    /// <para>
    /// Table: DynamicFilter (DynamicFilters)
    /// </para>
    /// </summary>
    public sealed partial class DbDynamicFilter : DbRecord, IDbDynamicFilter
    {
        #region Column Offsets

        /// <summary>
        /// ID - Internal record id
        /// </summary>
        public const Int32 ColumnId = 0;

        /// <summary>
        /// Name - Name of filter tile
        /// </summary>
        public const Int32 ColumnName = 1;

        /// <summary>
        /// ColumnNameType - Type of filter
        /// </summary>
        public const Int32 ColumnNameType = 2;

        /// <summary>
        /// ColumnRootPersonID - root person for filter
        /// </summary>
        public const Int32 ColumnRootPersonID = 3;

        /// <summary>
        /// ColumnColors - colors for UI. 4 colors: 0:255:216:230, 0:255:255:140, 0:144:238:144, 0:220:220:220
        /// </summary>
        public const Int32 ColumnColors = 4;

        /// <summary>
        /// Flag determimes is this dynamic filter frozen (from paste operation)
        /// </summary>
        public const Int32 ColumnIsFrozen = 5;

        /// <summary>
        /// UID - Unique user defined identifier
        /// </summary>
        public const Int32 ColumnUID = 6;

        #endregion
        #region Database Triggers

        /// <summary>
        /// Built lazily by the Triggers getter and never replaced afterwards, so every instance
        /// shares the same empty array.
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
            // Null rather than an empty array, so callers of GetLink must check for null before
            // iterating.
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
                // An unsynchronised check: two threads racing here can each assign a fresh empty
                // array, which is harmless because both are empty and interchangeable.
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
            // Always an empty trigger set; this record keeps no other table in step when it is
            // saved.
            return Triggers;
        }

        #endregion Triggers

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DbDynamicFilter"/> class.
        /// </summary>
        /// <param name="db">the database associated with the DynamicFilter</param>
        /// <param name="id">id of object</param>
        public DbDynamicFilter(IFtmDatabase db, Int32 id)
            : base(db, new Object[] { id, String.Empty, 0, 0, String.Empty, 0, null })
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbDynamicFilter"/> class.
        /// </summary>
        /// <param name="db">the database associated with the DynamicFilter</param>
        /// <param name="node">xml data</param>
        public DbDynamicFilter(IFtmDatabase db, XmlNode node)
            : base(db, node)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbDynamicFilter"/> class.
        /// </summary>
        /// <param name="db">the database associated with the DynamicFilter</param>
        /// <param name="data">a list of fields to create the object</param>
        public DbDynamicFilter(IFtmDatabase db, Object[] data)
            : base(db, data)
        {
        }

        #endregion

        #region Table Information

        /// <summary>
        /// Column order here must match the Column* offset constants above, because the properties
        /// index _data by those constants. The ColumnRootPersonID and ColumnColors entries carry no
        /// AllowDBNull = false, so a stored row may hold null there.
        /// </summary>
        private static DbTable TableData = new DbTable
        (
            "DynamicFilter", // table name
            "DynamicFilters", // display name
            new[]
            {   //  name,            type,                size, index,             load
                new DbColumn("ID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay) { AllowDBNull = false },
                new DbColumn("ColumnName", ColumnType.String, 10000, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("ColumnNameType", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay) { AllowDBNull = false },
                new DbColumn("ColumnRootPersonID", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("ColumnColors", ColumnType.String, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("ColumnIsFrozen", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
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
            // There is no stored date, so every read returns a different value; comparing or
            // sorting on it gives no stable result.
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
            // Same as CreateDate: computed on every read and the setter discards its value.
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
            // The array is passed straight to the base record, so its layout must follow the
            // column offsets.
            return new DbDynamicFilter(db, data);
        }

        /// <summary>
        /// Answer a new instance of this object
        /// </summary>
        /// <param name="db">the database to use</param>
        /// <param name="node">create a new object from xml data</param>
        /// <returns></returns>
        public override IDbDataObject NewInstance(IFtmDatabase db, XmlNode node)
        {
            return new DbDynamicFilter(db, node);
        }

        /// <summary>
        /// Answer a new instance of this object
        /// </summary>
        /// <param name="db">the database to use.  Null means create an unbound object</param>
        /// <param name="id">Id of the object to load</param>
        /// <returns></returns>
        public override IDbDataObject NewInstance(IFtmDatabase db, Int32 id)
        {
            return new DbDynamicFilter(db, id);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name - Name of filter tile
        /// <para>
        /// this data is not searchable.
        /// </para>
        /// </summary>
        String IDbDynamicFilter.Name
        {
            // A direct cast; a DBNull in this slot would throw InvalidCastException instead of
            // returning null.
            get { return (String)base._data[ColumnName]; }
            set
            {
                // Skipping an equal value keeps Modified false, so assigning the current name does
                // not mark the record dirty.
                if ((String)base._data[ColumnName] == value)
                {
                    return;
                }
                base._data[ColumnName] = value;
                Modified = true;
            }
        }

        /// <summary>
        /// ColumnNameType - Type of filter
        /// </summary>
        DataObjectProvider.DynamicFilterType IDbDynamicFilter.Type
        {
            get
            {
                // An unboxing cast to the enum only works when the boxed value is that enum or its
                // underlying integer type; a boxed Int64 from storage would throw here.
                return (DataObjectProvider.DynamicFilterType)base._data[ColumnNameType];
            }
            set
            {
                if ((DataObjectProvider.DynamicFilterType)base._data[ColumnNameType] == value)
                {
                    return;
                }
                // Stores the enum boxed as itself, not as Int32, so the slot's boxed type can
                // differ depending on whether it was loaded or assigned.
                base._data[ColumnNameType] = value;
                Modified = true;
            }
        }
        
        /// <summary>
        /// ColumnRootPersonID - root person for filter
        /// </summary>
        Int32 IDbDynamicFilter.RootPersonID
        {
            // A plain (Int32) unbox, unlike the IntegralUnboxing used in DbDynamicFilterItem, so a
            // boxed Int64 or DBNull in this nullable column throws.
            get { return (Int32)base._data[ColumnRootPersonID]; }
            set
            {
                if ((Int32)base._data[ColumnRootPersonID] == value)
                {
                    return;
                }
                base._data[ColumnRootPersonID] = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Collection of colors of UI
        /// </summary>
        IEnumerable<Color> IDbDynamicFilter.Colors
        {
            // Kept in ColumnColors as A:R:G:B, separated by ", "; an empty or null cell holds none.
            get
            {
                var colors = (String)base._data[ColumnColors];
                if (String.IsNullOrEmpty(colors))
                {
                    return Enumerable.Empty<Color>();
                }
                return colors.Split(',')
                    .Select(c => c.Split(':').Select(Int32.Parse).ToArray())
                    .Select(p => Color.FromArgb(p[0], p[1], p[2], p[3]))
                    .ToList();
            }
            set
            {
                base._data[ColumnColors] = value == null
                    ? String.Empty
                    : String.Join(", ", value.Select(c => String.Format("{0}:{1}:{2}:{3}", c.A, c.R, c.G, c.B)));
                Modified = true;
            }
        }

        /// <summary>
        /// Answer the UI color at a position, or null when the filter has fewer colors
        /// </summary>
        /// <param name="index">zero-based position of the color</param>
        /// <returns></returns>
        private Color? GetColor(Int32 index)
        {
            var colors = ((IDbDynamicFilter)this).Colors.ToList();
            return index < colors.Count ? colors[index] : (Color?)null;
        }

        /// <summary>
        /// Color1 - Color of UI
        /// </summary>
        Color? IDbDynamicFilter.Color1
        {
            get { return GetColor(0); }
        }

        /// <summary>
        /// Color2 - Color of UI
        /// </summary>
        Color? IDbDynamicFilter.Color2
        {
            get { return GetColor(1); }
        }

        /// <summary>
        /// Color3 - Color of UI
        /// </summary>
        Color? IDbDynamicFilter.Color3
        {
            get { return GetColor(2); }
        }

        /// <summary>
        /// Color4 - Color of UI
        /// </summary>
        Color? IDbDynamicFilter.Color4
        {
            get { return GetColor(3); }
        }

        /// <summary>
        /// Set single color of UI
        /// </summary>
        /// <param name="color"></param>
        void IDbDynamicFilter.SetSingleColor(Color? color)
        {
            // The given color becomes the only one; null leaves none.
            ((IDbDynamicFilter)this).Colors = color.HasValue ? new[] { color.Value } : new Color[0];
        }

        /// <summary>
        /// This item is frozen by paste/copy procedure
        /// </summary>
        Boolean IDbDynamicFilter.IsFrozen
        {
            // The column is declared Integer: a row read back from the table or from XML holds an
            // Int32 there, and the setter a Boolean, so the stored value is converted.
            get { return Convert.ToBoolean(base._data[ColumnIsFrozen]); }
            set
            {
                if (Convert.ToBoolean(base._data[ColumnIsFrozen]) == value)
                {
                    return;
                }
                // Writes a boxed Boolean into a column declared Integer; the XML form writes it as
                // 1 or 0.
                base._data[ColumnIsFrozen] = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Result Set of Dynamic filter for persons domain
        /// </summary>
        public IEnumerable<Tuple<Int64, Int64>> Persons { get; set; }

        /// <summary>
        /// False while calculation of resultSet is still not ready and
        /// therefore takn be not shown
        /// </summary>
        public Boolean ResultSetIsReady { get; set; }

        #endregion Properties

        #region IComparable implementation
        /// <summary>
        /// Implement IComparable so we can sort
        /// </summary>
        /// <param name="obj">object to compare with this object</param>
        /// <returns>-1, 0, 1</returns>
        Int32 IComparable.CompareTo(object obj)
        {
            // Any object not implementing IDbDynamicFilter is rejected, including null, which
            // throws rather than sorting first.
            var other = obj as IDbDynamicFilter;
            if (other == null)
            {
                StringBuilder message = new StringBuilder();
                message.AppendFormat("Object is not a(n) {0}", GetType().Name);
                throw new ArgumentException(message.ToString());
            }
            // Orders by ToString text, not by id, so two different filters with equal text compare
            // as 0.
            return ToString().CompareTo(other.ToString());
        }
        #endregion IComparable implementation
    }

    #endregion

    #endregion
}
