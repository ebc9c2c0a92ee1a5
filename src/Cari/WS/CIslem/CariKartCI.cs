using System.Collections.Generic;
using System.Data;
using Cari.Lib.CLib;
using Galvarex.Common;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;

namespace Cari.WS.CIslem
{
    /// <summary>
    /// Account cards (CARI_KART) of a firm: customers (KARTCINSI 1) and sales reps (KARTCINSI 2),
    /// each numbered by KODU within its firm and kind.
    /// </summary>
    public class CariKartCI
    {
        private static List<OracleParameter> Prm(string ad, object deger) => new List<OracleParameter> { new OracleParameter(ad, deger) };

        /// <summary>No row gives an empty card with KayitVarmi false and the reason in SonucAciklama.</summary>
        public CariKartCL OkuId(long pId, string pKurumKodu)
        {
            CariKartCL kart = new CariKartCL();
            DataRow r = KayitIslem.Oku(kart, "CARI_KART", pId, pKurumKodu, "Cari kart tanımlı değil(CariKartCI)");
            if (r == null) return kart;
            kart.SetDegisenler(kart.FirmaId = r["FIRMAID"].GalvarexDbLong());
            kart.SetDegisenler(kart.KartCinsi = r["KARTCINSI"].GalvarexDbInt());
            kart.SetDegisenler(kart.CariTuru = r["CARITURU"].GalvarexDbInt());
            kart.SetDegisenler(kart.Kodu = r["KODU"].GalvarexDbLong());
            kart.SetDegisenler(kart.Unvani = r["UNVANI"].GalvarexDbString());
            kart.SetDegisenler(kart.PasifMi = r["PASIFMI"].GalvarexDbInt());
            kart.SetDegisenler(kart.CariAlisIskonto = r["CARIALISISKONTO"].GalvarexDbDecimal());
            kart.SetDegisenler(kart.CariSatisIskonto = r["CARISATISISKONTO"].GalvarexDbDecimal());
            kart.SetDegisenler(kart.ReferansKodu = r["REFERANSKODU"].GalvarexDbString());
            kart.SetDegisenler(kart.OzelKod1Id = r["OZELKOD1ID"].GalvarexDbLong());
            kart.SetDegisenler(kart.OzelKod2Id = r["OZELKOD2ID"].GalvarexDbLong());
            kart.SetDegisenler(kart.OzelKod3Id = r["OZELKOD3ID"].GalvarexDbLong());
            return kart;
        }

        /// <summary>The card of the firm and kind with this code; none gives an empty card with KayitVarmi false.</summary>
        public CariKartCL OkuKey(long pFirmaId, int pKartCinsi, long pKodu, string pKurumKodu)
        {
            var prms = Prm(":firma", pFirmaId);
            prms.Add(new OracleParameter(":cinsi", pKartCinsi));
            prms.Add(new OracleParameter(":kodu", pKodu));
            long id = VtIslem.ExecuteScalar("SELECT MIN(ID) FROM CARI_KART WHERE ID > 0 AND FIRMAID = :firma AND KARTCINSI = :cinsi AND KODU = :kodu",
                prms, pKurumKodu).GalvarexLong();
            return id > 0 ? OkuId(id, pKurumKodu) : new CariKartCL();
        }

        /// <summary>The next free code of the firm and kind (the highest plus one), used as the new card's code.</summary>
        public long SonCariKodu(long pFirmaId, int pKartCinsi, string pKurumKodu)
        {
            var prms = Prm(":firma", pFirmaId);
            prms.Add(new OracleParameter(":cinsi", pKartCinsi));
            return VtIslem.ExecuteScalar("SELECT COALESCE(MAX(KODU), 0) + 1 FROM CARI_KART WHERE ID > 0 AND FIRMAID = :firma AND KARTCINSI = :cinsi",
                prms, pKurumKodu).GalvarexLong();
        }

        /// <summary>
        /// Saves the card: an Id of a stored card is updated (its code kept when none is given), any
        /// other gets a new row (its code kept when free within the firm and kind, else the next one).
        /// The caller's card is returned with its Id and code; a database error comes back in SonucAciklama.
        /// </summary>
        public CariKartCL Kayit(CariKartCL pKart, ServisIstek paramIstek)
        {
            string pKurumKodu = paramIstek.KurumKod;
            bool kayitVarmi = pKart.Id > 0 && OkuId(pKart.Id, pKurumKodu).KayitVarmi;
            CariKartCL kart = pKart;
            kart.SetDegisenler(kart.LinkId = paramIstek.LinkNo);
            kart.SetDegisenler(kart.SonKayitKullaniciId = paramIstek.KullaniciId);
            kart.SetDegisenler(kart.SonKayitTarihi = paramIstek.SistemTarih.GalvarexDate());
            kart.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            kart.SetDegisenlerKaldir("ILKKAYITTARIHI");
            if (kayitVarmi && kart.Kodu == 0) kart.SetDegisenlerKaldir("KODU");
            try
            {
                if (!kayitVarmi)
                {
                    GalvarexIdReturn idReturn = VtIslem.VtGalvarexId("CARI_KART", new GalvarexColumn { ColAd = "ID", ColValue = 0 }, GalvarexIdIslemTuru.OtomatikArttir,
                        new List<GalvarexColumn>
                        {
                            new GalvarexColumn { ColAd = "FIRMAID", ColValue = kart.FirmaId },
                            new GalvarexColumn { ColAd = "KARTCINSI", ColValue = kart.KartCinsi },
                            new GalvarexColumn { ColAd = "KODU", ColValue = kart.Kodu }
                        },
                        new List<GalvarexColumn>
                        {
                            new GalvarexColumn { ColAd = "UNVANI", ColValue = kart.Unvani },
                            new GalvarexColumn { ColAd = "PASIFMI", ColValue = kart.PasifMi },
                            new GalvarexColumn { ColAd = "ILKKAYITKULLANICIID", ColValue = paramIstek.KullaniciId },
                            new GalvarexColumn { ColAd = "ILKKAYITTARIHI", ColValue = paramIstek.SistemTarih }
                        }, pKurumKodu);
                    kart.SetDegisenler(kart.Id = idReturn.PkValue);
                    kart.SetDegisenler(kart.Kodu = idReturn.UiValue.GalvarexLong());
                }
                VtIslem.ExecuteNonQuery(kart.GetUpdate(), pKurumKodu);
            }
            catch (OracleException ex)
            {
                kart.SonucAciklama = "Kayıt edilemiyor(CariKartCI)" + ex.Message;
            }
            return kart;
        }

        /// <summary>Deletes the card: "" when done, else why not (e.g. the card is still in use).</summary>
        public string Iptal(long pId, ServisIstek paramIstek)
        {
            try
            {
                VtIslem.ExecuteNonQuery("DELETE FROM CARI_KART WHERE ID > 0 AND ID = :id", Prm(":id", pId), paramIstek.KurumKod);
            }
            catch (OracleException ex)
            {
                return "İptal edilemiyor(CariKartCI)" + ex.Message;
            }
            return "";
        }

        /// <summary>All account cards of the firm (V_CARIKART), under the name the client reads.</summary>
        public DataTable CariGlobalTable(long pFirmaId, string pKurumKodu)
        {
            DataTable dt = VtIslem.Oku("SELECT * FROM V_CARIKART WHERE FIRMAID = :firma", Prm(":firma", pFirmaId), pKurumKodu);
            dt.TableName = "CARIGLOBALTABLE";
            return dt;
        }
    }
}
