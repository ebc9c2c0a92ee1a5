using System.Collections.Generic;
using System.Data;
using Cari.Lib.CLib;
using Galvarex.Common;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;

namespace Cari.WS.CIslem
{
    /// <summary>Account vouchers (CARI_FIS), numbered by FISNO within firm, year and ISLEMTURU.</summary>
    public class CariFisCI
    {
        /// <summary>The last FISNO of the firm, year and kind (0 when none); the caller adds 1.</summary>
        public long SonFisNo(long pFirmaId, int pIslemYili, int pIslemTuru, string pKurumKodu)
        {
            return VtIslem.ExecuteScalar("SELECT NVL(MAX(FISNO),0) FROM CARI_FIS WHERE ID > 0 AND FIRMAID = :firma AND ISLEMYILI = :yil AND ISLEMTURU = :tur",
                new List<OracleParameter>
                {
                    new OracleParameter(":firma", pFirmaId), new OracleParameter(":yil", pIslemYili), new OracleParameter(":tur", pIslemTuru)
                }, pKurumKodu).GalvarexLong();
        }

        /// <summary>The voucher with this id; none gives an empty voucher with KayitVarmi false.</summary>
        public CariFisCL OkuId(long pId, string pKurumKodu)
        {
            CariFisCL fis = new CariFisCL();
            DataRow r = KayitIslem.Oku(fis, "CARI_FIS", pId, pKurumKodu, "Cari fiş tanımlı değil(CariFisCI)");
            if (r == null) return fis;
            fis.SetDegisenler(fis.FirmaId = r["FIRMAID"].GalvarexDbLong());
            fis.SetDegisenler(fis.IslemYili = r["ISLEMYILI"].GalvarexDbInt());
            fis.SetDegisenler(fis.IslemTuru = r["ISLEMTURU"].GalvarexDbInt());
            fis.SetDegisenler(fis.FisNo = r["FISNO"].GalvarexDbLong());
            fis.SetDegisenler(fis.FisTarihi = r["FISTARIHI"].GalvarexDbDate());
            fis.SetDegisenler(fis.Aciklama = r["ACIKLAMA"].GalvarexDbString());
            fis.SetDegisenler(fis.ParaCinsi = r["PARACINSI"].GalvarexDbString());
            fis.SetDegisenler(fis.DovizKuru = r["DOVIZKURU"].GalvarexDbDecimal());
            return fis;
        }

        /// <summary>
        /// Saves the voucher: an Id of a stored voucher is updated, any other gets a new, not
        /// cancelled row (its FISNO kept when free within firm, year and kind, else the next one).
        /// The caller's voucher is returned with its Id; a database error comes back in SonucAciklama.
        /// </summary>
        public CariFisCL Kayit(CariFisCL pFis, ServisIstek paramIstek)
        {
            CariFisCL fis = pFis;
            object fisNo = KayitIslem.Kaydet(fis, pFis.Id > 0 && OkuId(pFis.Id, paramIstek.KurumKod).KayitVarmi, "CARI_FIS", GalvarexIdIslemTuru.OtomatikArttir,
                new List<GalvarexColumn>
                {
                    new GalvarexColumn { ColAd = "FIRMAID", ColValue = fis.FirmaId },
                    new GalvarexColumn { ColAd = "ISLEMYILI", ColValue = fis.IslemYili },
                    new GalvarexColumn { ColAd = "ISLEMTURU", ColValue = fis.IslemTuru },
                    new GalvarexColumn { ColAd = "FISNO", ColValue = fis.FisNo }
                },
                new List<GalvarexColumn> { new GalvarexColumn { ColAd = "IPTALDURUMU", ColValue = 0 } }, paramIstek, "CariFisCI");
            if (fisNo != null) fis.SetDegisenler(fis.FisNo = fisNo.GalvarexLong());
            return fis;
        }
    }
}
