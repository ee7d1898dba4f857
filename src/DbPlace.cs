/*
 * Maps one row of the Places table onto a DbRecord. The Column constants index the shared _data
 * array, and TableData describes the six columns. GetTable, GetLink and GetTriggers pass the
 * static table, link and trigger arrays to the base class. Name and DisplayName are trimmed on
 * write and read back as empty strings when unset, and both date columns are returned in UTC.
 * Tasks, notes, facts and media are not held here: each such member passes this place to the base
 * class's Db and returns its answer. Setters only set Modified, and none of them saves.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace FTM.Data.DB
{
	/// <summary>
	/// Database item for places.
	/// </summary>
	public sealed class DbPlace : DbRecord, IDbPlace, IComparable
	{
		#region Static

		/// <summary>
		/// The ID column for Places.
		/// </summary>
		public const int ColumnId = 0;
		/// <summary>
		/// The place column for Places.
		/// </summary>
		public const int ColumnName = 1;
		/// <summary>
		/// The Display column for Places.
		/// </summary>
		public const int ColumnDisplayName = 2;
		/// <summary>
		/// The CreateDate column for Places.
		/// </summary>
		public const int ColumnCreateDate = 3;
		/// <summary>
		/// The UpdateDate column for Places.
		/// </summary>
		public const int ColumnUpdateDate = 4;
		/// <summary>
		/// The UID column for Places.
		/// </summary>
		public const int ColumnUID = 5;


		/// <summary>
		/// The column definition for PlaceId's.
		/// </summary>
		private static DbTable TableData = new DbTable(
			"Place", "Places", new DbColumn[]
				{
					new DbColumn("ID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay) { AllowDBNull = false },
					new DbColumn("Name", ColumnType.String, 475, IndexType.DoIndex, LoadType.NoDelay),
					new DbColumn("DisplayName", ColumnType.String, 512, IndexType.NoIndex, LoadType.NoDelay),
					new DbColumn("CreateDate", ColumnType.DateTime, 0, IndexType.NoIndex, LoadType.NoDelay),
					new DbColumn("UpdateDate", ColumnType.DateTime, 0, IndexType.DoIndex, LoadType.NoDelay),
					new DbColumn("UID", ColumnType.String, 0, IndexType.NoIndex, LoadType.NoDelay) { AllowDBNull = false },
				});

		/// <summary>
		/// The linking information for each column.
		/// </summary>
		private static DbLink[] LinkData;
		/// <summary>
		/// Built on first read and then cached in LinkData, so every later call returns the same
		/// array. Each entry pairs a data object with a number and LinkRemove.Cell, where
		/// DbRelationship uses LinkRemove.Row. The base class reaches this array through GetLink.
		/// </summary>
		public static DbLink[] Link
		{
			get
			{
				if (LinkData == null)
				{
					LinkData = new DbLink[]
				{
					new DbLink(DbUtil.Fact, 7, LinkRemove.Cell),
					new DbLink(DbUtil.Person, 8, LinkRemove.Cell),
					new DbLink(DbUtil.Person, 12, LinkRemove.Cell),
					new DbLink(DbUtil.Person, 16, LinkRemove.Cell),
				};
				}
				return LinkData;
			}
		}

		/// <summary>
		/// Triggers.
		/// </summary>
		private static DbTrigger[] _triggers;
		/// <summary>
		/// Uses the same build-once-and-cache pattern as Link. Each of the four triggers fires on
		/// an update and compares the place's old and new Name. Each filter criterion names
		/// ColumnId with TriggerDataOption.Current, so it uses the place's current ID rather than
		/// an old one.
		/// </summary>
		private static DbTrigger[] Triggers
		{
			get
			{
				if (_triggers == null)
				{
					_triggers = new DbTrigger[]
				{
					// Birth Place changed in person
					new DbTrigger
					{
						// The boxed values are compared with Equals, which is case-sensitive, so a
						// Name that changes only in letter case still counts as a change and fires
						// the trigger.
						Operation = TriggerOperation.Update,
						DataObject = DbUtil.Person,
						Condition = c =>
							!c.Old[ColumnName].Equals(c.New[ColumnName]),
						Filter = new TriggerFilter
						{
							Criteria = new Tuple<int, int, TriggerDataOption>[]
							{
								new Tuple<int, int, TriggerDataOption>(8, ColumnId, TriggerDataOption.Current),
							},
						},
						Behaviors = new TriggerBehavior[]
						{
							new TriggerBehavior
							{
								// The behavior names the place's Name as its source. The next two
								// triggers repeat this shape and differ only in the filter number
								// and the destination column.
								SourceColumn = DbPlace.ColumnName,
								DestinationColumn = 7,
							},
						}
					},
					// Christening Place changed in person
					new DbTrigger
					{
						Operation = TriggerOperation.Update,
						DataObject = DbUtil.Person,
						Condition = c =>
							!c.Old[ColumnName].Equals(c.New[ColumnName]),
						Filter = new TriggerFilter
						{
							Criteria = new Tuple<int, int, TriggerDataOption>[]
							{
								new Tuple<int, int, TriggerDataOption>(12, ColumnId, TriggerDataOption.Current),
							},
						},
						Behaviors = new TriggerBehavior[]
						{
							new TriggerBehavior
							{
								SourceColumn = DbPlace.ColumnName,
								DestinationColumn = 11,
							},
						}
					},
					// Death Place changed in person
					new DbTrigger
					{
						Operation = TriggerOperation.Update,
						DataObject = DbUtil.Person,
						Condition = c =>
							!c.Old[ColumnName].Equals(c.New[ColumnName]),
						Filter = new TriggerFilter
						{
							Criteria = new Tuple<int, int, TriggerDataOption>[]
							{
								new Tuple<int, int, TriggerDataOption>(16, ColumnId, TriggerDataOption.Current),
							},
						},
						Behaviors = new TriggerBehavior[]
						{
							new TriggerBehavior
							{
								SourceColumn = DbPlace.ColumnName,
								DestinationColumn = 15,
							},
						}
					},
					// Place changed in fact
					new DbTrigger
					{
						Operation = TriggerOperation.Update,
						DataObject = DbUtil.Fact,
						Condition = c =>
							!c.Old[ColumnName].Equals(c.New[ColumnName]),
						Filter = new TriggerFilter
						{
							Criteria = new Tuple<int, int, TriggerDataOption>[]
							{
								new Tuple<int, int, TriggerDataOption>(7, ColumnId, TriggerDataOption.Current),
							},
						},
						Behaviors = new TriggerBehavior[]
						{
							new TriggerBehavior
							{
								// Unlike the three Person triggers, this behavior has a Transform
								// that ignores both its arguments and returns DateTime.Now. What
								// it writes is therefore the current local time, not a value taken
								// from the place.
								SourceColumn = ColumnId,
								DestinationColumn = 12,
								Transform = (c, d) => DateTime.Now,
							},
						}
					}
				};
				}
				return _triggers;
			}
		}
		/// <summary>
		/// Hands the cached static array to the base class, so every DbPlace shares the same
		/// trigger objects.
		/// </summary>
		protected override DbTrigger[] GetTriggers()
		{
			return Triggers;
		}

		#endregion

		/// <summary>
		/// Creates a new Place item.
		/// </summary>
		/// <param name="db">The database the Place will be stored in.</param>
		/// <param name="id">The ID that this place will be created with.</param>
		public DbPlace(IFtmDatabase db, int id)
			: base(db, new object[] { id, string.Empty, string.Empty, DateTime.Now, DateTime.Now, null })
		{
		}

		/// <summary>
		/// Passes the node straight to DbRecord. This class adds no XML parsing of its own.
		/// </summary>
		public DbPlace(IFtmDatabase db, XmlNode node)
			: base(db, node)
		{
		}

		/// <summary>
		/// The array is handed to the base class as is. Its order must follow the Column constants,
		/// because every accessor indexes by them: for example, index 1 must be Name and index 5
		/// must be UID.
		/// </summary>
		public DbPlace(IFtmDatabase db, object[] data)
			: base(db, data)
		{
		}

        public long SyncVersion
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

		/// <summary>
		/// Exposes the static column layout without needing an instance. It is the same object that
		/// GetTable returns.
		/// </summary>
		public static DbTable Table
		{
			get { return TableData; }
		}

		protected override DbTable GetTable()
		{
			return Table;
		}

		protected override DbLink[] GetLink()
		{
			return Link;
		}

        public override DateTime CreateDate
        {
            get
            {
                // The stored cell is cast, so it must hold a DateTime. ToUniversalTime treats a
                // Local or Unspecified value as local time and leaves a Utc value alone. A new
                // record stores DateTime.Now, so a record created at 10:00 local time in a UTC+2
                // zone reads back as 08:00 UTC.
                return ((DateTime)_data[ColumnCreateDate]).ToUniversalTime();
            }
            set
            {
                // The value is stored with whatever Kind it has, without conversion; only the
                // getter converts to UTC. Modified is set even when the value is unchanged.
                _data[ColumnCreateDate] = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Uses the same raw-on-write, UTC-on-read handling as CreateDate.
        /// </summary>
        public override DateTime UpdateDate
        {
            get
            {
                return ((DateTime)_data[ColumnUpdateDate]).ToUniversalTime();
            }
            set
            {
                _data[ColumnUpdateDate] = value;
                Modified = true;
            }
        }

		#region Base Implementations

        /// <summary>
        /// These factory overloads let code holding any DbPlace make another one from a row array,
        /// an XML node or a bare ID. Each one only calls the matching constructor.
        /// </summary>
        public override IDbDataObject NewInstance(IFtmDatabase db, object[] data)
        {
            return new DbPlace(db, data);
        }

        public override IDbDataObject NewInstance(IFtmDatabase db, XmlNode node)
        {
            return new DbPlace(db, node);
        }
        public override IDbDataObject NewInstance(IFtmDatabase db, int id)
        {
            return new DbPlace(db, id);
        }

        #endregion

        #region DbPlace interface implementation

        string IDbPlace.Name
        {
            // A null cell reads as an empty string, so callers never get null back.
            get { return (string)_data[ColumnName] ?? string.Empty; }
            // Null is stored as an empty string and any other value is trimmed first, so "  Leeds
            // " is kept as "Leeds". Modified is set even when the text does not change.
            set { _data[ColumnName] = value == null ? string.Empty : value.Trim(); Modified = true; }
        }

        string IDbPlace.DisplayName
        {
            get { return (string)_data[ColumnDisplayName] ?? string.Empty; }
            // Applies the same null-to-empty and trimming rules as Name.
            set { _data[ColumnDisplayName] = value == null ? string.Empty : value.Trim(); Modified = true; }
        }


        public IList<IDbTask> Tasks
        {
            // Asks Db on every read; nothing is cached on the place.
            get { return Db.GetTasks(this); }
        }

        public IList<IDbNote> Notes
        {
            get { return Db.GetNotes(this); }
        }

        IList<IDbFact> IDbPlace.Facts
        {
            get { return Db.GetFacts(this); }
        }

        public bool SetFactPreferred(IDbFact fact)
        {
            // Forwards to Db with this place as the owner and returns Db's bool unchanged.
            return Db.SetFactPreferred(this, fact);
        }

        public IDbFact GetFactPreferred(int factTypeId)
        {
            return Db.GetFactPreferred(this, factTypeId);
        }

        public IList<IDbFact> GetFacts(int factTypeId)
        {
            return Db.GetFacts(this, factTypeId);
        }

        public IDbTask CreateTask()
        {
            return Db.CreateTask(this);
        }

        public IDbNote CreateNote()
        {
            return Db.CreateNote(this);
        }

        public bool Remove(IDbTask task)
        {
            return Db.Remove(task);
        }
        
        public bool Remove(IDbNote note)
        {
            return Db.Remove(note);
        }

        #region Media File Creation

        public IDbMediaFile CreateMediaFile()
        {
            // Passes -1 in the same position where DbRelationship.AddMediaFile passes the caller's
            // order. This class offers no way to choose that value.
            return Db.CreateMediaFile(this, -1);
        }
        public bool AddMediaFile(IDbMediaFile mediaFile)
        {
            // Always passes -1, whereas DbRelationship.AddMediaFile forwards its order argument.
            return Db.AddMediaFile(this, mediaFile, -1);
        }
        public void Remove(IDbMediaFile mediaFile)
        {
            Db.Remove(this, mediaFile);
        }
        #endregion

        public IList<IDbMediaFile> MediaFiles
        {
            get { return Db.GetMediaFiles(this); }
        }

        public IDbMediaLink GetMediaLink(int mediaId)
        {
            return Db.GetMediaLink(mediaId, this);
        }

        int IDbPlace.ReferenceCount
        {
            // Computed by Db on every read; no column of this table stores it.
            get { return Db.PlaceReferenceCount(this); }
        }

        IList<IDbFact> IDbPlace.ReferencingFacts
        {
            get { return Db.GetAssociatedFacts(this); }
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Orders places by ToString() using string.CompareTo, which is culture-sensitive. Null, or
        /// any object that is not an IDbPlace, raises an ArgumentException naming this type.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            var item = obj as IDbPlace;
            if (item != null)
            {
                return ToString().CompareTo(item.ToString());
            }
            else
            {
                StringBuilder message = new StringBuilder();
                message.AppendFormat("Object is not a(n) {0}", GetType().Name);
                throw new ArgumentException(message.ToString());
            }
        }

        #endregion
	}
}
