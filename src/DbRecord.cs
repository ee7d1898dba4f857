/*
 * Holds one database row as an object array and gives subclasses shared plumbing: change tracking,
 * saving through the owning IFtmDatabase, column diffing, trigger dispatch and XML round-tripping.
 * A subclass supplies its table definition, links, date properties and factory methods, and the
 * base reads column metadata from GetTable to decide delay loading and XML mapping. Row data
 * enters through Init, from a constructor, the Data setter or FromXmlNode, and Init copies the
 * array and takes the ID from slot 0. Once IsValid is false, Init, SetData, the Modified setter
 * and both save methods stop changing anything.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace FTM.Data.DB
{
    public abstract class DbRecord : IDbDataObject, IDbDataObjectMetaData
    {
        private IFtmDatabase _db;
        private bool _isModified; // Do we need to save this to the db?
        protected object[] _data;
        /// <summary>
        /// Cached copy of slot 0, kept in step by Init and SetData.
        /// </summary>
        private int _id;

        /// <summary>
        /// Per-instance guard that stops PerformTriggers from starting again while this record's
        /// triggers are executing.
        /// </summary>
        private bool _executingTriggers = false;

        #region Required Inherited methods

        protected abstract DbTable GetTable();

        protected abstract DbLink[] GetLink();

        public abstract DateTime CreateDate { get; set; }

        public abstract DateTime UpdateDate { get; set; }

        public abstract IDbDataObject NewInstance(IFtmDatabase db, object[] data);

        public abstract IDbDataObject NewInstance(IFtmDatabase db, XmlNode node);

        public abstract IDbDataObject NewInstance(IFtmDatabase db, int id);

        #endregion

        /// <summary>
        /// Is this object still valid for saving?
        /// </summary>
        private bool _isValid = true;

        internal DbRecord(IFtmDatabase db, object[] data)
        {
            if (data == null)
            {
                throw new FtmDbException("Null Data parameter");
            }

            _db = db;

            Init(data);
        }

        internal DbRecord(IFtmDatabase db, XmlNode node)
        {
            _db = db;

            // The node must be named after this subclass's table; FromXmlNode throws
            // InvalidCastException otherwise.
            FromXmlNode(node);
        }

        private void Init(object[] data)
        {
            if (IsValid)
            {
                // Cloning lets the caller keep changing its own array without touching this
                // record; the clone is shallow, so element objects are shared.
                _data = (object[])data.Clone();
                // Slot 0 must hold a boxed int; the cast throws for any other type.
                _id = (int)_data[0];
            }
        }

        /// <summary>
        /// Is this object still valid for saving?
        /// </summary>
        internal bool IsValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }
        public int ID => _id;

        DbTable IDbDataObjectMetaData.Table => GetTable();

        DbLink[] IDbDataObjectMetaData.Link => GetLink();

        /// <summary>
        /// Get the triggers for this kind of object. Default is an empty list.
        /// </summary>
        protected virtual DbTrigger[] GetTriggers() { return new DbTrigger[] { }; }

        public object[] Data
        {
            // Returns a copy, so editing the returned array does not change the record; assign the
            // array back to apply edits, which also marks the record modified.
            get { return (object[])_data.Clone(); }
            set { Init(value); Modified = true; }
        }

        /// <summary>
        /// Sets the data located in the specific column to the value specified
        /// </summary>
        public void SetData(int column, object value)
        {
            // Writes on an invalid record are dropped without an error.
            if (!IsValid)
            {
                return;
            }

            _data[column] = value;

            if (column == 0) // ID column
            {
                // Keeps ID in step when the key column is rewritten.
                _id = (int)value;
            }

            Modified = true;
        }

        /// <summary>
        /// Gets the data located in the specific column
        /// </summary>
        /// <typeparam name="T">The type of data to be read</typeparam>
        /// <param name="column">The column that you want</param>
        public T GetData<T>(int column)
        {
            // For a delay-load column, a value equal to default(T) (null for references, 0 for
            // int) counts as not yet loaded; it is then fetched from the database and cached in
            // the row before being returned.
            T returnData = (T)_data[column];

            //Check to see if this column is a DelayLoad column
            if (GetTable().Columns[column].DelayLoad)
            {
                //Check for Null
                if (EqualityComparer<T>.Default.Equals(returnData, default(T)))
                {
                    //Load Data
                    _data[column] = returnData = _db.GetColumnData<T>(this, column);
                }
            }
            return returnData;
        }

        public virtual bool IsColumnChanging(int column, object[] oldData, object[] newData)
        {
            // Without both rows there is nothing to compare, so the column is treated as changing.
            if (oldData == null || newData == null)
            {
                return true;
            }

            object[] oldDelta, newDelta;
            // GetDelta replaces equal slots with DBNull, so a non-DBNull slot in newDelta means
            // this column differs; for example old {5, "a"} and new {5, "b"} give newDelta
            // {DBNull, "b"}, so column 1 is changing and column 0 is not.
            if (GetDelta(oldData, newData, out oldDelta, out newDelta))
            {
                if (!DBNull.Value.Equals(newDelta[column]))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool AreDifferent(object[] oldData, object[] newData, IDictionary<string, object> oldValues,
            IDictionary<string, object> newValues, IDictionary<int, string> ignoreColumns)
        {
            if (ignoreColumns != null)
            {
                // Ignored columns are set to null in the caller's arrays and, when both
                // dictionaries hold the mapped name, in the caller's dictionaries too, so the
                // inputs are changed by this call.
                foreach (int col in ignoreColumns.Keys)
                {
                    oldData[col] = newData[col] = null;
                    if (oldValues.ContainsKey(ignoreColumns[col]) && newValues.ContainsKey(ignoreColumns[col]))
                    {
                        oldValues[ignoreColumns[col]] = newValues[ignoreColumns[col]] = null;
                    }
                }
            }

            object[] oldQuery, newQuery;
            // Only the bool result is used; the delta arrays are discarded.
            return GetObjDelta(oldData, newData, out oldQuery, out newQuery);
        }

        public virtual bool GetDelta(object[] x, object[] y, out object[] deltaX, out object[] deltaY)
        {
            return GetObjDelta(x, y, out deltaX, out deltaY);
        }

        /// <summary>
        /// Compares two rows slot by slot over x's length, so y must be at least as long. Slots
        /// that are both null, or non-null and Equal, become DBNull in both copies; anything else,
        /// including null against a value, stays in place and makes the result true. Example: x {1,
        /// null, "a"} and y {1, null, "b"} give deltaX {DBNull, DBNull, "a"}, deltaY {DBNull,
        /// DBNull, "b"} and true.
        /// </summary>
        private static bool GetObjDelta(object[] x, object[] y, out object[] deltaX, out object[] deltaY)
        {
            deltaX = (object[])x.Clone();
            deltaY = (object[])y.Clone();

            var retVal = false;
            for (var i = 0; i < deltaX.Length; i++)
            {
                if (deltaX[i] == null && deltaY[i] == null)
                {
                    deltaX[i] = deltaY[i] = DBNull.Value;
                    continue;
                }

                if (deltaX[i] != null && deltaY[i] != null)
                {
                    if (deltaX[i].Equals(deltaY[i]))
                    {
                        deltaX[i] = deltaY[i] = DBNull.Value;
                        continue;
                    }
                }
                retVal = true; // If we reach this point, the objects are different
            }

            return retVal;
        }

        public bool Modified
        {
            get { return _isModified; }
            set
            {
                // Once the record is invalid the flag keeps its last value.
                if (IsValid)
                {
                    _isModified = value;
                }
            }
        }

        public IFtmDatabase Db
        {
            get { return _db; }
            set { _db = value; }
        }

        /// <summary>
        /// Saves the object to the database if needed, without updating timestamp
        /// </summary>
        public virtual bool SaveWithoutTimeStamp()
        {
            var isSuccessful = false;

            // Nothing is written unless the record is both modified and valid, and UpdateDate is
            // left as it is.
            if (Modified && IsValid)
            {
                isSuccessful = _db.Save(this);
            }

            // The flag is cleared even when nothing was written or the save returned false, so
            // calling again does not repeat the attempt.
            Modified = false;

            return isSuccessful;
        }

        /// <summary>
        /// Saves the object to the database if needed
        /// </summary>
        public virtual bool Save()
        {
            var isSuccessful = false;

            if (Modified && IsValid)
            {
                // Stamped with the local time before the write, so the saved row carries the new
                // update date.
                UpdateDate = DateTime.Now;
                isSuccessful = _db.Save(this);
            }

            Modified = false;

            return isSuccessful;
        }

        /// <summary>
        /// Remove 
        /// </summary>
        public virtual bool Remove()
        {
            throw new NotImplementedException("JALTALOR.QA - this method for new API only");
        }

        public void PerformTriggers(object[] oldData, object[] newData)
        {
            // Re-entry on this instance while its triggers run returns at once, so a trigger that
            // leads back here does not start the trigger list again.
            if (_executingTriggers)
            {
                return;
            }

            try
            {
                _executingTriggers = true;
                var triggers = GetTriggers();
                var context = new DbTriggerContext(this, oldData, newData);
                foreach (var trigger in triggers)
                {
                    // Only triggers whose Operation matches the one the context derives from the
                    // old and new rows run, in array order.
                    if (context.Operation == trigger.Operation)
                    {
                        trigger.Execute(context);
                    }
                }
            }
            finally
            {
                // Cleared in finally so an exception from a trigger does not leave the guard set.
                _executingTriggers = false;
            }
        }

        public XmlNode ToXmlNode(XmlDocument doc)
        {
            // Serializes a copy of the row against the table's column list.
            return DbUtil.GetNodeFromObjectArray(doc, GetTable(), Data);
        }

        public bool FromXmlNode(XmlNode node)
        {
            // The match ignores case, so a node named "taglink" is accepted for a TagLink table.
            if (string.Compare(node.Name, GetTable().TableName, true, DbUtil.CultureInfo) != 0)
            {
                // The node name doesn't match what's expected
                var sb = new StringBuilder();
                sb.AppendFormat("A {0} node cannot create a {1}", node.Name, GetTable().TableName);
                throw new System.InvalidCastException(sb.ToString());
            }

            Init(DbUtil.GetObjectArray(GetTable(), node));

            return true;
        }

        public override string ToString()
        {
            // A throwaway document is used only to produce the XML text; subclasses compare
            // records by this string.
            return ToXmlNode(new XmlDocument()).OuterXml;
        }
    }
}
