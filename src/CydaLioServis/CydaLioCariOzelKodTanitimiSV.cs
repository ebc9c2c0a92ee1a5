/*
 * Serves a screen that maintains special codes for customer cards, each identified by firm, Tip
 * and a numeric code. Every public method first validates the request with
 * ServisIstekIslemCI.IstekKontrol, then delegates to CydaLioCariOzelKodCI and fills a fresh
 * response object instead of the request. Kayit, Iptal and OzelKodTable attach the current code
 * table for the firm and Tip to the response's Data, so the screen can refresh its grid from one
 * call. KayitKonumlan moves between records by asking the database for a neighbouring code and
 * reading that record.
 */
using System;
using Galvarex.Common;
using System.Transactions;
using GalvarexDestek.Lib;
using GalvarexDestek.Lib.Vt;
using CydaLio.Lib.CInterface;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.WS.CIslem;
using Cari.WS.CIslem;
using Cari.Lib.Common;
using Cari.Lib.CLib;
using Fatura.WS.CIslem;
using Fatura.Lib.CLib;
using Stok.Lib.CLib;
using CydaLio.WS.CIslem;
using Stok.WS.CIslem;

namespace CydaLio.WS.CydaLioServis
{
    /// <summary>
    /// Sistemde genel amaçlı tanımlamaları yapan ekranlar için servisler
    /// </summary>
    public class CydaLioCariOzelKodTanitimiSV : ICydaLioCariOzelTanitimiSV
    {
        /// <summary>
        /// Cari Ozel Tanımlaır Tablosundaki en son kaydedilen kaydın kodu
        /// </summary>
        public CydaLioCariOzelKodTanitimiType SonGrupKodu(CydaLioCariOzelKodTanitimiType pType)
        {
            CydaLioCariOzelKodTanitimiType iObje = new CydaLioCariOzelKodTanitimiType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Only FirmaId and Tip of the request's CariOzelKodCLib are used here.
            iObje.SonGrupKodu = new CydaLioCariOzelKodCI().SonOzelKodu(pType.CariOzelKodCLib.FirmaId, pType.CariOzelKodCLib.Tip, pType.ServisKontrol.KurumKod);
            return iObje;
        }
        /// <summary>
        /// Cari Ozel Tanımlar ekranında grup kaydını açmak için gerekli nesneye gerek duya parametrelerin verilmesi
        /// </summary>
        public CydaLioCariOzelKodTanitimiType OkuKey(CydaLioCariOzelKodTanitimiType pType)
        {
            CydaLioCariOzelKodTanitimiType iObje = new CydaLioCariOzelKodTanitimiType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // The record is looked up by FirmaId, Tip and Kodu from the request, not by its Id.
            iObje.CariOzelKodCLib = new CydaLioCariOzelKodCI().OkuKey(pType.CariOzelKodCLib.FirmaId, pType.CariOzelKodCLib.Tip, pType.CariOzelKodCLib.Kodu, pType.ServisKontrol.KurumKod);
            return iObje;
        }
        /// <summary>
        /// Saves one special code and answers with the refreshed code list for its firm and Tip.
        /// </summary>
        public CydaLioCariOzelKodTanitimiType Kayit(CydaLioCariOzelKodTanitimiType pType)
        {
            CydaLioCariOzelKodTanitimiType iObje = new CydaLioCariOzelKodTanitimiType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // A name that is empty after trimming returns an error before any save, and that
            // response carries no table.
            if (ObjeDonustur.GalvarexString(pType.CariOzelKodCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.CariOzelKodCLib.Adi).Trim().Length.Equals(""))
            {
                iObje.IslemSonuc = true;
                iObje.IslemSonucAciklama = "Adı boş geçilemez(CariGrupTanitimiSV)";
                return iObje;
            }

            // The object returned by the save goes on the response. The table below is still keyed
            // by the request's FirmaId and Tip.
            iObje.CariOzelKodCLib = new CydaLioCariOzelKodCI().Kayit(pType.CariOzelKodCLib, pType.ServisKontrol);

            System.Data.DataTable iDataTable = new CydaLioCariOzelKodCI().OzelKodTable(pType.CariOzelKodCLib.FirmaId, pType.CariOzelKodCLib.Tip, pType.ServisKontrol.KurumKod);
            iObje.Data.Tables.Add(iDataTable);
            return iObje;

        }
        /// <summary>
        /// Cari Ozel Tanimlar ekranındaki kayıdı iptal etmek için gerekli nesneye gerek duyan parametreler
        /// </summary>
        public CydaLioCariOzelKodTanitimiType Iptal(CydaLioCariOzelKodTanitimiType pType)
        {
            CydaLioCariOzelKodTanitimiType iObje = new CydaLioCariOzelKodTanitimiType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // A non-empty string from Iptal is the error text, and an empty one means the cancel
            // succeeded.
            string iIptalSonuc = new CydaLio.WS.CIslem.CydaLioCariOzelKodCI().Iptal(pType.CariOzelKodCLib.Id, pType.ServisKontrol);
            if (iIptalSonuc.Length > 0)
            {
                iObje.IslemSonuc = true;
                iObje.IslemSonucAciklama = iIptalSonuc;
            }
            // The table is attached whether or not the cancel failed, so the screen can redraw in
            // both cases.
            System.Data.DataTable iDataTable = new CydaLioCariOzelKodCI().OzelKodTable(pType.CariOzelKodCLib.FirmaId, pType.CariOzelKodCLib.Tip, pType.ServisKontrol.KurumKod);
            iObje.Data.Tables.Add(iDataTable);
            return iObje;

        }
        /// <summary>
        /// Ekrana ait datanın bir tablo olarak döndürülmesi
        /// </summary>
        public CydaLioCariOzelKodTanitimiType OzelKodTable(CydaLioCariOzelKodTanitimiType pType)
        {
            CydaLioCariOzelKodTanitimiType iObje = new CydaLioCariOzelKodTanitimiType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Both the last code and the full table are filled, so one call serves the screen.
            iObje.SonGrupKodu = new CydaLioCariOzelKodCI().SonOzelKodu(pType.CariOzelKodCLib.FirmaId, pType.CariOzelKodCLib.Tip, pType.ServisKontrol.KurumKod); ;
            System.Data.DataTable iDataTable = new CydaLioCariOzelKodCI().OzelKodTable(pType.CariOzelKodCLib.FirmaId, pType.CariOzelKodCLib.Tip, pType.ServisKontrol.KurumKod);
            iObje.Data.Tables.Add(iDataTable);
            return iObje;
        }
        /// <summary>
        /// Tabloda seçili olan kayıt ya da önceki sonraki vs butonlara göre seçim yapmak 
        /// </summary>
        public CydaLioCariOzelKodTanitimiType KayitKonumlan(string pKomut, CydaLioCariOzelKodTanitimiType pType)
        {
            CydaLioCariOzelKodTanitimiType iObje = new CydaLioCariOzelKodTanitimiType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Only the four commands below set a query. Their conditions exclude each other, so at
            // most one assignment runs.
            string iSqlIslem = "";

            // For the first record, the query asks for the smallest code of the firm and Tip. With
            // codes 3, 7 and 12 it returns 3.
            if (pKomut == "KAYITILK")
            {
                iSqlIslem =
                       @"SELECT MIN(KODU) AS KODU
                         FROM CYDALIO_CARIOZELKOD
                         WHERE ID > 0 
                               AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.CariOzelKodCLib.Tip) + @"
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariOzelKodCLib.FirmaId);
            }

