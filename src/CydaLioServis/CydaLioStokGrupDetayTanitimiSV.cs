/*
 * Serves the sub-groups under one group heading. It uses the same CydaLioStokGrupCI as the heading
 * service, but scopes lists, last code and navigation by the request's ParentId as well as
 * FirmaId. Each method passes ServisKontrol to IstekKontrol first, then calls a new
 * CydaLioStokGrupCI with KurumKod. SabitYukleme sends the heading table, while GrupDetayTable,
 * Kayit and an Iptal that succeeds send the detail rows under the chosen parent. KayitKonumlan
 * moves only among codes that share one ParentId.
 */
using System;
using CydaLio.Lib;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.Model;

using Galvarex.Common;
using GalvarexDestek.WS;
using GalvarexDestek.Lib.Vt;
using CydaLio.WS.CIslem;


namespace CydaLio.WS.CydaLioServis
{
    /// <summary>
    /// Activation needs the host to run with ASP.NET compatibility enabled.
    /// </summary>
    [System.ServiceModel.Activation.
    AspNetCompatibilityRequirements(RequirementsMode =
    System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Required)]

    public class CydaLioStokGrupDetayTanitimiSV : ICydaLioStokGrupDetayTanitimiSV
    {
        /// <summary>
        /// This loads the heading table, not detail rows, so the first response carries headings
        /// and no sub-groups.
        /// </summary>
        public CydaLioStokGrupDetayTanitimiType SabitYukleme(CydaLioStokGrupDetayTanitimiType pType)
        {
            CydaLioStokGrupDetayTanitimiType _returnGalvarexType = new CydaLioStokGrupDetayTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            System.Data.DataTable dtVeriGrid = new CydaLioStokGrupCI().GrupBaslikTable(pType.StokGrupCLib.FirmaId, pType.ServisKontrol.KurumKod);
            _returnGalvarexType.Data.Tables.Add(dtVeriGrid);

            return _returnGalvarexType;
        }

