/*
 * Holds one media-file record as an 18-slot row array in `_data`, indexed by the `Column*`
 * constants, and maps that array to the `IDbMediaFile` properties. Each setter writes its slot and
 * marks the record `Modified`. The stored file name keeps paths under the database media directory
 * in a relative `~\` form, and the getter expands them again. The thumbnail has extra handling.
 * Setting it raises `_thumbnailModified`, `GetDelta` leaves the thumbnail out of any delta unless
 * that flag is set, and `Save`/`SaveWithoutTimeStamp` clear the flag afterwards. Relationship
 * members hand off to `Db`, and several interface members only throw `NotSupportedException`.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

using TaldaTor.Shared.Interfaces;
using TaldaTor.Data.Shared;
using FTM.Shared;

namespace FTM.Data.DB
{
    /// <summary>
    /// Record type for the `MediaFiles` table: schema, links and triggers come from static members
    /// handed to the base class through the `Get*` overrides, and row values live in the inherited
    /// `_data` array.
    /// </summary>
    public class DbMediaFile : DbRecord, IDbMediaFile, IComparable, IDisposable
    {
        /// <summary>
        /// Each constant is a slot index into `_data`, so the order must match both the `DbColumn`
        /// order in `TableData` and the value order in every constructor's array.
        /// </summary>
        public const int ColumnId = 0;
        public const int ColumnFileName = 1;
        public const int ColumnCaption = 2;
        public const int ColumnDescription = 3;
        public const int ColumnFileDate = 4;
        public const int ColumnModifiedTime = 5;
        public const int ColumnGUID = 6;
        public const int ColumnPID = 7;
        public const int ColumnCreateDate = 8;
        public const int ColumnUpdateDate = 9;
        public const int ColumnIsPrivate = 10;
        public const int ColumnSyncVersion = 11;
        public const int ColumnWID = 12;
        public const int ColumnUID = 13;
        public const int ColumnFileHash = 14;
        public const int ColumnParentID = 15;
        public const int ColumnFileType = 16;
        public const int ColumnThumbnail = 17;

        /// <summary>
        /// Schema with 18 columns in the same order as the `Column*` constants. `Thumbnail` is the
        /// only column created with `LoadType.DoDelay`, and `ID`, `FileName`, `IsPrivate`, `UID`
        /// and `ParentID` are declared with `AllowDBNull = false`.
        /// </summary>
        private static DbTable TableData = new DbTable(
           "MediaFile",
           "MediaFiles",
           new DbColumn[] {
              new DbColumn("ID", ColumnType.Integer, 0, IndexType.DoIndex, LoadType.NoDelay)
                {
                    AllowDBNull = false
                },
               new DbColumn("FileName", ColumnType.String, 1001, IndexType.NoIndex, LoadType.NoDelay)
                {
                    AllowDBNull = false
                },
               new DbColumn("FileCaption", ColumnType.String, 1001, IndexType.NoIndex, LoadType.NoDelay),
               new DbColumn("FileDescription", ColumnType.String, 10001, IndexType.NoIndex, LoadType.NoDelay),
               new DbColumn("FileDate", ColumnType.String, 1001, IndexType.NoIndex, LoadType.NoDelay),
               new DbColumn("ModifiedTime", ColumnType.DateTime, 0, IndexType.NoIndex, LoadType.NoDelay),
               new DbColumn("GUID", ColumnType.Guid, 0, IndexType.NoIndex, LoadType.NoDelay),
               new DbColumn("PID", ColumnType.String, 250, IndexType.NoIndex, LoadType.NoDelay),
               new DbColumn("CreateDate", ColumnType.DateTime, 0, IndexType.NoIndex, LoadType.NoDelay),
               new DbColumn("UpdateDate", ColumnType.DateTime, 0, IndexType.DoIndex, LoadType.NoDelay),
               new DbColumn("IsPrivate", ColumnType.Boolean, 0, IndexType.NoIndex, LoadType.NoDelay)
                {
                    AllowDBNull = false
                },
               new DbColumn("SyncVersion", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
               new DbColumn("WID", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
               new DbColumn("UID", ColumnType.String, 0, IndexType.NoIndex, LoadType.NoDelay)
                {
                    AllowDBNull = false
                },
                new DbColumn("FileHash", ColumnType.String, 1001, IndexType.NoIndex, LoadType.NoDelay),
                new DbColumn("ParentID", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay)
                {
                    AllowDBNull = false
                },
                new DbColumn("Type", ColumnType.Integer, 0, IndexType.NoIndex, LoadType.NoDelay),
              new DbColumn("Thumbnail", ColumnType.BlobBitmap, 0, IndexType.NoIndex, LoadType.DoDelay)
           });

        /// <summary>
        /// Built on the first read and then reused. Each entry pairs a related table with a number
        /// and a `LinkRemove` mode, `Row` for `MediaLink` and `TagLink` and `Cell` for `Person`.
        /// </summary>
        public static DbLink[] Link
        {
            get
            {
                if (LinkData == null)
                {
                    LinkData = new DbLink[]
                    {
                        new DbLink(DbUtil.MediaLink, 3, LinkRemove.Row),
                        new DbLink(DbUtil.Person, 19, LinkRemove.Cell),
                        new DbLink(DbUtil.TagLink, 2, LinkRemove.Row),
                    };
                }
                return LinkData;
            }
        }
        /// <summary>
        /// Backing field for `Link`, null until the getter first runs.
        /// </summary>
        private static DbLink[] LinkData;

        static DbTrigger[] _triggers;
        /// <summary>
        /// Built once on the first read, like `Link`. The condition compares old and new values,
        /// and `!=` on strings compares their contents. The behavior's transform ignores its inputs
        /// and always yields `DateTime.Now`.
        /// </summary>
        private static DbTrigger[] Triggers
        {
            get
            {
                if (_triggers == null)
                    _triggers = new DbTrigger[]
         {
            new DbTrigger(){
               // When the caption, description or private flag changes, every MediaLink row whose
               // column 3 holds this file's ID gets column 7 set to the current local time.
               DataObject = DbUtil.MediaLink,
               Condition = c=> ((string)c.Old[ColumnCaption] != (string)c.New[ColumnCaption] || (string)c.Old[ColumnDescription] != (string)c.New[ColumnDescription] || (bool?)c.Old[ColumnIsPrivate] != (bool?)c.New[ColumnIsPrivate]),
               Operation = TriggerOperation.Update,
               Filter = new TriggerFilter(){
                  Criteria = new[]{ new Tuple<int,int,TriggerDataOption>(3, DbMediaFile.ColumnId, TriggerDataOption.Current), },
               },
               Behaviors = new TriggerBehavior[]{ new TriggerBehavior{SourceColumn = DbMediaFile.ColumnId, DestinationColumn = 7, Transform = (c,d)=>DateTime.Now }}
            },
         };
                return _triggers;
            }
        }
        /// <summary>
        /// Gives the base class the shared trigger set, so every instance uses the same trigger
        /// objects.
        /// </summary>
        protected override DbTrigger[] GetTriggers()
        {
            return Triggers;
        }

        /// <summary>
        /// True once the thumbnail has been replaced or cleared since the last save. `GetDelta`
        /// reads it, and `Save`/`SaveWithoutTimeStamp` reset it after the base save, whether that
        /// save succeeded or not.
        /// </summary>
        bool _thumbnailModified;
        /// <summary>
        /// Size of the last thumbnail accepted by the getter or setter. The value (-1,-1) means
        /// unknown, and because the getter only compares sizes greater than 1, no regeneration
        /// check runs while it holds.
        /// </summary>
        Size _szThumbnail = new Size(-1, -1);

        /// <summary>
        /// Fills a fresh row: empty strings for name and text fields, local `DateTime.Now` for the
        /// times, a new GUID, `IsPrivate` false, `ParentID` 0, and a 1x1 bitmap as a placeholder
        /// that the thumbnail getter reports as null.
        /// </summary>
        public DbMediaFile(IFtmDatabase db, int id) : base(db, new object[] { id, string.Empty, string.Empty, string.Empty, string.Empty, DateTime.Now, Guid.NewGuid(), string.Empty, DateTime.Now, DateTime.Now, false, null, null, null, null, 0, null, new Bitmap(1, 1) }) { }

        /// <summary>
        /// Null caption, description and date become empty strings, and `pid` is stored only when
        /// `IsValid`, otherwise as an empty string. A null thumbnail becomes the 1x1 placeholder.
        /// `filename` goes straight into the row, so it skips the `~\` shortening that the
        /// `FileName` setter applies.
        /// </summary>
        public DbMediaFile(
           IFtmDatabase db,
           int id,
           string filename,
           string caption,
           string description,
           string date,
           System.Drawing.Image thumbnail,
           MediaID pid)
           : base(db, new object[] { id, filename, caption ?? string.Empty, description ?? string.Empty, date ?? string.Empty, DateTime.Now, Guid.NewGuid(), pid.IsValid ? pid.ToString() : string.Empty, DateTime.Now, DateTime.Now, false, null, null, null, null, 0, null, thumbnail ?? new Bitmap(1, 1) }) { }

        /// <summary>
        /// Same defaults as the id-only constructor, except that the caller supplies the GUID, for
        /// example to keep an existing identity.
        /// </summary>
        public DbMediaFile(IFtmDatabase db, int id, Guid guid) : base(db, new object[] { id, string.Empty, string.Empty, string.Empty, string.Empty, DateTime.Now, guid, string.Empty, DateTime.Now, DateTime.Now, false, null, null, null, null, 0, null, new Bitmap(1, 1) }) { }

        /// <summary>
        /// Loading from XML is left entirely to the base class.
        /// </summary>
        public DbMediaFile(IFtmDatabase db, XmlNode node) : base(db, node) { }

        /// <summary>
        /// Wraps an existing row array as given, with no defaults filled in.
        /// </summary>
        public DbMediaFile(IFtmDatabase db, object[] data) : base(db, data) { }

        /// <summary>
        /// Clones both arrays so the caller's rows stay untouched. The clones are shallow, so the
        /// bitmaps themselves are shared. When the thumbnail was not replaced, both thumbnail slots
        /// become `DBNull`, so the base comparison never reports that column as changed, for
        /// example after a delayed load or a regeneration in the getter.
        /// </summary>
        public override bool GetDelta(object[] x, object[] y, out object[] deltaX, out object[] deltaY)
        {
            object[] xx = (object[])x.Clone();
            object[] yy = (object[])y.Clone();
            if (!_thumbnailModified)
                xx[ColumnThumbnail] = yy[ColumnThumbnail] = System.DBNull.Value;
            return base.GetDelta(xx, yy, out deltaX, out deltaY);
        }

        /// <summary>
        /// Not supported: both accessors throw, even though the row has a `SyncVersion` slot.
        /// </summary>
        public long SyncVersion { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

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

        /// <summary>
        /// The getter returns `ToUniversalTime()` of the stored value, so a local or unspecified
        /// time is converted and a UTC time comes back unchanged. The setter stores the value
        /// exactly as given, with no conversion.
        /// </summary>
        public override DateTime CreateDate
        {
            get
            {
                return ((DateTime)_data[ColumnCreateDate]).ToUniversalTime();
            }

            set
            {
                _data[ColumnCreateDate] = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Same conversion rule as `CreateDate`: UTC on read, stored as given on write.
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

        /// <summary>
        /// Factory overloads that let the base class and database create rows of this type from an
        /// array, an XML node or an id, matching the constructors.
        /// </summary>
        public override IDbDataObject NewInstance(IFtmDatabase db, object[] data)
        {
            return new DbMediaFile(db, data);
        }

        #region  IDbMediaFile Members
        public override IDbDataObject NewInstance(IFtmDatabase db, XmlNode node)
        {
            return new DbMediaFile(db, node);
        }

        public override IDbDataObject NewInstance(IFtmDatabase db, int id)
        {
            return new DbMediaFile(db, id);
        }
        #region IDbMediaFile Members

        /// <summary>
        /// The cast assumes the slot holds a `Guid`, as every constructor in this class ensures.
        /// </summary>
        Guid IDbMediaFile.Guid
        {
            get { return (Guid)_data[ColumnGUID]; }
            set { _data[ColumnGUID] = value; Modified = true; }
        }

        /// <summary>
        /// A stored name starting with `~\` is relative to `Db.MediaDirectory`, and `Substring(1)`
        /// keeps the backslash. For example, with media directory `C:\Media`, the stored `~\a.jpg`
        /// reads as `C:\Media\a.jpg`. Any other stored value, including an empty one for null, is
        /// returned as is.
        /// </summary>
        String IDbMediaFile.FileName
        {
            get
            {
                string fn = (string)_data[DbMediaFile.ColumnFileName] ?? String.Empty;
                if (fn.IndexOf("~\\") == 0)
                {
                    return Db.MediaDirectory + fn.Substring(1);
                }
                else
                {
                    return fn;
                }
            }
            // A full path under the media directory is shortened. With `C:\Media` as the media
            // directory, `C:\Media\sub\a.jpg` becomes `~\sub\a.jpg`. Values already starting with
            // `~`, and paths elsewhere, are stored unchanged, and null is stored as an empty
            // string.
            set
            {
                string fn = value ?? String.Empty;

                if (!fn.StartsWith(@"~"))
                {
                    if (fn.IndexOf(Db.MediaDirectory + @"\") == 0)
                    {
                        fn = @"~\" + fn.Substring(Db.MediaDirectory.Length + 1);
                    }
                }

                _data[DbMediaFile.ColumnFileName] = fn;
                Modified = true;
            }
        }

        /// <summary>
        /// The text properties store null as an empty string and read a null slot as empty, so
        /// callers never get null back.
        /// </summary>
        String IDbMediaFile.Caption
        {
            get { return (string)_data[DbMediaFile.ColumnCaption] ?? String.Empty; }
            set { _data[DbMediaFile.ColumnCaption] = value ?? String.Empty; Modified = true; }
        }

        String IDbMediaFile.Description
        {
            get { return (string)_data[DbMediaFile.ColumnDescription] ?? String.Empty; }
            set { _data[DbMediaFile.ColumnDescription] = value ?? String.Empty; Modified = true; }
        }

        String IDbMediaFile.FileDate
        {
            get { return (string)_data[DbMediaFile.ColumnFileDate] ?? String.Empty; }
            set { _data[DbMediaFile.ColumnFileDate] = value ?? String.Empty; Modified = true; }
        }

        /// <summary>
        /// Reads the stored bitmap, which may trigger the delayed load. If an earlier size is known
        /// and the stored width or height differs, or if reading throws, the image is rebuilt from
        /// the file. For example, with a known size of 120x90, a stored 1x1 placeholder triggers a
        /// rebuild. Images of 1 pixel or less in either dimension are returned as null. Otherwise
        /// their size is remembered.
        /// </summary>
        Image IDbMediaFile.Thumbnail
        {
            get
            {
                Image image = null;
                try
                {
                    image = GetData<Bitmap>(ColumnThumbnail);
                    if (image != null)
                    {
                        if (_szThumbnail.Width > 1 && image.Width != _szThumbnail.Width)
                            image = ImageUtils.CreateThumbnail(((IDbMediaFile)this).FileName);
                        else if (_szThumbnail.Height > 1 && image.Height != _szThumbnail.Height)
                            image = ImageUtils.CreateThumbnail(((IDbMediaFile)this).FileName);
                    }
                }
                catch
                {
                    image = ImageUtils.CreateThumbnail(((IDbMediaFile)this).FileName);
                }
                
                if (image != null && image.Width > 1 && image.Height > 1)
                {
                    _szThumbnail = new Size(image.Width, image.Height);
                    return image;
                }
                else
                    return null;
            }
            // Null is stored as the 1x1 placeholder. The flag set at the end makes `GetDelta`
            // include the thumbnail in the next save. The remembered size is reset to unknown for
            // null or placeholder-sized images.
            set
            {
                SetData(DbMediaFile.ColumnThumbnail, value ?? new Bitmap(1, 1));

                if (((IDbMediaFile)this).FileName != null && File.Exists(((IDbMediaFile)this).FileName))
                {
                    // Records the file's UTC write time at the moment the thumbnail was taken.
                    _data[ColumnModifiedTime] = File.GetLastWriteTimeUtc(((IDbMediaFile)this).FileName);
                }

                if (value != null && value.Width > 1 && value.Height > 1)
                    _szThumbnail = new Size(value.Width, value.Height);
                else
                    _szThumbnail = new Size(-1, -1);

                _thumbnailModified = true;
            }
        }

        /// <summary>
        /// Clears the thumbnail flag only after the base save has run, so that save still sees the
        /// pending thumbnail change.
        /// </summary>
        public override bool SaveWithoutTimeStamp()
        {
            bool res = base.SaveWithoutTimeStamp();
            _thumbnailModified = false;
            return res;
        }

        /// <summary>
        /// Reading `RawFormat` on a bitmap that can no longer be used throws. In that case the
        /// thumbnail slot is set to null and flagged, so the cleared value goes out with this save.
        /// </summary>
        public override bool Save()
        {
            // The below code catches this and sets the thumbnail to null inflicting a loss of data but at least the record can be saved.
            var img = GetData<Bitmap>(DbMediaFile.ColumnThumbnail);
            if (img != null)
            {
                try
                {
                    var fmt = img.RawFormat;
                }
                catch (Exception)
                {
                    SetData(DbMediaFile.ColumnThumbnail, null);
                    _thumbnailModified = true;
                    
                }
            }

            bool res = base.Save();
            _thumbnailModified = false;
            return res;
        }

        /// <summary>
        /// Returned and stored without any UTC conversion, unlike `CreateDate`. The thumbnail
        /// setter writes the file's UTC write time into this slot.
        /// </summary>
        DateTime IDbMediaFile.FileModifiedTime
        {
            get { return (DateTime)_data[DbMediaFile.ColumnModifiedTime]; }
            set { _data[DbMediaFile.ColumnModifiedTime] = value; Modified = true; }
        }

        string IDbMediaFile.PID
        {
            get { return (string)_data[DbMediaFile.ColumnPID] ?? String.Empty; }
            set { _data[DbMediaFile.ColumnPID] = value ?? String.Empty; Modified = true; }
        }

        /// <summary>
        /// Direct cast to `bool`, which relies on the slot never being null. Every constructor here
        /// stores `false`.
        /// </summary>
        bool IDbMediaFile.IsPrivate
        {
            get { return (bool)_data[ColumnIsPrivate]; }
            set { _data[ColumnIsPrivate] = value; Modified = true; }
        }

        /// <summary>
        /// These members are not supported: each accessor throws.
        /// </summary>
        public long? WatermarkId
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public string FileHash { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public long FileType { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        /// <summary>
        /// Forwards to the base record's `IsValid`.
        /// </summary>
        bool IDbMediaFile.IsValid
        {
            get { return IsValid; }
        }

        #region Relationsships
        /// <summary>
        /// The relationship members query or change the database through `Db`, passing this record.
        /// Every call or property read goes back to `Db`.
        /// </summary>
        IDbNote IDbMediaFile.CreateNote()
        {
            return Db.CreateNote(this);
        }

        bool IDbMediaFile.Remove(IDbNote note)
        {
            return Db.Remove(note);
        }

        IList<IDbNote> IDbMediaFile.Notes
        {
            get { return Db.GetNotes(this); }
        }

        IList<IDbFact> IDbMediaFile.AssociatedFacts
        {
            get { return Db.GetAssociatedFacts(this); }
        }

        IList<IDbPerson> IDbMediaFile.AssociatedPeople
        {
            get { return Db.GetAssociatedPeople(this); }
        }

        IList<IDbPerson> IDbMediaFile.AllAssociatedPeople
        {
            get { return Db.GetAllAssociatedPeople(this); }
        }

        IList<IDbPlace> IDbMediaFile.AssociatedPlaces
        {
            get { return Db.GetAssociatedPlaces(this); }
        }

        IList<IDbSource> IDbMediaFile.AssociatedSources
        {
            get { return Db.GetAssociatedSources(this); }
        }

        /// <summary>
        /// Checks the raw stored name, not the expanded path. `~\x` gives true, while `~` or an
        /// empty name gives false because it is shorter than 2 characters.
        /// </summary>
        bool IDbMediaFile.IsInMediaDirectory
        {
            get
            {
                String fn = (string)_data[ColumnFileName] ?? String.Empty;
                if (fn.Length < 2)
                    return false;
                return fn.Substring(0, 2).Equals(@"~\");
            }
        }

        /// <summary>
        /// Acts only on files stored under the media directory. It returns true only when the file
        /// existed and `ShellUtils.Recycle` returned without throwing. Any exception is swallowed
        /// and reported as false. The record itself, including its stored name, is left unchanged.
        /// </summary>
        bool IDbMediaFile.DeleteLocalCopy()
        {
            bool res = false;
            if (((IDbMediaFile)this).IsInMediaDirectory)
            {
                try
                {
                    String file = ((IDbMediaFile)this).FileName;
                    if (File.Exists(file))
                    {
                        ShellUtils.Recycle(file);
                        res = true;
                    }
                }
                catch (Exception) { }
            }
            return res;
        }

        IList<IDbMediaLink> IDbMediaFile.MediaLinks
        {
            get { return Db.GetMediaLinks(this); }
        }

        /// <summary>
        /// Both members throw `NotSupportedException` on every call.
        /// </summary>
        void IDbMediaFile.MediaFileContentChanged()
        {
            throw new NotSupportedException("Mustn't be called by new implementation");
        }

        void IDbMediaFile.MediaItemUpdateCreationDateToNowUtc()
        {
            throw new NotSupportedException("Mustn't be called by new implementation");
        }

        #endregion
        #endregion

        #endregion
        #region IDbMediaItem Members

        /// <summary>
        /// `IsFolder` and `ParentID` throw on every access, even though the row has a `ParentID`
        /// slot.
        /// </summary>
        bool IDbMediaFile.IsFolder => throw new NotSupportedException();

        public int ParentID { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        public IList<IDbMediaFile> ChildMedia { get; }

        #endregion

        /// <summary>
        /// Orders records by comparing their `ToString()` results with `string.CompareTo`. Null, or
        /// any object that is not an `IDbMediaFile`, raises `ArgumentException`.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            IDbMediaFile mediaFile = obj as IDbMediaFile;
            if (mediaFile != null)
            {
                // compare values
                return this.ToString().CompareTo(mediaFile.ToString());
            }
            else
            {
                // can't compare objects of different types
                StringBuilder msg = new StringBuilder();
                msg.AppendFormat("Object is not a(n) {0}", GetType().Name);
                throw new ArgumentException(msg.ToString());
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Standard dispose pattern: release the thumbnail now and skip the finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only an explicit `Dispose` releases the thumbnail bitmap and nulls its slot. The
        /// finalizer path passes false, so it does not touch the bitmap. `_disposed` makes repeated
        /// calls do nothing.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    // Dispose of the managed resources of this instance, specifically the thumbnail
                    var b = (Bitmap)_data[ColumnThumbnail];
                    if (b != null)
                    {
                        b.Dispose();
                        _data[ColumnThumbnail] = null;
                    }
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Runs only when `Dispose()` was never called, and then frees nothing managed.
        /// </summary>
        ~DbMediaFile()
        {
            Dispose(false);
        }

        /// <summary>
        /// Set on the first `Dispose(bool)` call so that later calls are ignored.
        /// </summary>
        private bool _disposed = false;
        #endregion

    }
}
