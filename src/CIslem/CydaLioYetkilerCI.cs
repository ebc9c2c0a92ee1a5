/*
 * Each list is built as SQL that LEFT JOINs an item table to its branch-permission table and keeps
 * rows whose SUBEID appears in the user's CYDALIO_KULLANICIYETKI rows; because that test fails on
 * a NULL SUBEID, items with no branch permission drop out as with an inner join. Some methods
 * narrow the user's branches further, either to the default branch (VARSAYILANSUBE = 1) or to a
 * given branch list, by appending text before the subquery is closed. Each list method returns the
 * DataTable from VtIslem.ExecuteReader under a fixed TableName, and KullaniciSubeKontrol reduces a
 * row count to a yes or no.
 */
using System.Data;
using CydaLio.Lib.CLib;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.Lib;
using Galvarex.Common;
using GalvarexDestek.Lib.CIstek;
using Oracle.DataAccess.Client;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS;

namespace CydaLio.WS.CIslem
{
    /// <summary>
    /// Lists the cash registers, bank accounts, warehouses and branches a user may use in a
    /// company. Each list is limited to branches that have a row for the user in
    /// CYDALIO_KULLANICIYETKI.
    /// </summary>
    public class CydaLioYetkilerCI
    {
        #region Liste
        #region BankaYetkiTable
        /// <summary>
        /// Banka Yetki Table
        /// Veriler FIRMAID,KULLANICIID gonderilecek
        /// Opsiyonel : TUMYETKILISUBELERDEKIBANKALARISEC
        /// (true ise yetkisi olan tüm bankalar seçilir,false ise varsayılanlar seçilir)       
        /// </summary>
        public DataTable BankaYetkiTable(long pFirmaId, long pKullaniciId, bool pTumYetkiliSubelerdekiBankalariSec, string pKurumKodu)
        {
            string sqlComm = "";
            // Without DISTINCT, a bank allowed in several of the user's branches returns one row
            // per branch. BANKASUBEHESAP joins name, branch and account number with dashes, and
            // HESAPTURADI labels account types 1 to 7 and gives an empty string for any other
            // code.
            sqlComm = "SELECT BK.ID,BK.KODU,BK.ADI,BK.SUBE,BK.HESAPNO,BK.HESAPTURID,BK.TAKSITSAYISI," +
                            "BK.TEKCEKIMHESAPGECIS,BK.TAKSITLICEKIMHESAPGECIS,BK.PARACINSI," +
                            "BK.TAKSITLITEKSEFERAKTARMA," +
                            "(BK.ADI || '-' ||  BK.SUBE ||  '-' || BK.HESAPNO) AS BANKASUBEHESAP," +
                            "Y.SUBEID FTRSUBEID,Y.VARSAYILANBANKA,NVL(BK.PASIFMI,0) AS PASIFMI," +
                            "CASE BK.HESAPTURID " +
                                 "WHEN 1 THEN 'Vadesiz'" +
                                 "WHEN 2 THEN 'Pos Cihazı'" +
                                 "WHEN 3 THEN 'Kredi'" +
                                 "WHEN 4 THEN 'Vadeli'" +
                                 "WHEN 5 THEN 'Katılım'" +
                                 "WHEN 6 THEN 'Firma Kredi Kart'" +
                                 "WHEN 7 THEN 'Şahıs Kredi Kart'" +
                                 "ELSE ''" +
                            "END HESAPTURADI " +
                     "FROM BANKA_KART BK" +
                          " LEFT JOIN CYDALIO_SUBEBANKAYETKI Y ON Y.BANKAID = BK.ID" +
                     " WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) +
                           " AND (Y.SUBEID IN (SELECT SUBEID FROM CYDALIO_KULLANICIYETKI" +
                                             " WHERE KULLANICIID =" + SqlVtIslem.SqlKolonEkle(pKullaniciId);
            // The condition lands inside the KULLANICIYETKI subquery, so with false only banks of
            // the user's default branch remain.
            if (pTumYetkiliSubelerdekiBankalariSec == false)
            {
                sqlComm += "AND VARSAYILANSUBE = 1";
            }

            // These closing brackets end the subquery and the AND group, which must come after any
            // optional condition; default banks sort first, then by branch ID.
            sqlComm += ")) ORDER BY Y.VARSAYILANBANKA DESC,Y.SUBEID ASC";

            DataTable myTable = VtIslem.ExecuteReader(sqlComm, pKurumKodu);
            myTable.TableName = "BANKAKART";
            return myTable;
        }
        #endregion

