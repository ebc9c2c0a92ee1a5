/*
 * Reads, saves, updates and deletes stored file records, each a row of a table named by the
 * caller, with an optional content column; it also lists report designs from CYDALIO_SERVISRAPOR.
 * Table and column names are joined into the SQL text, so every method that takes them first
 * passes them through SqlAdGecerliMi. Comma-separated report ID lists pass through
 * GuvenliIdListesi before they go into an IN clause. Kayit writes a record in up to three steps
 * inside one transaction scope: an insert that allocates the ID when Id is zero or below, a
 * bind-parameter update of the content, and an update of the general columns. UpdateBilgi runs
 * only that last update.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace CydaLio.WS.CIslem
{
    public class DosyaCI
    {
        /// <summary>
        /// Accepts a name that starts with a letter or underscore and continues with letters,
        /// digits, _, $, # or dots. SCHEMA.TABLO passes, while an empty name, 1TABLO, or a name
        /// containing a space or a quote fails.
        /// </summary>
        private static bool SqlAdGecerliMi(string pAd)
        {
            return !string.IsNullOrEmpty(pAd) && System.Text.RegularExpressions.Regex.IsMatch(pAd, @"^[A-Za-z_][A-Za-z0-9_$#.]*$");
        }

        /// <summary>
        /// Turns a comma-separated list into digits-only IDs. Each piece is trimmed of spaces and
        /// single quotes, kept only if it parses as a long, and written back by ToString; example:
        /// " 3,'07',x" gives "3,7". When nothing survives, including for null input, it returns
        /// NULL, so IN (NULL) matches no rows instead of leaving an empty list in the SQL.
        /// </summary>
        private static string GuvenliIdListesi(string pIdler)
        {
            List<string> idler = new List<string>();
            if (pIdler != null)
            {
                foreach (string parca in pIdler.Split(','))
                {
                    long id;
                    if (long.TryParse(parca.Trim().Trim('\''), out id)) { idler.Add(id.ToString()); }
                }
            }
            return idler.Count > 0 ? string.Join(",", idler) : "NULL";
        }

        /// <summary>
        /// Reads one record by FirmaId and Id from pDosya.TabloAdi, with pDosya.KolonAdi added to
        /// the select list as the content column. A missing or invalid name returns an empty object
        /// before any query runs.
        /// </summary>
        public CydaLio.Lib.CLib.DosyaCL OkuId(CydaLio.Lib.CLib.DosyaCL pDosya, string pKurumKodu)
        {
            CydaLio.Lib.CLib.DosyaCL _return = new CydaLio.Lib.CLib.DosyaCL();

            if (pDosya.TabloAdi == null) { return _return; }
            if (pDosya.TabloAdi.Length <= 0) { return _return; }

            if (pDosya.KolonAdi == null) { return _return; }
            if (pDosya.KolonAdi.Length <= 0) { return _return; }

            if (!SqlAdGecerliMi(pDosya.TabloAdi) || !SqlAdGecerliMi(pDosya.KolonAdi)) { return _return; }

            DataTable dt = new DataTable();
            string strSql = @"SELECT ID,FIRMAID,RAPORID,SUBEID,KULLANICIID,
                                   ADI,ACIKLAMA,MAKSIMUMSATIR,MAKSIMUMSUTUN,
                                   VARSAYILANDIZAYNID,VARSAYILANDIZAYNMI," + pDosya.KolonAdi + @"
                            FROM " + pDosya.TabloAdi + @" 
                            WHERE FIRMAID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.FirmaId) + @"
                                  AND ID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.Id);

            dt = GalvarexDestek.WS.Vt.VtIslem.ExecuteReader(strSql, pKurumKodu);

            if (dt.Rows.Count > 0)
            {
                _return.Id = Galvarex.Common.ObjeDonustur.GalvarexLong(dt.Rows[0]["ID"]);
                _return.FirmaId = Galvarex.Common.ObjeDonustur.GalvarexLong(dt.Rows[0]["FIRMAID"]);
                _return.RaporId = Galvarex.Common.ObjeDonustur.GalvarexLong(dt.Rows[0]["RAPORID"]);
                _return.SubeId = Galvarex.Common.ObjeDonustur.GalvarexLong(dt.Rows[0]["SUBEID"]);
                _return.KullaniciId = Galvarex.Common.ObjeDonustur.GalvarexLong(dt.Rows[0]["KULLANICIID"]);
                // The content column is read by its upper-cased name; "as byte[]" leaves Icerik
                // null when the value is DBNull or not a byte array.
                _return.Icerik = dt.Rows[0][pDosya.KolonAdi.ToUpperInvariant()] as byte[];
                _return.Adi = Galvarex.Common.ObjeDonustur.GalvarexString(dt.Rows[0]["ADI"]);
                _return.Aciklama = Galvarex.Common.ObjeDonustur.GalvarexString(dt.Rows[0]["ACIKLAMA"]);
                _return.MaksimumSatir = Galvarex.Common.ObjeDonustur.GalvarexInt(dt.Rows[0]["MAKSIMUMSATIR"]);
                _return.MaksimumSutun = Galvarex.Common.ObjeDonustur.GalvarexInt(dt.Rows[0]["MAKSIMUMSUTUN"]);
                // VARSAYILANDIZAYNID is read into DizaynTipi, the same pairing Kayit and
                // UpdateBilgi use when they write.
                _return.DizaynTipi = Galvarex.Common.ObjeDonustur.GalvarexInt(dt.Rows[0]["VARSAYILANDIZAYNID"]);
                _return.VarsayilanDizaynMi = Galvarex.Common.ObjeDonustur.GalvarexInt(dt.Rows[0]["VARSAYILANDIZAYNMI"]);

                _return.KayitVarmi = true;
            }

            // These three are copied from the request whether or not a row was found, so a caller
            // still gets its identifiers back while KayitVarmi stays unset.
            _return.Id = pDosya.Id;
            _return.TabloAdi = pDosya.TabloAdi;
            _return.KolonAdi = pDosya.KolonAdi;

            return _return;
        }

        /// <summary>
        /// Requires a valid table name and a RaporId above zero; KolonAdi may be empty, but if
        /// given it must be valid. A failed check returns an empty object with KayitEdildimi unset,
        /// and no SQL runs. On success the result carries the saved Id, RaporId and both names with
        /// KayitEdildimi set; on a caught error it carries only SonucAciklama.
        /// </summary>
        public CydaLio.Lib.CLib.DosyaCL Kayit(CydaLio.Lib.CLib.DosyaCL pDosya, string pKurumKodu)
        {
            CydaLio.Lib.CLib.DosyaCL _return = new CydaLio.Lib.CLib.DosyaCL();

            if (pDosya.TabloAdi == null) { return _return; }
            if (pDosya.TabloAdi.Length <= 0) { return _return; }//Tablo Adi
            if (pDosya.RaporId <= 0) { return _return; }//Rapor Id

            if (!SqlAdGecerliMi(pDosya.TabloAdi)) { return _return; }
            if (!string.IsNullOrEmpty(pDosya.KolonAdi) && !SqlAdGecerliMi(pDosya.KolonAdi)) { return _return; }

            // For an existing record the given Id is used for every update; only the insert branch
            // replaces it.
            long _yeniId = pDosya.Id;
            // The insert, the read of its id and the updates below are one transaction, so a
            // failure leaves no row half written; the table stays locked from the insert until it
            // ends, so two saves neither take the same id nor read each other's.
            using (System.Transactions.TransactionScope kapsam = new System.Transactions.TransactionScope())
            {
                if (pDosya.Id <= 0)
                {
                    #region INSERT
                    // The ID is computed inside the statement as the table's largest ID plus one,
                    // with NVL giving 1 for an empty table. Only the four key columns are written
                    // here; the rest come from the updates below.
                    string strSql =
                        @"INSERT INTO " + pDosya.TabloAdi + @"(ID,
                                                                      FIRMAID,
                                                                      RAPORID,
                                                                      SUBEID,
                                                                      KULLANICIID
                                                                     )
                                 VALUES (
                                         (SELECT (NVL(MAX(ID),0) + 1) FROM " + pDosya.TabloAdi + ")," + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.FirmaId) + "," +
                                                                          GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.RaporId) + "," +
                                                                          GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.SubeId) + "," +
                                                                          GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.KullaniciId) +
                                        ")";
                    #endregion

                    try
                    {
                        GalvarexDestek.WS.Vt.VtIslem.ExecuteNonQuery("LOCK TABLE " + pDosya.TabloAdi + " IN EXCLUSIVE MODE", pKurumKodu);
                        GalvarexDestek.WS.Vt.VtIslem.ExecuteNonQuery(strSql, pKurumKodu);
                    }
                    catch (Oracle.DataAccess.Client.OracleException ex)
                    {
                        // Returning here leaves the scope without calling Complete, which is what
                        // keeps the steps already run in it from being committed; the same holds
                        // for the later early returns.
                        _return.SonucAciklama = ex.Message; return _return;
                    }

                    // Example: with 41 as the largest ID before the insert, 42 is written and this
                    // read returns 42. This read is outside any try, so an error here propagates
                    // rather than becoming SonucAciklama.
                    _yeniId = Galvarex.Common.ObjeDonustur.GalvarexLong(GalvarexDestek.WS.Vt.VtIslem.ExecuteScalar("SELECT (NVL(MAX(ID),0)) FROM " + pDosya.TabloAdi, pKurumKodu));
                }

                List<Oracle.DataAccess.Client.OracleParameter> OracleParametreleri = new List<Oracle.DataAccess.Client.OracleParameter>();
                #region Icerik
                // With no column named, the record is saved without its content.
                if (!string.IsNullOrEmpty(pDosya.KolonAdi))
                {
                    try
                    {
                        // The content goes in as a Blob bind parameter rather than in the SQL
                        // text, and the target row is found by _yeniId.
                        string strSql = @"UPDATE " + pDosya.TabloAdi + @" SET " + pDosya.KolonAdi + @" = :pICERIK WHERE ID =" + _yeniId;

                        OracleParametreleri = new List<Oracle.DataAccess.Client.OracleParameter>()            {
                                  new Oracle.DataAccess.Client.OracleParameter("pICERIK", Oracle.DataAccess.Client.OracleDbType.Blob)
                                  {
                                      Value = pDosya.Icerik
                                  } };

                        GalvarexDestek.WS.Vt.VtIslem.ExecuteNonQuery(strSql, OracleParametreleri, pKurumKodu);
                    }
                    catch (Oracle.DataAccess.Client.OracleException ex)
                    {
                        _return.SonucAciklama = ex.Message; return _return;
                    }
                }
                #endregion

                #region Genel Bilgi
                try
                {
                    string strSqlUpdate = @"UPDATE " + pDosya.TabloAdi + @" SET 
                                                            FIRMAID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.FirmaId) + @",
                                                            RAPORID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.RaporId) + @",                    
                                                            SUBEID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.SubeId) + @",
                                                            KULLANICIID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.KullaniciId) + @",
                                                            ADI =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.Adi) + @",
                                                            ACIKLAMA =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.Aciklama) + @",
                                                            MAKSIMUMSATIR =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.MaksimumSatir) + @",
                                                            MAKSIMUMSUTUN =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.MaksimumSutun) + @",
                                                            VARSAYILANDIZAYNID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.DizaynTipi) + @",
                                                            VARSAYILANDIZAYNMI=" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.VarsayilanDizaynMi) + @"
                            WHERE ID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(_yeniId);

                    GalvarexDestek.WS.Vt.VtIslem.ExecuteNonQuery(strSqlUpdate, pKurumKodu);
                }
                catch (Exception ex)
                {
                    // Unlike the earlier steps, which catch only OracleException, this catch takes
                    // any exception type, so any failure of the general update becomes
                    // SonucAciklama.
                    _return.SonucAciklama = ex.Message; return _return;
                }
                #endregion
                // Complete is reached only when every step above succeeded, and the scope commits
                // on disposal only after it.
                kapsam.Complete();
            }

            _return.Id = _yeniId;
            _return.RaporId = pDosya.RaporId;
            _return.TabloAdi = pDosya.TabloAdi;
            _return.KolonAdi = pDosya.KolonAdi;

            _return.KayitEdildimi = true;

            return _return;
        }

        /// <summary>
        /// Rewrites the general columns of the row with pDosya.Id without inserting, writing
        /// content or opening a transaction scope. KolonAdi is only echoed back in the result, so
        /// only the table name is checked. The result has the same shape as Kayit's.
        /// </summary>
        public CydaLio.Lib.CLib.DosyaCL UpdateBilgi(CydaLio.Lib.CLib.DosyaCL pDosya, string pKurumKodu)
        {
            CydaLio.Lib.CLib.DosyaCL _return = new CydaLio.Lib.CLib.DosyaCL();

            if (pDosya.TabloAdi == null) { return _return; }
            if (pDosya.TabloAdi.Length <= 0) { return _return; }//Tablo Adi
            if (pDosya.RaporId <= 0) { return _return; }//Rapor Id

            if (!SqlAdGecerliMi(pDosya.TabloAdi)) { return _return; }

            long _yeniId = pDosya.Id;

            #region Genel Bilgi
            try
            {
                string strSqlUpdate = @"UPDATE " + pDosya.TabloAdi + @" SET 
                                                        FIRMAID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.FirmaId) + @",
                                                        RAPORID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.RaporId) + @",                    
                                                        SUBEID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.SubeId) + @",
                                                        KULLANICIID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.KullaniciId) + @",
                                                        ADI =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.Adi) + @",
                                                        ACIKLAMA =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.Aciklama) + @",
                                                        MAKSIMUMSATIR =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.MaksimumSatir) + @",
                                                        MAKSIMUMSUTUN =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.MaksimumSutun) + @",
                                                        VARSAYILANDIZAYNID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.DizaynTipi) + @",
                                                        VARSAYILANDIZAYNMI =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.VarsayilanDizaynMi) + @"
                        WHERE ID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(_yeniId);

                GalvarexDestek.WS.Vt.VtIslem.ExecuteNonQuery(strSqlUpdate, pKurumKodu);
            }
            catch (Oracle.DataAccess.Client.OracleException ex)
            {
                _return.SonucAciklama = ex.Message; return _return;
            }
            #endregion

            _return.Id = _yeniId;
            _return.RaporId = pDosya.RaporId;
            _return.TabloAdi = pDosya.TabloAdi;
            _return.KolonAdi = pDosya.KolonAdi;

            _return.KayitEdildimi = true;

            return _return;
        }

        /// <summary>
        /// Deletes by ID; with Id zero or below nothing runs and the empty string, which means
        /// success, is returned. An Oracle error comes back as prefixed message text.
        /// </summary>
        public string Iptal(CydaLio.Lib.CLib.DosyaCL pDosya, string pKurumKodu)
        {
            string _return = "";
            if (pDosya.Id > 0) //Gerçekten silme varsa
            {
                //Silme Sorgu
                // From the record's table, or from the report table when the record names none.

                try
                {
                    GalvarexDestek.WS.Vt.VtIslem.ExecuteNonQuery(@"DELETE FROM " + (SqlAdGecerliMi(pDosya.TabloAdi) ? pDosya.TabloAdi : "CYDALIO_SERVISRAPOR") + " WHERE ID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pDosya.Id), pKurumKodu);
                }
                catch (Oracle.DataAccess.Client.OracleException ex)
                {
                    _return = "İptal edilemiyor(DosyaCI)" + ex.Message; return _return;
                }
            }

            return _return;
        }

        /// <summary>
        /// Lists one report's designs for a firm from CYDALIO_SERVISRAPOR, including the ICERIK
        /// column, ordered by ADI. NVL reports a null default flag as 0, so callers see only 0 or 1
        /// there when the column holds those values.
        /// </summary>
        public DataTable RaporTable(long pFirmaId, long pRaporId, string pKurumKodu)
        {
            DataTable dt = GalvarexDestek.WS.Vt.VtIslem.ExecuteReader(@"SELECT ID,SUBEID,KULLANICIID,ICERIK,ADI,ACIKLAMA,MAKSIMUMSATIR,MAKSIMUMSUTUN,
                            VARSAYILANDIZAYNID,NVL(VARSAYILANDIZAYNMI,0) VARSAYILANDIZAYNMI
                     FROM CYDALIO_SERVISRAPOR
                     WHERE ID > 0 
                           AND FIRMAID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pFirmaId) + @" 
                           AND RAPORID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pRaporId) + @"
                     ORDER BY ADI", pKurumKodu);

            dt.TableName = "RAPORTABLE";

            return dt;
        }

        /// <summary>
        /// Works like RaporTable for several report IDs at once, with RAPORID added so rows can be
        /// told apart by report. A list with no usable ID gives an empty table through IN (NULL).
        /// The result carries the same table name as RaporTable.
        /// </summary>
        public DataTable RaporTableCoklu(long pFirmaId, string pRaporIdler, string pKurumKodu)
        {
            DataTable dt = GalvarexDestek.WS.Vt.VtIslem.ExecuteReader(@"SELECT ID,RAPORID,SUBEID,KULLANICIID,ICERIK,ADI,ACIKLAMA,MAKSIMUMSATIR,MAKSIMUMSUTUN,
                            VARSAYILANDIZAYNID,NVL(VARSAYILANDIZAYNMI,0) VARSAYILANDIZAYNMI
                     FROM CYDALIO_SERVISRAPOR
                     WHERE ID > 0 
                           AND FIRMAID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pFirmaId) + @" 
                           AND RAPORID IN(" + GuvenliIdListesi(pRaporIdler) + @")
                     ORDER BY ADI", pKurumKodu);

            dt.TableName = "RAPORTABLE";

            return dt;
        }

        /// <summary>
        /// Returns the lowest ID among the firm's designs for the report whose default flag is 1,
        /// treating a null flag as 0, and returns 0 when none is flagged. Ordering by ID picks the
        /// same row each time when more than one row is flagged.
        /// </summary>
        public long VarsayilanRaporDizaynId(long pFirmaId, long pRaporId, string pKurumKodu)
        {
            long _dizaynId = 0;

            DataTable dt = GalvarexDestek.WS.Vt.VtIslem.ExecuteReader(@"SELECT ID
                       FROM CYDALIO_SERVISRAPOR
                      WHERE ID > 0 
                        AND FIRMAID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pFirmaId) + @" 
                        AND RAPORID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pRaporId) + @"
                        AND NVL(VARSAYILANDIZAYNMI,0) = 1
                     ORDER BY ID", pKurumKodu);

            if (dt.Rows.Count > 0)
            {
                _dizaynId = Galvarex.Common.ObjeDonustur.GalvarexLong(dt.Rows[0]["ID"]);
            }

            return _dizaynId;
        }

        /// <summary>
        /// Works like VarsayilanRaporDizaynId across all listed reports. It returns one ID, the
        /// lowest flagged one across all of them, not one per report, and 0 when none is flagged or
        /// the list has no usable ID.
        /// </summary>
        public long VarsayilanRaporDizaynIdCoklu(long pFirmaId, string pRaporIdler, string pKurumKodu)
        {
            long _dizaynId = 0;

            DataTable dt = GalvarexDestek.WS.Vt.VtIslem.ExecuteReader(@"SELECT ID
                       FROM CYDALIO_SERVISRAPOR
                      WHERE ID > 0 
                        AND FIRMAID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pFirmaId) + @" 
                        AND RAPORID IN (" + GuvenliIdListesi(pRaporIdler) + @" )
                        AND NVL(VARSAYILANDIZAYNMI,0) = 1
                     ORDER BY ID", pKurumKodu);

            if (dt.Rows.Count > 0)
            {
                _dizaynId = Galvarex.Common.ObjeDonustur.GalvarexLong(dt.Rows[0]["ID"]);
            }

            return _dizaynId;
        }
    }
}
