/*
 * Serves the cari hesap donemi definition screen for one firm. It can list the firm's records,
 * give the last code, read one record by firm and code, save, cancel, and step between records by
 * KODU. Each method checks the request with ServisIstekIslemCI.IstekKontrol, leaves storage to
 * CydaLioCariHesapDonemiCI and fills a new result object. Kayit and Iptal also reload the firm's
 * table, so the caller's list matches the database after the change. No method here opens a
 * transaction scope, so each CI call stands on its own.
 */
namespace CydaLio.WS.CydaLioServis
{
    using System;
    using System.Data;
    using System.Transactions;
    using Galvarex.Common;
    using GalvarexDestek.Lib.Vt;
    using GalvarexDestek.WS.Vt;
    using Oracle.DataAccess.Client;
    using LinaDestek.WS.Enum;
    using GalvarexDestek.WS.CIslem;
    using LinaDestek.WS.Db;
    using CydaLio.WS.Db;
    using CydaLio.WS.CIslem;
    using CydaLio.Lib.CLib;
    using CydaLio.Lib.CInterface;
    using Fatura.Lib.CLib;
    using Fatura.WS.CDataBase;
    using Fatura.WS.CIslem;
    using Stok.Lib.CLib;
    using Stok.WS.CDataBase;
    using Stok.WS.CIslem;
    using ServErisim = CydaLio.WS.CydaLioServis.CydaLioServisErisim;
    using LinaDestek.WS.CType;

    public class CydaLioCariHesapDonemiTanitimiSV : ICydaLioCariHesapDonemiTanitimiSV
    {
        public CydaLioCariHesapDonemiTanitimiType SabitYukleme(CydaLioCariHesapDonemiTanitimiType pType)
        {
            CydaLioCariHesapDonemiTanitimiType rType = new CydaLioCariHesapDonemiTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            DataTable cariHesapDonemiTable = new CydaLioCariHesapDonemiCI().CariHesapDonemiTable(pType.CariHesapDonemiCLib.FirmaId, pType.ServisKontrol.KurumKod);
            rType.Data.Tables.Add(cariHesapDonemiTable);
            return rType;
        }

        /// <summary>
        /// Only the value from SonCariHesapDonemiKodu is returned. How it is derived is decided
        /// inside CydaLioCariHesapDonemiCI.
        /// </summary>
        public CydaLioCariHesapDonemiTanitimiType SonCariHesapDonemiKodu(CydaLioCariHesapDonemiTanitimiType pType)
        {
            CydaLioCariHesapDonemiTanitimiType rType = new CydaLioCariHesapDonemiTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            rType.SonCariHesapDonemiKodu = new CydaLioCariHesapDonemiCI().SonCariHesapDonemiKodu(pType.CariHesapDonemiCLib.FirmaId, pType.ServisKontrol.KurumKod);
            return rType;
        }

        public CydaLioCariHesapDonemiTanitimiType OkuKey(CydaLioCariHesapDonemiTanitimiType pType)
        {
            CydaLioCariHesapDonemiTanitimiType rType = new CydaLioCariHesapDonemiTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            rType.CariHesapDonemiCLib = new CydaLioCariHesapDonemiCI().OkuKey(pType.CariHesapDonemiCLib.FirmaId, pType.CariHesapDonemiCLib.Kodu, pType.ServisKontrol.KurumKod);
            return rType;
        }

        /// <summary>
        /// A name that is null, empty or only whitespace is rejected before anything is written. On
        /// success the result carries the object returned by the CI save, not the request's copy.
        /// </summary>
        public CydaLioCariHesapDonemiTanitimiType Kayit(CydaLioCariHesapDonemiTanitimiType pType)
        {
            CydaLioCariHesapDonemiTanitimiType rType = new CydaLioCariHesapDonemiTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            if (ObjeDonustur.GalvarexString(pType.CariHesapDonemiCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.CariHesapDonemiCLib.Adi).Trim().Equals(""))
            {
                rType.IslemSonuc = true;
                rType.IslemSonucAciklama = "Adı boş geçilemez(CydaLioCariHesapDonemiTanitimiSV)";
                return rType;
            }
            rType.CariHesapDonemiCLib = new CydaLioCariHesapDonemiCI().Kayit(pType.CariHesapDonemiCLib, pType.ServisKontrol);
            // The reload uses the request's FirmaId rather than the saved object's.
            DataTable cariHesapDonemiTable = new CydaLioCariHesapDonemiCI().CariHesapDonemiTable(pType.CariHesapDonemiCLib.FirmaId, pType.ServisKontrol.KurumKod);
            rType.Data.Tables.Add(cariHesapDonemiTable);
            return rType;
        }

