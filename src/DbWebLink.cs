/*
 * Stores a web link, a title and URL attached to a record in another table, as an eight-slot row
 * ordered like the Column constants and the table definition. Attaching goes through Attach, which
 * writes the target's ID and LinkTableID and saves at once. The trigger list ties link changes to
 * Person rows: when DbRecord.PerformTriggers sees an insert, update or delete of a link pointing
 * at a person, the matching trigger writes the current time into column 24 of that person. Title,
 * URL and the link pair are read through GetData and written through SetData, which marks the
 * record modified.
 */
using System;
using System.Text;

namespace FTM.Data.DB
{
    public sealed class DbWebLink : DbRecord, System.IComparable, IDbWebLink
    {
        /// <summary>
        /// Row array positions; the triggers below also index the old and new rows with these.
        /// </summary>
        public const int ColumnId = 0;
        public const int ColumnLinkID = 1;
        public const int ColumnLinkTableID = 2;
        public const int ColumnTitle = 3;
        public const int ColumnUrl = 4;
        public const int ColumnCreateDate = 5;
        public const int ColumnUpdateDate = 6;
        public const int ColumnUID = 7;

        private static DbTable TableData =
        new DbTable("WebLink", "WebLinks",
            new DbColumn("ID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay) { AllowDBNull = false },
            new DbColumn("LinkID", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
            new DbColumn("LinkTableID", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
            new DbColumn("Title", ColumnType.String, 255, IndexType.NoIndex, LoadType.NoDelay),
            new DbColumn("Url", ColumnType.String, 1001, IndexType.NoIndex, LoadType.NoDelay),
            new DbColumn("CreateDate", ColumnType.DateTime, 0, IndexType.NoIndex, LoadType.NoDelay),
            new DbColumn("UpdateDate", ColumnType.DateTime, 0, IndexType.DoIndex, LoadType.NoDelay),
            new DbColumn("UID", ColumnType.String, 0, IndexType.NoIndex, LoadType.NoDelay) { AllowDBNull = false }
            );

        private static DbLink[] LinkData;

        /// <summary>
        /// Created empty on the first read; no table is declared as pointing at web links.
        /// </summary>
        public static DbLink[] Link => LinkData ?? (LinkData = new DbLink[0] { });

        /// <summary>
        /// Title and URL start as null; creation and update dates come from the caller.
        /// </summary>
        public DbWebLink(IFtmDatabase db, int id, int linkId, int linkTableId, DateTime created, DateTime updated)
            : base(db, new object[] { id, linkId, linkTableId, null, null, created, updated, null })
        { }

        /// <summary>
        /// Placeholder pointing at record 0 in table 0, dated with the local time now.
        /// </summary>
        public DbWebLink(IFtmDatabase db, int id) : base(db, new object[] { id, 0, 0, null, null, DateTime.Now, DateTime.Now, null })
        { }

        private static DbTrigger[] _triggers;

        private static DbTrigger[] Triggers
        {
            get
            {
                // The three triggers are built once and cached. Each runs only when the link's
                // LinkTableID equals the Person table's, and its filter pairs column 0 of the
                // Person row with this link's LinkID.
                return _triggers ?? (_triggers = new[] {
                new DbTrigger {
                    // Update tests the new row in its condition and reads LinkID with
                    // TriggerDataOption.Current; delete uses the old row in both places and insert
                    // the new row, and each condition's int cast needs an int in the LinkTableID
                    // slot.
                    DataObject = DbUtil.Person,
                    Operation =  TriggerOperation.Update,
                    Condition = c => (int)c.New[DbWebLink.ColumnLinkTableID] == DbPerson.Table.LinkTableID,
                    Filter = new TriggerFilter { Criteria = new Tuple<int, int, TriggerDataOption>[] { new Tuple<int, int, TriggerDataOption>(0, DbWebLink.ColumnLinkID, TriggerDataOption.Current) } },
                    Behaviors = new[] {
                        new TriggerBehavior {SourceColumn = DbWebLink.ColumnLinkID, DestinationColumn = 24, Transform = (c,d) => DateTime.Now},
                    }
                },
                new DbTrigger {
                    DataObject = DbUtil.Person,
                    Operation =  TriggerOperation.Delete,
                    Condition = c => (int)c.Old[DbWebLink.ColumnLinkTableID] == DbPerson.Table.LinkTableID,
                    Filter = new TriggerFilter { Criteria = new Tuple<int, int, TriggerDataOption>[] { new Tuple<int, int, TriggerDataOption>(0, DbWebLink.ColumnLinkID, TriggerDataOption.Old) } },
                    Behaviors = new[] {
                        new TriggerBehavior {SourceColumn = DbWebLink.ColumnLinkID, DestinationColumn = 24, Transform = (c,d) => DateTime.Now},
                    }},
                new DbTrigger {
                    DataObject = DbUtil.Person,
                    Operation =  TriggerOperation.Insert,
                    Condition = c => (int)c.New[DbWebLink.ColumnLinkTableID] == DbPerson.Table.LinkTableID,
                    Filter = new TriggerFilter { Criteria = new Tuple<int, int, TriggerDataOption>[] { new Tuple<int, int, TriggerDataOption>(0, DbWebLink.ColumnLinkID, TriggerDataOption.New) } },
                    Behaviors = new[] {
                        new TriggerBehavior {SourceColumn = DbWebLink.ColumnLinkID, DestinationColumn = 24, Transform = (c,d) => DateTime.Now},
                    }}
                });
            }
        }

        /// <summary>
        /// DbRecord.PerformTriggers takes this list and runs the entries whose operation matches.
        /// </summary>
        protected override DbTrigger[] GetTriggers() { return Triggers; }

        public DbWebLink(IFtmDatabase db, System.Xml.XmlNode node) : base(db, node)
        { }

        public DbWebLink(IFtmDatabase db, object[] data) : base(db, data)
        { }

        public long SyncVersion
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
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

        #region Comparable methods

        int System.IComparable.CompareTo(object obj)
        {
            var c = obj as IDbWebLink;
            if (c != null)
            {
                // Ordered by comparing the XML text DbRecord.ToString produces for both records.
                return this.ToString().CompareTo(c.ToString());
            }

            // Null or any object that is not an IDbWebLink ends in an ArgumentException.
            var sb = new StringBuilder();
            sb.AppendFormat("Object is not a(n) {0}", GetType().Name);
            throw new ArgumentException(sb.ToString());
        }

        #endregion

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
            return new DbWebLink(db, data);
        }

        public override IDbDataObject NewInstance(IFtmDatabase db, System.Xml.XmlNode node)
        {
            return new DbWebLink(db, node);
        }

        public override IDbDataObject NewInstance(IFtmDatabase db, int id)
        {
            return new DbWebLink(db, id);
        }

        string IDbWebLink.Title
        {
            get { return GetData<string>(DbWebLink.ColumnTitle); }
            // SetData marks the record modified; nothing reaches the database until Save is
            // called.
            set { SetData(DbWebLink.ColumnTitle, value); }
        }

        string IDbWebLink.Url
        {
            get { return GetData<string>(DbWebLink.ColumnUrl); }
            set { SetData(DbWebLink.ColumnUrl, value); }
        }

        #region IDbLinkObject Interface

        int IDbLinkObject.LinkId
        {
            get { return GetData<int>(DbWebLink.ColumnLinkID); }
            set { SetData(DbWebLink.ColumnLinkID, value); }
        }

        int IDbLinkObject.TableId
        {
            get { return GetData<int>(DbWebLink.ColumnLinkTableID); }
            set { SetData(DbWebLink.ColumnLinkTableID, value); }
        }

        IDbDataObject IDbLinkObject.LinkedDataObject
        {
            get { return Db.GetLinkedObject(this); }
            // Assigning a target goes through Attach, so it is written to the database at once.
            set { ((IDbWebLink)this).Attach(value); }
        }

        #endregion

        /// <summary>
        /// dataObject must not be null; its ID and its table's LinkTableID become this link's
        /// target, and Save then stamps UpdateDate and writes the row.
        /// </summary>
        void IDbWebLink.Attach(IDbDataObject dataObject)
        {
            SetData(DbWebLink.ColumnLinkID, dataObject.ID);
            SetData(DbWebLink.ColumnLinkTableID, dataObject.Table.LinkTableID);
            Save();
        }
    }
}
