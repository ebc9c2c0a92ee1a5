using System.Collections.Generic;
using System.Data;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;

namespace Stok.WS.CIslem
{
    /// <summary>The stock module's movement lines (STOK_HAREKET, read through V_STOKHAREKET).</summary>
    public class StokHareketCI
    {
        /// <summary>The stock lines of one invoice in line order, as table "FTRHAREKET".</summary>
        public DataTable FtrHareketTable(long pFtrFisId, string pKurumKodu)
        {
            DataTable dt = VtIslem.Oku("SELECT * FROM V_STOKHAREKET WHERE FTRFISID = :fis ORDER BY HAREKETID",
                new List<OracleParameter> { new OracleParameter(":fis", pFtrFisId) }, pKurumKodu);
            dt.TableName = "FTRHAREKET";
            return dt;
        }
    }
}
