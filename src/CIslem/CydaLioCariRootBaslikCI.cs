/*
 * Reads, saves, deletes and lists route header rows in CYDALIO_CARIROOTBASLIK, sending every query
 * to the database picked by the institution code, which is passed in directly or taken from
 * ServisIstek.KurumKod. OkuKey finds a row's ID by company and code and then hands off to OkuId,
 * which maps the full row onto a header object. Kayit uses OkuId to decide between creating an ID
 * through VtGalvarexId and updating an existing row, and in both cases ends by running the
 * object's GetUpdate statement. SonRootKodu reports a company's largest code, Iptal deletes by ID,
 * and CariKartRootBaslikTable lists a company's headers.
 */
using Galvarex.Common;

using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;

using CydaLio.Lib.CLib;

using System.Data;

namespace CydaLio.WS.CIslem
{
    /// <summary>
    /// Data access for route headers in CYDALIO_CARIROOTBASLIK; every query is run against the
    /// database chosen by the institution code passed in.
    /// </summary>
    public class CydaLioCariRootBaslikCI
    {
        #region ROOTBASLIK OKU
        /// <summary>
        /// Runs a single-row query by ID. When nothing matches, a fresh object comes back with
        /// KayitVarmi still at its default, so callers test KayitVarmi rather than null.
        /// </summary>
        public CydaLioCariRootBaslikCL OkuId(long pId, string pKurumKodu)
        {
            CydaLioCariRootBaslikCL Deger = new CydaLioCariRootBaslikCL();

            string SorguStr = "SELECT * " +
                              "FROM CYDALIO_CARIROOTBASLIK " +
                              "WHERE ID > 0 " +
                              "AND ID =" + SqlVtIslem.SqlKolonEkle(pId);

            DataTable Table = new DataTable();
            Table = VtIslem.ExecuteReader(SorguStr, pKurumKodu);
            // Only the first returned row is mapped.
            if (Table.Rows.Count > 0)
            {
                Deger.KayitVarmi = true;

                // Each column is read with its typed Galvarex converter, and the assigned value is
                // passed to SetDegisenler, the same pattern Kayit follows before building
                // GetUpdate.
                Deger.SetDegisenler(Deger.Id = Table.Rows[0]["ID"].GalvarexDbLong());
                Deger.SetDegisenler(Deger.FirmaId = Table.Rows[0]["FIRMAID"].GalvarexDbLong());
                Deger.SetDegisenler(Deger.Kodu = Table.Rows[0]["KODU"].GalvarexDbLong());
                Deger.SetDegisenler(Deger.Adi = Table.Rows[0]["ADI"].GalvarexDbString());
                Deger.SetDegisenler(Deger.Aciklama = Table.Rows[0]["ACIKLAMA"].GalvarexDbString());
                Deger.SetDegisenler(Deger.PlasiyerId = Table.Rows[0]["PLASIYERID"].GalvarexDbLong());
                Deger.SetDegisenler(Deger.HaftaninGunu = Table.Rows[0]["HAFTANINGUNU"].GalvarexDbInt());
                Deger.SetDegisenler(Deger.IlkKayitKullaniciId = Table.Rows[0]["ILKKAYITKULLANICIID"].GalvarexDbLong());
                Deger.SetDegisenler(Deger.SonKayitKullaniciId = Table.Rows[0]["SONKAYITKULLANICIID"].GalvarexDbLong());
                Deger.SetDegisenler(Deger.IlkKayitTarihi = Table.Rows[0]["ILKKAYITTARIHI"].GalvarexDbDate());
                Deger.SetDegisenler(Deger.SonKayitTarihi = Table.Rows[0]["SONKAYITTARIHI"].GalvarexDbDate());
                Deger.SetDegisenler(Deger.LinkId = Table.Rows[0]["LINKID"].GalvarexDbLong());
            }
            return Deger;
        }

        /// <summary>
        /// Works in two steps: the first query fetches only the ID for the company and code, then
        /// OkuId loads the full row, so a found header costs two round trips. With no match, a
        /// fresh object is returned with KayitVarmi at its default.
        /// </summary>
        public CydaLioCariRootBaslikCL OkuKey(long pFirmaId, long pKodu, string pKurumKodu)
        {
            CydaLioCariRootBaslikCL Deger = new CydaLioCariRootBaslikCL();

            string SorguStr = "SELECT ID " +
                            "FROM CYDALIO_CARIROOTBASLIK " +
                            "WHERE ID > 0 " +
                                  "AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + "  " +
                                  "AND KODU =" + SqlVtIslem.SqlKolonEkle(pKodu);
            DataTable Table = new DataTable();
            Table = VtIslem.ExecuteReader(SorguStr, pKurumKodu);
            if (Table.Rows.Count > 0)
            {
                // If several rows share the company and code, the first one returned is the one
                // loaded.
                Deger = OkuId(Table.Rows[0]["ID"].GalvarexLong(), pKurumKodu);
            }
            return Deger;
        }
        #endregion

