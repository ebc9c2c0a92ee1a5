/*
 * Reads, saves, deletes and lists product label rows of CYDALIO_STOKETIKET, and marks which labels
 * a product card carries by checking CYDALIO_STOKKARTETIKET. Reads build a CydaLioStokEtiketCL
 * field by field through SetDegisenler. Kayit uses OkuId only to choose between creating the row
 * through VtGalvarexId and updating it, and in both cases then runs the statement from GetUpdate.
 * SonEtiketKodu gives the highest label code, from which callers pick the next one.
 * StokEtiketSecilenler combines EtiketTable with one StokEtiketSecilenlerOkuKey query per label,
 * and every query goes to VtIslem with the company database code, with no state kept between
 * calls.
 */
using CydaLio.Lib.CLib;
using System.Data;
using System.Collections.Generic;
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;

namespace CydaLio.WS.CIslem
{
    /// <summary>
    /// Service methods for product labels in CYDALIO_STOKETIKET; every call names the company
    /// database through a KurumKodu argument or the request's KurumKod.
    /// </summary>
    public class CydaLioStokEtiketCI
        {
        /// <summary>
        /// Loads one label by primary key. The query also requires ID &gt; 0, so a pId of zero or
        /// below never matches, and the caller gets the object as constructed, with KayitVarmi
        /// never set to true here.
        /// </summary>
        public CydaLioStokEtiketCL OkuId(long pId, string pKurumKodu)
            {
            CydaLioStokEtiketCL ClsSonuc = new CydaLioStokEtiketCL();
            string strSql;
            strSql = "SELECT * FROM CYDALIO_STOKETIKET WHERE ID > 0 "
                     + " AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
            DataTable dt = null;
            dt = VtIslem.ExecuteReader(strSql, pKurumKodu);
            // Only the first row is read. Each property is assigned inside its SetDegisenler call,
            // so the value is both stored on the object and handed to SetDegisenler.
            if (dt.Rows.Count > 0)
                {
                ClsSonuc.KayitVarmi = true;
                ClsSonuc.SetDegisenler(ClsSonuc.Id = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ID"]));
                ClsSonuc.SetDegisenler(ClsSonuc.FirmaId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
                ClsSonuc.SetDegisenler(ClsSonuc.Kodu = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["KODU"]));
                ClsSonuc.SetDegisenler(ClsSonuc.Adi = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ADI"]));
                ClsSonuc.SetDegisenler(ClsSonuc.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
                ClsSonuc.SetDegisenler(ClsSonuc.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
                ClsSonuc.SetDegisenler(ClsSonuc.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
                ClsSonuc.SetDegisenler(ClsSonuc.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
                ClsSonuc.SetDegisenler(ClsSonuc.LinkId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
                }

            return ClsSonuc;
            }

        /// <summary>
        /// Finds a label by company and code. The first query fetches only the ID, then OkuId loads
        /// the full row, so a hit costs two database calls. With no match, the object created at
        /// the start comes back unchanged.
        /// </summary>
        public CydaLioStokEtiketCL OkuKey(long pFirmaId, long pKodu, string pKurumKodu)
            {
            CydaLioStokEtiketCL ClsSonuc = new CydaLioStokEtiketCL();
            string strSql;
            strSql = @"SELECT ID 
                            FROM CYDALIO_STOKETIKET
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                                  
                                  AND KODU =" + SqlVtIslem.SqlKolonEkle(pKodu);
            DataTable dt = null;
            dt = VtIslem.ExecuteReader(strSql, pKurumKodu);
            // If several rows share the company and code, only the ID of the first row returned is
            // used.
            if (dt.Rows.Count > 0)
                {
                ClsSonuc = OkuId(ObjeDonustur.GalvarexLong(dt.Rows[0]["ID"]), pKurumKodu);
                }

            return ClsSonuc;
            }

        /// <summary>
        /// Highest label code for the company; the caller adds one to get the next free code. The
        /// result of GalvarexLong on an empty table (no labels yet) is what callers see as "no
        /// code".
        /// </summary>
        public long SonEtiketKodu(long pFirmaId, string pKurumKodu)
            {
            return ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(@"SELECT MAX(KODU)
                            FROM CYDALIO_STOKETIKET
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId), pKurumKodu));
            }

        /// <summary>
        /// Inserts or updates one label and returns the object that was saved, with Id and Kodu
        /// filled in for a new row. Whether a row exists is decided by reading it back by Id, so a
        /// positive Id with no matching row is handled like a new record.
        /// </summary>
        public CydaLioStokEtiketCL Kayit(CydaLioStokEtiketCL pIslem, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
            {
            string strKurumKod = paramIstek.KurumKod;
            CydaLioStokEtiketCL pEski = new CydaLioStokEtiketCL();
            bool boKayitVar = false;
            if (pIslem.Id > 0)
                {
                pEski = OkuId(pIslem.Id, strKurumKod);
                if (pEski.KayitVarmi)
                    {
                    boKayitVar = true;
                    }
                }

            // From here on, the caller's values are what get saved. The record read by OkuId only
            // decided boKayitVar.
            pEski = pIslem;

            // The link number, user and system date from the request are stamped on every save,
            // whether it inserts or updates.
            pEski.SetDegisenler(pEski.LinkId = paramIstek.LinkNo);
            pEski.SetDegisenler(pEski.SonKayitKullaniciId = paramIstek.KullaniciId);
            pEski.SetDegisenler(pEski.SonKayitTarihi = ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
            pEski.SetDegisenler(pEski.LinkId = paramIstek.LinkNo);

            // First-record user and date are dropped from the changed set so an update never
            // overwrites them; on insert they are written by VtGalvarexId instead.
            pEski.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            pEski.SetDegisenlerKaldir("ILKKAYITTARIHI");

            // New record: VtGalvarexId receives the table name, the ID column with 0, the key
            // columns FIRMAID and KODU, and the starting values for ADI and the first-record user
            // and date. The PkValue and UiValue it returns become Id and Kodu.
            if (!boKayitVar)
                {

                GalvarexIdReturn GalvarexIdReturn = new GalvarexIdReturn();
                GalvarexIdReturn = VtIslem.VtGalvarexId("CYDALIO_STOKETIKET",
                    new GalvarexColumn()
                        {
                        ColAd = "ID",
                        ColValue = 0
                        },
                    GalvarexIdIslemTuru.Max,
                    new List<GalvarexColumn>()
                        {
                        new GalvarexColumn()
                            {
                            ColAd = "FIRMAID",
                            ColValue = pEski.FirmaId
                            },
                        new GalvarexColumn()
                            {
                            ColAd = "KODU",
                            ColValue = pEski.Kodu
                            }
                        },

                    new List<GalvarexColumn>()
                        {
                        new GalvarexColumn()
                            {
                            ColAd = "ADI",
                            ColValue = pEski.Adi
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
                        },
                        strKurumKod);

                // Id and Kodu are marked as changed, so the statement that follows carries the
                // values VtGalvarexId produced, not the Kodu the caller sent.
                pEski.SetDegisenler(pEski.Id = GalvarexIdReturn.PkValue);
                pEski.SetDegisenler(pEski.Kodu = ObjeDonustur.GalvarexLong(GalvarexIdReturn.UiValue));
                }

            // Runs in both branches. For a new row it comes after VtGalvarexId, so the statement
            // GetUpdate builds from the tracked fields is issued only once the row has its Id.
            VtIslem.ExecuteNonQuery(pEski.GetUpdate(), strKurumKod);

            return pEski;
            }

        /// <summary>
        /// Deletes one label by Id and reports the outcome as text. An empty string means either
        /// the delete ran or pId was not positive, and in the second case nothing is sent to the
        /// database. Only OracleException is caught: its message is returned after a fixed prefix,
        /// and any other exception reaches the caller.
        /// </summary>
        public string Iptal(long pId, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
            {
            string str = "";
            string strKurumKod = paramIstek.KurumKod;
            

            if (pId > 0)
                {
                try
                    {
                    VtIslem.ExecuteNonQuery(@"DELETE FROM CYDALIO_STOKETIKET WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId), strKurumKod);
                    }
                catch (Oracle.DataAccess.Client.OracleException e)
                    {
                    str = "İptal edilemiyor(CydaLioStokEtiketCI)" + e.Message;
                    return str;
                    }
                }

            return str;
            }

        /// <summary>
        /// Returns every label row of the company, ordered by code, in a table named STOKETIKET. A
        /// company with no labels gives a table with no rows.
        /// </summary>
        public DataTable EtiketTable(long pFirmaId, string pKurumKodu)
            {
            DataTable dt = VtIslem.ExecuteReader(@"SELECT * 
                     FROM CYDALIO_STOKETIKET
                     WHERE ID > 0 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                           
                     ORDER BY FIRMAID,KODU", pKurumKodu);

            dt.TableName = "STOKETIKET";
            return dt;
            }

        /// <summary>
        /// True only if the product card has this label assigned in CYDALIO_STOKKARTETIKET.
        /// </summary>
        public bool StokEtiketSecilenlerOkuKey(long pFirmaId, long pStokKartId, long pEtiketId, string pKurumKodu)
            {
            string strSql;
            strSql = @"SELECT STOKETIKETID
                            FROM CYDALIO_STOKKARTETIKET
                            WHERE STOKETIKETID > 0 
                                  AND FIRMAID = " + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND STOKKARTID = " + SqlVtIslem.SqlKolonEkle(pStokKartId) + @"
                                  AND STOKETIKETID = " + SqlVtIslem.SqlKolonEkle(pEtiketId);
            DataTable dt = null;
            dt = VtIslem.ExecuteReader(strSql, pKurumKodu);
            // Because of the value check, a row whose STOKETIKETID converts to zero or less still
            // counts as not assigned.
            if (dt.Rows.Count > 0 && ObjeDonustur.GalvarexLong(dt.Rows[0]["STOKETIKETID"]) > 0)
                {
                return true;
                }
            return false;
            }

        /// <summary>
        /// Returns all company labels with an added int column ONAY, set to 1 when the product card
        /// has that label and to 0 otherwise. For example, with labels whose IDs are 4, 7 and 9 and
        /// only 7 linked to the card, the rows come back with ONAY 0, 1, 0 in code order. Each row
        /// runs its own StokEtiketSecilenlerOkuKey query, so n labels cost n + 1 database calls.
        /// </summary>
        public DataTable StokEtiketSecilenler(long pFirmaId, long pStokKartId, string pKurumKodu)
            {
            // The label list is read through a new CydaLioStokEtiketCI instance. The class holds
            // no fields, so this reads the same data as calling EtiketTable on this instance.
            DataTable dt = new CIslem.CydaLioStokEtiketCI().EtiketTable(pFirmaId, pKurumKodu);

            dt.TableName = "STOKETIKET";
            dt.Columns.Add("ONAY", typeof(int));

            foreach (DataRow row in dt.Rows)
                {
                long etiketId = ObjeDonustur.GalvarexLong(row["ID"]);
                bool onay = this.StokEtiketSecilenlerOkuKey(pFirmaId, pStokKartId, etiketId, pKurumKodu);
                // Each row is set to 0 first, so no row is left with a null ONAY.
                row["ONAY"] = 0;
                if(onay == true)
                    {
                    row["ONAY"] = 1;
                    }
                }
            return dt;
            }
        }
}
