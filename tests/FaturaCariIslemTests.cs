/*
 * Tests two invoice services against the test kurum's database: the Excel transfer, which imports
 * opening-balance invoices and posts each one to an account, and the cancellation restore, which
 * re-opens cancelled sale invoices and builds their account records. Each test makes a fresh firm
 * through TestKurum and seeds account cards, rates and rows through the card services or by direct
 * SQL. It then calls the service and checks the result message, which is empty on success. Last,
 * it reads the posted voucher and ledger lines back through Cari, which joins each invoice to them
 * and turns each row into space-separated text with decimals trimmed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Cari.Lib.CLib;
using Cari.WS.CIslem;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.WS.CydaLioServis;
using Fatura.Lib.CLib;
using Fatura.WS.CIslem;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;
using Xunit;

namespace CydaLio.Tests
{
    /// <summary>The invoice jobs J28 (restore of cancelled invoices) and J30 (opening-balance import), with their account posting.</summary>
    public class FaturaCariIslemTests
    {
        /// <summary>
        /// The document, voucher and due date of every row built here, and the date of the stored
        /// rate, so the rate lookup matches the invoices.
        /// </summary>
        private static readonly DateTime T = new DateTime(2024, 2, 1);
        /// <summary>
        /// Each access calls TestKurum.Istek() again, so every request gets its own object.
        /// </summary>
        private static ServisIstek I => TestKurum.Istek();

        /// <summary>
        /// Saves an account card of kind 1 under the firm and gives its ID. Rows name the account
        /// by title, so titles carry the firm ID.
        /// </summary>
        private static long Kart(long firma, string unvani) =>
            new CariKartCI().Kayit(new CariKartCL { FirmaId = firma, KartCinsi = 1, Unvani = unvani }, I).Id;

        /// <summary>
        /// Gives the first column of the first row as a long, so it serves counts, MAX values and
        /// single-value lookups alike.
        /// </summary>
        private static long Say(string sql) => Convert.ToInt64(VtIslem.ExecuteScalar(sql, TestKurum.Kod));

        /// <summary>Inserts a row with the next ID and the given columns; gives the ID.</summary>
        private static long Ekle(string tablo, string kolonlar, params object[] degerler)
        {
            // The new ID is MAX(ID) + 1, read before the insert, so it is 1 on an empty table. It
            // is bound as :p0, and the given values follow as :p1, :p2 and so on, in the order of
            // kolonlar.
            long id = Say("SELECT COALESCE(MAX(ID), 0) + 1 FROM " + tablo);
            var prms = degerler.Prepend(id).Select((d, i) => new OracleParameter(":p" + i, d)).ToList();
            VtIslem.ExecuteNonQuery("INSERT INTO " + tablo + " (ID, " + kolonlar + ") VALUES (" + string.Join(", ", prms.Select(p => p.ParameterName)) + ")", prms, TestKurum.Kod);
            return id;
        }

        /// <summary>Each invoice of the firm with its voucher and ledger line, linked to it and to its customer.</summary>
        private static string[] Cari(long firma) => VtIslem.ExecuteReader(
            @"SELECT F.ISLEMTURU, CF.ISLEMTURU, CF.FISNO, H.BORC, H.ALACAK, H.DOVIZBORC, H.DOVIZALACAK, H.PARACINSI, H.DKURU, H.BELGENO
                FROM FTR_FIS F JOIN CARI_FIS CF ON CF.ID = F.CARIFISID
                     JOIN CARI_HAREKET H ON H.ID = F.CARIHAREKETID AND H.CARIFISID = CF.ID AND H.CARIKARTID = F.CARIKARTID
               WHERE F.FIRMAID = " + firma + " ORDER BY F.ID", TestKurum.Kod).Rows.Cast<DataRow>()
            .Select(r => string.Join(" ", r.ItemArray.Select(v => v is decimal d ? d.ToString("0.##", CultureInfo.InvariantCulture) : v))).ToArray();

        /// <summary>
        /// Builds an Excel row of series DV on branch 1. para and kur are the invoice's currency
        /// and rate, and cariPara and cariKur are the account's. The account is named by title, not
        /// by ID.
        /// </summary>
        internal static FtrFisCL Satir(long firma, string unvani, int islemTuru, string para, decimal kur, string cariPara, decimal cariKur, decimal tutar, long evrakNo) => new FtrFisCL
        {
            FirmaId = firma, IslemYili = 2024, SubeId = 1, IslemTuru = islemTuru, FaturaTuru = 1, EvrakSeri = "DV", EvrakNo = evrakNo,
            EvrakTarihi = T, FisTarihi = T, VadeTarihi = T, Aciklama = "Devir", ParaCinsi = para, DovizKuru = kur, FaturaTutari = tutar,
            CariUnvani = unvani, CariParaCinsi = cariPara, CariDovizKuru = cariKur
        };

        /// <summary>
        /// Wraps the rows in one transfer request for the firm, with IslemTuru 54 and CariIslem 1
        /// on the header; each row keeps its own IslemTuru.
        /// </summary>
        internal static CydaLioFaturaExcelTransferType Aktar(long firma, params FtrFisCL[] satirlar) =>
            new CydaLioFaturaExcelTransferType { ServisKontrol = I, FirmaId = firma, IslemTuru = 54, CariIslem = 1, FtrFisCLibList = satirlar.ToList() };

        [Fact]
        public void J30_ExcelTransfer_IkiDevirFaturasiKurCevrimiyleCariyeIslenir()
        {
            long firma = TestKurum.YeniFirma();
            string musteri = "J30 Müşteri " + firma, plasiyer = "J30 Plasiyer " + firma;
            Kart(firma, musteri);
            // Stores a USD rate of 30 buying and 30.5 selling for the firm. The buying rate is
            // then read back through the transfer service, so usd is 30.
            new CydaLioTicariDovizKurSV().Kayit(new CydaLioTicariDovizKurType { ServisKontrol = I, FirmaId = firma, DovizTarihi = T, TicariDovizKurCLibList =
                new List<CydaLioTicariDovizKurCL> { new CydaLioTicariDovizKurCL { FirmaId = firma, DovizTarihi = T, DovizCinsi = "USD", AlisDovizKuru = 30m, SatisDovizKuru = 30.5m } } });
            var sv = new CydaLioFaturaExcelTransferSV();
            decimal usd = (decimal)sv.DovizKurOku(new CydaLioFaturaExcelTransferType { ServisKontrol = I, FirmaId = firma, DovizKurTarihi = T })
                .Data.Tables["DOVIZKUR"].Select("DOVIZCINSI = 'USD'")[0]["ALISDOVIZKURU"];

            // A USD sale on a TL account (debit), and a TL purchase on a USD account (credit) with a new sales rep.
            FtrFisCL alis = Satir(firma, musteri, 53, "TL", 1, "USD", usd, 3000m, 2);
            alis.CariPlasiyerAdi = plasiyer;
            // Row DV-1 is 100 USD at 30 on a TL account, so the account is debited 100 × 30 = 3000
            // TL with no foreign amount. Row DV-2 is 3000 TL on a USD account at 30, so it is
            // credited 3000 TL and 3000 / 30 = 100 USD.
            CydaLioFaturaExcelTransferType sonuc = sv.Kayit(Aktar(firma, Satir(firma, musteri, 54, "USD", usd, "TL", 1, 100m, 1), alis));

            Assert.Equal("", sonuc.IslemSonucAciklama);
            // Each string holds the invoice type, voucher type, voucher number, debit, credit,
            // foreign debit, foreign credit, currency, rate and series-number, ordered by invoice
            // ID. Both rows carry voucher number 1.
            Assert.Equal(new[] { "54 54 1 3000 0 0 0 TL 1 DV-1", "53 53 1 0 3000 0 100 USD 30 DV-2" }, Cari(firma));
            // Say gives the KARTCINSI of the card titled as the new sales rep and linked from an
            // invoice. So 2 is that card's kind, not a count, and the query also proves the import
            // created and linked the card.
            Assert.Equal(2, Say("SELECT K.KARTCINSI FROM FTR_FIS F JOIN CARI_KART K ON K.ID = F.CARIKARTPLASIYERID WHERE K.UNVANI = '" + plasiyer + "'"));
        }

        [Fact]
        public void J30_Kurallar_SubesizListeHicKaydedilmez_TanimsizCaridenOncekilerKalir_CariTuruOlmayanSatirGeriAlinir()
        {
            long firma = TestKurum.YeniFirma();
            string musteri = "J30 Kural " + firma;
            Kart(firma, musteri);
            var sv = new CydaLioFaturaExcelTransferSV();
            // Every valid row is the same TL 50 row DV-1; each case below changes one field of a
            // copy.
            FtrFisCL Iyi() => Satir(firma, musteri, 54, "TL", 1, "TL", 1, 50m, 1);
            long Faturalar() => Say("SELECT COUNT(*) FROM FTR_FIS WHERE FIRMAID = " + firma);

            FtrFisCL subesiz = Iyi();
            subesiz.SubeId = 0;
            // A branch of 0 in any row refuses the whole list before anything is written, so the
            // valid first row is not saved either.
            Assert.Equal("Şube tanımsız (CydaLioFaturaExcelTransferSV)", sv.Kayit(Aktar(firma, Iyi(), subesiz)).IslemSonucAciklama);
            Assert.Equal(0, Faturalar());

            FtrFisCL tanimsiz = Iyi();
            tanimsiz.CariUnvani = "Tanımsız " + firma;
            Assert.Equal("CariKart tanımsız(CydaLioFaturaExcelTransferSV)", sv.Kayit(Aktar(firma, Iyi(), tanimsiz)).IslemSonucAciklama);
            // An unknown account title stops at its row but keeps the rows before it, so the valid
            // first row is saved and the count goes from 0 to 1.
            Assert.Equal(1, Faturalar());

            FtrFisCL satis = Iyi();
            satis.IslemTuru = 52;
            // IslemTuru 52 gives no account record kind, so the row is refused and nothing of it
            // stays; the count remains 1.
            Assert.Equal("Cari kayıt türü oluşmadı(CydaLioFaturaExcelTransferSV-KY)", sv.Kayit(Aktar(firma, satis)).IslemSonucAciklama);
            Assert.Equal(1, Faturalar());

            // A failed save of the invoice, or of its new sales rep, stops the row: nothing of it stays.
            FtrFisCL uzunSeri = Iyi(), uzunPlasiyer = Iyi();
            // 21 characters are too many for the series and 251 for the rep title, so the invoice
            // save and the rep card save each fail with their own class's message.
            uzunSeri.EvrakSeri = new string('S', 21);
            uzunPlasiyer.CariPlasiyerAdi = new string('P', 251);
            Assert.StartsWith("Kayıt edilemiyor(FtrFisCI)", sv.Kayit(Aktar(firma, uzunSeri)).IslemSonucAciklama);
            Assert.StartsWith("Kayıt edilemiyor(CariKartCI)", sv.Kayit(Aktar(firma, uzunPlasiyer)).IslemSonucAciklama);
            Assert.Equal(1, Faturalar());

            // Both currencies local: the amount is posted as it is, also with no account rate.
            FtrFisCL kursuz = Iyi();
            // With both currencies TL, a rate of 0 still posts 50 TL. The ledger line keeps DKURU
            // 0, and the voucher gets number 2, the next after the first saved row.
            kursuz.CariDovizKuru = 0;
            Assert.Equal("", sv.Kayit(Aktar(firma, kursuz)).IslemSonucAciklama);
            Assert.Equal("54 54 2 50 0 0 0 TL 0 DV-1", Cari(firma).Last());
        }

        /// <summary>A sale invoice (A-7) of the customer, cancelled unless told otherwise.</summary>
        private static long Fatura(long firma, long cari, int faturaTuru, string para, decimal kur, decimal tutar, bool iptal = true)
        {
            // Written through the invoice class with series A-7, a due date 30 days after T and
            // the customer's card ID.
            long id = new FtrFisCI().Kayit(new FtrFisCL
            {
                FirmaId = firma, IslemYili = 2024, SubeId = 1, IslemTuru = 52, FaturaTuru = faturaTuru, EvrakSeri = "A", EvrakNo = 7, EvrakTarihi = T,
                FisTarihi = T, VadeTarihi = T.AddDays(30), Aciklama = "Satış", ParaCinsi = para, DovizKuru = kur, FaturaTutari = tutar, CariKartId = cari
            }, I).Id;
            // Cancellation is set by a direct update of FATURAIPTAL, which is what puts the
            // invoice on the restore list.
            if (iptal) VtIslem.ExecuteNonQuery("UPDATE FTR_FIS SET FATURAIPTAL = 1 WHERE ID = " + id, TestKurum.Kod);
            return id;
        }

        private static CydaLioFaturaIptalDuzenlemeType Duzenle(long firma, params long[] faturalar) =>
            new CydaLioFaturaIptalDuzenlemeType { ServisKontrol = I, FirmaId = firma, FtrFisIdList = faturalar.ToList() };

        /// <summary>
        /// Lists the firm's cancelled invoices awaiting restore; a request with no invoice IDs is
        /// enough for the listing.
        /// </summary>
        private static DataTable IptalListe(long firma) => new CydaLioFaturaIptalDuzenlemeSV().Liste(Duzenle(firma)).Data.Tables["FTRIPTALLISTE"];

        [Fact]
        public void J28_IptalDuzenleme_IptalFaturaGeriAlinirCariKayitlariKurulur()
        {
            long firma = TestKurum.YeniFirma();
            string musteri = "J28 Müşteri " + firma;
            long fatura = Fatura(firma, Kart(firma, musteri), 1, "USD", 30m, 100m);
            DataRow satir = IptalListe(firma).Rows.Cast<DataRow>().Single();
            // The list row carries the invoice ID, the account title and the amount.
            Assert.Equal(fatura + " " + musteri + " 100", satir["FTRFISID"] + " " + satir["CARIUNVANI"] + " " + ((decimal)satir["FATURATUTARI"]).ToString("0.##"));

            Assert.Equal("", new CydaLioFaturaIptalDuzenlemeSV().Kayit(Duzenle(firma, fatura)).IslemSonucAciklama);
            Assert.Empty(IptalListe(firma).Rows);
            // Restored at its own rate: 100 USD × 30 debits 3000 TL with a foreign debit of 100,
            // under voucher 1 and A-7.
            Assert.Equal(new[] { "52 52 1 3000 0 100 0 USD 30 A-7" }, Cari(firma));
        }

        [Fact]
        public void J28_Kurallar_SiparisiAsanFaturaGeriAlinmaz_HataliCariFisiTumListeyiGeriAlir()
        {
            long firma = TestKurum.YeniFirma();
            long cari = Kart(firma, "J28 Kural " + firma);
            var sv = new CydaLioFaturaIptalDuzenlemeSV();
            const string stok = "FTRFISID, SIPHAREKETID, DEPOMIKTAR";

            // An order line of 10, 6 of it on a live invoice: the cancelled invoice's 5 no longer fits, 4 does.
            long siparis = Ekle("SIP_HAREKET", "DEPOMIKTAR", 10m);
            Ekle("STOK_HAREKET", stok, Fatura(firma, cari, 1, "TL", 1, 60m, false), siparis, 6m);
            long iptal = Fatura(firma, cari, 1, "TL", 1, 50m);
            long hareket = Ekle("STOK_HAREKET", stok, iptal, siparis, 5m);
            // 6 on the live invoice plus 5 makes 11, over the 10 ordered, so the restore is
            // refused.
            Assert.Equal("Sipariş başka bir faturada kullanılmış veya iptal edilmiş(CydaLioFaturaIptalDuzenlemeSV-KY)", sv.Kayit(Duzenle(firma, iptal)).IslemSonucAciklama);
            // With 4 units, 6 + 4 = 10 fits exactly.
            VtIslem.ExecuteNonQuery("UPDATE STOK_HAREKET SET DEPOMIKTAR = 4 WHERE ID = " + hareket, TestKurum.Kod);
            // Another cancelled invoice with 1 of it: each fits alone (6 + 4, 6 + 1), not both together.
            long ikinci = Fatura(firma, cari, 1, "TL", 1, 10m);
            Ekle("STOK_HAREKET", stok, ikinci, siparis, 1m);
            // Restoring both in one list would need 6 + 4 + 1 = 11, so the whole list is refused,
            // though each invoice fits alone.
            Assert.Equal("Sipariş başka bir faturada kullanılmış veya iptal edilmiş(CydaLioFaturaIptalDuzenlemeSV-KY)", sv.Kayit(Duzenle(firma, iptal, ikinci)).IslemSonucAciklama);

            // An invoice linked to a voucher of another kind fails the whole list; one linked to no voucher is refused.
            long yanlis = Fatura(firma, cari, 1, "TL", 1, 70m);
            // A voucher of the purchase kind, used to give a sale invoice a voucher that does not
            // match its type.
            long alisFisi = new CariFisCI().Kayit(new CariFisCL { FirmaId = firma, IslemYili = 2024, IslemTuru = new CariIslemTuru().FtrAlis }, I).Id;
            VtIslem.ExecuteNonQuery("UPDATE FTR_FIS SET CARIFISID = " + alisFisi + " WHERE ID = " + yanlis, TestKurum.Kod);
            // The mismatched voucher refuses the whole list and leaves the valid invoice cancelled
            // too, so all three cancelled invoices stay listed.
            Assert.Equal("Fatura cari hareketleri geçersiz. Fişi iptal edip tekrar giriniz(CydaLioFaturaIptalDuzenlemeSV-KY)", sv.Kayit(Duzenle(firma, iptal, yanlis)).IslemSonucAciklama);
            Assert.Equal(3, IptalListe(firma).Rows.Count);
            // 1000 past the purchase voucher is expected to hit no voucher in this fresh firm's
            // data, which gives the undefined-voucher message.
            VtIslem.ExecuteNonQuery("UPDATE FTR_FIS SET CARIFISID = " + (alisFisi + 1000) + " WHERE ID = " + yanlis, TestKurum.Kod);
            Assert.Equal("Cari fişi tanımsız(CydaLioFaturaIptalDuzenlemeSV-KY)", sv.Kayit(Duzenle(firma, yanlis)).IslemSonucAciklama);
            // An invoice with FaturaTuru 3 gets no account record kind, so it is refused.
            Assert.Equal("Cari kayıt türü oluşmadı(CydaLioFaturaIptalDuzenlemeSV-KY)", sv.Kayit(Duzenle(firma, Fatura(firma, cari, 3, "TL", 1, 10m))).IslemSonucAciklama);

            Assert.Equal("", sv.Kayit(Duzenle(firma, iptal)).IslemSonucAciklama);
            // Only the restored invoice appears, with a 50 TL debit. The join in Cari drops the
            // live and refused invoices, as none has a matching voucher and ledger line.
            Assert.Equal(new[] { "52 52 1 50 0 0 0 TL 1 A-7" }, Cari(firma));
        }
    }
}
