/*
 * Reads, saves and deletes rows of CYDALIO_CARIGRUP, where each row sits under a PARENTID and its
 * KODU is counted among rows sharing that company and parent. OkuKey, SonGrupKodu and GrupTable
 * all filter on company and parent together, and OkuKey delegates the full load to OkuId. Kayit
 * uses OkuId only to choose between insert and update. It creates new rows through VtGalvarexId
 * with PARENTID among the key columns, and always finishes with GetUpdate. Rows with ID zero or
 * below are outside every query.
 */
using System.Data;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;
using CydaLio.Lib.CLib;
using Oracle.DataAccess.Client;

namespace CydaLio.WS.CIslem
{
    public class CydaLioCariGrupCI
    {
        /// <summary>
        /// Loads one row by ID, filling the object and KayitVarmi only when a row exists. A missing
        /// ID yields the unfilled new object. KODU is read as an int here.
        /// </summary>
        public CydaLioCariGrupCL OkuId(long pId, string pKurumKodu)
        {
            var vClass = new CydaLioCariGrupCL();
            var cSql = "SELECT * FROM CYDALIO_CARIGRUP WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
            DataTable vTable = null;
            vTable = VtIslem.ExecuteReader(cSql, pKurumKodu);
            if (vTable.Rows.Count > 0)
            {
                vClass.KayitVarmi = true;
                vClass.SetDegisenler(vClass.Id = Galvarex.Common.ObjeDonustur.GalvarexDbLong(vTable.Rows[0]["ID"]));
                vClass.SetDegisenler(vClass.FirmaId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(vTable.Rows[0]["FIRMAID"]));
                vClass.SetDegisenler(vClass.ParentId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(vTable.Rows[0]["PARENTID"]));
                vClass.SetDegisenler(vClass.Kodu = Galvarex.Common.ObjeDonustur.GalvarexDbInt(vTable.Rows[0]["KODU"]));
                vClass.SetDegisenler(vClass.Adi = Galvarex.Common.ObjeDonustur.GalvarexDbString(vTable.Rows[0]["ADI"]));
                vClass.SetDegisenler(vClass.IlkKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(vTable.Rows[0]["ILKKAYITKULLANICIID"]));
                vClass.SetDegisenler(vClass.SonKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(vTable.Rows[0]["SONKAYITKULLANICIID"]));
                vClass.SetDegisenler(vClass.IlkKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(vTable.Rows[0]["ILKKAYITTARIHI"]));
                vClass.SetDegisenler(vClass.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(vTable.Rows[0]["SONKAYITTARIHI"]));
                vClass.SetDegisenler(vClass.LinkId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(vTable.Rows[0]["LINKID"]));
            }

            return vClass;
        }

        /// <summary>
        /// Looks up the ID for a company, parent and code, then reloads through OkuId. The first
        /// match wins, and no match returns the unfilled object.
        /// </summary>
        public CydaLioCariGrupCL OkuKey(long pFirmaId, long pParentId, int pKodu, string pKurumKodu)
        {
            var vClass = new CydaLioCariGrupCL();
            var cSql = @"SELECT ID 
                            FROM CYDALIO_CARIGRUP
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pParentId) + @"
                                  AND KODU =" + SqlVtIslem.SqlKolonEkle(pKodu);
            DataTable vTable = null;
            vTable = VtIslem.ExecuteReader(cSql, pKurumKodu);
            if (vTable.Rows.Count > 0)
            {
                vClass = OkuId(Galvarex.Common.ObjeDonustur.GalvarexLong(vTable.Rows[0]["ID"]), pKurumKodu);
            }

            return vClass;
        }