        #region BankaYetkiTable
        /// <summary>
        /// Banka Yetki Table
        /// Veriler FIRMAID,KULLANICIID gonderilecek      
        /// </summary>
        public DataTable BankaVirmanYetkiTable(long pFirmaId, long pKullaniciId, string pKurumKodu)
        {

            // The inner query matches BankaYetkiTable without the branch columns and without the
            // default-branch option; the outer DISTINCT then gives one row per bank across all the
            // user's branches, sorted by bank name.
            DataTable myTable = VtIslem.ExecuteReader(" SELECT DISTINCT ID,KODU,ADI,SUBE,HESAPNO,HESAPTURID,TAKSITSAYISI," +
                                      "TEKCEKIMHESAPGECIS,TAKSITLICEKIMHESAPGECIS,PARACINSI," +
                                      "TAKSITLITEKSEFERAKTARMA,BANKASUBEHESAP,PASIFMI,HESAPTURADI " +
                      "FROM   " +
                      "(" +
                      "SELECT BK.ID,BK.KODU,BK.ADI,BK.SUBE,BK.HESAPNO,BK.HESAPTURID,BK.TAKSITSAYISI," +
                            "BK.TEKCEKIMHESAPGECIS,BK.TAKSITLICEKIMHESAPGECIS,BK.PARACINSI," +
                            "BK.TAKSITLITEKSEFERAKTARMA," +
                            "(BK.ADI || '-' ||  BK.SUBE ||  '-' || BK.HESAPNO) AS BANKASUBEHESAP," +
                            "NVL(BK.PASIFMI,0) AS PASIFMI," +
                            "CASE BK.HESAPTURID " +
                                 "WHEN 1 THEN 'Vadesiz'" +
                                 "WHEN 2 THEN 'Pos Cihazı'" +
                                 "WHEN 3 THEN 'Kredi'" +
                                 "WHEN 4 THEN 'Vadeli'" +
                                 "WHEN 5 THEN 'Katılım'" +
                                 "WHEN 6 THEN 'Firma Kredi Kart'" +
                                 "WHEN 7 THEN 'Şahıs Kredi Kart'" +
                                 "ELSE ''" +
                            "END HESAPTURADI " +
                     "FROM BANKA_KART BK" +
                          " LEFT JOIN CYDALIO_SUBEBANKAYETKI Y ON Y.BANKAID = BK.ID" +
                     " WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) +
                           " AND (Y.SUBEID IN (SELECT SUBEID FROM CYDALIO_KULLANICIYETKI" +
                                             " WHERE KULLANICIID =" + SqlVtIslem.SqlKolonEkle(pKullaniciId) + "))" +
                     ") X" +
                     " ORDER BY X.ADI ", pKurumKodu);
            myTable.TableName = "BANKAKART";
            return myTable;
        }
        #endregion

        #region KasaYetkiTable
        /// <summary>
        /// Kasa Yetki Table
        /// Veriler FIRMAID,KULLANICIID gonderilecek
        /// Opsiyonel : TUMYETKILISUBELERDEKIKASALARISEC
        /// (true ise yetkisi olan tüm kasalar seçilir,false ise varsayılanlar seçilir)       
        /// </summary>
        public DataTable KasaYetkiTable(long pFirmaId, long pKullaniciId, bool pTumYetkiliSubelerdekiKasalariSec, string pKurumKodu)
        {
            string sqlComm = "";
            // DISTINCT still keeps FTRSUBEID and VARSAYILANKASA, so a cash register allowed in two
            // of the user's branches yields two rows; a NULL PASIFMI is reported as 0.
            sqlComm = "SELECT DISTINCT K.ID,K.KODU,K.ADI,Y.SUBEID FTRSUBEID,Y.VARSAYILANKASA," +
                            "K.PARACINSI,(K.ADI || '-' || K.PARACINSI)KASAHESAPTUR,NVL(PASIFMI,0) AS PASIFMI" +
                     " FROM KASA_KART K" +
                          " LEFT JOIN CYDALIO_SUBEKASAYETKI Y ON Y.KASAID = K.ID" +
                     " WHERE FIRMAID=" + SqlVtIslem.SqlKolonEkle(pFirmaId) +
                          " AND (Y.SUBEID IN (SELECT SUBEID FROM CYDALIO_KULLANICIYETKI" +
                                             " WHERE KULLANICIID =" + SqlVtIslem.SqlKolonEkle(pKullaniciId);
            // Appended inside the subquery, this limits the list to cash registers of the user's
            // default branch.
            if (pTumYetkiliSubelerdekiKasalariSec == false)
            {
                sqlComm += "AND VARSAYILANSUBE = 1";
            }
            sqlComm += ")) ORDER BY Y.VARSAYILANKASA DESC,Y.SUBEID ASC";

            DataTable myTable = VtIslem.ExecuteReader(sqlComm, pKurumKodu);
            myTable.TableName = "KASAKART";
            return myTable;
        }
        /// <summary>
        /// With an empty pSubeIdler every branch of the user counts; a null pSubeIdler throws at
        /// the Length check.
        /// </summary>
        public DataTable SubedeYetkiliKasalar(long pFirmaId, long pKullaniciId, string pSubeIdler, string pKurumKodu)
        {
            string sqlComm = "";
            sqlComm = " SELECT DISTINCT K.ID,K.KODU,K.ADI,NVL(K.PASIFMI,0) AS PASIFMI" +
                     " FROM KASA_KART K" +
                          " LEFT JOIN CYDALIO_SUBEKASAYETKI Y ON Y.KASAID = K.ID" +
                     " WHERE FIRMAID=" + SqlVtIslem.SqlKolonEkle(pFirmaId) +
                           " AND (Y.SUBEID IN (SELECT SUBEID FROM CYDALIO_KULLANICIYETKI" +
                                              " WHERE KULLANICIID =" + SqlVtIslem.SqlKolonEkle(pKullaniciId);
            if (pSubeIdler.Length > 0)
            {
                // Added inside the subquery, so a branch must both belong to the user and appear
                // in pSubeIdler; the outer DISTINCT over register columns gives one row per
                // register.
                sqlComm = sqlComm + " AND Y.SUBEID IN(" + SqlVtIslem.SqlKolonEkle(pSubeIdler) + ") ";
            }
            sqlComm += ")) ORDER BY K.ADI ";

            DataTable myTable = VtIslem.ExecuteReader(sqlComm, pKurumKodu);
            myTable.TableName = "KASAKART";
            return myTable;
        }


