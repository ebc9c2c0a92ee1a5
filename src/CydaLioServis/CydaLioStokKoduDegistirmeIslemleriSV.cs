/*
 * Three operations for handing one stock card's identity or data over to another. Each one checks
 * the request, reads the cards it needs through StokKartCI, and does its writes inside a
 * TransactionScope. On any reported error it disposes the scope without calling Complete and
 * returns a response with IslemSonuc true and a message. StokKoduDegistir gives a card a new code
 * that must not be in use. StokBarkodAktar moves the barcode fields from an old card to a new one.
 * StokHareketAktar moves rows in several tables from the old card's Id to the new one's, and can
 * then cancel the old card. The moves are direct SQL through VtIslem.ExecuteNonQuery, with each
 * value added through SqlKolonEkle.
 */
using GalvarexDestek.WS.CIslem;
using GalvarexDestek.WS.Vt;
using CydaLio.WS.CIslem;
using Galvarex.Common;
using CydaLio.Lib.CInterface;
using Oracle.DataAccess.Client;
using Stok.Lib.CLib;
using Stok.WS.CIslem;
using System.Transactions;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioStokKoduDegistirmeIslemleriSV : ICydaLioStokKoduDegistirmeIslemleriSV
    {
        /// <summary>
        /// Renames a card. It refuses a YeniStokKodu already found under the key FirmaId, 1,
        /// YeniStokKodu. It then loads the card by EskiStokKartId, sets the new code, saves it, and
        /// returns the firm's card table.
        /// </summary>
        public CydaLioStokKoduDegistirmeIslemleriType StokKoduDegistir(CydaLioStokKoduDegistirmeIslemleriType pType)
        {
            CydaLioStokKoduDegistirmeIslemleriType aCydaLioStokKoduDegistirmeIslemleriType = new CydaLioStokKoduDegistirmeIslemleriType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // The free-code check runs before the old card is read, so a taken code returns
            // without loading anything else.
            StokKartCL vStokKartCL = new StokKartCI().OkuKey(pType.FirmaId,1, pType.YeniStokKodu, pType.ServisKontrol.KurumKod);
            if (vStokKartCL.KayitVarmi)
            {
                aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = "Yeni vereceğiniz kod dolu başka bir kod ile değiştiriniz(CydaLioStokKoduDegistirmeIslemleriSV-KY)";
                return aCydaLioStokKoduDegistirmeIslemleriType;
            }


            // For a missing card, the message returned is the one the CI put in SonucAciklama, not
            // one from this service.
            vStokKartCL = new StokKartCI().OkuId(pType.EskiStokKartId, pType.ServisKontrol.KurumKod);
            if (!vStokKartCL.KayitVarmi)
            {
                aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = vStokKartCL.SonucAciklama;
                return aCydaLioStokKoduDegistirmeIslemleriType;
            }

            using (TransactionScope vTransaction = new TransactionScope())
            {
                // The assignment inside the argument stores the converted code in Kodu first and
                // then passes that same value to SetDegisenler. YeniStokKodu is turned into a long
                // with GalvarexLong.
                vStokKartCL.SetDegisenler(vStokKartCL.Kodu = ObjeDonustur.GalvarexLong(pType.YeniStokKodu));
                // The card returned by Kayit replaces the loaded one, so the message check and the
                // later table read use the saved result.
                vStokKartCL = new StokKartCI().Kayit(vStokKartCL, pType.ServisKontrol);

                // A non-empty SonucAciklama from Kayit counts as a failed save. The scope is
                // disposed without Complete and the message is passed on.
                if(vStokKartCL.SonucAciklama.Length>0)
                {
                    vTransaction.Dispose();
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = vStokKartCL.SonucAciklama;
                    return aCydaLioStokKoduDegistirmeIslemleriType;
                }

                // The table is read inside the scope, after the save, using the saved card's
                // FirmaId, so the new code shows up in the returned list.
                System.Data.DataTable vStokKartTable = new StokKartCI().StokKartTable(vStokKartCL.FirmaId, pType.ServisKontrol.KurumKod);
                aCydaLioStokKoduDegistirmeIslemleriType.Data.Tables.Add(vStokKartTable);

                // Complete is reached only when the save returned no message.
                vTransaction.Complete();
            }

            return aCydaLioStokKoduDegistirmeIslemleriType;
        }

        /// <summary>
        /// Moves the barcodes, their types, unit groups and price groups from the old card to the
        /// new card in two UPDATEs. The old card's values are read into vStokKartCLEski before the
        /// old row is cleared, so the second UPDATE still has them to write, even though the row in
        /// the table no longer does.
        /// </summary>
        public CydaLioStokKoduDegistirmeIslemleriType StokBarkodAktar(CydaLioStokKoduDegistirmeIslemleriType pType)
        {
            CydaLioStokKoduDegistirmeIslemleriType aCydaLioStokKoduDegistirmeIslemleriType = new CydaLioStokKoduDegistirmeIslemleriType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            using (TransactionScope vTransaction = new TransactionScope())
            {

                // Unlike the other two methods, both existence checks here run inside the scope. A
                // missing card returns the CI's SonucAciklama.
                StokKartCL vStokKartCLEski = new StokKartCI().OkuId(pType.EskiStokKartId, pType.ServisKontrol.KurumKod);
                if (!vStokKartCLEski.KayitVarmi)
                {
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = vStokKartCLEski.SonucAciklama;
                    return aCydaLioStokKoduDegistirmeIslemleriType;
                }
                // The new card must exist too, or the old card's barcodes would be cleared for none.
                StokKartCL vStokKartCLYeni = new StokKartCI().OkuId(pType.YeniStokKartId, pType.ServisKontrol.KurumKod);
                if (!vStokKartCLYeni.KayitVarmi)
                {
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = vStokKartCLYeni.SonucAciklama;
                    return aCydaLioStokKoduDegistirmeIslemleriType;
                }

                try
                {
                    // Only the three barcodes and their type columns of the old card are reset.
                    // Its unit group and price group columns are left as they were.
                    VtIslem.ExecuteNonQuery(@"UPDATE STOK_KART SET 
                                    BARKOD1TURU = 0,
                                    BARKOD2TURU = 0,
                                    BARKOD3TURU = 0,
                                    BARKOD1 = NULL,
                                    BARKOD2 = NULL,
                                    BARKOD3 = NULL
                             WHERE ID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.EskiStokKartId), pType.ServisKontrol.KurumKod);
                }
                catch (OracleException ex)
                {
                    // Only OracleException is caught. Its message becomes the response text, and
                    // Complete is skipped, so the second UPDATE never runs.
                    vTransaction.Dispose();
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = ex.Message;
                    return aCydaLioStokKoduDegistirmeIslemleriType;
                }

                try
                {
                    // Overwrites the new card's barcode fields with the old card's values as they
                    // were before the clear. Whatever barcodes the new card had are replaced,
                    // including with empty values if the old card had none.
                    VtIslem.ExecuteNonQuery(@"UPDATE STOK_KART SET 
                                    BARKOD1TURU =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(vStokKartCLEski.Barkod1Turu) + @",
                                    BARKOD2TURU =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(vStokKartCLEski.Barkod2Turu) + @",
                                    BARKOD3TURU =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(vStokKartCLEski.Barkod3Turu) + @",
                                    BARKOD1 =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(vStokKartCLEski.Barkod1) + @",
                                    BARKOD2 =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(vStokKartCLEski.Barkod2) + @",
                                    BARKOD3 =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(vStokKartCLEski.Barkod3) + @",
                                    BARKOD1BIRIMGRUBU =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(vStokKartCLEski.Barkod1BirimGrubu) + @",
                                    BARKOD2BIRIMGRUBU =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(vStokKartCLEski.Barkod2BirimGrubu) + @",
                                    BARKOD3BIRIMGRUBU =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(vStokKartCLEski.Barkod3BirimGrubu) + @",
                                    BARKOD1FIYATGRUBU =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(vStokKartCLEski.Barkod1FiyatGrubu) + @",
                                    BARKOD2FIYATGRUBU =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(vStokKartCLEski.Barkod2FiyatGrubu) + @",
                                    BARKOD3FIYATGRUBU =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(vStokKartCLEski.Barkod3FiyatGrubu) + @",
                                    AKTIFBARKODGRUBU =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(vStokKartCLEski.Barkod1BirimGrubu) + @"
                             WHERE ID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.YeniStokKartId), pType.ServisKontrol.KurumKod);
                }
                catch (OracleException ex)
                {
                    // Another OracleException here returns with the first UPDATE already done
                    // inside the uncompleted scope.
                    vTransaction.Dispose();
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = ex.Message;
                    return aCydaLioStokKoduDegistirmeIslemleriType;
                }                

                // Reached only when both UPDATEs ran without an OracleException.
                vTransaction.Complete();
            }

            return aCydaLioStokKoduDegistirmeIslemleriType;
        }

        /// <summary>
        /// Merges an old card into a new one. Both cards must exist. Then each UPDATE rewrites the
        /// card Id from EskiStokKartId to YeniStokKartId in movement, customer price, order, label,
        /// serial number, branch price and retail group rows. The first OracleException stops the
        /// chain, so later tables are not touched, and returns its message.
        /// </summary>
        public CydaLioStokKoduDegistirmeIslemleriType StokHareketAktar(CydaLioStokKoduDegistirmeIslemleriType pType)
        {
            CydaLioStokKoduDegistirmeIslemleriType aCydaLioStokKoduDegistirmeIslemleriType = new CydaLioStokKoduDegistirmeIslemleriType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Both existence checks run before the scope opens and return fixed texts, not the
            // CI's SonucAciklama. Only the result of the second read is kept, and it is not used
            // after the check.
            StokKartCL vStokKartCL = new StokKartCI().OkuId(pType.EskiStokKartId, pType.ServisKontrol.KurumKod);
            if (!vStokKartCL.KayitVarmi)
            {
                aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = "Eski stok tanımsız(CydaLioStokBirlestirmeSV-KY)";
                return aCydaLioStokKoduDegistirmeIslemleriType;
            }

            vStokKartCL = new StokKartCI().OkuId(pType.YeniStokKartId, pType.ServisKontrol.KurumKod);
            if (!vStokKartCL.KayitVarmi)
            {
                aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = "Yeni stok tanımsız(CydaLioStokBirlestirmeSV-KY)";
                return aCydaLioStokKoduDegistirmeIslemleriType;
            }

            using (TransactionScope vTransaction = new TransactionScope())
            {
                try
                {
                    // Every row with the old Id takes the new one. An old card with no rows in a
                    // table changes nothing there, and the chain goes on.
                    VtIslem.ExecuteNonQuery(@"UPDATE STOK_HAREKET SET 
                                    STOKKARTID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.YeniStokKartId) + @"
                             WHERE STOKKARTID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.EskiStokKartId), pType.ServisKontrol.KurumKod);
                }
                catch (OracleException ex)
                {
                    vTransaction.Dispose();
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = ex.Message;
                    return aCydaLioStokKoduDegistirmeIslemleriType;
                }


                try
                {
                    VtIslem.ExecuteNonQuery(@"UPDATE CARI_STOKFIYAT SET 
                                    STOKKARTID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.YeniStokKartId) + @"
                             WHERE STOKKARTID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.EskiStokKartId), pType.ServisKontrol.KurumKod);
                }
                catch (OracleException ex)
                {
                    vTransaction.Dispose();
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = ex.Message;
                    return aCydaLioStokKoduDegistirmeIslemleriType;
                }


                try
                {
                    VtIslem.ExecuteNonQuery(@"UPDATE SIP_HAREKET SET 
                                    STOKKARTID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.YeniStokKartId) + @"
                             WHERE STOKKARTID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.EskiStokKartId), pType.ServisKontrol.KurumKod);
                }
                catch (OracleException ex)
                {
                    vTransaction.Dispose();
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = ex.Message;
                    return aCydaLioStokKoduDegistirmeIslemleriType;
                }

                try
                {
                    VtIslem.ExecuteNonQuery(@"UPDATE CYDALIO_STOKKARTETIKET SET 
                                    STOKKARTID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.YeniStokKartId) + @"
                             WHERE STOKKARTID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.EskiStokKartId), pType.ServisKontrol.KurumKod);
                }
                catch (OracleException ex)
                {
                    vTransaction.Dispose();
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = ex.Message;
                    return aCydaLioStokKoduDegistirmeIslemleriType;
                }

                try
                {
                    VtIslem.ExecuteNonQuery(@"UPDATE STOK_SERINO SET 
                                    STOKKARTID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.YeniStokKartId) + @"
                             WHERE STOKKARTID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.EskiStokKartId), pType.ServisKontrol.KurumKod);
                }
                catch (OracleException ex)
                {
                    vTransaction.Dispose();
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = ex.Message;
                    return aCydaLioStokKoduDegistirmeIslemleriType;
                }

                try
                {
                    VtIslem.ExecuteNonQuery(@"UPDATE STOK_KARTSUBEFIYAT SET 
                                    STOKKARTID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.YeniStokKartId) + @"
                             WHERE STOKKARTID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.EskiStokKartId), pType.ServisKontrol.KurumKod);
                }
                catch (OracleException ex)
                {
                    vTransaction.Dispose();
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = ex.Message;
                    return aCydaLioStokKoduDegistirmeIslemleriType;
                }


                try
                {
                    // This table links to the card through STOKID, not STOKKARTID, so the same
                    // old-to-new swap is written against that column.
                    VtIslem.ExecuteNonQuery(@"UPDATE STOK_GRUPPERAKENDE SET 
                                    STOKID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.YeniStokKartId) + @"
                             WHERE STOKID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.EskiStokKartId), pType.ServisKontrol.KurumKod);
                }
                catch (OracleException ex)
                {
                    vTransaction.Dispose();
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = ex.Message;
                    return aCydaLioStokKoduDegistirmeIslemleriType;
                }


                try
                {
                    VtIslem.ExecuteNonQuery(@"UPDATE CARI_STOKFIYAT SET 
                                    STOKKARTID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.YeniStokKartId) + @"
                             WHERE STOKKARTID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pType.EskiStokKartId), pType.ServisKontrol.KurumKod);
                }
                catch (OracleException ex)
                {
                    vTransaction.Dispose();
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                    aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = ex.Message;
                    return aCydaLioStokKoduDegistirmeIslemleriType;
                }



                // If cancelling the old card fails, the error is put on the response and the moves
                // above are rolled back with it.
                if (pType.StokHareketIptalEdilsinMi)
                {
                    // The old card is cancelled only when StokHareketIptalEdilsinMi is set, and
                    // only after all the moves above, once its rows in those tables point to the
                    // new card. A non-empty string from Iptal is the error, and the service name
                    // is appended to it.
                    string vDonusStr = new StokKartCI().Iptal(pType.EskiStokKartId, pType.ServisKontrol);
                    if (vDonusStr.Length > 0)
                    {
                        vTransaction.Dispose();
                        aCydaLioStokKoduDegistirmeIslemleriType.IslemSonuc = true;
                        aCydaLioStokKoduDegistirmeIslemleriType.IslemSonucAciklama = vDonusStr + "(CydaLioStokKoduDegistirmeIslemleriSV)";
                        return aCydaLioStokKoduDegistirmeIslemleriType;
                    }
                }

                // Complete is called only when every UPDATE and the optional cancel went through.
                vTransaction.Complete();
            }

            return aCydaLioStokKoduDegistirmeIslemleriType;
        }
    }
}
