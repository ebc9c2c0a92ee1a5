/*
 * Serves stock unit definitions: the unit and e-invoice unit lists, the last used unit code,
 * single units by code, saving, cancelling, and first, previous, next and last navigation over
 * unit codes. Each call checks the request with ServisIstekIslemCI.IstekKontrol, works through new
 * CydaLioStokBirimCI objects, and fills a new CydaLioStokBirimTanitimiType. Save and cancel both
 * end by reloading the firm's full unit table, so the same reply carries a refreshed list.
 */
using Galvarex.Common;
using GalvarexDestek.Lib.CLib;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.CIslem;
using GalvarexDestek.WS.Vt;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.WS.CIslem;
using System;
using System.Data;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioStokBirimTanitimiSV : ICydaLioStokBirimTanitimiSV
    {              

        public CydaLioStokBirimTanitimiType SabitYukleme(CydaLioStokBirimTanitimiType pType) 
        {
            CydaLioStokBirimTanitimiType dokumBilgi = new CydaLioStokBirimTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            DataTable BirimTable = new CydaLioStokBirimCI().BirimTable(pType.StokBirimCLib.FirmaId,pType.ServisKontrol.KurumKod);
            dokumBilgi.Data.Tables.Add(BirimTable);

            // Reassigning the variable leaves the first table in place. The reply ends up with the
            // firm's unit table at index 0 and the e-invoice unit table at index 1.
            BirimTable = new StokEFaturaBirim().StokEFaturaBirimTable();
            dokumBilgi.Data.Tables.Add(BirimTable);
            return dokumBilgi;
        }

        public CydaLioStokBirimTanitimiType SonBirimKodu(CydaLioStokBirimTanitimiType pType)
        {
            CydaLioStokBirimTanitimiType dokumBilgi = new CydaLioStokBirimTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            dokumBilgi.SonBirimKodu = new CydaLioStokBirimCI().SonBirimKodu(pType.StokBirimCLib.FirmaId, pType.ServisKontrol.KurumKod);
            return dokumBilgi;
        }

        public CydaLioStokBirimTanitimiType OkuKey(CydaLioStokBirimTanitimiType pType)
        {
            CydaLioStokBirimTanitimiType dokumBilgi = new CydaLioStokBirimTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            dokumBilgi.StokBirimCLib = new CydaLioStokBirimCI().OkuKey(pType.StokBirimCLib.FirmaId, 
                                                                         pType.StokBirimCLib.Kodu,
                                                                         pType.ServisKontrol.KurumKod);
            return dokumBilgi;
        }

        public CydaLioStokBirimTanitimiType Kayit(CydaLioStokBirimTanitimiType pType)
        {
            CydaLioStokBirimTanitimiType DokumBilgi = new CydaLioStokBirimTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // A name that is empty or only whitespace is rejected before anything is saved. The
            // reply then carries IslemSonuc true and a message naming this service. GalvarexString
            // is applied before Trim, so Trim runs on the converted value rather than on Adi
            // itself.
            if (ObjeDonustur.GalvarexString(pType.StokBirimCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.StokBirimCLib.Adi).Trim().Equals(""))
            {
                DokumBilgi.IslemSonuc = true;
                DokumBilgi.IslemSonucAciklama = "Adı boş geçilemez(CydaLioStokBirimTanitimiSV)";
                return DokumBilgi;
            }
            // When no unit kind is given, "BIRIMCINSI" is passed to SetDegisenlerBosalt on the
            // incoming object before the save. This is the only method of this class that changes
            // the request object.
            if (pType.StokBirimCLib.BirimCinsi == null)
                {
                    pType.StokBirimCLib.SetDegisenlerBosalt("BIRIMCINSI");
                }
                

            DokumBilgi.StokBirimCLib = new CydaLioStokBirimCI().Kayit(pType.StokBirimCLib, pType.ServisKontrol);
            // The list is reloaded after the save, using the request's firm id, so it is read once
            // the new record has been written.
            DataTable BirimTable = new CydaLioStokBirimCI().BirimTable(pType.StokBirimCLib.FirmaId, pType.ServisKontrol.KurumKod);
            DokumBilgi.Data.Tables.Add(BirimTable);
            return DokumBilgi;
        }

        public CydaLioStokBirimTanitimiType Iptal(CydaLioStokBirimTanitimiType pType)
        {
            CydaLioStokBirimTanitimiType dokumBilgi = new CydaLioStokBirimTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // Cancels by record Id rather than by code. A non-empty message is copied without a
            // suffix and flagged through IslemSonuc.
            string IslemSonucAciklama = new CydaLioStokBirimCI().Iptal(pType.StokBirimCLib.Id, pType.ServisKontrol);
            if (IslemSonucAciklama.Length > 0)
            {
                dokumBilgi.IslemSonuc = true;
                dokumBilgi.IslemSonucAciklama = IslemSonucAciklama;
            }
            // The unit table is reloaded whether or not the cancel reported a message, so the
            // caller's list is refreshed either way.
            DataTable BirimTable = new CydaLioStokBirimCI().BirimTable(pType.StokBirimCLib.FirmaId, pType.ServisKontrol.KurumKod);           
            dokumBilgi.Data.Tables.Add(BirimTable);
            return dokumBilgi;
        }

        /// <summary>
        /// Moves to the first, previous, next or last unit by KODU within the request's firm,
        /// counting only rows with ID &gt; 0. pKomut must match one of the four literals exactly.
        /// For codes 3, 5 and 9 with current code 5, KAYITONCEKI takes MAX below 5, giving 3, and
        /// KAYITSONRAKI takes MIN above 5, giving 9. The chosen code is then read in full through
        /// OkuKey.
        /// </summary>
        public CydaLioStokBirimTanitimiType KayitKonumlan(string pKomut, CydaLioStokBirimTanitimiType pType)
        {
            CydaLioStokBirimTanitimiType dokumBilgi = new CydaLioStokBirimTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string Sql = "";
            if (pKomut == "KAYITILK")
            {
                Sql = @"SELECT MIN(KODU) AS KODU 
                         FROM CYDALIO_STOKBIRIM
                         WHERE ID > 0 
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.StokBirimCLib.FirmaId);
            }
            if (pKomut == "KAYITONCEKI")
            {
                Sql = @"SELECT MAX(KODU) AS KODU
                         FROM CYDALIO_STOKBIRIM 
                         WHERE ID > 0                                
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.StokBirimCLib.FirmaId) + @" 
                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.StokBirimCLib.Kodu);
            }
            if (pKomut == "KAYITSONRAKI")
            {
                Sql = @"SELECT MIN(KODU) AS KODU
                         FROM CYDALIO_STOKBIRIM 
                         WHERE ID > 0 
                               AND FIRMAID =" + pType.StokBirimCLib.FirmaId.ToString() + @" 
                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.StokBirimCLib.Kodu);
            }
            if (pKomut == "KAYITSON")
            {
                Sql = @"SELECT MAX(KODU) AS KODU
                         FROM CYDALIO_STOKBIRIM 
                         WHERE ID > 0 
                               AND FIRMAID =" + pType.StokBirimCLib.FirmaId.ToString();
            }
            // MIN or MAX gives NULL when no record qualifies, so at the first or last unit the
            // lookup key is whatever GalvarexLong makes of NULL.
            long SonDeger = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(Sql, pType.ServisKontrol.KurumKod));
            dokumBilgi.StokBirimCLib = new CydaLioStokBirimCI().OkuKey(pType.StokBirimCLib.FirmaId,
                                                                              SonDeger, 
                                                                              pType.ServisKontrol.KurumKod);
            return dokumBilgi;
        }
    }
}