        public CydaLioStokGrupDetayTanitimiType SonGrupKodu(CydaLioStokGrupDetayTanitimiType pType)
        {
            CydaLioStokGrupDetayTanitimiType _returnGalvarexType = new CydaLioStokGrupDetayTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Only SonGrupKodu is filled, from the request's FirmaId and ParentId; Data stays
            // empty.
            _returnGalvarexType.SonGrupKodu = new CydaLioStokGrupCI().SonGrupKodu(pType.StokGrupCLib.FirmaId, pType.StokGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            return _returnGalvarexType;
        }

        public CydaLioStokGrupDetayTanitimiType OkuKey(CydaLioStokGrupDetayTanitimiType pType)
        {
            CydaLioStokGrupDetayTanitimiType _returnGalvarexType = new CydaLioStokGrupDetayTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // OkuKey reads by FirmaId, ParentId and Kodu, so the parent sent in the request takes
            // part in finding the record.
            _returnGalvarexType.StokGrupCLib = new CydaLioStokGrupCI().OkuKey(pType.StokGrupCLib.FirmaId, pType.StokGrupCLib.ParentId, pType.StokGrupCLib.Kodu, pType.ServisKontrol.KurumKod);
            return _returnGalvarexType;
        }

        public CydaLioStokGrupDetayTanitimiType Kayit(CydaLioStokGrupDetayTanitimiType pType)
        {
            CydaLioStokGrupDetayTanitimiType _returnGalvarexType = new CydaLioStokGrupDetayTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // A name made only of spaces counts as empty once trimmed. The early return skips the
            // save and sends no table, and the message names this service.
            if (ObjeDonustur.GalvarexString(pType.StokGrupCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.StokGrupCLib.Adi).Trim().Equals(""))
            {
                _returnGalvarexType.IslemSonuc = true;
                _returnGalvarexType.IslemSonucAciklama = "Adı boş geçilemez(CydaLioStokGrupDetayTanitimiSV-KY)";
                return _returnGalvarexType;
            }
            // Saving goes through the same Kayit the heading service uses; the request's ParentId
            // travels inside StokGrupCLib.
            _returnGalvarexType.StokGrupCLib = new CydaLioStokGrupCI().Kayit(pType.StokGrupCLib, pType.ServisKontrol);

            // The detail rows are reloaded for the request's ParentId, so after a save the caller
            // sees that parent's sub-groups.
            System.Data.DataTable dtVeriGrid = new CydaLioStokGrupCI().GrupDetayTable(pType.StokGrupCLib.FirmaId, pType.StokGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            _returnGalvarexType.Data.Tables.Add(dtVeriGrid);

            return _returnGalvarexType;
        }

        public CydaLioStokGrupDetayTanitimiType Iptal(CydaLioStokGrupDetayTanitimiType pType)
        {
            CydaLioStokGrupDetayTanitimiType _returnGalvarexType = new CydaLioStokGrupDetayTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // An empty string means Iptal went through; anything else is the reason it did not.
            string _islemSonucAciklama = new CydaLioStokGrupCI().Iptal(pType.StokGrupCLib.Id, pType.ServisKontrol);
            if (_islemSonucAciklama.Length > 0)
            {
                _returnGalvarexType.IslemSonuc = true;
                _returnGalvarexType.IslemSonucAciklama = _islemSonucAciklama;
                // Unlike the label and heading services, a failed Iptal returns here with no table
                // added, so Data is empty in that case.
                return _returnGalvarexType;
            }
            System.Data.DataTable dtVeriGrid = new CydaLioStokGrupCI().GrupDetayTable(pType.StokGrupCLib.FirmaId, pType.StokGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            _returnGalvarexType.Data.Tables.Add(dtVeriGrid);

            return _returnGalvarexType;
        }

        /// <summary>
        /// Returns both the last code and the detail rows for the request's FirmaId and ParentId in
        /// one response. In this response, unlike SabitYukleme, Data holds sub-groups rather than
        /// headings.
        /// </summary>
        public CydaLioStokGrupDetayTanitimiType GrupDetayTable(CydaLioStokGrupDetayTanitimiType pType)
        {
            CydaLioStokGrupDetayTanitimiType _returnGalvarexType = new CydaLioStokGrupDetayTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            _returnGalvarexType.SonGrupKodu = new CydaLioStokGrupCI().SonGrupKodu(pType.StokGrupCLib.FirmaId, pType.StokGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            System.Data.DataTable dtVeriGrid = new CydaLioStokGrupCI().GrupDetayTable(pType.StokGrupCLib.FirmaId, pType.StokGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            _returnGalvarexType.Data.Tables.Add(dtVeriGrid);

            return _returnGalvarexType;
        }

        public CydaLioStokGrupDetayTanitimiType KayitKonumlan(string pKomut, CydaLioStokGrupDetayTanitimiType pType)
        {
            CydaLioStokGrupDetayTanitimiType _returnGalvarexType = new CydaLioStokGrupDetayTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            string _sql = "";
            // Every query filters on the request's ParentId as well as FirmaId, so movement stays
            // among siblings. With sub-groups 2, 5 and 8 under one parent and current Kodu 5,
            // KAYITONCEKI yields 2 and KAYITSONRAKI yields 8, and codes under other parents are
            // never reached.
            if (pKomut == "KAYITILK")
            {
                _sql = "SELECT MIN(KODU) AS KODU\r\n                         FROM CYDALIO_STOKGRUP\r\n                         WHERE ID > 0 \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.StokGrupCLib.ParentId) +
                             "\r\n                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.StokGrupCLib.FirmaId);
            }

            if (pKomut == "KAYITONCEKI")
            {
                _sql = "SELECT MAX(KODU) AS KODU \r\n                         FROM CYDALIO_STOKGRUP \r\n                         WHERE ID > 0                                \r\n                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.StokGrupCLib.FirmaId) + " \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.StokGrupCLib.ParentId) + "\r\n                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.StokGrupCLib.Kodu);
            }
            if (pKomut == "KAYITSONRAKI")
            {
                _sql = "SELECT MIN(KODU) AS KODU\r\n                         FROM CYDALIO_STOKGRUP \r\n                         WHERE ID > 0 \r\n                               AND FIRMAID =" + pType.StokGrupCLib.FirmaId.ToString() + " \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.StokGrupCLib.ParentId) + "\r\n                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.StokGrupCLib.Kodu);
            }
            if (pKomut == "KAYITSON")
            {
                _sql = "SELECT MAX(KODU) AS KODU \r\n                         FROM CYDALIO_STOKGRUP \r\n                         WHERE ID > 0 \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.StokGrupCLib.ParentId) + "\r\n                               AND FIRMAID =" + pType.StokGrupCLib.FirmaId.ToString();
            }
            // KAYITONCEKI from the first sibling or KAYITSONRAKI from the last finds no row, and
            // the result reaches OkuKey through GalvarexInt.
            int _Kodu = ObjeDonustur.GalvarexInt(GalvarexDestek.WS.Vt.VtIslem.ExecuteScalar(_sql, pType.ServisKontrol.KurumKod));
            // OkuKey gets the same ParentId the queries filtered on, so the record read is the
            // sibling that was found.
            _returnGalvarexType.StokGrupCLib = new CydaLioStokGrupCI().OkuKey(pType.StokGrupCLib.FirmaId, pType.StokGrupCLib.ParentId, _Kodu, pType.ServisKontrol.KurumKod);
            return _returnGalvarexType;
        }
    }
}
