using System.Collections.Generic;
using System.Data;
using Fatura.Lib.CLib;
using Galvarex.Common;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;

namespace Fatura.WS.CIslem
{
    /// <summary>
    /// Invoice headers (FTR_FIS), numbered by FISNO within firm, year, branch and ISLEMTURU. The
    /// callers save the lines, the VAT rows and the account posting themselves.
    /// </summary>
    public class FtrFisCI
    {
        /// <summary>The last FISNO of the firm, year, branch and type (0 when none); the caller adds 1.</summary>
        public long SonFisNo(long pFirmaId, int pIslemYili, long pSubeId, int pIslemTuru, string pKurumKodu)
        {
            return VtIslem.ExecuteScalar(@"SELECT NVL(MAX(FISNO),0) FROM FTR_FIS
                     WHERE ID > 0 AND FIRMAID = :firma AND ISLEMYILI = :yil AND FTRSUBEID = :sube AND ISLEMTURU = :tur",
                new List<OracleParameter>
                {
                    new OracleParameter(":firma", pFirmaId), new OracleParameter(":yil", pIslemYili),
                    new OracleParameter(":sube", pSubeId), new OracleParameter(":tur", pIslemTuru)
                }, pKurumKodu).GalvarexLong();
        }

        /// <summary>The header with this id; none gives an empty header with KayitVarmi false.</summary>
        public FtrFisCL OkuId(long pId, string pKurumKodu)
        {
            FtrFisCL fis = new FtrFisCL();
            DataRow r = KayitIslem.Oku(fis, "FTR_FIS", pId, pKurumKodu, "Fatura tanımlı değil(FtrFisCI)");
            if (r == null) return fis;
            fis.SetDegisenler(fis.FirmaId = r["FIRMAID"].GalvarexDbLong());
            fis.SetDegisenler(fis.IslemYili = r["ISLEMYILI"].GalvarexDbInt());
            fis.SetDegisenler(fis.SubeId = r["FTRSUBEID"].GalvarexDbLong());
            fis.SetDegisenler(fis.IslemTuru = r["ISLEMTURU"].GalvarexDbInt());
            fis.SetDegisenler(fis.FisNo = r["FISNO"].GalvarexDbLong());
            fis.SetDegisenler(fis.EvrakSeri = r["EVRAKSERI"].GalvarexDbString());
            fis.SetDegisenler(fis.EvrakNo = r["EVRAKNO"].GalvarexDbLong());
            fis.SetDegisenler(fis.EvrakTarihi = r["EVRAKTARIHI"].GalvarexDbDate());
            fis.SetDegisenler(fis.FaturaTuru = r["FATURATURU"].GalvarexDbInt());
            fis.SetDegisenler(fis.YurtIciYurtDisi = r["YURTICIYURTDISI"].GalvarexDbInt());
            fis.SetDegisenler(fis.FtrKesilmeTuru = r["FTRKESILMETURU"].GalvarexDbInt());
            fis.SetDegisenler(fis.GayriResmi = r["GAYRIRESMI"].GalvarexDbInt());
            fis.SetDegisenler(fis.IskTuru = r["ISKTURU"].GalvarexDbInt());
            fis.SetDegisenler(fis.DetayIskTuru = r["DETAYISKTURU"].GalvarexDbInt());
            fis.SetDegisenler(fis.KdvTuru = r["KDVTURU"].GalvarexDbInt());
            fis.SetDegisenler(fis.FisTarihi = r["FISTARIHI"].GalvarexDbDate());
            fis.SetDegisenler(fis.VadeTarihi = r["VADETARIHI"].GalvarexDbDate());
            fis.SetDegisenler(fis.Aciklama = r["ACIKLAMA"].GalvarexDbString());
            fis.SetDegisenler(fis.ParaCinsi = r["PARACINSI"].GalvarexDbString());
            fis.SetDegisenler(fis.DovizKuru = r["DOVIZKURU"].GalvarexDbDecimal());
            fis.SetDegisenler(fis.CariKartId = r["CARIKARTID"].GalvarexDbLong());
            fis.SetDegisenler(fis.CariKartPlasiyerId = r["CARIKARTPLASIYERID"].GalvarexDbLong());
            fis.SetDegisenler(fis.DepoId = r["DEPOID"].GalvarexDbLong());
            fis.SetDegisenler(fis.FisToplam = r["FISTOPLAM"].GalvarexDbDecimal());
            fis.SetDegisenler(fis.IskToplam = r["ISKTOPLAM"].GalvarexDbDecimal());
            fis.SetDegisenler(fis.Tutar = r["TUTAR"].GalvarexDbDecimal());
            fis.SetDegisenler(fis.Kdv = r["KDV"].GalvarexDbDecimal());
            fis.SetDegisenler(fis.FaturaTutari = r["FATURATUTARI"].GalvarexDbDecimal());
            fis.SetDegisenler(fis.CariFisId = r["CARIFISID"].GalvarexDbLong());
            fis.SetDegisenler(fis.CariHareketId = r["CARIHAREKETID"].GalvarexDbLong());
            return fis;
        }

        /// <summary>
        /// Saves the header: an Id of a stored invoice is updated, any other gets a new, not
        /// cancelled row (its FISNO kept when free within firm, year, branch and type, else the
        /// next one). The caller's header is returned with its Id and FisNo; a database error comes
        /// back in SonucAciklama.
        /// </summary>
        public FtrFisCL Kayit(FtrFisCL pFis, ServisIstek paramIstek)
        {
            FtrFisCL fis = pFis;
            bool kayitVarmi = pFis.Id > 0 && OkuId(pFis.Id, paramIstek.KurumKod).KayitVarmi;
            object fisNo = KayitIslem.Kaydet(fis, kayitVarmi, "FTR_FIS", GalvarexIdIslemTuru.OtomatikArttir,
                new List<GalvarexColumn>
                {
                    new GalvarexColumn { ColAd = "FIRMAID", ColValue = fis.FirmaId },
                    new GalvarexColumn { ColAd = "ISLEMYILI", ColValue = fis.IslemYili },
                    new GalvarexColumn { ColAd = "FTRSUBEID", ColValue = fis.SubeId },
                    new GalvarexColumn { ColAd = "ISLEMTURU", ColValue = fis.IslemTuru },
                    new GalvarexColumn { ColAd = "FISNO", ColValue = fis.FisNo }
                },
                new List<GalvarexColumn> { new GalvarexColumn { ColAd = "FATURAIPTAL", ColValue = 0 } }, paramIstek, "FtrFisCI");
            if (fisNo != null) fis.SetDegisenler(fis.FisNo = fisNo.GalvarexLong());
            return fis;
        }
    }
}
