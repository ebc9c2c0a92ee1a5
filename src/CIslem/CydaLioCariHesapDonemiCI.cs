/*
 * Reads, saves, deletes and lists rows of the CYDALIO_CARIHESAPDONEMI table for one firm. Each
 * call builds its SQL by concatenation and runs it against the database chosen by the institution
 * code. OkuId maps one row into a CydaLioCariHesapDonemiCL, and OkuKey first finds the row's ID by
 * firm and code and then hands that ID to OkuId. Kayit uses OkuId only to learn whether the given
 * Id already exists, creates the row through VtGalvarexId when it does not, and then runs the
 * object's own update statement in both cases. No state is kept between calls, so the methods can
 * be called in any order.
 */
using System.Collections.Generic;
using System.Data;
using System.Web;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.Lib.CIstek;
using Oracle.DataAccess.Client;

namespace CydaLio.WS.CIslem
{
    public class CydaLioCariHesapDonemiCI
    {
        #region LINA CARI HESAP DONEMI SQL
        /// <summary>
        /// Returns a new object in every case and never null. When a row with this ID exists,
        /// KayitVarmi is set to true and each column is copied in; otherwise the blank object comes
        /// back, so callers test KayitVarmi. The ID &gt; 0 filter means an ID of zero or below
        /// never matches.
        /// </summary>
        public CydaLio.Lib.CLib.CydaLioCariHesapDonemiCL OkuId(long pId, string pKurumKodu)
        {
            CydaLio.Lib.CLib.CydaLioCariHesapDonemiCL hesapDonemi = new Lib.CLib.CydaLioCariHesapDonemiCL();
            string mSql = "SELECT * FROM " +
                          "CYDALIO_CARIHESAPDONEMI " +
                          "WHERE ID > 0 " +
                          "AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
            DataTable dt = new DataTable();
            dt = VtIslem.ExecuteReader(mSql, pKurumKodu);
            // Only the first row is read. Each value passes through the Galvarex Db converter for
            // its column type (long, string or date).
            if (dt.Rows.Count > 0)
            {
                hesapDonemi.KayitVarmi = true;
                //Yukleme
                hesapDonemi.SetDegisenler(hesapDonemi.Id = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ID"]));
                hesapDonemi.SetDegisenler(hesapDonemi.FirmaId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
                hesapDonemi.SetDegisenler(hesapDonemi.Kodu = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["KODU"]));
                hesapDonemi.SetDegisenler(hesapDonemi.Adi = Galvarex.Common.ObjeDonustur.GalvarexDbString(dt.Rows[0]["ADI"]));
                hesapDonemi.SetDegisenler(hesapDonemi.Aciklama = Galvarex.Common.ObjeDonustur.GalvarexDbString(dt.Rows[0]["ACIKLAMA"]));
                hesapDonemi.SetDegisenler(hesapDonemi.IlkKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
                hesapDonemi.SetDegisenler(hesapDonemi.SonKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
                hesapDonemi.SetDegisenler(hesapDonemi.IlkKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
                hesapDonemi.SetDegisenler(hesapDonemi.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
                hesapDonemi.SetDegisenler(hesapDonemi.LinkId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
            }
            return hesapDonemi;
        }

        /// <summary>
        /// Uses two round trips. The first query fetches only the ID for the firm and code pair,
        /// and OkuId then loads the full row. With no match, the blank object is returned, the same
        /// as an OkuId miss.
        /// </summary>
        public CydaLio.Lib.CLib.CydaLioCariHesapDonemiCL OkuKey(long pFirmaId, 
                                                                    long pKodu,
                                                                    string pKurumKodu)
        {
            CydaLio.Lib.CLib.CydaLioCariHesapDonemiCL hesapDonemi = new Lib.CLib.CydaLioCariHesapDonemiCL();
            // The \r\n escapes and the verbatim continuation only lay out the SQL text; the
            // database reads them as whitespace between the clauses.
            string mSql = "SELECT ID \r\n                            FROM CYDALIO_CARIHESAPDONEMI\r\n                            WHERE ID > 0 \r\n                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                                  
                                  AND KODU =" + SqlVtIslem.SqlKolonEkle(pKodu);
            DataTable dt = new DataTable();
            dt = VtIslem.ExecuteReader(mSql, pKurumKodu);
            if (dt.Rows.Count > 0)
            {
                // If several rows share the firm and code, only the first ID returned is loaded.
                hesapDonemi = OkuId(Galvarex.Common.ObjeDonustur.GalvarexLong(dt.Rows[0]["ID"]), pKurumKodu);
            }
            return hesapDonemi;
        }

        /// <summary>
        /// Returns the largest KODU stored for the firm as one scalar through GalvarexLong; for
        /// example, codes 1, 2 and 5 give 5.
        /// </summary>
        public long SonCariHesapDonemiKodu( long pFirmaId, string pKurumKodu)
        {

            string mSql = "SELECT MAX(KODU)\r\n                            FROM CYDALIO_CARIHESAPDONEMI\r\n                            WHERE ID > 0 \r\n                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId);
            return Galvarex.Common.ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(mSql, pKurumKodu));
        }

        /// <summary>
        /// Saves pIslem and returns that same object. An Id above zero is looked up with OkuId, and
        /// the call counts as an update only if that row exists, so an Id pointing at a missing row
        /// takes the new-record path. The audit values come from the request: LinkNo, KullaniciId
        /// and SistemTarih.
        /// </summary>
        public CydaLio.Lib.CLib.CydaLioCariHesapDonemiCL Kayit(CydaLio.Lib.CLib.CydaLioCariHesapDonemiCL pIslem, ServisIstek paramIstek)
        {
            string pKurumKodu = paramIstek.KurumKod;
            //Varsa yüklüyoruz
            CydaLio.Lib.CLib.CydaLioCariHesapDonemiCL hesapDonemi = new CydaLio.Lib.CLib.CydaLioCariHesapDonemiCL();
            bool kayitVarmi = false;
            if (pIslem.Id > 0)
            {
                hesapDonemi = OkuId(pIslem.Id, pKurumKodu);
                if (hesapDonemi.KayitVarmi == true)
                {
                    kayitVarmi = true;
                }
            }

            //yüklenen CydaLioCariHesapDonemiCL içerisine pIslem den gelen parametreler eklenecek.
            hesapDonemi = pIslem;
            // From here on, the loaded object is no longer used. hesapDonemi is the caller's
            // pIslem itself, so every change below is also visible to the caller.
            hesapDonemi.SetDegisenler(hesapDonemi.LinkId = paramIstek.LinkNo);
            hesapDonemi.SetDegisenler(hesapDonemi.SonKayitKullaniciId = paramIstek.KullaniciId);
            hesapDonemi.SetDegisenler(hesapDonemi.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
            hesapDonemi.SetDegisenler(hesapDonemi.LinkId = paramIstek.LinkNo);

            // The first-record user and date are removed by column name from the recorded changes
            // before GetUpdate is built. For new rows, they are supplied only through the
            // VtGalvarexId column list below.
            hesapDonemi.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            hesapDonemi.SetDegisenlerKaldir("ILKKAYITTARIHI");

            //Yeni kayit ise varsayılan kolonlar eklenecek
            if (kayitVarmi == false)
            {
                // The new-record call passes the table name, the ID column with 0, the SonId mode,
                // FIRMAID and KODU as one list, ADI and the first-record audit values as another,
                // and the institution code. The PkValue and UiValue it returns are written back as
                // Id and Kodu before GetUpdate runs.
                GalvarexIdReturn idr = new GalvarexIdReturn();
                idr = VtIslem.VtGalvarexId("CYDALIO_CARIHESAPDONEMI",
                                                                new GalvarexColumn() { ColAd = "ID", ColValue = 0 },
                                                                GalvarexIdIslemTuru.SonId,
                                                                new List<GalvarexColumn>() {
                                                                            new GalvarexColumn() { ColAd="FIRMAID", ColValue=hesapDonemi.FirmaId},                                            
                                                                            new GalvarexColumn() { ColAd="KODU", ColValue=hesapDonemi.Kodu} },
                                                                new List<GalvarexColumn>() {
                                                                            new GalvarexColumn() { ColAd="ADI", ColValue=hesapDonemi.Adi},
                                                                            new GalvarexColumn() { ColAd="ILKKAYITKULLANICIID", ColValue=paramIstek.KullaniciId},
                                                                            new GalvarexColumn() { ColAd="ILKKAYITTARIHI", ColValue=paramIstek.SistemTarih }},
                                                                            pKurumKodu);

                hesapDonemi.SetDegisenler(hesapDonemi.Id = idr.PkValue);
                hesapDonemi.SetDegisenler(hesapDonemi.Kodu = Galvarex.Common.ObjeDonustur.GalvarexLong(idr.UiValue));
            }

            //Güncelleme işlemi yapılıyor
            VtIslem.ExecuteNonQuery(hesapDonemi.GetUpdate(), pKurumKodu);


            // Reached only after the update has run, for new and existing rows alike. This method
            // has no try block, so any database error leaves as an exception.
            return hesapDonemi;
        }

        /// <summary>
        /// Deletes the row with this ID. Returns an empty string when the delete ran, and also when
        /// pId is zero or below, in which case nothing is sent; an empty result does not tell
        /// whether any row matched. Only OracleException is caught and turned into a message; other
        /// exceptions propagate.
        /// </summary>
        public string Iptal(long pId, ServisIstek paramIstek)
        {
            string pSonuc = "";
            string pKurumKodu = paramIstek.KurumKod;
            if (pId > 0)
            {
                try
                {
                    string mSql = "DELETE FROM CYDALIO_CARIHESAPDONEMI " +
                                "WHERE ID > 0 " +
                                "AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
                    VtIslem.ExecuteNonQuery(mSql, pKurumKodu);
                }
                catch (OracleException Ex)
                {
                    pSonuc = "İptal edilemiyor(CariHesapDonemiCI)" + Ex.Message;
                    return pSonuc;
                }
            }
            return pSonuc;
        }

        /// <summary>
        /// Returns all columns of the firm's rows in a table named CARIHESAPDONEMI. Since the
        /// filter fixes FIRMAID, ordering by FIRMAID then KODU is in effect ordering by KODU.
        /// </summary>
        public DataTable CariHesapDonemiTable(long pFirmaId, string pKurumKodu)
        {
            string mSql = "SELECT D.*   \r\n                     FROM CYDALIO_CARIHESAPDONEMI D\r\n                     WHERE ID > 0 \r\n                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                           
                     ORDER BY FIRMAID,KODU";

            DataTable dt = VtIslem.ExecuteReader(mSql, pKurumKodu);
            dt.TableName = "CARIHESAPDONEMI";
            return dt;
        }
        #endregion
    }
}
