using System.Collections.Generic;
using Galvarex.Common;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;
using Stok.Lib.CLib;

namespace Stok.WS.CIslem
{
    /// <summary>Stock slip headers (STOK_FIS), numbered by FISNO within their firm, year, depot and kind.</summary>
    public class StokFisCI
    {
        /// <summary>The last slip number of the firm, year, depot and kind; 0 when there is none. The caller adds 1.</summary>
        public long SonFisNo(long pFirmaId, int pIslemYili, long pDepoId, int pIslemTuru, string pKurumKodu)
        {
            var prms = new List<OracleParameter>
            {
                new OracleParameter(":firma", pFirmaId), new OracleParameter(":yil", pIslemYili),
                new OracleParameter(":depo", pDepoId), new OracleParameter(":tur", pIslemTuru)
            };
            return VtIslem.ExecuteScalar("SELECT COALESCE(MAX(FISNO), 0) FROM STOK_FIS WHERE FIRMAID = :firma AND ISLEMYILI = :yil AND DEPOID = :depo AND ISLEMTURU = :tur",
                prms, pKurumKodu).GalvarexLong();
        }

        /// <summary>
        /// Saves the slip header: an Id of a stored slip is updated, any other gets a new row (its
        /// number kept when free, else the next one). The caller's slip is returned with its Id and
        /// number; a database error comes back in SonucAciklama.
        /// </summary>
        public StokFisCL Kayit(StokFisCL pFis, ServisIstek paramIstek)
        {
            string pKurumKodu = paramIstek.KurumKod;
            StokFisCL fis = pFis;
            bool kayitVarmi = fis.Id > 0 && VtIslem.ExecuteScalar("SELECT COUNT(*) FROM STOK_FIS WHERE ID = :id",
                StokKayit.Prm(":id", fis.Id), pKurumKodu).GalvarexLong() > 0;
            object fisNo = KayitIslem.Kaydet(fis, kayitVarmi, "STOK_FIS", GalvarexIdIslemTuru.OtomatikArttir,
                new List<GalvarexColumn>
                {
                    StokKayit.Kolon("FIRMAID", fis.FirmaId), StokKayit.Kolon("ISLEMYILI", fis.IslemYili), StokKayit.Kolon("DEPOID", fis.DepoId),
                    StokKayit.Kolon("ISLEMTURU", fis.IslemTuru), StokKayit.Kolon("FISNO", fis.FisNo)
                }, new List<GalvarexColumn>(), paramIstek, "StokFisCI");
            if (fisNo != null) fis.SetDegisenler(fis.FisNo = fisNo.GalvarexLong());
            return fis;
        }
    }
}
