/*
 * Maintains stock groups in CYDALIO_STOKGRUP, a tree in which a row's PARENTID holds the ID of
 * another group. Heading rows have PARENTID 0, and detail rows can be listed under one parent or
 * under several; the multi-parent list also returns each detail's heading name. OkuId, OkuKey and
 * Kayit follow the same read-then-insert-or-update path as the label class, with PARENTID added to
 * the key and Kodu held as an int. SonGrupKodu returns the highest code under one parent for
 * numbering, and Iptal deletes a group and returns any Oracle error as text.
 */
using CydaLio.Lib.CLib;
using System.Data;
using System.Collections.Generic;
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;

namespace CydaLio.WS.CIslem
{
    public class CydaLioStokGrupCI
        {
        /// <summary>
        /// Besides the fields shared with labels, this fills HizliSatisGrup, HizliSatisGrupSira and
        /// ParentId. Kodu is read with GalvarexDbInt, whereas label codes are read as long.
        /// </summary>
        public CydaLioStokGrupCL OkuId(long pId, string pKurumKodu)
            {
            CydaLioStokGrupCL ClsSonuc = new CydaLioStokGrupCL();
            string strSql;
            strSql = "SELECT * FROM CYDALIO_STOKGRUP WHERE ID > 0 "
                     + " AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
            DataTable dt = null;
            dt = VtIslem.ExecuteReader(strSql, pKurumKodu);
            if (dt.Rows.Count > 0)
                {
                ClsSonuc.KayitVarmi = true;
                ClsSonuc.SetDegisenler( ClsSonuc.Id = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ID"]) );
                ClsSonuc.SetDegisenler( ClsSonuc.FirmaId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]) );
                ClsSonuc.SetDegisenler( ClsSonuc.ParentId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["PARENTID"]) );
                ClsSonuc.SetDegisenler( ClsSonuc.Kodu = ObjeDonustur.GalvarexDbInt(dt.Rows[0]["KODU"]) );
                ClsSonuc.SetDegisenler( ClsSonuc.Adi = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ADI"]) );
                ClsSonuc.SetDegisenler( ClsSonuc.HizliSatisGrup = ObjeDonustur.GalvarexDbInt(dt.Rows[0]["HIZLISATISGRUP"]) );
                ClsSonuc.SetDegisenler( ClsSonuc.HizliSatisGrupSira = ObjeDonustur.GalvarexDbInt(dt.Rows[0]["HIZLISATISGRUPSIRA"]) );
                ClsSonuc.SetDegisenler( ClsSonuc.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]) );
                ClsSonuc.SetDegisenler( ClsSonuc.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]) );
                ClsSonuc.SetDegisenler( ClsSonuc.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]) );
                ClsSonuc.SetDegisenler( ClsSonuc.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]) );
                ClsSonuc.SetDegisenler( ClsSonuc.LinkId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]) );
                }

            return ClsSonuc;
            }

        /// <summary>
        /// Identifies a group by company, parent and code, so the same code can be looked up under
        /// different parents. The ID found is reloaded in full through OkuId. With no match, the
        /// object as constructed is returned.
        /// </summary>
        public CydaLioStokGrupCL OkuKey(long pFirmaId, long pParentId, int pKodu, string pKurumKodu)
            {
            CydaLioStokGrupCL ClsSonuc = new CydaLioStokGrupCL();
            string strSql;
            strSql = @"SELECT ID 
                            FROM CYDALIO_STOKGRUP
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pParentId) + @"
                                  AND KODU =" + SqlVtIslem.SqlKolonEkle(pKodu); 
            DataTable dt = null;
            dt = VtIslem.ExecuteReader(strSql, pKurumKodu);
            if (dt.Rows.Count > 0)
                {
                ClsSonuc = OkuId(ObjeDonustur.GalvarexLong(dt.Rows[0]["ID"]), pKurumKodu);
                }

            return ClsSonuc;
            }

        /// <summary>
        /// Highest code under one parent. Parent 1000 holds the sales-panel categories, so under
        /// it the result is the same as for an empty set.
        /// </summary>
        public long SonGrupKodu(long pFirmaId, long pParentId, string pKurumKodu)
            {
            // Codes are counted separately for each company and parent. For example, if parent 12
            // holds codes 1, 2 and 5, the result is 5. A parent with no children makes MAX return
            // NULL, and the method returns whatever GalvarexLong makes of that.
            return ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(@"SELECT MAX(KODU) 
                            FROM CYDALIO_STOKGRUP
                            WHERE ID > 0 
                                  AND PARENTID <> 1000
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pParentId), pKurumKodu));
            }
        /// <summary>
        /// Same save path as the label class: an Id that reads back as an existing row leads to an
        /// update only, and otherwise VtGalvarexId creates the row first. HizliSatisGrup and
        /// HizliSatisGrupSira are not in the insert column lists, so on a new group they can reach
        /// the database only through the GetUpdate statement.
        /// </summary>
        public CydaLioStokGrupCL Kayit(CydaLioStokGrupCL pIslem, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
            {
            string strKurumKod = paramIstek.KurumKod;
            CydaLioStokGrupCL pEski = new CydaLioStokGrupCL();
            bool boKayitVar = false;
            if (pIslem.Id > 0)
                {
                pEski = OkuId(pIslem.Id, strKurumKod);
                if (pEski.KayitVarmi)
                    {
                    boKayitVar = true;
                    }
                }

            // The caller's object replaces the one read by OkuId; that read served only to set
            // boKayitVar.
            pEski = pIslem;

            pEski.SetDegisenler(pEski.LinkId = paramIstek.LinkNo);
            pEski.SetDegisenler(pEski.SonKayitKullaniciId = paramIstek.KullaniciId);
            pEski.SetDegisenler(pEski.SonKayitTarihi = ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
            pEski.SetDegisenler(pEski.LinkId = paramIstek.LinkNo);

            // The first-record user and date are taken out of the tracked set, so the later
            // statement leaves them as stored.
            pEski.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            pEski.SetDegisenlerKaldir("ILKKAYITTARIHI");

            // New group: FIRMAID, PARENTID and KODU go to VtGalvarexId as key columns, and ADI and
            // the first-record audit values go as the row's starting data.
            if (!boKayitVar)
                {

                GalvarexIdReturn GalvarexIdReturn = new GalvarexIdReturn();
                GalvarexIdReturn = VtIslem.VtGalvarexId("CYDALIO_STOKGRUP",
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
                            ColAd = "PARENTID",
                            ColValue = pEski.ParentId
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

                pEski.SetDegisenler(pEski.Id = GalvarexIdReturn.PkValue);
                // Group codes are int; GalvarexInt converts the generated value.
                pEski.SetDegisenler(pEski.Kodu = ObjeDonustur.GalvarexInt(GalvarexIdReturn.UiValue));
                }

            // Issued for both new and existing groups, after any insert, using the fields marked
            // with SetDegisenler.
            VtIslem.ExecuteNonQuery(pEski.GetUpdate(), strKurumKod);

            return pEski;
            }

        /// <summary>
        /// The DELETE filters on this ID alone. If the database refuses it, the OracleException
        /// message comes back after a fixed prefix. An empty string means success or a non-positive
        /// pId.
        /// </summary>
        public string Iptal(long pId, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
            {
            string str = "";
            string strKurumKod = paramIstek.KurumKod;
            

            if (pId > 0)
                {
                try
                    {
                    VtIslem.ExecuteNonQuery(@"DELETE FROM CYDALIO_STOKGRUP WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId), strKurumKod);
                    }
                catch (Oracle.DataAccess.Client.OracleException e)
                    {
                    str = "İptal edilemiyor(StokGrupCI)" + e.Message;
                    return str;
                    }
                }

            return str;
            }

        /// <summary>
        /// Headings are the company's top-level rows (PARENTID 0) whose HIZLISATISGRUP is 0 or
        /// null. NVL turns a null into 0, so rows with no value set are included.
        /// </summary>
        public DataTable GrupBaslikTable(long pFirmaId, string pKurumKodu)
            {

            DataTable dt = VtIslem.ExecuteReader(@"SELECT *
                     FROM CYDALIO_STOKGRUP
                     WHERE ID > 0 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @" 
                           AND PARENTID = 0
                           AND NVL(HIZLISATISGRUP,0) = 0
                     ORDER BY FIRMAID,KODU", pKurumKodu);

            dt.TableName = "STOKGRUPBASLIK";
            return dt;
            }

        /// <summary>
        /// Children of one parent, ordered by code. A parent with no children gives an empty table
        /// named STOKGRUPDETAY.
        /// </summary>
        public DataTable GrupDetayTable(long pFirmaId, long pParentId, string pKurumKodu)
            {
            DataTable dt = VtIslem.ExecuteReader(@"SELECT *
                     FROM CYDALIO_STOKGRUP
                     WHERE ID > 0 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                           AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pParentId) + @"
                     ORDER BY FIRMAID,PARENTID,KODU", pKurumKodu);

            dt.TableName = "STOKGRUPDETAY";
            return dt;
            }

        /// <summary>
        /// Overload for several parents: the ids are joined into a comma list for an IN clause. For
        /// example, [3, 8] builds "3,8," and becomes "3,8" once the trailing comma is cut. Both
        /// overloads name the result STOKGRUPDETAY, but this one puts BASLIKADI before the group
        /// columns.
        /// </summary>
        public DataTable GrupDetayTable(long pFirmaId, List<long> pParentId, string pKurumKodu)
            {
            string strParentId = "";
            foreach (var parentId in pParentId)
                {
                strParentId = strParentId + parentId.ToString() + ",";
                }
            if (strParentId.Length > 0)
                {
                strParentId = strParentId.Substring(0, strParentId.Length - 1); //Sondaki virgül atılıyor.
                }
            else
                {
                strParentId = "NULL"; // No headings: an IN list that matches no row.
                }

            // BASLIKADI comes from a correlated subquery that returns the ADI of the row whose ID
            // equals the detail's PARENTID. It is NULL when no such row exists. Rows are sorted by
            // parent and then code, so each heading's details come together.
            DataTable dt = VtIslem.ExecuteReader(@"SELECT
                     (SELECT B.ADI FROM CYDALIO_STOKGRUP B WHERE B.ID = D.PARENTID) AS BASLIKADI,
                      D.* 
                     FROM CYDALIO_STOKGRUP D
                     WHERE D.ID > 0 
                           AND D.FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                           AND D.PARENTID IN (" + strParentId + @")
                     ORDER BY D.FIRMAID, D.PARENTID, D.KODU", pKurumKodu);

            dt.TableName = "STOKGRUPDETAY";
            return dt;
            }

        }
}
