/*
 * Serves three project requests, and each one first passes the request's ServisKontrol to
 * ServisIstekIslemCI.IstekKontrol. SabitYukleme returns the table from
 * FtrProjeCI.AktifTumProjeTable. Iptal runs FtrProjeCI.Iptal inside a TransactionScope.
 * ProjeBaslikBirlestirme moves every row tied to a source project onto a target project across
 * several tables within one TransactionScope. Each method builds a fresh response object and only
 * reads the request. The failures it handles are reported by setting IslemSonuc to true and
 * putting a message in IslemSonucAciklama, rather than by throwing.
 */
using Fatura.Lib.CInterface;
using Fatura.WS.CIslem;
using GalvarexDestek.WS.CIslem;
using GalvarexDestek.WS.Vt;
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Fnk;
using CydaLio.Lib.CInterface;
using System;
using System.Data;
using System.ServiceModel;
using System.Transactions;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioProjeBaslikBirlestirmeSV : ICydaLioProjeBaslikBirlestirmeSV
    {
        /// <summary>
        /// Returns the project rows for pType.FirmaId under the request's KurumKod, and passes the
        /// final false argument through unchanged.
        /// </summary>
        public CydaLioProjeBaslikBirlestirmeType SabitYukleme(CydaLioProjeBaslikBirlestirmeType pType)
        {
            CydaLioProjeBaslikBirlestirmeType Ltip = new CydaLioProjeBaslikBirlestirmeType();


            //SERVICE KONTROL:::::::::::::::::::::::
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);


            //TÜM PROJELER
            DataTable DtSonuc = new FtrProjeCI().AktifTumProjeTable(pType.FirmaId, pType.ServisKontrol.KurumKod, false);
            // Ltip.Data is used without being created here, so a new response must already hold a
            // DataSet; callers read the result from Ltip.Data.Tables.
            Ltip.Data.Tables.Add(DtSonuc);



            return Ltip;
        }
        /// <summary>
        /// Cancels project pType.KaynakProjeId through FtrProjeCI.Iptal. A non-empty return from
        /// that call is treated as a refusal: the transaction is abandoned and a fixed message
        /// tells the user to cancel the source project from the project definition screen instead.
        /// </summary>
        public CydaLioProjeBaslikBirlestirmeType Iptal(CydaLioProjeBaslikBirlestirmeType pType)
        {
            CydaLioProjeBaslikBirlestirmeType Ltip = new CydaLioProjeBaslikBirlestirmeType();

            //SERVICE KONTROL:::::::::::::::::::::::
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            using (TransactionScope TNSC = new TransactionScope())
            {
                // A Length above zero means Iptal reported a problem, and an empty result is the
                // only case that commits.
                if (new FtrProjeCI().Iptal(pType.KaynakProjeId, pType.ServisKontrol).Length > 0)
                {
                    // Disposing the scope before Complete aborts the ambient transaction, so any
                    // work Iptal enlisted in it is rolled back; the using block's own Dispose
                    // afterwards has no further effect.
                    TNSC.Dispose();
                    Ltip.IslemSonuc = true;
                    Ltip.IslemSonucAciklama = "Veritabanı kısıtlamaları nedeniyle bu ekrandan iptal edilemedi. Kaynak projeye, proje tanıtımından iptal ediniz.";
                    return Ltip;
                }
                else
                {
                    // Complete marks the transaction to commit when the using block disposes the
                    // scope.
                    TNSC.Complete();
                }
            }

            // On success, IslemSonuc and IslemSonucAciklama keep the values the new response
            // starts with.
            return Ltip;
        }
        /// <summary>
        /// Merges project pType.KaynakProjeId into pType.HedefProjeId. Once both ids are confirmed
        /// to exist, eleven steps repoint rows from the source to the target, and the set is
        /// committed only if every step succeeds. The source project row itself stays in place;
        /// only rows that reference it or are parented to it move.
        /// </summary>
        public CydaLioProjeBaslikBirlestirmeType ProjeBaslikBirlestirme(CydaLioProjeBaslikBirlestirmeType pType)
        {
            CydaLioProjeBaslikBirlestirmeType Ltip = new CydaLioProjeBaslikBirlestirmeType();

            //SERVICE KONTROL:::::::::::::::::::::::
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            //KONTROL
            if (!new FtrProjeCI().OkuId(pType.KaynakProjeId, pType.ServisKontrol.KurumKod).KayitVarmi)
            {
                // Both existence checks run before the transaction opens, so an unknown id returns
                // without touching any table. The source is checked first, so when both ids are
                // missing only the source message comes back.
                Ltip.IslemSonuc = true;
                Ltip.IslemSonucAciklama = "Kaynak proje tanımsız(CydaLioProjeBaslikBirlestirmeSV-KY)";
                return Ltip;
            }
            if (!new FtrProjeCI().OkuId(pType.HedefProjeId, pType.ServisKontrol.KurumKod).KayitVarmi)
            {
                Ltip.IslemSonuc = true;
                Ltip.IslemSonucAciklama = "Hedef proje tanımsız(CydaLioProjeBaslikBirlestirmeSV-KY)";
                return Ltip;
            }

            //*****
            using (TransactionScope TNSC = new TransactionScope())
            {
                //1--BANKA_HAREKET
                //--------
                try
                {
                    // Steps one to six (this table, CARI_HAREKET, KASA_HAREKET, CS_DETAY,
                    // STOK_HAREKET, FTR_GIDERHAREKET) rewrite PROJEID, and steps seven to ten
                    // rewrite PROJEBASLIKID. Rows already on the target are untouched, and zero
                    // matching rows is not an error.
                    VtIslem.ExecuteNonQuery(@"UPDATE BANKA_HAREKET SET 
                                    PROJEID =" + SqlVtIslem.SqlKolonEkle(pType.HedefProjeId) + @"
                             WHERE PROJEID =" + SqlVtIslem.SqlKolonEkle(pType.KaynakProjeId), pType.ServisKontrol.KurumKod);
                }
                catch (Exception Ex)
                {
                    // The first failing step ends the merge. The scope is disposed so earlier
                    // updates enlisted in it roll back, later steps never run, and the table name
                    // appended to the exception message shows which step failed.
                    TNSC.Dispose();
                    Ltip.IslemSonuc = true;
                    Ltip.IslemSonucAciklama = Ex.Message + "BANKA_HAREKET";
                    return Ltip;
                }





                //2--CARI_HAREKET
                //--------
                try
                {
                    VtIslem.ExecuteNonQuery(@"UPDATE CARI_HAREKET SET 
                                    PROJEID =" + SqlVtIslem.SqlKolonEkle(pType.HedefProjeId) + @"
                             WHERE PROJEID =" + SqlVtIslem.SqlKolonEkle(pType.KaynakProjeId), pType.ServisKontrol.KurumKod);
                }
                catch (Exception Ex)
                {
                    TNSC.Dispose();
                    Ltip.IslemSonuc = true;
                    Ltip.IslemSonucAciklama = Ex.Message + "CARI_HAREKET";
                    return Ltip;
                }


                //3--KASA_HAREKET
                //--------
                try
                {
                    VtIslem.ExecuteNonQuery(@"UPDATE KASA_HAREKET SET 
                                    PROJEID =" + SqlVtIslem.SqlKolonEkle(pType.HedefProjeId) + @"
                             WHERE PROJEID =" + SqlVtIslem.SqlKolonEkle(pType.KaynakProjeId), pType.ServisKontrol.KurumKod);
                }
                catch (Exception Ex)
                {
                    TNSC.Dispose();
                    Ltip.IslemSonuc = true;
                    Ltip.IslemSonucAciklama = Ex.Message + "KASA_HAREKET";
                    return Ltip;
                }



                //4--CYDALIO_CARIROOTDETAY
                //--------
                try
                {
                    // This step updates CS_DETAY, although its label and error suffix read
                    // CYDALIO_CARIROOTDETAY.
                    VtIslem.ExecuteNonQuery(@"UPDATE CS_DETAY SET 
                                    PROJEID =" + SqlVtIslem.SqlKolonEkle(pType.HedefProjeId) + @"
                             WHERE PROJEID =" + SqlVtIslem.SqlKolonEkle(pType.KaynakProjeId), pType.ServisKontrol.KurumKod);
                }
                catch (Exception Ex)
                {
                    TNSC.Dispose();
                    Ltip.IslemSonuc = true;
                    Ltip.IslemSonucAciklama = Ex.Message + "CYDALIO_CARIROOTDETAY";
                    return Ltip;
                }



                //5--STOK_HAREKET
                //--------
                try
                {
                    VtIslem.ExecuteNonQuery(@"UPDATE STOK_HAREKET SET 
                                    PROJEID =" + SqlVtIslem.SqlKolonEkle(pType.HedefProjeId) + @"
                             WHERE PROJEID =" + SqlVtIslem.SqlKolonEkle(pType.KaynakProjeId), pType.ServisKontrol.KurumKod);
                }
                catch (Exception Ex)
                {
                    TNSC.Dispose();
                    Ltip.IslemSonuc = true;
                    Ltip.IslemSonucAciklama = Ex.Message + "STOK_HAREKET";
                    return Ltip;
                }



                //6--FTR_GIDERHAREKET
                //--------
                try
                {
                    VtIslem.ExecuteNonQuery(@"UPDATE FTR_GIDERHAREKET SET 
                                    PROJEID =" + SqlVtIslem.SqlKolonEkle(pType.HedefProjeId) + @"
                             WHERE PROJEID =" + SqlVtIslem.SqlKolonEkle(pType.KaynakProjeId), pType.ServisKontrol.KurumKod);
                }
                catch (Exception Ex)
                {
                    TNSC.Dispose();
                    Ltip.IslemSonuc = true;
                    Ltip.IslemSonucAciklama = Ex.Message + "FTR_GIDERHAREKET";
                    return Ltip;
                }


                //7--TAKSITLISATIS_SOZLESME
                //--------
                try
                {
                    // From here on the link column is PROJEBASLIKID instead of PROJEID, with the
                    // same source-to-target rewrite.
                    VtIslem.ExecuteNonQuery(@"UPDATE TAKSITLISATIS_SOZLESME SET 
                                    PROJEBASLIKID =" + SqlVtIslem.SqlKolonEkle(pType.HedefProjeId) + @"
                             WHERE PROJEBASLIKID =" + SqlVtIslem.SqlKolonEkle(pType.KaynakProjeId), pType.ServisKontrol.KurumKod);
                }
                catch (Exception Ex)
                {
                    TNSC.Dispose();
                    Ltip.IslemSonuc = true;
                    Ltip.IslemSonucAciklama = Ex.Message + "TAKSITLISATIS_SOZLESME";
                    return Ltip;
                }


                //8--TAKSITLISATIS_ENTLOG
                //--------
                try
                {
                    VtIslem.ExecuteNonQuery(@"UPDATE TAKSITLISATIS_ENTLOG SET 
                                    PROJEBASLIKID =" + SqlVtIslem.SqlKolonEkle(pType.HedefProjeId) + @"
                             WHERE PROJEBASLIKID =" + SqlVtIslem.SqlKolonEkle(pType.KaynakProjeId), pType.ServisKontrol.KurumKod);
                }
                catch (Exception Ex)
                {
                    TNSC.Dispose();
                    Ltip.IslemSonuc = true;
                    Ltip.IslemSonucAciklama = Ex.Message + "TAKSITLISATIS_ENTLOG";
                    return Ltip;
                }


                //9--SIP_FIS
                //--------
                try
                {
                    VtIslem.ExecuteNonQuery(@"UPDATE SIP_FIS SET 
                                    PROJEBASLIKID =" + SqlVtIslem.SqlKolonEkle(pType.HedefProjeId) + @"
                             WHERE PROJEBASLIKID =" + SqlVtIslem.SqlKolonEkle(pType.KaynakProjeId), pType.ServisKontrol.KurumKod);
                }
                catch (Exception Ex)
                {
                    TNSC.Dispose();
                    Ltip.IslemSonuc = true;
                    Ltip.IslemSonucAciklama = Ex.Message + "SIP_FIS";
                    return Ltip;
                }


                //10--TEKLIF_FIS
                //--------
                try
                {
                    VtIslem.ExecuteNonQuery(@"UPDATE TEKLIF_FIS SET 
                                    PROJEBASLIKID =" + SqlVtIslem.SqlKolonEkle(pType.HedefProjeId) + @"
                             WHERE PROJEBASLIKID =" + SqlVtIslem.SqlKolonEkle(pType.KaynakProjeId), pType.ServisKontrol.KurumKod);
                }
                catch (Exception Ex)
                {
                    TNSC.Dispose();
                    Ltip.IslemSonuc = true;
                    Ltip.IslemSonucAciklama = Ex.Message + "TEKLIF_FIS";
                    return Ltip;
                }


                //11--FTR_PROJE
                //--------
                try
                {
                    // Sub-projects moved under the target are renumbered after the target's
                    // highest existing KODU, so they never collide with its own children. Example:
                    // target children hold KODU 1..4 and the source has two, so they become 5 and
                    // 6. A NULL MAX with no children is taken as the start value passed through
                    // GalvarexInt.
                    int Sayac = ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar("SELECT MAX(KODU) FROM FTR_PROJE WHERE PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.HedefProjeId), pType.ServisKontrol.KurumKod));
                    // All source children are read into memory before any of them is updated, so
                    // the loop walks a fixed list while it rewrites their PARENTID.
                    DataTable DtProje = VtIslem.ExecuteReader("SELECT * FROM FTR_PROJE WHERE PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.KaynakProjeId), pType.ServisKontrol.KurumKod);
                    foreach (DataRow Drow in DtProje.Rows)
                    {
                        // The counter is incremented before use, so the first moved child gets one
                        // more than the target's highest KODU.
                        Sayac += 1;
                        // Each child is moved by its own ID, taking the target as parent and the
                        // next number as KODU. Grandchildren keep their PARENTID, which still
                        // points at the moved child, so they move along with it.
                        VtIslem.ExecuteNonQuery(@"UPDATE FTR_PROJE SET 
                                    PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.HedefProjeId) + @",
                                    KODU =" + SqlVtIslem.SqlKolonEkle(Sayac) + @"
                             WHERE ID =" + SqlVtIslem.SqlKolonEkle(Convert.ToInt32(Drow["ID"])), pType.ServisKontrol.KurumKod);
                    }
                }
                catch (Exception EXS)
                {
                    // The exception here can come from the MAX query, the read or any single row
                    // update. Disposing the scope also undoes the enlisted moves of children
                    // handled earlier in the loop and all ten earlier steps.
                    TNSC.Dispose();
                    Ltip.IslemSonuc = true;
                    Ltip.IslemSonucAciklama = EXS.Message + "FTR_PROJE";
                    return Ltip;
                }



                // This is reached only when all eleven steps have passed, and the commit happens
                // when the using block disposes the scope.
                TNSC.Complete();
            }




            // A successful merge returns the new response without setting IslemSonuc or a message.
            return Ltip;
        }
    }
}
