/*
 * Reads, saves, deletes and lists rows of the CYDALIO_FTRMASRAFMERKEZI table for one firm; its
 * rows carry a PASIFMI integer beside the code and name. The read, code and listing methods wrap
 * every exception in a new Exception whose message ends with the class and method name. A failure
 * inside OkuKey's call to OkuId therefore shows both the OkuId and the OkuKey tags. Kayit uses
 * OkuId only to choose between the new-record path through VtGalvarexId and a plain update, and
 * always finishes with the object's update statement. Iptal instead returns database errors as a
 * message string.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using Oracle.DataAccess.Client;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.WS.CIslem
{
    public class CydaLioFaturaMasrafMerkeziCI
    {

        #region Fatura Masraf Merkezi SQL işlemleri
        /// <summary>
        /// PASIFMI is read as an int through GalvarexDbInt. The other fields follow the same
        /// mapping as the other OkuId methods, and a miss returns the blank object.
        /// </summary>
        public CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL OkuId(long pId, string pKurumKodu)
        {
            try
            {
                CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL masrafMerkezi = new Lib.CLib.CydaLioFaturaMasrafMerkeziCL();
                string mSql = "SELECT * FROM " +
                              "CYDALIO_FTRMASRAFMERKEZI " +
                              "WHERE ID > 0 " +
                              "AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
                DataTable dt = new DataTable();
                dt = VtIslem.ExecuteReader(mSql, pKurumKodu);
                if (dt.Rows.Count > 0)
                {
                    masrafMerkezi.KayitVarmi = true;
                    masrafMerkezi.SetDegisenler(masrafMerkezi.Id = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ID"]));
                    masrafMerkezi.SetDegisenler(masrafMerkezi.FirmaId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
                    masrafMerkezi.SetDegisenler(masrafMerkezi.Kodu = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["KODU"]));
                    masrafMerkezi.SetDegisenler(masrafMerkezi.Adi = Galvarex.Common.ObjeDonustur.GalvarexDbString(dt.Rows[0]["ADI"]));
                    masrafMerkezi.SetDegisenler(masrafMerkezi.PasifMi = Galvarex.Common.ObjeDonustur.GalvarexDbInt(dt.Rows[0]["PASIFMI"]));
                    masrafMerkezi.SetDegisenler(masrafMerkezi.IlkKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
                    masrafMerkezi.SetDegisenler(masrafMerkezi.SonKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
                    masrafMerkezi.SetDegisenler(masrafMerkezi.IlkKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
                    masrafMerkezi.SetDegisenler(masrafMerkezi.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
                    masrafMerkezi.SetDegisenler(masrafMerkezi.LinkId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
                }
                return masrafMerkezi;
            }
            catch (Exception Ex)
            {
                // Only the message survives the wrap. The original exception type, inner exception
                // and stack trace are not passed on, so callers can catch only Exception here.
                throw new Exception(Ex.Message + "(CydaLioFaturaMasrafMerkeziCI-OkuId)");
            }
        }

        /// <summary>
        /// Finds the ID for the firm and code, then loads the row through OkuId; a miss returns the
        /// blank object.
        /// </summary>
        public CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL OkuKey(long pFirmaId, 
                                                                        long pKodu, 
                                                                        string pKurumKodu)
        {
            try
            {
                CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL masrafMerkezi = new Lib.CLib.CydaLioFaturaMasrafMerkeziCL();
                // The verbatim continuation starts with a space and a line break, which keeps AND
                // KODU apart from the firm value in the SQL text.
                string mSql = "SELECT ID " +
                              "FROM CYDALIO_FTRMASRAFMERKEZI " +
                              "WHERE ID > 0 " +
                              "AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @" 
                              AND KODU =" + SqlVtIslem.SqlKolonEkle(pKodu);
                DataTable dt = new DataTable();
                dt = VtIslem.ExecuteReader(mSql, pKurumKodu);
                if (dt.Rows.Count > 0)
                {
                    masrafMerkezi = OkuId(Galvarex.Common.ObjeDonustur.GalvarexLong(dt.Rows[0]["ID"]), pKurumKodu);
                }
                return masrafMerkezi;
            }
            catch (Exception Ex)
            {
                // An exception from OkuId arrives here already tagged and is wrapped once more
                // with this method's tag.
                throw new Exception(Ex.Message + "(CydaLioFaturaMasrafMerkeziCI-OkuKey)");
            }
        }

        /// <summary>
        /// Returns the largest KODU for the firm as a scalar; for example, codes 3 and 7 give 7.
        /// </summary>
        public long SonMasrafMerkeziKodu(long pFirmaId, string pKurumKodu)
        {
            try
            {
                string mSql = "SELECT MAX(KODU) " +
                              "FROM CYDALIO_FTRMASRAFMERKEZI " +
                              "WHERE ID > 0 " +
                              "AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId);
                return Galvarex.Common.ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(mSql, pKurumKodu));
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message + "(CydaLioFaturaMasrafMerkeziCI-SonMasrafMerkeziKodu)");
            }

        }

        /// <summary>
        /// Has no try block. Errors from OkuId arrive with its tag, while errors from VtGalvarexId
        /// or the update leave this class unchanged.
        /// </summary>
        public CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL Kayit(CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL pIslem, ServisIstek paramIstek)
        {
            string pKurumKodu = paramIstek.KurumKod;
            //Varsa yüklüyoruz
            CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL masrafMerkezi = new CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL();
            bool kayitVarmi = false;
            if (pIslem.Id > 0)
            {
                masrafMerkezi = OkuId(pIslem.Id, pKurumKodu);
                if (masrafMerkezi.KayitVarmi == true)
                {
                    kayitVarmi = true;
                }
            }

            //yüklenen CydaLioFaturaMasrafMerkeziCL içerisine pIslem den gelen parametreler eklenecek.
            masrafMerkezi = pIslem;
            // From here on, the caller's pIslem is the object being changed and returned; the row
            // loaded above only set kayitVarmi.
            masrafMerkezi.SetDegisenler(masrafMerkezi.LinkId = paramIstek.LinkNo);
            masrafMerkezi.SetDegisenler(masrafMerkezi.SonKayitKullaniciId = paramIstek.KullaniciId);
            masrafMerkezi.SetDegisenler(masrafMerkezi.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
            masrafMerkezi.SetDegisenler(masrafMerkezi.LinkId = paramIstek.LinkNo);

            // The first-record user and date are removed from the recorded changes, so only the
            // insert list below supplies them, and only for new rows.
            masrafMerkezi.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            masrafMerkezi.SetDegisenlerKaldir("ILKKAYITTARIHI");

            //Yeni kayit ise varsayılan kolonlar eklenecek
            if (kayitVarmi == false)
            {
                // PASIFMI joins ADI and the first-record audit values in the starting columns for
                // new rows. PkValue and UiValue then replace Id and Kodu.
                GalvarexIdReturn idr = new GalvarexIdReturn();
                idr = VtIslem.VtGalvarexId("CYDALIO_FTRMASRAFMERKEZI",
                                                                new GalvarexColumn() { ColAd = "ID", ColValue = 0 },
                                                                GalvarexIdIslemTuru.SonId,
                                                                new List<GalvarexColumn>() {
                                                                            new GalvarexColumn() { ColAd="FIRMAID", ColValue=masrafMerkezi.FirmaId},
                                                                            new GalvarexColumn() { ColAd="KODU", ColValue=masrafMerkezi.Kodu} },
                                                                new List<GalvarexColumn>() {
                                                                            new GalvarexColumn() { ColAd="ADI", ColValue=masrafMerkezi.Adi},
                                                                            new GalvarexColumn() { ColAd="PASIFMI", ColValue=masrafMerkezi.PasifMi},
                                                                            new GalvarexColumn() { ColAd="ILKKAYITKULLANICIID", ColValue=paramIstek.KullaniciId},
                                                                            new GalvarexColumn() { ColAd="ILKKAYITTARIHI", ColValue=paramIstek.SistemTarih }},
                                                                            pKurumKodu);

                masrafMerkezi.SetDegisenler(masrafMerkezi.Id = idr.PkValue);
                masrafMerkezi.SetDegisenler(masrafMerkezi.Kodu = Galvarex.Common.ObjeDonustur.GalvarexLong(idr.UiValue));


            }

            //Güncelleme işlemi yapılıyor
            VtIslem.ExecuteNonQuery(masrafMerkezi.GetUpdate(), pKurumKodu);


            return masrafMerkezi;
        }

        /// <summary>
        /// Returns an empty string when the delete ran or when pId is zero or below; an empty
        /// result does not tell whether any row matched. An OracleException becomes a message with
        /// the database text between "(Mesaj =" and ")", followed by the class tag. Other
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
                    string mSql = "DELETE FROM CYDALIO_FTRMASRAFMERKEZI " +
                                "WHERE ID > 0 " +
                                "AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
                    VtIslem.ExecuteNonQuery(mSql, pKurumKodu);
                }
                catch (OracleException Ex)
                {
                    pSonuc = "İptal edilemiyor!(Mesaj =" + Ex.Message + ")(CydaLioFaturaMasrafMerkeziCI)";
                    return pSonuc;
                }
            }
            return pSonuc;
        }

        /// <summary>
        /// Lists the firm's rows in KODU order under the table name FTRMASRAFMERKEZI. Errors are
        /// wrapped with this method's tag, like the other read methods.
        /// </summary>
        public DataTable MasrafMerkeziTable(long pFirmaId, string pKurumKodu)
        {
            try
            {
                string mSql = "SELECT * " +
                              "FROM CYDALIO_FTRMASRAFMERKEZI " +
                              "WHERE ID > 0 " +
                              "AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @" 
                              ORDER BY FIRMAID,KODU";

                DataTable dt = VtIslem.ExecuteReader(mSql, pKurumKodu);
                dt.TableName = "FTRMASRAFMERKEZI";
                return dt;
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message + "(CydaLioFaturaMasrafMerkeziCI-MasrafMerkeziTable)");
            }
        }

        #endregion
    }
}
