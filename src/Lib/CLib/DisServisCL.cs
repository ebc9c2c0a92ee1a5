using System.Data;
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>
    /// The vendor's list of which institutions (KURUMKOD) may use which external services
    /// (YETKISERVISID), with YETKI for the screen to mark the ones a user holds. It is a purchase
    /// entitlement that stays in force: no institution is entitled here, so none is listed.
    /// </summary>
    public class DisServisCL : GalvarexCL
    {
        public DataTable DisServisKurumYetkiTable()
        {
            DataTable dt = new DataTable("DISSERVISKURUMYETKI");
            dt.Columns.Add("KURUMKOD", typeof(string));
            dt.Columns.Add("YETKISERVISID", typeof(long));
            dt.Columns.Add("YETKI", typeof(int));
            return dt;
        }
    }
}