        /// <summary>
        /// Works like SubedeYetkiliKasalar but for bank accounts: an empty pSubeIdler means all the
        /// user's branches, and only bank columns are selected, so DISTINCT yields one row per
        /// account.
        /// </summary>
        public DataTable SubedeYetkiliBankalar(long pFirmaId, long pKullaniciId, string pSubeIdler, string pKurumKodu)
        {
            string sqlComm = "";
            sqlComm = "SELECT DISTINCT BK.ID,BK.KODU,BK.ADI,BK.SUBE,BK.HESAPNO,"+
                                     "(BK.ADI || '-' || BK.SUBE || '-' || BK.HESAPNO) BANKASUBEHESAP"+ 
                     " FROM BANKA_KART BK" +
                          " LEFT JOIN CYDALIO_SUBEBANKAYETKI Y ON Y.BANKAID = BK.ID" +
                     " WHERE FIRMAID=" + SqlVtIslem.SqlKolonEkle(pFirmaId) +
                           " AND (Y.SUBEID IN (SELECT SUBEID FROM CYDALIO_KULLANICIYETKI" +
                                              " WHERE KULLANICIID =" + SqlVtIslem.SqlKolonEkle(pKullaniciId);
            if (pSubeIdler.Length > 0)
            {
                sqlComm = sqlComm + " AND Y.SUBEID IN(" + SqlVtIslem.SqlKolonEkle(pSubeIdler) + ") ";
            }
            sqlComm += ")) ORDER BY BK.ADI,BK.SUBE,BK.HESAPNO";

            DataTable myTable = VtIslem.ExecuteReader(sqlComm, pKurumKodu);
            myTable.TableName = "BANKAKART";
            return myTable;
        }
        #endregion

        #region DepoYetkiTable
        /// <summary>
        /// Depo Yetki Table
        /// Veriler FIRMAID,KULLANICIID gonderilecek
        /// Opsiyonel : TUMYETKILISUBELERDEKIDEPOLARISEC
        /// (true ise yetkisi olan tüm depolar seçilir,false ise varsayılanlar seçilir)       
        /// </summary>
        public DataTable DepoYetkiTable(long pFirmaId, long pKullaniciId, bool pTumYetkiliSubelerdekiDepolariSec, string pKurumKodu)
        {
            string sqlComm = "";
            // The CASE has no ELSE, so a DEPOTURU outside 1 to 4 gives NULL in DEPOTURUADI rather
            // than an empty string; with no DISTINCT, each permitted branch yields its own row.
            sqlComm = "SELECT K.ID,K.KODU,K.ADI,Y.SUBEID,Y.VARSAYILANDEPO,K.DEPOTURU," +
                            "CASE K.DEPOTURU " +
                                 "WHEN 1 THEN 'Standart' " +
                                 "WHEN 2 THEN 'Antrepo' " +
                                 "WHEN 3 THEN 'Emanet' " +
                                 "WHEN 4 THEN 'Değişim' " +
                            "END DEPOTURUADI  " +
                     "FROM CYDALIO_STOKDEPO K" +
                          " LEFT JOIN CYDALIO_SUBEDEPOYETKI Y ON Y.DEPOID = K.ID" +
                     " WHERE FIRMAID=" + SqlVtIslem.SqlKolonEkle(pFirmaId) +
                           " AND (Y.SUBEID IN (SELECT SUBEID FROM CYDALIO_KULLANICIYETKI " +
                                            " WHERE KULLANICIID =" + SqlVtIslem.SqlKolonEkle(pKullaniciId);

            // Placed inside the subquery, so with false only warehouses of the user's default
            // branch are listed.
            if (pTumYetkiliSubelerdekiDepolariSec == false)
            {
                sqlComm += "AND VARSAYILANSUBE = 1";
            }
            // Closes the subquery and the AND group; default warehouses come first, then by branch
            // ID.
            sqlComm += ")) ORDER BY Y.VARSAYILANDEPO DESC,Y.SUBEID ASC";

            DataTable myTable = VtIslem.ExecuteReader(sqlComm, pKurumKodu);
            myTable.TableName = "STOKDEPO";
            return myTable;
        }

       
        #endregion

