/*
 * Serves the upkeep of retail sales panel categories. Every public method passes the request's
 * ServisKontrol to ServisIstekIslemCI.IstekKontrol first, and then fills a new response object
 * instead of changing the request. Data work goes through CydaLioPerakendeSatisPaneliKategoriCI,
 * with a new instance for each call. SabitYukleme, Kayit and Iptal return the firm's whole
 * category table in the response's Data set, so the caller can refresh its list. SonKategoriKodu
 * and OkuKey return one value or record. KayitKonumlan steps through codes under parent 1000 with
 * a MIN or MAX query.
 */
using GalvarexDestek.WS.CIslem;
using CydaLio.WS.CIslem;
using CydaLio.Lib.CInterface;
using System;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioPerakendeSatisPaneliKategoriTanitimiSV : ICydaLioPerakendeSatisPaneliKategoriTanitimiSV
    {
        /// <summary>
        /// Loads the screen's starting data. Only FirmaId is read from the request's category, and
        /// the result is the firm's category table added to the new response's Data set.
        /// </summary>
        public CydaLioPerakendeSatisPaneliKategoriTanitimiType SabitYukleme(CydaLioPerakendeSatisPaneliKategoriTanitimiType pType)
        {
            CydaLioPerakendeSatisPaneliKategoriTanitimiType aCydaLioPerakendeSatisPaneliKategoriTanitimiType = new CydaLioPerakendeSatisPaneliKategoriTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            System.Data.DataTable vPerakendeSatisPaneliKategoriTable = new CydaLioPerakendeSatisPaneliKategoriCI().PerakendeSatisPaneliKategoriTable(pType.SatisPaneliKategoriCLib.FirmaId, pType.ServisKontrol.KurumKod);
            aCydaLioPerakendeSatisPaneliKategoriTanitimiType.Data.Tables.Add(vPerakendeSatisPaneliKategoriTable);
            return aCydaLioPerakendeSatisPaneliKategoriTanitimiType;
        }

        /// <summary>
        /// Puts into SonGrupKodu the value that the CI's SonGrupKodu gives for the request's
        /// FirmaId and ParentId. No other field of the response is set.
        /// </summary>
        public CydaLioPerakendeSatisPaneliKategoriTanitimiType SonKategoriKodu(CydaLioPerakendeSatisPaneliKategoriTanitimiType pType)
        {
            CydaLioPerakendeSatisPaneliKategoriTanitimiType aCydaLioPerakendeSatisPaneliKategoriTanitimiType = new CydaLioPerakendeSatisPaneliKategoriTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            aCydaLioPerakendeSatisPaneliKategoriTanitimiType.SonGrupKodu = new CydaLioPerakendeSatisPaneliKategoriCI().SonGrupKodu(pType.SatisPaneliKategoriCLib.FirmaId, pType.SatisPaneliKategoriCLib.ParentId, pType.ServisKontrol.KurumKod);
            return aCydaLioPerakendeSatisPaneliKategoriTanitimiType;
        }
        /// <summary>
        /// Reads one category by the key firm, parent and code, and returns it in
        /// SatisPaneliKategoriCLib. Whether a record was found is whatever the CI's result carries.
        /// </summary>
        public CydaLioPerakendeSatisPaneliKategoriTanitimiType OkuKey(CydaLioPerakendeSatisPaneliKategoriTanitimiType pType)
        {
            CydaLioPerakendeSatisPaneliKategoriTanitimiType aCydaLioPerakendeSatisPaneliKategoriTanitimiType = new CydaLioPerakendeSatisPaneliKategoriTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            aCydaLioPerakendeSatisPaneliKategoriTanitimiType.SatisPaneliKategoriCLib = new CydaLioPerakendeSatisPaneliKategoriCI().OkuKey(pType.SatisPaneliKategoriCLib.FirmaId, pType.SatisPaneliKategoriCLib.ParentId, pType.SatisPaneliKategoriCLib.Kodu, pType.ServisKontrol.KurumKod); ;
            return aCydaLioPerakendeSatisPaneliKategoriTanitimiType;
        }

        /// <summary>
        /// Saves a category after a name check. The response holds the record returned by the CI's
        /// Kayit and the firm's category table as read after the save.
        /// </summary>
        public CydaLioPerakendeSatisPaneliKategoriTanitimiType Kayit(CydaLioPerakendeSatisPaneliKategoriTanitimiType pType)
        {
            CydaLioPerakendeSatisPaneliKategoriTanitimiType aCydaLioPerakendeSatisPaneliKategoriTanitimiType = new CydaLioPerakendeSatisPaneliKategoriTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // A name that is empty or only whitespace after Trim stops the call before anything is
            // written.
            if (Galvarex.Common.ObjeDonustur.GalvarexString(pType.SatisPaneliKategoriCLib.Adi).Trim().Length <= 0 || Galvarex.Common.ObjeDonustur.GalvarexString(pType.SatisPaneliKategoriCLib.Adi).Trim().Equals(""))
            {
                // In these responses, IslemSonuc set to true marks a failed call, and
                // IslemSonucAciklama holds the reason.
                aCydaLioPerakendeSatisPaneliKategoriTanitimiType.IslemSonuc = true;
                aCydaLioPerakendeSatisPaneliKategoriTanitimiType.IslemSonucAciklama = "Adı boş geçilemez(CydaLioPerakendeSatisPaneliKategoriTanitimiSV)";
                return aCydaLioPerakendeSatisPaneliKategoriTanitimiType;
            }

            // The saved record comes from the CI's return value, not from the request.
            aCydaLioPerakendeSatisPaneliKategoriTanitimiType.SatisPaneliKategoriCLib = new CydaLioPerakendeSatisPaneliKategoriCI().Kayit(pType.SatisPaneliKategoriCLib, pType.ServisKontrol);
            // The table is read after the save, so it shows the change. It is filtered by the
            // request's FirmaId, not by the returned record's FirmaId.
            System.Data.DataTable vPerakendeSatisPaneliKategoriTable = new CydaLioPerakendeSatisPaneliKategoriCI().PerakendeSatisPaneliKategoriTable(pType.SatisPaneliKategoriCLib.FirmaId, pType.ServisKontrol.KurumKod);
            aCydaLioPerakendeSatisPaneliKategoriTanitimiType.Data.Tables.Add(vPerakendeSatisPaneliKategoriTable);
            return aCydaLioPerakendeSatisPaneliKategoriTanitimiType;
        }

        /// <summary>
        /// Cancels a category by Id. A non-empty string from the CI's Iptal is taken as the error
        /// text, but the table is reloaded and returned whether or not that happens.
        /// </summary>
        public CydaLioPerakendeSatisPaneliKategoriTanitimiType Iptal(CydaLioPerakendeSatisPaneliKategoriTanitimiType pType)
        {
            CydaLioPerakendeSatisPaneliKategoriTanitimiType aCydaLioPerakendeSatisPaneliKategoriTanitimiType = new CydaLioPerakendeSatisPaneliKategoriTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            string aDonusStr = new CydaLioPerakendeSatisPaneliKategoriCI().Iptal(pType.SatisPaneliKategoriCLib.Id, pType.ServisKontrol);
            if (aDonusStr.Length > 0)
            {
                aCydaLioPerakendeSatisPaneliKategoriTanitimiType.IslemSonuc = true;
                aCydaLioPerakendeSatisPaneliKategoriTanitimiType.IslemSonucAciklama = aDonusStr;
            }

            System.Data.DataTable vPerakendeSatisPaneliKategoriTable = new CydaLioPerakendeSatisPaneliKategoriCI().PerakendeSatisPaneliKategoriTable(pType.SatisPaneliKategoriCLib.FirmaId, pType.ServisKontrol.KurumKod);
            aCydaLioPerakendeSatisPaneliKategoriTanitimiType.Data.Tables.Add(vPerakendeSatisPaneliKategoriTable);
            return aCydaLioPerakendeSatisPaneliKategoriTanitimiType;
        }

        /// <summary>
        /// Record navigation. pKomut picks first, previous, next or last by KODU. For example, with
        /// codes 5, 8 and 12 under parent 1000 and a current Kodu of 8: KAYITILK gives 5,
        /// KAYITONCEKI gives MAX below 8, which is 5, KAYITSONRAKI gives MIN above 8, which is 12,
        /// and KAYITSON gives 12.
        /// </summary>
        public CydaLioPerakendeSatisPaneliKategoriTanitimiType KayitKonumlan(string pKomut, CydaLioPerakendeSatisPaneliKategoriTanitimiType pType)
        {
            CydaLioPerakendeSatisPaneliKategoriTanitimiType aCydaLioPerakendeSatisPaneliKategoriTanitimiType = new CydaLioPerakendeSatisPaneliKategoriTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // A pKomut other than the four values below matches no branch, and the query text
            // stays empty.
            string aSqlcumle = "";
            if (pKomut == "KAYITILK")
            {
                // The query reads CYDALIO_STOKGRUP directly and counts only rows with ID > 0,
                // directly under parent 1000, for the request's firm. The current Kodu is not used
                // for the first record.
                aSqlcumle = @"SELECT MIN(KODU) AS KODU
                         FROM CYDALIO_STOKGRUP
                         WHERE ID > 0 
                                AND PARENTID = 1000                                
                                AND FIRMAID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.SatisPaneliKategoriCLib.FirmaId);
            }


            // The comparison is strictly less than, so the current code itself is never the answer
            // and the step really moves back.
            if (pKomut == "KAYITONCEKI")
            {
                aSqlcumle = @"SELECT MAX(KODU) AS KODU
                         FROM CYDALIO_STOKGRUP 
                         WHERE ID > 0            
                               AND PARENTID = 1000                                
                               AND FIRMAID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.SatisPaneliKategoriCLib.FirmaId) + @" 
                               AND KODU <" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.SatisPaneliKategoriCLib.Kodu);
            }

            // This mirrors KAYITONCEKI with a strict greater than, so the next code above the
            // current one is chosen.
            if (pKomut == "KAYITSONRAKI")
            {
                aSqlcumle = @"SELECT MIN(KODU) AS KODU 
                         FROM CYDALIO_STOKGRUP 
                         WHERE ID > 0 
                               AND PARENTID = 1000                                
                               AND FIRMAID =" + pType.SatisPaneliKategoriCLib.FirmaId.ToString() + @" 
                               AND KODU >" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.SatisPaneliKategoriCLib.Kodu);
            }

            // Like KAYITILK, this ignores the current code and takes the highest under parent
            // 1000.
            if (pKomut == "KAYITSON")
            {
                aSqlcumle = @"SELECT MAX(KODU) AS KODU
                         FROM CYDALIO_STOKGRUP 
                         WHERE ID > 0 
                               AND PARENTID = 1000                                
                               AND FIRMAID =" + pType.SatisPaneliKategoriCLib.FirmaId.ToString();
            }

            // At either end of the list MIN or MAX returns NULL. That NULL becomes the int that
            // GalvarexInt produces, and OkuKey is then asked for that code.
            int vKodu = Galvarex.Common.ObjeDonustur.GalvarexInt(GalvarexDestek.WS.Vt.VtIslem.ExecuteScalar(aSqlcumle, pType.ServisKontrol.KurumKod));

            // The read is under parent 1000 too, the parent the queries above step within.
            aCydaLioPerakendeSatisPaneliKategoriTanitimiType.SatisPaneliKategoriCLib = new CydaLioPerakendeSatisPaneliKategoriCI().OkuKey(pType.SatisPaneliKategoriCLib.FirmaId, 1000, vKodu, pType.ServisKontrol.KurumKod);
            return aCydaLioPerakendeSatisPaneliKategoriTanitimiType;
        }
    }
}
