/*
 * Maps one history entry, an action title and description recorded against another object's ID and
 * type with a history date, onto an eight-slot row array kept by DbRecord. The Column constants
 * index that array in the same order as the columns of the static table definition, and each
 * constructor that builds an array uses that order. DbRecord reaches the table and links through
 * GetTable and GetLink, and the NewInstance overloads let it rebuild a record from a row, an XML
 * node or an ID. The IDbHistoryList members read and write the array slots directly.
 */
using System;
using System.Text;
using FTM.Data.DB;

namespace FTM.Data.DB
{
    /// <summary>
    /// A History List
    /// </summary>
    public class DbHistoryList : DbRecord, IDbHistoryList, System.IComparable
    {
        /// <summary>
        /// Positions in the row array; they must stay in the same order as the DbColumn list below,
        /// since both the constructors and the accessors index by them.
        /// </summary>
        public const int ColumnId = 0;
        public const int ColumnObjectID = 1;
        public const int ColumnActionTitle = 2;
        public const int ColumnActionDescription = 3;
        public const int ColumnHistoryDate = 4;
        public const int ColumnObjectType = 5;
        public const int ColumnUpdateDate = 6;
        public const int ColumnUID = 7;

        // Table definition
        private static DbTable TableData =
            new DbTable("HistoryList", "HistoryLists",
                new DbColumn("ID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay) { AllowDBNull = false },
                new DbColumn("ObjectID", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("ActionTitle", ColumnType.String, 1001, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("ActionDescription", ColumnType.String, 1001, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("HistoryDate", ColumnType.DateTime, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("ObjectType", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("UpdateDate", ColumnType.DateTime, 0, IndexType.DoIndex, LoadType.NoDelay),
                new DbColumn("UID", ColumnType.String, 0, IndexType.NoIndex, LoadType.NoDelay) { AllowDBNull = false });

        /// <summary>
        /// Built on the first read of Link and reused after that.
        /// </summary>
        private static DbLink[] LinkData;

        public static DbLink[] Link
        {
            get
            {
                if (LinkData == null)
                {
                    // Declares that Note rows point at a history entry through their
                    // DbNote.ColumnHistoryListID column, with LinkRemove.Row as the removal mode.
                    LinkData = new DbLink[] { new DbLink(DbUtil.Note, DbNote.ColumnHistoryListID, LinkRemove.Row) };
                }
                return LinkData;
            }
        }

        /// <summary>
        /// ActionTitle is filled with an empty string, UpdateDate with the local time now and UID
        /// with null.
        /// </summary>
        public DbHistoryList(IFtmDatabase db, int id, int objectId, string actionDescription, DateTime date, int objectType)
            : base(db, new object[] { id, objectId, string.Empty, actionDescription, date, objectType, DateTime.Now, null })
        {
        }

        /// <summary>
        /// Placeholder row: ObjectID and ObjectType 0, empty title and description, and both dates
        /// set to the local time now.
        /// </summary>
        public DbHistoryList(IFtmDatabase db, int id) : base(db, new object[] { id, 0, String.Empty, String.Empty, DateTime.Now, 0, DateTime.Now, null })
        {
        }

        public DbHistoryList(IFtmDatabase db, System.Xml.XmlNode node) : base(db, node)
        {
        }

        public DbHistoryList(IFtmDatabase db, object[] data) : base(db, data)
        {
        }


        public static DbTable Table => TableData;

        protected override DbTable GetTable()
        {
            return Table;
        }

        protected override DbLink[] GetLink()
        {
            return Link;
        }

        #region Element accessors

        public override DateTime CreateDate
        {
            // The HistoryDate column serves as the creation date; the getter converts to UTC, so a
            // value stored as local time comes back shifted by the local offset, while the setter
            // stores the value unconverted.
            get { return ((DateTime)_data[ColumnHistoryDate]).ToUniversalTime(); }
            set { _data[ColumnHistoryDate] = value; Modified = true; }
        }

        public override DateTime UpdateDate
        {
            get { return ((DateTime)_data[ColumnUpdateDate]).ToUniversalTime(); }
            set { _data[ColumnUpdateDate] = value; Modified = true; }
        }

        #endregion

        public override IDbDataObject NewInstance(IFtmDatabase db, object[] data)
        {
            return new DbHistoryList(db, data);
        }

        public override IDbDataObject NewInstance(IFtmDatabase db, System.Xml.XmlNode node)
        {
            return new DbHistoryList(db, node);
        }

        public override IDbDataObject NewInstance(IFtmDatabase db, int id)
        {
            return new DbHistoryList(db, id);
        }

        DateTime IDbHistoryList.HistoryDate => CreateDate;

        string IDbHistoryList.ActionTitle
        {
            // A null slot reads as an empty string; the setter stores the value as given and
            // writes the array directly without touching Modified.
            get { return (string)_data[ColumnActionTitle] ?? string.Empty; }
            set { _data[ColumnActionTitle] = value; }
        }

        string IDbHistoryList.ActionDescription
        {
            get { return (string)_data[ColumnActionDescription] ?? string.Empty; }
            // Null is stored as an empty string, so the getter's fallback only matters for rows
            // loaded with a null.
            set { _data[ColumnActionDescription] = value ?? string.Empty; }
        }

        int IDbHistoryList.ChangedObjectID
        {
            // The unboxing cast needs an int in the slot; the constructors here that build an
            // array put an int there.
            get { return (int)_data[ColumnObjectID]; }
            set { _data[ColumnObjectID] = value; }
        }

        int IDbHistoryList.ChangedObjectType
        {
            get { return (int)_data[ColumnObjectType]; }
            set { _data[ColumnObjectType] = value; }
        }

        #region IComparable methods

        int System.IComparable.CompareTo(object obj)
        {
            var c = obj as IDbHistoryList;
            if (c != null)
            {
                // Entries are ordered by comparing the XML strings that DbRecord.ToString produces
                // for each record.
                return this.ToString().CompareTo(c.ToString());
            }

            // Any other argument, null included, ends in an ArgumentException naming this type.
            var sb = new StringBuilder();
            sb.AppendFormat("Object is not a(n) {0}", GetType().Name);
            throw new ArgumentException(sb.ToString());
        }

        #endregion
    }
}
