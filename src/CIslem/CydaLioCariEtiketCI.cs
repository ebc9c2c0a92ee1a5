/*
 * Reads, saves and deletes rows of CYDALIO_CARIETIKET, and lists them with a flag showing which
 * ones are linked to a given CARIKARTID. OkuKey loads its row through OkuId, and
 * CariEtiketSecilenler builds on EtiketTable and CariEtiketSecilenlerOkuKey. Kayit calls OkuId
 * first to choose between creating and updating. It creates missing rows through VtGalvarexId and
 * then runs the GetUpdate statement on both paths. Every query filters on ID > 0, so rows with a
 * zero or negative ID are never read or deleted here.
 */
using System.Data;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;
using CydaLio.Lib.CLib;
using Oracle.DataAccess.Client;

namespace CydaLio.WS.CIslem
{
    public class CydaLioCariEtiketCI
    {
        /// <summary>
        /// Loads one row by ID. Only when a row is found does it set KayitVarmi and copy each
        /// column through SetDegisenler. Otherwise the unfilled new object comes back, so callers
        /// test KayitVarmi rather than null.
        /// </summary>
        public CydaLioCariEtiketCL OkuId(long pId, string pKurumKodu)
        {
            var vClass = new CydaLioCariEtiketCL();
            var cSql = "SELECT * FROM CYDALIO_CARIETIKET WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
            DataTable vTable = null;
            vTable = VtIslem.ExecuteReader(cSql, pKurumKodu);
            if (vTable.Rows.Count > 0)
            {
                vClass.KayitVarmi = true;
                vClass.SetDegisenler(vClass.Id = Galvarex.Common.ObjeDonustur.GalvarexDbLong(vTable.Rows[0]["ID"]));
                vClass.SetDegisenler(vClass.FirmaId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(vTable.Rows[0]["FIRMAID"]));
                // KODU is read as a long here, and Kayit converts the returned code with
                // GalvarexLong to match.
                vClass.SetDegisenler(vClass.Kodu = Galvarex.Common.ObjeDonustur.GalvarexDbLong(vTable.Rows[0]["KODU"]));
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
        /// Fetches only the ID for a company and code, then reloads the row through OkuId so the
        /// column mapping stays in one place. With several matches the first row returned wins.
        /// With none, the unfilled object comes back.
        /// </summary>
        public CydaLioCariEtiketCL OkuKey(long pFirmaId, long pKodu, string pKurumKodu)
        {
            var vClass = new CydaLioCariEtiketCL();
            var cSql = @"SELECT ID
                            FROM CYDALIO_CARIETIKET
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                                  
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
        /// Highest tag code for the company, used to suggest the next one; no rows gives a NULL MAX
        /// passed through GalvarexLong.
        /// </summary>
        public long SonEtiketKodu(long pFirmaId, string pKurumKodu)
        {
            return Galvarex.Common.ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(@"SELECT MAX(KODU) 
                            FROM CYDALIO_CARIETIKET
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId), pKurumKodu));
        }

        /// <summary>
        /// Inserts or updates a row and returns the caller's own object, because vClass is replaced
        /// by pIslem after the check. The OkuId read only decides the path. An Id of zero or below,
        /// or one with no row, takes the insert path.
        /// </summary>
        public CydaLioCariEtiketCL Kayit(CydaLioCariEtiketCL pIslem, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
        {
            var cKurumKodu = paramIstek.KurumKod;
            var vClass = new CydaLioCariEtiketCL();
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
            // The creation user and date are removed from the SetDegisenler set by name before
            // GetUpdate is built. On a new row they are written only through the VtGalvarexId
            // column list below.
            vClass.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            vClass.SetDegisenlerKaldir("ILKKAYITTARIHI");
            if (!vEskiVarmi)
            {
                var GalvarexReturn = new GalvarexIdReturn();
                // VtGalvarexId gets the ID column with 0, OtomatikArttir, FIRMAID and KODU as key
                // columns, and ADI plus the creation columns. It hands back the new primary key
                // and a code.
                GalvarexReturn = VtIslem.VtGalvarexId("CYDALIO_CARIETIKET", new GalvarexColumn { ColAd = "ID", ColValue = 0 },
                    GalvarexIdIslemTuru.OtomatikArttir,
                    new System.Collections.Generic.List<GalvarexColumn>
                    {
                        new GalvarexColumn {ColAd = "FIRMAID", ColValue = vClass.FirmaId},
                        new GalvarexColumn {ColAd = "KODU", ColValue = vClass.Kodu}
                    },
                    new System.Collections.Generic.List<GalvarexColumn>
                    {
                        new GalvarexColumn {ColAd = "ADI", ColValue = vClass.Adi},
                        new GalvarexColumn {ColAd = "ILKKAYITKULLANICIID", ColValue = paramIstek.KullaniciId},
                        new GalvarexColumn {ColAd = "ILKKAYITTARIHI", ColValue = paramIstek.SistemTarih},
                    }, cKurumKodu);
                // Id and Kodu are replaced with the returned values before GetUpdate is built, so
                // the stored code may differ from the one the caller sent.
                vClass.SetDegisenler(vClass.Id = GalvarexReturn.PkValue);
                vClass.SetDegisenler(vClass.Kodu = Galvarex.Common.ObjeDonustur.GalvarexLong(GalvarexReturn.UiValue));
            }

            // Runs on both paths, so a new row is first inserted and then updated within the same
            // call.
            VtIslem.ExecuteNonQuery(vClass.GetUpdate(), cKurumKodu);
            return vClass;
        }

        /// <summary>
        /// Returns an empty string on success, or when pId is zero or below and no delete runs. An
        /// OracleException becomes a message holding the class name and the driver text. Other
        /// exceptions pass through.
        /// </summary>
        public string Iptal(long pId, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
        {
            string cSonuc = "";
            var cKurumKodu = paramIstek.KurumKod;
            if (pId > 0)
                try
                {
                    VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_CARIETIKET WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId), cKurumKodu);
                }
                catch (OracleException e)
                {
                    cSonuc = "İptal edilemiyor(CydaLioCariEtiketCI)" + e.Message;
                    return cSonuc;
                }

            return cSonuc;
        }

        public DataTable EtiketTable(long pFirmaId, string pKurumKodu)
        {
            // Lists every row of one company ordered by KODU; the table is named CARIETIKET.
            var vTable = VtIslem.ExecuteReader(@"SELECT * 
                     FROM CYDALIO_CARIETIKET
                     WHERE ID > 0 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                           
                     ORDER BY FIRMAID, KODU", pKurumKodu);
            vTable.TableName = "CARIETIKET";
            return vTable;
        }

        /// <summary>
        /// True only when CYDALIO_CARIKARTETIKET has a row for this company, CARIKARTID and
        /// CARIETIKETID, and that ID converts to a value above zero.
        /// </summary>
        public bool CariEtiketSecilenlerOkuKey(long pFirmaId, long pCariKartId, long pEtiketId, string pKurumKodu)
        {
            string cSql = @"SELECT CARIETIKETID 
                            FROM CYDALIO_CARIKARTETIKET
                            WHERE CARIETIKETID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND CARIKARTID =" + SqlVtIslem.SqlKolonEkle(pCariKartId) + @"
                                  AND CARIETIKETID =" + SqlVtIslem.SqlKolonEkle(pEtiketId);
            DataTable vTable = null;
            vTable = VtIslem.ExecuteReader(cSql, pKurumKodu);
            if (vTable.Rows.Count > 0)
            {
                if (Galvarex.Common.ObjeDonustur.GalvarexLong(vTable.Rows[0]["CARIETIKETID"]) > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds an integer ONAY column to every company row. It is 1 where
        /// CariEtiketSecilenlerOkuKey finds the link and 0 otherwise, at one extra query per row.
        /// Example: IDs 4, 7 and 9 with only 7 linked give ONAY 0, 1, 0.
        /// </summary>
        public DataTable CariEtiketSecilenler(long pFirmaId, long pCariKartId, string pKurumKodu)
        {
            var vTable = new CydaLioCariEtiketCI().EtiketTable(pFirmaId, pKurumKodu);
            vTable.TableName = "CARIETIKET";
            vTable.Columns.Add("ONAY", typeof(int));
            foreach (DataRow REtiket in vTable.Rows)
            {
                long cId = Galvarex.Common.ObjeDonustur.GalvarexLong(REtiket["ID"]);
                var vSecili = CariEtiketSecilenlerOkuKey(pFirmaId, pCariKartId, cId, pKurumKodu);
                // Set to 0 first so unlinked rows never keep the DBNull a new DataColumn starts
                // with.
                REtiket["ONAY"] = 0;
                if (vSecili)
                    REtiket["ONAY"] = 1;
            }

            return vTable;
        }
    }
}
