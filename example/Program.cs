/*
 * Builds an in-memory place and a person row naming it as birth place, renames and saves the
 * place, then prints the person's stored birth place name and the place's XML.
 */
using System;
using System.Xml;
using FTM.Data.DB;
using FTM.Data.DB.Stubs;

namespace FTM.Data.DB.Example
{
    /// <summary>
    /// Renames a place and shows the name copied to a person born there.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var db = new MemoryDatabase();

            var place = new DbPlace(db, 1);
            ((IDbPlace)place).Name = "Boston";
            place.Save();

            MemoryRow person = db.Add(DbUtil.Person, 1);
            // The person row holds the place's ID and its own copy of the name.
            person[MemoryRow.ColumnBirthPlaceID] = place.ID;
            person[MemoryRow.ColumnBirthPlaceName] = "Boston";

            ((IDbPlace)place).Name = " Boston, Massachusetts ";
            place.Save();
            // Reads that copy after the second save, so it shows whatever the save wrote into it.
            Console.WriteLine("Birth place: " + person[MemoryRow.ColumnBirthPlaceName]);

            Console.WriteLine(place.ToXmlNode(new XmlDocument()).OuterXml);
        }
    }
}