        #region SubeYetkiTable
        /// <summary>
        /// Sube Yetki Table
        /// Veriler FIRMAID,KULLANICIID gonderilecek       
        /// </summary>
        public DataTable SubeYetkiTable(long pFirmaId, long pKullaniciId, string pKurumKodu)
        {
            DataTable myTable;
            // The KULLANICIID condition in WHERE drops branches that have no permission row for
            // the user, so the LEFT JOIN returns only the user's branches; NVL treats a missing
            // VARSAYILANSUBE as 0 so the default branch sorts first, then by name.
            myTable = VtIslem.ExecuteReader(
                    "SELECT S.*,Y.SUBEID YETKISUBEID,Y.KULLANICIID,Y.VARSAYILANSUBE" +
                     " FROM CYDALIO_FTRSUBE S" +
                          " LEFT JOIN CYDALIO_KULLANICIYETKI Y ON Y.SUBEID = S.ID" +
                     " WHERE S.ID > 0" +
                           " AND KULLANICIID =" + SqlVtIslem.SqlKolonEkle(pKullaniciId) +
                           " AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) +
                     " ORDER BY NVL(VARSAYILANSUBE,0) DESC, S.ADI", pKurumKodu);
            myTable.TableName = "FTRSUBE";
            return myTable;
        }
        #endregion

        #region KullaniciVarsayilanDepolar
        /// <summary>
        /// KullaniciVarsayilanDepolar
        /// Veriler FIRMAID,KULLANICIID gonderilecek       
        /// </summary>
        public DataTable KullaniciVarsayilanDepoTable(long pFirmaId, long pKullaniciId, string pKurumKodu)
        {
            DataTable myTable;
            // Returns raw CYDALIO_SUBEDEPOYETKI rows, not warehouse details, for warehouses marked
            // default in whichever of the user's branches in this firm is marked default; if
            // several branches are marked default, all their default warehouses are returned.
            myTable = VtIslem.ExecuteReader(

                    " SELECT ls.* " +
                      "FROM CYDALIO_SUBEDEPOYETKI ls " +
                        "WHERE " +
                        "ls.SUBEID IN (" +
                            "SELECT  " +
                                    "lk.SUBEID " +
                            "FROM CYDALIO_KULLANICIYETKI lk INNER JOIN CYDALIO_FTRSUBE lt ON lt.ID = lk.SUBEID " +
                              "WHERE lk.VARSAYILANSUBE =  1 AND lt.FIRMAID = " + SqlVtIslem.SqlKolonEkle(pFirmaId) + " AND lk.KULLANICIID = " + SqlVtIslem.SqlKolonEkle(pKullaniciId) + "" +
                        ")" +
                        "AND ls.VARSAYILANDEPO = 1", pKurumKodu);
            myTable.TableName = "VARSAYILANDEPO";
            return myTable;
        }
        #endregion
        #endregion

        #region KontrolIslemleri
        /// <summary>
        /// KullaniciSubeKontrol
        /// Kullanıcının seçtiği şubede yetki olup olmadığı kontrol edilir
        /// </summary>
        public bool KullaniciSubeKontrol(long pKullaniciId, long pSubeId, string pKurumKodu)
        {
            // COUNT always returns exactly one row, so Rows[0][0] is safe to read; any count above
            // zero, including duplicate permission rows, gives true.
            if (ObjeDonustur.GalvarexLong(
                VtIslem.ExecuteReader("SELECT COUNT(KULLANICIID) " +
                     "FROM CYDALIO_KULLANICIYETKI " +
                     "WHERE KULLANICIID =" + SqlVtIslem.SqlKolonEkle(pKullaniciId) +
                           " AND SUBEID =" + SqlVtIslem.SqlKolonEkle(pSubeId), pKurumKodu).Rows[0][0])
                  > 0)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
