/*
 * Serves an Excel stock-import screen. SabitYukleme returns the lookup tables the sheet is checked
 * against: units, warehouse permissions and the two special-code lists, plus the default price
 * groups. BirimKayit, StokGrupBaslikKayit, StokGrupDetayKayit, OzelKod1Kayit and OzelKod2Kayit add
 * the names they are given and return the refreshed table. Kayit validates and saves stock cards,
 * and when movement rows come with them it also writes one opening-balance (Devir) slip with those
 * movements. DovizKurOku returns exchange rates for a date. Each public method first passes the
 * request's ServisKontrol to ServisIstekIslemCI.IstekKontrol, and each writing method ends by
 * disposing its TransactionScope, setting IslemSonuc to true and putting the message in
 * IslemSonucAciklama when a step fails.
 */
using System.Data;
using System.Transactions;
using GalvarexDestek.WS.CIslem;
using Galvarex.Common;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.Lib.Vt;
using CydaLio.Lib.CInterface;
using CydaLio.WS.CIslem;
using Stok.Lib.CLib;
using Stok.WS.CIslem;
using System;
using CydaLio.Lib.CLib;

namespace CydaLio.WS.CydaLioServis
{
    /// <summary>
    /// Keeps no fields, so calls share no state in memory; every helper CI object is created fresh
    /// inside the method that uses it, and only the database links one call to the next.
    /// </summary>
    public class CydaLioStokExcelTransferSV : ICydaLioStokExcelTransferSV
    {
       

