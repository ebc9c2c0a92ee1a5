/*
 * Manages per-firm rows of CYDALIO_DISSERKULLANICI (code, name, password, VARSAYILANSUBEID,
 * VARSAYILANDEPOID) and checks a name and password against them. Reads, deletes and listings run
 * concatenated SQL against the institution's database, and Kayit creates a missing row through
 * VtGalvarexId before running the object's update. Passwords pass through the two private helpers.
 * SifreOzeti turns a plain password into a base64 string of random salt plus PBKDF2-SHA256 output
 * when Kayit saves. SifreDogruMu rebuilds that output from the stored salt when LDSYetkiVarMi
 * checks a login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Data;
using Oracle.DataAccess.Client;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.WS.CIslem
{
    public class CydaLioDisSerKullaniciCI
    {
        #region Genel Tanımlama Dış Servis Kullanıcı Tanımlama SQL işlemleri

        /// <summary>
        /// Works like the other OkuId methods: the blank object comes back on a miss, and only a
        /// found row sets KayitVarmi to true. SIFRE is copied as stored, so the returned object
        /// carries the salted hash, not a plain password.
        /// </summary>
        public CydaLio.Lib.CLib.CydaLioDisSerKullaniciCL OkuId(long pId, string pKurumKodu)
        {
            CydaLio.Lib.CLib.CydaLioDisSerKullaniciCL kullanici = new Lib.CLib.CydaLioDisSerKullaniciCL();
            string mSql = "SELECT * FROM " +
                          "CYDALIO_DISSERKULLANICI " +
                          "WHERE ID > 0 " +
                          "AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
            DataTable dt = new DataTable();
            dt = VtIslem.ExecuteReader(mSql, pKurumKodu);
            if (dt.Rows.Count > 0)
            {
                kullanici.KayitVarmi = true;
                kullanici.SetDegisenler(kullanici.Id = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ID"]));
                kullanici.SetDegisenler(kullanici.FirmaId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
                kullanici.SetDegisenler(kullanici.Kodu = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["KODU"]));
                kullanici.SetDegisenler(kullanici.Adi = Galvarex.Common.ObjeDonustur.GalvarexDbString(dt.Rows[0]["ADI"]));
                kullanici.SetDegisenler(kullanici.Sifre = Galvarex.Common.ObjeDonustur.GalvarexDbString(dt.Rows[0]["SIFRE"]));  
                kullanici.SetDegisenler(kullanici.VarsayilanSubeId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["VARSAYILANSUBEID"]));
                kullanici.SetDegisenler(kullanici.VarsayilanDepoId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["VARSAYILANDEPOID"]));
                kullanici.SetDegisenler(kullanici.IlkKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
                kullanici.SetDegisenler(kullanici.SonKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
                kullanici.SetDegisenler(kullanici.IlkKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
                kullanici.SetDegisenler(kullanici.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
                kullanici.SetDegisenler(kullanici.LinkId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
            }
            return kullanici;
        }

        /// <summary>
        /// Returns only the ID for the firm and code pair, as a scalar through GalvarexLong,
        /// without loading the row.
        /// </summary>
        public long OkuKeyIdReturn(long pFirmaId,
                                    long pKodu,
                                    string pKurumKodu)
        {
            string mSql = "SELECT ID\r\n                            FROM CYDALIO_DISSERKULLANICI\r\n                            WHERE ID > 0 \r\n                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                                  
                                  AND KODU =" + SqlVtIslem.SqlKolonEkle(pKodu);
            return Galvarex.Common.ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(mSql, pKurumKodu));
        }

        /// <summary>
        /// Returns true when the trimmed name and password are not blank and some matching row
        /// holds a hash that the trimmed password reproduces. Because of the join, a user with no
        /// CYDALIO_DISSERYETKI row is never returned and so always fails.
        /// </summary>
        public bool LDSYetkiVarMi(long pFirmaId, string pKullaniciAdi, string pSifre, int pDisServisKullanıcıKodu, string pKurumKodu)
        {
            if (Galvarex.Common.ObjeDonustur.GalvarexString(pKullaniciAdi).Trim().Length <= 0 || Galvarex.Common.ObjeDonustur.GalvarexString(pSifre).Trim().Length <= 0 || Galvarex.Common.ObjeDonustur.GalvarexString(pDisServisKullanıcıKodu).Length <= 0)
            {
                return false;
            }
            else
            {
                // The firm's user of this name and code that holds a service right; the password is
                // checked against its stored salted hash.
                string mSql = @"SELECT K.SIFRE
                            FROM CYDALIO_DISSERKULLANICI K
                                 JOIN CYDALIO_DISSERYETKI Y ON Y.DISSERVISKULLANICIID = K.ID
                            WHERE K.ADI =" + SqlVtIslem.SqlKolonEkle(pKullaniciAdi.Trim()) + @"
                                  AND K.FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND K.KODU =" + SqlVtIslem.SqlKolonEkle(pDisServisKullanıcıKodu);
                // The join can yield one row per permission row of the same user, and several rows
                // may share the name. Each SIFRE is tried in turn and the first match ends the
                // loop, so row order does not change the answer.
                foreach (DataRow dr in VtIslem.ExecuteReader(mSql, pKurumKodu).Rows)
                {
                    if (SifreDogruMu(pSifre.Trim(), Galvarex.Common.ObjeDonustur.GalvarexString(dr["SIFRE"])))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The PBKDF2 iteration count is not written into the stored string. SifreOzeti and
        /// SifreDogruMu must keep using the same value, or existing hashes will no longer verify.
        /// </summary>
        private const int SifreTurSayisi = 10000;

        /// <summary>The password's salted hash: 16 bytes of salt and 32 of PBKDF2-SHA256, in base64.</summary>
        private static string SifreOzeti(string pSifre)
        {
            // With a salt size of 16, the constructor draws a fresh random salt, so saving the
            // same password twice gives two different strings. The 16 salt bytes come first and
            // the 32 derived bytes follow, 48 bytes in all, which base64 writes as 64 characters
            // (48 / 3 × 4).
            using (Rfc2898DeriveBytes ozet = new Rfc2898DeriveBytes(pSifre, 16, SifreTurSayisi, HashAlgorithmName.SHA256))
            {
                return Convert.ToBase64String(ozet.Salt.Concat(ozet.GetBytes(32)).ToArray());
            }
        }

        /// <summary>Whether the password gives the stored hash (compared in constant time).</summary>
        private static bool SifreDogruMu(string pSifre, string pOzet)
        {
            byte[] kayitli;
            // A stored value that is not valid base64 yields false instead of throwing.
            try { kayitli = Convert.FromBase64String(pOzet); } catch (FormatException) { return false; }
            // Any length other than the 48 bytes that SifreOzeti writes also yields false, before
            // any hashing work is done.
            if (kayitli.Length != 48) return false;
            // The first 16 bytes are the salt. Deriving 32 bytes with that salt and the same
            // iteration count reproduces the stored tail only for the same password.
            using (Rfc2898DeriveBytes ozet = new Rfc2898DeriveBytes(pSifre, kayitli.Take(16).ToArray(), SifreTurSayisi, HashAlgorithmName.SHA256))
            {
                byte[] hesap = ozet.GetBytes(32);
                int fark = 0;
                // Differences are OR-ed into fark across all 32 bytes with no early exit, so the
                // loop runs the same way wherever a mismatch lies. A bit once set stays set: one
                // byte pair 0x01 and 0x03 gives 0x02, making fark non-zero and the result false.
                for (int i = 0; i < 32; i++) fark |= kayitli[16 + i] ^ hesap[i];
                return fark == 0;
            }
        }

        /// <summary>
        /// Returns the largest KODU among the firm's rows as a scalar; for example, codes 4 and 9
        /// give 9.
        /// </summary>
        public long SonDisKullaniciKodu(long pFirmaId, string pKurumKodu)
        {

            string mSql = "SELECT MAX(KODU) \r\n                            FROM CYDALIO_DISSERKULLANICI\r\n                            WHERE ID > 0 \r\n                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId);
            return Galvarex.Common.ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(mSql, pKurumKodu));
        }

        /// <summary>
        /// Saves pIslem itself and returns it, like the other Kayit methods. Here, though, every
        /// exception from the new-record call and from the update is caught. Its message, with a
        /// class tag, is written into SonucAciklama and the object is returned instead of throwing,
        /// so callers read SonucAciklama to learn of a failure.
        /// </summary>
        public CydaLio.Lib.CLib.CydaLioDisSerKullaniciCL Kayit(CydaLio.Lib.CLib.CydaLioDisSerKullaniciCL pIslem, ServisIstek paramIstek)
        {
            string pKurumKodu = paramIstek.KurumKod;
            //Varsa yüklüyoruz
            CydaLio.Lib.CLib.CydaLioDisSerKullaniciCL kullanici = new CydaLio.Lib.CLib.CydaLioDisSerKullaniciCL();
            bool kayitVarmi = false;
            if (pIslem.Id > 0)
            {
                kullanici = OkuId(pIslem.Id, pKurumKodu);
                if (kullanici.KayitVarmi == true)
                {
                    kayitVarmi = true;
                }
            }

            //yüklenen CydaLioDisSerKullaniciCL içerisine pIslem den gelen parametreler eklenecek.
            kullanici = pIslem;
            // The password is stored as its salted hash only.
            if (!string.IsNullOrEmpty(kullanici.Sifre))
            {
                // Any non-empty Sifre on the incoming object is treated as plain text and replaced
                // by a new salted hash, so the value sent must be the plain password and not the
                // hash that OkuId returns. Null or empty leaves the field untouched. This runs
                // before the insert below, so a new row's SIFRE also receives the hash.
                kullanici.SetDegisenler(kullanici.Sifre = SifreOzeti(kullanici.Sifre));
            }
            kullanici.SetDegisenler(kullanici.LinkId = paramIstek.LinkNo);
            kullanici.SetDegisenler(kullanici.SonKayitKullaniciId = paramIstek.KullaniciId);
            kullanici.SetDegisenler(kullanici.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
            kullanici.SetDegisenler(kullanici.LinkId = paramIstek.LinkNo);

            // As in the other Kayit methods, the first-record columns are removed by name from the
            // recorded changes. A new row gets them only through the insert list below.
            kullanici.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            kullanici.SetDegisenlerKaldir("ILKKAYITTARIHI");
            try
            {
                //Yeni kayit ise varsayılan kolonlar eklenecek
                if (kayitVarmi == false)
                {
                    // New rows get FIRMAID and KODU as one list. ADI, the hashed SIFRE,
                    // VARSAYILANSUBEID, VARSAYILANDEPOID and the first-record audit values go in
                    // the other. The returned PkValue and UiValue become Id and Kodu.
                    GalvarexIdReturn idr = new GalvarexIdReturn();
                    idr = VtIslem.VtGalvarexId("CYDALIO_DISSERKULLANICI",
                                                                    new GalvarexColumn() { ColAd = "ID", ColValue = 0 },
                                                                    GalvarexIdIslemTuru.SonId,
                                                                    new List<GalvarexColumn>() {
                                                                                new GalvarexColumn() { ColAd="FIRMAID", ColValue=kullanici.FirmaId},                                       
                                                                                new GalvarexColumn() { ColAd="KODU", ColValue=kullanici.Kodu} },
                                                                    new List<GalvarexColumn>() {
                                                                                new GalvarexColumn() { ColAd="ADI", ColValue=kullanici.Adi},
                                                                                new GalvarexColumn() { ColAd="SIFRE", ColValue=kullanici.Sifre},
                                                                                new GalvarexColumn() { ColAd="VARSAYILANSUBEID", ColValue=kullanici.VarsayilanSubeId},
                                                                                new GalvarexColumn() { ColAd="VARSAYILANDEPOID", ColValue=kullanici.VarsayilanDepoId},
                                                                                new GalvarexColumn() { ColAd="ILKKAYITKULLANICIID", ColValue=paramIstek.KullaniciId},
                                                                                new GalvarexColumn() { ColAd="ILKKAYITTARIHI", ColValue=paramIstek.SistemTarih }},
                                                                                pKurumKodu);

                    kullanici.SetDegisenler(kullanici.Id = idr.PkValue);
                    kullanici.SetDegisenler(kullanici.Kodu = Galvarex.Common.ObjeDonustur.GalvarexLong(idr.UiValue));                     
                }
            }
            catch (Exception ex)
            {
                // A failure at this point leaves Id as the caller sent it and skips the update
                // entirely.
                kullanici.SonucAciklama= ex.Message + "(CydaLioDisKullaniciCI)";
                return kullanici;
            }
            try
            {
                //Güncelleme işlemi yapılıyor
                VtIslem.ExecuteNonQuery(kullanici.GetUpdate(), pKurumKodu);
            }
            catch (Exception ex)
            {
                // By this point, a new row's Id and Kodu are already set from the insert, so the
                // returned object can carry a fresh Id together with the error message.
                kullanici.SonucAciklama = ex.Message + "(CydaLioDisKullaniciCI)";
                return kullanici;
            }

            return kullanici;
        }

        /// <summary>
        /// Works like the other Iptal methods: an empty string when the delete ran or when pId is
        /// not above zero, a tagged message for an OracleException, and any other exception
        /// propagates.
        /// </summary>
        public string Iptal(long pId, ServisIstek paramIstek)
        {
            string pSonuc = "";
            string pKurumKodu = paramIstek.KurumKod;
            if (pId > 0)
            {
                try
                {
                    string mSql = "DELETE FROM CYDALIO_DISSERKULLANICI " +
                                "WHERE ID > 0 " +
                                "AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
                    VtIslem.ExecuteNonQuery(mSql, pKurumKodu);
                }
                catch (OracleException Ex)
                {
                    pSonuc = "İptal edilemiyor(CydaLioDisKullaniciCI)" + Ex.Message;
                    return pSonuc;
                }
            }
            return pSonuc;
        }

        /// <summary>
        /// Returns all columns of the firm's rows, including the stored SIFRE hashes, ordered by
        /// KODU in a table named KULLANICI.
        /// </summary>
        public DataTable KullaniciTable(long pFirmaId, string pKurumKodu)
        {

            string mSql = "SELECT * \r\n                     FROM CYDALIO_DISSERKULLANICI\r\n                     WHERE ID > 0 \r\n                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                           
                     ORDER BY KODU";
            DataTable dt = VtIslem.ExecuteReader(mSql, pKurumKodu);
            dt.TableName = "KULLANICI";
            return dt;

        }
        #endregion
    }
}