        /// <summary>
        /// Unlike Kayit, a failure here does not return early. The error text is set, the firm's
        /// table is still reloaded, and the client gets the current list either way.
        /// </summary>
        public CydaLioCariHesapDonemiTanitimiType Iptal(CydaLioCariHesapDonemiTanitimiType pType)
        {
            CydaLioCariHesapDonemiTanitimiType rType = new CydaLioCariHesapDonemiTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string sonucStr = new CydaLioCariHesapDonemiCI().Iptal(pType.CariHesapDonemiCLib.Id, pType.ServisKontrol);
            if (sonucStr.Length > 0)
            {
                rType.IslemSonuc = true;
                rType.IslemSonucAciklama = sonucStr;
            }
            DataTable cariHesapDonemiTable = new CydaLioCariHesapDonemiCI().CariHesapDonemiTable(pType.CariHesapDonemiCLib.FirmaId, pType.ServisKontrol.KurumKod);
            rType.Data.Tables.Add(cariHesapDonemiTable);
            return rType;
        }

        /// <summary>
        /// Only the four commands KAYITILK, KAYITONCEKI, KAYITSONRAKI and KAYITSON build a query.
        /// Each one selects a single KODU within the request's firm.
        /// </summary>
        public CydaLioCariHesapDonemiTanitimiType KayitKonumlan(string pKomut, CydaLioCariHesapDonemiTanitimiType pType)
        {
            CydaLioCariHesapDonemiTanitimiType rType = new CydaLioCariHesapDonemiTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string vTabAdi = "CYDALIO_CARIHESAPDONEMI";
            string vSelectKomut = "";
            if (pKomut == "KAYITILK")
            {
                // Every navigation query skips rows whose ID is not above zero.
                vSelectKomut = @"SELECT MIN(KODU) AS KODU
                         FROM " + vTabAdi + @"
                         WHERE ID > 0 
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariHesapDonemiCLib.FirmaId);
            }
            // Previous and next are measured from the request's current Kodu. For example, with
            // codes 1, 3 and 7 and current code 3, KAYITONCEKI takes MAX below 3, giving 1, while
            // KAYITSONRAKI takes MIN above 3, giving 7.
            if (pKomut == "KAYITONCEKI")
            {
                vSelectKomut = @"SELECT MAX(KODU) AS KODU
                         FROM " + vTabAdi + @" 
                         WHERE ID > 0                                
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariHesapDonemiCLib.FirmaId) + @" 
                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.CariHesapDonemiCLib.Kodu);
            }
            if (pKomut == "KAYITSONRAKI")
            {
                vSelectKomut = @"SELECT MIN(KODU) AS KODU
                         FROM " + vTabAdi + @" 
                         WHERE ID > 0 
                               AND FIRMAID =" + pType.CariHesapDonemiCLib.FirmaId.ToString() + @" 
                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.CariHesapDonemiCLib.Kodu);
            }
            if (pKomut == "KAYITSON")
            {
                vSelectKomut = @"SELECT MAX(KODU) AS KODU 
                         FROM " + vTabAdi + @" 
                         WHERE ID > 0
                               AND FIRMAID =" + pType.CariHesapDonemiCLib.FirmaId.ToString();
            }
            // The code found is converted to long and read back through OkuKey, so the caller
            // receives a full record object rather than the raw code.
            long kodu = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(vSelectKomut, pType.ServisKontrol.KurumKod));
            rType.CariHesapDonemiCLib = new CydaLioCariHesapDonemiCI().OkuKey(pType.CariHesapDonemiCLib.FirmaId, kodu, pType.ServisKontrol.KurumKod);
            return rType;
        }
    }
}
