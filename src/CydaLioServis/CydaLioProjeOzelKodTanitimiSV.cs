/*
 * Backs the project special-code definition screen, where a code is identified by firm, TIP, TUR
 * and an integer KODU. Every method checks the request with ServisIstekIslemCI.IstekKontrol, then
 * hands reads, saves and cancellations to CydaLioProjeOzelKodCI. Several methods also return the
 * full code table for the request's firm, TIP and TUR in islem.Data, so the screen's list is
 * refreshed in the same round trip. KayitKonumlan moves between codes by querying the neighbouring
 * KODU and then loading that code by key.
 */
using CydaLio.Lib.CInterface;
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.CIslem;
using GalvarexDestek.WS.Vt;
using CydaLio.WS.CIslem;
using System;
using System.Data;

namespace CydaLio.WS.CydaLioServis
{
    // HATA : Aşağıda 'CydaLioProjeOzelKodTanitimiSV' sınıf adını, 'svc' ve yapılandırma dosyasındaki 'CydaLioProjeOzelKodTanitimiSV' öğesinin adıyla ilişkilendirilmiş olarak değiştirmek için 'Yeniden Adlandır' komutunu kullanın.
    // NOT: Bu servis hizmeti test sınaması yapmak için WCF Test İstemcisini başlatmak amacıyla İstemci'de CydaLioProjeOzelKodTanitimiSV.svc'yi de seçin.
    public class CydaLioProjeOzelKodTanitimiSV : ICydaLioProjeOzelKodTanitimiSV
    {
        #region Public Metod---
        /// <summary>
        /// Returns only the firm's CydaLioParametre record, read by FirmaId; no table is added.
        /// </summary>
        public CydaLioProjeOzelKodTanitimiType SabitYukleme(CydaLioProjeOzelKodTanitimiType pType)
        {
            //İşlem sonuc
            CydaLioProjeOzelKodTanitimiType islem = new CydaLioProjeOzelKodTanitimiType();

            //0.)İşlem kontrol
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            //1.)Parametre OKU
            islem.CydaLioParametreCLib = new CydaLioParametreCI().OkuId(pType.FirmaId, pType.ServisKontrol.KurumKod);

            return islem;
        }

        /// <summary>
        /// Returns the value SonOzelKodu gives for the firm, TIP and TUR, together with the code
        /// table for the same three keys; ProjeOzelKodTable below makes the same two calls.
        /// </summary>
        public CydaLioProjeOzelKodTanitimiType SonGrupKodu(CydaLioProjeOzelKodTanitimiType pType)
        {

            //Geri dönüş tipi
            CydaLioProjeOzelKodTanitimiType islem = new CydaLioProjeOzelKodTanitimiType();

            //0.)İşlem kontrol
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            //1.)Son grup kodu
            islem.SonGrupKodu = new CydaLioProjeOzelKodCI().SonOzelKodu(pType.ProjeOzelKodCLib.FirmaId, pType.ProjeOzelKodCLib.Tip, pType.ProjeOzelKodCLib.Tur, pType.ServisKontrol.KurumKod);

            //2.)Son table
            DataTable dt = new CydaLioProjeOzelKodCI().ProjeOzelKodTable(pType.ProjeOzelKodCLib.FirmaId,
                pType.ProjeOzelKodCLib.Tip, pType.ProjeOzelKodCLib.Tur, pType.ServisKontrol.KurumKod);
            // SonGrupKodu is returned as a field, and the table is the only one in islem.Data.
            islem.Data.Tables.Add(dt);

            return islem;
        }

        /// <summary>
        /// Looks up a code by its key (firm, TIP, TUR and the requested Kodu) and returns it
        /// without a table; KayitKonumlan ends with the same call.
        /// </summary>
        public CydaLioProjeOzelKodTanitimiType OkuKey(CydaLioProjeOzelKodTanitimiType pType)
        {
            //Geri dönüş tipi
            CydaLioProjeOzelKodTanitimiType islem = new CydaLioProjeOzelKodTanitimiType();

            //0.)İşlem kontrol
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);


            //1.)Oku

            islem.ProjeOzelKodCLib = new CydaLioProjeOzelKodCI().OkuKey(
                pType.ProjeOzelKodCLib.FirmaId, pType.ProjeOzelKodCLib.Tip, pType.ProjeOzelKodCLib.Tur, pType.ProjeOzelKodCLib.Kodu,
                pType.ServisKontrol.KurumKod);

