using System;
using FTM.Data.DB;

namespace FTM.Data.DB
{
    /// <summary>
    /// Database Dynamic Filter Item interface
    /// </summary>
    public interface IDbDynamicFilterItem : IComparable, IDbDataObject, IDbDataObjectMetaData
    {
        /// <summary>
        /// FilterID - filter converted into this Item
        /// </summary>
        Int32 FilterID { get; set; }

        /// <summary>
        /// FilterItemJson - Filter Json string
        /// </summary>
        String FilterItemJson { get; set; }

        /// <summary>
        /// FilterItemSQL - Compiled sql query for this filterItem
        /// </summary>
        String FilterItemSQL { get; set; }

        /// <summary>
        /// OperationID - Logical operation between filters: 
        /// set/Add/Subtract/Intersect/XOR;
        /// </summary>
        Int32 OperationID { get; set; }

        /// <summary>
        /// IncludeID - Include operation between filters
        /// </summary>
        Int32 IncludeID { get; set; }

        /// <summary>
        /// IncludeFilter - This will be included to result set prior
        /// Performing indicated operation
        /// </summary>
        Int32 IncludeFilter { get; set; }

        /// <summary>
        /// OrderNum - Order Number in filter
        /// </summary>
        Int32 OrderNum { get; set; }

        /// <summary>
        /// ParentItem - This item is included to ParentItem filter
        /// </summary>
        Int32 ParentItem { get; set; }

        /// <summary>
        /// IDMask used to cache certain type of dynamic filter.
        /// </summary>
        TableIDMask TableIDMask { get; set; }
    }
}
