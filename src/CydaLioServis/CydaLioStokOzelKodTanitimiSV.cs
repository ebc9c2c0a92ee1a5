/*
 * Serves stock special-code definitions, where each code belongs to a firm and a type Tip, so
 * every read, list and navigation query is scoped by both. Calls check the request with
 * ServisIstekIslemCI.IstekKontrol, delegate to new CydaLioStokOzelKodCI objects, and return a new
 * CydaLioStokOzelKodTanitimiType. Save, cancel and OzelKodTable all end with the code list for the
 * same firm and Tip, so the caller can refresh from any of them. OzelKodTable also returns the
 * last code in the same reply.
 */
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.CIslem;
using GalvarexDestek.WS.Vt;
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using CydaLio.Lib.CInterface;
using CydaLio.WS.CIslem;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioStokOzelKodTanitimiSV : ICydaLioStokOzelTanitimiSV
    {
        /// <summary>
        /// Fills SonGrupKodu from SonOzelKodu for the firm and Tip; OzelKodTable returns this same
        /// value.
        /// </summary>
        public CydaLioStokOzelKodTanitimiType SonGrupKodu(CydaLioStokOzelKodTanitimiType pType)
        {
            CydaLioStokOzelKodTanitimiType dokumBilgi = new CydaLioStokOzelKodTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            dokumBilgi.SonGrupKodu = new CydaLioStokOzelKodCI().SonOzelKodu(pType.StokOzelKodCLib.FirmaId, 
                                                                              pType.StokOzelKodCLib.Tip, 
                                                                              pType.ServisKontrol.KurumKod);
            return dokumBilgi;
        }

        public CydaLioStokOzelKodTanitimiType OkuKey(CydaLioStokOzelKodTanitimiType pType)
        {
            CydaLioStokOzelKodTanitimiType dokumBilgi = new CydaLioStokOzelKodTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // The lookup key is firm, Tip and Kodu together, so the same Kodu under another Tip is
            // a separate lookup.
            dokumBilgi.StokOzelKodCLib = new CydaLioStokOzelKodCI().OkuKey(pType.StokOzelKodCLib.FirmaId,
                                                                             pType.StokOzelKodCLib.Tip,
                                                                             pType.StokOzelKodCLib.Kodu,
                                                                             pType.ServisKontrol.KurumKod);
            return dokumBilgi;
        }

        public CydaLioStokOzelKodTanitimiType Kayit(CydaLioStokOzelKodTanitimiType pType)
        {
            CydaLioStokOzelKodTanitimiType DokumBilgi = new CydaLioStokOzelKodTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // Names that are blank or only whitespace are rejected before saving. The reply then
            // carries IslemSonuc true and a message that names this service.
            if (ObjeDonustur.GalvarexString(pType.StokOzelKodCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.StokOzelKodCLib.Adi.Trim()).Equals(""))
            {
                DokumBilgi.IslemSonuc = true;
                DokumBilgi.IslemSonucAciklama = "Adı boş geçilemez(CydaLioStokOzelKodTanitimiSV)";
                return DokumBilgi;
            }
            DokumBilgi.StokOzelKodCLib = new CydaLioStokOzelKodCI().Kayit(pType.StokOzelKodCLib, pType.ServisKontrol);
            // The list is read after the save and scoped by the request's firm and Tip, so it
            // holds the codes of that same type.
            DataTable OzelKodTable = new CydaLioStokOzelKodCI().OzelKodTable(pType.StokOzelKodCLib.FirmaId, pType.StokOzelKodCLib.Tip, pType.ServisKontrol.KurumKod);
            DokumBilgi.Data.Tables.Add(OzelKodTable);
            return DokumBilgi;
        }

        public CydaLioStokOzelKodTanitimiType Iptal(CydaLioStokOzelKodTanitimiType pType)
        {
            CydaLioStokOzelKodTanitimiType dokumBilgi = new CydaLioStokOzelKodTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // Cancels by record Id. A non-empty reply text is passed on unchanged and flagged, and
            // the list below is reloaded in either case.
            string IslemSonucAciklama = new CydaLioStokOzelKodCI().Iptal(pType.StokOzelKodCLib.Id, pType.ServisKontrol);
            if (IslemSonucAciklama.Length > 0)
            {
                dokumBilgi.IslemSonuc = true;
                dokumBilgi.IslemSonucAciklama = IslemSonucAciklama;
            }
            DataTable OzelKodTable = new CydaLioStokOzelKodCI().OzelKodTable(pType.StokOzelKodCLib.FirmaId, pType.StokOzelKodCLib.Tip, pType.ServisKontrol.KurumKod);
            dokumBilgi.Data.Tables.Add(OzelKodTable);
            return dokumBilgi;
        }

        /// <summary>
        /// Returns SonGrupKodu together with the list for one firm and Tip, so one call gives both
        /// the current codes and the last code used.
        /// </summary>
        public CydaLioStokOzelKodTanitimiType OzelKodTable(CydaLioStokOzelKodTanitimiType pType)
        {
            CydaLioStokOzelKodTanitimiType dokumBilgi = new CydaLioStokOzelKodTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            dokumBilgi.SonGrupKodu = new CydaLioStokOzelKodCI().SonOzelKodu(pType.StokOzelKodCLib.FirmaId, pType.StokOzelKodCLib.Tip, pType.ServisKontrol.KurumKod);
            DataTable OzelKodTable = new CydaLioStokOzelKodCI().OzelKodTable(pType.StokOzelKodCLib.FirmaId, pType.StokOzelKodCLib.Tip, pType.ServisKontrol.KurumKod);
            dokumBilgi.Data.Tables.Add(OzelKodTable);
            return dokumBilgi;
        }

        /// <summary>
        /// Navigates over KODU within the firm and Tip, counting only rows with ID &gt; 0, and
        /// pKomut must exactly equal one of the four literals. With codes 2, 4 and 7 under one Tip
        /// and current code 4, KAYITILK gives 2, KAYITONCEKI 2, KAYITSONRAKI 7 and KAYITSON 7.
        /// Codes under other Tips are never visited.
        /// </summary>
        public CydaLioStokOzelKodTanitimiType KayitKonumlan(string pKomut, CydaLioStokOzelKodTanitimiType pType)
        {
            CydaLioStokOzelKodTanitimiType dokumBilgi = new CydaLioStokOzelKodTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string Sql = "";
            if (pKomut == "KAYITILK")
            {
                Sql = @"SELECT MIN(KODU) AS KODU
                         FROM CYDALIO_STOKOZELKOD
                         WHERE ID > 0 
                               AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.StokOzelKodCLib.Tip) + @"
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.StokOzelKodCLib.FirmaId);
            }
            if (pKomut == "KAYITONCEKI")
            {
                Sql = @"SELECT MAX(KODU) AS KODU
                         FROM CYDALIO_STOKOZELKOD 
                         WHERE ID > 0                                
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.StokOzelKodCLib.FirmaId) + @" 
                               AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.StokOzelKodCLib.Tip) + @"
                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.StokOzelKodCLib.Kodu);
            }
            if (pKomut == "KAYITSONRAKI")
            {
                // When no higher code exists, MIN returns NULL; the reader below is then given
                // whatever GalvarexInt makes of that, so the result at the ends depends on that
                // conversion.
                Sql = @"SELECT MIN(KODU) AS KODU
                         FROM CYDALIO_STOKOZELKOD 
                         WHERE ID > 0 
                              AND FIRMAID =" + pType.StokOzelKodCLib.FirmaId.ToString() + @" 
                              AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.StokOzelKodCLib.Tip) + @"
                              AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.StokOzelKodCLib.Kodu);
            }
            if (pKomut == "KAYITSON")
            {
                Sql = @"SELECT MAX(KODU) AS KODU
                         FROM CYDALIO_STOKOZELKOD 
                         WHERE ID > 0 
                               AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.StokOzelKodCLib.Tip) + @"
                               AND FIRMAID =" + pType.StokOzelKodCLib.FirmaId.ToString();
            }
            // The scalar is converted to an int here, whereas the unit navigation reads a long.
            // The resulting code is then loaded in full with the same firm and Tip.
            int SonDeger = ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar(Sql, pType.ServisKontrol.KurumKod));
            dokumBilgi.StokOzelKodCLib = new CydaLioStokOzelKodCI().OkuKey(pType.StokOzelKodCLib.FirmaId,
                                                                             pType.StokOzelKodCLib.Tip,
                                                                             SonDeger,
                                                                             pType.ServisKontrol.KurumKod);
            return dokumBilgi;
        }
    }
}
