/*
 * Serves the user-to-branch authorization screen. SabitYukleme lists unlocked service users, Kayit
 * replaces one user's branch rows for one firm, and Liste returns the current branch grid. Kayit
 * and Liste both build their result through SubeDuzenle, so the grid returned after saving has the
 * same shape as the one Liste loads. Each public method first passes the request's ServisKontrol
 * to ServisIstekIslemCI.IstekKontrol and runs its SQL against the database named by KurumKod.
 * Oracle errors in Kayit's writes come back in IslemSonuc and IslemSonucAciklama instead of
 * propagating.
 */
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.Lib.Vt;
using CydaLio.WS.CIslem;
using System.Data;
using System.Data.SqlClient;
using GalvarexDestek.WS.Vt;
using Galvarex.Common;
using GalvarexDestek.WS.CIslem;
using GalvarexDestek.Lib.Vt;
using System.Transactions;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioKullaniciYetkiSV : ICydaLioKullaniciYetkiSV
    {
        /// <summary>
        /// Returns one table named SERVISKULLANICI with ID, KODU and ADI of users whose ID is
        /// positive and whose KILITLI is null or 0 (NVL turns null into 0), sorted by KODU.
        /// </summary>
        public CydaLioKullaniciYetkiType SabitYukleme(CydaLioKullaniciYetkiType pType)
        {
            CydaLioKullaniciYetkiType Veri = new CydaLioKullaniciYetkiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            DataTable dt = VtIslem.ExecuteReader(@"SELECT ID,KODU,ADI
                     FROM SERVISKULLANICI
                     WHERE ID > 0
                           AND NVL(KILITLI,0) = 0
                     ORDER BY KODU", pType.ServisKontrol.KurumKod);
            dt.TableName = "SERVISKULLANICI";

            Veri.Data.Tables.Add(dt);

            return Veri;
        }

        /// <summary>
        /// Replaces the user's branch authorizations for pType.FirmaId with pType.SeciliSubeList
        /// inside one TransactionScope. It then re-reads the grid through SubeDuzenle once the
        /// scope has ended.
        /// </summary>
        public CydaLioKullaniciYetkiType Kayit(CydaLioKullaniciYetkiType pType)
        {
            CydaLioKullaniciYetkiType Veri = new CydaLioKullaniciYetkiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            DataTable dt;

            using (TransactionScope Ts = new TransactionScope())
            {

                try
                {
                    // Deletes each row of this user whose branch belongs to the firm. NVL maps a
                    // null SUBEID to 0, so such a row is removed only if the firm has a branch
                    // with ID 0.
                    VtIslem.ExecuteNonQuery(@"DELETE FROM CYDALIO_KULLANICIYETKI F
                             WHERE NVL(F.SUBEID,0) IN (SELECT ID FROM CYDALIO_FTRSUBE WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + @")
                                   AND F.KULLANICIID = " + SqlVtIslem.SqlKolonEkle(pType.KullaniciId), pType.ServisKontrol.KurumKod);
                }
                catch (Oracle.DataAccess.Client.OracleException Ex)
                {
                    // Disposing the scope without Complete rolls it back, so a failed delete
                    // leaves the old rows in place. The error text is returned with IslemSonuc set
                    // to true.
                    Ts.Dispose();
                    Veri.IslemSonuc = true;
                    Veri.IslemSonucAciklama = Ex.Message;
                    return Veri;
                }


                // An empty list leaves the user with no branches in this firm. The VarsayilanSube
                // flag (1 or 0) is inlined as its number.
                foreach (CydaLioKullaniciYetkiCL item in pType.SeciliSubeList)
                {

                    try
                    {
                        VtIslem.ExecuteNonQuery(@"INSERT INTO CYDALIO_KULLANICIYETKI (KULLANICIID,
                                                                       SUBEID,
                                                                       VARSAYILANSUBE) 
                                 VALUES(" + pType.KullaniciId.ToString() + "," + item.SubeId.ToString() + "," + item.VarsayilanSube.ToString() + ")", pType.ServisKontrol.KurumKod);
                    }
                    catch (Oracle.DataAccess.Client.OracleException Ex)
                    {
                        // A failed insert also rolls back the delete and any earlier inserts, so
                        // the user's branch rows stay as they were before the call.
                        Ts.Dispose();
                        Veri.IslemSonuc = true;
                        Veri.IslemSonucAciklama = Ex.Message;
                        return Veri;
                    }

                }

                // The scope is completed only after every insert succeeds. The commit happens when
                // the using block disposes it.
                Ts.Complete();
            }
            // This read comes after the using block, so the query sees the committed rows.
            dt = SubeDuzenle(pType.FirmaId, pType.KullaniciId, pType.ServisKontrol.KurumKod);

            Veri.Data.Tables.Add(dt);

            return Veri;
        }

        /// <summary>
        /// Read-only counterpart of Kayit's last step. It returns the SUBEYETKI grid for the given
        /// firm and user without changing anything.
        /// </summary>
        public CydaLioKullaniciYetkiType Liste(CydaLioKullaniciYetkiType pType)
        {
            CydaLioKullaniciYetkiType Veri = new CydaLioKullaniciYetkiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            DataTable dt = SubeDuzenle(pType.FirmaId, pType.KullaniciId, pType.ServisKontrol.KurumKod);

            Veri.Data.Tables.Add(dt);

            return Veri;
        }

        /// <summary>
        /// Builds SUBEYETKI with one row per firm branch whose ID is positive. SUBEHAREKETADET is
        /// taken from FTR_FIS rows for that branch, firm and last-saving user. YETKIKULLANICIID and
        /// VARSAYILANSUBE come from the authorization row for this user, or from one whose user is
        /// null or 0. YETKIKULLANICIID holds Y.SUBEID, so a non-null value marks the branch as
        /// authorized and null means it is not.
        /// </summary>
        private DataTable SubeDuzenle(long pFirmaId, long pKullaniciId, string pKurumKod)
        {
            DataTable dt = VtIslem.ExecuteReader(@"SELECT S.ID,S.KODU,S.YETKILIADISOYADI,S.ADI,
                            ((SELECT COUNT(ID) FROM FTR_FIS 
                              WHERE FTRSUBEID = S.ID 
                                    AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                    AND SONKAYITKULLANICIID =" + SqlVtIslem.SqlKolonEkle(pKullaniciId) + @"
                            ) +
                            (SELECT COUNT(ID) FROM FTR_FIS
                             WHERE FTRSUBEID = S.ID 
                                   AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                   AND SONKAYITKULLANICIID =" + SqlVtIslem.SqlKolonEkle(pKullaniciId) + @")
                            )SUBEHAREKETADET,

                            (SELECT Y.SUBEID FROM CYDALIO_KULLANICIYETKI Y 
                             WHERE Y.SUBEID = S.ID 
                                   AND (Y.KULLANICIID =" + SqlVtIslem.SqlKolonEkle(pKullaniciId) + @" OR NVL(Y.KULLANICIID,0)=0))YETKIKULLANICIID,

                            (SELECT Y.VARSAYILANSUBE 
                             FROM CYDALIO_KULLANICIYETKI Y
                             WHERE Y.SUBEID = S.ID
                                   AND (Y.KULLANICIID =" + SqlVtIslem.SqlKolonEkle(pKullaniciId) + @" OR NVL(Y.KULLANICIID,0)=0))VARSAYILANSUBE            
                     FROM CYDALIO_FTRSUBE S
                     WHERE S.ID > 0
                            AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId), pKurumKod);
            dt.TableName = "SUBEYETKI";
            return dt;
        }
    }
}