        /// <summary>
        /// Adds four tables to rType.Data in this order: units, warehouse permissions, special code
        /// 1 and special code 2. Only the two special-code tables are renamed here (STOKOZELKOD1
        /// and STOKOZELKOD2), so a client must look up the unit and permission tables by the names
        /// their CI classes give them.
        /// </summary>
        public CydaLioStokExcelTransferType SabitYukleme(CydaLioStokExcelTransferType pType)
        {
            CydaLioStokExcelTransferType rType = new CydaLioStokExcelTransferType();

            // The request check runs before any database read, and every method in this class
            // calls it in this same first position.
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            DataTable dtTablo = new CydaLioStokBirimCI().BirimTable(pType.FirmaId, pType.ServisKontrol.KurumKod);
            rType.Data.Tables.Add(dtTablo);

            dtTablo = new CydaLioYetkilerCI().DepoYetkiTable(pType.FirmaId, pType.ServisKontrol.KullaniciId, false, pType.ServisKontrol.KurumKod);
            rType.Data.Tables.Add(dtTablo);

            // The special-code lists are told apart only by the type argument (1 or 2) and by the
            // table name set on the next line, since both come from the same OzelKodTable call.
            dtTablo = new CydaLioStokOzelKodCI().OzelKodTable(pType.FirmaId, 1, pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "STOKOZELKOD1";
            rType.Data.Tables.Add(dtTablo);

            dtTablo = new CydaLioStokOzelKodCI().OzelKodTable(pType.FirmaId, 2, pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "STOKOZELKOD2";
            rType.Data.Tables.Add(dtTablo);

            CydaLioParametreCL cydaLioParametreCL = new CydaLioParametreCL();
            // The default sale and barcode price groups are read from the firm's parameter record
            // that OkuId returns for this firm and institution code.
            cydaLioParametreCL = new CydaLioParametreCI().OkuId(pType.FirmaId, pType.ServisKontrol.KurumKod);

            rType.VarsayilanSatisFiyatGrubu = cydaLioParametreCL.StokVarsayilanSatisFiyatGrubu;
            rType.VarsayilanBarkodFiyatGrubu = cydaLioParametreCL.StokVarsayilanBarkodFiyatGrubu;

            return rType;
        }

        /// <summary>
        /// Runs in two passes. The first pass flags invalid cards and can abort the whole call on a
        /// duplicate barcode before anything is written. The second pass, inside a new transaction,
        /// optionally deletes the firm's cards, lists the flagged cards in the error table and
        /// saves the rest. If movement rows are present it then writes one Devir slip for them.
        /// Flagged cards do not stop the call: they are returned in HATALISTOKKART while the valid
        /// cards are committed.
        /// </summary>
        public CydaLioStokExcelTransferType Kayit(CydaLioStokExcelTransferType pType)
        {
            CydaLioStokExcelTransferType rType = new CydaLioStokExcelTransferType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);


            DataTable dtHataList = new DataTable();
            // The error table comes from the request, so pType.Data must carry a table named
            // HATALISTOKKART. Rows are added to it by position (reference code, name, message), so
            // its first three columns must take those values in that order.
            dtHataList = pType.Data.Tables["HATALISTOKKART"];

            dtHataList.TableName = "HATALISTOKKART";


            // Each failing check below sets the same two fields. Only the last failing check's
            // message is kept: a card with an empty name and Birim1Id 0 ends with "Stok Birim1
            // tanımsız".
            foreach (StokKartCL stokKartCL in pType.StokKartCLibList)
            {
                // The trimmed name must be 1 to 100 characters long. A 100-character name passes,
                // while a 101-character name or an all-space name is flagged.
                if (ObjeDonustur.GalvarexString(stokKartCL.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(stokKartCL.Adi).Trim().Equals("") || ObjeDonustur.GalvarexString(stokKartCL.Adi).Trim().Length > 100)
                {
                    stokKartCL.SetDegisenler(stokKartCL.StokExcelTransferHatali = 1);
                    stokKartCL.SetDegisenler(stokKartCL.StokExcelTransferHataAciklama = "Stok Adı karakter sayısı 0-101 arasında olmalıdır");
                }
                if (stokKartCL.Birim1Id <= 0)
                {
                    stokKartCL.SetDegisenler(stokKartCL.StokExcelTransferHatali = 1);
                    stokKartCL.SetDegisenler(stokKartCL.StokExcelTransferHataAciklama = "Stok Birim1 tanımsız");
                }
                if (stokKartCL.SatisKdvId <= 0)
                {
                    stokKartCL.SetDegisenler(stokKartCL.StokExcelTransferHatali = 1);
                    stokKartCL.SetDegisenler(stokKartCL.StokExcelTransferHataAciklama = "Satış KDV oranı tanımsız");
                }
                if (stokKartCL.AlisKdvId <= 0)
                {
                    stokKartCL.SetDegisenler(stokKartCL.StokExcelTransferHatali = 1);
                    stokKartCL.SetDegisenler(stokKartCL.StokExcelTransferHataAciklama = "Alış KDV oranı tanımsız");
                }

                // The code is converted to long, so a card whose code converts to zero or below is
                // flagged.
                if (ObjeDonustur.GalvarexLong(stokKartCL.Kodu) <= 0)
                {
                    stokKartCL.SetDegisenler(stokKartCL.StokExcelTransferHatali = 1);
                    stokKartCL.SetDegisenler(stokKartCL.StokExcelTransferHataAciklama = "Stok kodu dolu olmalıdır");
                }


                // Only blankness is checked here; the currency text itself is not compared with
                // any list.
                if (ObjeDonustur.GalvarexString(stokKartCL.StokParaCinsi).Trim().Length <= 0)
                {
                    stokKartCL.SetDegisenler(stokKartCL.StokExcelTransferHatali = 1);
                    stokKartCL.SetDegisenler(stokKartCL.StokExcelTransferHataAciklama = "Stok para cinsi dolu olmalıdır");
                }

                // A barcode is taken only by another card that stays: not by the card of this code,
                // which this row updates, and with EskiKayitSil by none, as the firm's cards are
                // deleted below before these are saved.
                long mevcutStokKartId = new StokKartCI().OkuKey(stokKartCL.FirmaId, 1, stokKartCL.Kodu, pType.ServisKontrol.KurumKod).Id;
                // A barcode that is blank or exactly "0" is treated as absent and not checked.
                // Flagged cards are still checked, so one duplicate barcode on any row returns
                // before the transaction opens and no card is written.
                if (ObjeDonustur.GalvarexString(stokKartCL.Barkod1).Trim().Length > 0 && ObjeDonustur.GalvarexString(stokKartCL.Barkod1).Trim() != "0")
                {

                    StokKartCI stokKartCI = new StokKartCI();

                    if (!pType.EskiKayitSil && stokKartCI.StokBarkodVarMi(stokKartCL.FirmaId, mevcutStokKartId, stokKartCL.Barkod1.Trim(), pType.ServisKontrol.KurumKod))
                    {
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = "Barkod1 Alanındaki " + stokKartCL.Barkod1 + " Barkod kodu Daha Önce kullanılmış(CydaLioStokExcelTransferSV-KY)";
                        return rType;
                    }

                }
                // Barkod2 follows the same rule as Barkod1 and is checked against the same card Id
                // found above.
                if (ObjeDonustur.GalvarexString(stokKartCL.Barkod2).Trim().Length > 0 && ObjeDonustur.GalvarexString(stokKartCL.Barkod2).Trim() != "0")
                {

                    StokKartCI stokKartCI = new StokKartCI();

                    if (!pType.EskiKayitSil && stokKartCI.StokBarkodVarMi(stokKartCL.FirmaId, mevcutStokKartId, stokKartCL.Barkod2.Trim(), pType.ServisKontrol.KurumKod))
                    {
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = "Barkod2 Alanındaki " + stokKartCL.Barkod2 + " Barkod kodu Daha Önce kullanılmış(CydaLioStokExcelTransferSV-KY)";
                        return rType;
                    }

                }

                // Barkod3 is checked only when the incoming card has no Id (Id converts to zero or
                // below); cards that arrive with an Id skip this check.
                if (ObjeDonustur.GalvarexLong(stokKartCL.Id) <= 0 && ObjeDonustur.GalvarexString(stokKartCL.Barkod3).Trim().Length > 0 && ObjeDonustur.GalvarexString(stokKartCL.Barkod3).Trim() != "0")
                {
                    StokKartCI stokKartCI = new StokKartCI();

                    if (!pType.EskiKayitSil && stokKartCI.StokBarkodVarMi(stokKartCL.FirmaId, mevcutStokKartId, stokKartCL.Barkod3.Trim(), pType.ServisKontrol.KurumKod))
                    {
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = "Barkod3 Alanındaki " + stokKartCL.Barkod3 + " Barkod kodu Daha Önce kullanılmış(CydaLioStokExcelTransferSV-KY)";
                        return rType;
                    }

                }


            }


            // RequiresNew opens a transaction separate from any ambient one the caller holds, with
            // a ten-minute timeout (TimeSpan of 0 days, 0 hours, 10 minutes, 0 seconds) for the
            // delete, the card saves and the movement writes together.
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew, new TimeSpan(0, 0, 10, 0)))
            {

                if (pType.EskiKayitSil)
                {
                    try
                    {
                        // Deletes every STOK_KART row of the firm. If the database refuses, for
                        // example because other records still use those cards, the exception
                        // message is returned and the scope is disposed without completing.
                        VtIslem.ExecuteScalar("DELETE FROM STOK_KART SK\r\n                                  WHERE SK.FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId), pType.ServisKontrol.KurumKod);
                    }
                    catch (Exception ex)
                    {
                        scope.Dispose();
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = "Eski Stoklar Kullanılmış Silinemez(Mesaj = " + ex.Message + ")(CydaLioStokExcelTransferSV-KY)";
                        return rType;
                    }
                }


                foreach (StokKartCL stokKartCL in pType.StokKartCLibList)
                {
                    // Flagged cards are only copied into the error table; they are never passed to
                    // StokKartCI.Kayit.
                    if (stokKartCL.StokExcelTransferHatali == 1)
                        dtHataList.Rows.Add(stokKartCL.ReferansKodu, stokKartCL.Adi, stokKartCL.StokExcelTransferHataAciklama);
                    else
                    {
                        try
                        {
                            // The card's Id is read again from STOK_KART by firm, KARTCINSI 1 and
                            // code, and is not taken from the request. A row whose code already
                            // exists is therefore saved onto that card, and after the delete above
                            // no earlier card of that code remains to be found.
                            long stokKartId = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar("SELECT ID \r\n                                 FROM STOK_KART\r\n                                 WHERE ID > 0\r\n                                       AND KARTCINSI = 1 \r\n                                       AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(stokKartCL.FirmaId) + " \r\n                                       AND KODU =" + SqlVtIslem.SqlKolonEkle(stokKartCL.Kodu), pType.ServisKontrol.KurumKod));
                            stokKartCL.SetDegisenler(stokKartCL.Id = stokKartId);
                            StokKartCL sonuc = new StokKartCI().Kayit(stokKartCL, pType.ServisKontrol);
                            // A non-empty SonucAciklama from the save marks a failure. Disposing
                            // the scope here also drops the cards saved earlier in this loop, so
                            // the batch is saved whole or not at all.
                            if (sonuc.SonucAciklama.Length > 0)
                            {
                                scope.Dispose();
                                rType.IslemSonuc = true;
                                rType.IslemSonucAciklama = sonuc.SonucAciklama + "(CydaLioStokExcelTransferSV-KY)";
                                return rType;
                            }
                        }
                        catch (Exception ex)
                        {
                            scope.Dispose();
                            rType.IslemSonuc = true;
                            rType.IslemSonucAciklama = ex.Message + "(CydaLioStokExcelTransferSV-KY)";
                            return rType;
                        }
                    }
                }


                // A DataTable can belong to only one DataSet, and dtHataList still belongs to
                // pType.Data. Adding it directly to rType.Data would throw, so a copy is added
                // instead.
                DataTable dtHataListCopy = dtHataList.Copy();

                rType.Data.Tables.Add(dtHataListCopy);


                long hareketStokKartId = 0;
                if (pType.StokHareketCLibList.Count > 0)
                {
                    foreach (StokHareketCL stokHareketCL in pType.StokHareketCLibList)
                    {
                        // Movement rows name their card by code. They are resolved to card Ids
                        // here, after the cards were saved in this same scope, so cards created by
                        // this call are found as well.
                        hareketStokKartId = ObjeDonustur.GalvarexLong(new StokKartCI().OkuKey(pType.FirmaId, 1, stokHareketCL.StokKodu, pType.ServisKontrol.KurumKod).Id);
                        stokHareketCL.SetDegisenler(stokHareketCL.StokKartId = hareketStokKartId);
                    }
                    decimal tutar = 0;
                    foreach (StokHareketCL stokHareketCL in pType.StokHareketCLibList)
                    {
                        // Each line is rounded to two decimals before it is added. Decimal.Round
                        // rounds a midpoint to the even digit: 3 × 0.335 = 1.005 becomes 1.00, and
                        // adding a line of 2 × 1.5 = 3.00 gives a total of 4.00.
                        tutar = tutar + ObjeDonustur.GalvarexDecimal(Decimal.Round(stokHareketCL.Miktar * stokHareketCL.Fiyat, 2));
                    }

                    // The new slip number is the last Devir slip number for this firm, year and
                    // warehouse plus one: a last number of 41 gives 42.
                    long sonDevirFisNo = new StokFisCI().SonFisNo(pType.FirmaId, pType.IslemYili, ObjeDonustur.GalvarexInt(pType.DevirDepoId), new StokIslemTuru().Devir, pType.ServisKontrol.KurumKod);



                    // The slip carries no discount and no VAT, so FisToplam, Tutar, Toplam and
                    // FaturaTutari all hold the same rounded sum. VadeTarihi is set to the slip
                    // date.
                    StokFisCL stokFisCL = new StokFisCL();
                    stokFisCL.SetDegisenler(stokFisCL.Id = 0);
                    stokFisCL.SetDegisenler(stokFisCL.FirmaId = pType.FirmaId);
                    stokFisCL.SetDegisenler(stokFisCL.IslemYili = pType.IslemYili);
                    stokFisCL.SetDegisenler(stokFisCL.DepoId = ObjeDonustur.GalvarexInt(pType.DevirDepoId));
                    stokFisCL.SetDegisenler(stokFisCL.IslemTuru = new StokIslemTuru().Devir);
                    stokFisCL.SetDegisenler(stokFisCL.FisNo = sonDevirFisNo + 1);
                    stokFisCL.SetDegisenler(stokFisCL.FisTarihi = pType.FisTarihi);
                    stokFisCL.SetDegisenler(stokFisCL.VadeTarihi = pType.FisTarihi);
                    stokFisCL.SetDegisenler(stokFisCL.Aciklama = "Devir Excel Transfer");
                    stokFisCL.SetDegisenler(stokFisCL.KdvTuru = 0);
                    stokFisCL.SetDegisenler(stokFisCL.IskTuru = 0);
                    stokFisCL.SetDegisenler(stokFisCL.DetayIskTuru = 0);
                    stokFisCL.SetDegisenler(stokFisCL.IskOran1 = 0);
                    stokFisCL.SetDegisenler(stokFisCL.IskOran2 = 0);
                    stokFisCL.SetDegisenler(stokFisCL.IskDeger = 0);
                    stokFisCL.SetDegisenler(stokFisCL.FisToplam = tutar);
                    stokFisCL.SetDegisenler(stokFisCL.IskToplam = 0);
                    stokFisCL.SetDegisenler(stokFisCL.IskYuvarlama = 0);
                    stokFisCL.SetDegisenler(stokFisCL.Tutar = tutar);
                    stokFisCL.SetDegisenler(stokFisCL.Kdv = 0);
                    stokFisCL.SetDegisenler(stokFisCL.Toplam = tutar);
                    stokFisCL.SetDegisenler(stokFisCL.FaturaTutari = tutar);

                    // The saved slip replaces the local object, so its Id can serve as the header
                    // of the movements written below.
                    stokFisCL = new StokFisCI().Kayit(stokFisCL, pType.ServisKontrol);
                    if (stokFisCL.SonucAciklama.Length > 0)
                    {
                        scope.Dispose();
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = stokFisCL.SonucAciklama;
                        return rType;
                    }


                    // The header ties every movement to the slip just saved and to the Stok
                    // module. All movements are then written in a single StokHareketCI.Kayit call.
                    StokHareketKayitBaslikCL stokHareketKayitBaslikCL = new StokHareketKayitBaslikCL();
                    stokHareketKayitBaslikCL.ModulKodu = TicariModul.Stok;
                    stokHareketKayitBaslikCL.StokFisId = stokFisCL.Id;

                    StokHareketCL sonuc = new StokHareketCI().Kayit(stokHareketKayitBaslikCL, pType.StokHareketCLibList, pType.ServisKontrol);


                    if (sonuc.SonucAciklama.Length > 0)
                    {
                        scope.Dispose();
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = sonuc.SonucAciklama;
                        return rType;
                    }
                }
                // Reached only when the delete, every card save, the slip and the movements all
                // succeeded. IslemSonuc keeps its default here, and the only report of skipped
                // cards is the error table added above.
                scope.Complete();
            }
            return rType;
        }


        /// <summary>
        /// Inserts every name in BirimAdiList as a new unit without looking the name up first. Each
        /// code is MAX(KODU) for the firm plus one, read again before every insert inside the same
        /// transaction: with a current maximum of 6, three names get codes 7, 8 and 9. A blank name
        /// or a failed save drops the whole list.
        /// </summary>
        public CydaLioStokExcelTransferType BirimKayit(CydaLioStokExcelTransferType pType)
        {

            CydaLioStokExcelTransferType rType = new CydaLioStokExcelTransferType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            long siraNo = 0;

            // A default TransactionScope joins any ambient transaction or starts one with the
            // default timeout, unlike the RequiresNew scope used in Kayit.
            using (TransactionScope scope = new TransactionScope())
            {

                foreach (string item in pType.BirimAdiList)
                {

                    CydaLioStokBirimCL cydaLioStokBirimCL = new CydaLioStokBirimCL();

                    if (item.Trim().Length <= 0 || item.Trim().Equals(""))
                    {
                        scope.Dispose();
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = "Birim Adı boş geçilemez(CydaLioStokExcelTransferSV)";
                        return rType;
                    }

                    try
                    {
                        siraNo = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar("SELECT MAX(KODU) FROM CYDALIO_STOKBIRIM WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId), pType.ServisKontrol.KurumKod));
                        siraNo++;
                    }
                    catch (Exception ex)
                    {
                        scope.Dispose();
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = "Birim Kayıt Sırasında Bir Sorun Meydana Geldi!(Mesaj = " + ex.Message + ")(CydaLioStokExcelTransferSV)";
                        return rType;
                    }

                    cydaLioStokBirimCL.SetDegisenler(cydaLioStokBirimCL.FirmaId = pType.FirmaId);
                    cydaLioStokBirimCL.SetDegisenler(cydaLioStokBirimCL.Kodu = siraNo);
                    cydaLioStokBirimCL.SetDegisenler(cydaLioStokBirimCL.Adi = item);

                    // The result keeps only the last unit's save result, because each pass through
                    // the loop overwrites it.
                    rType.StokBirimCLib = new CydaLioStokBirimCI().Kayit(cydaLioStokBirimCL, pType.ServisKontrol);

                    if (rType.StokBirimCLib.SonucAciklama.Length > 0)
                    {
                        scope.Dispose();
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = rType.StokBirimCLib.SonucAciklama + "(CydaLioStokExcelTransferSV)";
                        return rType;
                    }
                }

                // The unit table is read before Complete, inside the scope, so it already lists
                // the units just inserted.
                DataTable dtBirim = new CydaLioStokBirimCI().BirimTable(pType.FirmaId, pType.ServisKontrol.KurumKod);
                rType.Data.Tables.Add(dtBirim);

                scope.Complete();
            }
            return rType;
        }


        /// <summary>
        /// Group headers are the CYDALIO_STOKGRUP rows with PARENTID 0. A name that already exists
        /// as a header for the firm is skipped, and the others get the next header code. The blank
        /// check trims the name, but the lookup and the saved value use it untrimmed, so a name
        /// with extra spaces does not match one stored without them.
        /// </summary>
        public CydaLioStokExcelTransferType StokGrupBaslikKayit(CydaLioStokExcelTransferType pType)
        {

            CydaLioStokExcelTransferType rType = new CydaLioStokExcelTransferType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            int siraNo = 0;

            using (TransactionScope scope = new TransactionScope())
            {

                foreach (string item in pType.StokGrupBaslikList)
                {

                    CydaLioStokGrupCL cydaLioStokGrupCL = new CydaLioStokGrupCL();

                    if (item.Trim().Length <= 0 || item.Trim().Equals(""))
                    {
                        scope.Dispose();
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = "Stok Grup Baslik Adı Boş Geçilemez(CydaLioStokExcelTransferSV)";
                        return rType;
                    }

                    if (ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar("SELECT ID \r\n                                    FROM CYDALIO_STOKGRUP\r\n                                    WHERE ID > 0 \r\n                                    AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + "\r\n                                    AND PARENTID = 0 AND ADI = " + SqlVtIslem.SqlKolonEkle(item), pType.ServisKontrol.KurumKod)) <= 0)
                    {

                        try
                        {
                            // SonGrupKodu is asked with parent 0, so header codes are numbered
                            // among headers only and apart from any header's details.
                            siraNo = ObjeDonustur.GalvarexInt(new CydaLioStokGrupCI().SonGrupKodu(pType.FirmaId, 0, pType.ServisKontrol.KurumKod)) + 1;
                        }
                        catch (Exception ex)
                        {
                            scope.Dispose();
                            rType.IslemSonuc = true;
                            rType.IslemSonucAciklama = "Stok Grup Baslik Kayıt Sırasında Bir Sorun Meydana Geldi!(Mesaj = " + ex.Message + ")(CydaLioStokExcelTransferSV)";
                            return rType;
                        }

                        cydaLioStokGrupCL.SetDegisenler(cydaLioStokGrupCL.Id = 0);
                        cydaLioStokGrupCL.SetDegisenler(cydaLioStokGrupCL.FirmaId = pType.FirmaId);
                        cydaLioStokGrupCL.SetDegisenler(cydaLioStokGrupCL.ParentId = 0);
                        cydaLioStokGrupCL.SetDegisenler(cydaLioStokGrupCL.Kodu = siraNo);
                        cydaLioStokGrupCL.SetDegisenler(cydaLioStokGrupCL.Adi = item);

                        rType.StokGrupBaslikCLib = new CydaLioStokGrupCI().Kayit(cydaLioStokGrupCL, pType.ServisKontrol);

                        if (rType.StokGrupBaslikCLib.SonucAciklama.Length > 0)
                        {
                            scope.Dispose();
                            rType.IslemSonuc = true;
                            rType.IslemSonucAciklama = rType.StokGrupBaslikCLib.SonucAciklama + "(CydaLioStokExcelTransferSV)";
                            return rType;
                        }
                    }
                }
                DataTable dtGrupBaslik = new CydaLioStokGrupCI().GrupBaslikTable(pType.FirmaId, pType.ServisKontrol.KurumKod);
                dtGrupBaslik.TableName = "STOKGRUPBASLIK";
                rType.Data.Tables.Add(dtGrupBaslik);

                scope.Complete();
            }
            return rType;
        }


        /// <summary>
        /// StokGrupDetayList maps a header name to its detail names. Each header must already
        /// exist, which StokGrupBaslikKayit provides; an unknown header aborts the whole call.
        /// Details already under that header are skipped, and new ones are numbered per header.
        /// </summary>
        public CydaLioStokExcelTransferType StokGrupDetayKayit(CydaLioStokExcelTransferType pType)
        {

            CydaLioStokExcelTransferType rType = new CydaLioStokExcelTransferType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            int siraNo = 0;


            System.Collections.Generic.List<long> stokGrupBaslikIdList = new System.Collections.Generic.List<long>();

            using (TransactionScope scope = new TransactionScope())
            {

                foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>> item in pType.StokGrupDetayList)
                {

                    if (item.Key.Trim().Length <= 0 || item.Key.Trim().Equals(""))
                    {
                        scope.Dispose();
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = "Stok Grup Baslik Adı Boş Geçilemez(CydaLioStokExcelTransferSV)";
                        return rType;
                    }

                    // The header is looked up by its trimmed name, while details below are looked
                    // up and saved with the name as given.
                    long grupBaslikId = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar("SELECT ID \r\n                                    FROM CYDALIO_STOKGRUP\r\n                                    WHERE ID > 0 \r\n                                    AND FIRMAID = " + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + "\r\n                                    AND PARENTID = 0 AND ADI = " + SqlVtIslem.SqlKolonEkle(item.Key.Trim()), pType.ServisKontrol.KurumKod));
                    if (grupBaslikId <= 0)
                    {
                        scope.Dispose();
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = "Stok Grup Baslik " + item.Key.Trim() + " Tanımsız!(CydaLioStokExcelTransferSV)";
                        return rType;
                    }

                    // The Id of every header met is collected, so the table returned at the end
                    // covers the details of these headers.
                    stokGrupBaslikIdList.Add(grupBaslikId);


                    foreach (string detayAdi in item.Value)
                    {

                        CydaLioStokGrupCL cydaLioStokGrupCL = new CydaLioStokGrupCL();

                        if (detayAdi.Trim().Length <= 0 || detayAdi.Trim().Equals(""))
                        {
                            scope.Dispose();
                            rType.IslemSonuc = true;
                            rType.IslemSonucAciklama = "Stok Grup Detay Adı Boş Geçilemez(CydaLioStokExcelTransferSV)";
                            return rType;
                        }

                        if (ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar("SELECT ID \r\n                                    FROM CYDALIO_STOKGRUP\r\n                                    WHERE ID > 0 \r\n                                    AND FIRMAID = " + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + "\r\n                                    AND PARENTID = " + SqlVtIslem.SqlKolonEkle(grupBaslikId) + " AND ADI = " + SqlVtIslem.SqlKolonEkle(detayAdi), pType.ServisKontrol.KurumKod)) <= 0)
                        {

                            try
                            {
                                // Detail codes count within one header: a header whose highest
                                // detail code is 3 gives the next detail under it code 4.
                                siraNo = ObjeDonustur.GalvarexInt(new CydaLioStokGrupCI().SonGrupKodu(pType.FirmaId, grupBaslikId, pType.ServisKontrol.KurumKod)) + 1;
                            }
                            catch (Exception ex)
                            {
                                scope.Dispose();
                                rType.IslemSonuc = true;
                                rType.IslemSonucAciklama = "Stok Grup Baslik Kayıt Sırasında Bir Sorun Meydana Geldi!(Mesaj = " + ex.Message + ")(CydaLioStokExcelTransferSV)";
                                return rType;
                            }

                            cydaLioStokGrupCL.SetDegisenler(cydaLioStokGrupCL.Id = 0L);
                            cydaLioStokGrupCL.SetDegisenler(cydaLioStokGrupCL.FirmaId = pType.FirmaId);
                            cydaLioStokGrupCL.SetDegisenler(cydaLioStokGrupCL.ParentId = grupBaslikId);
                            cydaLioStokGrupCL.SetDegisenler(cydaLioStokGrupCL.Kodu = siraNo);
                            cydaLioStokGrupCL.SetDegisenler(cydaLioStokGrupCL.Adi = detayAdi);

                            rType.StokGrupDetayCLib = new CydaLioStokGrupCI().Kayit(cydaLioStokGrupCL, pType.ServisKontrol);

                            if (rType.StokGrupDetayCLib.SonucAciklama.Length > 0)
                            {
                                scope.Dispose();
                                rType.IslemSonuc = true;
                                rType.IslemSonucAciklama = rType.StokGrupDetayCLib.SonucAciklama + "(CydaLioStokExcelTransferSV)";
                                return rType;
                            }
                        }
                    }
                }
                DataTable dtGrupDetay = new CydaLioStokGrupCI().GrupDetayTable(pType.FirmaId, stokGrupBaslikIdList, pType.ServisKontrol.KurumKod);
                dtGrupDetay.TableName = "STOKGRUPDETAY";
                rType.Data.Tables.Add(dtGrupDetay);

                scope.Complete();
            }
            return rType;
        }

        /// <summary>
        /// Adds special code 1 entries (TIP 1) by name. A name already present is skipped, the
        /// others get the next type-1 code, and the refreshed STOKOZELKOD1 table is returned. A
        /// blank name or a failed save drops the whole list.
        /// </summary>
        public CydaLioStokExcelTransferType OzelKod1Kayit(CydaLioStokExcelTransferType pType)
        {

            CydaLioStokExcelTransferType rType = new CydaLioStokExcelTransferType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            int siraNo = 0;

            using (TransactionScope scope = new TransactionScope())
            {

                foreach (string item in pType.OzelKod1AdiList)
                {

                    CydaLioStokOzelKodCL cydaLioStokOzelKodCL = new CydaLioStokOzelKodCL();

                    if (item.Trim().Length <= 0 || item.Trim().Equals(""))
                    {
                        scope.Dispose();
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = "Özel Kod 1 Adı Boş Geçilemez(CydaLioStokExcelTransferSV)";
                        return rType;
                    }


                    // This lookup selects KODU, not ID, so an existing name counts as present only
                    // when its code converts to a value above zero.
                    if (ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar("SELECT KODU \r\n                            FROM CYDALIO_STOKOZELKOD\r\n                            WHERE ID > 0 \r\n                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + "\r\n                                  AND TIP = 1 AND ADI = " + SqlVtIslem.SqlKolonEkle(item), pType.ServisKontrol.KurumKod)) <= 0)
                    {
                        try
                        {
                            // SonOzelKodu is asked for type 1 only, so the codes of the two
                            // special-code lists are numbered apart from each other.
                            siraNo = ObjeDonustur.GalvarexInt(new CydaLioStokOzelKodCI().SonOzelKodu(pType.FirmaId, 1, pType.ServisKontrol.KurumKod)) + 1;
                        }
                        catch (Exception ex)
                        {
                            scope.Dispose();
                            rType.IslemSonuc = true;
                            rType.IslemSonucAciklama = "Özel Kod 1 Kayıt Sırasında Bir Sorun Meydana Geldi!(Mesaj = " + ex.Message + ")(CydaLioStokExcelTransferSV)";
                            return rType;
                        }

                        cydaLioStokOzelKodCL.SetDegisenler(cydaLioStokOzelKodCL.Id = 0L);
                        cydaLioStokOzelKodCL.SetDegisenler(cydaLioStokOzelKodCL.FirmaId = pType.FirmaId);
                        cydaLioStokOzelKodCL.SetDegisenler(cydaLioStokOzelKodCL.Tip = 1);
                        cydaLioStokOzelKodCL.SetDegisenler(cydaLioStokOzelKodCL.Kodu = siraNo);
                        cydaLioStokOzelKodCL.SetDegisenler(cydaLioStokOzelKodCL.Adi = item);

                        // The result keeps the save result of the last inserted name only; a name
                        // skipped as existing does not change it.
                        rType.StokOzelKodCLib = new CydaLioStokOzelKodCI().Kayit(cydaLioStokOzelKodCL, pType.ServisKontrol);

                        if (rType.StokOzelKodCLib.SonucAciklama.Length > 0)
                        {
                            scope.Dispose();
                            rType.IslemSonuc = true;
                            rType.IslemSonucAciklama = rType.StokOzelKodCLib.SonucAciklama + "(CydaLioStokExcelTransferSV)";
                            return rType;
                        }
                    }
                }
                DataTable dtOzelKod = new CydaLioStokOzelKodCI().OzelKodTable(pType.FirmaId, 1, pType.ServisKontrol.KurumKod);
                dtOzelKod.TableName = "STOKOZELKOD1";
                rType.Data.Tables.Add(dtOzelKod);

                scope.Complete();
            }
            return rType;
        }

        /// <summary>
        /// Works like OzelKod1Kayit with type 2 throughout (the lookup, the code numbering and the
        /// saved Tip) and returns the STOKOZELKOD2 table.
        /// </summary>
        public CydaLioStokExcelTransferType OzelKod2Kayit(CydaLioStokExcelTransferType pType)
        {

            CydaLioStokExcelTransferType rType = new CydaLioStokExcelTransferType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            int siraNo = 0;

            using (TransactionScope scope = new TransactionScope())
            {

                foreach (string item in pType.OzelKod2AdiList)
                {

                    CydaLioStokOzelKodCL cydaLioStokOzelKodCL = new CydaLioStokOzelKodCL();

                    if (item.Trim().Length <= 0 || item.Trim().Equals(""))
                    {
                        scope.Dispose();
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = "Özel Kod 2 Adı Boş Geçilemez(CydaLioStokExcelTransferSV)";
                        return rType;
                    }


                    if (ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar("SELECT KODU \r\n                            FROM CYDALIO_STOKOZELKOD\r\n                            WHERE ID > 0 \r\n                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + "\r\n                                  AND TIP = 2 AND ADI = " + SqlVtIslem.SqlKolonEkle(item), pType.ServisKontrol.KurumKod)) <= 0)
                    {
                        try
                        {
                            // Type-2 codes continue from the highest type-2 code, apart from the
                            // type-1 numbering.
                            siraNo = ObjeDonustur.GalvarexInt(new CydaLioStokOzelKodCI().SonOzelKodu(pType.FirmaId, 2, pType.ServisKontrol.KurumKod)) + 1;
                        }
                        catch (Exception ex)
                        {
                            scope.Dispose();
                            rType.IslemSonuc = true;
                            rType.IslemSonucAciklama = "Özel Kod 2 Kayıt Sırasında Bir Sorun Meydana Geldi!(Mesaj = " + ex.Message + ")(CydaLioStokExcelTransferSV)";
                            return rType;
                        }

                        cydaLioStokOzelKodCL.SetDegisenler(cydaLioStokOzelKodCL.Id = 0L);
                        cydaLioStokOzelKodCL.SetDegisenler(cydaLioStokOzelKodCL.FirmaId = pType.FirmaId);
                        cydaLioStokOzelKodCL.SetDegisenler(cydaLioStokOzelKodCL.Tip = 2);
                        cydaLioStokOzelKodCL.SetDegisenler(cydaLioStokOzelKodCL.Kodu = siraNo);
                        cydaLioStokOzelKodCL.SetDegisenler(cydaLioStokOzelKodCL.Adi = item);

                        rType.StokOzelKodCLib = new CydaLioStokOzelKodCI().Kayit(cydaLioStokOzelKodCL, pType.ServisKontrol);

                        if (rType.StokOzelKodCLib.SonucAciklama.Length > 0)
                        {
                            scope.Dispose();
                            rType.IslemSonuc = true;
                            rType.IslemSonucAciklama = rType.StokOzelKodCLib.SonucAciklama + "(CydaLioStokExcelTransferSV)";
                            return rType;
                        }
                    }
                }
                DataTable dtOzelKod = new CydaLioStokOzelKodCI().OzelKodTable(pType.FirmaId, 2, pType.ServisKontrol.KurumKod);
                dtOzelKod.TableName = "STOKOZELKOD2";
                rType.Data.Tables.Add(dtOzelKod);

                scope.Complete();
            }
            return rType;
        }

        /// <summary>
        /// Reads exchange rates for DovizKurTarihi and returns them as a table named DOVIZKUR.
        /// Nothing is written, so no transaction is opened.
        /// </summary>
        public CydaLioStokExcelTransferType DovizKurOku(CydaLioStokExcelTransferType pType)
        {

            CydaLioStokExcelTransferType rType = new CydaLioStokExcelTransferType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            DataTable dtDoviz = new CydaLioTicariDovizKurCI().DovizTable(pType.FirmaId, pType.DovizKurTarihi, pType.ServisKontrol.KurumKod);
            dtDoviz.TableName = "DOVIZKUR";
            rType.Data.Tables.Add(dtDoviz);

            return rType;
        }
    }
}
