/*
 * Saves and reads the ordered stops of a route in CYDALIO_CARIROOTDETAY, where each stop points at
 * a customer account and, optionally, one of its branches. Kayit first confirms the route header
 * through CydaLioCariRootBaslikCI.OkuId. It then uses this class's OkuId for each list item to
 * choose between creating an ID via VtGalvarexId and updating, and finishes every item with its
 * GetUpdate statement. Iptal deletes one stop by ID, and CariKartRootDetayTable returns a route's
 * stops with a display title taken from either the account or the branch.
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
    /// Data access for the ordered detail rows of a route in CYDALIO_CARIROOTDETAY, each pointing
    /// at a customer account or one of its branches.
    /// </summary>
    public class CydaLioCariRootDetayCI
    {
        #region ROOTDETAY OKU
        /// <summary>
        /// Follows the same single-row pattern as the header reader: when nothing matches, a fresh
        /// object comes back with KayitVarmi still at its default.
        /// </summary>
        public CydaLioCariRootDetayCL OkuId(long pId, string pKurumKodu)
        {
            CydaLioCariRootDetayCL Deger = new CydaLioCariRootDetayCL();

            string SorguStr = "SELECT * " +
                              "FROM CYDALIO_CARIROOTDETAY " +
                              "WHERE ID > 0 " +
                              "AND ID =" + SqlVtIslem.SqlKolonEkle(pId);

            DataTable Table = new DataTable();
            Table = VtIslem.ExecuteReader(SorguStr, pKurumKodu);
            if (Table.Rows.Count > 0)
            {
                Deger.KayitVarmi = true;

                Deger.SetDegisenler(Deger.Id = Table.Rows[0]["ID"].GalvarexDbLong());
                Deger.SetDegisenler(Deger.RootBaslikId = Table.Rows[0]["ROOTBASLIKID"].GalvarexDbLong());
                Deger.SetDegisenler(Deger.CariKartId = Table.Rows[0]["CARIKARTID"].GalvarexDbLong());
                // CARISUBEID is read as an int, while the other Id columns are read as long.
                Deger.SetDegisenler(Deger.CariSubeId = Table.Rows[0]["CARISUBEID"].GalvarexDbInt());
                Deger.SetDegisenler(Deger.IslemSira = Table.Rows[0]["ISLEMSIRA"].GalvarexDbInt());
                Deger.SetDegisenler(Deger.IlkKayitKullaniciId = Table.Rows[0]["ILKKAYITKULLANICIID"].GalvarexDbLong());
                Deger.SetDegisenler(Deger.SonKayitKullaniciId = Table.Rows[0]["SONKAYITKULLANICIID"].GalvarexDbLong());
                Deger.SetDegisenler(Deger.IlkKayitTarihi = Table.Rows[0]["ILKKAYITTARIHI"].GalvarexDbDate());
                Deger.SetDegisenler(Deger.SonKayitTarihi = Table.Rows[0]["SONKAYITTARIHI"].GalvarexDbDate());
                Deger.SetDegisenler(Deger.LinkId = Table.Rows[0]["LINKID"].GalvarexDbLong());
            }
            return Deger;
        }
        #endregion

        #region ROOTDETAY KAYIT
        /// <summary>
        /// Saves a whole list against one header and returns only the last item handled. An empty
        /// list returns a fresh empty object, and a null list throws as soon as the foreach starts.
        /// </summary>
        public CydaLioCariRootDetayCL Kayit(long pRootBaslikId, System.Collections.Generic.List<CydaLioCariRootDetayCL> pCariKartRootList, ServisIstek paramIstek)
        {
            string pKurumKodu = paramIstek.KurumKod;
            CydaLioCariRootDetayCL Deger = new CydaLioCariRootDetayCL();

            CydaLioCariRootBaslikCL RootBaslikDeger = new CydaLioCariRootBaslikCI().OkuId(pRootBaslikId, pKurumKodu);
            // A missing header ends the method before any detail row is touched. The problem is
            // reported through SonucAciklama on an otherwise empty object.
            if (!RootBaslikDeger.KayitVarmi)
            {
                Deger.SonucAciklama = "Root başlık tanımlı değil(CydaLioCariRootDetayCI)";
                return Deger;
            }

            foreach (CydaLioCariRootDetayCL Detay in pCariKartRootList)
            {
                //Detayı tespit et
                bool KayitVarmi = false;
                // Same rule as the header save: an Id of 0 or below, or an Id that is not found,
                // leads to a new Id further down.
                if (Detay.Id > 0)
                {
                    Deger = OkuId(Detay.Id, pKurumKodu);
                    if (Deger.KayitVarmi)
                    {
                        KayitVarmi = true;
                    }
                }

                // Each list item is itself stamped and written, so afterwards the caller's objects
                // hold the final Ids and the header Id.
                Deger = Detay;

                // The header Id from the argument overrides whatever the item carried, so every
                // item in the list is saved under this one route.
                Deger.SetDegisenler(Deger.RootBaslikId = pRootBaslikId);
                Deger.SetDegisenler(Deger.LinkId = paramIstek.LinkNo);
                Deger.SetDegisenler(Deger.SonKayitKullaniciId = paramIstek.KullaniciId);
                Deger.SetDegisenler(Deger.SonKayitTarihi = paramIstek.SistemTarih.GalvarexDate());
                Deger.SetDegisenler(Deger.LinkId = paramIstek.LinkNo);
                // Any CariSubeId of 0 or below counts as no branch, and the column name is handed
                // to SetDegisenlerBosalt. CariKartRootDetayTable likewise treats a null or 0
                // branch as a stop for the account itself.
                if (Deger.CariSubeId <= 0)
                    Deger.SetDegisenlerBosalt("CARISUBEID");

                // As with headers, the first-record columns are removed here and are supplied only
                // in the VtGalvarexId call for a new row.
                Deger.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
                Deger.SetDegisenlerKaldir("ILKKAYITTARIHI");

                if (!KayitVarmi)
                {
                    GalvarexIdReturn LinaIdReturn = new GalvarexIdReturn();
                    // New rows are keyed by header Id plus ISLEMSIRA, with the first-record user,
                    // the date and CARIKARTID as extra columns. Only PkValue is taken back, so
                    // ISLEMSIRA keeps the caller's value.
                    LinaIdReturn = VtIslem.VtGalvarexId("CYDALIO_CARIROOTDETAY", new GalvarexColumn { ColAd = "ID", ColValue = 0 }, GalvarexIdIslemTuru.YeniOku,
                                                     new System.Collections.Generic.List<GalvarexColumn>() {
                                                        new GalvarexColumn { ColAd="ROOTBASLIKID",ColValue=Deger.RootBaslikId},
                                                        new GalvarexColumn { ColAd="ISLEMSIRA",ColValue=Deger.IslemSira}
                                                                      },
                                                     new System.Collections.Generic.List<GalvarexColumn>() {
                                                        new GalvarexColumn { ColAd="ILKKAYITKULLANICIID",ColValue=paramIstek.KullaniciId},
                                                        new GalvarexColumn { ColAd="ILKKAYITTARIHI",ColValue = paramIstek.SistemTarih},
                                                         new GalvarexColumn { ColAd="CARIKARTID",ColValue=Deger.CariKartId}
                                                                      }
                                                      , pKurumKodu);
                    Deger.SetDegisenler(Deger.Id = LinaIdReturn.PkValue);
                }

                // Each item is written as soon as it is prepared. A list of three stops therefore
                // runs three update statements, plus one VtGalvarexId call for each new stop.
                VtIslem.ExecuteNonQuery(Deger.GetUpdate(), pKurumKodu);
            }

            return Deger;
        }
        #endregion

        /// <summary>
        /// Mirrors the header delete: it returns an empty string on success, on no match, or for a
        /// pId of 0 or below, and the Oracle error text otherwise. It removes only the one stop and
        /// does not touch CYDALIO_CARIROOTBASLIK.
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
                          " DELETE FROM CYDALIO_CARIROOTDETAY WHERE ID > 0 "
                        + "                                  AND ID =" + SqlVtIslem.SqlKolonEkle(pId)
                                                              , pKurumKodu);
                }
                catch (Oracle.DataAccess.Client.OracleException ex)
                {
                    Deger = "İptal edilemiyor(CydaLioCariRootDetayCI)" + ex.Message;
                    return Deger;
                }
            }

            return Deger;
        }

        /// <summary>
        /// Builds the list from two halves joined by UNION ALL. Stops whose branch is null or 0
        /// take their title from CARI_KART.UNVANI, and stops with a branch above 0 take it from
        /// CARI_KARTSUBE.ADI; both are returned as CARIUNVANI, and the final ORDER BY ISLEMSIRA
        /// sorts the combined rows.
        /// </summary>
        public DataTable CariKartRootDetayTable(long pRootBaslikId, string pKurumKodu)
        {
            // Worked case: a stop with ISLEMSIRA 1 and a null branch falls into the first half,
            // and one with ISLEMSIRA 2 and branch 5 falls into the second, so they return in order
            // 1 then 2 with CARISUBEID 0 and 5. A negative branch Id matches neither half and is
            // left out. A missing account or branch still returns its row, with CARIUNVANI null
            // because of the LEFT JOIN.
            string SorguStr = "SELECT R.ID,R.ROOTBASLIKID,R.CARIKARTID,NVL(R.CARISUBEID,0)CARISUBEID,\r\n" +
                              "                            R.ISLEMSIRA,C.UNVANI CARIUNVANI\r\n" +
                              "                     FROM CYDALIO_CARIROOTDETAY R\r\n" +
                              "                          LEFT JOIN CARI_KART C ON C.ID = R.CARIKARTID\r\n" +
                              "                     WHERE R.ID > 0\r\n" +
                              "                         AND NVL(R.CARISUBEID,0) = 0 \r\n" +
                              "                         AND R.ROOTBASLIKID =" + SqlVtIslem.SqlKolonEkle(pRootBaslikId) + "\r\n" +
                              "\r\n" +
                              "                     UNION ALL\r\n" +
                              "                           \r\n" +
                              "                     SELECT R.ID,R.ROOTBASLIKID,R.CARIKARTID,NVL(R.CARISUBEID,0)CARISUBEID,\r\n" +
                              "                            R.ISLEMSIRA,S.ADI CARIUNVANI\r\n" +
                              "                     FROM CYDALIO_CARIROOTDETAY R\r\n" +
                              "                          LEFT JOIN CARI_KARTSUBE S ON S.ID = R.CARISUBEID\r\n" +
                              "                     WHERE R.ID > 0\r\n" +
                              "                          AND CARISUBEID > 0 \r\n" +
                              "                          AND R.ROOTBASLIKID =" + SqlVtIslem.SqlKolonEkle(pRootBaslikId) + "\r\n" +
                              "                     ORDER BY ISLEMSIRA";
            DataTable Deger = VtIslem.ExecuteReader(SorguStr, pKurumKodu);
            Deger.TableName = "CARIKARTROOTDETAY";
            return Deger;
        }
    }
}
