/*
 * Warehouse-definition service endpoints. Each method checks the request's ServisKontrol, then
 * calls CydaLioStokDepoCI or runs SQL through VtIslem with the request's KurumKod, and returns a
 * new CydaLioStokDepoTanitimiType. Save and cancel finish by reloading DepoTable for the request's
 * FirmaId, so the caller's list reflects the change. KayitKonumlan moves between records by Kodu:
 * it finds a neighbouring code with MIN or MAX over CYDALIO_STOKDEPO and then loads that record
 * through OkuKey.
 */
using System;
using System.Web;
using System.Data;
using CydaLio.WS.CIslem;
using CydaLio.Lib.CInterface;
using GalvarexDestek.WS.Vt;
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using Stok.WS.CIslem;
using GalvarexDestek.WS.CIslem;


namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioStokDepoTanitimiSV : ICydaLioStokDepoTanitimiSV
    {
        public CydaLioStokDepoTanitimiType SabitYukleme(CydaLioStokDepoTanitimiType pType)
        {
            CydaLioStokDepoTanitimiType tReturn = new CydaLioStokDepoTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // Returns only the firm's warehouse list. DepoTable takes the FirmaId from the
            // incoming StokDepoCLib, so that object must be present even for a plain load.
            DataTable dt = new CydaLioStokDepoCI().DepoTable(pType.StokDepoCLib.FirmaId, pType.ServisKontrol.KurumKod);
            tReturn.Data.Tables.Add(dt);

            return tReturn;
        }
        public CydaLioStokDepoTanitimiType SonDepoKodu(CydaLioStokDepoTanitimiType pType)
        {
            CydaLioStokDepoTanitimiType tReturn = new CydaLioStokDepoTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            
            // The value comes straight from CydaLioStokDepoCI.SonDepoKodu for the firm; no record
            // or table is returned.
            tReturn.SonDepoKodu = new CydaLioStokDepoCI().SonDepoKodu(pType.StokDepoCLib.FirmaId, pType.ServisKontrol.KurumKod);
            return tReturn;
        }
        public CydaLioStokDepoTanitimiType OkuKey(CydaLioStokDepoTanitimiType pType)
        {
            CydaLioStokDepoTanitimiType tReturn = new CydaLioStokDepoTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Looks a warehouse up by firm and Kodu, not by Id.
            tReturn.StokDepoCLib = new CydaLioStokDepoCI().OkuKey(pType.StokDepoCLib.FirmaId, pType.StokDepoCLib.Kodu, pType.ServisKontrol.KurumKod);
            return tReturn;
        }

        public CydaLioStokDepoTanitimiType Kayit(CydaLioStokDepoTanitimiType pType)
        {
            CydaLioStokDepoTanitimiType tReturn = new CydaLioStokDepoTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // A name that is empty or only whitespace after GalvarexString conversion ends the
            // call here. The message goes in IslemSonucAciklama with IslemSonuc true, and neither
            // Kayit nor DepoTable runs.
            if (ObjeDonustur.GalvarexString(pType.StokDepoCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.StokDepoCLib.Adi).Trim().Equals(""))
            {
                tReturn.IslemSonuc = true;
                tReturn.IslemSonucAciklama = "Adı boş geçilemez(CydaLioStokDepoTanitimiSV)";
                return tReturn;
            }

            tReturn.StokDepoCLib = new CydaLioStokDepoCI().Kayit(pType.StokDepoCLib, pType.ServisKontrol);
            DataTable dt = new CydaLioStokDepoCI().DepoTable(pType.StokDepoCLib.FirmaId, pType.ServisKontrol.KurumKod);
            tReturn.Data.Tables.Add(dt);

            return tReturn;
        }
        public CydaLioStokDepoTanitimiType Iptal(CydaLioStokDepoTanitimiType pType)
        {
            CydaLioStokDepoTanitimiType tReturn = new CydaLioStokDepoTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Cancels by Id. A non-empty message is passed back, yet the list is reloaded in
            // either case.
            string mSonuc = new CydaLioStokDepoCI().Iptal(pType.StokDepoCLib.Id, pType.ServisKontrol);
            if (mSonuc.Length > 0)
            {
                tReturn.IslemSonuc = true;
                tReturn.IslemSonucAciklama = mSonuc;
            }
            DataTable dt = new CydaLioStokDepoCI().DepoTable(pType.StokDepoCLib.FirmaId, pType.ServisKontrol.KurumKod);
            tReturn.Data.Tables.Add(dt);

            return tReturn;
        }
        /// <summary>
        /// pKomut picks one of four moves. With codes 3, 7 and 12 in the firm and Kodu 7 on the
        /// request, KAYITILK gives 3, KAYITONCEKI gives 3, KAYITSONRAKI gives 12 and KAYITSON gives
        /// 12. Only rows with ID above 0 take part.
        /// </summary>
        public CydaLioStokDepoTanitimiType KayitKonumlan(string pKomut, CydaLioStokDepoTanitimiType pType)
        {
            CydaLioStokDepoTanitimiType tReturn = new CydaLioStokDepoTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            string mKomut = ""; long mKodu = 0;
            if (pKomut == "KAYITILK")
                mKomut = "SELECT MIN(KODU) AS KODU\r\n                         FROM CYDALIO_STOKDEPO\r\n                         WHERE ID > 0 \r\n                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.StokDepoCLib.FirmaId);

            if (pKomut == "KAYITONCEKI")
                mKomut = "SELECT MAX(KODU) AS KODU\r\n                         FROM CYDALIO_STOKDEPO \r\n                         WHERE ID > 0                                \r\n                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.StokDepoCLib.FirmaId) +
                                       " \r\n                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.StokDepoCLib.Kodu);

            if (pKomut == "KAYITSONRAKI")
                mKomut = "SELECT MIN(KODU) AS KODU\r\n                         FROM CYDALIO_STOKDEPO \r\n                         WHERE ID > 0 \r\n                               AND FIRMAID =" + pType.StokDepoCLib.FirmaId.ToString() +
                                       " \r\n                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.StokDepoCLib.Kodu);

            if (pKomut == "KAYITSON")
                mKomut = "SELECT MAX(KODU) AS KODU \r\n                         FROM CYDALIO_STOKDEPO \r\n                         WHERE ID > 0\r\n" + 
                               "                               AND FIRMAID =" + pType.StokDepoCLib.FirmaId.ToString();

            // When there is no neighbour, MAX or MIN yields NULL, and the result of GalvarexLong
            // converting it is what OkuKey then looks up.
            mKodu = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(mKomut, pType.ServisKontrol.KurumKod));
            // OkuKey receives the request's FirmaId together with the code found, so the step
            // stays inside the same firm.
            tReturn.StokDepoCLib = new CydaLioStokDepoCI().OkuKey(pType.StokDepoCLib.FirmaId, mKodu, pType.ServisKontrol.KurumKod);

            return tReturn;
        }
    }
}
