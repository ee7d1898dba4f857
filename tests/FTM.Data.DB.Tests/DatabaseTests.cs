/*
 * Exercises the place, relationship, media file, tag and web link records against a
 * MemoryDatabase, checking that each reaches its notes, tasks, facts, media and links through that
 * database and that saving or removing a record updates the rows of other tables. The three
 * helpers build the shared fixture: a saved place, a person row with a preferred relationship ID,
 * and a saved relationship between two person IDs. Records are driven through their interfaces,
 * while MemoryRow columns are set or read directly to arrange a case or observe its side effect.
 * Most tests read or reset another row's update date to see whether a save stamped it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using FTM.Data.DB;
using FTM.Data.DB.Stubs;
using Xunit;

namespace FTM.Data.DB.Tests
{
    /// <summary>
    /// Records used with the in-memory database handed in, as a caller would.
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test starts with an
        /// empty database.
        /// </summary>
        private readonly MemoryDatabase _db = new MemoryDatabase();

        /// <summary>
        /// Builds a place and saves it before returning, so the database holds the place's row
        /// before any test links other rows to it.
        /// </summary>
        private DbPlace SavedPlace(int id, string name)
        {
            // The record is bound to this test's database, so its later lookups and saves go
            // through _db.
            var place = new DbPlace(_db, id);
            ((IDbPlace)place).Name = name;
            place.Save();
            return place;
        }

        /// <summary>
        /// Adds a person row with the given ID and the given preferred relationship ID (0 by
        /// default); the returned row also serves as an IDbPerson in later calls.
        /// </summary>
        private MemoryRow Person(int id, int preferredRelationshipId = 0)
        {
            MemoryRow person = _db.Add(DbUtil.Person, id);
            // Tests that expect a relationship's preferred fact to be mirrored set this to the
            // relationship's ID; a person left at 0 does not receive it.
            person[MemoryRow.ColumnPreferredRelationshipID] = preferredRelationshipId;
            return person;
        }

        /// <summary>
        /// Person IDs of 0 leave that side of the relationship empty; the record is saved so the
        /// relationship row exists before facts, notes or media are attached to it.
        /// </summary>
        private IDbRelationship Relationship(int id, int person1, int person2)
        {
            var relationship = (IDbRelationship)new DbRelationship(_db, id);
            relationship.Person1ID = person1;
            relationship.Person2ID = person2;
            relationship.Save();
            return relationship;
        }

        #region Places

        [Fact]
        public void PlaceReachesItsRowsThroughTheDatabase()
        {
            // The name is stored trimmed, so "  Boston " reads back as "Boston"; setting
            // DisplayName to null reads back as an empty string.
            var place = (IDbPlace)SavedPlace(1, "  Boston ");
            place.DisplayName = null;
            Assert.Equal("Boston", place.Name);
            Assert.Equal(string.Empty, place.DisplayName);

            // Each Create call adds a row linked to the place, and the place's matching collection
            // then holds exactly that one item.
            IDbNote note = place.CreateNote();
            IDbTask task = place.CreateTask();
            IDbMediaFile media = place.CreateMediaFile();
            Assert.Equal(new[] { note }, place.Notes);
            Assert.Equal(new[] { task }, place.Tasks);
            Assert.Equal(new[] { media }, place.MediaFiles);
            // Adding a media file to the place also creates a media link that GetMediaLink can
            // find by the media file's ID.
            Assert.NotNull(place.GetMediaLink(media.ID));

            // A fact belongs to the place when its LinkId is the place's ID and its TableId is
            // Place; it then shows in Facts and in GetFacts for its fact type.
            MemoryRow own = _db.Add(DbUtil.Fact, 1);
            own.LinkId = 1;
            own.TableId = (int)TableID.Place;
            own[MemoryRow.ColumnFactTypeID] = 2;
            Assert.Equal(new[] { own }, place.Facts);
            Assert.Equal(new[] { own }, place.GetFacts(2));
            Assert.Empty(place.GetFacts(3));
            // SetFactPreferred succeeds for a fact the place owns, after which GetFactPreferred
            // returns that same row for the fact's type, 2.
            Assert.True(place.SetFactPreferred(own));
            Assert.Same(own, place.GetFactPreferred(2));

            // Person 1 names place 1 as both birth and death place, and fact 2 names it through
            // its place column only. With these, ReferenceCount is 2, and only fact 2 is counted
            // in ReferencingFacts, since fact 1 is linked to the place rather than naming it.
            MemoryRow person = Person(1);
            person[MemoryRow.ColumnBirthPlaceID] = 1;
            person[MemoryRow.ColumnDeathPlaceID] = 1;
            MemoryRow naming = _db.Add(DbUtil.Fact, 2);
            naming[MemoryRow.ColumnFactPlaceID] = 1;
            Assert.Equal(2, place.ReferenceCount);
            Assert.Equal(new[] { naming }, place.ReferencingFacts);

            Assert.True(place.Remove(note));
            Assert.True(place.Remove(task));
            // Removing the media file returns a value that is not checked here; the test only
            // requires that MediaFiles is empty afterwards.
            place.Remove(media);
            Assert.Empty(place.Notes);
            Assert.Empty(place.Tasks);
            Assert.Empty(place.MediaFiles);
        }

        #endregion

        #region Relationships

        /// <summary>
        /// Person 3 is passed as an IDbPerson, the child linked by CreateChildRelationship below.
        /// </summary>
        [Fact]
        public void RelationshipReachesItsRowsThroughTheDatabase()
        {
            MemoryRow p1 = Person(1);
            MemoryRow p2 = Person(2);
            IDbPerson child = Person(3);
            IDbRelationship relationship = Relationship(10, 1, 2);
            relationship.Status = 1;
            relationship.Nature = 2;
            relationship.Order1 = 1;
            relationship.Order2 = 3;
            relationship.Private = true;
            // Each setter stores its value, and the getters return the same values: partners 1 and
            // 2, status 1, nature 2, orders 1 and 3, private true.
            Assert.Equal(new object[] { 1, 2, 1, 2, 1, 3, true },
                new object[] { relationship.Person1ID, relationship.Person2ID, relationship.Status, relationship.Nature, relationship.Order1, relationship.Order2, relationship.Private });

            // The fact is created with ID 100 and type 4 and is owned by the relationship, so it
            // appears in Facts and in GetFacts(4).
            IDbFact marriage = relationship.CreateFact(100, 4);
            Assert.Equal(new[] { marriage }, relationship.Facts);
            Assert.Equal(new[] { marriage }, relationship.GetFacts(4));
            IDbChildRelationship childRelationship = relationship.CreateChildRelationship(child);
            Assert.Equal(new[] { childRelationship }, relationship.ChildRelationships);
            IDbNote note = relationship.CreateNote();
            Assert.Equal(new[] { note }, relationship.Notes);
            IDbMediaFile media = relationship.CreateMediaFile();
            Assert.Equal(new[] { media }, relationship.MediaFiles);
            Assert.NotNull(relationship.GetMediaLink(media.ID));
            // Source links are found in the same way as facts, by a LinkId equal to the
            // relationship ID 10 and a TableId of Relationship.
            MemoryRow sourceLink = _db.Add(MemoryDatabase.SourceLink, 1);
            sourceLink.LinkId = 10;
            sourceLink.TableId = (int)TableID.Relationship;
            Assert.Equal(new[] { sourceLink }, relationship.AssociatedSourceLinks);

            // Adding 2 to the media count raises MediaIndirectlyLinkedCount on both partner rows,
            // from 0 to 2 each.
            relationship.UpdateMediaCounts(2);
            Assert.Equal(2, p1.MediaIndirectlyLinkedCount);
            Assert.Equal(2, p2.MediaIndirectlyLinkedCount);

            // Removing the child relationship and the note reports success; each collection is
            // empty afterwards.
            Assert.True(relationship.Remove(childRelationship));
            Assert.True(relationship.Remove(note));
            relationship.Remove(media);
            Assert.Empty(relationship.ChildRelationships);
            Assert.Empty(relationship.Notes);
            Assert.Empty(relationship.MediaFiles);
        }

        /// <summary>
        /// When a partner changes, the counts carried by the relationship's facts move from the old
        /// partner to the new one.
        /// </summary>
        [Fact]
        public void PartnerChangeMovesFactMediaAndSourceCounts()
        {
            MemoryRow old = Person(5);
            MemoryRow next = Person(9);
            // Only Person2ID is set, to 5; Person1ID stays 0.
            IDbRelationship relationship = Relationship(10, 0, 5);
            var fact = (MemoryRow)relationship.CreateFact(100, 4);
            // The fact is given 2 media and 3 sources, the amounts that must move with the
            // partner.
            fact[MemoryRow.ColumnMediaCount] = 2;
            fact[MemoryRow.ColumnSourceCount] = 3;

            // Moving partner 2 from 5 to 9 takes 2 media and 3 sources off person 5, leaving -2
            // and -3 from a start of 0, and adds them to person 9, giving 2 and 3.
            relationship.Person2ID = 9;
            Assert.Equal(new[] { -2, -3, 2, 3 }, new[] { old.MediaIndirectlyLinkedCount, old.SourceCount, next.MediaIndirectlyLinkedCount, next.SourceCount });

            // Clearing the partner stores null in the Person2ID column, which the property still
            // reads as 0, and takes the 3 sources back off person 9, leaving 0.
            relationship.Person2ID = 0;
            Assert.Null(((DbRecord)relationship).Data[DbRelationship.ColumnPerson2ID]);
            Assert.Equal(0, relationship.Person2ID);
            Assert.Equal(0, next.SourceCount);
        }

        /// <summary>
        /// Hiding depends on both the database's IsPrivitized flag and a partner whose Living
        /// column is true; notes are not hidden.
        /// </summary>
        [Fact]
        public void FactsAreHiddenInAPrivatizedDatabaseWhileAPartnerLives()
        {
            MemoryRow partner = Person(1);
            partner[MemoryRow.ColumnLiving] = true;
            // Only partner 1 is set, so whether that one person is living decides what is hidden.
            IDbRelationship relationship = Relationship(10, 1, 0);
            IDbFact marriage = relationship.CreateFact(100, 4);
            relationship.SetFactPreferred(marriage);
            relationship.CreateNote();
            Assert.Equal(new[] { marriage }, relationship.Facts);

            // With the flag set and partner 1 living, Facts, GetFacts, PreferredFacts and
            // GetFactPreferred all come back empty or null.
            _db.IsPrivitized = true;
            Assert.True(relationship.IsLivingPersonInRelationship);
            Assert.Empty(relationship.Facts);
            Assert.Empty(relationship.GetFacts(4));
            Assert.Empty(relationship.PreferredFacts);
            Assert.Null(relationship.GetFactPreferred(4));
            // Notes stay visible, so the hiding covers facts only.
            Assert.NotEmpty(relationship.Notes);

            // Once the partner is no longer living, the preferred fact is visible again with the
            // flag still set, so the check is made on each read.
            partner[MemoryRow.ColumnLiving] = false;
            Assert.Equal(new[] { marriage }, relationship.PreferredFacts);
            Assert.Same(marriage, relationship.GetFactPreferred(4));
        }

        /// <summary>
        /// Person 1 prefers relationship 10 and person 2 does not, so a preferred fact of type 4 is
        /// copied to person 1 only.
        /// </summary>
        [Fact]
        public void PreferredFactOfTypeFourIsMirroredToPartnersPreferringTheRelationship()
        {
            MemoryRow p1 = Person(1, preferredRelationshipId: 10);
            MemoryRow p2 = Person(2);
            IDbRelationship relationship = Relationship(10, 1, 2);
            IDbFact marriage = relationship.CreateFact(100, 4);
            IDbFact residence = relationship.CreateFact(101, 7);

            // Marking the type 7 fact as preferred leaves the type 4 preference in place, since
            // preferences are kept per fact type.
            relationship.SetFactPreferred(marriage);
            relationship.SetFactPreferred(residence);
            Assert.Same(marriage, relationship.GetFactPreferred(4));
            Assert.Same(marriage, p1.GetFactPreferred(4));
            Assert.Null(p1.GetFactPreferred(7));
            // The type 7 preference is not mirrored to person 1, and person 2, whose preferred
            // relationship is 0, receives nothing.
            Assert.Null(p2.GetFactPreferred(4));

            // Clearing the type 4 preference on the relationship also clears it on person 1.
            relationship.ClearFactPreferred(4);
            Assert.Null(relationship.GetFactPreferred(4));
            Assert.Null(p1.GetFactPreferred(4));

            // CreateFactPreferred creates the fact with the given ID 200 and makes it the
            // preferred fact of type 4 in one step.
            IDbFact wedding = relationship.CreateFactPreferred(200, 4, false);
            Assert.Equal(200, wedding.ID);
            Assert.Same(wedding, relationship.GetFactPreferred(4));
        }

        /// <summary>
        /// The partner prefers relationship 10, so removing the fact also has to take away the
        /// mirrored preference.
        /// </summary>
        [Fact]
        public void RemovingAFactDetachesItAndDropsThePartnersSourceCounts()
        {
            MemoryRow p1 = Person(1, preferredRelationshipId: 10);
            IDbRelationship relationship = Relationship(10, 1, 0);
            IDbFact marriage = relationship.CreateFact(100, 4);
            ((MemoryRow)marriage)[MemoryRow.ColumnSourceCount] = 3;
            // The fact carries 3 sources and is the preferred fact of type 4, which is mirrored to
            // person 1.
            relationship.SetFactPreferred(marriage);

            // Removal sets the fact's LinkId and TableId to 0, which is why it drops out of Facts.
            Assert.True(relationship.Remove(marriage));
            Assert.Equal(0, marriage.LinkId);
            Assert.Equal(0, marriage.TableId);
            Assert.Empty(relationship.Facts);
            // The mirrored preference is cleared, and the fact's 3 sources are subtracted from
            // person 1, from 0 to -3.
            Assert.Null(p1.GetFactPreferred(4));
            Assert.Equal(-3, p1.SourceCount);
        }

        /// <summary>
        /// MediaFilesIds(true) includes private media, and MediaFilesIds(false) leaves them out,
        /// keeping creation order in both cases.
        /// </summary>
        [Fact]
        public void MediaFilesIdsLeaveOutPrivateMediaUnlessAsked()
        {
            IDbRelationship relationship = Relationship(10, 1, 2);
            IDbMediaFile shown = relationship.CreateMediaFile();
            IDbMediaFile hidden = relationship.CreateMediaFile();
            hidden.IsPrivate = true;

            Assert.Equal(new long[] { shown.ID, hidden.ID }, relationship.MediaFilesIds(true));
            Assert.Equal(new long[] { shown.ID }, relationship.MediaFilesIds(false));
        }

        #endregion

        #region Media files

        [Fact]
        public void MediaFileKeepsItsFieldsAndReachesItsRecords()
        {
            // A file under the media directory is stored as "~\" plus the path relative to that
            // directory and is expanded again when read.
            _db.MediaDirectory = @"C:\Media";
            var record = new DbMediaFile(_db, 1);
            var media = (IDbMediaFile)record;
            media.FileName = @"C:\Media\a.jpg";
            media.Caption = null;
            media.Description = "Wedding";
            media.FileDate = "1900";
            media.PID = "P-1";
            media.IsPrivate = true;
            // The full path "C:\Media\a.jpg" is stored as "~\a.jpg", while the property returns
            // the full path.
            Assert.Equal(@"~\a.jpg", record.Data[DbMediaFile.ColumnFileName]);
            Assert.Equal(@"C:\Media\a.jpg", media.FileName);
            Assert.Equal(new object[] { string.Empty, "Wedding", "1900", "P-1", true },
                new object[] { media.Caption, media.Description, media.FileDate, media.PID, media.IsPrivate });
            // Save returns true here because the record has unsaved changes.
            Assert.True(record.Save());

            DbPlace place = SavedPlace(2, "Boston");
            // The same media file is linked to four owners: the place through AddMediaFile, and a
            // person, a source and a fact through the database.
            place.AddMediaFile(media);
            MemoryRow person = Person(3);
            _db.AddMediaFile(person, media, 0);
            MemoryRow source = _db.Add(MemoryDatabase.Source, 4);
            _db.AddMediaFile(source, media, 0);
            // Person 6 is linked to the media only through fact 5, whose LinkId is 6 and whose
            // TableId is Person.
            MemoryRow owner = Person(6);
            MemoryRow fact = _db.Add(DbUtil.Fact, 5);
            fact.LinkId = 6;
            fact.TableId = (int)TableID.Person;
            _db.AddMediaFile(fact, media, 0);

            Assert.Equal(new[] { place }, media.AssociatedPlaces);
            Assert.Equal(new[] { person }, media.AssociatedPeople);
            // AssociatedPeople holds only directly linked people, while AllAssociatedPeople also
            // includes person 6, reached through the fact.
            Assert.Equal(new[] { person, owner }, media.AllAssociatedPeople);
            Assert.Equal(new[] { source }, media.AssociatedSources);
            Assert.Equal(new[] { fact }, media.AssociatedFacts);
            // The four media links are those made above, for the place, the person, the source and
            // the fact.
            Assert.Equal(4, media.MediaLinks.Count);

            IDbNote note = media.CreateNote();
            Assert.Equal(new[] { note }, media.Notes);
            Assert.True(media.Remove(note));
            Assert.Empty(media.Notes);
        }

        /// <summary>
        /// Stored paths are relative only when the file is inside the media directory; other paths
        /// are kept as they are.
        /// </summary>
        [Fact]
        public void MediaFileNameIsRelativeOnlyInsideTheMediaFolder()
        {
            _db.MediaDirectory = @"C:\Media";
            var media = (IDbMediaFile)new DbMediaFile(_db, 1);

            // A path on another drive is stored unchanged and is not in the media directory.
            media.FileName = @"D:\Other\b.jpg";
            Assert.Equal(@"D:\Other\b.jpg", ((DbRecord)media).Data[DbMediaFile.ColumnFileName]);
            Assert.False(media.IsInMediaDirectory);

            // A "~\" path is taken as already relative and reads back joined to the media
            // directory.
            media.FileName = @"~\c.jpg";
            Assert.Equal(@"C:\Media\c.jpg", media.FileName);
            Assert.True(media.IsInMediaDirectory);

            // A null name reads back as an empty string, which does not count as being in the
            // media directory.
            media.FileName = null;
            Assert.Equal(string.Empty, media.FileName);
            Assert.False(media.IsInMediaDirectory);
        }

        [Fact]
        public void ThumbnailIsDelayLoadedAndRebuiltFromTheFile()
        {
            // A new media file has no thumbnail until one is set.
            var saved = new DbMediaFile(_db, 1);
            Assert.Null(((IDbMediaFile)saved).Thumbnail);
            ((IDbMediaFile)saved).Thumbnail = new Bitmap(10, 8);
            // Saving puts the 10 x 8 thumbnail into the database's copy of the row.
            saved.Save();

            // The row is built again without a thumbnail, so reading Thumbnail must load it from
            // the saved row, giving the 10 x 8 size.
            object[] row = saved.Data;
            row[DbMediaFile.ColumnThumbnail] = null;
            var loaded = new DbMediaFile(_db, row);
            var media = (IDbMediaFile)loaded;
            Assert.Equal(new Size(10, 8), media.Thumbnail.Size);

            // A unique name in the temp folder keeps the picture file apart from other runs; the
            // finally block deletes it.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            try
            {
                using (var picture = new Bitmap(300, 150))
                {
                    picture.Save(file, ImageFormat.Png);
                }
                // After the record points at a real image file, the thumbnail is built from that
                // file and not taken from the column.
                media.FileName = file;
                loaded.SetData(DbMediaFile.ColumnThumbnail, new Bitmap(20, 8));
                // The 300 x 150 picture gives a 128 x 64 thumbnail, its 2:1 ratio kept, rather
                // than the 20 x 8 bitmap just stored in the column.
                Assert.Equal(new Size(128, 64), media.Thumbnail.Size);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void DeleteLocalCopySendsOnlyAFileInTheMediaFolderToTheTrash()
        {
            // Everything the test writes is kept under a unique temp folder, which the finally
            // block deletes.
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // XDG_DATA_HOME decides where the trash folder goes, so it is pointed under the temp
            // folder and its earlier value is put back afterwards.
            string previous = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));
            try
            {
                _db.MediaDirectory = Path.Combine(root, "media");
                var media = (IDbMediaFile)new DbMediaFile(_db, 1);
                string outside = Path.Combine(root, "b.jpg");
                File.WriteAllText(outside, "picture");
                media.FileName = outside;
                // A file outside the media directory is not deleted, and DeleteLocalCopy returns
                // false.
                Assert.False(media.DeleteLocalCopy());
                Assert.True(File.Exists(outside));

                // The backslash is joined onto the path as text, so on a system where it is not a
                // path separator the file created is one named "media\a.jpg" inside root.
                string inside = _db.MediaDirectory + @"\a.jpg";
                File.WriteAllText(inside, "picture");
                media.FileName = inside;
                Assert.True(media.DeleteLocalCopy());
                Assert.False(File.Exists(inside));
                string trash = Path.Combine(root, "data", "Trash");
                // The file's bytes are moved into Trash/files under that same name.
                Assert.Equal("picture", File.ReadAllText(Path.Combine(trash, "files", @"media\a.jpg")));
                string info = File.ReadAllText(Path.Combine(trash, "info", @"media\a.jpg.trashinfo"));
                // The .trashinfo file starts with a "[Trash Info]" header and a Path line in which
                // the backslash is percent-encoded as %5C, followed by a DeletionDate line.
                Assert.StartsWith("[Trash Info]\nPath=" + root + "/media%5Ca.jpg\nDeletionDate=", info);
                // A second call returns false because the file is no longer there.
                Assert.False(media.DeleteLocalCopy());
            }
            finally
            {
                // The environment variable is reset before the folder is deleted, so other tests
                // see the value they started with.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", previous);
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void DisposeReleasesTheThumbnail()
        {
            var media = new DbMediaFile(_db, 1);
            var bitmap = new Bitmap(4, 4);
            ((IDbMediaFile)media).Thumbnail = bitmap;

            // Dispose clears the thumbnail column and disposes the bitmap, so reading its Width
            // afterwards throws ArgumentException.
            media.Dispose();
            Assert.Null(media.Data[DbMediaFile.ColumnThumbnail]);
            Assert.Throws<ArgumentException>(() => bitmap.Width);
        }

        #endregion

        #region Tags and web links

        [Fact]
        public void TagLinkReachesItsRecordAndSavesANewLink()
        {
            // The tag is created with the name "Brick wall", and IsSystem reads back false.
            var record = new DbTag(_db, 1, "Brick wall");
            var tag = (IDbTag)record;
            tag.Color = 0xFF00;
            tag.Emphasize = true;
            tag.TableId = (int)TableID.Place;
            Assert.Equal(new object[] { "Brick wall", false, 0xFF00, true, (int)TableID.Place },
                new object[] { tag.Name, tag.IsSystem, tag.Color, tag.Emphasize, tag.TableId });
            record.Save();

            DbPlace place = SavedPlace(5, "Boston");
            // The link starts with a link ID and table ID of 0; setting LinkedDataObject fills
            // both from the place, 5 and Place, and saves the link, so Modified is false.
            var link = new DbTagLink(_db, 1, record.ID, 0, 0);
            ((IDbLinkObject)link).LinkedDataObject = place;

            Assert.Same(place, ((IDbLinkObject)link).LinkedDataObject);
            Assert.Equal(5, _db.GetColumnData<int>(link, DbTagLink.ColumnLinkID));
            Assert.Equal((int)TableID.Place, _db.GetColumnData<int>(link, DbTagLink.ColumnLinkTableID));
            Assert.False(link.Modified);
        }

        [Fact]
        public void WebLinkAttachedToARecordIsSaved()
        {
            DbPlace place = SavedPlace(3, "Boston");
            var record = new DbWebLink(_db, 1);
            var link = (IDbWebLink)record;
            link.Title = "Census";
            link.Url = "https://example.org/census";

            // Attach links the web link to the place and saves it, so the stored title and table
            // ID can be read from the database.
            link.Attach(place);
            Assert.False(record.Modified);
            Assert.Same(place, link.LinkedDataObject);
            Assert.Equal("Census", _db.GetColumnData<string>(record, DbWebLink.ColumnTitle));
            Assert.Equal((int)TableID.Place, _db.GetColumnData<int>(record, DbWebLink.ColumnLinkTableID));
        }

        #endregion

        #region Saving, triggers and links

        /// <summary>
        /// Save writes a record only when it is marked modified and valid, and it stamps UpdateDate
        /// unless SaveWithoutTimeStamp is used.
        /// </summary>
        [Fact]
        public void SaveStampsAndWritesOnlyAModifiedValidRecord()
        {
            var old = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // With Modified set to false, Save returns false and nothing is written, so the stored
            // name is still null.
            var record = new DbTag(_db, 1, "Work") { UpdateDate = old, Modified = false };
            Assert.False(record.Save());
            Assert.Null(_db.GetColumnData<string>(record, DbTag.ColumnName));

            ((IDbTag)record).Name = "Home";
            // A name change marks the record modified; Save writes it, clears Modified and sets
            // UpdateDate later than 2000-01-01.
            Assert.True(record.Save());
            Assert.False(record.Modified);
            Assert.True(record.UpdateDate > old);
            Assert.Equal("Home", _db.GetColumnData<string>(record, DbTag.ColumnName));

            record.UpdateDate = old;
            // SaveWithoutTimeStamp writes the record but keeps the UpdateDate that was set, which
            // the stored row then holds.
            Assert.True(record.SaveWithoutTimeStamp());
            Assert.Equal(old, _db.GetColumnData<DateTime>(record, DbTag.ColumnUpdateDate));

            ((IDbTag)record).Name = "Away";
            // A record with IsValid false is not saved even with a pending change, so the stored
            // name stays "Home".
            record.IsValid = false;
            Assert.False(record.Save());
            Assert.Equal("Home", _db.GetColumnData<string>(record, DbTag.ColumnName));
        }

        /// <summary>
        /// Saving one record updates rows in other tables: renaming a place copies the name into
        /// people's birth and death place names and stamps facts naming it, and partner, media and
        /// web link changes stamp the affected person or media link rows.
        /// </summary>
        [Fact]
        public void SavingChangesTheDependentRowsOfOtherTables()
        {
            DbPlace place = SavedPlace(1, "Boston");
            MemoryRow person = Person(1);
            person[MemoryRow.ColumnBirthPlaceID] = 1;
            person[MemoryRow.ColumnDeathPlaceID] = 1;
            MemoryRow fact = _db.Add(DbUtil.Fact, 1);
            fact[MemoryRow.ColumnFactPlaceID] = 1;
            ((IDbPlace)place).Name = "Boston, MA";
            place.Save();
            Assert.Equal("Boston, MA", person[MemoryRow.ColumnBirthPlaceName]);
            Assert.Equal("Boston, MA", person[MemoryRow.ColumnDeathPlaceName]);
            // The christening place name stays null because this person's christening place ID was
            // never set to 1.
            Assert.Null(person[MemoryRow.ColumnChristeningPlaceName]);
            Assert.IsType<DateTime>(fact[MemoryRow.ColumnFactUpdateDate]);

            MemoryRow removed = Person(5);
            MemoryRow added = Person(9);
            IDbRelationship relationship = Relationship(2, 0, 5);
            // Moving partner 2 from person 5 to person 9 and saving stamps both the removed and
            // the added person.
            relationship.Person2ID = 9;
            relationship.Save();
            Assert.IsType<DateTime>(removed[MemoryRow.ColumnPersonUpdateDate]);
            Assert.IsType<DateTime>(added[MemoryRow.ColumnPersonUpdateDate]);

            IDbMediaFile media = ((IDbPlace)place).CreateMediaFile();
            media.Caption = "Harbour";
            media.Save();
            // Saving a caption change on a media file stamps the media link that ties it to the
            // place.
            Assert.IsType<DateTime>(((MemoryRow)((IDbPlace)place).GetMediaLink(media.ID))[MemoryRow.ColumnMediaLinkUpdateDate]);

            MemoryRow linked = Person(4);
            ((IDbWebLink)new DbWebLink(_db, 1)).Attach(linked);
            // Attaching a web link to a person stamps that person's update date.
            Assert.IsType<DateTime>(linked[MemoryRow.ColumnPersonUpdateDate]);
        }

        [Fact]
        public void PlaceTriggersFireOnARenameOnly()
        {
            DbPlace place = SavedPlace(1, "Boston");
            MemoryRow person = Person(1);
            person[MemoryRow.ColumnBirthPlaceID] = 1;
            person[MemoryRow.ColumnBirthPlaceName] = "Boston (old)";

            ((IDbPlace)place).DisplayName = "Boston, Suffolk";
            // A DisplayName change alone and a new name that trims to the stored "Boston" are not
            // renames, so the copied birth place name keeps "Boston (old)".
            place.Save();
            ((IDbPlace)place).Name = " Boston ";
            place.Save();
            Assert.Equal("Boston (old)", person[MemoryRow.ColumnBirthPlaceName]);
        }

        /// <summary>
        /// Status and Order1 changes leave the partner unstamped, while Private and Nature changes
        /// stamp the partner.
        /// </summary>
        [Fact]
        public void RelationshipTriggersFireOnPartnerNatureOrPrivacyOnly()
        {
            MemoryRow partner = Person(1);
            IDbRelationship relationship = Relationship(2, 1, 0);
            // These two fields alone do not stamp the partner.
            relationship.Status = 3;
            relationship.Order1 = 2;
            relationship.Save();
            Assert.Null(partner[MemoryRow.ColumnPersonUpdateDate]);

            relationship.Private = true;
            relationship.Save();
            Assert.IsType<DateTime>(partner[MemoryRow.ColumnPersonUpdateDate]);

            partner[MemoryRow.ColumnPersonUpdateDate] = null;
            // The stamp is reset first, so only this Nature change can set it again.
            relationship.Nature = 1;
            relationship.Save();
            Assert.IsType<DateTime>(partner[MemoryRow.ColumnPersonUpdateDate]);
        }

        /// <summary>
        /// A FileDate change does not stamp the media link, while IsPrivate and Description changes
        /// do.
        /// </summary>
        [Fact]
        public void MediaTriggerFiresOnCaptionDescriptionOrPrivacyOnly()
        {
            DbPlace place = SavedPlace(1, "Boston");
            IDbMediaFile media = ((IDbPlace)place).CreateMediaFile();
            var link = (MemoryRow)((IDbPlace)place).GetMediaLink(media.ID);

            media.FileDate = "1900";
            media.Save();
            Assert.Null(link[MemoryRow.ColumnMediaLinkUpdateDate]);

            media.IsPrivate = true;
            media.Save();
            Assert.IsType<DateTime>(link[MemoryRow.ColumnMediaLinkUpdateDate]);

            // The link's stamp is cleared so the Description save alone is tested.
            link[MemoryRow.ColumnMediaLinkUpdateDate] = null;
            media.Description = "Harbour";
            media.Save();
            Assert.IsType<DateTime>(link[MemoryRow.ColumnMediaLinkUpdateDate]);
        }

        [Fact]
        public void WebLinkTriggersStampALinkedPersonOnInsertUpdateAndDelete()
        {
            MemoryRow person = Person(3);
            // The link is created with link ID 3 and table Person, so person 3 is stamped when it
            // is inserted, changed and removed.
            var record = new DbWebLink(_db, 1, 3, (int)TableID.Person, DateTime.Now, DateTime.Now);
            ((IDbWebLink)record).Title = "Census";
            record.Save();
            Assert.IsType<DateTime>(person[MemoryRow.ColumnPersonUpdateDate]);

            person[MemoryRow.ColumnPersonUpdateDate] = null;
            ((IDbWebLink)record).Url = "https://example.org";
            record.Save();
            Assert.IsType<DateTime>(person[MemoryRow.ColumnPersonUpdateDate]);

            person[MemoryRow.ColumnPersonUpdateDate] = null;
            // Removing the link through the database stamps the person too.
            Assert.True(_db.Remove(record));
            Assert.IsType<DateTime>(person[MemoryRow.ColumnPersonUpdateDate]);

            person[MemoryRow.ColumnPersonUpdateDate] = null;
            ((IDbWebLink)new DbWebLink(_db, 2)).Attach(SavedPlace(3, "Boston"));
            // A link to place 3 does not stamp person 3, since both the ID and the table of the
            // link must match.
            Assert.Null(person[MemoryRow.ColumnPersonUpdateDate]);
        }

        /// <summary>
        /// Removing a place clears the place ID in rows that name it and keeps those rows, while
        /// removing a relationship or a tag removes the rows linked to it.
        /// </summary>
        [Fact]
        public void RemovingARecordRemovesOrClearsTheRowsItsLinksName()
        {
            DbPlace place = SavedPlace(1, "Boston");
            MemoryRow person = Person(1);
            person[MemoryRow.ColumnBirthPlaceID] = 1;
            MemoryRow fact = _db.Add(DbUtil.Fact, 1);
            fact[MemoryRow.ColumnFactPlaceID] = 1;
            // The first removal succeeds, and a second removal of the same place returns false.
            Assert.True(_db.Remove(place));
            Assert.False(_db.Remove(place));
            Assert.Same(person, _db.GetPerson(1));
            // Person 1 is still in the database, and its birth place ID and the fact's place ID
            // are now null.
            Assert.Null(person[MemoryRow.ColumnBirthPlaceID]);
            Assert.Null(fact[MemoryRow.ColumnFactPlaceID]);

            IDbRelationship relationship = Relationship(2, 1, 0);
            relationship.CreateFact(100, 4);
            relationship.CreateNote();
            relationship.CreateChildRelationship(Person(3));
            // Removing the relationship also removes its facts, notes and child relationships.
            Assert.True(_db.Remove(relationship));
            Assert.Empty(_db.GetFacts(relationship));
            Assert.Empty(_db.GetNotes(relationship));
            Assert.Empty(_db.GetChildRelationships(relationship));

            var tag = new DbTag(_db, 1, "Work");
            _db.Save(tag);
            var link = new DbTagLink(_db, 1, 1, 1, (int)TableID.Person);
            _db.Save(link);
            // Removing the tag also removes its tag link, so a later removal of that link returns
            // false.
            Assert.True(_db.Remove(tag));
            Assert.False(_db.Remove(link));
        }

        #endregion
    }
}
