/*
 * Serves the spreadsheet invoice import through three operations. SabitYukleme and DovizKurOku
 * each return one lookup table in rType.Data. Kayit saves the invoice rows in two passes. The
 * first pass checks every row and writes nothing. The second pass saves each row in its own
 * transaction: it resolves the customer by title, finds or creates a salesperson account, numbers
 * the invoice and saves it, and, when requested, posts a customer voucher and movement and links
 * them back to the invoice. The first failure returns its message at once, and rows committed
 * before it stay committed.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Data;
using System.Xml.Serialization;
using System.Transactions;
using Lina.Common;
using Galvarex.Common;
using CydaLio.WS.CIslem;
using Oracle.DataAccess.Client;
using CydaLio.Lib.CLib;
using CydaLio.Lib.CInterface;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;
using LinaDestek.Lib.CInterface;
using GalvarexDestek.WS.CIslem;
using Fatura.Lib.CLib;
using Fatura.WS.CIslem;
using Fatura.Lib.CInterface;
using Stok.Lib.CLib;
using Stok.WS.CIslem;
using Stok.Lib.CInterface;
using Cari.Lib.CLib;
using Cari.Lib.CInterface;
using Cari.WS.CIslem;
using Newtonsoft.Json;

namespace CydaLio.WS.CydaLioServis
{
    /// <summary>
    /// WCF service behind the spreadsheet invoice import. Every operation checks the request's
    /// ServisKontrol before doing anything else. Results go back in a fresh
    /// CydaLioFaturaExcelTransferType.
    /// </summary>
    public class CydaLioFaturaExcelTransferSV : ICydaLioFaturaExcelTransferSV
    {
        /// <summary>
        /// Returns the branch permission table for the request's firm and the calling user. The
        /// table keeps whatever name SubeYetkiTable gives it.
        /// </summary>
        public CydaLioFaturaExcelTransferType SabitYukleme(CydaLioFaturaExcelTransferType pType)
        {
            CydaLioFaturaExcelTransferType rType = new CydaLioFaturaExcelTransferType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            DataTable dtYetkiler = new CydaLioYetkilerCI().SubeYetkiTable(pType.FirmaId, pType.ServisKontrol.KullaniciId, pType.ServisKontrol.KurumKod);
            rType.Data.Tables.Add(dtYetkiler);

            return rType;
        }
        /// <summary>
        /// Returns an empty rType when the list is empty. On success IslemSonuc is left untouched
        /// and rType.FtrFisCLib holds the record returned for the last saved row. On failure
        /// IslemSonuc is set to true and IslemSonucAciklama carries a message tagged with this
        /// class name.
        /// </summary>
        public CydaLioFaturaExcelTransferType Kayit(CydaLioFaturaExcelTransferType pType)
        {
            CydaLioFaturaExcelTransferType rType = new CydaLioFaturaExcelTransferType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // These are declared outside the loop, so their values carry over from one row to the
            // next. Each one is reassigned before it is read within a row.
            long nYeniFisNo = 0;
            long nCariId = 0;
            long nCariPlasiyerId = 0;
            long nCariPlasiyerKodu = 0;

            // This validation pass runs over every row before anything is written, so a bad
            // amount, date, branch or operation type rejects the whole import with no row saved.
            // An amount of 0 or below is rejected.
            foreach (FtrFisCL item in pType.FtrFisCLibList)
            {
                if (ObjeDonustur.GalvarexDecimal(item.FaturaTutari) <= 0)
                {
                    rType.IslemSonuc = true;
                    rType.IslemSonucAciklama = "Fatura tutarı boş geçilemez(CydaLioFaturaExcelTransferSV)";
                    return rType;
                }
                // Both the document date and the due date must convert to a date.
                if (ObjeDonustur.GalvarexIsDate(item.EvrakTarihi) == false)
                {
                    rType.IslemSonuc = true;
                    rType.IslemSonucAciklama = "Fatura tarihi oluşmadı (CydaLioFaturaExcelTransferSV)";
                    return rType;
                }
                if (ObjeDonustur.GalvarexIsDate(item.VadeTarihi) == false)
                {
                    rType.IslemSonuc = true;
                    rType.IslemSonucAciklama = "Fatura tarihi oluşmadı (CydaLioFaturaExcelTransferSV)";
                    return rType;
                }
                // Branch and operation type must both be positive. Any positive IslemTuru passes
                // here, even one the posting step below cannot map.
                if (item.SubeId <= 0)
                {
                    rType.IslemSonuc = true;
                    rType.IslemSonucAciklama = "Şube tanımsız (CydaLioFaturaExcelTransferSV)";
                    return rType;
                }
                if (item.IslemTuru <= 0)
                {
                    rType.IslemSonuc = true;
                    rType.IslemSonucAciklama = "İşlem türü tanımsız(CydaLioFaturaExcelTransferSV)";
                    return rType;
                }

            }
            // In this write pass each row gets a new, independent transaction with a ten-minute
            // timeout. Disposing the scope without Complete rolls back only the current row. Rows
            // completed in earlier iterations remain saved.
            foreach (FtrFisCL item in pType.FtrFisCLibList)
            {
                using (TransactionScope _Trans = new TransactionScope(TransactionScopeOption.RequiresNew, new TimeSpan(0, 10, 0)))
                {

                    CariKartCL _CariKartCL = new CariKartCL();

                    FtrFisCL _FtrFisCL = new FtrFisCL();
                    _FtrFisCL = item;

                    // This check runs in the write pass, not the validation pass. A row with a
                    // blank customer title therefore stops the import only after every row before
                    // it has been committed.
                    if (string.IsNullOrWhiteSpace(_FtrFisCL.CariUnvani))
                    {
                        _Trans.Dispose();

                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = "CariUnvanı tanımsız(CydaLioFaturaExcelTransferSV)";
                        return rType;
                    }

                    // The customer is matched by exact title within the request's firm. If several
                    // accounts share a title, the one the database returns is used.
                    nCariId = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(" SELECT NVL(ID,0) FROM CARI_KART WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + " AND UNVANI =" + SqlVtIslem.SqlKolonEkle(_FtrFisCL.CariUnvani), pType.ServisKontrol.KurumKod));
                    // A missing customer, or a stored ID of zero, gives 0 here and the row is
                    // rolled back.
                    if (nCariId == 0)
                    {
                        _Trans.Dispose();

                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = "CariKart tanımsız(CydaLioFaturaExcelTransferSV)";
                        return rType;
                    }

                    new CariKartCI().OkuId(nCariId, pType.ServisKontrol.KurumKod);
                    // The assignment inside the call sets the property, and the call receives the
                    // assigned value. The same pattern is used for every field set below.
                    _FtrFisCL.SetDegisenler(_FtrFisCL.CariKartId = nCariId);

                    // The salesperson is optional. When a name is given, it is looked up among
                    // KARTCINSI 2 accounts of the firm by exact title.
                    if (!string.IsNullOrWhiteSpace(_FtrFisCL.CariPlasiyerAdi))
                    {
                        nCariPlasiyerId = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(" SELECT NVL(ID,0) FROM CARI_KART WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + " AND KARTCINSI = 2 AND UNVANI =" + SqlVtIslem.SqlKolonEkle(_FtrFisCL.CariPlasiyerAdi), pType.ServisKontrol.KurumKod));
                        if (nCariPlasiyerId == 0)
                        {
                            // When no match exists, a new kind-2 account is created with the code
                            // SonCariKodu returns, the given name as title, CariTuru 3 and active
                            // status. Its new ID is then used.
                            nCariPlasiyerKodu = new CariKartCI().SonCariKodu(pType.FirmaId, 2, pType.ServisKontrol.KurumKod);
                            CariKartCL nCariPlasiyerCL = new CariKartCL();

                            nCariPlasiyerCL.Kodu = nCariPlasiyerKodu;
                            nCariPlasiyerCL.FirmaId = pType.FirmaId;
                            nCariPlasiyerCL.Unvani = _FtrFisCL.CariPlasiyerAdi;
                            nCariPlasiyerCL.KartCinsi = 2;
                            nCariPlasiyerCL.CariTuru = 3;
                            nCariPlasiyerCL.PasifMi = 0;
                            nCariPlasiyerCL = new CariKartCI().Kayit(nCariPlasiyerCL, pType.ServisKontrol);
                            // Each Kayit call in this method reports failure through a non-empty
                            // SonucAciklama rather than an exception.
                            if (nCariPlasiyerCL.SonucAciklama.Length > 0)
                            {
                                _Trans.Dispose();
                                rType.IslemSonuc = true;
                                rType.IslemSonucAciklama = nCariPlasiyerCL.SonucAciklama + "(CydaLioFaturaExcelTransferSV-KY)";
                                return rType;
                            }
                            nCariPlasiyerId = nCariPlasiyerCL.Id;
                        }
                        _FtrFisCL.SetDegisenler(_FtrFisCL.CariKartPlasiyerId = nCariPlasiyerId);
                    }

                    // Rows without a number get the highest FISNO plus one. For example, a maximum
                    // of 120 gives 121. The filter is the row's own IslemTuru. Each row commits
                    // before the next one reads the maximum, so rows in one import get consecutive
                    // numbers.
                    if (_FtrFisCL.FisNo <= 0)
                    {
                        nYeniFisNo = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(" SELECT NVL(MAX(FISNO),0) FROM FTR_FIS WHERE ISLEMTURU =" + SqlVtIslem.SqlKolonEkle(_FtrFisCL.IslemTuru), pType.ServisKontrol.KurumKod));
                        _FtrFisCL.SetDegisenler(_FtrFisCL.FisNo = (nYeniFisNo + 1));
                    }

                    // The saved record replaces rType.FtrFisCLib on every row. The posting step
                    // below reads the ID, series, number, dates, amount and any existing voucher
                    // and movement IDs from this returned record.
                    rType.FtrFisCLib = new FtrFisCI().Kayit(_FtrFisCL, pType.ServisKontrol);
                    if (rType.FtrFisCLib.SonucAciklama.Length > 0)
                    {
                        _Trans.Dispose();
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = rType.FtrFisCLib.SonucAciklama + "(CydaLioFaturaExcelTransferSV-KY)";
                        return rType;
                    }

                    // CariIslem is a request-level flag, so posting either applies to every row or
                    // to none.
                    if (pType.CariIslem == 1)
                    {
                        string sBelgeNo = ObjeDonustur.GalvarexString(rType.FtrFisCLib.EvrakSeri) + "-" + ObjeDonustur.GalvarexString(rType.FtrFisCLib.EvrakNo);
                        string sKayitTuru = "";
                        int nKayitTuru = 0;

                        // IslemTuru 53 maps to FtrAlisDevir with side A, 54 to FtrSatisDevir with
                        // side B, and 75 to FtrGiderDevir with side A. Any other value leaves
                        // nKayitTuru at 0, and the row is rolled back after the earlier rows have
                        // committed.
                        if (rType.FtrFisCLib.IslemTuru == 53)
                        {
                            nKayitTuru = new CariIslemTuru().FtrAlisDevir;
                            sKayitTuru = "A";
                        }
                        if (rType.FtrFisCLib.IslemTuru == 54)
                        {
                            nKayitTuru = new CariIslemTuru().FtrSatisDevir;
                            sKayitTuru = "B";
                        }
                        if (rType.FtrFisCLib.IslemTuru == 75)
                        {
                            nKayitTuru = new CariIslemTuru().FtrGiderDevir;
                            sKayitTuru = "A";
                        }

                        if (nKayitTuru == 0)
                        {
                            _Trans.Dispose();
                            rType.IslemSonuc = true;
                            rType.IslemSonucAciklama = "Cari kayıt türü oluşmadı(CydaLioFaturaExcelTransferSV-KY)";
                            return rType;
                        }


                        // When the saved invoice already points at a voucher, that voucher must
                        // exist and match the invoice's firm, year and the mapped kind. Any
                        // mismatch rolls the row back and asks the user to cancel and re-enter it.
                        long nCariFisId = rType.FtrFisCLib.CariFisId;
                        if (nCariFisId > 0)
                        {
                            CariFisCL _CariFisCLCek = new CariFisCI().OkuId(nCariFisId, pType.ServisKontrol.KurumKod);
                            if (_CariFisCLCek.KayitVarmi == false)
                            {
                                _Trans.Dispose();
                                rType.IslemSonuc = true;
                                rType.IslemSonucAciklama = "Cari fişi tanımsız(CydaLioFaturaExcelTransferSV-KY)";
                                return rType;
                            }
                            bool bCariFisFarkli = false;
                            if (rType.FtrFisCLib.FirmaId != _CariFisCLCek.FirmaId)
                                bCariFisFarkli = true;
                            if (rType.FtrFisCLib.IslemYili != _CariFisCLCek.IslemYili)
                                bCariFisFarkli = true;
                            if (nKayitTuru != _CariFisCLCek.IslemTuru)
                                bCariFisFarkli = true;
                            if (bCariFisFarkli == true)
                            {
                                _Trans.Dispose();
                                rType.IslemSonuc = true;
                                rType.IslemSonucAciklama = "Fatura cari geçersiz. Fişi iptal edip tekrar giriniz(CydaLioFaturaExcelTransferSV-KY)";
                                return rType;
                            }
                        }


                        // A matching existing voucher keeps its number; only its date and
                        // description are refreshed from the invoice.
                        if (nCariFisId > 0)
                        {
                            try
                            {
                                VtIslem.ExecuteNonQuery(" UPDATE CARI_FIS SET" +
                                                    " FISTARIHI =" + SqlVtIslem.SqlKolonEkle(rType.FtrFisCLib.FisTarihi) + "," +
                                                    " ACIKLAMA =" + SqlVtIslem.SqlKolonEkle(rType.FtrFisCLib.Aciklama) +
                                             " WHERE ID =" + SqlVtIslem.SqlKolonEkle(nCariFisId), pType.ServisKontrol.KurumKod);
                            }
                            catch (Exception ex)
                            {
                                // A database error is returned as its message text, and the row's
                                // transaction is rolled back.
                                _Trans.Dispose();
                                rType.IslemSonuc = true;
                                rType.IslemSonucAciklama = ex.Message + "(CydaLioFaturaExcelTransferSV-KY)";
                                return rType;
                            }
                        }
                        // Otherwise a new voucher is created under the next number for firm, year
                        // and kind. If SonFisNo returns 45, the voucher gets 46.
                        if (nCariFisId <= 0)
                        {
                            CariFisCL _CariFis = new CariFisCL();

                            long nCariFisNo = new CariFisCI().SonFisNo(rType.FtrFisCLib.FirmaId, rType.FtrFisCLib.IslemYili, nKayitTuru, pType.ServisKontrol.KurumKod) + 1;

                            _CariFis.SetDegisenler(_CariFis.Id = 0);
                            _CariFis.SetDegisenler(_CariFis.FirmaId = rType.FtrFisCLib.FirmaId);
                            _CariFis.SetDegisenler(_CariFis.IslemYili = rType.FtrFisCLib.IslemYili);
                            _CariFis.SetDegisenler(_CariFis.IslemTuru = nKayitTuru);
                            _CariFis.SetDegisenler(_CariFis.FisNo = nCariFisNo);
                            _CariFis.SetDegisenler(_CariFis.FisTarihi = rType.FtrFisCLib.FisTarihi);
                            _CariFis.SetDegisenler(_CariFis.Aciklama = rType.FtrFisCLib.Aciklama);
                            _CariFis.SetDegisenler(_CariFis.ParaCinsi = rType.FtrFisCLib.ParaCinsi);
                            _CariFis.SetDegisenler(_CariFis.DovizKuru = rType.FtrFisCLib.DovizKuru);

                            _CariFis = new CariFisCI().Kayit(_CariFis, pType.ServisKontrol);
                            if (_CariFis.SonucAciklama.Length > 0)
                            {
                                _Trans.Dispose();
                                rType.IslemSonuc = true;
                                rType.IslemSonucAciklama = _CariFis.SonucAciklama + "(CydaLioFaturaExcelTransferSV-KY)";
                                return rType;
                            }
                            nCariFisId = _CariFis.Id;
                        }

                        //cari
                        long nCariKartId = rType.FtrFisCLib.CariKartId;
                        // A positive CariHareketId selects the update branch below; zero or less
                        // creates a new movement.
                        long nCariHareketId = rType.FtrFisCLib.CariHareketId;

                        // The invoice's FisTarihi is used as both the transaction date and the due
                        // date of the movement.
                        DateTime? dIslemTarihi = rType.FtrFisCLib.FisTarihi;

                        decimal nBorc = 0;
                        decimal nAlacak = 0;
                        decimal nDovizBorc = 0;
                        decimal nDovizAlacak = 0;
                        // The two currencies and the two rates come from the request row, while
                        // the amount comes from the saved record. ParaCinsi and DovizKuru belong
                        // to the invoice; CariParaCinsi and CariDovizKuru belong to the account.
                        string sDovizCinsi = item.ParaCinsi;
                        string sHareketDovizCinsi = item.CariParaCinsi;
                        decimal nDovizKuru = item.DovizKuru;
                        decimal nHareketDovizKuru = item.CariDovizKuru;
                        decimal nDovizTutari = 0;

                        decimal nTutar = ObjeDonustur.GalvarexDecimal(rType.FtrFisCLib.FaturaTutari);

                        // Side B fills only the debit columns and side A only the credit columns;
                        // the other side stays zero. Five currency cases are handled by comparing
                        // both codes with "TL".
                        if (sKayitTuru == "B")
                        {
                            if (sDovizCinsi != "TL" && sHareketDovizCinsi != "TL" && sDovizCinsi != sHareketDovizCinsi)
                            {
                                // Both currencies are foreign and they differ, so the amount is
                                // converted into the account currency through the two rates. For
                                // example, an invoice rate of 30, an account rate of 33 and an
                                // amount of 110 give 100 foreign, and 3300 local after rounding.
                                // Only the local amount is rounded.
                                decimal nTutarR = (nDovizKuru / nHareketDovizKuru) * nTutar;
                                nDovizTutari = nTutarR;
                                nDovizBorc = nTutarR;
                                nBorc = nTutarR * nHareketDovizKuru;
                                nBorc = LinaCommon.LinaSayiYuvarla(nBorc, YuvarlamaSekli.Aritmetik, 2);
                            }
                            else if (sDovizCinsi != "TL" && sHareketDovizCinsi != "TL" && sDovizCinsi == sHareketDovizCinsi)
                            {
                                // Both currencies are the same foreign currency, so the amount is
                                // already in the account currency. For example, 100 at an account
                                // rate of 33 gives 3300 local.
                                nDovizBorc = nTutar;
                                nDovizTutari = nTutar;
                                nBorc = nTutar * nHareketDovizKuru;
                                nBorc = LinaCommon.LinaSayiYuvarla(nBorc, YuvarlamaSekli.Aritmetik, 2);
                            }
                            else if (sDovizCinsi == "TL" && sHareketDovizCinsi != "TL")
                            {
                                nBorc = nTutar;
                                // A local invoice is posted to a foreign-currency account. For
                                // example, 3300 at an account rate of 33 gives 100.00 foreign. An
                                // account rate of zero throws here.
                                nDovizBorc = LinaCommon.LinaSayiYuvarla(nTutar / nHareketDovizKuru, YuvarlamaSekli.Aritmetik, 2);
                                nDovizTutari = nDovizBorc;
                            }
                            else if (sDovizCinsi == "TL" && sHareketDovizCinsi == "TL")
                            {
                                // When both currencies are local, the amount is posted as it is,
                                // whatever account rate the row carries, and no foreign amount is
                                // set.
                                nBorc = nTutar;
                                nBorc = LinaCommon.LinaSayiYuvarla(nBorc, YuvarlamaSekli.Aritmetik, 2);
                            }
                            else if (sDovizCinsi != "TL" && sHareketDovizCinsi == "TL")
                            {
                                // A foreign invoice is posted to a local account. The local amount
                                // is the amount times the invoice rate, so 100 at 30 gives 3000,
                                // and the foreign columns stay zero.
                                nBorc = nTutar * nDovizKuru;
                                nBorc = LinaCommon.LinaSayiYuvarla(nBorc, YuvarlamaSekli.Aritmetik, 2);
                            }
                        }

                        // This block mirrors the side B cases with the same arithmetic, writing to
                        // the credit and foreign-credit columns instead.
                        if (sKayitTuru == "A")
                        {
                            if (sDovizCinsi != "TL" && sHareketDovizCinsi != "TL" && sDovizCinsi != sHareketDovizCinsi)
                            {
                                decimal nTutarR = (nDovizKuru / nHareketDovizKuru) * nTutar;
                                nDovizTutari = nTutarR;
                                nDovizAlacak = nTutarR;
                                nAlacak = nTutarR * nHareketDovizKuru;
                                nAlacak = LinaCommon.LinaSayiYuvarla(nAlacak, YuvarlamaSekli.Aritmetik, 2);
                            }
                            else if (sDovizCinsi != "TL" && sHareketDovizCinsi != "TL" && sDovizCinsi == sHareketDovizCinsi)
                            {
                                nDovizAlacak = nTutar;
                                nDovizTutari = nTutar;
                                nAlacak = nTutar * nHareketDovizKuru;
                                nAlacak = LinaCommon.LinaSayiYuvarla(nAlacak, YuvarlamaSekli.Aritmetik, 2);
                            }
                            else if (sDovizCinsi == "TL" && sHareketDovizCinsi != "TL")
                            {
                                nAlacak = nTutar;
                                nDovizAlacak = (LinaCommon.LinaSayiYuvarla(nTutar / nHareketDovizKuru, YuvarlamaSekli.Aritmetik, 2));
                                nDovizTutari = nDovizAlacak;
                            }
                            else if (sDovizCinsi == "TL" && sHareketDovizCinsi == "TL")
                            {
                                nAlacak = nTutar;
                                nAlacak = LinaCommon.LinaSayiYuvarla(nAlacak, YuvarlamaSekli.Aritmetik, 2);
                            }
                            else if (sDovizCinsi != "TL" && sHareketDovizCinsi == "TL")
                            {
                                nAlacak = nTutar * nDovizKuru;
                                nAlacak = LinaCommon.LinaSayiYuvarla(nAlacak, YuvarlamaSekli.Aritmetik, 2);
                            }
                        }
                        string sAciklama = rType.FtrFisCLib.Aciklama;
                        // An existing movement is rewritten in place with the newly computed
                        // values. It is stored in the account's currency and rate, and BELGENO is
                        // the series and number joined by a hyphen.
                        if (nCariHareketId > 0) //Güncelleme
                        {
                            try
                            {
                                VtIslem.ExecuteNonQuery(" UPDATE CARI_HAREKET SET" +
                                                    " CARIKARTID =" + SqlVtIslem.SqlKolonEkle(nCariKartId) + "," +
                                                    " ISLEMTARIHI =" + SqlVtIslem.SqlKolonEkle(dIslemTarihi) + "," +
                                                    " VADETARIHI =" + SqlVtIslem.SqlKolonEkle(dIslemTarihi) + "," +
                                                    " BELGENO =" + SqlVtIslem.SqlKolonEkle(sBelgeNo) + "," +
                                    " BORC =" + SqlVtIslem.SqlKolonEkle(nBorc) + "," +
                                    " ALACAK =" + SqlVtIslem.SqlKolonEkle(nAlacak) + "," +
                                    " DOVIZBORC =" + SqlVtIslem.SqlKolonEkle(nDovizBorc) + "," +
                                    " DOVIZALACAK =" + SqlVtIslem.SqlKolonEkle(nDovizAlacak) + "," +
                                    " PARACINSI =" + SqlVtIslem.SqlKolonEkle(sHareketDovizCinsi) + "," +
                                    " DKURU =" + SqlVtIslem.SqlKolonEkle(nHareketDovizKuru) + "," +
                                    " DTUTAR =" + SqlVtIslem.SqlKolonEkle(nDovizTutari) + "," +
                                    " ACIKLAMA =" + SqlVtIslem.SqlKolonEkle(sAciklama) +
                                             " WHERE ID =" + SqlVtIslem.SqlKolonEkle(nCariHareketId), pType.ServisKontrol.KurumKod);
                            }
                            catch (Exception ex)
                            {
                                _Trans.Dispose();
                                rType.IslemSonuc = true;
                                rType.IslemSonucAciklama = ex.Message + "(CydaLioFaturaExcelTransferSV-KY)";
                                return rType;
                            }
                        }
                        // A new movement is saved as a one-element list under the voucher chosen
                        // above. The returned record supplies its new ID.
                        if (nCariHareketId <= 0) //Yeni ekleme
                        {
                            CariHareketCL _CariHareket = new CariHareketCL();
                            List<CariHareketCL> _ListCariHareket = new List<CariHareketCL>();

                            _CariHareket.SetDegisenler(_CariHareket.Id = 0);
                            _CariHareket.SetDegisenler(_CariHareket.IslemTarihi = ObjeDonustur.GalvarexDate(dIslemTarihi));
                            _CariHareket.SetDegisenler(_CariHareket.CariKartId = nCariKartId);
                            _CariHareket.SetDegisenler(_CariHareket.VadeTarihi = ObjeDonustur.GalvarexDate(dIslemTarihi));
                            _CariHareket.SetDegisenler(_CariHareket.Aciklama = ObjeDonustur.GalvarexString(sAciklama));
                            _CariHareket.SetDegisenler(_CariHareket.BelgeNo = ObjeDonustur.GalvarexString(sBelgeNo));
                            _CariHareket.SetDegisenler(_CariHareket.Borc = ObjeDonustur.GalvarexDecimal(nBorc));
                            _CariHareket.SetDegisenler(_CariHareket.Alacak = ObjeDonustur.GalvarexDecimal(nAlacak));
                            _CariHareket.SetDegisenler(_CariHareket.DovizBorc = ObjeDonustur.GalvarexDecimal(nDovizBorc));
                            _CariHareket.SetDegisenler(_CariHareket.DovizAlacak = ObjeDonustur.GalvarexDecimal(nDovizAlacak));
                            _CariHareket.SetDegisenler(_CariHareket.ParaCinsi = ObjeDonustur.GalvarexString(sHareketDovizCinsi));
                            _CariHareket.SetDegisenler(_CariHareket.DKuru = ObjeDonustur.GalvarexDecimal(nHareketDovizKuru));
                            _CariHareket.SetDegisenler(_CariHareket.DTutar = ObjeDonustur.GalvarexDecimal(nDovizTutari));
                            _ListCariHareket.Add(_CariHareket);

                            _CariHareket = new CariHareketCI().Kayit(nCariFisId, _ListCariHareket, pType.ServisKontrol, true);
                            if (_CariHareket.SonucAciklama.Length > 0)
                            {
                                _Trans.Dispose();
                                rType.IslemSonuc = true;
                                rType.IslemSonucAciklama = _CariHareket.SonucAciklama + "(CydaLioFaturaExcelTransferSV-KY)";
                                return rType;
                            }
                            nCariHareketId = _CariHareket.Id;
                        }
                        try
                        {

                            // This writes the voucher and movement IDs onto the invoice row. If it
                            // fails, the voucher and movement written in this transaction are
                            // rolled back with the invoice.
                            VtIslem.ExecuteNonQuery(" UPDATE FTR_FIS SET" +
                                                " CARIFISID =" + SqlVtIslem.SqlKolonEkle(nCariFisId) + "," +
                                                " CARIHAREKETID =" + SqlVtIslem.SqlKolonEkle(nCariHareketId) +
                                         " WHERE ID =" + SqlVtIslem.SqlKolonEkle(rType.FtrFisCLib.Id), pType.ServisKontrol.KurumKod);
                        }
                        catch (Exception ex)
                        {
                            _Trans.Dispose();
                            rType.IslemSonuc = true;
                            rType.IslemSonucAciklama = ex.Message + "(CydaLioFaturaExcelTransferSV-KY)";
                            return rType;
                        }
                    }

                    // Complete is reached only when every step for the row has succeeded. Rows
                    // with CariIslem other than 1 commit right after the invoice save.
                    _Trans.Complete();
                }
            }

            return rType;
        }
        /// <summary>
        /// Returns the firm's exchange rates for DovizKurTarihi as a table named DOVIZKUR, so a
        /// caller can find it in rType.Data by that name.
        /// </summary>
        public CydaLioFaturaExcelTransferType DovizKurOku(CydaLioFaturaExcelTransferType pType)
        {
            CydaLioFaturaExcelTransferType rType = new CydaLioFaturaExcelTransferType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            DataTable dtDovizKur = new CydaLioTicariDovizKurCI().DovizTable(pType.FirmaId, pType.DovizKurTarihi, pType.ServisKontrol.KurumKod);
            dtDovizKur.TableName = "DOVIZKUR";
            rType.Data.Tables.Add(dtDovizKur);

            return rType;
        }
    }
}
