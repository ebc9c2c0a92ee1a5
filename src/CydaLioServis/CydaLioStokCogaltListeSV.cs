/*
 * Supports the stock copy screen. SabitYukleme loads the firm's unit table, the caller's branch
 * permission table and the stock card being copied, and StokKartKayit validates and saves the new
 * card. Validation runs in order (name, main unit, distinct units, unique reference code), and the
 * first failure returns IslemSonuc true with a message before anything is written. A failed save
 * reported by StokKartCI.Kayit through SonucAciklama is passed back the same way.
 */
using CydaLio.Lib.CInterface;
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.CIslem;
using GalvarexDestek.WS.Vt;
using CydaLio.Lib.CLib;
using CydaLio.WS.CIslem;
using Stok.WS.CIslem;
using System;
using System.Data;

namespace CydaLio.WS.CydaLioServis
{
    // HATA : Aşağıda 'CydaLioStokCogaltListeSV' sınıf adını, 'svc' ve yapılandırma dosyasındaki 'CydaLioStokCogaltListeSV' öğesinin adıyla ilişkilendirilmiş olarak değiştirmek için 'Yeniden Adlandır' komutunu kullanın.
    // NOT: Bu servis hizmeti test sınaması yapmak için WCF Test İstemcisini başlatmak amacıyla İstemci'de CydaLioStokCogaltListeSV.svc'yi de seçin.
    public class CydaLioStokCogaltListeSV : ICydaLioStokCogaltListeSV
    {
        #region Public Metod

        public CydaLioStokCogaltListeType SabitYukleme(CydaLioStokCogaltListeType pType)
        {
            //İşlem sonuc
            CydaLioStokCogaltListeType islem = new CydaLioStokCogaltListeType();

            //0.)İşlem kontrol
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            //1.)Table Birim
            DataTable dt = new DataTable();

            // Tables are added unit table first, branch permission table second, each under
            // whatever name its source method gives it.
            dt = new CydaLioStokBirimCI().BirimTable(pType.FirmaId, pType.ServisKontrol.KurumKod);

            islem.Data.Tables.Add(dt);

            //2.)Table Şube yetki
            dt = new CydaLioYetkilerCI().SubeYetkiTable(pType.FirmaId, pType.ServisKontrol.KullaniciId, pType.ServisKontrol.KurumKod);

            // Branch permissions are filtered by the calling user's ServisKontrol.KullaniciId, not
            // by a field of the stock card.
            islem.Data.Tables.Add(dt);

            //3.)Stok okuma
            islem.StokKartCLib = new StokKartCI().OkuKey(pType.FirmaId,1, pType.StokKodu ,pType.ServisKontrol.KurumKod);

            return islem;
        }

        public CydaLioStokCogaltListeType StokKartKayit(CydaLioStokCogaltListeType pType)
        {
            //Geri dönüş sınıfı
            CydaLioStokCogaltListeType islem = new CydaLioStokCogaltListeType();

            //0.)İşlem kontrol
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            //1.)Boş adi kontrol
            if (ObjeDonustur.GalvarexString(pType.StokKartCLib.Adi).Trim().Length <= 0 ||
                ObjeDonustur.GalvarexString(pType.StokKartCLib.Adi).Trim().Equals(""))
            {
                islem.IslemSonuc = true;
                islem.IslemSonucAciklama = "Stok adı boş geçilemez(CydaLioStokCogaltListeSV)";
                return islem;
            }

            //1.)Birim kontrol
            if (pType.StokKartCLib.Birim1Id <= 0)
            {
                // A main unit id of zero or below counts as missing.
                islem.IslemSonuc = true;
                islem.IslemSonucAciklama = "Stok ana birim boş geçilemez(CydaLioStokCogaltListeSV)";
                return islem;
            }

            //2.)birim 1,2,3 eşleşme
            int birim1 = 0;
            int birim2 = 0;
            int birim3 = 0;

            birim1 = ObjeDonustur.GalvarexInt(pType.StokKartCLib.Birim1Id);
            birim2 = ObjeDonustur.GalvarexInt(pType.StokKartCLib.Birim2Id);
            birim3 = ObjeDonustur.GalvarexInt(pType.StokKartCLib.Birim3Id);

            // Zero means an unused unit slot, so each check runs only for a filled slot. For
            // example, units 4, 0, 0 pass, because 4 differs from 0 and the zero slots are
            // skipped. Units 4, 7, 4 fail at this first check, because birim1 equals birim3.
            if (birim1 > 0)
                if (birim1 == birim2 || birim1 == birim3)
                {
                    islem.IslemSonuc = true;
                    islem.IslemSonucAciklama = "Aynı birimler kullanılamaz(CydaLioStokCogaltListeSV)";
                    return islem;
                }

            if (birim2 > 0)
                if (birim2 == birim1 || birim2 == birim3)
                {
                    islem.IslemSonuc = true;
                    islem.IslemSonucAciklama = "Aynı birimler kullanılamaz(CydaLioStokCogaltListeSV)";
                    return islem;
                }

            if (birim3 > 0)
                if (birim3 == birim1 || birim3 == birim2)
                {
                    islem.IslemSonuc = true;
                    islem.IslemSonucAciklama = "Aynı birimler kullanılamaz(CydaLioStokCogaltListeSV)";
                    return islem;
                }

            //3.)Referans Kodu varsa tek bilgi mi
            string sql = "";

            // Reference code uniqueness is checked only when ReferansKodu still has text after
            // trimming, and only among stock cards of KARTCINSI 1 in the same firm.
            if (pType.StokKartCLib.ReferansKodu.Trim().Length > 0)
            {
                sql = @"SELECT COUNT(0) 
                         FROM STOK_KART
                         WHERE KARTCINSI = 1 
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.StokKartCLib.FirmaId) + @"
                               AND REFERANSKODU =" + SqlVtIslem.SqlKolonEkle(pType.StokKartCLib.ReferansKodu);

                // When an existing card is being saved (Id above 0), its own row is excluded, so
                // keeping its unchanged reference code does not count as a duplicate.
                if (pType.StokKartCLib.Id > 0)
                    sql += "AND ID !=" + SqlVtIslem.SqlKolonEkle(pType.StokKartCLib.Id);

                if (ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar(sql, pType.ServisKontrol.KurumKod)) > 0)
                {
                    islem.IslemSonuc = true;
                    islem.IslemSonucAciklama = "Referans Kodu farklı bir stokta kullanılmış(CydaLioStokCogaltListeSV)";
                    return islem;
                }
            }

            //7.)Kaydet
            islem.StokKartCLib = new StokKartCI().Kayit(pType.StokKartCLib, pType.ServisKontrol);

            // StokKartCI.Kayit reports its own failures in SonucAciklama; non-empty text becomes
            // IslemSonuc true, and either way the card returned is the one Kayit gave back.
            if (islem.StokKartCLib.SonucAciklama.Length > 0)
            {
                islem.IslemSonuc = true;
                islem.IslemSonucAciklama = islem.StokKartCLib.SonucAciklama;
                return islem;
            }

            return islem;
        }
        #endregion
    }
}
