// Stand-in of the application's database: an in-memory IFtmDatabase that keeps the records the
// record layer saves and the rows of the tables it names but has no class for.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FTM.Data.DB.Stubs
{
    /// <summary>
    /// An in-memory database: each saved record's row by table and ID, with triggers and links
    /// carried out on save and removal.
    /// </summary>
    public class MemoryDatabase : IFtmDatabase
    {
        /// <summary>
        /// The task table.
        /// </summary>
        public static readonly DbTable Task = new DbTable("Task", "Tasks");

        /// <summary>
        /// The source table.
        /// </summary>
        public static readonly DbTable Source = new DbTable("Source", "Sources");

        /// <summary>
        /// The source link table.
        /// </summary>
        public static readonly DbTable SourceLink = new DbTable("SourceLink", "SourceLinks");

        /// <summary>
        /// A stored record or row with its saved values.
        /// </summary>
        private class Entry
        {
            public IDbDataObject Item;
            public object[] Data;
        }

        private readonly Dictionary<DbTable, Dictionary<int, Entry>> _tables = new Dictionary<DbTable, Dictionary<int, Entry>>();

        /// <summary>
        /// The preferred fact ID by owner table, owner ID and fact type.
        /// </summary>
        private readonly Dictionary<Tuple<int, int, int>, int> _preferred = new Dictionary<Tuple<int, int, int>, int>();

        #region Settings

        /// <summary>
        /// The media folder.
        /// </summary>
        public string MediaDirectory { get; set; }

        /// <summary>
        /// Is the database privatized?
        /// </summary>
        public bool IsPrivitized { get; set; }

        #endregion

        #region Rows

        /// <summary>
        /// Puts a new row into one of the database's own tables (Person, Source, SourceLink ...).
        /// </summary>
        public MemoryRow Add(DbTable table, int id)
        {
            var row = new MemoryRow(this, table, id);
            Put(row, row.Data);
            return row;
        }

        internal bool Put(IDbDataObject item, object[] data)
        {
            Rows(item.Table)[item.ID] = new Entry { Item = item, Data = data };
            return true;
        }

        private Dictionary<int, Entry> Rows(DbTable table)
        {
            Dictionary<int, Entry> rows;
            if (!_tables.TryGetValue(table, out rows))
            {
                _tables[table] = rows = new Dictionary<int, Entry>();
            }
            return rows;
        }

        private object Get(DbTable table, object id)
        {
            Entry entry;
            return id is int && Rows(table).TryGetValue((int)id, out entry) ? entry.Item : null;
        }

        private int NextId(DbTable table) => Rows(table).Keys.DefaultIfEmpty(0).Max() + 1;

        private static object Cell(object[] data, int column) => column < data.Length ? data[column] : null;

        private List<Entry> RowsHolding(DbTable table, int column, object value) =>
            Rows(table).Values.Where(e => Equals(Cell(e.Data, column), value)).ToList();

        private List<T> Owned<T>(DbTable table, IDbDataObject owner) =>
            Rows(table).Values
                .Where(e => Equals(e.Data[MemoryRow.ColumnOwnerID], owner.ID)
                    && Equals(e.Data[MemoryRow.ColumnOwnerTableID], owner.Table.LinkTableID))
                .Select(e => (T)e.Item).ToList();

        private MemoryRow AddOwned(DbTable table, IDbDataObject owner)
        {
            MemoryRow row = Add(table, NextId(table));
            row.LinkId = owner.ID;
            row.TableId = owner.Table.LinkTableID;
            return row;
        }

        public bool Save(DbRecord record)
        {
            Entry previous;
            object[] old = Rows(((IDbDataObject)record).Table).TryGetValue(record.ID, out previous) ? previous.Data : null;
            object[] data = record.Data;
            Put(record, data);
            record.PerformTriggers(old, data);
            return true;
        }

        public bool Remove(IDbDataObject dataObject)
        {
            Entry entry;
            if (!Rows(dataObject.Table).TryGetValue(dataObject.ID, out entry))
            {
                return false;
            }
            Rows(dataObject.Table).Remove(dataObject.ID);

            foreach (DbLink link in dataObject.Link ?? new DbLink[0])
            {
                foreach (Entry row in RowsHolding(link.Table, link.Column, dataObject.ID))
                {
                    if (link.Remove == LinkRemove.Row)
                    {
                        Rows(link.Table).Remove(row.Item.ID);
                    }
                    else
                    {
                        row.Data[link.Column] = null;
                    }
                }
            }

            (dataObject as DbRecord)?.PerformTriggers(entry.Data, null);
            return true;
        }

        public T GetColumnData<T>(DbRecord record, int column)
        {
            Entry entry;
            return Rows(((IDbDataObject)record).Table).TryGetValue(record.ID, out entry) ? (T)entry.Data[column] : default(T);
        }

        public void UpdateRows(DbTable table, Tuple<int, object>[] criteria, Tuple<int, object>[] values)
        {
            foreach (Entry entry in Rows(table).Values.Where(e => criteria.All(c => Equals(Cell(e.Data, c.Item1), c.Item2))))
            {
                foreach (Tuple<int, object> value in values)
                {
                    entry.Data[value.Item1] = value.Item2;
                }
            }
        }

        public IDbDataObject GetLinkedObject(IDbLinkObject link) =>
            _tables.Where(t => t.Key.LinkTableID == link.TableId)
                .Select(t => Get(t.Key, link.LinkId) as IDbDataObject)
                .FirstOrDefault(o => o != null);

        public IDbPerson GetPerson(int id) => Get(DbUtil.Person, id) as IDbPerson;

        #endregion

        #region Facts

        private static Tuple<int, int, int> PreferredKey(IDbDataObject owner, int factTypeId) =>
            new Tuple<int, int, int>(owner.Table.LinkTableID, owner.ID, factTypeId);

        public IList<IDbFact> GetFacts(IDbDataObject owner) => Owned<IDbFact>(DbUtil.Fact, owner);

        public IList<IDbFact> GetFacts(IDbDataObject owner, int factTypeId) =>
            GetFacts(owner).Where(f => f.FactTypeId == factTypeId).ToList();

        public IList<IDbFact> GetPreferredFacts(IDbRelationship relationship) =>
            _preferred.Where(p => p.Key.Item1 == relationship.Table.LinkTableID && p.Key.Item2 == relationship.ID)
                .Select(p => Get(DbUtil.Fact, p.Value) as IDbFact)
                .Where(f => f != null).ToList();

        public bool SetFactPreferred(IDbDataObject owner, IDbFact fact)
        {
            _preferred[PreferredKey(owner, fact.FactTypeId)] = fact.ID;
            return true;
        }

        public bool ClearFactPreferred(IDbDataObject owner, int factTypeId) => _preferred.Remove(PreferredKey(owner, factTypeId));

        public IDbFact GetFactPreferred(IDbDataObject owner, int factTypeId)
        {
            int id;
            return _preferred.TryGetValue(PreferredKey(owner, factTypeId), out id) ? Get(DbUtil.Fact, id) as IDbFact : null;
        }

        public IDbFact CreateFact(IDbRelationship relationship, int id, int factType)
        {
            MemoryRow fact = Add(DbUtil.Fact, id);
            fact[MemoryRow.ColumnFactTypeID] = factType;
            AddFact(relationship, fact);
            return fact;
        }

        public IDbFact CreateFactPreferred(IDbRelationship relationship, int id, int factType, bool firstFactOfType)
        {
            bool hasPreferred = GetFactPreferred(relationship, factType) != null;
            IDbFact fact = CreateFact(relationship, id, factType);
            if (!firstFactOfType || !hasPreferred)
            {
                SetFactPreferred(relationship, fact);
            }
            return fact;
        }

        public bool AddFact(IDbRelationship relationship, IDbFact fact)
        {
            fact.LinkId = relationship.ID;
            fact.TableId = relationship.Table.LinkTableID;
            return fact.Save();
        }

        public IList<IDbFact> GetAssociatedFacts(IDbDataObject dataObject)
        {
            if (dataObject.Table == DbPlace.Table)
            {
                return RowsHolding(DbUtil.Fact, MemoryRow.ColumnFactPlaceID, dataObject.ID).Select(e => (IDbFact)e.Item).ToList();
            }
            return LinkedOwners<IDbFact>((IDbMediaFile)dataObject, DbUtil.Fact);
        }

        public int PlaceReferenceCount(IDbPlace place) =>
            RowsHolding(DbUtil.Fact, MemoryRow.ColumnFactPlaceID, place.ID).Count
            + Rows(DbUtil.Person).Values.Count(e => new[] { MemoryRow.ColumnBirthPlaceID, MemoryRow.ColumnChristeningPlaceID, MemoryRow.ColumnDeathPlaceID }
                .Any(c => Equals(e.Data[c], place.ID)));

        #endregion

        #region Notes and tasks

        public IList<IDbNote> GetNotes(IDbDataObject owner) => Owned<IDbNote>(DbUtil.Note, owner);

        public IDbNote CreateNote(IDbDataObject owner) => AddOwned(DbUtil.Note, owner);

        public IList<IDbTask> GetTasks(IDbDataObject owner) => Owned<IDbTask>(Task, owner);

        public IDbTask CreateTask(IDbDataObject owner) => AddOwned(Task, owner);

        #endregion

        #region Media

        public IDbMediaFile CreateMediaFile(IDbDataObject owner, int order)
        {
            var mediaFile = new DbMediaFile(this, NextId(DbMediaFile.Table));
            Save(mediaFile);
            AddMediaFile(owner, mediaFile, order);
            return mediaFile;
        }

        public bool AddMediaFile(IDbDataObject owner, IDbMediaFile mediaFile, int order)
        {
            MemoryRow link = AddOwned(DbUtil.MediaLink, owner);
            link[MemoryRow.ColumnMediaFileID] = mediaFile.ID;
            link[MemoryRow.ColumnOrder] = order;
            return true;
        }

        public void Remove(IDbDataObject owner, IDbMediaFile mediaFile)
        {
            foreach (MemoryRow link in LinksTo(owner, mediaFile.ID))
            {
                Rows(DbUtil.MediaLink).Remove(link.ID);
            }
        }

        public IList<IDbMediaFile> GetMediaFiles(IDbDataObject owner) =>
            Owned<MemoryRow>(DbUtil.MediaLink, owner)
                .Select(l => Get(DbMediaFile.Table, l[MemoryRow.ColumnMediaFileID]) as IDbMediaFile)
                .Where(m => m != null).ToList();

        public IDbMediaLink GetMediaLink(int mediaId, IDbDataObject owner) => LinksTo(owner, mediaId).FirstOrDefault();

        /// <summary>
        /// An owner's links to one media file.
        /// </summary>
        private List<MemoryRow> LinksTo(IDbDataObject owner, int mediaId) =>
            Owned<MemoryRow>(DbUtil.MediaLink, owner).Where(l => Equals(l[MemoryRow.ColumnMediaFileID], mediaId)).ToList();

        public IList<IDbMediaLink> GetMediaLinks(IDbMediaFile mediaFile) =>
            RowsHolding(DbUtil.MediaLink, MemoryRow.ColumnMediaFileID, mediaFile.ID).Select(e => (IDbMediaLink)e.Item).ToList();

        /// <summary>
        /// The records of a table that a media file is linked to.
        /// </summary>
        private List<T> LinkedOwners<T>(IDbMediaFile mediaFile, DbTable table) =>
            GetMediaLinks(mediaFile).Cast<MemoryRow>()
                .Where(l => l.TableId == table.LinkTableID)
                .Select(l => Get(table, l.LinkId)).OfType<T>().ToList();

        public IList<IDbPerson> GetAssociatedPeople(IDbMediaFile mediaFile) => LinkedOwners<IDbPerson>(mediaFile, DbUtil.Person);

        public IList<IDbPerson> GetAllAssociatedPeople(IDbMediaFile mediaFile) =>
            GetAssociatedPeople(mediaFile)
                .Concat(GetAssociatedFacts(mediaFile).Where(f => f.TableId == DbUtil.Person.LinkTableID).Select(f => GetPerson(f.LinkId)))
                .Concat(LinkedOwners<IDbRelationship>(mediaFile, DbRelationship.Table).SelectMany(r => new[] { GetPerson(r.Person1ID), GetPerson(r.Person2ID) }))
                .Where(p => p != null).Distinct().ToList();

        public IList<IDbPlace> GetAssociatedPlaces(IDbMediaFile mediaFile) => LinkedOwners<IDbPlace>(mediaFile, DbPlace.Table);

        public IList<IDbSource> GetAssociatedSources(IDbMediaFile mediaFile) => LinkedOwners<IDbSource>(mediaFile, Source);

        #endregion

        #region Relationships and sources

        public IList<IDbChildRelationship> GetChildRelationships(IDbRelationship relationship) =>
            RowsHolding(DbUtil.ChildRelationship, MemoryRow.ColumnRelationshipID, relationship.ID).Select(e => (IDbChildRelationship)e.Item).ToList();

        public IDbChildRelationship CreateChildRelationship(IDbPerson person, IDbRelationship relationship)
        {
            MemoryRow child = Add(DbUtil.ChildRelationship, NextId(DbUtil.ChildRelationship));
            child[MemoryRow.ColumnOwnerID] = person.ID;
            child[MemoryRow.ColumnRelationshipID] = relationship.ID;
            return child;
        }

        public IList<IDbSourceLink> GetAssociatedSourceLinks(IDbRelationship relationship) => Owned<IDbSourceLink>(SourceLink, relationship);

        #endregion
    }
}