        #region ROOTBASLIK KAYIT
        /// <summary>
        /// Saves pIslem as an insert or an update. The object passed in is itself stamped and
        /// returned, so afterwards the caller's instance carries the final Id and Kodu.
        /// </summary>
        public CydaLioCariRootBaslikCL Kayit(CydaLioCariRootBaslikCL pIslem, ServisIstek paramIstek)
        {
            string pKurumKodu = paramIstek.KurumKod;
            CydaLioCariRootBaslikCL Deger = new CydaLioCariRootBaslikCL();

            bool KayitVarmi = false;
            // An Id of 0 or below skips the lookup and is treated as new. An Id above 0 that
            // matches no row is also treated as new and gets a fresh Id below.
            if (pIslem.Id > 0)
            {
                Deger = OkuId(pIslem.Id, pKurumKodu);
                if (Deger.KayitVarmi)
                {
                    KayitVarmi = true;
                }
            }

            // The row read above only sets KayitVarmi. From here on the caller's object is used,
            // so its values, not the stored ones, feed the update.
            Deger = pIslem;

            Deger.SetDegisenler(Deger.LinkId = paramIstek.LinkNo);
            Deger.SetDegisenler(Deger.SonKayitKullaniciId = paramIstek.KullaniciId);
            Deger.SetDegisenler(Deger.SonKayitTarihi = paramIstek.SistemTarih.GalvarexDate());
            Deger.SetDegisenler(Deger.LinkId = paramIstek.LinkNo);

            // SetDegisenlerKaldir removes the first-record user and date before GetUpdate is
            // built. The only place these values are supplied is the VtGalvarexId call for a new
            // row.
            Deger.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            Deger.SetDegisenlerKaldir("ILKKAYITTARIHI");

            // Any PlasiyerId of 0 or below, for example 0 or -1, counts as no salesperson, and the
            // column name is handed to SetDegisenlerBosalt.
            if (Deger.PlasiyerId <= 0)
                Deger.SetDegisenlerBosalt("PLASIYERID");

            if (!KayitVarmi)
            {
                GalvarexIdReturn LinaIdReturn = new GalvarexIdReturn();
                // VtGalvarexId is called in YeniOku mode with ID as the key column, FIRMAID and
                // KODU as the key list, and ADI plus the first-record user and date as extra
                // columns. Its PkValue becomes Id and its UiValue becomes Kodu, so the stored code
                // can differ from the Kodu the caller sent.
                LinaIdReturn = VtIslem.VtGalvarexId("CYDALIO_CARIROOTBASLIK", new GalvarexColumn { ColAd = "ID", ColValue = 0 }, GalvarexIdIslemTuru.YeniOku,
                                                new System.Collections.Generic.List<GalvarexDestek.WS.Vt.GalvarexColumn>() {
                                           new GalvarexColumn { ColAd="FIRMAID",ColValue=Deger.FirmaId},
                                           new GalvarexColumn { ColAd="KODU",ColValue=Deger.Kodu}
                                                },
                                                new System.Collections.Generic.List<GalvarexDestek.WS.Vt.GalvarexColumn>() {
                                            new GalvarexColumn { ColAd="ADI",ColValue=Deger.Adi},
                                            new GalvarexColumn { ColAd="ILKKAYITKULLANICIID",ColValue=paramIstek.KullaniciId},
                                            new GalvarexColumn { ColAd="ILKKAYITTARIHI",ColValue = paramIstek.SistemTarih},
                                                }
                                                , pKurumKodu);
                Deger.SetDegisenler(Deger.Id = LinaIdReturn.PkValue);
                Deger.SetDegisenler(Deger.Kodu = LinaIdReturn.UiValue.GalvarexLong());
            }

            // Runs on both paths, but only after Id has been settled, either by the lookup or by
            // VtGalvarexId.
            VtIslem.ExecuteNonQuery(Deger.GetUpdate(), pKurumKodu);

            return Deger;
        }

        /// <summary>
        /// Returns the highest code used by the company; with no rows MAX gives NULL, and the
        /// result is whatever GalvarexLong makes of it.
        /// </summary>
        public long SonRootKodu(long pFirmaId, string pKurumKodu)
        {
            long Deger;
            string SorguStr;

            // Only rows with ID above 0 for the given company are counted, the same filter the
            // other queries here use.
            SorguStr = "SELECT MAX(KODU) " +
                            "FROM CYDALIO_CARIROOTBASLIK " +
                            "WHERE ID > 0 " +
                                  "AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId);
            Deger = VtIslem.ExecuteScalar(SorguStr, pKurumKodu).GalvarexLong();

            return Deger;
        }
        #endregion

        /// <summary>
        /// Returns an empty string on success, when no row matches, or when pId is 0 or below, in
        /// which case no statement runs at all. Otherwise it returns the Oracle error text prefixed
        /// with a class tag. Only OracleException is caught, so any other exception reaches the
        /// caller.
        /// </summary>
        public string Iptal(long pId, ServisIstek paramIstek)
        {
            string Deger = "";
            string pKurumKodu = paramIstek.KurumKod;

            if (pId > 0)
            {
                try
                {
                    VtIslem.ExecuteNonQuery(
                          " DELETE FROM CYDALIO_CARIROOTBASLIK WHERE ID > 0 "
                        + "                                  AND ID =" + SqlVtIslem.SqlKolonEkle(pId)
                                                              , pKurumKodu);
                }
                catch (Oracle.DataAccess.Client.OracleException ex)
                {
                    Deger = "İptal edilemiyor(CydaLioCariRootBaslikCI)" + ex.Message;
                    return Deger;
                }
            }

            return Deger;
        }

        /// <summary>
        /// Lists every header of the company with ID above 0, sorted by ADI, and names the
        /// resulting DataTable CARIKARTROOTBASLIK.
        /// </summary>
        public DataTable CariKartRootBaslikTable(long pFirmaId, string pKurumKodu)
        {
            string SorguStr = "SELECT *\r\n" +
                              "                     FROM CYDALIO_CARIROOTBASLIK\r\n" +
                              "                     WHERE ID > 0\r\n" +
                              "                            AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + "\r\n" +
                              "                     ORDER BY ADI";
            DataTable Deger = VtIslem.ExecuteReader(SorguStr, pKurumKodu);
            Deger.TableName = "CARIKARTROOTBASLIK";
            return Deger;
        }
    }
}
