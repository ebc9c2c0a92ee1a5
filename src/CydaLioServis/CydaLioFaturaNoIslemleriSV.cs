/*
 * Maintains per-user invoice number ranges for a branch in CYDALIO_FTRNO. SabitYukleme gives the
 * client the firm's branch table. Kayit checks the posted list and then replaces every stored
 * range of the branch with it. Liste and Kayit both answer with ListeDuzenle's table of all
 * unlocked users and their range for that branch. Each public method first passes ServisKontrol to
 * IstekKontrol and builds a new response, and failures come back as IslemSonuc set to true with a
 * message.
 */
using GalvarexDestek.WS.CIslem;
using Galvarex.Common;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.WS.CIslem;
using System.Data;
using System.Data.SqlClient;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;
using System.Transactions;
using GalvarexDestek.Lib.Vt;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioFaturaNoIslemleriSV : ICydaLioFaturaNoIslemleriSV
    {
        /// <summary>
        /// Loads the branch list for the firm and adds it as SubeTable returns it; no TableName is
        /// set here.
        /// </summary>
        public CydaLioFaturaNoIslemleri SabitYukleme(CydaLioFaturaNoIslemleri pType)
        {
            CydaLioFaturaNoIslemleri faturaNoIslemleri = new CydaLioFaturaNoIslemleri();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            DataTable dataSubeTablo = new CydaLioFaturaSubeCI().SubeTable(pType.FirmaId, pType.ServisKontrol.KurumKod);
            faturaNoIslemleri.Data.Tables.Add(dataSubeTablo);

            return faturaNoIslemleri;
        }

        public CydaLioFaturaNoIslemleri Kayit(CydaLioFaturaNoIslemleri pType)
        {
            CydaLioFaturaNoIslemleri faturaNoIslemleri = new CydaLioFaturaNoIslemleri();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // A branch id is required because the delete and the inserts below are keyed on it.
            // Zero, a negative number, or a value that GalvarexLong turns into zero all fail here.
            if (ObjeDonustur.GalvarexLong(pType.SubeId) <= 0)
            {
                faturaNoIslemleri.IslemSonuc = true;
                faturaNoIslemleri.IslemSonucAciklama = "Şube Tanımsız(CydaLioFaturaNoIslemleriSV-KY)";
                return faturaNoIslemleri;
            }

            // Validation runs over the whole list before any write, so a bad row leaves the stored
            // ranges untouched. Rows without a series (empty or none), start number and end number
            // are treated as unused and skipped.
            foreach (CydaLioFaturaNoIslemleriCL lib in pType.FtrNoIslemList)
            {
                if (ObjeDonustur.GalvarexString(lib.FaturaSeri).Length > 0 && lib.FaturaBaslangicNo > 0 && lib.FaturaBitisNo > 0)
                {
                    // Only rows that pass the filter above need a user, so a blank row for an
                    // unknown user does not block the save.
                    if (ObjeDonustur.GalvarexLong(lib.KullaniciId) <= 0)
                    {
                        faturaNoIslemleri.IslemSonuc = true;
                        faturaNoIslemleri.IslemSonucAciklama = "KullanıcıId Tanımsız(CydaLioFaturaNoIslemleriSV-KY)(Kullanıcı = " + lib.KullaniciAdi + ")";
                        return faturaNoIslemleri;
                    }

                    // Start must be strictly below end. Start 100 with end 100 gets the equality
                    // message, and start 150 with end 100 gets the greater-than message.
                    if (lib.FaturaBaslangicNo >= lib.FaturaBitisNo)
                    {
                        string hataMesaji = lib.FaturaBaslangicNo == lib.FaturaBitisNo ? "Fatura Başlangıç Numarası Bitiş Numarasına Eşit Olamaz!" : "Fatura Başlangıç Numarası Bitiş Numarasından Büyük Olamaz!";
                        faturaNoIslemleri.IslemSonuc = true;
                        faturaNoIslemleri.IslemSonucAciklama = hataMesaji + "(CydaLioFaturaNoIslemleriSV-KY)(Kullanıcı = " + lib.KullaniciAdi + ")";
                        return faturaNoIslemleri;
                    }

                    // A FaturaNoSonGirilen of zero or less means no number has been used yet, and
                    // the range check is skipped. Otherwise it must lie within start and end
                    // inclusive, so with a range of 1 to 50 a value of 50 passes and 60 fails.
                    if (lib.FaturaNoSonGirilen > 0)
                    {
                        if (lib.FaturaNoSonGirilen < lib.FaturaBaslangicNo)
                        {
                            string hataMesaji = lib.FaturaNoSonGirilen.ToString() + "Son Girilen Fatura Numarası, Fatura Başlangıç Numarasından Küçük Olamaz!";
                            faturaNoIslemleri.IslemSonuc = true;
                            faturaNoIslemleri.IslemSonucAciklama = hataMesaji + "(CydaLioFaturaNoIslemleriSV-KY)(Kullanıcı = " + lib.KullaniciAdi + ")";
                            return faturaNoIslemleri;
                        }

                        if (lib.FaturaNoSonGirilen > lib.FaturaBitisNo)
                        {
                            string hataMesaji = "Son Girilen Fatura Numarası, Fatura Bitiş Numarasından Büyük Olamaz!";
                            faturaNoIslemleri.IslemSonuc = true;
                            faturaNoIslemleri.IslemSonucAciklama = hataMesaji + "(CydaLioFaturaNoIslemleriSV-KY)(Kullanıcı = " + lib.KullaniciAdi + ")";
                            return faturaNoIslemleri;
                        }
                    }
                }
            }

            // The delete and the inserts share one scope, and Complete is reached only after every
            // insert has succeeded. Each catch ends the scope without Complete, so nothing from
            // this save is committed. Exceptions other than OracleException are not caught here;
            // they leave the using block, which also disposes the scope.
            using (TransactionScope fSCOPE = new TransactionScope())
            {
                try
                {
                    // All ranges of the branch are removed first, so the posted list is a full
                    // replacement. A user whose row is left out, or skipped by the filter, has no
                    // range afterwards.
                    VtIslem.ExecuteNonQuery(@"DELETE FROM CYDALIO_FTRNO WHERE SUBEID =" + SqlVtIslem.SqlKolonEkle(pType.SubeId), pType.ServisKontrol.KurumKod);
                }
                catch (OracleException err)
                {
                    fSCOPE.Dispose();
                    faturaNoIslemleri.IslemSonuc = true;
                    faturaNoIslemleri.IslemSonucAciklama = err.Message;
                    return faturaNoIslemleri;
                }

                foreach (CydaLioFaturaNoIslemleriCL lib in pType.FtrNoIslemList)
                {
                    if (ObjeDonustur.GalvarexString(lib.FaturaSeri).Length > 0 && lib.FaturaBaslangicNo > 0 && lib.FaturaBitisNo > 0)
                    {
                        // A range with no stored last number starts at its first number; for
                        // example, start 1001 is saved with last entered 1001. This also changes
                        // the object in the caller's list.
                        if (lib.FaturaNoSonGirilen <= 0)
                        {
                            lib.FaturaNoSonGirilen = lib.FaturaBaslangicNo;
                        }

                        try
                        {
                            // The insert uses pType.SubeId, the branch whose rows the delete above
                            // removed.
                            VtIslem.ExecuteNonQuery(@"INSERT INTO CYDALIO_FTRNO (SUBEID, 
                                                                  KULLANICIID,
                                                                  FATURASERI,
                                                                  FATURABASLANGICNO,
                                                                  FATURANOSONGIRILEN,
                                                                  FATURABITISNO) 
                                     VALUES(" + SqlVtIslem.SqlKolonEkle(pType.SubeId) + "," + SqlVtIslem.SqlKolonEkle(lib.KullaniciId) + "," + SqlVtIslem.SqlKolonEkle(lib.FaturaSeri) + "," + SqlVtIslem.SqlKolonEkle(lib.FaturaBaslangicNo) + "," + SqlVtIslem.SqlKolonEkle(lib.FaturaNoSonGirilen) + "," + SqlVtIslem.SqlKolonEkle(lib.FaturaBitisNo) + ")", pType.ServisKontrol.KurumKod);
                        }
                        catch (OracleException err)
                        {
                            fSCOPE.Dispose();
                            faturaNoIslemleri.IslemSonuc = true;
                            faturaNoIslemleri.IslemSonucAciklama = err.Message;
                            return faturaNoIslemleri;
                        }
                    }
                }
                fSCOPE.Complete();
            }

            // The listing is read after the scope has ended, so it shows the rows as they stand
            // after the save.
            DataTable dataKullaniciTablo = ListeDuzenle(pType.SubeId, pType.ServisKontrol.KurumKod);
            faturaNoIslemleri.Data.Tables.Add(dataKullaniciTablo);

            return faturaNoIslemleri;
        }

        public CydaLioFaturaNoIslemleri Liste(CydaLioFaturaNoIslemleri pType)
        {
            CydaLioFaturaNoIslemleri faturaNoIslemleri = new CydaLioFaturaNoIslemleri();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            DataTable dataKullaniciTablo = ListeDuzenle(pType.SubeId, pType.ServisKontrol.KurumKod);
            faturaNoIslemleri.Data.Tables.Add(dataKullaniciTablo);
            return faturaNoIslemleri;
        }

        /// <summary>
        /// Returns one row per SERVISKULLANICI user with ID above zero and KILITLI null or zero.
        /// The four range columns come from CYDALIO_FTRNO for the given branch, and users with no
        /// range there get NULL in them. Each scalar subquery must find at most one row per user
        /// and branch, since Oracle rejects a scalar subquery that returns several.
        /// </summary>
        private DataTable ListeDuzenle(long pSubeId, string pKurumKod)
        {
            DataTable dataKullaniciTablo = VtIslem.ExecuteReader(@"SELECT S.ID KULLANICIID,S.ADI KULLANICIADI,

                            (SELECT FATURASERI FROM CYDALIO_FTRNO
                             WHERE KULLANICIID = S.ID
                                   AND SUBEID =" + SqlVtIslem.SqlKolonEkle(pSubeId) + @")FATURASERI,

                            (SELECT FATURABASLANGICNO FROM CYDALIO_FTRNO
                             WHERE KULLANICIID = S.ID
                                   AND SUBEID =" + SqlVtIslem.SqlKolonEkle(pSubeId) + @")FATURABASLANGICNO,

                            (SELECT FATURABITISNO FROM CYDALIO_FTRNO
                             WHERE KULLANICIID = S.ID
                                   AND SUBEID =" + SqlVtIslem.SqlKolonEkle(pSubeId) + @")FATURABITISNO,

                            (SELECT FATURANOSONGIRILEN FROM CYDALIO_FTRNO
                             WHERE KULLANICIID = S.ID
                                   AND SUBEID =" + SqlVtIslem.SqlKolonEkle(pSubeId) + @")FATURANOSONGIRILEN

                     FROM SERVISKULLANICI S
                     WHERE ID > 0
                           AND NVL(KILITLI,0) = 0", pKurumKod);
            dataKullaniciTablo.TableName = "FATURANOISLEM";

            return dataKullaniciTablo;
        }
    }
}
