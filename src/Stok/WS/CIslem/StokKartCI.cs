using System.Collections.Generic;
using System.Data;
using Galvarex.Common;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;
using Stok.Lib.CLib;

namespace Stok.WS.CIslem
{
    /// <summary>Stock cards (STOK_KART) of a firm, each numbered by KODU within its firm and kind.</summary>
    public class StokKartCI
    {
        /// <summary>No row gives an empty card with KayitVarmi false and the reason in SonucAciklama.</summary>
        public StokKartCL OkuId(long pId, string pKurumKodu)
        {
            StokKartCL kart = new StokKartCL();
            DataRow r = KayitIslem.Oku(kart, "STOK_KART", pId, pKurumKodu, "Stok kart tanımlı değil(StokKartCI)");
            if (r == null) return kart;
            kart.SetDegisenler(kart.FirmaId = r["FIRMAID"].GalvarexDbLong());
            kart.SetDegisenler(kart.KartCinsi = r["KARTCINSI"].GalvarexDbInt());
            kart.SetDegisenler(kart.Kodu = r["KODU"].GalvarexDbLong());
            kart.SetDegisenler(kart.Adi = r["ADI"].GalvarexDbString());
            kart.SetDegisenler(kart.ReferansKodu = r["REFERANSKODU"].GalvarexDbString());
            kart.SetDegisenler(kart.StokParaCinsi = r["STOKPARACINSI"].GalvarexDbString());
            kart.SetDegisenler(kart.Birim1Id = r["BIRIM1ID"].GalvarexDbLong());
            kart.SetDegisenler(kart.Birim2Id = r["BIRIM2ID"].GalvarexDbLong());
            kart.SetDegisenler(kart.Birim3Id = r["BIRIM3ID"].GalvarexDbLong());
            kart.SetDegisenler(kart.Birim2Orani = r["BIRIM2ORANI"].GalvarexDbDecimal());
            kart.SetDegisenler(kart.Birim3Orani = r["BIRIM3ORANI"].GalvarexDbDecimal());
            kart.SetDegisenler(kart.SatisKdvId = r["SATISKDVID"].GalvarexDbInt());
            kart.SetDegisenler(kart.AlisKdvId = r["ALISKDVID"].GalvarexDbInt());
            kart.SetDegisenler(kart.OzelKod1Id = r["OZELKOD1ID"].GalvarexDbLong());
            kart.SetDegisenler(kart.OzelKod2Id = r["OZELKOD2ID"].GalvarexDbLong());
            kart.SetDegisenler(kart.Barkod1 = r["BARKOD1"].GalvarexDbString());
            kart.SetDegisenler(kart.Barkod2 = r["BARKOD2"].GalvarexDbString());
            kart.SetDegisenler(kart.Barkod3 = r["BARKOD3"].GalvarexDbString());
            kart.SetDegisenler(kart.Barkod1Turu = r["BARKOD1TURU"].GalvarexDbInt());
            kart.SetDegisenler(kart.Barkod2Turu = r["BARKOD2TURU"].GalvarexDbInt());
            kart.SetDegisenler(kart.Barkod3Turu = r["BARKOD3TURU"].GalvarexDbInt());
            kart.SetDegisenler(kart.Barkod1BirimGrubu = r["BARKOD1BIRIMGRUBU"].GalvarexDbInt());
            kart.SetDegisenler(kart.Barkod2BirimGrubu = r["BARKOD2BIRIMGRUBU"].GalvarexDbInt());
            kart.SetDegisenler(kart.Barkod3BirimGrubu = r["BARKOD3BIRIMGRUBU"].GalvarexDbInt());
            kart.SetDegisenler(kart.Barkod1FiyatGrubu = r["BARKOD1FIYATGRUBU"].GalvarexDbInt());
            kart.SetDegisenler(kart.Barkod2FiyatGrubu = r["BARKOD2FIYATGRUBU"].GalvarexDbInt());
            kart.SetDegisenler(kart.Barkod3FiyatGrubu = r["BARKOD3FIYATGRUBU"].GalvarexDbInt());
            return kart;
        }

