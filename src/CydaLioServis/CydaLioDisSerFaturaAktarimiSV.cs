/*
 * Moves invoices staged in the LDS_FTRFIS and LDS_FTRHAREKET tables into invoice, stock, VAT and
 * current-account records, and reports which staged invoices are still waiting. SabitYukleme and
 * Liste only read: both check the request through ServisIstekIslemCI and return ListeTable's
 * pending list, and SabitYukleme adds the service-user table first. Kayit handles each staged id
 * in turn inside one TransactionScope. For each id it saves the invoice header, builds stock
 * movements and a per-rate VAT summary from the lines, writes FTR_KDV, opens an account slip and
 * movement, and links the staged row to the new invoice. Every failure sets a message and returns
 * before Complete, and the refreshed pending list goes back in the result's DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Transactions;
using Oracle.DataAccess.Client;

using Lina.Common;
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.WS.CIslem;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;

using Fatura.Lib.CLib;
using Fatura.WS.CIslem;

using Stok.Lib.CLib;
using Stok.WS.CIslem;

using Cari.Lib.CLib;
using Cari.WS.CIslem;

using CydaLio.WS.CIslem;

namespace CydaLio.WS.CydaLioServis
{
    /// <summary>
    /// Holds no fields, so calls share no state; each method builds a new result object and fills
    /// its Data tables.
    /// </summary>
    public class CydaLioDisSerFaturaAktarimiSV : ICydaLioDisSerFaturaAktarimiSV
    {
        /// <summary>
        /// Returns two tables in a fixed order: first the service users for the request's firm and
        /// institution code, then the pending staged-invoice list named LDSFTRLISTE. IstekKontrol
        /// runs before either read, so a rejected request reads nothing.
        /// </summary>
        public CydaLioDisSerFaturaAktarimiType SabitYukleme(CydaLioDisSerFaturaAktarimiType pType)
        {
            CydaLioDisSerFaturaAktarimiType sonuc = new CydaLioDisSerFaturaAktarimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            //--DISSERKULLANICI
            DataTable tablo = new CydaLioDisSerKullaniciCI().KullaniciTable(pType.FirmaId, pType.ServisKontrol.KurumKod);
            sonuc.Data.Tables.Add(tablo);

            //--LISTE
            tablo = this.ListeTable(pType.ServisKontrol.KurumKod);
            sonuc.Data.Tables.Add(tablo);

            return sonuc;
        }
        /// <summary>
        /// Returns only the pending staged-invoice list from ListeTable, after the same request
        /// check that SabitYukleme does.
        /// </summary>
        public CydaLioDisSerFaturaAktarimiType Liste(CydaLioDisSerFaturaAktarimiType pType)
        {
            CydaLioDisSerFaturaAktarimiType sonuc = new CydaLioDisSerFaturaAktarimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            DataTable tablo = this.ListeTable(pType.ServisKontrol.KurumKod);
            sonuc.Data.Tables.Add(tablo);
            return sonuc;
        }
        /// <summary>
        /// Transfers every staged invoice id in pType.LdsFtrFisIdList, using FirmaId, IslemYili and
        /// KullaniciKodu from the request. On any lookup or save failure it sets IslemSonuc to true
        /// with a message and returns at once. On success IslemSonuc keeps the value the new result
        /// object starts with, and Data holds the refreshed LDSFTRLISTE. With an empty id list the
        /// loop body never runs, the scope completes with nothing written, and the result carries
        /// no tables.
        /// </summary>
        public CydaLioDisSerFaturaAktarimiType Kayit(CydaLioDisSerFaturaAktarimiType pType)
        {
            CydaLioDisSerFaturaAktarimiType sonuc = new CydaLioDisSerFaturaAktarimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            string kurumKod = pType.ServisKontrol.KurumKod;
            long ftrFisNo = 0;
            long cariKartId = 0;

            decimal e = 0;
            decimal k = 0;
            decimal t = 0;

            // kdvDt is the VAT summary for one invoice: one row per VAT id, with the amount, VAT
            // and total also split into stock-product, service and fixed-asset columns. The
            // TL-prefixed columns hold values converted with the header's DKURU. amKutuKdvOranDt
            // is read in the line loop as a table of ID and ORAN rows.
            DataTable kdvDt = new DataTable();
            DataTable amKutuKdvOranDt = new DataTable();

            kdvDt.Columns.Add("KDVID", typeof(long));
            kdvDt.Columns.Add("KDVORANI", typeof(decimal));
            kdvDt.Columns.Add("TUTAR", typeof(decimal));
            kdvDt.Columns.Add("KDV", typeof(decimal));
            kdvDt.Columns.Add("TOPLAM", typeof(decimal));
            kdvDt.Columns.Add("TLTUTAR", typeof(decimal));
            kdvDt.Columns.Add("TLKDV", typeof(decimal));
            kdvDt.Columns.Add("TLTOPLAM", typeof(decimal));
            kdvDt.Columns.Add("STOKURUNTUTAR", typeof(decimal));
            kdvDt.Columns.Add("STOKURUNKDV", typeof(decimal));
            kdvDt.Columns.Add("STOKURUNTOPLAM", typeof(decimal));
            kdvDt.Columns.Add("HIZMETTUTAR", typeof(decimal));
            kdvDt.Columns.Add("HIZMETKDV", typeof(decimal));
            kdvDt.Columns.Add("HIZMETTOPLAM", typeof(decimal));
            kdvDt.Columns.Add("SABITKIYMETTUTAR", typeof(decimal));
            kdvDt.Columns.Add("SABITKIYMETKDV", typeof(decimal));
            kdvDt.Columns.Add("SABITKIYMETTOPLAM", typeof(decimal));

            // One scope covers the whole id list. Every early return leaves it without calling
            // Complete, and that includes invoices already handled for earlier ids in the same
            // request.
            using (TransactionScope tran = new TransactionScope())
            {
                // The service user is found once per request from the firm, the user code and the
                // institution code. Its VarsayilanSubeId becomes the header branch and its
                // VarsayilanDepoId becomes both the header depot and every stock movement's depot.
                long disserKullaniciId = ObjeDonustur.GalvarexLong(new CydaLioDisSerKullaniciCI().OkuKeyIdReturn(pType.FirmaId, pType.KullaniciKodu, kurumKod));
                CydaLioDisSerKullaniciCL disSerKull = new CydaLioDisSerKullaniciCI().OkuId(disserKullaniciId, kurumKod);

                // Each staged invoice is processed completely, from header to the LDS_FTRFIS
                // update, before the next id starts.
                foreach (long ldsFtrFisId in pType.LdsFtrFisIdList)
                {
                    // Clears the VAT summary so totals from the previous invoice in the list are
                    // not added into this one.
                    kdvDt.Rows.Clear();
                    // Everything below reads Rows[0] of this result, so each id must match a
                    // staged row. With no matching row the indexer throws instead of returning a
                    // message.
                    DataTable ldsFtrFisDt = VtIslem.ExecuteReader(@"SELECT * FROM LDS_FTRFIS WHERE ID = " + SqlVtIslem.SqlKolonEkle(ldsFtrFisId), kurumKod);

                    // The next document number is the last number for this firm, year, branch (the
                    // user's default branch, which the header takes) and ISLEMTURU plus 1. For
                    // example, if the last is 41, the new one is 42. Numbers taken earlier in the
                    // same request are inside the same transaction, so the next invoice sees them.
                    ftrFisNo = new FtrFisCI().SonFisNo(pType.FirmaId, pType.IslemYili, disSerKull.VarsayilanSubeId, Galvarex.Common.ObjeDonustur.GalvarexInt(ldsFtrFisDt.Rows[0]["ISLEMTURU"]), kurumKod) + 1;
                    // The customer card is matched by the staged CARIKODU against REFERANSKODU,
                    // limited to KARTCINSI 1 and the request's firm.
                    cariKartId = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(
                        @"SELECT ID 
                             FROM CARI_KART
                             WHERE KARTCINSI = 1 
                                   AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + @"
                                   AND REFERANSKODU =" + SqlVtIslem.SqlKolonEkle(Galvarex.Common.ObjeDonustur.GalvarexString(ldsFtrFisDt.Rows[0]["CARIKODU"])), kurumKod));

                    // Any id of zero or less counts as no card, and the message echoes the staged
                    // code so the caller can see which customer is missing.
                    if (cariKartId <= 0)
                    {
                        // Disposing the scope here ends it without Complete; the using block's own
                        // Dispose then runs again as the method returns.
                        tran.Dispose();
                        sonuc.IslemSonuc = true;
                        sonuc.IslemSonucAciklama = "CariKart Tanımsız Kodu=(" + Galvarex.Common.ObjeDonustur.GalvarexString(ldsFtrFisDt.Rows[0]["CARIKODU"]) + ")";
                        return sonuc;
                    }

                    #region Fatura Başlığı Kayıt
                    FtrFisCL fis;
                    fis = new FtrFisCL();
                    // Branch and depot come from the service user. ISLEMTURU, the document series,
                    // number and date, the currency, rate, VAT type and all totals are copied from
                    // the staged row as they stand. The invoice date is also used as the slip date
                    // and the due date, and the remaining flags get fixed values.
                    fis.SetDegisenler(fis.Id = 0);
                    fis.SetDegisenler(fis.FirmaId = pType.FirmaId);
                    fis.SetDegisenler(fis.IslemYili = pType.IslemYili);
                    fis.SetDegisenler(fis.SubeId = disSerKull.VarsayilanSubeId);
                    fis.SetDegisenler(fis.IslemTuru = ObjeDonustur.GalvarexInt(ldsFtrFisDt.Rows[0]["ISLEMTURU"]));
                    fis.SetDegisenler(fis.FisNo = ftrFisNo);
                    fis.SetDegisenler(fis.EvrakSeri = ObjeDonustur.GalvarexString(ldsFtrFisDt.Rows[0]["FATURASERI"]));
                    fis.SetDegisenler(fis.EvrakNo = ObjeDonustur.GalvarexLong(ldsFtrFisDt.Rows[0]["FATURANO"]));
                    fis.SetDegisenler(fis.EvrakTarihi = ObjeDonustur.GalvarexDate(ldsFtrFisDt.Rows[0]["FATURATARIHI"]));
                    fis.SetDegisenler(fis.FaturaTuru = ObjeDonustur.GalvarexInt(ldsFtrFisDt.Rows[0]["FATURATURU"]));
                    fis.SetDegisenler(fis.YurtIciYurtDisi = 1);
                    fis.SetDegisenler(fis.FtrKesilmeTuru = 1);
                    fis.SetDegisenler(fis.FisTarihi = ObjeDonustur.GalvarexDate(ldsFtrFisDt.Rows[0]["FATURATARIHI"]));
                    fis.SetDegisenler(fis.VadeTarihi = ObjeDonustur.GalvarexDate(ldsFtrFisDt.Rows[0]["FATURATARIHI"]));
                    fis.SetDegisenler(fis.Aciklama = ObjeDonustur.GalvarexString(ldsFtrFisDt.Rows[0]["ACIKLAMA"]));
                    fis.SetDegisenler(fis.ParaCinsi = ObjeDonustur.GalvarexString(ldsFtrFisDt.Rows[0]["PARACINSI"]));
                    fis.SetDegisenler(fis.DovizKuru = ObjeDonustur.GalvarexDecimal(ldsFtrFisDt.Rows[0]["DKURU"]));
                    fis.SetDegisenler(fis.KdvTuru = ObjeDonustur.GalvarexInt(ldsFtrFisDt.Rows[0]["KDVTURU"]));
                    fis.SetDegisenler(fis.GayriResmi = 0);
                    fis.SetDegisenler(fis.CariKartId = cariKartId);
                    fis.SetDegisenler(fis.DepoId = disSerKull.VarsayilanDepoId);
                    fis.SetDegisenler(fis.IskTuru = 0);
                    fis.SetDegisenler(fis.IskTuru = 0);
                    fis.SetDegisenler(fis.DetayIskTuru = 0);
                    fis.SetDegisenler(fis.DetayIskTuru = 0);
                    fis.SetDegisenler(fis.FisToplam = ObjeDonustur.GalvarexDecimal(ldsFtrFisDt.Rows[0]["FISTOPLAM"]));
                    fis.SetDegisenler(fis.IskToplam = ObjeDonustur.GalvarexDecimal(ldsFtrFisDt.Rows[0]["ISKTOPLAM"]));
                    fis.SetDegisenler(fis.Tutar = ObjeDonustur.GalvarexDecimal(ldsFtrFisDt.Rows[0]["TUTAR"]));
                    fis.SetDegisenler(fis.Kdv = ObjeDonustur.GalvarexDecimal(ldsFtrFisDt.Rows[0]["KDVTUTAR"]));
                    fis.SetDegisenler(fis.FaturaTutari = ObjeDonustur.GalvarexDecimal(ldsFtrFisDt.Rows[0]["FATURATUTARI"]));

                    // Kayit returns the saved header. An empty SonucAciklama means success, and
                    // the returned fis.Id is the key that the stock movements, the FTR_KDV rows
                    // and the later UPDATE statements refer to.
                    fis = new FtrFisCI().Kayit(fis, pType.ServisKontrol);
                    if (fis.SonucAciklama.Length > 0)
                    {
                        tran.Dispose();
                        sonuc.IslemSonuc = true;
                        sonuc.IslemSonucAciklama = fis.SonucAciklama;
                        return sonuc;
                    }
                    #endregion

                    #region Fatura Satırları Kayıt
                    // These are declared inside the invoice loop, so each invoice starts with
                    // detaySira 0 and tmpKdvId 0.
                    int detaySira = 0;
                    long stokKartId = 0;
                    int stokBirimId = 0;
                    int tmpKdvId = 0;

                    // The query has no ORDER BY, so the lines, and the DetaySira numbers given to
                    // them below, follow whatever order the database returns.
                    DataTable satirDt = VtIslem.ExecuteReader(@"SELECT * FROM LDS_FTRHAREKET WHERE LDSFTRFISID =" + SqlVtIslem.SqlKolonEkle(ldsFtrFisId), kurumKod);
                    List<StokHareketCL> stokHareket = new List<StokHareketCL>();

                    foreach (DataRow satirDr in satirDt.Rows)
                    {
                        // The stock card is matched the same way as the customer card: by STOKKODU
                        // against REFERANSKODU, with KARTCINSI 1 and the request's firm.
                        stokKartId = ObjeDonustur.GalvarexLong(
                            VtIslem.ExecuteScalar(@"SELECT ID FROM STOK_KART
                             WHERE KARTCINSI = 1 
                                   AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + @"
                                   AND REFERANSKODU =" + SqlVtIslem.SqlKolonEkle(Galvarex.Common.ObjeDonustur.GalvarexString(satirDr["STOKKODU"])), kurumKod));

                        if (stokKartId <= 0)
                        {
                            tran.Dispose();
                            sonuc.IslemSonuc = true;
                            sonuc.IslemSonucAciklama = "StokKart Tanımsız Kodu=(" + Galvarex.Common.ObjeDonustur.GalvarexString(satirDr["STOKKODU"]) + ")";
                            return sonuc;
                        }


                        // The unit is matched by code within the request's firm.
                        stokBirimId = Galvarex.Common.ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar("SELECT ID FROM CYDALIO_STOKBIRIM WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + " AND KODU =" + SqlVtIslem.SqlKolonEkle(Galvarex.Common.ObjeDonustur.GalvarexString(satirDr["BIRIMKODU"])), kurumKod));

                        // A missing unit stops the whole request with the unit code in the
                        // message, like the card checks above.
                        if (stokBirimId <= 0)
                        {
                            tran.Dispose();
                            sonuc.IslemSonuc = true;
                            sonuc.IslemSonucAciklama = "Birim Tanımsız Kodu=(" + Galvarex.Common.ObjeDonustur.GalvarexString(satirDr["BIRIMKODU"]) + ")";
                            return sonuc;
                        }

                        // Maps the line's VAT rate to a VAT id: 0 gives 1, 5 gives 2, 10 gives 3,
                        // 16 gives 4 and 20 gives 5. Any other rate leaves tmpKdvId as it was: the
                        // previous line's id, or 0 on the first line. For example, a 20% line
                        // followed by an 8% line gives both lines id 5.
                        if (Galvarex.Common.ObjeDonustur.GalvarexDecimal(satirDr["KDVORANI"]) == 0)
                            tmpKdvId = 1;
                        else if (Galvarex.Common.ObjeDonustur.GalvarexDecimal(satirDr["KDVORANI"]) == 5)
                            tmpKdvId = 2;
                        else if (Galvarex.Common.ObjeDonustur.GalvarexDecimal(satirDr["KDVORANI"]) == 10)
                            tmpKdvId = 3;
                        else if (Galvarex.Common.ObjeDonustur.GalvarexDecimal(satirDr["KDVORANI"]) == 16)
                            tmpKdvId = 4;
                        else if (Galvarex.Common.ObjeDonustur.GalvarexDecimal(satirDr["KDVORANI"]) == 20)
                            tmpKdvId = 5;

                        // The counter rises only after all three lookups pass, and any failed
                        // lookup returns, so saved lines are numbered 1, 2, 3 and so on without
                        // gaps.
                        detaySira = detaySira + 1;
                        #region StokHareketCL
                        // Each movement takes its amounts, discounts and VAT fields from the
                        // staged line, and its currency and exchange rate from the staged header.
                        StokHareketCL stokHareketCL = new StokHareketCL();
                        stokHareketCL.SetDegisenler(stokHareketCL.Id = 0);
                        stokHareketCL.SetDegisenler(stokHareketCL.StokKodu = ObjeDonustur.GalvarexLong(satirDr["STOKKODU"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.StokKartId = stokKartId);
                        stokHareketCL.SetDegisenler(stokHareketCL.StokBirimId = stokBirimId);
                        stokHareketCL.SetDegisenler(stokHareketCL.StokDepoId = disSerKull.VarsayilanDepoId);
                        stokHareketCL.SetDegisenler(stokHareketCL.Miktar = ObjeDonustur.GalvarexDecimal(satirDr["MIKTAR"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.Fiyat = ObjeDonustur.GalvarexDecimal(satirDr["FIYAT"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.ParaCinsi = ObjeDonustur.GalvarexString(ldsFtrFisDt.Rows[0]["PARACINSI"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.DovizKuru = ObjeDonustur.GalvarexDecimal(ldsFtrFisDt.Rows[0]["DKURU"]));
                        // DovizTutar is the line TUTAR times the header DKURU, with no rounding;
                        // for example, 10 at a rate of 30.5 gives 305.
                        stokHareketCL.SetDegisenler(stokHareketCL.DovizTutar = ObjeDonustur.GalvarexDecimal(satirDr["TUTAR"]) * ObjeDonustur.GalvarexDecimal(ldsFtrFisDt.Rows[0]["DKURU"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.Tutar = ObjeDonustur.GalvarexDecimal(satirDr["TUTAR"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.IskOran1 = ObjeDonustur.GalvarexDecimal(satirDr["ISKORAN1"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.IskOran2 = ObjeDonustur.GalvarexDecimal(satirDr["ISKORAN2"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.IskOran3 = ObjeDonustur.GalvarexDecimal(satirDr["ISKORAN3"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.IskTutar1 = ObjeDonustur.GalvarexDecimal(satirDr["ISKTUTAR1"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.IskTutar2 = ObjeDonustur.GalvarexDecimal(satirDr["ISKTUTAR2"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.IskTutar3 = ObjeDonustur.GalvarexDecimal(satirDr["ISKTUTAR3"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.IskToplam = ObjeDonustur.GalvarexDecimal(satirDr["ISKTOPLAM"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.IskUstTutar1 = 0);
                        stokHareketCL.SetDegisenler(stokHareketCL.IskUstTutar2 = 0);
                        stokHareketCL.SetDegisenler(stokHareketCL.IskUstToplam = 0);
                        stokHareketCL.SetDegisenler(stokHareketCL.IskUstDeger = 0);
                        stokHareketCL.SetDegisenler(stokHareketCL.KdvId = tmpKdvId);
                        stokHareketCL.SetDegisenler(stokHareketCL.KdvOrani = ObjeDonustur.GalvarexDecimal(satirDr["KDVORANI"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.HspTutar = ObjeDonustur.GalvarexDecimal(satirDr["HESAPTUTAR"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.NetTutar = ObjeDonustur.GalvarexDecimal(satirDr["NETTUTAR"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.KdvTutar = ObjeDonustur.GalvarexDecimal(satirDr["KDVTUTAR"]));
                        stokHareketCL.SetDegisenler(stokHareketCL.Toplam = ObjeDonustur.GalvarexDecimal(satirDr["TOPLAM"]));
                        // The TL amounts start at zero and stay zero when the currency is TL.
                        stokHareketCL.SetDegisenler(stokHareketCL.TLNetTutar = 0);
                        stokHareketCL.SetDegisenler(stokHareketCL.TLKdvTutar = 0);
                        stokHareketCL.SetDegisenler(stokHareketCL.TLToplam = 0);

                        // For a foreign currency, the net, VAT and total are each multiplied by
                        // DKURU and rounded to 2 places with AS_IS. For example, NETTUTAR 100 at a
                        // rate of 30.5 gives TLNetTutar 3050.00.
                        if (ObjeDonustur.GalvarexString(ldsFtrFisDt.Rows[0]["PARACINSI"]) != "TL")
                        {
                            stokHareketCL.SetDegisenler(stokHareketCL.TLNetTutar = LinaCommon.LinaSayiYuvarla(ObjeDonustur.GalvarexDecimal(satirDr["NETTUTAR"]) * ObjeDonustur.GalvarexDecimal(ldsFtrFisDt.Rows[0]["DKURU"]), YuvarlamaSekli.AS_IS, 2));
                            stokHareketCL.SetDegisenler(stokHareketCL.TLKdvTutar = LinaCommon.LinaSayiYuvarla(ObjeDonustur.GalvarexDecimal(satirDr["KDVTUTAR"]) * ObjeDonustur.GalvarexDecimal(ldsFtrFisDt.Rows[0]["DKURU"]), YuvarlamaSekli.AS_IS, 2));
                            stokHareketCL.SetDegisenler(stokHareketCL.TLToplam = LinaCommon.LinaSayiYuvarla(ObjeDonustur.GalvarexDecimal(satirDr["TOPLAM"]) * ObjeDonustur.GalvarexDecimal(ldsFtrFisDt.Rows[0]["DKURU"]), YuvarlamaSekli.AS_IS, 2));
                        }

                        stokHareketCL.SetDegisenler(stokHareketCL.Aciklama = ObjeDonustur.GalvarexString(satirDr["ACIKLAMA"]));
                        // GCTipi is set to 1 for ISLEMTURU 51 and 2 for ISLEMTURU 52; any other
                        // value leaves it as the new object holds it.
                        if (ObjeDonustur.GalvarexInt(ldsFtrFisDt.Rows[0]["ISLEMTURU"]) == 51)
                            stokHareketCL.SetDegisenler(stokHareketCL.GCTipi = 1);
                        else if (ObjeDonustur.GalvarexInt(ldsFtrFisDt.Rows[0]["ISLEMTURU"]) == 52)
                            stokHareketCL.SetDegisenler(stokHareketCL.GCTipi = 2);

                        stokHareketCL.SetDegisenler(stokHareketCL.DetaySira = detaySira);

                        // Movements are only collected here. They are saved together after the VAT
                        // check, so a failed check saves no movement for this invoice.
                        stokHareket.Add(stokHareketCL);
                        #endregion

                        #region FtrKdv
                        // The category is 1 for every line, so each line's amount goes into the
                        // STOKURUN columns of the summary. The VAT id starts from tmpKdvId and the
                        // rate from the line's KDVORANI.
                        int amKutuKdvDegeriOnce = 1;
                        long amKutuKdvIdOnce = tmpKdvId;
                        decimal amKutuKdvOraniOnce = ObjeDonustur.GalvarexDecimal(satirDr["KDVORANI"]);
                        // A row in amKutuKdvOranDt whose ID equals the line's VAT id replaces the
                        // rate with its ORAN, and the first match ends the search.
                        for (int d = 0; d < amKutuKdvOranDt.Rows.Count; d++)//--AmKutuStokSatırıTableRow
                        {
                            if (amKutuKdvIdOnce == ObjeDonustur.GalvarexLong(amKutuKdvOranDt.Rows[d]["ID"]))
                            {
                                amKutuKdvOraniOnce = ObjeDonustur.GalvarexDecimal(amKutuKdvOranDt.Rows[d]["ORAN"]);
                                break;
                            }
                        }

                        // HESAPTUTAR, not TUTAR, is the amount the VAT summary adds up.
                        decimal hesapTutar = ObjeDonustur.GalvarexDecimal(satirDr["HESAPTUTAR"]);

                        // With header KDVTURU 0, id and rate are forced to 0. All positive lines
                        // then collapse into one KDVID 0 row, and the second pass leaves its VAT
                        // at 0.
                        if (ObjeDonustur.GalvarexInt(ldsFtrFisDt.Rows[0]["KDVTURU"]) == 0)
                        {
                            amKutuKdvOraniOnce = 0;
                            amKutuKdvIdOnce = 0;
                        }

                        // Only lines with a positive HESAPTUTAR enter the summary. Zero or
                        // negative lines still get a stock movement but add nothing to FTR_KDV.
                        if (hesapTutar > 0)
                        {
                            // Rows are grouped by VAT id. For example, two 20% lines of 100 and 50
                            // give one row with KDVID 5, TUTAR 150 and STOKURUNTUTAR 150.
                            DataRow[] ary = kdvDt.Select("KDVID = " + SqlVtIslem.SqlKolonEkle(amKutuKdvIdOnce));
                            if (ary.Length > 0)
                            {
                                ary[0]["TUTAR"] = ObjeDonustur.GalvarexDecimal(ary[0]["TUTAR"]) + hesapTutar;
                                if (amKutuKdvDegeriOnce == 1)
                                    ary[0]["STOKURUNTUTAR"] = ObjeDonustur.GalvarexDecimal(ary[0]["STOKURUNTUTAR"]) + hesapTutar;
                                if (amKutuKdvDegeriOnce == 2)
                                    ary[0]["HIZMETTUTAR"] = ObjeDonustur.GalvarexDecimal(ary[0]["HIZMETTUTAR"]) + hesapTutar;
                                if (amKutuKdvDegeriOnce == 3)
                                    ary[0]["SABITKIYMETTUTAR"] = ObjeDonustur.GalvarexDecimal(ary[0]["SABITKIYMETTUTAR"]) + hesapTutar;
                            }
                            else
                            {
                                // Every numeric column is set to 0 so that later additions and the
                                // second pass read numbers rather than DBNull.
                                DataRow dr = kdvDt.NewRow();
                                dr["KDVID"] = amKutuKdvIdOnce;
                                dr["KDVORANI"] = amKutuKdvOraniOnce;
                                dr["TUTAR"] = hesapTutar;
                                dr["KDV"] = 0;
                                dr["TOPLAM"] = 0;
                                dr["STOKURUNTUTAR"] = 0;
                                dr["STOKURUNKDV"] = 0;
                                dr["STOKURUNTOPLAM"] = 0;
                                dr["HIZMETTUTAR"] = 0;
                                dr["HIZMETKDV"] = 0;
                                dr["HIZMETTOPLAM"] = 0;
                                dr["SABITKIYMETTUTAR"] = 0;
                                dr["SABITKIYMETKDV"] = 0;
                                dr["SABITKIYMETTOPLAM"] = 0;
                                if (amKutuKdvDegeriOnce == 1)
                                    dr["STOKURUNTUTAR"] = hesapTutar;
                                if (amKutuKdvDegeriOnce == 2)
                                    dr["HIZMETTUTAR"] = hesapTutar;
                                if (amKutuKdvDegeriOnce == 3)
                                    dr["SABITKIYMETTUTAR"] = hesapTutar;
                                kdvDt.Rows.Add(dr);
                            }
                        }
                    }

                        // This pass runs once, after the line loop, over the amounts summed from
                        // all lines (with KDVTURU 2 they include VAT, so a second pass would take
                        // the net out again). First the row is reset to net-only values: VAT
                        // 0 and total equal to net.
                        foreach (DataRow kdvRow in kdvDt.Rows)
                        {
                            // kdvId is read but not used in this pass; the amounts below are the
                            // sums gathered from the lines.
                            long kdvId = ObjeDonustur.GalvarexLong(kdvRow["KDVID"]);
                            decimal kdvOrani = ObjeDonustur.GalvarexDecimal(kdvRow["KDVORANI"]);

                            decimal tutar = ObjeDonustur.GalvarexDecimal(kdvRow["TUTAR"]);
                            decimal kkdv = 0;

                            // The TL amount is the summed TUTAR times DKURU, rounded to 2 places,
                            // and it becomes TLTOPLAM when no VAT is computed below.
                            decimal tltutar = LinaCommon.LinaSayiYuvarla(ObjeDonustur.GalvarexDecimal(kdvRow["TUTAR"]) * ObjeDonustur.GalvarexDecimal(ldsFtrFisDt.Rows[0]["DKURU"]), YuvarlamaSekli.AS_IS, 2);

                            decimal stokurunTutar = ObjeDonustur.GalvarexDecimal(kdvRow["STOKURUNTUTAR"]);
                            decimal stokurunKdv = 0;

                            decimal hizmetTutar = ObjeDonustur.GalvarexDecimal(kdvRow["HIZMETTUTAR"]);
                            decimal hizmetKdv = 0;

                            decimal sabitTutar = ObjeDonustur.GalvarexDecimal(kdvRow["SABITKIYMETTUTAR"]);
                            decimal sabitKdv = 0;

                            kdvRow["KDV"] = 0;
                            kdvRow["TOPLAM"] = tutar;
                            kdvRow["TLKDV"] = 0;
                            kdvRow["TLTOPLAM"] = tltutar;
                            kdvRow["STOKURUNKDV"] = 0;
                            kdvRow["STOKURUNTOPLAM"] = stokurunTutar;
                            kdvRow["HIZMETKDV"] = 0;
                            kdvRow["HIZMETTOPLAM"] = hizmetTutar;
                            kdvRow["SABITKIYMETKDV"] = 0;
                            kdvRow["SABITKIYMETTOPLAM"] = sabitTutar;

                            // VAT is worked out only for KDVTURU 1 or 2 and a positive rate. Any
                            // other row keeps the net-only values set just above.
                            if (ObjeDonustur.GalvarexInt(ldsFtrFisDt.Rows[0]["KDVTURU"]) == 1 || ObjeDonustur.GalvarexInt(ldsFtrFisDt.Rows[0]["KDVTURU"]) == 2)
                            {
                                if (kdvOrani > 0)
                                {
                                    LinaKdv ktmpKdv;
                                    // KdvHesapla runs once on the row total, and its Tutar, Kdv
                                    // and Toplam replace the row's values. The TL columns are
                                    // those results times DKURU, rounded to 2 places.
                                    ktmpKdv = LinaCommon.KdvHesapla(ObjeDonustur.GalvarexInt(ldsFtrFisDt.Rows[0]["KDVTURU"]), kdvOrani, tutar);
                                    kdvRow["TUTAR"] = ktmpKdv.Tutar;
                                    kdvRow["KDV"] = ktmpKdv.Kdv;
                                    kdvRow["TOPLAM"] = ktmpKdv.Toplam;
                                    kdvRow["TLTUTAR"] = LinaCommon.LinaSayiYuvarla(ktmpKdv.Tutar * ObjeDonustur.GalvarexDecimal(ldsFtrFisDt.Rows[0]["DKURU"]), YuvarlamaSekli.AS_IS, 2);
                                    kdvRow["TLKDV"] = LinaCommon.LinaSayiYuvarla(ktmpKdv.Kdv * ObjeDonustur.GalvarexDecimal(ldsFtrFisDt.Rows[0]["DKURU"]), YuvarlamaSekli.AS_IS, 2);
                                    kdvRow["TLTOPLAM"] = LinaCommon.LinaSayiYuvarla(ktmpKdv.Toplam * ObjeDonustur.GalvarexDecimal(ldsFtrFisDt.Rows[0]["DKURU"]), YuvarlamaSekli.AS_IS, 2);

                                    // The same calculation then runs separately on each category
                                    // amount. Because each category is computed on its own, the
                                    // category VATs need not add up exactly to the row VAT, and
                                    // the adjustment below deals with that.
                                    ktmpKdv = LinaCommon.KdvHesapla(ObjeDonustur.GalvarexInt(ldsFtrFisDt.Rows[0]["KDVTURU"]), kdvOrani, stokurunTutar);
                                    kdvRow["STOKURUNTUTAR"] = ktmpKdv.Tutar;
                                    kdvRow["STOKURUNKDV"] = ktmpKdv.Kdv;
                                    kdvRow["STOKURUNTOPLAM"] = ktmpKdv.Toplam;

                                    ktmpKdv = LinaCommon.KdvHesapla(ObjeDonustur.GalvarexInt(ldsFtrFisDt.Rows[0]["KDVTURU"]), kdvOrani, hizmetTutar);
                                    kdvRow["HIZMETTUTAR"] = ktmpKdv.Tutar;
                                    kdvRow["HIZMETKDV"] = ktmpKdv.Kdv;
                                    kdvRow["HIZMETTOPLAM"] = ktmpKdv.Toplam;

                                    ktmpKdv = LinaCommon.KdvHesapla(ObjeDonustur.GalvarexInt(ldsFtrFisDt.Rows[0]["KDVTURU"]), kdvOrani, sabitTutar);
                                    kdvRow["SABITKIYMETTUTAR"] = ktmpKdv.Tutar;
                                    kdvRow["SABITKIYMETKDV"] = ktmpKdv.Kdv;
                                    kdvRow["SABITKIYMETTOPLAM"] = ktmpKdv.Toplam;
                                }
                            }

                            // Reads back the computed values so that the adjustment uses what was
                            // just written.
                            kkdv = ObjeDonustur.GalvarexDecimal(kdvRow["KDV"]);
                            stokurunTutar = ObjeDonustur.GalvarexDecimal(kdvRow["STOKURUNTUTAR"]);
                            stokurunKdv = ObjeDonustur.GalvarexDecimal(kdvRow["STOKURUNKDV"]);
                            hizmetTutar = ObjeDonustur.GalvarexDecimal(kdvRow["HIZMETTUTAR"]);
                            hizmetKdv = ObjeDonustur.GalvarexDecimal(kdvRow["HIZMETKDV"]);
                            sabitTutar = ObjeDonustur.GalvarexDecimal(kdvRow["SABITKIYMETTUTAR"]);
                            sabitKdv = ObjeDonustur.GalvarexDecimal(kdvRow["SABITKIYMETKDV"]);

                            // The first category with positive VAT takes the row VAT minus the
                            // other two categories, so the three add up exactly to the row VAT.
                            // For example, row VAT 3.00, service VAT 1.00 and fixed-asset VAT 0
                            // turn a stock VAT of 1.99 into 2.00, with STOKURUNTOPLAM equal to the
                            // stock amount plus 2.00. Only one category is adjusted.
                            if (stokurunKdv > 0)
                            {
                                stokurunKdv = kkdv - (hizmetKdv + sabitKdv);
                                kdvRow["STOKURUNKDV"] = stokurunKdv;
                                kdvRow["STOKURUNTOPLAM"] = stokurunTutar + stokurunKdv;
                            }
                            else if (hizmetKdv > 0)
                            {
                                hizmetKdv = kkdv - (stokurunKdv + sabitKdv);
                                kdvRow["HIZMETKDV"] = hizmetKdv;
                                kdvRow["HIZMETTOPLAM"] = hizmetTutar + hizmetKdv;
                            }
                            else if (sabitKdv > 0)
                            {
                                sabitKdv = kkdv - (stokurunKdv + hizmetKdv);
                                kdvRow["SABITKIYMETKDV"] = sabitKdv;
                                kdvRow["SABITKIYMETTOPLAM"] = sabitTutar + sabitKdv;
                            }
                        }
                        e = 0;
                        k = 0;
                        t = 0;

                        // Check pass: for every row, the amount, the VAT and the total must each
                        // equal the sum of the three category values exactly. A single mismatch
                        // marks the whole invoice as wrong.
                        bool kdvOk = true;
                        foreach (DataRow kdvRow in kdvDt.Rows)
                        {
                            decimal kdvOrani = ObjeDonustur.GalvarexDecimal(kdvRow["KDVORANI"]);

                            decimal tutar = ObjeDonustur.GalvarexDecimal(kdvRow["TUTAR"]);
                            decimal kkdv = ObjeDonustur.GalvarexDecimal(kdvRow["KDV"]);
                            decimal toplam = ObjeDonustur.GalvarexDecimal(kdvRow["TOPLAM"]);

                            decimal stokurunTutar = ObjeDonustur.GalvarexDecimal(kdvRow["STOKURUNTUTAR"]);
                            decimal stokurunKdv = ObjeDonustur.GalvarexDecimal(kdvRow["STOKURUNKDV"]);
                            decimal stokurunToplam = ObjeDonustur.GalvarexDecimal(kdvRow["STOKURUNTOPLAM"]);

                            decimal hizmetTutar = ObjeDonustur.GalvarexDecimal(kdvRow["HIZMETTUTAR"]);
                            decimal hizmetKdv = ObjeDonustur.GalvarexDecimal(kdvRow["HIZMETKDV"]);
                            decimal hizmetToplam = ObjeDonustur.GalvarexDecimal(kdvRow["HIZMETTOPLAM"]);

                            decimal sabitTutar = ObjeDonustur.GalvarexDecimal(kdvRow["SABITKIYMETTUTAR"]);
                            decimal sabitKdv = ObjeDonustur.GalvarexDecimal(kdvRow["SABITKIYMETKDV"]);
                            decimal sabitToplam = ObjeDonustur.GalvarexDecimal(kdvRow["SABITKIYMETTOPLAM"]);

                            // e, k and t collect the invoice's total amount, VAT and grand total
                            // across all rows; they are reset to zero just above for each invoice.
                            e += tutar;
                            k += kkdv;
                            t += toplam;

                            if (tutar != (stokurunTutar + hizmetTutar + sabitTutar))
                                kdvOk = false;
                            if (kkdv != (stokurunKdv + hizmetKdv + sabitKdv))
                                kdvOk = false;
                            if (toplam != (stokurunToplam + hizmetToplam + sabitToplam))
                                kdvOk = false;
                        }
                        // This return has no explicit Dispose, but leaving the using block still
                        // ends the scope without Complete. The header saved earlier for this
                        // invoice is left in that uncompleted scope.
                        if (kdvOk == false)
                        {
                            sonuc.IslemSonuc = true;
                            sonuc.IslemSonucAciklama = "Kdv Hesaplaması Hatalı";
                            return sonuc;
                        }
                        #endregion

                    // The stock header ties the movements to the invoice module and the new
                    // invoice id, and Kayit saves the whole list in one call.
                    StokHareketKayitBaslikCL stokHareketKayitBaslikCL = new StokHareketKayitBaslikCL();
                    stokHareketKayitBaslikCL.ModulKodu = TicariModul.Fatura;
                    stokHareketKayitBaslikCL.FtrFisId = fis.Id;

                    // As with the header save, a non-empty SonucAciklama from the stock save stops
                    // the request with that message.
                    StokHareketCL stkH = new StokHareketCI().Kayit(stokHareketKayitBaslikCL, stokHareket, pType.ServisKontrol);
                    if (stkH.SonucAciklama.Length > 0)
                    {
                        tran.Dispose();
                        sonuc.IslemSonuc = true;
                        sonuc.IslemSonucAciklama = stkH.SonucAciklama;
                        return sonuc;
                    }

                    #endregion

                    #region FTRKDV
                    // One FtrKdvCL is built for each summary row with a positive amount. Only the
                    // stock-product split is carried over; the service and fixed-asset fields are
                    // set to zero.
                    List<FtrKdvCL> ftrKdvList = new List<FtrKdvCL>();
                    foreach (DataRow kdvRow in kdvDt.Rows)
                    {
                        if (ObjeDonustur.GalvarexDecimal(kdvRow["TUTAR"]) > 0)
                        {
                            long kdvId = ObjeDonustur.GalvarexLong(kdvRow["KDVID"]);
                            decimal kdvOrani = ObjeDonustur.GalvarexDecimal(kdvRow["KDVORANI"]);
                            decimal tutar = ObjeDonustur.GalvarexDecimal(kdvRow["TUTAR"]);
                            decimal kkdv = ObjeDonustur.GalvarexDecimal(kdvRow["KDV"]);
                            decimal toplam = ObjeDonustur.GalvarexDecimal(kdvRow["TOPLAM"]);
                            decimal stokurunTop = ObjeDonustur.GalvarexDecimal(kdvRow["STOKURUNTUTAR"]);

                            decimal stkk = ObjeDonustur.GalvarexDecimal(kdvRow["STOKURUNKDV"]);
                            decimal stoktop = ObjeDonustur.GalvarexDecimal(kdvRow["STOKURUNTOPLAM"]);
                            decimal hizmettutar = 0;
                            decimal hizmetkkdv = 0;
                            decimal hizmettoplam = 0;
                            decimal sabittutar = 0;
                            decimal sabitkkdv = 0;
                            decimal sabittoplam = 0;

                            FtrKdvCL ftrKdvCL = new FtrKdvCL();
                            ftrKdvCL.KdvId = kdvId;
                            ftrKdvCL.KdvOrani = kdvOrani;
                            ftrKdvCL.Tutar = tutar;
                            ftrKdvCL.KdvTutari = kkdv;
                            ftrKdvCL.Toplam = toplam;
                            ftrKdvCL.StokUrunTutar = stokurunTop;
                            ftrKdvCL.StokUrunKdvTutari = stkk;
                            ftrKdvCL.StokUrunToplam = stoktop;
                            ftrKdvCL.HizmetTutar = hizmettutar;
                            ftrKdvCL.HizmetKdvTutari = hizmetkkdv;
                            ftrKdvCL.HizmetToplam = hizmettoplam;
                            ftrKdvCL.SabitKiymetTutar = sabittutar;
                            ftrKdvCL.SabitKiymetKdvTutari = sabitkkdv;
                            ftrKdvCL.SabitKiymetToplam = sabittoplam;
                            ftrKdvList.Add(ftrKdvCL);
                        }
                    }

                    try
                    {
                        // Existing FTR_KDV rows for this invoice id are deleted before the insert,
                        // so the table holds only this run's rows. An OracleException ends the
                        // request with the driver's message.
                        VtIslem.ExecuteNonQuery(@"DELETE FROM FTR_KDV WHERE FTRFISID =" + SqlVtIslem.SqlKolonEkle(fis.Id), pType.ServisKontrol.KurumKod);
                    }
                    catch (OracleException ex)
                    {
                        tran.Dispose();
                        sonuc.IslemSonuc = true;
                        sonuc.IslemSonucAciklama = ex.Message;
                        return sonuc;
                    }

                    // Rows are inserted only for KDVTURU 1 or 2. With KDVTURU 0 the invoice ends
                    // up with no FTR_KDV rows after the delete above.
                    if (ObjeDonustur.GalvarexInt(ldsFtrFisDt.Rows[0]["KDVTURU"]) == 1 || ObjeDonustur.GalvarexInt(ldsFtrFisDt.Rows[0]["KDVTURU"]) == 2)
                    {
                        foreach (FtrKdvCL ftrKdvCL in ftrKdvList)
                        {
                            if (ftrKdvCL.Tutar > 0)
                            {
                                try
                                {
                                    // FTRCINSI is written as 1, and FISID and FTRFISID both get
                                    // the new invoice id. Only the amount, VAT, total and
                                    // stock-product columns are filled.
                                    VtIslem.ExecuteNonQuery(@"INSERT INTO FTR_KDV (FTRCINSI,
                                                                  FISID,
                                                                  FTRFISID,
                                                                  KDVID,
                                                                  KDVORANI,
                                                                  TUTAR,
                                                                  KDV,
                                                                  TOPLAM, 
                                                                  STOKURUNTUTAR,
                                                                  STOKURUNKDV,
                                                                  STOKURUNTOPLAM
                                                                  )VALUES(" + 1 + @","
                                            + SqlVtIslem.SqlKolonEkle(fis.Id) + @","
                                            + SqlVtIslem.SqlKolonEkle(fis.Id) + @","
                                            + SqlVtIslem.SqlKolonEkle(ftrKdvCL.KdvId) + @","
                                            + SqlVtIslem.SqlKolonEkle(ftrKdvCL.KdvOrani) + @","
                                            + SqlVtIslem.SqlKolonEkle(ftrKdvCL.Tutar) + @","
                                            + SqlVtIslem.SqlKolonEkle(ftrKdvCL.KdvTutari) + @","
                                            + SqlVtIslem.SqlKolonEkle(ftrKdvCL.Toplam) + @","
                                            + SqlVtIslem.SqlKolonEkle(ftrKdvCL.StokUrunTutar) + @","
                                            + SqlVtIslem.SqlKolonEkle(ftrKdvCL.StokUrunKdvTutari) + @","
                                            + SqlVtIslem.SqlKolonEkle(ftrKdvCL.StokUrunToplam) + @")", pType.ServisKontrol.KurumKod);
                                }
                                catch (OracleException ex)
                                {
                                    tran.Dispose();
                                    sonuc.IslemSonuc = true;
                                    sonuc.IslemSonucAciklama = ex.Message;
                                    return sonuc;
                                }
                            }
                        }
                    }
                    #endregion

                    #region Fatura İçin AÇIK HESAPTAN BORÇ ALACAK KAYDI
                    // The document number joins series and number with a dash: series A and number
                    // 1234 give "A-1234". It is built before the reread below, from the values
                    // that were just saved.
                    string belgeNo = ObjeDonustur.GalvarexString(fis.EvrakSeri) + "-" + ObjeDonustur.GalvarexString(fis.EvrakNo);
                    string hareketTipi = "";
                    // The header is read back so that stored values, including CariHareketId,
                    // which is checked below, come from the database rather than from the object
                    // built above.
                    fis = new FtrFisCI().OkuId(fis.Id, pType.ServisKontrol.KurumKod);

                    int islemTuru = 0;

                    // ISLEMTURU 52 posts a debit ("B"): FATURATURU 1 uses the sales type and 2 the
                    // return-given type. ISLEMTURU 51 posts a credit ("A"): FATURATURU 1 uses the
                    // purchase type and 2 the return-taken type.
                    if (fis.IslemTuru == 52)
                    {
                        if (fis.FaturaTuru == 1)
                        {
                            islemTuru = new CariIslemTuru().FtrSatis;
                        }
                        else if (fis.FaturaTuru == 2)
                        {
                            islemTuru = new CariIslemTuru().FtrIadeEtmek;
                        }
                        hareketTipi = "B";
                    }
                    else if (fis.IslemTuru == 51)
                    {
                        if (fis.FaturaTuru == 1)
                        {
                            islemTuru = new CariIslemTuru().FtrAlis;
                        }
                        else if (fis.FaturaTuru == 2)
                        {
                            islemTuru = new CariIslemTuru().FtrIadeAlmak;
                        }
                        hareketTipi = "A";
                    }

                    // Any other pair of ISLEMTURU and FATURATURU leaves islemTuru at 0 and stops
                    // the request, since the slip needs an operation type.
                    if (islemTuru == 0)
                    {
                        tran.Dispose();
                        sonuc.IslemSonuc = true;
                        sonuc.IslemSonucAciklama = "Cari kayıt türü oluşmadı(CydaLioDisSerFaturaAktarimiSV-KY)";
                        return sonuc;
                    }

                    // The slip number is the last one for this firm, year and account operation
                    // type plus 1; if the last is 17, the new one is 18.
                    long cariFisNo = new CariFisCI().SonFisNo(fis.FirmaId, fis.IslemYili, islemTuru, pType.ServisKontrol.KurumKod) + 1;

                    // The slip copies firm, year, date and description from the invoice, and takes
                    // the type and number worked out above.
                    CariFisCL cariFis = new CariFisCL();

                    cariFis.SetDegisenler(cariFis.Id = 0);
                    cariFis.SetDegisenler(cariFis.FirmaId = fis.FirmaId);
                    cariFis.SetDegisenler(cariFis.IslemYili = fis.IslemYili);
                    cariFis.SetDegisenler(cariFis.IslemTuru = islemTuru);
                    cariFis.SetDegisenler(cariFis.FisNo = cariFisNo);
                    cariFis.SetDegisenler(cariFis.FisTarihi = fis.FisTarihi);
                    cariFis.SetDegisenler(cariFis.Aciklama = fis.Aciklama);


                    cariFis = new CariFisCI().Kayit(cariFis, pType.ServisKontrol);
                    if (cariFis.SonucAciklama.Length > 0)
                    {
                        tran.Dispose();
                        sonuc.IslemSonuc = true;
                        sonuc.IslemSonucAciklama = cariFis.SonucAciklama; 
                        return sonuc;
                    }

                    long fisCariKartId = fis.CariKartId;
                    long cariHareketId = fis.CariHareketId;
                    DateTime? islemTarihi = fis.FisTarihi;
                    DateTime? vadeTarihi = fis.FisTarihi;

                    decimal borc = 0;
                    decimal alacak = 0;

                    decimal dTutarBorc = 0;
                    decimal dTutarAlacak = 0;

                    string paraCinsi = fis.ParaCinsi;
                    decimal dkuru = fis.DovizKuru;

                    decimal dTutar = 0;

                    // The posted amount is the invoice's FaturaTutari, taken from the header that
                    // was just reread.
                    decimal dFatTutar = ObjeDonustur.GalvarexDecimal(fis.FaturaTutari);

                    //'--BORCK
                    if (hareketTipi == "B")
                    {
                        // The local amount is FaturaTutari times the rate, rounded to 2 places:
                        // 100 at 30.5 gives a debit of 3050.00. For a non-TL invoice the foreign
                        // 100 also goes into DovizBorc and DTutar; for TL those stay 0.
                        borc = dFatTutar * fis.DovizKuru;
                        borc = LinaCommon.LinaSayiYuvarla(borc, YuvarlamaSekli.AS_IS, 2);
                        if (fis.ParaCinsi != "TL")
                        {
                            dTutarBorc = dFatTutar;
                            dTutar = dFatTutar;
                        }
                    }
                    //'--ALACAKK
                    if (hareketTipi == "A")
                    {
                        // The credit side follows the same rule as the debit side, filling Alacak
                        // and DovizAlacak instead.
                        alacak = dFatTutar * fis.DovizKuru;
                        alacak = LinaCommon.LinaSayiYuvarla(alacak, YuvarlamaSekli.AS_IS, 2);
                        if (fis.ParaCinsi != "TL")
                        {
                            dTutarAlacak = dFatTutar;
                            dTutar = dFatTutar;
                        }
                    }

                    // A movement is created only when the reread invoice has none yet; otherwise
                    // the existing CariHareketId is kept and linked again below.
                    if (cariHareketId <= 0)
                    {
                        CariHareketCL cariHareketCL = new CariHareketCL();
                        //--Hareket INSERT
                        List<CariHareketCL> hareketList = new List<CariHareketCL>();

                        cariHareketCL.SetDegisenler(cariHareketCL.Id = 0);
                        cariHareketCL.SetDegisenler(cariHareketCL.IslemTarihi = ObjeDonustur.GalvarexDate(islemTarihi));
                        cariHareketCL.SetDegisenler(cariHareketCL.CariKartId = fisCariKartId);
                        cariHareketCL.SetDegisenler(cariHareketCL.VadeTarihi = ObjeDonustur.GalvarexDate(vadeTarihi));
                        cariHareketCL.SetDegisenler(cariHareketCL.Aciklama = fis.Aciklama);
                        cariHareketCL.SetDegisenler(cariHareketCL.BelgeNo = ObjeDonustur.GalvarexString(belgeNo));
                        cariHareketCL.SetDegisenler(cariHareketCL.Borc = ObjeDonustur.GalvarexDecimal(borc));
                        cariHareketCL.SetDegisenler(cariHareketCL.Alacak = ObjeDonustur.GalvarexDecimal(alacak));
                        cariHareketCL.SetDegisenler(cariHareketCL.DovizBorc = ObjeDonustur.GalvarexDecimal(dTutarBorc));
                        cariHareketCL.SetDegisenler(cariHareketCL.DovizAlacak = ObjeDonustur.GalvarexDecimal(dTutarAlacak));
                        cariHareketCL.SetDegisenler(cariHareketCL.ParaCinsi = ObjeDonustur.GalvarexString(paraCinsi));
                        cariHareketCL.SetDegisenler(cariHareketCL.DKuru = ObjeDonustur.GalvarexDecimal(dkuru));
                        cariHareketCL.SetDegisenler(cariHareketCL.DTutar = ObjeDonustur.GalvarexDecimal(dTutar));
                        hareketList.Add(cariHareketCL);

                        // The movement is saved under the new slip's id, with the final argument
                        // passed as true.
                        cariHareketCL = new CariHareketCI().Kayit((cariFis.Id), hareketList, pType.ServisKontrol, true);
                        if (cariHareketCL.SonucAciklama.Length > 0)
                        {
                            tran.Dispose();
                            sonuc.IslemSonuc = true;
                            sonuc.IslemSonucAciklama = cariHareketCL.SonucAciklama;
                            return sonuc;
                        }

                        cariHareketId = cariHareketCL.Id;
                        //--Hareket INSERT
                    }

                    try
                    {
                        // Links the invoice to its slip and its account movement.
                        VtIslem.ExecuteNonQuery(@"UPDATE FTR_FIS SET                                    
                                         CARIFISID =" + SqlVtIslem.SqlKolonEkle(cariFis.Id) + @",
                                         CARIHAREKETID =" + SqlVtIslem.SqlKolonEkle(cariHareketId) + @"
                                 WHERE ID =" + SqlVtIslem.SqlKolonEkle(fis.Id), pType.ServisKontrol.KurumKod);
                    }
                    catch (OracleException ex)
                    {
                        tran.Dispose();
                        sonuc.IslemSonuc = true;
                        sonuc.IslemSonucAciklama = ex.Message;
                        return sonuc;
                    }
                    try
                    {
                        // Setting KAYITFTRFISID marks the staged invoice as transferred, which
                        // drops it from ListeTable's pending list because that query keeps only
                        // rows with a null or zero value.
                        VtIslem.ExecuteNonQuery(@"UPDATE LDS_FTRFIS SET                                    
                                        KAYITFTRFISID =" + SqlVtIslem.SqlKolonEkle(fis.Id) + @"
                                 WHERE ID =" + SqlVtIslem.SqlKolonEkle(ldsFtrFisId), pType.ServisKontrol.KurumKod);
                    }
                    catch (OracleException ex)
                    {
                        tran.Dispose();
                        sonuc.IslemSonuc = true;
                        sonuc.IslemSonucAciklama = ex.Message;
                        return sonuc;
                    }
                    #endregion

                    //--LISTE
                    DataTable listeTable = this.ListeTable(pType.ServisKontrol.KurumKod);
                    // The list is rebuilt after each invoice. The old LDSFTRLISTE is removed first
                    // because a DataSet cannot hold two tables with the same name, so only the
                    // latest list is returned.
                    if (sonuc.Data.Tables.Contains(listeTable.TableName))
                        sonuc.Data.Tables.Remove(listeTable.TableName);
                    sonuc.Data.Tables.Add(listeTable);
                    //--LISTE

                }
                // Completed only after every id has passed all steps, so the whole list is
                // committed together.
                tran.Complete();
            }
            return sonuc;
        }
        #region Diğer Metodlar
        /// <summary>
        /// Returns the staged invoices not yet transferred, where KAYITFTRFISID is null or 0,
        /// newest invoice date first. ISLEMTURUADI labels the four ISLEMTURU and FATURATURU pairs
        /// and is null for any other pair. The table is named LDSFTRLISTE, the name Kayit uses to
        /// replace it.
        /// </summary>
        private DataTable ListeTable(string pKurumKod)
        {
            DataTable ldsFtrFisDt = VtIslem.ExecuteReader(
                    @"SELECT F.*,
                            CASE 
                                WHEN F.ISLEMTURU = 51 AND F.FATURATURU = 1 THEN 'ALIŞ FATURASI' 
                                WHEN F.ISLEMTURU = 51 AND F.FATURATURU = 2 THEN 'SATIŞ FATURASI İADE'
                                WHEN F.ISLEMTURU = 52 AND F.FATURATURU = 1 THEN 'SATIŞ FATURASI' 
                                WHEN F.ISLEMTURU = 52 AND F.FATURATURU = 2 THEN 'ALIŞ FATURASI İADE'
                            END ISLEMTURUADI
                     FROM LDS_FTRFIS F
                     WHERE NVL(KAYITFTRFISID,0) = 0 
                     ORDER BY FATURATARIHI DESC", pKurumKod);
            ldsFtrFisDt.TableName = "LDSFTRLISTE";
            return ldsFtrFisDt;
        }
        #endregion
    }



}
