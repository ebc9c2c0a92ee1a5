/*
 * Exposes stock-label upkeep as a service in which each method takes a request object and builds a
 * new response of the same type. Every method passes the request's ServisKontrol to IstekKontrol
 * before any data work. It then calls a fresh CydaLioStokEtiketCI, scoped by the request's FirmaId
 * and the ServisKontrol's KurumKod. Kayit and Iptal send the label table back after writing, so
 * the caller gets the updated list in one round trip. KayitKonumlan moves first, previous, next or
 * last through labels by KODU. The class has no fields, so calls share nothing but the database.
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
    /// With this attribute, the service can only be activated where the host runs with ASP.NET
    /// compatibility enabled.
    /// </summary>
    [System.ServiceModel.Activation.
    AspNetCompatibilityRequirements(RequirementsMode =
    System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Required)]

    public class CydaLioStokEtiketTanitimiSV : ICydaLioStokEtiketTanitimiSV
    {
        /// <summary>
        /// Initial load: only the label table for the firm goes into Data, and no single record is
        /// read.
        /// </summary>
        public CydaLioStokEtiketTanitimiType SabitYukleme(CydaLioStokEtiketTanitimiType pType)
        {
            CydaLioStokEtiketTanitimiType _returnGalvarexType = new CydaLioStokEtiketTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            System.Data.DataTable dtVeriGrid = new CydaLioStokEtiketCI().EtiketTable(pType.StokEtiketCLib.FirmaId, pType.ServisKontrol.KurumKod);
            _returnGalvarexType.Data.Tables.Add(dtVeriGrid);

            return _returnGalvarexType;
        }

        public CydaLioStokEtiketTanitimiType SonEtiketKodu(CydaLioStokEtiketTanitimiType pType)
        {
            CydaLioStokEtiketTanitimiType _returnGalvarexType = new CydaLioStokEtiketTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Only SonEtiketKodu is set here; StokEtiketCLib and Data stay as the new response
            // object left them.
            _returnGalvarexType.SonEtiketKodu = new CydaLioStokEtiketCI().SonEtiketKodu(pType.StokEtiketCLib.FirmaId, pType.ServisKontrol.KurumKod);
            return _returnGalvarexType;
        }

        public CydaLioStokEtiketTanitimiType OkuKey(CydaLioStokEtiketTanitimiType pType)
        {
            CydaLioStokEtiketTanitimiType _returnGalvarexType = new CydaLioStokEtiketTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // The lookup uses FirmaId and Kodu only; the request's Id plays no part in the read.
            _returnGalvarexType.StokEtiketCLib = new CydaLioStokEtiketCI().OkuKey(pType.StokEtiketCLib.FirmaId, pType.StokEtiketCLib.Kodu, pType.ServisKontrol.KurumKod);
            return _returnGalvarexType;
        }

        public CydaLioStokEtiketTanitimiType Kayit(CydaLioStokEtiketTanitimiType pType)
        {
            CydaLioStokEtiketTanitimiType _returnGalvarexType = new CydaLioStokEtiketTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // The name is trimmed first, so a name of only spaces counts as empty. IslemSonuc true
            // with a message marks the failure, and the early return skips both the save and the
            // table refresh.
            if (ObjeDonustur.GalvarexString(pType.StokEtiketCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.StokEtiketCLib.Adi).Trim().Equals(""))
            {
                _returnGalvarexType.IslemSonuc = true;
                _returnGalvarexType.IslemSonucAciklama = "Adı boş geçilemez(CydaLioStokEtiketTanitimiSV)";
                return _returnGalvarexType;
            }
            // The record returned by Kayit replaces the response's StokEtiketCLib, so the saved
            // values are read from the response rather than from the request that was sent.
            _returnGalvarexType.StokEtiketCLib = new CydaLioStokEtiketCI().Kayit(pType.StokEtiketCLib, pType.ServisKontrol);

            // The table is rebuilt from the request's FirmaId after the save, so the returned list
            // reflects the write.
            System.Data.DataTable dtVeriGrid = new CydaLioStokEtiketCI().EtiketTable(pType.StokEtiketCLib.FirmaId, pType.ServisKontrol.KurumKod);
            _returnGalvarexType.Data.Tables.Add(dtVeriGrid);
            return _returnGalvarexType;
        }

        public CydaLioStokEtiketTanitimiType Iptal(CydaLioStokEtiketTanitimiType pType)
        {
            CydaLioStokEtiketTanitimiType _returnGalvarexType = new CydaLioStokEtiketTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Iptal works by Id and answers with text: an empty string means it went through, and
            // any other text is passed back as the failure reason.
            string _islemSonucAciklama = new CydaLioStokEtiketCI().Iptal(pType.StokEtiketCLib.Id, pType.ServisKontrol);
            if (_islemSonucAciklama.Length > 0)
            {
                _returnGalvarexType.IslemSonuc = true;
                _returnGalvarexType.IslemSonucAciklama = _islemSonucAciklama;
            }

            // The table is reloaded even when Iptal returned a message, so the caller gets the
            // current list either way.
            System.Data.DataTable dtVeriGrid = new CydaLioStokEtiketCI().EtiketTable(pType.StokEtiketCLib.FirmaId, pType.ServisKontrol.KurumKod);
            _returnGalvarexType.Data.Tables.Add(dtVeriGrid);

            return _returnGalvarexType;
        }

        public CydaLioStokEtiketTanitimiType KayitKonumlan(string pKomut, CydaLioStokEtiketTanitimiType pType)
        {
            CydaLioStokEtiketTanitimiType _returnGalvarexType = new CydaLioStokEtiketTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            string _sql = "";
            // Each command is matched as an exact string; the checks are separate ifs, but at most
            // one can match. For codes 3, 7 and 12 with current Kodu 7, KAYITONCEKI gives 3 and
            // KAYITSONRAKI gives 12, while KAYITILK and KAYITSON give 3 and 12.
            if (pKomut == "KAYITILK")
            {
                _sql = "SELECT MIN(KODU) AS KODU \r\n                         FROM CYDALIO_STOKETIKET\r\n                         WHERE ID > 0 \r\n                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.StokEtiketCLib.FirmaId);
            }

            if (pKomut == "KAYITONCEKI")
            {
                _sql = "SELECT MAX(KODU) AS KODU\r\n                         FROM CYDALIO_STOKETIKET \r\n                         WHERE ID > 0                                \r\n                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.StokEtiketCLib.FirmaId) + " \r\n                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.StokEtiketCLib.Kodu);
            }
            if (pKomut == "KAYITSONRAKI")
            {
                _sql = "SELECT MIN(KODU) AS KODU\r\n                         FROM CYDALIO_STOKETIKET \r\n                         WHERE ID > 0 \r\n                               AND FIRMAID =" + pType.StokEtiketCLib.FirmaId.ToString() + " \r\n                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.StokEtiketCLib.Kodu);
            }
            if (pKomut == "KAYITSON")
            {
                _sql = "SELECT MAX(KODU) AS KODU\r\n                         FROM CYDALIO_STOKETIKET \r\n                         WHERE ID > 0 \r\n                               AND FIRMAID =" + pType.StokEtiketCLib.FirmaId.ToString();
            }
            // A NULL result, from no rows or an unknown pKomut, which leaves _sql empty, reaches
            // OkuKey as whatever GalvarexLong makes of it. Labels use a long code here, but groups
            // use int.
            long _Kodu = ObjeDonustur.GalvarexLong(GalvarexDestek.WS.Vt.VtIslem.ExecuteScalar(_sql, pType.ServisKontrol.KurumKod));
            // The code that was found is turned back into a full record by OkuKey, so the response
            // carries the neighbouring label itself and not just its code.
            _returnGalvarexType.StokEtiketCLib = new CydaLioStokEtiketCI().OkuKey(pType.StokEtiketCLib.FirmaId, _Kodu, pType.ServisKontrol.KurumKod);
            return _returnGalvarexType;
        }
    }
}
