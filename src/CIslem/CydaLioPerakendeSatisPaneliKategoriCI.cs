/*
 * Reads, saves, deletes and lists stock-group rows for one company, and each call sends its SQL to
 * the database chosen by the institution code. OkuKey finds a row's ID by company, parent and
 * code, then hands off to OkuId, which fills an object field by field. Kayit uses OkuId to decide
 * between inserting a row and updating one, and on both paths ends by running the update statement
 * that the object builds. Iptal deletes by ID and turns Oracle errors into a message string, and
 * the table method lists the panel categories.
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
    /// Data access for the product categories shown on the retail sales panel, kept as
    /// CYDALIO_STOKGRUP rows. Panel categories are the rows whose PARENTID is 1000.
    /// </summary>
    public class CydaLioPerakendeSatisPaneliKategoriCI
    {
        /// <summary>
        /// Loads one row by primary key. When nothing matches, it returns the freshly constructed
        /// object with KayitVarmi not set to true, so callers test that flag rather than checking
        /// for null.
        /// </summary>
        public CydaLioStokGrupCL OkuId(long pId, string pKurumKodu)
        {
            CydaLioStokGrupCL CydaLioStokGrupCL = new CydaLioStokGrupCL();
            // The ID > 0 condition, repeated in every query here, keeps rows with zero or negative
            // IDs out of reach, so a pId of 0 never finds a row.
            string Sql = "SELECT * FROM CYDALIO_STOKGRUP WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
            DataTable Dt = null;
            Dt = VtIslem.ExecuteReader(Sql, pKurumKodu);
            // Only the first row is read. Each column goes through the matching ObjeDonustur Db
            // converter, and each assigned value is passed to SetDegisenler.
            if (Dt.Rows.Count > 0)
            {
                CydaLioStokGrupCL.KayitVarmi = true;
                CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.Id = ObjeDonustur.GalvarexDbLong(Dt.Rows[0]["ID"]));
                CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.FirmaId = ObjeDonustur.GalvarexDbLong(Dt.Rows[0]["FIRMAID"]));
                CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.ParentId = ObjeDonustur.GalvarexDbLong(Dt.Rows[0]["PARENTID"]));
                CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.Kodu = ObjeDonustur.GalvarexDbInt(Dt.Rows[0]["KODU"]));
                CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.Adi = ObjeDonustur.GalvarexDbString(Dt.Rows[0]["ADI"]));
                CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.HizliSatisGrup = ObjeDonustur.GalvarexDbInt(Dt.Rows[0]["HIZLISATISGRUP"]));
                CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.HizliSatisGrupSira = ObjeDonustur.GalvarexDbInt(Dt.Rows[0]["HIZLISATISGRUPSIRA"]));
                CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(Dt.Rows[0]["ILKKAYITKULLANICIID"]));
                CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(Dt.Rows[0]["SONKAYITKULLANICIID"]));
                CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(Dt.Rows[0]["ILKKAYITTARIHI"]));
                CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(Dt.Rows[0]["SONKAYITTARIHI"]));
                CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.LinkId = ObjeDonustur.GalvarexDbLong(Dt.Rows[0]["LINKID"]));
            }
            return CydaLioStokGrupCL;
        }

        /// <summary>
        /// Two-step lookup: the first query fetches only the ID for the company, parent and code
        /// combination, and OkuId then loads the full row, so a hit costs two round trips to the
        /// database.
        /// </summary>
        public CydaLioStokGrupCL OkuKey(long pFirmaId, long pParentId, int pKodu, string pKurumKodu)
        {
            CydaLioStokGrupCL CydaLioStokGrupCL = new CydaLioStokGrupCL();
            string Sql = @"SELECT ID 
                            FROM CYDALIO_STOKGRUP
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pParentId) + @"
                                  AND KODU =" + SqlVtIslem.SqlKolonEkle(pKodu);
            DataTable Dt = null;
            Dt = VtIslem.ExecuteReader(Sql, pKurumKodu);
            // If several rows share the key, the first one returned is used; with none, an object
            // with KayitVarmi unset comes back.
            if (Dt.Rows.Count > 0)
            {
                CydaLioStokGrupCL = OkuId(ObjeDonustur.GalvarexLong(Dt.Rows[0]["ID"]), pKurumKodu);
            }
            return CydaLioStokGrupCL;
        }

        /// <summary>
        /// Returns the highest KODU under the given parent for the company. The query requires both
        /// PARENTID = 1000 and PARENTID equal to pParentId, so rows can match only when pParentId
        /// is 1000. Otherwise MAX yields NULL and the result is whatever GalvarexLong makes of it.
        /// </summary>
        public long SonGrupKodu(long pFirmaId, long pParentId, string pKurumKodu)
        {
            return ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(@"SELECT MAX(KODU) 
                            FROM CYDALIO_STOKGRUP
                            WHERE ID > 0 
                                  AND PARENTID = 1000
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pParentId), pKurumKodu));
        }

        /// <summary>
        /// Saves a category: a positive Id that OkuId finds is updated, and anything else is
        /// inserted first. Example: Id 0 skips the lookup and inserts; Id 42 with no stored row
        /// also inserts, and its Id is replaced by the key the insert returns.
        /// </summary>
        public CydaLioStokGrupCL Kayit(CydaLioStokGrupCL pIslem, ServisIstek paramIstek)
        {
            string KurumKodu = paramIstek.KurumKod;
            CydaLioStokGrupCL CydaLioStokGrupCL = new CydaLioStokGrupCL();
            bool KayitVarmi = false;
            if (pIslem.Id > 0)
            {
                // Used only to learn whether the row exists; the loaded values are discarded when
                // pIslem takes over on the next step.
                CydaLioStokGrupCL = OkuId(pIslem.Id, KurumKodu);

                if (CydaLioStokGrupCL.KayitVarmi)
                {
                    KayitVarmi = true;
                }
            }
            CydaLioStokGrupCL = pIslem;
            
            // The audit fields come from the request: the link number, the current user as last
            // editor, and the request's system date as the last save time.
            CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.LinkId = paramIstek.LinkNo);
            CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.SonKayitKullaniciId = paramIstek.KullaniciId);
            CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.SonKayitTarihi = ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
            CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.LinkId = paramIstek.LinkNo);

            // The creation user and date are kept out of the update; for a new row they are passed
            // to VtGalvarexId below instead.
            CydaLioStokGrupCL.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            CydaLioStokGrupCL.SetDegisenlerKaldir("ILKKAYITTARIHI");
            if (!KayitVarmi)
            {
                // Inserts through VtGalvarexId with the ID column given as 0, FIRMAID, PARENTID
                // and KODU as the columns checked under AyniVarmi_Parametre, and ADI plus the
                // creation user and date as the values to write.
                GalvarexIdReturn GalvarexIdReturn = new GalvarexIdReturn();
                GalvarexIdReturn = VtIslem.VtGalvarexId("CYDALIO_STOKGRUP",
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
                                                     ColValue = CydaLioStokGrupCL.FirmaId
                                                 },
                                                 new GalvarexColumn()
                                                 {
                                                     ColAd = "PARENTID",
                                                     ColValue = CydaLioStokGrupCL.ParentId
                                                 },
                                                 new GalvarexColumn()
                                                 {
                                                     ColAd = "KODU",
                                                     ColValue =CydaLioStokGrupCL.Kodu
                                                 }
                                             },
                                             new List<GalvarexColumn>()
                                             {
                                                 new GalvarexColumn()
                                                 {
                                                     ColAd = "ADI",
                                                     ColValue = CydaLioStokGrupCL.Adi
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
                // The returned PkValue and UiValue replace Id and Kodu, so the object carries the
                // key and code produced by VtGalvarexId rather than the ones sent in.
                CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.Id = GalvarexIdReturn.PkValue);
                CydaLioStokGrupCL.SetDegisenler(CydaLioStokGrupCL.Kodu = ObjeDonustur.GalvarexInt(GalvarexIdReturn.UiValue));
            }
            // Runs on both paths, so a newly inserted row also receives the statement GetUpdate
            // builds from the changed fields.
            VtIslem.ExecuteNonQuery(CydaLioStokGrupCL.GetUpdate(), KurumKodu);
            return CydaLioStokGrupCL;
        }

        /// <summary>
        /// Deletes by ID and reports the outcome as a string. It is empty when the delete ran or
        /// pId was not positive, and otherwise holds a fixed prefix followed by the Oracle message.
        /// Exceptions other than OracleException are not caught and reach the caller.
        /// </summary>
        public string Iptal(long pId, ServisIstek paramIstek)
        {
            string HataStr = "";
            string KurumKodu = paramIstek.KurumKod;
            if (pId>0)
            {
                try
                {
                    VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_STOKGRUP WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId), KurumKodu);
                }
                catch (OracleException ex)
                {
                    HataStr = "İptal edilemiyor(StokGrupCI)" + ex.Message;
                    return HataStr;
                }
            }
            return HataStr;
        }


        /// <summary>
        /// Lists every column of all panel categories for one company. The filter fixes FIRMAID, so
        /// the ordering is in effect by KODU alone.
        /// </summary>
        public DataTable PerakendeSatisPaneliKategoriTable(long pFirmaId, string pKurumKodu)
        {
            DataTable dt = VtIslem.ExecuteReader(@"SELECT *
                     FROM CYDALIO_STOKGRUP
                     WHERE ID > 0 
                           AND PARENTID = 1000
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                           
                     ORDER BY FIRMAID,KODU"
            , pKurumKodu);
            // The fixed table name lets callers find the result by name, for example once it is
            // placed in a DataSet.
            dt.TableName = "PERAKENDESATISPANELIKATEGORI";
            return dt;
        }
  }
}
