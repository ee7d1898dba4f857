// Stand-in of the application's database: a row of a table the record layer names but has no
// class for (Person, Fact, Note, Task, MediaLink, Source, SourceLink, ChildRelationship).
using System;

namespace FTM.Data.DB.Stubs
{
    /// <summary>
    /// A row of one of the database's own tables, its values kept by column.
    /// </summary>
    public class MemoryRow : IDbPerson, IDbFact, IDbNote, IDbTask, IDbMediaLink, IDbSource, IDbSourceLink, IDbChildRelationship
    {
        #region Columns

        /// <summary>
        /// Fact, Note, Task, MediaLink, SourceLink: the owner's ID. ChildRelationship: the child's person ID.
        /// </summary>
        public const int ColumnOwnerID = 1;

        /// <summary>
        /// Fact, Note, Task, MediaLink, SourceLink: the LinkTableID of the owner's table.
        /// </summary>
        public const int ColumnOwnerTableID = 2;

        /// <summary>
        /// ChildRelationship: the relationship's ID.
        /// </summary>
        public const int ColumnRelationshipID = 2;

        /// <summary>
        /// Fact: its type.
        /// </summary>
        public const int ColumnFactTypeID = 3;

        /// <summary>
        /// Person: its preferred relationship's ID.
        /// </summary>
        public const int ColumnPreferredRelationshipID = 3;

        /// <summary>
        /// MediaLink: the media file's ID.
        /// </summary>
        public const int ColumnMediaFileID = 3;

        /// <summary>
        /// Fact and Person: the number of sources cited.
        /// </summary>
        public const int ColumnSourceCount = 4;

        /// <summary>
        /// MediaLink: the order of the media file.
        /// </summary>
        public const int ColumnOrder = 4;

        /// <summary>
        /// Fact: the media linked to it. Person: the media linked to its facts and relationships.
        /// </summary>
        public const int ColumnMediaCount = 5;

        /// <summary>
        /// Person: living (true, false, or null for not known).
        /// </summary>
        public const int ColumnLiving = 6;

        /// <summary>
        /// Person: the birth place name.
        /// </summary>
        public const int ColumnBirthPlaceName = 7;

        /// <summary>
        /// Person: the birth place ID.
        /// </summary>
        public const int ColumnBirthPlaceID = 8;

        /// <summary>
        /// Person: the christening place name.
        /// </summary>
        public const int ColumnChristeningPlaceName = 11;

        /// <summary>
        /// Person: the christening place ID.
        /// </summary>
        public const int ColumnChristeningPlaceID = 12;

        /// <summary>
        /// Person: the death place name.
        /// </summary>
        public const int ColumnDeathPlaceName = 15;

        /// <summary>
        /// Person: the death place ID.
        /// </summary>
        public const int ColumnDeathPlaceID = 16;

        /// <summary>
        /// Person: a media file's ID.
        /// </summary>
        public const int ColumnPersonMediaFileID = 19;

        /// <summary>
        /// Person, and each table but Fact and MediaLink: the update date.
        /// </summary>
        public const int ColumnPersonUpdateDate = 24;

        /// <summary>
        /// Fact: the place ID.
        /// </summary>
        public const int ColumnFactPlaceID = 7;

        /// <summary>
        /// Fact: the update date.
        /// </summary>
        public const int ColumnFactUpdateDate = 12;

        /// <summary>
        /// MediaLink: the update date.
        /// </summary>
        public const int ColumnMediaLinkUpdateDate = 7;

        #endregion

        private readonly MemoryDatabase _db;
        private readonly object[] _data = new object[ColumnPersonUpdateDate + 1];
        private readonly int _updateDateColumn;

        internal MemoryRow(MemoryDatabase db, DbTable table, int id)
        {
            _db = db;
            Table = table;
            _data[0] = id;
            _updateDateColumn = table == DbUtil.Fact ? ColumnFactUpdateDate
                : table == DbUtil.MediaLink ? ColumnMediaLinkUpdateDate : ColumnPersonUpdateDate;
            CreateDate = DateTime.Now;
        }

        /// <summary>
        /// The value of a column.
        /// </summary>
        public object this[int column]
        {
            get { return _data[column]; }
            set { _data[column] = value; }
        }

        internal object[] Data => _data;

        private int GetInt(int column) => (int?)_data[column] ?? 0;

        #region IDbDataObject

        public int ID => (int)_data[0];
        public DbTable Table { get; }
        public DbLink[] Link => new DbLink[0];
        public DateTime CreateDate { get; set; }

        public DateTime UpdateDate
        {
            get { return (DateTime?)_data[_updateDateColumn] ?? CreateDate; }
            set { _data[_updateDateColumn] = value; }
        }

        public bool Save() => _db.Put(this, _data);

        #endregion

        #region IDbPerson

        public int MediaIndirectlyLinkedCount
        {
            get { return GetInt(ColumnMediaCount); }
            set { _data[ColumnMediaCount] = value; }
        }

        public int SourceCount
        {
            get { return GetInt(ColumnSourceCount); }
            set { _data[ColumnSourceCount] = value; }
        }

        public int PreferredRelationshipId => GetInt(ColumnPreferredRelationshipID);
        public bool IsLiving(bool unknownIsLiving) => (bool?)_data[ColumnLiving] ?? unknownIsLiving;
        public bool SetFactPreferred(IDbFact fact) => _db.SetFactPreferred(this, fact);
        public bool ClearFactPreferred(int factTypeId) => _db.ClearFactPreferred(this, factTypeId);
        public IDbFact GetFactPreferred(int factTypeId) => _db.GetFactPreferred(this, factTypeId);

        #endregion

        #region IDbFact

        public int MediaLinkedCount => GetInt(ColumnMediaCount);
        public int FactTypeId => GetInt(ColumnFactTypeID);

        public int LinkId
        {
            get { return GetInt(ColumnOwnerID); }
            set { _data[ColumnOwnerID] = value; }
        }

        public int TableId
        {
            get { return GetInt(ColumnOwnerTableID); }
            set { _data[ColumnOwnerTableID] = value; }
        }

        #endregion
    }
}
