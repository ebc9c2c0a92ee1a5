using System.Collections.Generic;
using System.Data;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;

namespace Cari.WS.CIslem
{
    /// <summary>The branches (CARI_KARTSUBE) of an account card, numbered by SIRA within the card.</summary>
    public class CariKartSubeCI
    {
        /// <summary>The card's branches in SIRA order.</summary>
        public DataTable CariKartSubeTable(long pCariKartId, string pKurumKodu)
        {
            return VtIslem.Oku("SELECT * FROM CARI_KARTSUBE WHERE ID > 0 AND CARIKARTID = :kart ORDER BY SIRA, ID",
                new List<OracleParameter> { new OracleParameter(":kart", pCariKartId) }, pKurumKodu);
        }
    }
}
