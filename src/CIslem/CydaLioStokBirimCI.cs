/*
 * Reads, saves, deletes and lists rows of the CYDALIO_STOKBIRIM table through VtIslem, with every
 * query sent to the database chosen by the caller's institution code. Single reads build a
 * CydaLioStokBirimCL by copying columns through SetDegisenler, and the key lookup turns FIRMAID
 * and KODU into an ID before reusing the ID read. Saving checks by ID whether the row exists,
 * allocates ID and KODU for new rows, and then runs the update built by GetUpdate. Save reports
 * failures in SonucAciklama, and delete returns Oracle errors as its result string.
 */
using System;
using System.Collections.Generic;
using CydaLio.Lib.CLib;
using System.Data;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.Lib.Vt;

namespace CydaLio.WS.CIslem
{
    public class CydaLioStokBirimCI
    {
        /// <summary>
        /// Returns a fresh object with KayitVarmi left unset when no row matches; a pId of 0 or
        /// below never matches because of the ID &gt; 0 filter. Only the first row is read, and
        /// each assignment is wrapped in SetDegisenler, the same call Kayit uses before GetUpdate.
        /// </summary>
        public CydaLioStokBirimCL OkuId(long pId, string pKurumKodu)
        {
            CydaLioStokBirimCL birim = new CydaLioStokBirimCL();
            string sql = "SELECT * " +
                            "FROM CYDALIO_STOKBIRIM " +
                            "WHERE ID > 0 " +
                                  "AND ID =" + pId.SqlKolonEkle();

            DataTable dt = null;
            dt = VtIslem.ExecuteReader(sql, pKurumKodu);
            if (dt.Rows.Count > 0)
            {
                birim.KayitVarmi = true;
                birim.SetDegisenler(birim.Id = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ID"]));
                birim.SetDegisenler(birim.FirmaId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
                birim.SetDegisenler(birim.Kodu = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["KODU"]));
                birim.SetDegisenler(birim.BirimCinsi = Galvarex.Common.ObjeDonustur.GalvarexDbInt(dt.Rows[0]["BIRIMCINSI"]));
                birim.SetDegisenler(birim.Adi = Galvarex.Common.ObjeDonustur.GalvarexDbString(dt.Rows[0]["ADI"]));
                birim.SetDegisenler(birim.EFaturaKodu = Galvarex.Common.ObjeDonustur.GalvarexDbString(dt.Rows[0]["EFATURAKODU"]));
                birim.SetDegisenler(birim.IlkKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
                birim.SetDegisenler(birim.SonKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
                birim.SetDegisenler(birim.IlkKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
                birim.SetDegisenler(birim.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
                birim.SetDegisenler(birim.LinkId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
            }
            return birim;
        }

        /// <summary>
        /// Makes two round trips: the first query only finds the ID for the FIRMAID and KODU pair,
        /// and OkuId then loads the full row, so both reads share one column mapping. If several
        /// rows share the pair, the first row returned decides; with none, an empty object comes
        /// back.
        /// </summary>
        public CydaLioStokBirimCL OkuKey(long pFirmaId,
                                              long pKodu,
                                              string pKurumKodu)
        {
            CydaLioStokBirimCL birim = new CydaLioStokBirimCL();
            string sql = "SELECT ID " +
                            "FROM CYDALIO_STOKBIRIM " +
                            "WHERE ID > 0 " +
                                  "AND FIRMAID =" + pFirmaId.SqlKolonEkle()+
                                  " AND KODU =" + pKodu.SqlKolonEkle();

            DataTable dt = null;
            dt = VtIslem.ExecuteReader(sql, pKurumKodu);
            if (dt.Rows.Count > 0)
            {
                birim = OkuId(Galvarex.Common.ObjeDonustur.GalvarexLong(dt.Rows[0]["ID"]), pKurumKodu);
            }
            return birim;
        }
        /// <summary>
        /// MAX(KODU) yields no value when the company has no units; the result is whatever
        /// GalvarexLong makes of that.
        /// </summary>
        public long SonBirimKodu(long pFirmaId,string pKurumKodu)
        {
            // Only reads the current maximum; Kayit does not use this method and gets new codes
            // from VtGalvarexId instead.
            return Galvarex.Common.ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar("SELECT MAX(KODU)" +
                                               " FROM CYDALIO_STOKBIRIM " +
                                               "WHERE ID > 0 " +
                                                     "AND FIRMAID =" + pFirmaId.SqlKolonEkle(),pKurumKodu ));
        }
        /// <summary>
        /// Chooses insert or update by whether pIslem.Id names an existing row: an Id of 0, a
        /// negative Id, or an Id with no row all take the allocation path. The object returned is
        /// pIslem itself, changed in place, and errors are reported in SonucAciklama rather than
        /// thrown.
        /// </summary>
        public CydaLioStokBirimCL Kayit(CydaLioStokBirimCL pIslem, ServisIstek paramIstek)
        {
            string pKurumKodu=paramIstek.KurumKod;
            CydaLioStokBirimCL birim = new CydaLioStokBirimCL();
            bool kayitvarmi = false;
            if (pIslem.Id > 0)
            {
                birim = OkuId(pIslem.Id, pKurumKodu);
                if (birim.KayitVarmi == true)
                {
                    kayitvarmi = true;
                }
            }
            // The row read above only sets kayitvarmi; from here on the caller's object is what
            // gets written.
            birim = pIslem;
            birim.SetDegisenler(birim.LinkId = paramIstek.LinkNo);
            birim.SetDegisenler(birim.SonKayitKullaniciId = paramIstek.KullaniciId);
            birim.SetDegisenler(birim.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
            birim.SetDegisenler(birim.LinkId = paramIstek.LinkNo);
            // The first-record user and date are taken out of the change set, so an update does
            // not write them; new rows get them from the column list passed to VtGalvarexId.
            birim.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            birim.SetDegisenlerKaldir("ILKKAYITTARIHI");
            try
            {
                // New rows get their Id and Kodu from VtGalvarexId with Sonrakikodu, keyed on
                // FIRMAID and KODU. Any Kodu the caller sent is replaced by the allocated UiValue,
                // so read Kodu back from the returned object.
                if (kayitvarmi == false)
                {

                    GalvarexIdReturn idReturn= new GalvarexIdReturn();
                    idReturn = VtIslem.VtGalvarexId("CYDALIO_STOKBIRIM",
                                                              new GalvarexColumn { ColAd = "ID", ColValue = 0 },
                                                              GalvarexIdIslemTuru.Sonrakikodu,
                                                              new List<GalvarexColumn>
                                                              {
                                                                new GalvarexColumn { ColAd = "FIRMAID", ColValue=birim.FirmaId },
                                                                new GalvarexColumn { ColAd = "KODU", ColValue=birim.Kodu },
                                                              },
                                                              new List<GalvarexColumn>
                                                              {
                                                                new GalvarexColumn { ColAd = "ADI", ColValue=birim.Adi },
                                                                new GalvarexColumn { ColAd = "ILKKAYITKULLANICIID",ColValue=paramIstek.KullaniciId },
                                                                new GalvarexColumn { ColAd = "ILKKAYITTARIHI", ColValue=paramIstek.SistemTarih}
                                                              },
                                                              pKurumKodu);

                    // Example: if the allocation returns PkValue 57 and UiValue 12, the object
                    // leaves with Id 57 and Kodu 12, and both go into the change set used by the
                    // update below.
                    birim.SetDegisenler(birim.Id = idReturn.PkValue);
                    birim.SetDegisenler(birim.Kodu= Galvarex.Common.ObjeDonustur.GalvarexLong(idReturn.UiValue));
                }
            }
            catch (Exception ex)
            {
                // Returning here skips the update step below.
                birim.SonucAciklama = ex.Message + "(StokBirimCI)";
                return birim;
            }
            try
            {
                // Runs for new and existing rows alike, writing whatever GetUpdate builds from the
                // object's current state.
                VtIslem.ExecuteNonQuery(birim.GetUpdate(), pKurumKodu);
            }
            catch (Exception ex)
            {
                birim.SonucAciklama = ex.Message + "(StokBirimCI)";
                return birim;
            }
            return birim;
        }

        /// <summary>
        /// Deletes by ID and returns an empty string on success, or when pId is 0 or below, in
        /// which case no statement runs. Only Oracle exceptions become a message; any other
        /// exception reaches the caller.
        /// </summary>
        public string Iptal(long pId,ServisIstek paramIstek)
        {
            string sonuc = "";
            string pKurumKodu=paramIstek.KurumKod;
            if (pId > 0)
            {
                try
                {
                    VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_STOKBIRIM " +
                                             " WHERE ID > 0 " +
                                                   " AND ID =" + pId.SqlKolonEkle(),
                                                   pKurumKodu);

                }
                catch (Oracle.DataAccess.Client.OracleException oex)
                {
                    sonuc = "İptal edilemiyor(StokBirimCI)" + oex.Message;
                    return sonuc;
                }
            }
            return sonuc;
        }

        /// <summary>
        /// Returns all columns of one company's units. FIRMAID is fixed by the filter, so the
        /// ordering in effect runs by KODU.
        /// </summary>
        public DataTable BirimTable(long pFirmaId,string pKurumKodu)
        {
            DataTable dt = VtIslem.ExecuteReader("SELECT *" +
                                     " FROM CYDALIO_STOKBIRIM " +
                                     "WHERE ID > 0 " +
                                           "AND FIRMAID =" + pFirmaId.SqlKolonEkle()+
                                     " ORDER BY FIRMAID,KODU", pKurumKodu);
            dt.TableName = "STOKBIRIM";
            return dt;
        }
    }
}
