using System;
using System.Globalization;

namespace FTM.Data.DF.Utils
{
    /// <summary>
    /// Reads boxed integers whatever their width.
    /// </summary>
    public static class IntegralUnboxing
    {
        /// <summary>
        /// A boxed integer of any width, or an enum, as Int32; null and DBNull as 0.
        /// </summary>
        public static int ToInt32(object value)
        {
            if (value == null || value is DBNull)
            {
                return 0;
            }
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }
    }
}