            return islem;
        }

        /// <summary>
        /// Reads the code by Id, but builds the table from the firm, TIP and TUR sent in the
        /// request, not from the record just read, so the caller must send those values along with
        /// Id.
        /// </summary>
        public CydaLioProjeOzelKodTanitimiType OkuId(CydaLioProjeOzelKodTanitimiType pType)
        {
            //Geri dönüş tipi
            CydaLioProjeOzelKodTanitimiType islem = new CydaLioProjeOzelKodTanitimiType();

            //0.)İşlem kontrol
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            //1.)Oku
            islem.ProjeOzelKodCLib = new CydaLioProjeOzelKodCI().OkuId( 
                pType.ProjeOzelKodCLib.Id, pType.ServisKontrol.KurumKod);

            //2.)Tanıtım Table
            DataTable dt = new CydaLioProjeOzelKodCI().ProjeOzelKodTable(pType.ProjeOzelKodCLib.FirmaId,
                pType.ProjeOzelKodCLib.Tip, pType.ProjeOzelKodCLib.Tur, pType.ServisKontrol.KurumKod);
            islem.Data.Tables.Add(dt);

            return islem;
        }

        /// <summary>
        /// Saves the code through CydaLioProjeOzelKodCI.Kayit and returns the saved object with the
        /// refreshed table.
        /// </summary>
        public CydaLioProjeOzelKodTanitimiType Kayit(CydaLioProjeOzelKodTanitimiType pType)
        {
            //Geri dönüş sınıfı
            CydaLioProjeOzelKodTanitimiType islem = new CydaLioProjeOzelKodTanitimiType();

            //0.)İşlem kontrol
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            //1.)Boş adi kontrol
            if (ObjeDonustur.GalvarexString(pType.ProjeOzelKodCLib.Adi).Trim().Length <= 0 ||
                ObjeDonustur.GalvarexString(pType.ProjeOzelKodCLib.Adi).Trim().Equals(""))
            {
                // Adi is trimmed before the check, so an Adi of only spaces counts as empty and
                // nothing is saved.
                islem.IslemSonuc = true;
                islem.IslemSonucAciklama = "Adı boş geçilemez(CariGrupTanitimiSV)";
                return islem;
            }

            //2.)Kaydet
            islem.ProjeOzelKodCLib = new CydaLioProjeOzelKodCI().Kayit(pType.ProjeOzelKodCLib, pType.ServisKontrol);

            //3.)Tanıtım Table
            DataTable dt = new CydaLioProjeOzelKodCI().ProjeOzelKodTable(pType.ProjeOzelKodCLib.FirmaId, pType.ProjeOzelKodCLib.Tip, pType.ProjeOzelKodCLib.Tur,
                pType.ServisKontrol.KurumKod);
            // The table is read after the save, so a newly saved code already appears in it; its
            // keys come from the request object rather than the returned one.
            islem.Data.Tables.Add(dt);

            return islem;
        }

        public CydaLioProjeOzelKodTanitimiType Iptal(CydaLioProjeOzelKodTanitimiType pType)
        {
            //Geri dönüş sınıfı
            CydaLioProjeOzelKodTanitimiType islem = new CydaLioProjeOzelKodTanitimiType();

            //0.)İşlem kontrol
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            //1.)İptal
            string sonuc = new CydaLioProjeOzelKodCI().Iptal(pType.ProjeOzelKodCLib.Id, pType.ServisKontrol);
            // A non-empty string from CydaLioProjeOzelKodCI.Iptal becomes the failure message, but
            // the method still goes on to return the refreshed table, so the caller gets the
            // current rows whether or not the cancel succeeded.
            if (sonuc.Length > 0)
            {
                islem.IslemSonuc = true;
                islem.IslemSonucAciklama = sonuc;
            }

            //2.)Tanıtım Table
            DataTable dt = new CydaLioProjeOzelKodCI().ProjeOzelKodTable(pType.ProjeOzelKodCLib.FirmaId, pType.ProjeOzelKodCLib.Tip, pType.ProjeOzelKodCLib.Tur,
                pType.ServisKontrol.KurumKod);
            islem.Data.Tables.Add(dt);

            return islem;
        }

