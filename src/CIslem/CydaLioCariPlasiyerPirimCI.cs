/*
 * Keeps a current-account card's salesperson premium tiers in CYDALIO_CARIPLASIYERPIRIM, where
 * PLASIYERID holds the card's ID and SIRA orders the tiers. Kayit first confirms the card through
 * CariKartCI.OkuId. For each incoming tier it calls OkuId to choose between insert and update, and
 * takes the next SIRA from SonIslemSiraNo when it inserts. Every property assignment is wrapped in
 * SetDegisenler, and SetDegisenlerKaldir removes the first-record columns before GetUpdate
 * produces the statement that ExecuteNonQuery runs.
 */
using System.Collections.Generic;
using System.Data;
using CydaLio.Lib.CLib;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.Lib;
using Galvarex.Common;
using GalvarexDestek.Lib.CIstek;
using Oracle.DataAccess.Client;
using GalvarexDestek.Lib.Vt;
using Cari.Lib.CLib;
using Cari.WS.CIslem;

namespace CydaLio.WS.CIslem
{
    public class CydaLioCariPlasiyerPirimCI
    {
        #region Okuma İşlemleri
        /// <summary>
        /// OkuId
        /// Veriler; PKey,KurumKodu gonderilecek           
        /// </summary>
        public CydaLioCariPlasiyerPirimCL OkuId(long pId, string pKurumKodu)
        {
            // When no row matches, this empty object is returned without KayitVarmi being set to
            // true, so callers must test KayitVarmi before using the fields.
            CydaLioCariPlasiyerPirimCL myCariPlasiyerPirim = new CydaLioCariPlasiyerPirimCL();
            // The ID > 0 condition means a pId of zero or less never matches, and the result is
            // then the empty object.
            string sqlComm = "SELECT * " +
                           "FROM CYDALIO_CARIPLASIYERPIRIM " +
                           "WHERE ID > 0 " +
                                 "AND ID =" + SqlVtIslem.SqlKolonEkle(pId);

            DataTable myTable = null;

            myTable = VtIslem.ExecuteReader(sqlComm, pKurumKodu);
            // Only the first row is read; any further rows with the same ID are ignored.
            if (myTable.Rows.Count > 0)
            {
                myCariPlasiyerPirim.KayitVarmi = true;
                // Each value is assigned inside the SetDegisenler argument, so the property is set
                // and passed to SetDegisenler in one expression.
                myCariPlasiyerPirim.SetDegisenler(myCariPlasiyerPirim.Id= ObjeDonustur.GalvarexDbLong(myTable.Rows[0]["ID"]));
                myCariPlasiyerPirim.SetDegisenler(myCariPlasiyerPirim.PlasiyerId = ObjeDonustur.GalvarexDbLong(myTable.Rows[0]["PLASIYERID"]));
                myCariPlasiyerPirim.SetDegisenler(myCariPlasiyerPirim.Sira = ObjeDonustur.GalvarexDbInt(myTable.Rows[0]["SIRA"]));

                myCariPlasiyerPirim.SetDegisenler(myCariPlasiyerPirim.BslSatisTutar = ObjeDonustur.GalvarexDbDecimal(myTable.Rows[0]["BSLSATISTUTAR"]));
                myCariPlasiyerPirim.SetDegisenler(myCariPlasiyerPirim.BtsSatisTutar = ObjeDonustur.GalvarexDbDecimal(myTable.Rows[0]["BTSSATISTUTAR"]));
                myCariPlasiyerPirim.SetDegisenler(myCariPlasiyerPirim.SatisPirimOran = ObjeDonustur.GalvarexDbDecimal(myTable.Rows[0]["SATISPIRIMORAN"]));

                myCariPlasiyerPirim.SetDegisenler(myCariPlasiyerPirim.BslTahsilatTutar = ObjeDonustur.GalvarexDbDecimal(myTable.Rows[0]["BSLTAHSILATTUTAR"]));
                myCariPlasiyerPirim.SetDegisenler(myCariPlasiyerPirim.BtsTahsilatTutar = ObjeDonustur.GalvarexDbDecimal(myTable.Rows[0]["BTSTAHSILATTUTAR"]));
                myCariPlasiyerPirim.SetDegisenler(myCariPlasiyerPirim.TahsilatPirimOran = ObjeDonustur.GalvarexDbDecimal(myTable.Rows[0]["TAHSILATPIRIMORAN"]));
                myCariPlasiyerPirim.SetDegisenler(myCariPlasiyerPirim.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(myTable.Rows[0]["ILKKAYITKULLANICIID"]));
                myCariPlasiyerPirim.SetDegisenler(myCariPlasiyerPirim.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(myTable.Rows[0]["SONKAYITKULLANICIID"]));
                myCariPlasiyerPirim.SetDegisenler(myCariPlasiyerPirim.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(myTable.Rows[0]["ILKKAYITTARIHI"]));
                myCariPlasiyerPirim.SetDegisenler(myCariPlasiyerPirim.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(myTable.Rows[0]["SONKAYITTARIHI"]));
                myCariPlasiyerPirim.SetDegisenler(myCariPlasiyerPirim.LinkId = ObjeDonustur.GalvarexDbLong(myTable.Rows[0]["LINKID"]));              
            }
            return myCariPlasiyerPirim;
        }       
        #endregion

