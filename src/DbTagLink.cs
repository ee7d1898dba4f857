/*
 * Joins a tag to a record in another table: each row holds the tag ID plus the linked record's ID
 * and its table's LinkTableID, over a seven-slot array ordered like the Column constants and the
 * table definition. The IDbLinkObject members expose that target pair, and setting
 * LinkedDataObject fills the pair and saves at once through DbRecord.Save. The link list is empty,
 * so no other table is declared as pointing at tag links.
 */
using System;

namespace FTM.Data.DB
{
    /// <summary>
    /// Tag Link
    /// </summary>
    public class DbTagLink : DbRecord, IDbLinkObject
    {
        /// <summary>
        /// Positions in the row array, matching the DbColumn order and the constructor's array.
        /// </summary>
        public const int ColumnId = 0;
        public const int ColumnTagID = 1;
        public const int ColumnLinkID = 2;
        public const int ColumnLinkTableID = 3;
        public const int ColumnCreateDate = 4;
        public const int ColumnUpdateDate = 5;
        public const int ColumnUID = 6;

        private static DbTable TableData =
            new DbTable("TagLink", "TagLinks",
                new DbColumn("ID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay) { AllowDBNull = false },
                new DbColumn("TagID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay),
                new DbColumn("LinkID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay),
                new DbColumn("LinkTableID", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("CreateDate", ColumnType.DateTime, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("UpdateDate", ColumnType.DateTime, 0, IndexType.DoIndex, LoadType.NoDelay),
                new DbColumn("UID", ColumnType.String, 0, IndexType.NoIndex, LoadType.NoDelay) { AllowDBNull = false });

        /// <summary>
        /// Empty: no table is declared as referring to a tag link.
        /// </summary>
        private static DbLink[] LinkData = new DbLink[0];

        /// <summary>
        /// Both dates default to the local time now and UID to null.
        /// </summary>
        public DbTagLink(IFtmDatabase db, int id, int tagID, int linkID, int linkTableID)
            : base(db, new object[] { id, tagID, linkID, linkTableID, DateTime.Now, DateTime.Now, null })
        {
        }

        public DbTagLink(IFtmDatabase db, System.Xml.XmlNode node)
            : base(db, node)
        {
        }

        public DbTagLink(IFtmDatabase db, object[] data)
            : base(db, data)
        {
        }

        public int TagId
        {
            // Routed through GetData and SetData, so writes mark the record modified and are
            // ignored on an invalid record.
            get { return GetData<int>(ColumnTagID); }
            set { SetData(ColumnTagID, value); Modified = true; }
        }

        public int SyncVersion
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        #region IDbLinkObject Interface

        int IDbLinkObject.LinkId
        {
            get { return GetData<int>(ColumnLinkID); }
            set { SetData(ColumnLinkID, value); Modified = true; }
        }

        int IDbLinkObject.TableId
        {
            get { return GetData<int>(ColumnLinkTableID); }
            set { SetData(ColumnLinkTableID, value); Modified = true; }
        }

        IDbDataObject IDbLinkObject.LinkedDataObject
        {
            // Resolving the target is delegated to the database object, given this record.
            get { return Db.GetLinkedObject(this); }
            set
            {
                // A null value sets both fields to 0. The writes go straight into the row array,
                // so the record is marked modified here for Save() to write it.
                _data[ColumnLinkID] = (value == null) ? 0 : value.ID;
                _data[ColumnLinkTableID] = (value == null) ? 0 : value.Table.LinkTableID;
                Modified = true;
                // Save stamps UpdateDate and writes at once, so assigning this property persists
                // the record.
                Save();
            }
        }

        #endregion

        public static DbTable Table => TableData;

        protected override DbTable GetTable()
        {
            return Table;
        }

        public static DbLink[] Link => DbTagLink.LinkData;

        protected override DbLink[] GetLink()
        {
            return Link;
        }

        public override DateTime CreateDate
        {
            // Returned converted to UTC; the setter stores the value as given.
            get { return ((DateTime)_data[ColumnCreateDate]).ToUniversalTime(); }
            set { _data[ColumnCreateDate] = value; Modified = true; }
        }

        public override DateTime UpdateDate
        {
            get { return ((DateTime)_data[ColumnUpdateDate]).ToUniversalTime(); }
            set { _data[ColumnUpdateDate] = value; Modified = true; }
        }

        public override IDbDataObject NewInstance(IFtmDatabase db, object[] data)
        {
            return new DbTagLink(db, data);
        }

        public override IDbDataObject NewInstance(IFtmDatabase db, System.Xml.XmlNode node)
        {
            return new DbTagLink(db, node);
        }

        public override IDbDataObject NewInstance(IFtmDatabase db, int id)
        {
            // A link built from an ID alone points at tag 0 and at record 0 in table 0 until its
            // columns are set.
            return new DbTagLink(db, id, 0, 0, 0);
        }
    }
}
