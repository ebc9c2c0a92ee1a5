/*
 * Imports a list of customer cards for one firm inside a single TransactionScope. After the
 * request check, cards of kind 1 for the firm are deleted first when EskiKayitSil is set. The list
 * is then saved card by card through CariKartCI.Kayit, with each card's special-code names turned
 * into IDs beforehand. The first failure returns its message with IslemSonuc set to true. Only a
 * run that reaches the end calls Complete.
 */
using System;
using Galvarex.Common;
using System.Transactions;
using GalvarexDestek.Lib;
using GalvarexDestek.Lib.Vt;
using CydaLio.Lib.CInterface;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.WS.CIslem;
using Cari.WS.CIslem;
using Cari.Lib.Common;
using Cari.Lib.CLib;
using Fatura.WS.CIslem;
using Fatura.Lib.CLib;
using Stok.Lib.CLib;
using CydaLio.WS.CIslem;
using Stok.WS.CIslem;
using Stok.Lib.Common;


namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioCariExcelTransferSV : ICydaLioCariExcelTransferSV
    {
        public CydaLioCariExcelTransferType Kayit(CydaLioCariExcelTransferType pType)
        {
            CydaLioCariExcelTransferType iObje = new CydaLioCariExcelTransferType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // The delete and every card save share this scope, and any return before Complete
            // leaves it uncompleted, so work enlisted in it is rolled back.
            using (TransactionScope scope = new TransactionScope())
            {
                if (pType.EskiKayitSil == true)
                {
                    try
                    {
                        VtIslem.ExecuteScalar(@"DELETE FROM CARI_KART
                                        WHERE ID > 0
                                              AND KARTCINSI = 1 
                                              AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId), pType.ServisKontrol.KurumKod);

                    }
                    catch (Exception ex)
                    {
                        // The scope is ended without Complete, and the reply reports the old cards
                        // as in use, with the database message appended.
                        scope.Dispose();
                        iObje.IslemSonuc = true;
                        iObje.IslemSonucAciklama = "Eski Cariler Kullanılmış Silinemez(Mesaj = " + ex.Message + ")(CydaLioCariExcelTransferSV-KY)";
                        return iObje;
                    }
                }

                // Cards are handled in list order, and a failure at any card also undoes the cards
                // saved before it. An empty list skips the loop and completes with an empty
                // result.
                foreach (CariKartCL iCariKartCLib in pType.CariKartCLibList)
                {
                    // A title that is empty after trimming rejects the whole import, not only this
                    // card.
                    if (ObjeDonustur.GalvarexString(iCariKartCLib.Unvani).Trim().Length <= 0 || ObjeDonustur.GalvarexString(iCariKartCLib.Unvani).Trim().Equals(""))
                    {
                        iObje.IslemSonuc = true;
                        iObje.IslemSonucAciklama = "Cari ünvanı boş geçilemez(CydaLioCariExcelTransferSV)";
                        return iObje;
                    }
                    #region Ozelkodlar
                    // A non-empty name is resolved with OkuByAdi, using the slot number 1, 2 or 3
                    // as the type. An empty name leaves the card's existing Id for that slot
                    // untouched.
                    if (ObjeDonustur.GalvarexString(iCariKartCLib.OzelKod1Adi).Trim().Length > 0)
                    {
                        long iOzelKodId = new CydaLioCariOzelKodCI().OkuByAdi(pType.FirmaId, 1, iCariKartCLib.OzelKod1Adi, pType.ServisKontrol.KurumKod).Id;
                        iCariKartCLib.SetDegisenler(iCariKartCLib.OzelKod1Id = iOzelKodId);
                    }

                    if (ObjeDonustur.GalvarexString(iCariKartCLib.OzelKod2Adi).Trim().Length > 0)
                    {
                        long iOzelKodId = new CydaLioCariOzelKodCI().OkuByAdi(pType.FirmaId, 2, iCariKartCLib.OzelKod2Adi, pType.ServisKontrol.KurumKod).Id;
                        iCariKartCLib.SetDegisenler(iCariKartCLib.OzelKod2Id = iOzelKodId);
                    }

                    if (ObjeDonustur.GalvarexString(iCariKartCLib.OzelKod3Adi).Trim().Length > 0)
                    {
                        long iOzelKodId = new CydaLioCariOzelKodCI().OkuByAdi(pType.FirmaId, 3, iCariKartCLib.OzelKod3Adi, pType.ServisKontrol.KurumKod).Id;
                        iCariKartCLib.SetDegisenler(iCariKartCLib.OzelKod3Id = iOzelKodId);
                    }
                    #endregion
                    // The firm and reference code are the match key. If card R1 already exists
                    // with ID 57, the incoming card carries ID 57 into the save.
                    long iCariId = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(@"SELECT ID 
                                 FROM CARI_KART
                                 WHERE ID > 0
                                       AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(iCariKartCLib.FirmaId) + @" 
                                       AND REFERANSKODU =" + SqlVtIslem.SqlKolonEkle(iCariKartCLib.ReferansKodu), pType.ServisKontrol.KurumKod));
                    if (iCariId > 0)
                    {
                        iCariKartCLib.SetDegisenler(iCariKartCLib.Id = iCariId);

                    }
                    // Each pass overwrites this field, so a successful import returns only the
                    // last saved card. A non-empty SonucAciklama from the save aborts the import.
                    iObje.CariKartCLib = new CariKartCI().Kayit(iCariKartCLib, pType.ServisKontrol);
                    if (iObje.CariKartCLib.SonucAciklama.Length > 0)
                    {
                        iObje.IslemSonuc = true;
                        iObje.IslemSonucAciklama = iObje.CariKartCLib.SonucAciklama;
                        return iObje;
                    }
                }
                scope.Complete();
            }
            return iObje;

        }

    }
}
