/*
 * Serves the branch authorization screen that links one branch (SubeId) to cash boxes, bank
 * accounts and depots. Kayit rewrites all three link tables for that branch in a single
 * TransactionScope, deleting and then inserting for cash, bank and depot in that order. Afterwards
 * it returns the KASAYETKI, BANKAYETKI and DEPOYETKI grids, which Liste returns without writing.
 * Each grid helper lists every card of the firm with a movement count for the given user, plus the
 * branch's link and default flag if there is one. Every public method checks ServisKontrol first,
 * and Oracle errors during writes come back in IslemSonuc and IslemSonucAciklama.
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
    public class CydaLioSubeYetkiSV : ICydaLioSubeYetkiSV
    {
        /// <summary>
        /// Returns only the branch table built by CydaLioFaturaSubeCI for the firm. The three grids
        /// are loaded separately through Liste once a branch is chosen.
        /// </summary>
        public CydaLioSubeYetkiType SabitYukleme(CydaLioSubeYetkiType pType)
        {
            CydaLioSubeYetkiType Veri = new CydaLioSubeYetkiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            DataTable dt = new CydaLioFaturaSubeCI().SubeTable(pType.FirmaId, pType.ServisKontrol.KurumKod);

            Veri.Data.Tables.Add(dt);

            return Veri;
        }

        /// <summary>
        /// All six delete and insert steps share one scope. A failure in any of them, even in the
        /// depot step, undoes the cash and bank changes made earlier in the same call.
        /// </summary>
        public CydaLioSubeYetkiType Kayit(CydaLioSubeYetkiType pType)
        {
            CydaLioSubeYetkiType Veri = new CydaLioSubeYetkiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            DataTable dt;

            using (TransactionScope Ts = new TransactionScope())
            {


                try
                {
                    // Removes the branch's existing cash-box links. Because of the NVL(SUBEID,0) >
                    // 0 condition, a SubeId of 0 or less deletes nothing. Rows with a null or 0
                    // branch, which the grid queries treat as matching every branch, are never
                    // removed here.
                    VtIslem.ExecuteNonQuery(@"DELETE FROM CYDALIO_SUBEKASAYETKI WHERE NVL(SUBEID,0) > 0 AND SUBEID =" + SqlVtIslem.SqlKolonEkle(pType.SubeId), pType.ServisKontrol.KurumKod);
                }
                catch (Oracle.DataAccess.Client.OracleException Ex)
                {
                    // Disposing without Complete rolls the scope back. The Oracle message is
                    // returned with IslemSonuc set to true, and the remaining steps are skipped.
                    Ts.Dispose();
                    Veri.IslemSonuc = true;
                    Veri.IslemSonucAciklama = Ex.Message;
                    return Veri;
                }

                // An empty SeciliSubeKasaList leaves the branch with no cash-box links of its own.
                foreach (CydaLioSubeKasaYetkiCL item in pType.SeciliSubeKasaList)
                {


                    try
                    {
                        // The default flag (1 or 0) is written through ToString as its number.
                        VtIslem.ExecuteNonQuery(@"INSERT INTO CYDALIO_SUBEKASAYETKI (SUBEID,
                                                                      KASAID, 
                                                                      VARSAYILANKASA) 
                                 VALUES(" + pType.SubeId.ToString() + "," + item.KasaId.ToString() + "," + item.VarsayilanKasa.ToString() + ")", pType.ServisKontrol.KurumKod);
                    }
                    catch (Oracle.DataAccess.Client.OracleException Ex)
                    {
                        // Returning here skips the bank and depot steps. The rollback also undoes
                        // the cash delete above and any cash inserts made before this one.
                        Ts.Dispose();
                        Veri.IslemSonuc = true;
                        Veri.IslemSonucAciklama = Ex.Message;
                        return Veri;
                    }

                }

                try
                {
                    // Bank links are replaced with the same delete-then-insert pattern and the
                    // same NVL guard as the cash step.
                    VtIslem.ExecuteNonQuery(@"DELETE FROM CYDALIO_SUBEBANKAYETKI WHERE NVL(SUBEID,0) > 0 AND SUBEID =" + SqlVtIslem.SqlKolonEkle(pType.SubeId), pType.ServisKontrol.KurumKod);
                }
                catch (Oracle.DataAccess.Client.OracleException Ex)
                {
                    Ts.Dispose();
                    Veri.IslemSonuc = true;
                    Veri.IslemSonucAciklama = Ex.Message;
                    return Veri;
                }

                // Each selected bank account is inserted with the branch id and its default flag
                // written as numbers through ToString.
                foreach (CydaLioSubeBankaYetkiCL item in pType.SeciliSubeBankaList)
                {

                    try
                    {
                        VtIslem.ExecuteNonQuery(@"INSERT INTO CYDALIO_SUBEBANKAYETKI (SUBEID,
                                                                       BANKAID,
                                                                       VARSAYILANBANKA) 
                                 VALUES(" + pType.SubeId.ToString() + "," + item.BankaId.ToString() + "," + item.VarsayilanBanka.ToString() + ")", pType.ServisKontrol.KurumKod);
                    }
                    catch (Oracle.DataAccess.Client.OracleException Ex)
                    {
                        // A failed bank insert rolls back both the bank changes and the already
                        // finished cash step.
                        Ts.Dispose();
                        Veri.IslemSonuc = true;
                        Veri.IslemSonucAciklama = Ex.Message;
                        return Veri;
                    }

                }

                try
                {
                    // Depot links are replaced last, with the same guard, so every earlier step
                    // has already run when this delete executes.
                    VtIslem.ExecuteNonQuery(@"DELETE FROM CYDALIO_SUBEDEPOYETKI WHERE NVL(SUBEID,0) > 0 AND SUBEID =" + SqlVtIslem.SqlKolonEkle(pType.SubeId), pType.ServisKontrol.KurumKod);
                }
                catch (Oracle.DataAccess.Client.OracleException Ex)
                {
                    Ts.Dispose();
                    Veri.IslemSonuc = true;
                    Veri.IslemSonucAciklama = Ex.Message;
                    return Veri;
                }

                // An empty SeciliSubeDepoList leaves the branch with no depot links.
                foreach (CydaLioSubeDepoYetkiCL item in pType.SeciliSubeDepoList)
                {

                    try
                    {
                        VtIslem.ExecuteNonQuery(@"INSERT INTO CYDALIO_SUBEDEPOYETKI (SUBEID,
                                                                      DEPOID,
                                                                      VARSAYILANDEPO) 
                                 VALUES(" + pType.SubeId.ToString() + "," + item.DepoId.ToString() + "," + item.VarsayilanDepo.ToString() + ")", pType.ServisKontrol.KurumKod);
                    }
                    catch (Oracle.DataAccess.Client.OracleException Ex)
                    {
                        // A failed depot insert rolls back all cash, bank and depot changes of
                        // this call.
                        Ts.Dispose();
                        Veri.IslemSonuc = true;
                        Veri.IslemSonucAciklama = Ex.Message;
                        return Veri;
                    }

                }

                // This line is reached only when every delete and insert succeeded. The commit
                // happens as the using block disposes the scope.
                Ts.Complete();
            }

            // The grids are read after the scope ends, so they show the committed links. They are
            // added in the order KASAYETKI, BANKAYETKI, DEPOYETKI, the same order Liste uses.
            dt = KasaYetkiDuzenle(pType.FirmaId, pType.SubeId, pType.KullaniciId, pType.ServisKontrol.KurumKod);

            Veri.Data.Tables.Add(dt);

            dt = BankaYetkiDuzenle(pType.FirmaId, pType.SubeId, pType.KullaniciId, pType.ServisKontrol.KurumKod);

            Veri.Data.Tables.Add(dt);

            dt = DepoYetkiDuzenle(pType.FirmaId, pType.SubeId, pType.KullaniciId, pType.ServisKontrol.KurumKod);

            Veri.Data.Tables.Add(dt);

            return Veri;
        }

        /// <summary>
        /// Returns the same three tables in the same order as Kayit, without writing anything.
        /// </summary>
        public CydaLioSubeYetkiType Liste(CydaLioSubeYetkiType pType)
        {
            CydaLioSubeYetkiType Veri = new CydaLioSubeYetkiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            DataTable dt = KasaYetkiDuzenle(pType.FirmaId, pType.SubeId, pType.KullaniciId, pType.ServisKontrol.KurumKod);

            Veri.Data.Tables.Add(dt);

            dt = BankaYetkiDuzenle(pType.FirmaId, pType.SubeId, pType.KullaniciId, pType.ServisKontrol.KurumKod);

            Veri.Data.Tables.Add(dt);

            dt = DepoYetkiDuzenle(pType.FirmaId, pType.SubeId, pType.KullaniciId, pType.ServisKontrol.KurumKod);

            Veri.Data.Tables.Add(dt);

            return Veri;
        }

        /// <summary>
        /// Returns one row per KASA_KART of the firm, ordered by KODU. KASAHAREKETADET counts
        /// V_KASAHAREKET rows for that cash box whose last saver is pKullaniciId, with no branch
        /// filter. YETKISUBEID and VARSAYILANKASA come from a link row for this branch or from one
        /// with a null or 0 SUBEID. YETKISUBEID is null when the cash box is not linked.
        /// </summary>
        private DataTable KasaYetkiDuzenle(long pFirmaId, long pSubeId, long pKullaniciId, string pKurumKod)
        {
            DataTable dt = VtIslem.ExecuteReader(@"SELECT K.ID,K.KODU,K.ADI,
                            (SELECT COUNT(FISID)
                             FROM V_KASAHAREKET H
                             WHERE H.FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                   AND H.SONKAYITKULLANICIID =" + SqlVtIslem.SqlKolonEkle(pKullaniciId) + @"
                                   AND H.KASAKARTID = K.ID) KASAHAREKETADET,

                            (SELECT Y.SUBEID
                             FROM CYDALIO_SUBEKASAYETKI Y
                             WHERE Y.KASAID = K.ID 
                                   AND (Y.SUBEID =" + SqlVtIslem.SqlKolonEkle(pSubeId) + @"OR NVL(Y.SUBEID,0)=0)) YETKISUBEID,

                            (SELECT Y.VARSAYILANKASA
                             FROM CYDALIO_SUBEKASAYETKI Y
                             WHERE Y.KASAID = K.ID
                                   AND (Y.SUBEID =" + SqlVtIslem.SqlKolonEkle(pSubeId) + @"OR NVL(Y.SUBEID,0)=0)) VARSAYILANKASA           
                     FROM KASA_KART K
                     WHERE K.FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                     ORDER BY K.KODU", pKurumKod);
            dt.TableName = "KASAYETKI";
            return dt;
        }

        /// <summary>
        /// Same shape as KasaYetkiDuzenle, but for BANKA_KART. The display column BANKASUBEHESAP
        /// joins ADI, SUBE and HESAPNO with hyphens, so 'A', 'B' and '1' give 'A-B-1'. The movement
        /// count filters on the view's FSONKAYITKULLANICIID column.
        /// </summary>
        private DataTable BankaYetkiDuzenle(long pFirmaId, long pSubeId, long pKullaniciId, string pKurumKod)
        {
            DataTable dt = VtIslem.ExecuteReader(@"SELECT K.ID,K.KODU,(K.ADI || '-' || K.SUBE || '-' || K.HESAPNO) AS BANKASUBEHESAP,
                            (SELECT COUNT(FISID)
                             FROM V_BANKAHAREKET H
                             WHERE H.FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                   AND H.FSONKAYITKULLANICIID =" + SqlVtIslem.SqlKolonEkle(pKullaniciId) + @"
                                   AND H.BANKAKARTID = K.ID) BANKAHAREKETADET,

                            (SELECT Y.SUBEID
                             FROM CYDALIO_SUBEBANKAYETKI Y
                             WHERE Y.BANKAID = K.ID 
                                   AND (Y.SUBEID =" + SqlVtIslem.SqlKolonEkle(pSubeId) + @"
                                   OR NVL(Y.SUBEID,0)=0)) YETKISUBEID,

                            (SELECT Y.VARSAYILANBANKA 
                             FROM CYDALIO_SUBEBANKAYETKI Y
                             WHERE Y.BANKAID = K.ID 
                                   AND (Y.SUBEID =" + SqlVtIslem.SqlKolonEkle(pSubeId) + @"
                                   OR NVL(Y.SUBEID,0)=0)) VARSAYILANBANKA
                     FROM BANKA_KART K
                     WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                     ORDER BY K.KODU", pKurumKod);
            dt.TableName = "BANKAYETKI";
            return dt;
        }

        /// <summary>
        /// Same shape as the other helpers, but for CYDALIO_STOKDEPO. DEPOHAREKETADET also
        /// restricts V_STOKHAREKET rows to FTRSUBEID = pSubeId, so depot counts are per branch
        /// while cash and bank counts are not.
        /// </summary>
        private DataTable DepoYetkiDuzenle(long pFirmaId, long pSubeId, long pKullaniciId, string pKurumKod)
        {
            DataTable dt = VtIslem.ExecuteReader(@"SELECT K.ID,K.KODU,K.ADI,
                            (SELECT COUNT(FISID)
                             FROM V_STOKHAREKET H
                             WHERE H.FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                   AND H.SONKAYITKULLANICIID =" + SqlVtIslem.SqlKolonEkle(pKullaniciId) + @"
                                   AND H.FTRSUBEID =" + SqlVtIslem.SqlKolonEkle(pSubeId) + @"
                                   AND H.STOKDEPOID = K.ID) DEPOHAREKETADET,
                        (SELECT Y.SUBEID FROM CYDALIO_SUBEDEPOYETKI Y WHERE Y.DEPOID = K.ID AND (Y.SUBEID =" + SqlVtIslem.SqlKolonEkle(pSubeId) + @"OR NVL(Y.SUBEID,0)=0)) YETKISUBEID,
                        (SELECT Y.VARSAYILANDEPO FROM CYDALIO_SUBEDEPOYETKI Y WHERE Y.DEPOID = K.ID AND (Y.SUBEID =" + SqlVtIslem.SqlKolonEkle(pSubeId) + @"OR NVL(Y.SUBEID,0)=0)) VARSAYILANDEPO          
                     FROM CYDALIO_STOKDEPO K
                     WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                     ORDER BY K.KODU", pKurumKod);
            dt.TableName = "DEPOYETKI";
            return dt;
        }
    }
}
