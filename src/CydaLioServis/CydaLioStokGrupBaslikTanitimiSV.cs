/*
 * Serves stock-group headings with the same request-to-new-response pattern: IstekKontrol on the
 * request's ServisKontrol first, then a new CydaLioStokGrupCI scoped by FirmaId and KurumKod.
 * Lists come from GrupBaslikTable and are sent again after Kayit and Iptal, so the caller's grid
 * follows every write. KayitKonumlan steps through heading codes first, previous, next or last and
 * returns the full record it lands on. No fields are kept, so each call stands alone.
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
    [System.ServiceModel.Activation.
    AspNetCompatibilityRequirements(RequirementsMode =
    System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Required)]

    public class CydaLioStokGrupBaslikTanitimiSV : ICydaLioStokGrupBaslikTanitimiSV
    {
        /// <summary>
        /// Initial load: Data gets the heading table for the firm, and no record is read.
        /// </summary>
        public CydaLioStokGrupBaslikTanitimiType SabitYukleme(CydaLioStokGrupBaslikTanitimiType pType)
        {
            CydaLioStokGrupBaslikTanitimiType _returnGalvarexType = new CydaLioStokGrupBaslikTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            System.Data.DataTable dtVeriGrid = new CydaLioStokGrupCI().GrupBaslikTable(pType.StokGrupCLib.FirmaId, pType.ServisKontrol.KurumKod);
            _returnGalvarexType.Data.Tables.Add(dtVeriGrid);

            return _returnGalvarexType;
        }

        public CydaLioStokGrupBaslikTanitimiType SonGrupKodu(CydaLioStokGrupBaslikTanitimiType pType)
        {
            CydaLioStokGrupBaslikTanitimiType _returnGalvarexType = new CydaLioStokGrupBaslikTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // SonGrupKodu receives the request's ParentId as well as FirmaId, and its result is
            // the only field set on the response.
            _returnGalvarexType.SonGrupKodu = new CydaLioStokGrupCI().SonGrupKodu(pType.StokGrupCLib.FirmaId, pType.StokGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            return _returnGalvarexType;
        }

        public CydaLioStokGrupBaslikTanitimiType OkuKey(CydaLioStokGrupBaslikTanitimiType pType)
        {
            CydaLioStokGrupBaslikTanitimiType _returnGalvarexType = new CydaLioStokGrupBaslikTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // The read is keyed by FirmaId, ParentId and Kodu together; the request's Id is not
            // used.
            _returnGalvarexType.StokGrupCLib = new CydaLioStokGrupCI().OkuKey(pType.StokGrupCLib.FirmaId, pType.StokGrupCLib.ParentId, pType.StokGrupCLib.Kodu, pType.ServisKontrol.KurumKod);
            return _returnGalvarexType;
        }

        public CydaLioStokGrupBaslikTanitimiType Kayit(CydaLioStokGrupBaslikTanitimiType pType)
        {
            CydaLioStokGrupBaslikTanitimiType _returnGalvarexType = new CydaLioStokGrupBaslikTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Trimming makes a space-only name count as empty; the early return with IslemSonuc
            // true skips the save and leaves Data without a table.
            if (ObjeDonustur.GalvarexString(pType.StokGrupCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.StokGrupCLib.Adi).Trim().Equals(""))
            {
                _returnGalvarexType.IslemSonuc = true;
                _returnGalvarexType.IslemSonucAciklama = "Adı boş geçilemez(CydaLioStokGrupBaslikTanitimiSV)";
                return _returnGalvarexType;
            }
            // The ParentId the saved record carries is whatever the request sent, since the whole
            // StokGrupCLib goes to Kayit.
            _returnGalvarexType.StokGrupCLib = new CydaLioStokGrupCI().Kayit(pType.StokGrupCLib, pType.ServisKontrol);

            // The list is rebuilt from the request's FirmaId after the save, so the returned table
            // reflects the write.
            System.Data.DataTable dtVeriGrid = new CydaLioStokGrupCI().GrupBaslikTable(pType.StokGrupCLib.FirmaId, pType.ServisKontrol.KurumKod);
            _returnGalvarexType.Data.Tables.Add(dtVeriGrid);
            return _returnGalvarexType;
        }

        public CydaLioStokGrupBaslikTanitimiType Iptal(CydaLioStokGrupBaslikTanitimiType pType)
        {
            CydaLioStokGrupBaslikTanitimiType _returnGalvarexType = new CydaLioStokGrupBaslikTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // An empty result means Iptal went through; any text is handed back as the failure
            // reason.
            string _islemSonucAciklama = new CydaLioStokGrupCI().Iptal(pType.StokGrupCLib.Id, pType.ServisKontrol);
            if (_islemSonucAciklama.Length > 0)
            {
                _returnGalvarexType.IslemSonuc = true;
                _returnGalvarexType.IslemSonucAciklama = _islemSonucAciklama;
            }

            // The heading list is rebuilt even when Iptal returned a message, so Data always holds
            // the current headings.
            System.Data.DataTable dtVeriGrid = new CydaLioStokGrupCI().GrupBaslikTable(pType.StokGrupCLib.FirmaId, pType.ServisKontrol.KurumKod);
            _returnGalvarexType.Data.Tables.Add(dtVeriGrid);

            return _returnGalvarexType;
        }

        public CydaLioStokGrupBaslikTanitimiType KayitKonumlan(string pKomut, CydaLioStokGrupBaslikTanitimiType pType)
        {
            CydaLioStokGrupBaslikTanitimiType _returnGalvarexType = new CydaLioStokGrupBaslikTanitimiType();
            GalvarexDestek.WS.CIslem.ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            string _sql = "";
            // For heading codes 1, 4 and 9 with current Kodu 4, KAYITONCEKI gives 1 and
            // KAYITSONRAKI gives 9; from Kodu 9, KAYITSONRAKI finds no row.
            if (pKomut == "KAYITILK")
            {
                // Headings are the groups with PARENTID 0, so navigation here never lands on a
                // sub-group even though both share CYDALIO_STOKGRUP.
                _sql = "SELECT MIN(KODU) AS KODU\r\n                         FROM CYDALIO_STOKGRUP\r\n                         WHERE ID > 0 \r\n                                AND PARENTID = 0\r\n                                AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.StokGrupCLib.FirmaId);
            }

            if (pKomut == "KAYITONCEKI")
            {
                _sql = "SELECT MAX(KODU) AS KODU\r\n                         FROM CYDALIO_STOKGRUP \r\n                         WHERE ID > 0   \r\n                               AND PARENTID = 0\r\n                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.StokGrupCLib.FirmaId) + " \r\n                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.StokGrupCLib.Kodu);
            }
            if (pKomut == "KAYITSONRAKI")
            {
                _sql = "SELECT MIN(KODU) AS KODU \r\n                         FROM CYDALIO_STOKGRUP \r\n                         WHERE ID > 0 \r\n                               AND PARENTID = 0\r\n                               AND FIRMAID =" + pType.StokGrupCLib.FirmaId.ToString() + " \r\n                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.StokGrupCLib.Kodu);
            }
            if (pKomut == "KAYITSON")
            {
                _sql = "SELECT MAX(KODU) AS KODU\r\n                         FROM CYDALIO_STOKGRUP \r\n                         WHERE ID > 0 \r\n                               AND PARENTID = 0\r\n                               AND FIRMAID =" + pType.StokGrupCLib.FirmaId.ToString();
            }
            // The scalar is converted with GalvarexInt, and that value is the only code OkuKey
            // gets.
            int _Kodu = ObjeDonustur.GalvarexInt(GalvarexDestek.WS.Vt.VtIslem.ExecuteScalar(_sql, pType.ServisKontrol.KurumKod));
            // OkuKey is given the request's ParentId, not the 0 the queries filter on, so which
            // record is read depends on the ParentId the caller sent.
            _returnGalvarexType.StokGrupCLib = new CydaLioStokGrupCI().OkuKey(pType.StokGrupCLib.FirmaId, pType.StokGrupCLib.ParentId, _Kodu, pType.ServisKontrol.KurumKod);
            return _returnGalvarexType;
        }
    }
}