        /// <summary>The card of the firm and kind with this code; none gives an empty card with KayitVarmi false.</summary>
        public StokKartCL OkuKey(long pFirmaId, int pKartCinsi, long pKodu, string pKurumKodu)
        {
            var prms = StokKayit.Prm(":firma", pFirmaId);
            prms.Add(new OracleParameter(":cinsi", pKartCinsi));
            prms.Add(new OracleParameter(":kodu", pKodu));
            long id = VtIslem.ExecuteScalar("SELECT MIN(ID) FROM STOK_KART WHERE ID > 0 AND FIRMAID = :firma AND KARTCINSI = :cinsi AND KODU = :kodu",
                prms, pKurumKodu).GalvarexLong();
            return id > 0 ? OkuId(id, pKurumKodu) : new StokKartCL();
        }

        /// <summary>Whether another card of the firm (not pStokKartId) carries this barcode as its barcode 1, 2 or 3.</summary>
        public bool StokBarkodVarMi(long pFirmaId, long pStokKartId, string pBarkod, string pKurumKodu)
        {
            var prms = StokKayit.Prm(":firma", pFirmaId);
            prms.Add(new OracleParameter(":id", pStokKartId));
            prms.Add(new OracleParameter(":barkod", pBarkod));
            return VtIslem.ExecuteScalar("SELECT COUNT(*) FROM STOK_KART WHERE FIRMAID = :firma AND ID <> :id AND :barkod IN (BARKOD1, BARKOD2, BARKOD3)",
                prms, pKurumKodu).GalvarexLong() > 0;
        }

        /// <summary>
        /// Saves the card: an Id of a stored card is updated, any other gets a new row (its code kept
        /// when free within the firm and kind, else the next one). The caller's card is returned with
        /// its Id and code; a database error comes back in SonucAciklama.
        /// </summary>
        public StokKartCL Kayit(StokKartCL pKart, ServisIstek paramIstek)
        {
            string pKurumKodu = paramIstek.KurumKod;
            bool kayitVarmi = pKart.Id > 0 && OkuId(pKart.Id, pKurumKodu).KayitVarmi;
            StokKartCL kart = pKart;
            object kodu = KayitIslem.Kaydet(kart, kayitVarmi, "STOK_KART", GalvarexIdIslemTuru.OtomatikArttir,
                new List<GalvarexColumn> { StokKayit.Kolon("FIRMAID", kart.FirmaId), StokKayit.Kolon("KARTCINSI", kart.KartCinsi), StokKayit.Kolon("KODU", kart.Kodu) },
                new List<GalvarexColumn>(), paramIstek, "StokKartCI");
            if (kodu != null) kart.SetDegisenler(kart.Kodu = kodu.GalvarexLong());
            return kart;
        }

        /// <summary>Deletes the card: "" when done, else why not (e.g. the card is still in use).</summary>
        public string Iptal(long pId, ServisIstek paramIstek)
        {
            try
            {
                VtIslem.ExecuteNonQuery("DELETE FROM STOK_KART WHERE ID > 0 AND ID = :id", StokKayit.Prm(":id", pId), paramIstek.KurumKod);
            }
            catch (OracleException ex)
            {
                return "İptal edilemiyor(StokKartCI)" + ex.Message;
            }
            return "";
        }

        /// <summary>All stock cards of the firm (V_STOKKART) in code order, as table "STOKKART".</summary>
        public DataTable StokKartTable(long pFirmaId, string pKurumKodu)
        {
            DataTable dt = VtIslem.Oku("SELECT * FROM V_STOKKART WHERE FIRMAID = :firma ORDER BY KODU", StokKayit.Prm(":firma", pFirmaId), pKurumKodu);
            dt.TableName = "STOKKART";
            return dt;
        }
    }
}
