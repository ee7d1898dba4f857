/*
 * Tests records built with a null database: round trips through XML, ordering by XML text, the
 * change delta between two rows, the columns a new row is given, and the fields of history
 * entries, person groups and dynamic filters, plus parsing and comparing of file versions.
 * NewRecords supplies one new record of each type with ID 7 to the XML theory. No test reads or
 * writes a database, so only the record's own row array, its XML node and its in-memory fields are
 * checked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using FTM.Data.DB;
using TaldaTor.Data.Shared;
using Xunit;

namespace FTM.Data.DB.Tests
{
    /// <summary>
    /// Records built without a database: XML, ordering, the change delta, new rows, history,
    /// person groups, dynamic filters and file versions.
    /// </summary>
    public class RecordTests
    {
        /// <summary>
        /// Each record gets ID 7 and a null database, so the theory relies only on the record's own
        /// row and its XML.
        /// </summary>
        public static IEnumerable<object[]> NewRecords()
        {
            yield return new object[] { new DbPlace(null, 7) };
            yield return new object[] { new DbRelationship(null, 7) };
            yield return new object[] { new DbMediaFile(null, 7) };
            yield return new object[] { new DbTag(null, 7, "Tag") };
            yield return new object[] { new DbTagLink(null, 7, 1, 2, 3) };
            yield return new object[] { new DbWebLink(null, 7) };
            yield return new object[] { new DbHistoryList(null, 7, 2, "Edited", DateTime.Now, 5) };
            yield return new object[] { new DbPersonGroup(null, 7) };
            yield return new object[] { new DbDynamicFilter(null, 7) };
            yield return new object[] { new DbDynamicFilterItem(null, 7) };
        }

        #region XML and ordering

        [Theory]
        [MemberData(nameof(NewRecords))]
        public void RecordReadsBackFromXmlAndRefusesAnotherTable(DbRecord record)
        {
            // A new record's row has one value per column of its table.
            Assert.Equal(((IDbDataObject)record).Table.Columns.Length, record.Data.Length);
            XmlNode node = record.ToXmlNode(new XmlDocument());
            // The copy is rebuilt from the XML node; it must print the same, compare equal where
            // the type is comparable, and keep ID 7.
            var copy = (DbRecord)record.NewInstance(null, node);

            Assert.Equal(record.ToString(), copy.ToString());
            if (record is IComparable)
            {
                Assert.Equal(0, ((IComparable)record).CompareTo(copy));
            }
            Assert.Equal(7, copy.ID);

            // An element named "Person" does not belong to any of these record types, and
            // NewInstance throws InvalidCastException for it.
            XmlNode other = new XmlDocument().CreateElement("Person");
            Assert.Throws<InvalidCastException>(() => record.NewInstance(null, other));
        }

        [Fact]
        public void XmlWritesEachValueByItsColumnType()
        {
            var utc = new DateTime(2021, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            // Seven values are given; the row read back from XML has nine, two of them null.
            var tag = new DbTag(null, new object[] { 1, "Work", true, 5L, false, null, utc });

            XmlNode node = tag.ToXmlNode(new XmlDocument());
            Assert.Equal("Tag", node.Name);
            Assert.Equal("5", node["Color"].InnerText);
            // Null values get no XML element, so TableID and UpdateDate are missing from the node.
            Assert.Null(node["TableID"]);
            Assert.Null(node["UpdateDate"]);

            object[] data = new DbTag(null, node).Data;
            // The long 5 comes back as an int 5, matching the column type, and the created date
            // keeps DateTimeKind.Utc.
            Assert.Equal(new object[] { 1, "Work", true, 5, false, null, utc, null, null }, data);
            Assert.Equal(DateTimeKind.Utc, ((DateTime)data[DbTag.ColumnCreateDate]).Kind);
        }

        [Fact]
        public void CompareToOrdersByXmlTextAndRefusesOtherObjects()
        {
            var a = new DbPlace(null, 1);
            var b = new DbPlace(null, 1);
            ((IDbPlace)a).Name = "Albany";
            ((IDbPlace)b).Name = "Boston";

            // Places compare by their XML text, so "Albany" sorts before "Boston"; null or a
            // record of another type throws ArgumentException.
            Assert.True(((IComparable)a).CompareTo(b) < 0);
            Assert.Throws<ArgumentException>(() => ((IComparable)a).CompareTo(null));
            Assert.Throws<ArgumentException>(() => ((IComparable)a).CompareTo(new DbTag(null, 1)));
        }

        #endregion

        #region Change delta

        [Fact]
        public void DeltaMarksOnlyTheChangedColumns()
        {
            var place = new DbPlace(null, 5);
            object[] oldRow = { 5, "A", null };
            object[] newRow = { 5, "B", null };
            object[] oldDelta, newDelta;

            Assert.True(place.GetDelta(oldRow, newRow, out oldDelta, out newDelta));
            // In the delta, changed columns keep their old and new values, while unchanged ones
            // become DBNull.Value.
            Assert.Equal(new object[] { DBNull.Value, "A", DBNull.Value }, oldDelta);
            Assert.Equal(new object[] { DBNull.Value, "B", DBNull.Value }, newDelta);
            Assert.True(place.IsColumnChanging(1, oldRow, newRow));
            Assert.False(place.IsColumnChanging(0, oldRow, newRow));
            // With no old row, every column counts as changing, the case of a new record.
            Assert.True(place.IsColumnChanging(0, null, newRow));
            // An identical copy gives no delta, and GetDelta returns false.
            Assert.False(place.GetDelta(oldRow, (object[])oldRow.Clone(), out oldDelta, out newDelta));
            // An int 1 and a long 1 count as different, since the value types do not match.
            Assert.True(place.GetDelta(new object[] { 1 }, new object[] { 1L }, out oldDelta, out newDelta));
        }

        [Fact]
        public void AreDifferentLeavesOutTheIgnoredColumns()
        {
            object[] oldRow = { 5, "A", DateTime.MinValue };
            object[] newRow = { 5, "A", DateTime.MaxValue };
            var oldValues = new Dictionary<string, object> { { "UpdateDate", 1 } };
            var newValues = new Dictionary<string, object> { { "UpdateDate", 2 } };

            // Column 2 differs, so the rows are different when no columns are ignored.
            Assert.True(DbRecord.AreDifferent((object[])oldRow.Clone(), (object[])newRow.Clone(), oldValues, newValues, null));
            // With column 2 ignored under the key "UpdateDate", the rows are equal, and the
            // dictionary entry for that key is set to null.
            Assert.False(DbRecord.AreDifferent(oldRow, newRow, oldValues, newValues, new Dictionary<int, string> { { 2, "UpdateDate" } }));
            Assert.Null(oldValues["UpdateDate"]);
        }

        [Fact]
        public void MediaDeltaLeavesTheThumbnailOutUnlessItWasSet()
        {
            var media = new DbMediaFile(null, 1);
            object[] oldRow = media.Data;
            object[] newRow = media.Data;
            newRow[DbMediaFile.ColumnThumbnail] = new Bitmap(2, 2);
            object[] oldDelta, newDelta;

            // A thumbnail placed straight in the row is left out of the delta, and the row still
            // holds it afterwards.
            Assert.False(media.GetDelta(oldRow, newRow, out oldDelta, out newDelta));
            Assert.NotNull(newRow[DbMediaFile.ColumnThumbnail]);

            ((IDbMediaFile)media).Thumbnail = new Bitmap(3, 3);
            // Once the thumbnail is set through the property, the same rows give a delta.
            Assert.True(media.GetDelta(oldRow, newRow, out oldDelta, out newDelta));
        }

        #endregion

        #region New rows

        [Fact]
        public void NewMediaFileHoldsEachColumnInItsPlace()
        {
            // The constructor fills every column: a new non-empty Guid, a UTC create date,
            // IsPrivate false, and the PID taken from the MediaID.
            var media = (IDbMediaFile)new DbMediaFile(null, 1, "a.jpg", null, "Wedding", null, null, new MediaID("P-1"));

            Assert.Equal(DbMediaFile.Table.Columns.Length, ((DbRecord)media).Data.Length);
            Assert.NotEqual(Guid.Empty, media.Guid);
            Assert.Equal(DateTimeKind.Utc, media.CreateDate.Kind);
            Assert.False(media.IsPrivate);
            Assert.Equal("P-1", media.PID);
            Assert.Equal("Wedding", media.Description);
            // The null caption reads back as an empty string.
            Assert.Equal(string.Empty, media.Caption);
            Assert.Null(media.Thumbnail);

            Guid guid = Guid.NewGuid();
            // A Guid passed to the constructor is kept as given.
            Assert.Equal(guid, ((IDbMediaFile)new DbMediaFile(null, 2, guid)).Guid);
            Assert.False(((IDbMediaFile)new DbMediaFile(null, 3)).IsPrivate);
        }

        [Fact]
        public void NewDynamicFilterAndItemSeedTheirColumns()
        {
            var filter = (IDbDynamicFilter)new DbDynamicFilter(null, 1);
            Assert.Equal(string.Empty, filter.Name);
            // A new filter starts with an empty name, type 0, root person 0, not frozen and no
            // colours.
            Assert.Equal(0, (int)filter.Type);
            Assert.Equal(0, filter.RootPersonID);
            Assert.False(filter.IsFrozen);
            Assert.Empty(filter.Colors);

            var item = (IDbDynamicFilterItem)new DbDynamicFilterItem(null, 1);
            Assert.Equal(string.Empty, item.FilterItemJson);
            Assert.Equal(string.Empty, item.FilterItemSQL);
            Assert.Equal(0, item.OperationID);
        }

        #endregion

        #region History, person groups and dynamic filters

        [Fact]
        public void HistoryEntryHoldsItsAction()
        {
            var date = new DateTime(2020, 5, 1, 10, 0, 0, DateTimeKind.Utc);
            var entry = (IDbHistoryList)new DbHistoryList(null, 1, 42, "Name changed", date, (int)TableID.Person);

            // ActionTitle starts empty, and a null ActionDescription reads back as an empty
            // string.
            Assert.Equal(string.Empty, entry.ActionTitle);
            Assert.Equal("Name changed", entry.ActionDescription);
            Assert.Equal(date, entry.HistoryDate);
            Assert.Equal(42, entry.ChangedObjectID);
            Assert.Equal((int)TableID.Person, entry.ChangedObjectType);

            entry.ActionTitle = "Edit";
            entry.ActionDescription = null;
            Assert.Equal("Edit", entry.ActionTitle);
            Assert.Equal(string.Empty, entry.ActionDescription);
        }

        [Fact]
        public void PersonGroupKeepsItsFieldsInMemoryOnly()
        {
            // The group's fields are kept on the object: its Name, ID and Subgroup columns keep
            // their defaults, and an XML copy comes back with a null Name.
            var group = new DbPersonGroup(null, 3) { Name = "Cousins", Color = 255, RootPersonId = 9, SubgroupFFID = 4, Persons = new long[] { 1, 2 } };

            Assert.Equal(new long[] { 1, 2 }, ((IDbPersonGroup)group).Persons);
            Assert.Equal(string.Empty, group.Data[DbPersonGroup.ColumnName]);
            Assert.Equal(0, group.Data[DbPersonGroup.ColumnSubgroup1ID]);
            Assert.Null(new DbPersonGroup(null, group.ToXmlNode(new XmlDocument())).Name);
        }

        [Fact]
        public void DynamicFilterKeepsItsFieldsAndColoursThroughXml()
        {
            var record = new DbDynamicFilter(null, 1);
            var filter = (IDbDynamicFilter)record;
            filter.Name = "Ancestors";
            filter.RootPersonID = 4;
            filter.IsFrozen = true;
            filter.Colors = new[] { Color.FromArgb(0, 255, 216, 230), Color.FromArgb(0, 144, 238, 144) };
            // Colours are stored as one string, each colour written as A:R:G:B and the colours
            // joined with ", ".
            Assert.Equal("0:255:216:230, 0:144:238:144", record.Data[DbDynamicFilter.ColumnColors]);

            var copy = (IDbDynamicFilter)new DbDynamicFilter(null, record.ToXmlNode(new XmlDocument()));
            // IsFrozen comes back from XML stored as 1 and reads back as true.
            Assert.Equal(1, ((DbRecord)copy).Data[DbDynamicFilter.ColumnIsFrozen]);
            Assert.True(copy.IsFrozen);
            Assert.Equal("Ancestors", copy.Name);
            Assert.Equal(4, copy.RootPersonID);
            Assert.Equal(Color.FromArgb(0, 255, 216, 230), copy.Color1);
            Assert.Equal(Color.FromArgb(0, 144, 238, 144), copy.Color2);
            // Only two colours were stored, so Color3 and Color4 are null.
            Assert.Null(copy.Color3);
            Assert.Null(copy.Color4);

            // SetSingleColor replaces the whole list with that one colour, and null empties it;
            // both mark the record modified.
            copy.SetSingleColor(Color.FromArgb(0, 220, 220, 220));
            Assert.Equal(new[] { Color.FromArgb(0, 220, 220, 220) }, copy.Colors);
            copy.SetSingleColor(null);
            Assert.Empty(copy.Colors);
            Assert.True(((DbRecord)copy).Modified);

            record.Modified = false;
            filter.Name = "Ancestors";
            filter.IsFrozen = true;
            // Setting the name and IsFrozen to the values they already hold does not mark the
            // record modified.
            Assert.False(record.Modified);
        }

        [Fact]
        public void DynamicFilterItemKeepsItsFieldsThroughXml()
        {
            var record = new DbDynamicFilterItem(null, 1);
            var item = (IDbDynamicFilterItem)record;
            item.FilterID = 3;
            item.FilterItemJson = "{\"a\":1}";
            item.FilterItemSQL = "SELECT ID FROM Person";
            item.OperationID = 2;
            item.IncludeID = 1;
            item.IncludeFilter = 5;
            item.OrderNum = 6;
            item.ParentItem = 8;

            var copy = (IDbDynamicFilterItem)new DbDynamicFilterItem(null, record.ToXmlNode(new XmlDocument()));
            Assert.Equal(new object[] { 3, "{\"a\":1}", "SELECT ID FROM Person", 2, 1, 5, 6, 8 },
                new object[] { copy.FilterID, copy.FilterItemJson, copy.FilterItemSQL, copy.OperationID, copy.IncludeID, copy.IncludeFilter, copy.OrderNum, copy.ParentItem });

            // The row holds a long FilterID, a short OperationID and a null IncludeID; they read
            // back as int 3, int 2 and 0.
            var wide = new DbDynamicFilterItem(null, new object[] { 1, 3L, "", "", (short)2, null, 0, 0, 0, null });
            Assert.Equal(3, ((IDbDynamicFilterItem)wide).FilterID);
            Assert.Equal(2, ((IDbDynamicFilterItem)wide).OperationID);
            Assert.Equal(0, ((IDbDynamicFilterItem)wide).IncludeID);
            ((IDbDynamicFilterItem)wide).FilterID = 3;
            // Setting FilterID to 3 over the stored long 3 is not a change, so Modified stays
            // false.
            Assert.False(wide.Modified);
        }

        #endregion

        #region File versions

        [Fact]
        public void FileDescriptorParsesPrintsAndCompares()
        {
            FileDescriptor version;
            // "2019.23.1" parses into three parts, prints back the same way, and equals a
            // descriptor built from those parts, with the same hash code.
            Assert.True(FileDescriptor.TryParse("2019.23.1", out version));
            Assert.Equal("2019.23.1", version.ToString());
            Assert.True(version == new FileDescriptor(2019, 23, 1));
            Assert.False(version != new FileDescriptor(2019, 23, 1));
            Assert.Equal(new FileDescriptor(2019, 23, 1).GetHashCode(), version.GetHashCode());
            // A two-part descriptor is not equal to a three-part one, and a descriptor is never
            // equal to null.
            Assert.True(version != new FileDescriptor(2019, 23));
            Assert.False(version == null);

            Assert.True(new FileDescriptor(2, 0) < new FileDescriptor(2, 1));
            Assert.True(new FileDescriptor(2, 1, 5) > new FileDescriptor(2, 1, 3));
            Assert.False(new FileDescriptor(2, 1, 5) < new FileDescriptor(2, 1, 3));
            Assert.False(version < new FileDescriptor(2019, 23, 1));
            Assert.False(version > new FileDescriptor(2019, 23, 1));
            // Comparison goes part by part, and IllegalVersion sorts below 0.0.
            Assert.True(FileDescriptor.IllegalVersion < new FileDescriptor(0, 0));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        [InlineData("1.2")]
        [InlineData("1.x.3")]
        [InlineData("1.2.3.4")]
        public void FileDescriptorRefusesMalformedText(string text)
        {
            FileDescriptor version;
            // Null, empty, two parts, a non-number part and four parts are all refused, and the
            // out value is null in each case.
            Assert.False(FileDescriptor.TryParse(text, out version));
            Assert.Null(version);
        }

        #endregion
    }
}
