/*
 * Maps one row of the Relationships table onto a DbRecord; the row joins two people by Person1ID
 * and Person2ID, and the Column constants index the shared data array. Static table, link and
 * trigger arrays reach the base class through GetTable, GetLink and GetTriggers. Changing a
 * partner moves the summed media and source counts of the relationship's facts from the old person
 * to the new one, saving each person whose counts change. Fact, note and media calls go through
 * the base class's Db. While Db is privatized and either partner is living, the fact readers
 * return empty lists or null. Type 4 fact preferences are mirrored onto partners whose preferred
 * relationship is this one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace FTM.Data.DB
{
    /// <summary>
    /// Database item for Relationships.
    /// </summary>
    public sealed class DbRelationship : DbRecord, IDbRelationship, IComparable
    {
        #region Static

        /// <summary>
        /// The ID column for Relationships.
        /// </summary>
        public const int ColumnId = 0;
        /// <summary>
        /// The Person1ID column for Relationships.
        /// </summary>
        public const int ColumnPerson1ID = 1;
        /// <summary>
        /// The Person2ID column for Relationships.
        /// </summary>
        public const int ColumnPerson2ID = 2;
        /// <summary>
        /// The Status column for Relationships.
        /// </summary>
        public const int ColumnStatus = 4;
        /// <summary>
        /// The Nature column for Relationships.
        /// </summary>
        public const int ColumnNature = 5;
        /// <summary>
        /// The Order1 column for Relationships.
        /// </summary>
        public const int ColumnOrder1 = 6;
        /// <summary>
        /// The Order2 column for Relationships.
        /// </summary>
        public const int ColumnOrder2 = 7;
        /// <summary>
        /// The Private column for Relationships.
        /// </summary>
        public const int ColumnPrivate = 8;
        /// <summary>
        /// The CreateDate column for Relationships.
        /// </summary>
        public const int ColumnCreateDate = 9;
        /// <summary>
        /// The UpdateDate column for Relationships.
        /// </summary>
        public const int ColumnUpdateDate = 10;
        /// <summary>
        /// The UID column for Relationships.
        /// </summary>
        public const int ColumnUID = 11;

        /// <summary>
		/// The column definition for Relationships.
		/// </summary>
        private static DbTable TableData = new DbTable(
            "Relationship", "Relationships", new DbColumn[]
				{
					new DbColumn("ID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay) { AllowDBNull = false },
					new DbColumn("Person1ID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay),
					new DbColumn("Person2ID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay),
					new DbColumn("RelType", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
					new DbColumn("Status", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
					new DbColumn("Nature", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
					new DbColumn("Order1", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
					new DbColumn("Order2", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
					new DbColumn("Private", ColumnType.Boolean, 0, IndexType.NoIndex, LoadType.NoDelay),
					new DbColumn("CreateDate", ColumnType.DateTime, 0, IndexType.NoIndex, LoadType.NoDelay),
					new DbColumn("UpdateDate", ColumnType.DateTime, 0, IndexType.DoIndex, LoadType.NoDelay),
					new DbColumn("UID", ColumnType.String, 0, IndexType.NoIndex, LoadType.NoDelay) { AllowDBNull = false },
				});
        /// <summary>
		/// The linking information for each column.
		/// </summary>
        private static DbLink[] LinkData;
        /// <summary>
        /// Built on first read and then cached. Each entry pairs a data object with a number (2 for
        /// ChildRelationship, 1 for the others) and LinkRemove.Row, where DbPlace uses
        /// LinkRemove.Cell.
        /// </summary>
        public static DbLink[] Link
        {
            get
            {
                if (LinkData == null)
                {
                    LinkData = new DbLink[]
				{
					new DbLink(DbUtil.ChildRelationship, 2, LinkRemove.Row),
					new DbLink(DbUtil.Fact, 1, LinkRemove.Row),
                    new DbLink(DbUtil.MediaLink, 1, LinkRemove.Row),
                    new DbLink(DbUtil.Note, 1, LinkRemove.Row),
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
        /// All four triggers act on Person updates and share one condition. They differ only in
        /// their filter: Person1ID or Person2ID, each taken once with its Old value and once with
        /// its New value. Filtering on both values reaches the partner before the change and the
        /// partner after it. Every behavior has a Transform that ignores its inputs and writes
        /// DateTime.Now into column 24.
        /// </summary>
        private static DbTrigger[] Triggers
        {
            get
            {
                if (_triggers == null)
                {
                    _triggers = new DbTrigger[]
                {
                    // Person 1 (parent 1) changed.
                    new DbTrigger
                    {
                        // Fires unless Person1ID, Person2ID, Nature and Private are all unchanged.
                        // Null partner IDs count as 0, so a change from null to 0 does not fire,
                        // while a change from 17 to null does, because 17 is not 0. Changes to
                        // Status, Order1 or Order2 alone never fire.
                        DataObject = DbUtil.Person,
                        Operation = TriggerOperation.Update,
                        Condition = c =>!
                            (((int?)c.Old[ColumnPerson1ID] ?? 0) == ((int?)c.New[ColumnPerson1ID] ?? 0)
                                     && ((int?)c.Old[ColumnPerson2ID] ?? 0) == ((int?)c.New[ColumnPerson2ID] ?? 0)
                                     && (int)c.Old[ColumnNature] == (int)c.New[ColumnNature]
                                     && (bool)c.Old[ColumnPrivate] == (bool)c.New[ColumnPrivate]),
                        Filter = new TriggerFilter
                        {
                            Criteria = new Tuple<int, int, TriggerDataOption>[]
                            {
                                new Tuple<int, int, TriggerDataOption>(0, ColumnPerson1ID, TriggerDataOption.Old),
                            },
                        },
                        Behaviors = new TriggerBehavior[]
                        {
                            new TriggerBehavior
                            {
                                SourceColumn = ColumnPerson1ID,
                                DestinationColumn = 24,
                                Transform = (c, d) => DateTime.Now,
                            },
                        }
                    },
                    // Person 2 (parent 2) changed.
                    new DbTrigger
                    {
                        DataObject = DbUtil.Person,
                        Operation = TriggerOperation.Update,
                        Condition = c =>!
                            (((int?)c.Old[ColumnPerson1ID] ?? 0) == ((int?)c.New[ColumnPerson1ID] ?? 0)
                                     && ((int?)c.Old[ColumnPerson2ID] ?? 0) == ((int?)c.New[ColumnPerson2ID] ?? 0)
                                     && (int)c.Old[ColumnNature] == (int)c.New[ColumnNature]
                                     && (bool)c.Old[ColumnPrivate] == (bool)c.New[ColumnPrivate]),
                        Filter = new TriggerFilter
                        {
                            Criteria = new Tuple<int, int, TriggerDataOption>[]
                            {
                                new Tuple<int, int, TriggerDataOption>(0, ColumnPerson2ID, TriggerDataOption.Old),
                            },
                        },
                        Behaviors = new TriggerBehavior[]
                        {
                            new TriggerBehavior
                            {
                                SourceColumn = ColumnPerson2ID,
                                DestinationColumn = 24,
                                Transform = (c, d) => DateTime.Now,
                            },
                        }
                    },
                    // Person 1 (parent 1) changed.
                    new DbTrigger
                    {
                        DataObject = DbUtil.Person,
                        Operation = TriggerOperation.Update,
                        Condition = c =>!
                            (((int?)c.Old[ColumnPerson1ID] ?? 0) == ((int?)c.New[ColumnPerson1ID] ?? 0)
                                     && ((int?)c.Old[ColumnPerson2ID] ?? 0) == ((int?)c.New[ColumnPerson2ID] ?? 0)
                                     && (int)c.Old[ColumnNature] == (int)c.New[ColumnNature]
                                     && (bool)c.Old[ColumnPrivate] == (bool)c.New[ColumnPrivate]),
                        Filter = new TriggerFilter
                        {
                            Criteria = new Tuple<int, int, TriggerDataOption>[]
                            {
                                new Tuple<int, int, TriggerDataOption>(0, ColumnPerson1ID, TriggerDataOption.New),
                            },
                        },
                        Behaviors = new TriggerBehavior[]
                        {
                            new TriggerBehavior
                            {
                                SourceColumn = ColumnPerson1ID,
                                DestinationColumn = 24,
                                Transform = (c, d) => DateTime.Now,
                            },
                        }
                    },
                    // Person 2 (parent 2) changed.
                    new DbTrigger
                    {
                        DataObject = DbUtil.Person,
                        Operation = TriggerOperation.Update,
                        Condition = c =>!
                            (((int?)c.Old[ColumnPerson1ID] ?? 0) == ((int?)c.New[ColumnPerson1ID] ?? 0)
                                     && ((int?)c.Old[ColumnPerson2ID] ?? 0) == ((int?)c.New[ColumnPerson2ID] ?? 0)
                                     && (int)c.Old[ColumnNature] == (int)c.New[ColumnNature]
                                     && (bool)c.Old[ColumnPrivate] == (bool)c.New[ColumnPrivate]),
                        Filter = new TriggerFilter
                        {
                            Criteria = new Tuple<int, int, TriggerDataOption>[]
                            {
                                new Tuple<int, int, TriggerDataOption>(0, ColumnPerson2ID, TriggerDataOption.New),
                            },
                        },
                        Behaviors = new TriggerBehavior[]
                        {
                            new TriggerBehavior
                            {
                                SourceColumn = ColumnPerson2ID,
                                DestinationColumn = 24,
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
        /// Returns the shared static array, so every relationship uses the same trigger objects.
        /// </summary>
        protected override DbTrigger[] GetTriggers()
        {
            return Triggers;
        }

        #endregion

        /// <summary>
        /// Creates a new Relationship.
        /// </summary>
        /// <param name="db">The database the Relationship will be stored in.</param>
        /// <param name="id">The ID that this relationship will be created with.</param>
        public DbRelationship(IFtmDatabase db, int id)
			: base(db, new object[] { id, null, null, 0, 0, 0, 0, 0, false, DateTime.Now, DateTime.Now, null })
		{
		}

		public DbRelationship(IFtmDatabase db, XmlNode node)
			: base(db, node)
		{
		}

		/// <summary>
		/// The array must follow the Column constants, including the RelType slot at index 3, which
		/// has no constant here. The ID constructor builds 12 entries: the ID, two null partners,
		/// five zeros, false for Private, two DateTime.Now stamps and a null UID.
		/// </summary>
		public DbRelationship(IFtmDatabase db, object[] data)
			: base(db, data)
		{
		}

		#region DbRecord members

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
			get
			{
				return TableData;
			}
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
                // The stored cell is cast to DateTime and converted with ToUniversalTime, so a
                // Local or Unspecified value is shifted from local time and a Utc value is left
                // alone.
                return ((DateTime)_data[ColumnCreateDate]).ToUniversalTime();
            }
            set
            {
                // Stores the value with its own Kind; only the getter converts to UTC.
                _data[ColumnCreateDate] = value;
                Modified = true;
            }
        }

        public override DateTime UpdateDate
        {
            get
            {
                // Uses the same raw-on-write, UTC-on-read handling as CreateDate.
                return ((DateTime)_data[ColumnUpdateDate]).ToUniversalTime();
            }
            set
            {
                _data[ColumnUpdateDate] = value;
                Modified = true;
            }
        }

		/// <summary>
		/// Each factory overload only calls the matching constructor, giving code that holds any
		/// relationship a way to build another.
		/// </summary>
		public override IDbDataObject NewInstance(IFtmDatabase db, object[] data)
		{
			return new DbRelationship(db, data);
		}

		public override IDbDataObject NewInstance(IFtmDatabase db, XmlNode node)
		{
			return new DbRelationship(db, node);
		}
        public override IDbDataObject NewInstance(IFtmDatabase db, int id)
        {
            return new DbRelationship(db, id);
        }
		#endregion

        #region IDbRelationship interface implementation
        
        /// <summary>
        /// Sums MediaLinkedCount over the given facts, and an empty list gives 0. The partner
        /// setters use this total to know how much media to move between people.
        /// </summary>
        private int GetMediaCount(IList<IDbFact> facts)
        {
            int factMediaCount = 0;
            foreach (IDbFact fact in facts)
            {
                factMediaCount += fact.MediaLinkedCount;
            }
            return factMediaCount;
        }
        /// <summary>
        /// Sums SourceCount in the same way, so facts with 2 and 3 sources give 5.
        /// </summary>
        private int GetSourceCount(IList<IDbFact> facts)
        {
            int factSourceCount = 0;
            foreach (IDbFact fact in facts)
            {
                factSourceCount += fact.SourceCount;
            }
            return factSourceCount;
        }
        /// <summary>
        /// Adds signed amounts to one person's counters. An ID of 0 or below, or an ID that Db
        /// cannot find, is ignored. The person is saved only when at least one amount is non-zero,
        /// so a relationship whose facts carry no media or sources causes no writes.
        /// </summary>
        private void UpdatePersonCounts(int personID, int mediaCount, int sourceCount)
        {
            if (personID > 0)
            {
                IDbPerson person = Db.GetPerson(personID);
                if (person == null)
                {
                    return;
                }
                if (mediaCount != 0)
                {
                    person.MediaIndirectlyLinkedCount += mediaCount;
                }
                if (sourceCount != 0)
                {
                    person.SourceCount += sourceCount;
                }
                if (mediaCount != 0 || sourceCount != 0)
                {
                    person.Save();
                }
            }
        }

        int IDbRelationship.Person1ID
        {
            // A null column reads as 0, and the setter below also takes 0 to mean no partner.
            get { return GetData<int?>(ColumnPerson1ID) ?? 0; }
            set
            {
                // The facts are read before the column changes, so the privacy check inside Facts
                // looks at the current partners. When that check returns an empty list, both sums
                // are 0 and no counts move.
                IList<IDbFact> facts = ((IDbRelationship)this).Facts;
                int factMediaCount = GetMediaCount(facts);
                int factSourceCount = GetSourceCount(facts);

                // Takes the sums off the current partner first. The old ID has to be read before
                // SetData below, or the old person would never be debited.
                UpdatePersonCounts(
                    GetData<int?>(ColumnPerson1ID) ?? 0,
                    -factMediaCount,
                    -factSourceCount
                );

                // A value of 0 is stored as null, so clearing a partner leaves the column empty
                // rather than holding 0.
                SetData(ColumnPerson1ID, value == 0 ? null : (int?)value);

                // Credits the new partner. For facts with media counts 1 and 2 and 4 sources in
                // total, the old person gets -3 media and -4 sources and the new person gets +3
                // and +4. Setting the same ID again nets to zero for that person.
                UpdatePersonCounts(
                    value,
                    factMediaCount,
                    factSourceCount
                );

                Modified = true;
            }
        }

        /// <summary>
        /// Moves the facts' media and source counts between people exactly as Person1ID does, but
        /// for the second partner column.
        /// </summary>
        int IDbRelationship.Person2ID
        {
            get { return GetData<int?>(ColumnPerson2ID) ?? 0; }
            set
            {
                IList<IDbFact> facts = ((IDbRelationship)this).Facts;
                int factMediaCount = GetMediaCount(facts);
                int factSourceCount = GetSourceCount(facts);

                UpdatePersonCounts(
                    GetData<int?>(ColumnPerson2ID) ?? 0,
                    -factMediaCount,
                    -factSourceCount
                );

                SetData(ColumnPerson2ID, value == 0 ? null : (int?)value);

                UpdatePersonCounts(
                    value,
                    factMediaCount,
                    factSourceCount
                );

                Modified = true;
            }
        }

        int IDbRelationship.Status
        {
            get { return GetData<int>(ColumnStatus); }
            // Status, Order1, Order2, Nature and Private are plain column setters: they store the
            // value and set Modified, and unlike the partner setters they touch no person.
            set { SetData(ColumnStatus, value); Modified = true; }
        }

        int IDbRelationship.Nature
        {
            get { return GetData<int>(ColumnNature); }
            set { SetData(ColumnNature, value); Modified = true; }
        }

        int IDbRelationship.Order1
        {
            get { return GetData<int>(ColumnOrder1); }
            set { SetData(ColumnOrder1, value); Modified = true; }
        }

        int IDbRelationship.Order2
        {
            get { return GetData<int>(ColumnOrder2); }
            set { SetData(ColumnOrder2, value); Modified = true; }
        }

        bool IDbRelationship.Private
        {
            get { return GetData<bool>(ColumnPrivate); }
            set { SetData(ColumnPrivate, value); Modified = true; }
        }

        bool IDbRelationship.SetFactPreferred(IDbFact fact)
        {
            // Only for fact type 4, each partner with an ID above 0 whose PreferredRelationshipId
            // equals this relationship's ID also gets the fact set as preferred. For every type,
            // Db then sets the relationship's own preference, and its result is returned.
            if (fact.FactTypeId == 4)
            {
                int p1 = GetData<int?>(DbRelationship.ColumnPerson1ID) ?? 0;
                int p2 = GetData<int?>(DbRelationship.ColumnPerson2ID) ?? 0;
                if(p1 > 0)
                {
                    IDbPerson p = Db.GetPerson(p1);
                    if (p.PreferredRelationshipId == ID)
                    {
                        p.SetFactPreferred(fact);
                    }
                }
                if (p2 > 0)
                {
                    IDbPerson p = Db.GetPerson(p2);
                    if (p.PreferredRelationshipId == ID)
                    {
                        p.SetFactPreferred(fact);
                    }
                }
            }
            return Db.SetFactPreferred(this, fact);
        }

        bool IDbRelationship.ClearFactPreferred(int factTypeId)
        {
            // Mirrors SetFactPreferred: for type 4, each partner whose preferred relationship is
            // this one has its type 4 preference cleared before Db clears the relationship's own.
            if (factTypeId == 4)
            {
                int p1 = GetData<int?>(DbRelationship.ColumnPerson1ID) ?? 0;
                int p2 = GetData<int?>(DbRelationship.ColumnPerson2ID) ?? 0;
                if (p1 > 0)
                {
                    IDbPerson p = Db.GetPerson(p1);
                    if (p.PreferredRelationshipId == ID)
                    {
                        p.ClearFactPreferred(factTypeId);
                    }
                }
                if (p2 > 0)
                {
                    IDbPerson p = Db.GetPerson(p2);
                    if (p.PreferredRelationshipId == ID)
                    {
                        p.ClearFactPreferred(factTypeId);
                    }
                }
            }
            return Db.ClearFactPreferred(this, factTypeId);
        }

        IDbFact IDbRelationship.GetFactPreferred(int factTypeId)
		{
			// Returns null without asking Db while the database is privatized and either partner
			// is living.
			if (Db.IsPrivitized && ((IDbRelationship)this).IsLivingPersonInRelationship)
				return null;

			return Db.GetFactPreferred(this, factTypeId);
		}

		IList<IDbFact> IDbRelationship.GetFacts(int factTypeId)
		{
			// Under the same privacy rule, returns a new empty list instead of Db's facts of that
			// type.
			if (Db.IsPrivitized && ((IDbRelationship)this).IsLivingPersonInRelationship)
				return new List<IDbFact>();

			return Db.GetFacts(this, factTypeId);
		}

		bool IDbRelationship.IsLivingPersonInRelationship
		{
			get
			{
				// A missing partner (ID 0 or null), or one that Db cannot find, counts as not
				// living, so a relationship with no partners is never hidden. Each partner with an
				// ID above 0 is fetched from Db on every read.
				int p1id = GetData<int?>(DbRelationship.ColumnPerson1ID) ?? 0;
                int p2id = GetData<int?>(DbRelationship.ColumnPerson2ID) ?? 0;
                IDbPerson p1 = p1id > 0 ? Db.GetPerson(p1id) : null;
				IDbPerson p2 = p2id > 0 ?  Db.GetPerson(p2id) : null;

				return (p1 != null && p1.IsLiving(true)) || (p2 != null && p2.IsLiving(true));
			}
		}

		IDbFact IDbRelationship.CreateFact(int id, int factType)
		{
			return Db.CreateFact(this, id, factType);
		}
		IDbFact IDbRelationship.CreateFactPreferred(int id, int factType, bool firstFactOfType)
		{
			// firstFactOfType is passed to Db unchanged; this class keeps no record of which fact
			// types already exist.
			return Db.CreateFactPreferred(this, id, factType, firstFactOfType);
		}
		bool IDbRelationship.AddFact(IDbFact fact)
		{
			return Db.AddFact(this, fact);
		}

		IDbNote IDbRelationship.CreateNote()
		{
			return Db.CreateNote(this);
		}

		IList<IDbFact> IDbRelationship.Facts
		{
			get
			{
				// Applies the same privacy rule as GetFacts. The Person1ID and Person2ID setters
				// rely on this list for their count sums.
				if (Db.IsPrivitized && ((IDbRelationship)this).IsLivingPersonInRelationship)
					return new List<IDbFact>();

				return Db.GetFacts(this);
			}
		}

		IList<IDbFact> IDbRelationship.PreferredFacts
		{
			get
			{
				// Returns an empty list under the same privacy rule, otherwise Db's preferred
				// facts.
				if (Db.IsPrivitized && ((IDbRelationship)this).IsLivingPersonInRelationship)
					return new List<IDbFact>();

				return Db.GetPreferredFacts(this);
			}
		}

		IList<IDbNote> IDbRelationship.Notes
		{
			get
			{
				// Notes are not filtered by the privacy rule, unlike the fact readers.
				return Db.GetNotes(this);
			}
		}

		bool IDbRelationship.Remove(IDbFact fact)
		{
            // The fact is detached, not deleted: LinkId and TableId are set to 0 and the fact is
            // saved. Before that, a partner whose preferred type-4 fact is this one has that
            // preference cleared. Each partner's SourceCount also drops by the fact's source
            // count and the partner is saved, while media counts are left as they are. This
            // always returns true.
            IDbPerson person1 = null, person2 = null;
            // Partners are read through the interface getters, so a null column reads as 0 and is
            // skipped. A partner that Db cannot find stays null and is neither debited nor saved.
            if (((IDbRelationship)this).Person1ID > 0)
            {
                person1 = Db.GetPerson(((IDbRelationship)this).Person1ID);
                if (person1 != null && (fact.FactTypeId == 4))
                {
                    IDbFact pf = person1.GetFactPreferred(4);
                    if (pf != null && pf.ID == fact.ID)
                    {
                        person1.ClearFactPreferred(4);
                    }
                }
                

            }
            if (((IDbRelationship)this).Person2ID > 0)
            {
                person2 = Db.GetPerson(((IDbRelationship)this).Person2ID);
                if (person2 != null && (fact.FactTypeId == 4))
                {
                    IDbFact pf = person2.GetFactPreferred(4);
                    if (pf != null && pf.ID == fact.ID)
                    {
                        person2.ClearFactPreferred(4);
                    }
                }

            }
            if (person1 != null)
            {
                // This happens for every fact type, not only type 4. A partner with SourceCount 10
                // who loses a fact with 3 sources is saved with 7.
                person1.SourceCount -= fact.SourceCount;
                person1.Save();
            }
            if (person2 != null)
            {
                person2.SourceCount -= fact.SourceCount;
                person2.Save();
            }
			fact.LinkId = 0;
			fact.TableId = 0;
			fact.Save();
			return true;
		}

		bool IDbRelationship.Remove(IDbNote note)
		{
			return Db.Remove(note);
		}

		IList<IDbChildRelationship> IDbRelationship.ChildRelationships
		{
			get { return Db.GetChildRelationships(this); }
		}

		IDbChildRelationship IDbRelationship.CreateChildRelationship(IDbPerson person)
        {
            // The argument order flips here: Db takes the person first and this relationship
            // second.
            return Db.CreateChildRelationship(person, this);
        }

        IDbChildRelationship IDbRelationship.CreateChildRelationship(IDbPerson person, bool isPrivate, int order, int? nature1, int? nature2)
		{
			throw new NotImplementedException("This code mustn't be executed at all");
		}

		bool IDbRelationship.Remove(IDbChildRelationship child)
		{
			return Db.Remove(child);
		}

		IDbMediaFile IDbRelationship.CreateMediaFile()
		{
			return Db.CreateMediaFile(this, -1);
		}

		bool IDbRelationship.AddMediaFile(IDbMediaFile mediaFile, int order)
		{
			// Forwards the caller's order, whereas DbPlace always passes -1.
			return Db.AddMediaFile(this, mediaFile, order);
		}

        public void UpdateMediaCounts(int amount)
        {
            // A null ID compares as not above 0 through the lifted int? comparison, so
            // GetData<int> is read only when the column is set. The amount may be negative, and
            // the person is saved even when it is 0.
            if (GetData<int?>(ColumnPerson1ID) > 0)
            {
                IDbPerson person = Db.GetPerson(GetData<int>(ColumnPerson1ID));
                person.MediaIndirectlyLinkedCount += amount;
                person.Save();
            }
            if (GetData<int?>(ColumnPerson2ID) > 0)
            {
                IDbPerson person = Db.GetPerson(GetData<int>(ColumnPerson2ID));
                person.MediaIndirectlyLinkedCount += amount;
                person.Save();
            }
        }


		void IDbRelationship.Remove(IDbMediaFile mediaFile)
		{
			Db.Remove(this, mediaFile);
		}

		public IList<long> MediaFilesIds(bool includePrivate)
		{
			List<long> ids = new List<long>();
			// Keeps Db's order and drops private files unless includePrivate is true. With no
			// files, the result is an empty list, never null.
			foreach (IDbMediaFile mediaFile in Db.GetMediaFiles(this))
			{
				if (includePrivate || !mediaFile.IsPrivate)
				{
					ids.Add(mediaFile.ID);
				}
			}
			return ids;
		}

		IList<IDbMediaFile> IDbRelationship.MediaFiles
		{
			get
			{
				return Db.GetMediaFiles(this);
			}
		}

		IDbMediaLink IDbRelationship.GetMediaLink(int mediaId)
		{
			return Db.GetMediaLink(mediaId, this);
		}

		IList<IDbSourceLink> IDbRelationship.AssociatedSourceLinks
		{
			get { return Db.GetAssociatedSourceLinks(this); }
		}

		int IDbRelationship.FactCount
		{
			get { throw new NotImplementedException("It mustn't be called by new implementation"); }
		}

		#endregion

		#region IComparable Members

		int IComparable.CompareTo(object obj)
		{
			// Follows the same rule as DbPlace: relationships are ordered by ToString() with a
			// culture-sensitive comparison, and null or a non-relationship object raises an
			// ArgumentException.
			IDbRelationship item = obj as IDbRelationship;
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
