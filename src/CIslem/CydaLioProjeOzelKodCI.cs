/*
 * Reads, saves, deletes and lists special-code rows identified by company, TUR, TIP and a code
 * number, and each call sends its SQL to the database chosen by the institution code. OkuKey
 * resolves that four-part key to an ID and then loads the row through OkuId. Kayit uses OkuId only
 * as an existence check: it inserts through VtGalvarexId when needed and then runs the object's
 * update statement. SonOzelKodu and the table method work over the same company, TUR and TIP
 * slice, and Iptal deletes by ID and returns any Oracle error as text.
 */
using System.Collections.Generic;
using System.Data;
using Galvarex.Common;
using CydaLio.Lib;
using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.Lib.Yetki;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;


namespace CydaLio.WS.CIslem
{
    /// <summary>
    /// Data access for per-company special project codes in CYDALIO_PROJEOZELKOD; every call runs
    /// against the database of the institution whose code is passed in.
    /// </summary>
    public class CydaLioProjeOzelKodCI
    {
        /// <summary>
        /// Loads one row by primary key. With no match, it returns a new object whose KayitVarmi is
        /// not set to true, and callers check that flag instead of null.
        /// </summary>
        public CydaLioProjeOzelKodCL OkuId(long pId, string pKurumKodu)
        {
            CydaLioProjeOzelKodCL CydaLioProjeOzelKodCL = new CydaLioProjeOzelKodCL();
            // Because of ID > 0, which every query here repeats, a pId of zero or below never
            // matches a row.
            string Sql = "SELECT * FROM CYDALIO_PROJEOZELKOD WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
            DataTable Dt = null;
            Dt = VtIslem.ExecuteReader(Sql, pKurumKodu);
            // Only the first row is used. Each column passes through its ObjeDonustur Db
            // converter, and each assigned value goes to SetDegisenler.
            if (Dt.Rows.Count > 0)
            {
                CydaLioProjeOzelKodCL.KayitVarmi = true;
                CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.Id = ObjeDonustur.GalvarexDbLong(Dt.Rows[0]["ID"]));
                CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.FirmaId = ObjeDonustur.GalvarexDbLong(Dt.Rows[0]["FIRMAID"]));
                CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.Tur = ObjeDonustur.GalvarexDbInt(Dt.Rows[0]["TUR"]));
                CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.Tip = ObjeDonustur.GalvarexDbInt(Dt.Rows[0]["TIP"]));
                CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.Kodu = ObjeDonustur.GalvarexDbInt(Dt.Rows[0]["KODU"]));
                CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.Adi = ObjeDonustur.GalvarexDbString(Dt.Rows[0]["ADI"]));
                CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(Dt.Rows[0]["ILKKAYITKULLANICIID"]));
                CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(Dt.Rows[0]["SONKAYITKULLANICIID"]));
                CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(Dt.Rows[0]["ILKKAYITTARIHI"]));
                CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(Dt.Rows[0]["SONKAYITTARIHI"]));
                CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.LinkId = ObjeDonustur.GalvarexDbLong(Dt.Rows[0]["LINKID"]));
            }
            return CydaLioProjeOzelKodCL;
        }

        /// <summary>
        /// The parameters come in the order Tip then Tur, while the SQL checks TUR first; callers
        /// must keep the signature's order. The long values are compared against the columns that
        /// the object holds as ints.
        /// </summary>
        public CydaLioProjeOzelKodCL OkuKey(long pFirmaId, long pTip, long pTur, int pKodu, string pKurumKodu)
        {
            CydaLioProjeOzelKodCL CydaLioProjeOzelKodCL = new CydaLioProjeOzelKodCL();
            string Sql = @"SELECT ID 
                            FROM CYDALIO_PROJEOZELKOD
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND TUR =" + SqlVtIslem.SqlKolonEkle(pTur) + @"          
                                  AND TIP =" + SqlVtIslem.SqlKolonEkle(pTip) + @"
                                  AND KODU =" + SqlVtIslem.SqlKolonEkle(pKodu);
            DataTable Dt = null;
            Dt = VtIslem.ExecuteReader(Sql, pKurumKodu);
            // With no match an empty object comes back; with duplicates, the first ID returned is
            // loaded. OkuId then runs a second query for the full row.
            if (Dt.Rows.Count > 0)
            {
                CydaLioProjeOzelKodCL = OkuId(ObjeDonustur.GalvarexLong(Dt.Rows[0]["ID"]), pKurumKodu);
            }
            return CydaLioProjeOzelKodCL;
        }

        /// <summary>
        /// Returns the highest code number used so far for a company, kind and type. With no rows,
        /// MAX yields NULL, and the result depends on how GalvarexLong converts it.
        /// </summary>
        public long SonOzelKodu(long pFirmaId, long pTip, long pTur, string pKurumKodu)
        {
            // All three filters are combined with AND, so each company, TUR and TIP pairing has
            // its own run of codes. For example, codes 1, 2 and 5 under one pairing give 5
            // whatever codes other pairings use.
            return ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(@"SELECT MAX(KODU)
                            FROM CYDALIO_PROJEOZELKOD
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND TUR =" + SqlVtIslem.SqlKolonEkle(pTur) + @"
                                  AND TIP =" + SqlVtIslem.SqlKolonEkle(pTip), pKurumKodu));
        }

        /// <summary>
        /// Saves a special code. A positive Id whose row exists is updated; otherwise a row is
        /// inserted first. For example, Id 0 goes straight to the insert, and Id 42 with no stored
        /// row also inserts and comes back with the new key in Id.
        /// </summary>
        public CydaLioProjeOzelKodCL Kayit(CydaLioProjeOzelKodCL pIslem, ServisIstek paramIstek)
        {
            string KurumKodu = paramIstek.KurumKod;
            CydaLioProjeOzelKodCL CydaLioProjeOzelKodCL = new CydaLioProjeOzelKodCL();
            bool KayitVarmi = false;
            if (pIslem.Id > 0)
            {
                // The row read here serves only to set KayitVarmi; the object is replaced by pIslem
                // on the next step, so stored values never overwrite the caller's.
                CydaLioProjeOzelKodCL = OkuId(pIslem.Id, KurumKodu);

                if (CydaLioProjeOzelKodCL.KayitVarmi)
                {
                    KayitVarmi = true;
                }
            }
            CydaLioProjeOzelKodCL = pIslem;
            
            // Every save stamps the request's link number, the current user as last editor, and
            // the request's system date as the last save time.
            CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.LinkId = paramIstek.LinkNo);
            CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.SonKayitKullaniciId = paramIstek.KullaniciId);
            CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.SonKayitTarihi = ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
            CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.LinkId = paramIstek.LinkNo);

            // The first-entry user and date are dropped from the changed set so an update never
            // alters who created the row or when; on insert they are written by VtGalvarexId
            // below.
            CydaLioProjeOzelKodCL.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            CydaLioProjeOzelKodCL.SetDegisenlerKaldir("ILKKAYITTARIHI");
            // Reached when Id was not positive or OkuId found no row.
            if (!KayitVarmi)
            {
                GalvarexIdReturn GalvarexIdReturn = new GalvarexIdReturn();
                // VtGalvarexId receives the table, the ID column given as 0, the
                // AyniVarmi_Parametre mode, FIRMAID, TUR, TIP and KODU as the columns to match,
                // and ADI with the creation user and date as the values to write.
                GalvarexIdReturn = VtIslem.VtGalvarexId("CYDALIO_PROJEOZELKOD",
                                             new GalvarexColumn()
                                             {
                                                 ColAd = "ID",
                                                 ColValue = 0
                                             },
                                             GalvarexIdIslemTuru.AyniVarmi_Parametre,
                                             new List<GalvarexColumn>()
                                             {
                                                 new GalvarexColumn()
                                                 {
                                                     ColAd = "FIRMAID",
                                                     ColValue = CydaLioProjeOzelKodCL.FirmaId
                                                 },
                                                 new GalvarexColumn()
                                                 {
                                                     ColAd = "TUR",
                                                     ColValue = CydaLioProjeOzelKodCL.Tur
                                                 },
                                                 new GalvarexColumn()
                                                 {
                                                     ColAd = "TIP",
                                                     ColValue = CydaLioProjeOzelKodCL.Tip
                                                 },
                                                 new GalvarexColumn()
                                                 {
                                                     ColAd = "KODU",
                                                     ColValue =CydaLioProjeOzelKodCL.Kodu
                                                 }
                                             },
                                             new List<GalvarexColumn>()
                                             {
                                                 new GalvarexColumn()
                                                 {
                                                     ColAd = "ADI",
                                                     ColValue = CydaLioProjeOzelKodCL.Adi
                                                 },
                                                 new GalvarexColumn()
                                                 {
                                                     ColAd = "ILKKAYITKULLANICIID",
                                                     ColValue = paramIstek.KullaniciId
                                                 },
                                                 new GalvarexColumn()
                                                 {
                                                     ColAd = "ILKKAYITTARIHI",
                                                     ColValue = paramIstek.SistemTarih
                                                 }
                                             }, KurumKodu);
                // Id and Kodu are overwritten from the insert's result, so the object returned to
                // the caller holds the stored key and code, not the values it was sent with.
                CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.Id = GalvarexIdReturn.PkValue);
                CydaLioProjeOzelKodCL.SetDegisenler(CydaLioProjeOzelKodCL.Kodu = ObjeDonustur.GalvarexInt(GalvarexIdReturn.UiValue));
            }
            // Runs for new and existing rows alike; after an insert, the fields left in the
            // changed set are written to the new row.
            VtIslem.ExecuteNonQuery(CydaLioProjeOzelKodCL.GetUpdate(), KurumKodu);
            return CydaLioProjeOzelKodCL;
        }

        /// <summary>
        /// Returns an empty string when the delete ran or when pId was not positive, and otherwise
        /// the fixed prefix plus the Oracle error text. Other exception types propagate to the
        /// caller.
        /// </summary>
        public string Iptal(long pId, ServisIstek paramIstek)
        {
            string HataStr = "";
            string KurumKodu = paramIstek.KurumKod;
            if (pId>0)
            {
                try
                {
                    VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_PROJEOZELKOD WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId), KurumKodu);
                }
                catch (OracleException ex)
                {
                    HataStr = "İptal edilemiyor(CydaLioProjeOzelKodCI)" + ex.Message;
                    return HataStr;
                }
            }
            return HataStr;
        }


        /// <summary>
        /// Returns all columns of the codes for one company, TUR and TIP. Since the filter fixes
        /// FIRMAID and TIP, the ordering is in effect by KODU.
        /// </summary>
        public DataTable ProjeOzelKodTable(long pFirmaId, long pTip, long pTur, string pKurumKodu)
        {
            DataTable dt = VtIslem.ExecuteReader(@"SELECT *
                     FROM CYDALIO_PROJEOZELKOD
                     WHERE ID > 0 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                           AND TUR =" + SqlVtIslem.SqlKolonEkle(pTur) + @"
                           AND TIP =" + SqlVtIslem.SqlKolonEkle(pTip) + @"
                     ORDER BY FIRMAID,TIP,KODU"
            , pKurumKodu);
            // The table is named before it is returned, so callers can find it by that name.
            dt.TableName = "PROJEOZELKOD";
            return dt;
        }
    }
}
