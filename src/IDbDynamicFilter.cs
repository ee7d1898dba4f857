using System;
using System.Collections.Generic;
using System.Drawing;
using FTM.Data.DB;
using FTM.Data.DF;

namespace FTM.Data.DB
{
    /// <summary>
    /// Database Dynamic Filter interface
    /// </summary>
    public interface IDbDynamicFilter : IComparable, IDbDataObject, IDbDataObjectMetaData
    {
        /// <summary>
        /// Name - Name of filter tile
        /// </summary>
        String Name { get; set; }

        /// <summary>
        /// Type of Dynamic filter
        /// </summary>
        DataObjectProvider.DynamicFilterType Type { get; set; }

        /// <summary>
        /// ColumnRootPersonID - root person for filter
        /// </summary>
        Int32 RootPersonID { get; set; }

        /// <summary>
        /// Collection of UI colors.
        /// 4 colors: 0:255:216:230, 0:255:255:140, 0:144:238:144, 0:220:220:220
        /// </summary>
        IEnumerable<Color> Colors { get; set; }

        /// <summary>
        /// Color1 - Color of UI
        /// </summary>
        Color? Color1 { get; }

        /// <summary>
        /// Color2 - Color of UI
        /// </summary>
        Color? Color2 { get; }

        /// <summary>
        /// Color3 - Color of UI
        /// </summary>
        Color? Color3 { get; }

        /// <summary>
        /// Color4 - Color of UI
        /// </summary>
        Color? Color4 { get; }

        /// <summary>
        /// Set simgle color of UI
        /// </summary>
        /// <param name="color"></param>
        void SetSingleColor(Color? color);

        /// <summary>
        /// This filter is frozen by paste operation
        /// </summary>
        Boolean IsFrozen { get; set; }

        /// <summary>
        /// False while calculation of resultSet is still not ready and
        /// therefore takn be not shown
        /// </summary>
        Boolean ResultSetIsReady { get; set; }

        /// <summary>
        /// Result Set of Dynamic filter for persons domain
        /// </summary>
        IEnumerable<Tuple<Int64, Int64>> Persons { get; set; }
    }
}
