using System.Collections.Generic;
using FTM.Data.DF;

namespace FTM.Data.DB
{
    /// <summary>
    /// A group of persons.
    /// </summary>
    public interface IDbPersonGroup : IDbDataObject
    {
        /// <summary>
        /// The group colour, or null.
        /// </summary>
        int? Color { get; set; }

        /// <summary>
        /// The group name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// The ID of the father's father's subgroup.
        /// </summary>
        int SubgroupFFID { get; set; }

        /// <summary>
        /// The ID of the father's mother's subgroup.
        /// </summary>
        int SubgroupFMID { get; set; }

        /// <summary>
        /// The ID of the mother's father's subgroup.
        /// </summary>
        int SubgroupMFID { get; set; }

        /// <summary>
        /// The ID of the mother's mother's subgroup.
        /// </summary>
        int SubgroupMMID { get; set; }

        /// <summary>
        /// The persons of the group.
        /// </summary>
        IEnumerable<long> Persons { get; set; }

        /// <summary>
        /// The subgroup type.
        /// </summary>
        DataObjectProvider.DynamicFilterType GroupType { get; set; }

        /// <summary>
        /// The identifier of the root person.
        /// </summary>
        long? RootPersonId { get; set; }
    }
}
