using System.Collections.Generic;
using System.Transactions;
using Cari.Lib.CLib;
using Galvarex.Common;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;

namespace Cari.WS.CIslem
{
    /// <summary>The ledger lines (CARI_HAREKET) of account vouchers.</summary>
    public class CariHareketCI
    {
        /// <summary>
        /// Saves the lines under the voucher: a line with the Id of a stored line is updated, any
        /// other gets a new row. With pTransaction the lines are saved all or none, in a scope that
        /// joins the caller's. Gives the last line saved with its Id, or on a database error a
        /// line whose SonucAciklama says why.
        /// </summary>
        public CariHareketCL Kayit(long pCariFisId, List<CariHareketCL> pHareketler, ServisIstek paramIstek, bool pTransaction)
        {
            CariHareketCL sonuc = new CariHareketCL();
            using (TransactionScope scope = pTransaction ? new TransactionScope(TransactionScopeOption.Required) : null)
            {
                foreach (CariHareketCL hareket in pHareketler)
                {
                    sonuc = hareket;
                    hareket.SetDegisenler(hareket.CariFisId = pCariFisId);
                    bool kayitVarmi = hareket.Id > 0 && VtIslem.ExecuteScalar("SELECT COUNT(*) FROM CARI_HAREKET WHERE ID = :id",
                        new List<OracleParameter> { new OracleParameter(":id", hareket.Id) }, paramIstek.KurumKod).GalvarexLong() > 0;
                    KayitIslem.Kaydet(hareket, kayitVarmi, "CARI_HAREKET", GalvarexIdIslemTuru.VtMaxId,
                        new List<GalvarexColumn> { new GalvarexColumn { ColAd = "CARIFISID", ColValue = pCariFisId } },
                        new List<GalvarexColumn>(), paramIstek, "CariHareketCI");
                    if (hareket.SonucAciklama.Length > 0) return hareket;
                }
                scope?.Complete();
            }
            return sonuc;
        }
    }
}
