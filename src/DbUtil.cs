using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Xml;

namespace FTM.Data.DB
{
    /// <summary>
    /// The tables that links and triggers name, and the XML form of a row.
    /// </summary>
    public static class DbUtil
    {
        /// <summary>
        /// The fact table; its rows are kept by the database.
        /// </summary>
        public static readonly DbTable Fact = new DbTable("Fact", "Facts");

        /// <summary>
        /// The media link table; its rows are kept by the database.
        /// </summary>
        public static readonly DbTable MediaLink = new DbTable("MediaLink", "MediaLinks");

        /// <summary>
        /// The child relationship table; its rows are kept by the database.
        /// </summary>
        public static readonly DbTable ChildRelationship = new DbTable("ChildRelationship", "ChildRelationships");

        /// <summary>
        /// The culture that names and values are compared and written in.
        /// </summary>
        public static CultureInfo CultureInfo => CultureInfo.InvariantCulture;

        /// <summary>
        /// The person table.
        /// </summary>
        public static DbTable Person => DbPerson.Table;

        /// <summary>
        /// The note table.
        /// </summary>
        public static DbTable Note => DbNote.Table;

        /// <summary>
        /// The tag link table.
        /// </summary>
        public static DbTable TagLink => DbTagLink.Table;

        /// <summary>
        /// Writes a row as an element named after the table, with a child named after each column
        /// that holds a value. A row shorter than the table leaves the last columns out.
        /// </summary>
        public static XmlNode GetNodeFromObjectArray(XmlDocument doc, DbTable table, object[] data)
        {
            XmlElement node = doc.CreateElement(table.TableName);
            for (int i = 0; i < table.Columns.Length && i < data.Length; i++)
            {
                if (data[i] != null)
                {
                    XmlElement child = doc.CreateElement(table.Columns[i].Name);
                    child.InnerText = ToText(table.Columns[i].Type, data[i]);
                    node.AppendChild(child);
                }
            }
            return node;
        }

        /// <summary>
        /// Reads a row written by GetNodeFromObjectArray; a column without a child is null.
        /// </summary>
        public static object[] GetObjectArray(DbTable table, XmlNode node)
        {
            object[] data = new object[table.Columns.Length];
            for (int i = 0; i < table.Columns.Length; i++)
            {
                XmlNode child = node[table.Columns[i].Name];
                if (child != null)
                {
                    data[i] = FromText(table.Columns[i].Type, child.InnerText);
                }
            }
            return data;
        }

        private static string ToText(ColumnType type, object value)
        {
            switch (type)
            {
                case ColumnType.Integer:
                    return Convert.ToInt32(value, CultureInfo).ToString(CultureInfo);
                case ColumnType.DateTime:
                    return ((DateTime)value).ToString("o", CultureInfo);
                case ColumnType.Boolean:
                    return Convert.ToBoolean(value, CultureInfo).ToString(CultureInfo);
                case ColumnType.BlobBitmap:
                    using (MemoryStream stream = new MemoryStream())
                    {
                        ((Image)value).Save(stream, ImageFormat.Png);
                        return Convert.ToBase64String(stream.ToArray());
                    }
                default:
                    return Convert.ToString(value, CultureInfo);
            }
        }

        private static object FromText(ColumnType type, string text)
        {
            switch (type)
            {
                case ColumnType.Integer:
                    return int.Parse(text, CultureInfo);
                case ColumnType.DateTime:
                    return DateTime.Parse(text, CultureInfo, DateTimeStyles.RoundtripKind);
                case ColumnType.Guid:
                    return Guid.Parse(text);
                case ColumnType.Boolean:
                    return bool.Parse(text);
                case ColumnType.BlobBitmap:
                    // The stream stays open for as long as the bitmap lives, as GDI+ needs.
                    return new Bitmap(new MemoryStream(Convert.FromBase64String(text)));
                default:
                    return text;
            }
        }
    }
}
