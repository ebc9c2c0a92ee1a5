/*
 * Reyon-definition service endpoints that follow the warehouse service but scope every list, code
 * lookup and navigation query by both FirmaId and ParentId of the incoming StokReyonCLib. Each
 * method checks ServisKontrol first, then calls CydaLioStokReyonCI or VtIslem with the request's
 * KurumKod and returns a new CydaLioStokReyonTanitimiType. Save reloads ReyonTable for the same
 * firm and parent; cancel reloads it only when Iptal returns no message. KayitKonumlan finds a
 * neighbouring Kodu among rows sharing that firm and parent and loads that record through OkuKey.
 */
using System;
using System.Web;
using System.Data;
using CydaLio.WS.CIslem;
using CydaLio.Lib.CInterface;
using GalvarexDestek.WS.Vt;
using Stok.WS.CIslem;
using GalvarexDestek.WS.CIslem;
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;


namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioStokReyonTanitimiSV : ICydaLioStokReyonTanitimiSV
    {
        public CydaLioStokReyonTanitimiType SabitYukleme(CydaLioStokReyonTanitimiType pType)
        {
            CydaLioStokReyonTanitimiType tReturn = new CydaLioStokReyonTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // The list holds only reyons under the given ParentId within the firm, so the caller
            // must send both values.
            DataTable dt = new CydaLioStokReyonCI().ReyonTable(pType.StokReyonCLib.FirmaId, 
                    pType.StokReyonCLib.ParentId, pType.ServisKontrol.KurumKod);

            tReturn.Data.Tables.Add(dt);
            
            return tReturn;
        }
        public CydaLioStokReyonTanitimiType SonReyonKodu(CydaLioStokReyonTanitimiType pType)
        {
            CydaLioStokReyonTanitimiType tReturn = new CydaLioStokReyonTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // SonReyonKodu is looked up per firm and ParentId, so each parent has its own last
            // code.
            tReturn.SonReyonKodu = new CydaLioStokReyonCI().SonReyonKodu(pType.StokReyonCLib.FirmaId, pType.StokReyonCLib.ParentId, pType.ServisKontrol.KurumKod);

            return tReturn;
        }

        public CydaLioStokReyonTanitimiType OkuKey(CydaLioStokReyonTanitimiType pType)
        {
            CydaLioStokReyonTanitimiType tReturn = new CydaLioStokReyonTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            
            // The lookup key is FirmaId, ParentId and Kodu together, so the same Kodu under a
            // different parent is a different record.
            tReturn.StokReyonCLib = new CydaLioStokReyonCI().OkuKey(pType.StokReyonCLib.FirmaId, pType.StokReyonCLib.ParentId, pType.StokReyonCLib.Kodu, pType.ServisKontrol.KurumKod);

            return tReturn;
        }

        public CydaLioStokReyonTanitimiType Kayit(CydaLioStokReyonTanitimiType pType)
        {
            CydaLioStokReyonTanitimiType tReturn = new CydaLioStokReyonTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // An empty or whitespace-only name stops the call with a message before Kayit runs.
            // This message ends in -KY, which tells it apart from the warehouse one.
            if (ObjeDonustur.GalvarexString(pType.StokReyonCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.StokReyonCLib.Adi).Trim().Equals(""))
            {
                tReturn.IslemSonuc = true;
                tReturn.IslemSonucAciklama = "Adı boş geçilemez(CydaLioStokReyonTanitimiSV-KY)";
                return tReturn;
            }

            tReturn.StokReyonCLib = new CydaLioStokReyonCI().Kayit(pType.StokReyonCLib, pType.ServisKontrol);

            // The list is reloaded with the request's FirmaId and ParentId, not with values from
            // the record that Kayit returns.
            DataTable dt = new CydaLioStokReyonCI().ReyonTable(pType.StokReyonCLib.FirmaId, pType.StokReyonCLib.ParentId, pType.ServisKontrol.KurumKod);
            tReturn.Data.Tables.Add(dt);

            return tReturn;
        }

        public CydaLioStokReyonTanitimiType Iptal(CydaLioStokReyonTanitimiType pType)
        {
            CydaLioStokReyonTanitimiType tReturn = new CydaLioStokReyonTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // Unlike the warehouse Iptal, a non-empty message returns at once, so the caller gets
            // the message and no table. Only an empty message leads to the reload.
            string mSonuc = new CydaLioStokReyonCI().Iptal(pType.StokReyonCLib.Id, pType.ServisKontrol);
            if (mSonuc.Length > 0)
            {
                tReturn.IslemSonuc = true;
                tReturn.IslemSonucAciklama = mSonuc;
                return tReturn;
            }
            DataTable dt = new CydaLioStokReyonCI().ReyonTable(pType.StokReyonCLib.FirmaId, pType.StokReyonCLib.ParentId, pType.ServisKontrol.KurumKod);
            tReturn.Data.Tables.Add(dt);

            return tReturn;
        }

        /// <summary>
        /// With codes 2, 5 and 9 under one firm and ParentId and Kodu 5 on the request, KAYITILK
        /// gives 2, KAYITONCEKI gives 2, KAYITSONRAKI gives 9 and KAYITSON gives 9.
        /// </summary>
        public CydaLioStokReyonTanitimiType KayitKonumlan(string pKomut, CydaLioStokReyonTanitimiType pType)
        {
            CydaLioStokReyonTanitimiType tReturn = new CydaLioStokReyonTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // mKodu is an int here, while the warehouse service uses long. GalvarexInt converts
            // the scalar below.
            string mKomut = "";int mKodu=0;
            // The navigation queries step within the request's firm and ParentId.
            if (pKomut == "KAYITILK")
                mKomut = "SELECT MIN(KODU) AS KODU\r\n                         FROM CYDALIO_STOKREYON\r\n                         WHERE ID > 0 \r\n                               AND FIRMAID ="+SqlVtIslem.SqlKolonEkle(pType.StokReyonCLib.FirmaId)+
                                       " \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.StokReyonCLib.ParentId);

            if (pKomut == "KAYITONCEKI")
                mKomut = "SELECT MAX(KODU) AS KODU\r\n                         FROM CYDALIO_STOKREYON \r\n                         WHERE ID > 0                                \r\n                               AND FIRMAID ="+SqlVtIslem.SqlKolonEkle(pType.StokReyonCLib.FirmaId)+" \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.StokReyonCLib.ParentId)+
                                       " \r\n                               AND KODU <"+SqlVtIslem.SqlKolonEkle(pType.StokReyonCLib.Kodu);

            if (pKomut == "KAYITSONRAKI")
                mKomut = "SELECT MIN(KODU) AS KODU\r\n                         FROM CYDALIO_STOKREYON \r\n                         WHERE ID > 0 \r\n                               AND FIRMAID =" + pType.StokReyonCLib.FirmaId.ToString()+" \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.StokReyonCLib.ParentId)+
                                       " \r\n                               AND KODU >"+SqlVtIslem.SqlKolonEkle(pType.StokReyonCLib.Kodu);

            if (pKomut == "KAYITSON")
                mKomut = "SELECT MAX(KODU) AS KODU\r\n                         FROM CYDALIO_STOKREYON \r\n                         WHERE ID > 0\r\n                               AND FIRMAID ="+pType.StokReyonCLib.FirmaId.ToString()+" \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.StokReyonCLib.ParentId);

            
            mKodu= ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar(mKomut, pType.ServisKontrol.KurumKod));
            // OkuKey is given the same FirmaId and ParentId as the query, paired with the code
            // GalvarexInt produced.
            tReturn.StokReyonCLib = new CydaLioStokReyonCI().OkuKey(pType.StokReyonCLib.FirmaId, pType.StokReyonCLib.ParentId, mKodu, pType.ServisKontrol.KurumKod);
        
            return tReturn;
        }
        
    }
}