            // The previous record is the largest code below the current Kodu. With codes 3, 7 and
            // 12 and current 7, the query returns 3.
            if (pKomut == "KAYITONCEKI")
            {
                iSqlIslem =
                          @"SELECT MAX(KODU) AS KODU 
                         FROM CYDALIO_CARIOZELKOD 
                         WHERE ID > 0                                
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariOzelKodCLib.FirmaId) + @" 
                               AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.CariOzelKodCLib.Tip) + @"
                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.CariOzelKodCLib.Kodu);
            }

            // The next record is the smallest code above the current Kodu. With the same codes and
            // current 7, it returns 12.
            if (pKomut == "KAYITSONRAKI")
            {
                iSqlIslem =
                           @"SELECT MIN(KODU) AS KODU 
                         FROM CYDALIO_CARIOZELKOD 
                         WHERE ID > 0 
                               AND FIRMAID =" + pType.CariOzelKodCLib.FirmaId.ToString() + @" 
                               AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.CariOzelKodCLib.Tip) + @"
                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.CariOzelKodCLib.Kodu);
            }
            // For the last record, the query asks for the largest code, which is 12 in that
            // example.
            if (pKomut == "KAYITSON")
            {
                iSqlIslem =
                          @"SELECT MAX(KODU) AS KODU
                         FROM CYDALIO_CARIOZELKOD 
                         WHERE ID > 0 
                               AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.CariOzelKodCLib.Tip) + @"
                               AND FIRMAID =" + pType.CariOzelKodCLib.FirmaId.ToString();
            }

            // The chosen code is converted to int and passed to OkuKey with the request's firm and
            // Tip, so the response carries the full record at that code.
            int iKodden = ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar(iSqlIslem, pType.ServisKontrol.KurumKod));
            iObje.CariOzelKodCLib = new CydaLioCariOzelKodCI().OkuKey(pType.CariOzelKodCLib.FirmaId, pType.CariOzelKodCLib.Tip, iKodden, pType.ServisKontrol.KurumKod);
            return iObje;

        }
    }
}
