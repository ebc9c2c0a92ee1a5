using System;
using System.Globalization;

namespace Galvarex.Common
{
    /// <summary>
    /// Conversions of database cells and loose values. Every member takes an object and may be
    /// called as an extension. Null and DBNull give "" for text, 0 for numbers and null for dates.
    /// </summary>
    public static class ObjeDonustur
    {
        private static bool Bos(object o) => o == null || o == DBNull.Value || (o is string s && s.Trim().Length == 0);

        public static string GalvarexDbString(this object o) => GalvarexString(o);
        public static long GalvarexDbLong(this object o) => GalvarexLong(o);
        public static int GalvarexDbInt(this object o) => GalvarexInt(o);
        public static decimal GalvarexDbDecimal(this object o) => GalvarexDecimal(o);
        public static DateTime? GalvarexDbDate(this object o) => GalvarexDate(o);

        public static string GalvarexString(this object o) => Bos(o) && !(o is string) ? "" : Convert.ToString(o, CultureInfo.CurrentCulture);

        public static long GalvarexLong(this object o) => (long)Math.Round(GalvarexDecimal(o));

        public static int GalvarexInt(this object o) => (int)Math.Round(GalvarexDecimal(o));

        /// <summary>Text is read in the current culture first, then in the invariant one.</summary>
        public static decimal GalvarexDecimal(this object o)
        {
            if (Bos(o)) return 0;
            if (o is string s)
            {
                if (decimal.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out decimal d)) return d;
                return decimal.Parse(s, NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            if (o is bool b) return b ? 1 : 0;
            return Convert.ToDecimal(o, CultureInfo.InvariantCulture);
        }

        public static DateTime? GalvarexDate(this object o)
        {
            if (Bos(o)) return null;
            if (o is DateTime t) return t;
            return DateTime.Parse(Convert.ToString(o, CultureInfo.CurrentCulture), CultureInfo.CurrentCulture);
        }

        public static bool GalvarexIsDate(this object o)
        {
            if (Bos(o)) return false;
            if (o is DateTime) return true;
            return DateTime.TryParse(Convert.ToString(o, CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, DateTimeStyles.None, out _);
        }

        public static string GalvarexDateString(this object o) => GalvarexDate(o)?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) ?? "";

        public static int GalvarexDateYil(this object o) => GalvarexDate(o)?.Year ?? 0;
        public static int GalvarexDateAy(this object o) => GalvarexDate(o)?.Month ?? 0;
        public static int GalvarexDateGun(this object o) => GalvarexDate(o)?.Day ?? 0;
    }

    public static class GalvarexCommon
    {
        /// <summary>Pads the text on the left with the fill text up to the length: ("5", 2, "0") gives "05".</summary>
        public static string MetinSolaEkle(string metin, int uzunluk, string dolgu)
        {
            string s = metin ?? "";
            if (string.IsNullOrEmpty(dolgu)) return s;
            while (s.Length < uzunluk) s = dolgu + s;
            return s;
        }
    }
}