        /// <summary>
        /// Returns MAX(KODU) among one company's rows under one parent. Example: codes 1, 2 and 4
        /// under PARENTID 10 give 4, and codes under other parents do not count. With no such rows
        /// MAX is NULL, and the result is whatever GalvarexLong makes of it.
        /// </summary>
        public long SonGrupKodu(long pFirmaId, long pParentId, string pKurumKodu)
        {
            return Galvarex.Common.ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(@"SELECT MAX(KODU) 
                            FROM CYDALIO_CARIGRUP
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pParentId), pKurumKodu));
        }

        /// <summary>
        /// Saves a row and returns the caller's own object with link, last user and last date
        /// stamped from the request. An existing row found by OkuId means update only; otherwise
        /// the row is created first.
        /// </summary>
        public CydaLioCariGrupCL Kayit(CydaLioCariGrupCL pIslem, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
        {
            var cKurumKodu = paramIstek.KurumKod;
            var vClass = new CydaLioCariGrupCL();
            var vEskiVarmi = false;
            if (pIslem.Id > 0)
            {
                vClass = OkuId(pIslem.Id, cKurumKodu);
                if (vClass.KayitVarmi) vEskiVarmi = true;
            }

            vClass = pIslem;
            vClass.SetDegisenler(vClass.LinkId = paramIstek.LinkNo);
            vClass.SetDegisenler(vClass.SonKayitKullaniciId = paramIstek.KullaniciId);
            vClass.SetDegisenler(vClass.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
            vClass.SetDegisenler(vClass.LinkId = paramIstek.LinkNo);
            // Creation user and date leave the SetDegisenler set before GetUpdate is built. A new
            // row receives them only from the VtGalvarexId list below.
            vClass.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            vClass.SetDegisenlerKaldir("ILKKAYITTARIHI");
            if (!vEskiVarmi)
            {
                var GalvarexReturn = new GalvarexIdReturn();
                // FIRMAID, PARENTID and KODU are the key columns here, so the generated values are
                // tied to one company and parent. The helper returns the new primary key and a
                // code.
                GalvarexReturn = VtIslem.VtGalvarexId("CYDALIO_CARIGRUP", new GalvarexColumn { ColAd = "ID", ColValue = 0 },
                    GalvarexIdIslemTuru.OtomatikArttir,
                    new System.Collections.Generic.List<GalvarexColumn>
                    {
                        new GalvarexColumn {ColAd = "FIRMAID", ColValue = vClass.FirmaId},
                        new GalvarexColumn {ColAd = "PARENTID", ColValue = vClass.ParentId},
                        new GalvarexColumn {ColAd = "KODU", ColValue = vClass.Kodu}
                    },
                    new System.Collections.Generic.List<GalvarexColumn>
                    {
                        new GalvarexColumn {ColAd = "ADI", ColValue = vClass.Adi},
                        new GalvarexColumn {ColAd = "ILKKAYITKULLANICIID", ColValue = paramIstek.KullaniciId},
                        new GalvarexColumn {ColAd = "ILKKAYITTARIHI", ColValue = paramIstek.SistemTarih},
                    }, cKurumKodu);
                vClass.SetDegisenler(vClass.Id = GalvarexReturn.PkValue);
                // Converted to int to match the int KODU that OkuId reads.
                vClass.SetDegisenler(vClass.Kodu = Galvarex.Common.ObjeDonustur.GalvarexInt(GalvarexReturn.UiValue));
            }

            // Runs on both paths, after Id has been set from PkValue on a new row.
            VtIslem.ExecuteNonQuery(vClass.GetUpdate(), cKurumKodu);
            return vClass;
        }

        /// <summary>
        /// Deletes one row by ID. An empty result means success, or a pId of zero or below that
        /// skipped the delete. Only OracleException is turned into a message.
        /// </summary>
        public string Iptal(long pId, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
        {
            string cSonuc = "";
            var cKurumKodu = paramIstek.KurumKod;
            if (pId > 0)
                try
                {
                    VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_CARIGRUP WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId), cKurumKodu);
                }
                catch (OracleException e)
                {
                    cSonuc = "İptal edilemiyor(CariGrupCI)" + e.Message;
                    return cSonuc;
                }

            return cSonuc;
        }

        public DataTable GrupTable(long pFirmaId, long pParentId, string pKurumKodu)
        {
            // Lists the rows directly under one parent for a company, ordered by code, as table
            // CARIGRUP.
            var vTable = VtIslem.ExecuteReader(@"SELECT * 
                     FROM CYDALIO_CARIGRUP
                     WHERE ID > 0 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                           AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pParentId) + @"
                     ORDER BY FIRMAID,PARENTID,KODU", pKurumKodu);
            vTable.TableName = "CARIGRUP";
            return vTable;
        }
    }
}