        public CydaLioProjeOzelKodTanitimiType ProjeOzelKodTable(CydaLioProjeOzelKodTanitimiType pType)
        {
            //Geri dönüş sınıfı
            CydaLioProjeOzelKodTanitimiType islem = new CydaLioProjeOzelKodTanitimiType();

            //0.)İşlem kontrol
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            //1.)Son grup kodu
            islem.SonGrupKodu = new CydaLioProjeOzelKodCI().SonOzelKodu(pType.ProjeOzelKodCLib.FirmaId, pType.ProjeOzelKodCLib.Tip, pType.ProjeOzelKodCLib.Tur, 
                pType.ServisKontrol.KurumKod);

            //2.)Son table
            DataTable dt = new CydaLioProjeOzelKodCI().ProjeOzelKodTable(pType.ProjeOzelKodCLib.FirmaId,
                pType.ProjeOzelKodCLib.Tip, pType.ProjeOzelKodCLib.Tur, pType.ServisKontrol.KurumKod);
            islem.Data.Tables.Add(dt);

            return islem;
        }

        /// <summary>
        /// Turns a navigation command into a KODU within the request's firm, TIP and TUR, then
        /// loads that code with OkuKey. KAYITILK and KAYITSON take MIN and MAX over all codes,
        /// while KAYITONCEKI and KAYITSONRAKI take the nearest KODU below or above the current one.
        /// For example, with codes 3, 5 and 9 and a current KODU of 5, ILK gives 3, ONCEKI 3,
        /// SONRAKI 9 and SON 9.
        /// </summary>
        public CydaLioProjeOzelKodTanitimiType KayitKonumlan(string pKomut, CydaLioProjeOzelKodTanitimiType pType)
        {
            //Geri dönüş sınıfı
            CydaLioProjeOzelKodTanitimiType islem = new CydaLioProjeOzelKodTanitimiType();

            //0.)İşlem kontrol
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            //1.)İslem
            string sql = "";

            // The four commands are compared exactly, including case, and each if sets sql on its
            // own.
            if (pKomut == "KAYITILK")
                sql = @"SELECT MIN(KODU) AS KODU 
                         FROM CYDALIO_PROJEOZELKOD
                         WHERE ID > 0 
                               AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.ProjeOzelKodCLib.Tip) + @"
                               AND TUR =" + SqlVtIslem.SqlKolonEkle(pType.ProjeOzelKodCLib.Tur) + @"
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.ProjeOzelKodCLib.FirmaId);

            if (pKomut == "KAYITONCEKI")
                sql = @"SELECT MAX(KODU) AS KODU 
                         FROM CYDALIO_PROJEOZELKOD 
                         WHERE ID > 0                                
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.ProjeOzelKodCLib.FirmaId) + @" 
                               AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.ProjeOzelKodCLib.Tip) + @"
                               AND TUR =" + SqlVtIslem.SqlKolonEkle(pType.ProjeOzelKodCLib.Tur) + @"
                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.ProjeOzelKodCLib.Kodu);


            if (pKomut == "KAYITSONRAKI")
                sql = @"SELECT MIN(KODU) AS KODU
                         FROM CYDALIO_PROJEOZELKOD 
                         WHERE ID > 0 
                               AND FIRMAID =" + pType.ProjeOzelKodCLib.FirmaId + @" 
                               AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.ProjeOzelKodCLib.Tip) + @"
                               AND TUR =" + SqlVtIslem.SqlKolonEkle(pType.ProjeOzelKodCLib.Tur) + @"
                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.ProjeOzelKodCLib.Kodu);

            if (pKomut == "KAYITSON")
                sql = @"SELECT MAX(KODU) AS KODU
                         FROM CYDALIO_PROJEOZELKOD 
                         WHERE ID > 0 
                               AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.ProjeOzelKodCLib.Tip) + @"
                               AND TUR =" + SqlVtIslem.SqlKolonEkle(pType.ProjeOzelKodCLib.Tur) + @"
                               AND FIRMAID =" + pType.ProjeOzelKodCLib.FirmaId;

            //2.)Bilgi getir
            int kodu = ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar(sql, pType.ServisKontrol.KurumKod));

            //3.)Okuma
            islem.ProjeOzelKodCLib = new CydaLioProjeOzelKodCI().OkuKey(
                pType.ProjeOzelKodCLib.FirmaId,
                pType.ProjeOzelKodCLib.Tip,
                pType.ProjeOzelKodCLib.Tur,
                kodu,
                pType.ServisKontrol.KurumKod);

            return islem;
        }
        #endregion
    }
}
