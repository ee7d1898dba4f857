/*
 * Declares the settable fields a DNA match data object exposes alongside the common data object
 * and metadata contracts.
 */
using FTM.Data.DB;

namespace FTM.Data.DB
{
    public interface IDbDnaMatch : IDbDataObject, IDbDataObjectMetaData
    {
        string MatchKitId { get; set; }
        string MatchPersonName { get; set; }
        int Meiosis { get; set; }
        float Centimorgans { get; set; }
        int SharedSegments { get; set; }
        float Confidence { get; set; }
        string UserPhoto { get; set; }
    }
}
