using System.Collections.Generic;
using System.Data;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;

namespace Fatura.WS.CIslem
{
    /// <summary>The invoice module's expense cards (FTR_GIDERKART).</summary>
    public class FtrGiderKartCI
    {
        /// <summary>
        /// The firm's expense cards in code order, as table "GIDERKART". With pSadeceAktif 1 only
        /// the cards not marked passive are listed.
        /// </summary>
        public DataTable GiderTable(long pFirmaId, int pSadeceAktif, string pKurumKodu)
        {
            DataTable dt = VtIslem.Oku(@"SELECT ID, KODU, ADI, NVL(PASIFMI, 0) AS PASIFMI
                     FROM FTR_GIDERKART
                     WHERE FIRMAID = :firma AND (:aktif <> 1 OR NVL(PASIFMI, 0) = 0)
                     ORDER BY KODU",
                new List<OracleParameter> { new OracleParameter(":firma", pFirmaId), new OracleParameter(":aktif", pSadeceAktif) }, pKurumKodu);
            dt.TableName = "GIDERKART";
            return dt;
        }
    }
}
