/*
 * Represents a tag row, a name with system, colour, emphasis and table-ID settings, over a
 * nine-slot array whose order matches the Column constants and the static table definition. The
 * IDbTag members read through DbRecord.GetData and write through SetData, so a write marks the
 * record modified and takes effect only while the record is valid. The Link list tells DbRecord
 * that TagLink rows refer to a tag by their TagID column, and the NewInstance overloads let the
 * data layer rebuild a tag from a row, an XML node or an ID.
 */
using System;
using FTM.Data.DB;

namespace FTM.Data.DB
{
    /// <summary>
    /// Tag
    /// </summary>
    public class DbTag : DbRecord, IDbTag
    {
        /// <summary>
        /// Indexes into the row array; keep them in step with the DbColumn order below and with the
        /// constructors' arrays.
        /// </summary>
        public const int ColumnId = 0;
        public const int ColumnName = 1;
        public const int ColumnIsSystem = 2;
        public const int ColumnColor = 3;
        public const int ColumnEmphasize = 4;
        public const int ColumnTableId = 5;
        public const int ColumnCreateDate = 6;
        public const int ColumnUpdateDate = 7;
        public const int ColumnUID = 8;

        // IDbTag required properties
        string IDbTag.Name
        {
            get { return GetData<string>(ColumnName); }
            set { SetData(ColumnName, value); Modified = true; }
        }
        bool IDbTag.IsSystem
        {
            // The bool cast needs a boxed bool in the slot; the constructors store false there.
            get { return GetData<bool>(ColumnIsSystem); }
            set { SetData(ColumnIsSystem, value); Modified = true; }
        }
        int? IDbTag.Color
        {
            // Color and TableId are nullable, and new tags start with null in both slots, so reads
            // can return null.
            get { return GetData<int?>(ColumnColor); }
            set { SetData(ColumnColor, value); Modified = true; }
        }
        bool IDbTag.Emphasize
        {
            get { return GetData<bool>(ColumnEmphasize); }
            set { SetData(ColumnEmphasize, value); Modified = true; }
        }
        int? IDbTag.TableId
        {
            get { return GetData<int?>(ColumnTableId); }
            set { SetData(ColumnTableId, value); Modified = true; }
        }

        // Table definition
        private static DbTable TableData =
            new DbTable("Tag", "Tags",
                new DbColumn("ID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay) { AllowDBNull = false },
                new DbColumn("Name", ColumnType.String, 50, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("IsSystem", ColumnType.Boolean, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("Color", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("Emphasize", ColumnType.Boolean, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("TableID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay),
                new DbColumn("CreateDate", ColumnType.DateTime, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("UpdateDate", ColumnType.DateTime, 0, IndexType.DoIndex, LoadType.NoDelay),
                new DbColumn("UID", ColumnType.String, 0, IndexType.NoIndex, LoadType.NoDelay) { AllowDBNull = false });

        /// <summary>
        /// Filled on the first read of Link.
        /// </summary>
        private static DbLink[] LinkData;

        public static DbLink[] Link
        {
            get
            {
                if (LinkData == null)
                {
                    // One link: TagLink rows reference a tag through DbTagLink.ColumnTagID, with
                    // LinkRemove.Row as the removal mode.
                    LinkData = new DbLink[] { new DbLink(DbUtil.TagLink, DbTagLink.ColumnTagID, LinkRemove.Row) };
                }
                return LinkData;
            }
        }

        /// <summary>
        /// New tag: empty name, not system, no colour, not emphasized, no table, both dates the
        /// local time now and UID null.
        /// </summary>
        public DbTag(IFtmDatabase db, int id)
            : base(db, new object[]
            {
                id,
                string.Empty,
                false,
                null,
                false,
                null,
                DateTime.Now,
                DateTime.Now,
                null
            })
        {
        }

        public DbTag(IFtmDatabase db, System.Xml.XmlNode node)
            : base(db, node)
        {
        }

        /// <summary>
        /// Same defaults as the ID-only constructor, with a null name stored as an empty string.
        /// </summary>
        public DbTag(IFtmDatabase db, int id, string name)
            : base(db, new object[]
            {
                id,
                name ?? string.Empty,
                false,
                null,
                false,
                null,
                DateTime.Now,
                DateTime.Now,
                null
            })
        {
        }

        public DbTag(IFtmDatabase db, object[] data)
            : base(db, data)
        {
        }

        public long SyncVersion
        {
            get { throw new NotImplementedException();}
            set { throw new NotImplementedException(); }
        }

        public static DbTable Table => TableData;

        protected override DbTable GetTable()
        {
            return Table;
        }

        protected override DbLink[] GetLink()
        {
            return DbTag.Link;
        }

        #region Date Accessors

        public override DateTime CreateDate
        {
            // Dates are stored as given but read back as UTC, so the local DateTime.Now set by a
            // constructor comes back shifted by the local offset.
            get { return ((DateTime)_data[ColumnCreateDate]).ToUniversalTime(); }
            set { _data[ColumnCreateDate] = value; Modified = true; }
        }

        public override DateTime UpdateDate
        {
            get { return ((DateTime)_data[ColumnUpdateDate]).ToUniversalTime(); }
            set { _data[ColumnUpdateDate] = value; Modified = true; }
        }

        #endregion

        /// <summary>
        /// Factory overloads that let the data layer build a tag without knowing the concrete type.
        /// </summary>
        public override IDbDataObject NewInstance(IFtmDatabase db, object[] data)
        {
            return new DbTag(db, data);
        }

        public override IDbDataObject NewInstance(IFtmDatabase db, System.Xml.XmlNode node)
        {
            return new DbTag(db, node);
        }

        public override IDbDataObject NewInstance(IFtmDatabase db, int id)
        {
            return new DbTag(db, id);
        }
    }
}