        #region Kayit

        /// <summary>
        /// Kayit
        /// </summary>
        public CydaLioCariPlasiyerPirimCL Kayit(long pCariPlasiyerId, List<CydaLioCariPlasiyerPirimCL> pCariPlasiyerPirim, ServisIstek paramIstek)
        {
            string pKurumKodu = paramIstek.KurumKod;
            // This object is the result when the card is missing, carrying only SonucAciklama;
            // after the loop it is replaced by the last processed item.
            CydaLioCariPlasiyerPirimCL myUpdateSonucCL = new CydaLioCariPlasiyerPirimCL();

            CariKartCI myCariKart = new CariKartCI();
            // The card's own ID, not pCariPlasiyerId, is later written to PLASIYERID on every
            // tier.
            CariKartCL myCariKartCL = myCariKart.OkuId(pCariPlasiyerId, pKurumKodu);
            if (myCariKartCL.KayitVarmi == false)
            {
                myUpdateSonucCL.SonucAciklama = "Cari kart tanımlı değil(CydaLioCariPlasiyerPirimCI)";
                return myUpdateSonucCL;
            }

            // With an empty list nothing is written and the fresh result object is returned.
            foreach (CydaLioCariPlasiyerPirimCL myCariPlasiyerPirimToplu in pCariPlasiyerPirim)
            {
                bool myKayitVarMi = false;
                // An Id of zero or less, or a positive Id with no stored row, leaves myKayitVarMi
                // false, so that item is inserted as a new row.
                if (myCariPlasiyerPirimToplu.Id > 0)
                {
                    // The variable holds the lookup only briefly; its value is overwritten on the
                    // next line.
                    myUpdateSonucCL = OkuId(myCariPlasiyerPirimToplu.Id, pKurumKodu);
                    if (myUpdateSonucCL.KayitVarmi)
                    {
                        myKayitVarMi = true;
                    }
                }
                // The caller's own list item is modified from here on, so the changes are visible
                // in pCariPlasiyerPirim after the call.
                myUpdateSonucCL = myCariPlasiyerPirimToplu;

                myUpdateSonucCL.SetDegisenler(myUpdateSonucCL.PlasiyerId = myCariKartCL.Id);
                myUpdateSonucCL.SetDegisenler(myUpdateSonucCL.LinkId = paramIstek.LinkNo);
                myUpdateSonucCL.SetDegisenler(myUpdateSonucCL.SonKayitKullaniciId = paramIstek.KullaniciId);
                myUpdateSonucCL.SetDegisenler(myUpdateSonucCL.SonKayitTarihi = ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
                myUpdateSonucCL.SetDegisenler(myUpdateSonucCL.LinkId = paramIstek.LinkNo);
                // First-record columns are taken out of the change set so an update never
                // overwrites them; for a new row they are given only through VtGalvarexId below.
                myUpdateSonucCL.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
                myUpdateSonucCL.SetDegisenlerKaldir("ILKKAYITTARIHI");

                // For example, a new tier for a card whose stored tiers have SIRA 1, 2 and 3 gets
                // 4.
                if (myKayitVarMi == false)
                {
                    // The next SIRA is max + 1 for this salesperson. For example, existing 1, 2
                    // and 3 give 4. With no rows, MAX returns null; the +1 then gives 1 if
                    // GalvarexLong maps null to 0.
                    long _SonSiraNo = SonIslemSiraNo(myCariKartCL.Id, pKurumKodu) + 1;
                    // The call receives the card ID and the computed SIRA as one column list and
                    // the first-record user and date as another; PkValue becomes the row's ID and
                    // UiValue its SIRA.
                    GalvarexIdReturn myIdReturn = new GalvarexIdReturn();
                    myIdReturn = VtIslem.VtGalvarexId("CYDALIO_CARIPLASIYERPIRIM",
                                                        new GalvarexColumn { ColAd = "ID", ColValue = 0 },
                                                        GalvarexIdIslemTuru.min, new List<GalvarexColumn>
                                                        {
                                                            new GalvarexColumn{ColAd="PLASIYERID",ColValue = myCariKartCL.Id},
                                                            new GalvarexColumn{ColAd="SIRA",ColValue = _SonSiraNo}
                                                        },
                                                        new List<GalvarexColumn>
                                                        {
                                                            new GalvarexColumn{ColAd="ILKKAYITKULLANICIID",ColValue = paramIstek.KullaniciId},
                                                            new GalvarexColumn{ColAd="ILKKAYITTARIHI",ColValue = paramIstek.SistemTarih},
                                                        }, pKurumKodu);
                                      
                    myUpdateSonucCL.SetDegisenler(myUpdateSonucCL.Id = myIdReturn.PkValue);
                              // Sira comes from UiValue, not directly from _SonSiraNo.
                              myUpdateSonucCL.SetDegisenler(myUpdateSonucCL.Sira = ObjeDonustur.GalvarexInt(myIdReturn.UiValue));
                 
                }
                // Runs for both new and existing rows; for a new row it writes the remaining
                // columns onto the row VtGalvarexId produced.
                VtIslem.ExecuteNonQuery(myUpdateSonucCL.GetUpdate(), pKurumKodu);
            }
            return myUpdateSonucCL;

        }

        #endregion

        #region Iptal

        /// <summary>
        /// Iptal
        /// Parametreler: Id,KurumKodu
        /// </summary>
        public string Iptal(long pId, ServisIstek paramIstek)
        {
            // An empty result means the delete ran or was skipped; pId of zero or less deletes
            // nothing and still returns empty.
            string sonuc = "";
            string pKurumKodu = paramIstek.KurumKod;
            if (pId > 0)
            {
                try
                {
                    // Only OracleException is caught; any other exception propagates to the
                    // caller.
                    VtIslem.ExecuteNonQuery(" DELETE FROM CYDALIO_CARIPLASIYERPIRIM WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId), pKurumKodu);
                }
                catch (OracleException Exc)
                {
                    // The Oracle message is appended to the fixed text so the caller sees the
                    // cause.
                    sonuc = "İptal edilemiyor(CydaLioCariPlasiyerPirimCI)" + Exc.Message;
                    return sonuc;
                }
            }
            return sonuc;
        }
        #endregion

        #region Data İşlemleri

        /// <summary>
        /// PlasiyerPirimTable
        /// Veriler PlasiyerId gönderilecek           
        /// </summary>
        public DataTable PlasiyerPirimTable(long pPlasiyerId, string pKurumKodu)
        {
            DataTable myTable;
            // Unlike OkuId and SonIslemSiraNo, rows are not filtered on ID > 0; all tiers of the
            // card come back ordered by SIRA.
            myTable = VtIslem.ExecuteReader(" SELECT *" +
                     " FROM CYDALIO_CARIPLASIYERPIRIM"+
                     " WHERE PLASIYERID =" + SqlVtIslem.SqlKolonEkle(pPlasiyerId) + "  " +
                     " ORDER BY SIRA", pKurumKodu);
            // The table is named PLASIYERPIRIM before it is returned.
            myTable.TableName = "PLASIYERPIRIM";
            return myTable;
        }

        #endregion

        #region SonIslemSiraNo
        /// <summary>
        /// SonIslemSiraNo
        /// </summary>
        public long SonIslemSiraNo(long pPlasiyerId, string pKurumKodu)
        {
            // MAX considers only rows with a positive ID; Kayit adds 1 to this value to number a
            // new tier.
            string sqlComm = "SELECT MAX(SIRA) " +
                            "FROM CYDALIO_CARIPLASIYERPIRIM " +
                            "WHERE ID > 0 " +
                                  "AND PLASIYERID =" + SqlVtIslem.SqlKolonEkle(pPlasiyerId);
           
            return ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(sqlComm, pKurumKodu));
        }        
        #endregion
    }    
}
