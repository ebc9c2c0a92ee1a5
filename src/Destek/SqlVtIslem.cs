using System;
using System.Globalization;

namespace GalvarexDestek.Lib.Vt
{
    public static class SqlVtIslem
    {
        /// <summary>
        /// Writes a value as an SQL literal: text quoted with ' doubled (an empty text is NULL, as
        /// Oracle keeps it), numbers in the invariant culture, dates through TO_DATE, bool as 1/0,
        /// null as NULL.
        /// </summary>
        public static string SqlKolonEkle(this object deger)
        {
            switch (deger)
            {
                case null:
                case DBNull _:
                    return "NULL";
                case string s:
                    return s.Length == 0 ? "NULL" : "'" + s.Replace("'", "''") + "'";
                case char c:
                    return SqlKolonEkle(c.ToString());
                case bool b:
                    return b ? "1" : "0";
                case DateTime t:
                    return "TO_DATE('" + t.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "','DD/MM/YYYY HH24:MI:SS')";
                case Enum e:
                    return Convert.ToInt64(e).ToString(CultureInfo.InvariantCulture);
                case IFormattable f:
                    return f.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return SqlKolonEkle(deger.ToString());
            }
        }
    }
}
