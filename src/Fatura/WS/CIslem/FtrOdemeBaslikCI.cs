/*
 * Reads one payment/collection receipt header by id from the institution's database into a library
 * object. OkuId runs a single-row query. When no row matches, it returns the freshly created
 * object untouched. Otherwise it sets KayitVarmi and copies the id and the slip-id columns one at
 * a time.
 */
using System.Collections.Generic;
using System.Data;
using Fatura.Lib.CLib;
using Galvarex.Common;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;

namespace Fatura.WS.CIslem
{
    /// <summary>Payment/collection receipt headers (FTR_ODEMEBASLIK).</summary>
    public class FtrOdemeBaslikCI
    {
        /// <summary>The receipt with its slip ids; none gives an empty receipt with KayitVarmi false.</summary>
        public FtrOdemeBaslikCL OkuId(long pId, string pKurumKodu)
        {
            FtrOdemeBaslikCL lib = new FtrOdemeBaslikCL();
            // The ID > 0 condition means an id of zero or below never matches, so such calls
            // always get the empty receipt back.
            DataTable dt = VtIslem.Oku("SELECT * FROM FTR_ODEMEBASLIK WHERE ID > 0 AND ID = :id",
                new List<OracleParameter> { new OracleParameter(":id", pId) }, pKurumKodu);
            if (dt.Rows.Count == 0)
                return lib;
            DataRow r = dt.Rows[0];
            lib.KayitVarmi = true;
            // Each assignment sets the property and also passes the same value to SetDegisenler.
            // The remaining slip-id columns are copied the same way, each through GalvarexDbLong.
            lib.SetDegisenler(lib.Id = r["ID"].GalvarexDbLong());
            lib.SetDegisenler(lib.CariFisId = r["CARIFISID"].GalvarexDbLong());
            lib.SetDegisenler(lib.KasaFisId = r["KASAFISID"].GalvarexDbLong());
            lib.SetDegisenler(lib.BankaFisId = r["BANKAFISID"].GalvarexDbLong());
            lib.SetDegisenler(lib.FCekFisId = r["FCEKFISID"].GalvarexDbLong());
            lib.SetDegisenler(lib.FSenetFisId = r["FSENETFISID"].GalvarexDbLong());
            lib.SetDegisenler(lib.MCekFisId = r["MCEKFISID"].GalvarexDbLong());
            lib.SetDegisenler(lib.MSenetFisId = r["MSENETFISID"].GalvarexDbLong());
            lib.SetDegisenler(lib.CekCiroFisId = r["CEKCIROFISID"].GalvarexDbLong());
            lib.SetDegisenler(lib.SenetCiroFisId = r["SENETCIROFISID"].GalvarexDbLong());
            return lib;
        }
    }
}
