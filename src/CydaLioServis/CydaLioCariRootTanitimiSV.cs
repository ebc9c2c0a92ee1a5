/*
 * Service methods for a record made of one header and its detail rows, all answering with a new
 * CydaLioCariRootTanitimiType. Each method first passes the request's ServisKontrol to
 * ServisIstekIslemCI.IstekKontrol. Header work goes to CydaLioCariRootBaslikCI and detail work
 * goes to CydaLioCariRootDetayCI, both run against the database named by KurumKod. Kayit and Iptal
 * run their header and detail steps in one TransactionScope and leave it uncompleted on any
 * failure. Errors reach the caller as IslemSonuc set to true with a message in IslemSonucAciklama.
 * KayitKonumlan steps through headers in KODU order.
 */
using Fatura.Lib;
using Oracle.DataAccess.Client;
using System;
using System.Data;
using System.Transactions;
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.WS.CIslem;
using CydaLio.WS.CIslem;
using CydaLio.Lib.CInterface;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioCariRootTanitimiSV : ICydaLioCariRootTanitimiSV
    {
        /// <summary>
        /// Fills only SonCariKodu, taken from the header helper for the FirmaId inside
        /// CariKartRootBaslikCLib; no other part of the response is set.
        /// </summary>
        public CydaLioCariRootTanitimiType SonRootKodu(CydaLioCariRootTanitimiType pType)
        {
            CydaLioCariRootTanitimiType vType = new CydaLioCariRootTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            vType.SonCariKodu = new CydaLioCariRootBaslikCI().SonRootKodu(pType.CariKartRootBaslikCLib.FirmaId, pType.ServisKontrol.KurumKod);
            return vType;
        }

        /// <summary>
        /// Loads the header by FirmaId and Kodu, then reads the detail rows by the Id of the loaded
        /// header rather than any Id in the request, and appends them to Data as one table.
        /// </summary>
        public CydaLioCariRootTanitimiType OkuKey(CydaLioCariRootTanitimiType pType)
        {
            CydaLioCariRootTanitimiType vType = new CydaLioCariRootTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            vType.CariKartRootBaslikCLib = new CydaLioCariRootBaslikCI().OkuKey(pType.CariKartRootBaslikCLib.FirmaId, pType.CariKartRootBaslikCLib.Kodu, pType.ServisKontrol.KurumKod);
            DataTable dtTable = new CydaLioCariRootDetayCI().CariKartRootDetayTable(vType.CariKartRootBaslikCLib.Id, pType.ServisKontrol.KurumKod);
            vType.Data.Tables.Add(dtTable);

            return vType;
        }

        /// <summary>
        /// The header is saved first because the detail rows are keyed by the Id that save returns,
        /// so a new header needs its Id before its details can be written.
        /// </summary>
        public CydaLioCariRootTanitimiType Kayit(CydaLioCariRootTanitimiType pType)
        {
            CydaLioCariRootTanitimiType vType = new CydaLioCariRootTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);


            // A name that is empty or only whitespace after conversion stops the request before
            // any database work, returning IslemSonuc true and this message.
            if (ObjeDonustur.GalvarexString(pType.CariKartRootBaslikCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.CariKartRootBaslikCLib.Adi).Trim().Equals(""))
            {
                vType.IslemSonuc = true;
                vType.IslemSonucAciklama = "Cari Root Adı boş geçilemez(CydaLioCariRootTanitimiSV)";
                return vType;
            }

            using (var ts = new TransactionScope())
            {
                //transactionScope oluştuuldu
                //Burada tüm vt işlemleri yapılmalı.
                vType.CariKartRootBaslikCLib = new CydaLioCariRootBaslikCI().Kayit(pType.CariKartRootBaslikCLib, pType.ServisKontrol);

                try
                {
                    // Deletes every stored detail row of this header, so the list in
                    // CariKartRootDetayListCLib replaces the old rows instead of merging with
                    // them. For example, a header holding rows A, B and C that is saved with the
                    // list B, D keeps only the rows written from that new list.
                    VtIslem.ExecuteNonQuery(@"DELETE FROM CYDALIO_CARIROOTDETAY 
                             WHERE ID > 0
                                   AND ROOTBASLIKID =" + SqlVtIslem.SqlKolonEkle(vType.CariKartRootBaslikCLib.Id), pType.ServisKontrol.KurumKod);

                }
                catch (OracleException ex)
                {
                    // An Oracle error on the delete disposes the scope without Complete, which
                    // aborts its transaction, and the database message is returned as the error
                    // text.
                    ts.Dispose();
                    vType.IslemSonuc = true;
                    vType.IslemSonucAciklama = ex.Message;
                    return vType;
                }
                vType.CariKartRootDetayCLib = new CydaLioCariRootDetayCI().Kayit(vType.CariKartRootBaslikCLib.Id, pType.CariKartRootDetayListCLib, pType.ServisKontrol);

                // The detail helper reports failure through a non-empty SonucAciklama instead of
                // an exception, and such a message aborts the scope in the same way.
                if (vType.CariKartRootDetayCLib.SonucAciklama.Length > 0)
                {
                    ts.Dispose();
                    vType.IslemSonuc = true;
                    vType.IslemSonucAciklama = vType.CariKartRootDetayCLib.SonucAciklama;
                    return vType;
                }

                // The detail rows are re-read inside the scope before Complete, so the response
                // shows them as stored by this request.
                DataTable dtTable = new CydaLioCariRootDetayCI().CariKartRootDetayTable(vType.CariKartRootBaslikCLib.Id, pType.ServisKontrol.KurumKod);
                vType.Data.Tables.Add(dtTable);
                // Complete is the last step and runs only when the delete and the detail save both
                // passed.
                ts.Complete();
            }



            return vType;
        }

        /// <summary>
        /// Cancels every detail row of the header identified by the request's Id, one call per row,
        /// and then cancels the header itself, all inside one scope.
        /// </summary>
        public CydaLioCariRootTanitimiType Iptal(CydaLioCariRootTanitimiType pType)
        {
            CydaLioCariRootTanitimiType vType = new CydaLioCariRootTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string Sonuc = "";
            using (var ts = new TransactionScope())
            {
                DataTable dtTable = new CydaLioCariRootDetayCI().CariKartRootDetayTable(pType.CariKartRootBaslikCLib.Id, pType.ServisKontrol.KurumKod);
                foreach (DataRow item in dtTable.Rows)
                {
                    // Each row's ID column is converted to long and passed on its own to the
                    // detail cancel.
                    long CariRootDetayId = ObjeDonustur.GalvarexLong(item["ID"]);
                    
                    Sonuc = new CydaLioCariRootDetayCI().Iptal(CariRootDetayId, pType.ServisKontrol);
                    // The first non-empty result stops the loop, aborts the scope and returns that
                    // message, and no later rows are tried.
                    if (Sonuc.Length > 0)
                    {
                        
                        ts.Dispose();
                        vType.IslemSonuc = true;
                        vType.IslemSonucAciklama = Sonuc;
                        return vType;
                    }
                }
                // A header cancel failure rolls back the detail cancellations above too.
                Sonuc = new CydaLioCariRootBaslikCI().Iptal(pType.CariKartRootBaslikCLib.Id, pType.ServisKontrol);
                if (Sonuc.Length > 0)
                {
                    ts.Dispose();
                    vType.IslemSonuc = true;
                    vType.IslemSonucAciklama = Sonuc;
                    return vType;
                }
                // Reached only when every detail cancel and the header cancel returned an empty
                // string.
                ts.Complete();
            }

            return vType;
        }

        /// <summary>
        /// Cancels one detail row by its Id without a TransactionScope and without touching the
        /// header, and passes a non-empty result back as the error.
        /// </summary>
        public CydaLioCariRootTanitimiType SatirIptal(CydaLioCariRootTanitimiType pType)
        {
            CydaLioCariRootTanitimiType vType = new CydaLioCariRootTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string Sonuc = "";

            Sonuc = new CydaLioCariRootDetayCI().Iptal(pType.CariKartRootDetayCLib.Id, pType.ServisKontrol);
            if (Sonuc.Length > 0)
            {
                vType.IslemSonuc = true;
                vType.IslemSonucAciklama = Sonuc;
                return vType;
            }

            return vType;
        }

        /// <summary>
        /// Runs a query that returns a single KODU within the firm and then loads that header with
        /// OkuKey. For example, with codes 3, 7 and 12 and a current Kodu of 7, KAYITONCEKI takes
        /// MAX below 7, which is 3, and KAYITSONRAKI takes MIN above 7, which is 12.
        /// </summary>
        public CydaLioCariRootTanitimiType KayitKonumlan(string pKomut, CydaLioCariRootTanitimiType pType)
        {
            CydaLioCariRootTanitimiType vType = new CydaLioCariRootTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // A pKomut that matches none of the four branches leaves sSQL empty.
            string sSQL = "";


            if (pKomut == "KAYITILK")
            {
                sSQL = @"SELECT MIN(KODU) AS KODU
                         FROM CYDALIO_CARIROOTBASLIK
                         WHERE ID > 0 
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariKartRootBaslikCLib.FirmaId);

            }

            if (pKomut == "KAYITONCEKI")
            {
                sSQL = @"SELECT MAX(KODU) AS KODU 
                         FROM CYDALIO_CARIROOTBASLIK
                         WHERE ID > 0                                
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariKartRootBaslikCLib.FirmaId) + @" 
                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.CariKartRootBaslikCLib.Kodu);
            }
            if (pKomut == "KAYITSONRAKI")
            {
                sSQL = @"SELECT MIN(KODU) AS KODU
                         FROM CYDALIO_CARIROOTBASLIK 
                         WHERE ID > 0 
                               AND FIRMAID =" + pType.CariKartRootBaslikCLib.FirmaId + @" 
                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.CariKartRootBaslikCLib.Kodu);


            }
            if (pKomut == "KAYITSON")
            {
                sSQL = @"SELECT MAX(KODU) AS KODU
                         FROM CYDALIO_CARIROOTBASLIK 
                         WHERE ID > 0
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariKartRootBaslikCLib.FirmaId);


            }
            // The scalar is converted to long because the header code is numeric, and the header
            // is then read with the request's FirmaId.
            long SonKayit = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(sSQL, pType.ServisKontrol.KurumKod));
            vType.CariKartRootBaslikCLib = new CydaLioCariRootBaslikCI().OkuKey(pType.CariKartRootBaslikCLib.FirmaId, SonKayit, pType.ServisKontrol.KurumKod);
            return vType;
        }

        /// <summary>
        /// Uses the top-level pType.FirmaId, not the FirmaId inside CariKartRootBaslikCLib that the
        /// other methods read.
        /// </summary>
        public CydaLioCariRootTanitimiType CariRootBaslikListe(CydaLioCariRootTanitimiType pType)
        {
            CydaLioCariRootTanitimiType vType = new CydaLioCariRootTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);


            // All headers of the firm are returned as one table in Data.
            DataTable dtTable = new CydaLioCariRootBaslikCI().CariKartRootBaslikTable(pType.FirmaId, pType.ServisKontrol.KurumKod);
            vType.Data.Tables.Add(dtTable);

            return vType;
        }
    }
}
