/*
 * Drives the customer definition services (special codes, group headers and details, labels,
 * account periods, sales reps, routes, general discounts) through their public service methods, as
 * a client would. Every test opens a fresh firm through TestKurum.YeniFirma, so codes start at 1
 * and every list holds only that test's rows. Kayit with Kodu 0 takes the next code, and with an
 * existing Id it updates that row; most calls return the refreshed list. KayitKonumlan moves by
 * code with KAYITILK, KAYITONCEKI, KAYITSONRAKI and KAYITSON. The assertions treat IslemSonuc
 * false as success, and the last tests check that blank names and records still in use leave the
 * data unchanged.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cari.Lib.CLib;
using Cari.WS.CIslem;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.WS.CydaLioServis;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Xunit;

namespace CydaLio.Tests
{
    /// <summary>The customer definition jobs J13-J20, called as a client calls them.</summary>
    public class CariTanimTests
    {
        /// <summary>
        /// Expression-bodied, so each use builds a new request through TestKurum.Istek().
        /// </summary>
        private static ServisIstek I => TestKurum.Istek();

        /// <summary>
        /// Saves a customer card of the given kind and title through CariKartCI and gives back the
        /// Id from the saved result; the code is left to the service.
        /// </summary>
        private static long Kart(long firma, int cinsi, string unvani) =>
            new CariKartCI().Kayit(new CariKartCL { FirmaId = firma, KartCinsi = cinsi, Unvani = unvani }, I).Id;

        /// <summary>
        /// Keeps row order, so array assertions on its result check order as well as content; each
        /// cell goes through ToString, so a DBNull cell becomes an empty string.
        /// </summary>
        private static string[] Sutun(DataTable dt, string kolon) => dt.Rows.Cast<DataRow>().Select(r => r[kolon].ToString()).ToArray();

        [Fact]
        public void J13_OzelKod_KayitOkuKonumlanIptal()
        {
            long firma = TestKurum.YeniFirma();
            var sv = new CydaLioCariOzelKodTanitimiSV();
            // Tip is fixed at 2 for every request in this test; kodu 0 asks the service for the
            // next code, and id 0 means a new row.
            CydaLioCariOzelKodTanitimiType T(int kodu, string adi = null, long id = 0) => new CydaLioCariOzelKodTanitimiType
            { ServisKontrol = I, CariOzelKodCLib = new CydaLioCariOzelKodCL { Id = id, FirmaId = firma, Tip = 2, Kodu = kodu, Adi = adi } };

            // The firm is new, so the first automatic code is 1.
            Assert.Equal(1, sv.Kayit(T(0, "Bayi")).CariOzelKodCLib.Kodu);
            // An explicit code of 5 is accepted, so codes need not be consecutive.
            long id = sv.Kayit(T(5, "Toptan")).CariOzelKodCLib.Id;
            // SonGrupKodu reports the highest code in use, which is 5 and not 2.
            Assert.Equal(5, sv.SonGrupKodu(T(0)).SonGrupKodu);
            // Nothing lies between codes 1 and 5, so the previous record from 5 is "Bayi".
            Assert.Equal("Bayi", sv.KayitKonumlan("KAYITONCEKI", T(5)).CariOzelKodCLib.Adi);
            // Passing the existing id renames row 5 instead of adding a third row, and the
            // returned list stays in code order.
            Assert.Equal(new[] { "Bayi", "Toptancı" }, Sutun(sv.Kayit(T(5, "Toptancı", id)).Data.Tables["CARIOZELKOD"], "ADI"));
            Assert.True(sv.OkuKey(T(5)).CariOzelKodCLib.KayitVarmi);
            // Cancels by id; the OkuKey that follows shows code 5 is gone.
            Assert.False(sv.Iptal(T(5, null, id)).IslemSonuc);
            Assert.False(sv.OkuKey(T(5)).CariOzelKodCLib.KayitVarmi);
            // Only "Bayi" is left in the list.
            Assert.Single(sv.OzelKodTable(T(0)).Data.Tables["CARIOZELKOD"].Rows);
        }

        [Fact]
        public void J14_J15_GrupBaslikVeDetay_AyriNumaralanir()
        {
            long firma = TestKurum.YeniFirma();
            var baslik = new CydaLioCariGrupBaslikTanitimiSV();
            var detay = new CydaLioCariGrupDetayTanitimiSV();
            // Shared by both services; headers are built with ParentId 0 and details with the
            // header's Id as parent.
            CydaLioCariGrupCL G(long parent, int kodu, string adi = null, long id = 0) => new CydaLioCariGrupCL { Id = id, FirmaId = firma, ParentId = parent, Kodu = kodu, Adi = adi };

            CydaLioCariGrupBaslikTanitimiType B(string adi = null) => new CydaLioCariGrupBaslikTanitimiType { ServisKontrol = I, CariGrupCLib = G(0, 0, adi) };
            // The header's Id becomes the parent of every detail below.
            long b = baslik.Kayit(B("Bölge")).CariGrupCLib.Id;
            baslik.Kayit(B("Sektör"));
            // Two headers give a last code of 2.
            Assert.Equal(2, baslik.SonGrupKodu(B()).SonGrupKodu);
            Assert.Equal("Sektör", baslik.KayitKonumlan("KAYITSON", B()).CariGrupCLib.Adi);

            CydaLioCariGrupDetayTanitimiType D(int kodu, string adi = null, long id = 0) => new CydaLioCariGrupDetayTanitimiType { ServisKontrol = I, CariGrupCLib = G(b, kodu, adi, id) };
            // The details of header b are numbered apart from the headers, so the first detail
            // gets code 1 even though codes 1 and 2 are taken by headers.
            Assert.Equal(1, detay.Kayit(D(0, "Lefkoşa")).CariGrupCLib.Kodu);
            long girne = detay.Kayit(D(0, "Girne")).CariGrupCLib.Id;
            // GrupTable returns both the detail list and its last code in one answer.
            var liste = detay.GrupTable(D(0));
            Assert.Equal(2, liste.SonGrupKodu);
            Assert.Equal(new[] { "Lefkoşa", "Girne" }, Sutun(liste.Data.Tables["CARIGRUP"], "ADI"));
            // The record after code 1 within this parent is code 2, "Girne".
            Assert.Equal("Girne", detay.KayitKonumlan("KAYITSONRAKI", D(1)).CariGrupCLib.Adi);
            // Cancelling Girne returns the parent's remaining details, now only Lefkoşa.
            Assert.Single(detay.Iptal(D(2, null, girne)).Data.Tables["CARIGRUP"].Rows);
            Assert.Equal(2, baslik.SabitYukleme(B()).Data.Tables["CARIGRUP"].Rows.Count);
        }

        [Fact]
        public void J16_Etiket_KayitOkuKonumlanIptal()
        {
            long firma = TestKurum.YeniFirma();
            var sv = new CydaLioCariEtiketTanitimiSV();
            CydaLioCariEtiketTanitimiType T(long kodu, string adi = null, long id = 0) => new CydaLioCariEtiketTanitimiType
            { ServisKontrol = I, CariEtiketCLib = new CydaLioCariEtiketCL { Id = id, FirmaId = firma, Kodu = kodu, Adi = adi } };

            // Labels carry a long code; code 0 asks for the next one.
            long id = sv.Kayit(T(0, "VIP")).CariEtiketCLib.Id;
            // Kayit returns the whole label list in code order, including the row just added.
            Assert.Equal(new[] { "VIP", "Riskli" }, Sutun(sv.Kayit(T(0, "Riskli")).Data.Tables["CARIETIKET"], "ADI"));
            Assert.Equal(2, sv.SonEtiketKodu(T(0)).SonEtiketKodu);
            // KAYITILK lands on the lowest code, 1.
            Assert.Equal("VIP", sv.KayitKonumlan("KAYITILK", T(0)).CariEtiketCLib.Adi);
            Assert.Equal("Riskli", sv.OkuKey(T(2)).CariEtiketCLib.Adi);
            // Cancels VIP (code 1) by id and returns the single remaining label.
            Assert.Single(sv.Iptal(T(1, null, id)).Data.Tables["CARIETIKET"].Rows);
            Assert.Single(sv.SabitYukleme(T(0)).Data.Tables["CARIETIKET"].Rows);
        }

        [Fact]
        public void J17_HesapDonemi_KayitOkuKonumlanIptal()
        {
            long firma = TestKurum.YeniFirma();
            var sv = new CydaLioCariHesapDonemiTanitimiSV();
            // Every request carries the description "Yıllık", so reads can be checked against it.
            CydaLioCariHesapDonemiTanitimiType T(long kodu, string adi = null, long id = 0) => new CydaLioCariHesapDonemiTanitimiType
            { ServisKontrol = I, CariHesapDonemiCLib = new CydaLioCariHesapDonemiCL { Id = id, FirmaId = firma, Kodu = kodu, Adi = adi, Aciklama = "Yıllık" } };

            long id = sv.Kayit(T(0, "2024")).CariHesapDonemiCLib.Id;
            sv.Kayit(T(0, "2025"));
            Assert.Equal(2, sv.SonCariHesapDonemiKodu(T(0)).SonCariHesapDonemiKodu);
            // Reading code 2 gives back the description stored with it.
            Assert.Equal("Yıllık", sv.OkuKey(T(2)).CariHesapDonemiCLib.Aciklama);
            // From code 2, the previous record is code 1, "2024".
            Assert.Equal("2024", sv.KayitKonumlan("KAYITONCEKI", T(2)).CariHesapDonemiCLib.Adi);
            // Saving with id 1 renames that period in place; it stays first in the list, so
            // Rows[0] is the renamed one.
            Assert.Equal("2024 Kapalı", sv.Kayit(T(1, "2024 Kapalı", id)).Data.Tables["CARIHESAPDONEMI"].Rows[0]["ADI"]);
            // After cancelling period 1, only "2025" is left in the list.
            Assert.Equal(new[] { "2025" }, Sutun(sv.Iptal(T(1, null, id)).Data.Tables["CARIHESAPDONEMI"], "ADI"));
            Assert.Single(sv.SabitYukleme(T(0)).Data.Tables["CARIHESAPDONEMI"].Rows);
        }

        /// <summary>
        /// Builds a sales rep request with card kind 2. Each rate becomes one tier covering sales
        /// from i*1000 to (i+1)*1000; rates 2 and 3 give 0–1000 at 2 and 1000–2000 at 3.
        /// </summary>
        private static CydaLioCariPlasiyerTanitimiType Plasiyer(long firma, long id, long kodu, string unvani, params decimal[] oranlar) => new CydaLioCariPlasiyerTanitimiType
        {
            ServisKontrol = I, FirmaId = firma,
            CariKartCLib = new CariKartCL { Id = id, FirmaId = firma, KartCinsi = 2, Kodu = kodu, Unvani = unvani },
            CariPlasiyerPirimCList = oranlar.Select((o, i) => new CydaLioCariPlasiyerPirimCL
            { BslSatisTutar = i * 1000, BtsSatisTutar = (i + 1) * 1000, SatisPirimOran = o }).ToList()
        };

        [Fact]
        public void J18_Plasiyer_IkiPrimKademesiyleKayitOkuIptal()
        {
            long firma = TestKurum.YeniFirma();
            var sv = new CydaLioCariPlasiyerTanitimiSV();
            // The rep is saved with two commission tiers.
            var kayit = sv.Kayit(Plasiyer(firma, 0, 0, "Ali Satıcı", 2, 3));
            Assert.False(kayit.IslemSonuc);
            // The save answer lists the firm's cards in CARIGLOBALTABLE, here only the new rep.
            Assert.Equal(new[] { "Ali Satıcı" }, Sutun(kayit.Data.Tables["CARIGLOBALTABLE"], "UNVANI"));
            long id = kayit.CariKartCLib.Id;
            // The first rep gets code 1, so reading by key 1 finds it.
            var oku = sv.OkuKey(Plasiyer(firma, 0, 1, null));
            Assert.Equal(id, oku.CariKartCLib.Id);
            // The rates come back with two decimals, in tier order.
            Assert.Equal(new[] { "2.00", "3.00" }, Sutun(oku.Data.Tables["PLASIYERPIRIM"], "SATISPIRIMORAN"));
            // With one rep saved under code 1, SonPlasiyerKodu already reports 2, so this value is
            // the next code to use.
            Assert.Equal(2, sv.SonPlasiyerKodu(Plasiyer(firma, 0, 0, null)).SonPlasiyerKodu);
            Assert.Equal(2, sv.SabitYukleme(Plasiyer(firma, 0, 0, null)).Data.Tables.Count);
            Assert.Equal("Ali Satıcı", sv.KayitKonumlan("KAYITSON", Plasiyer(firma, 0, 0, null)).CariKartCLib.Unvani);

            var satir = Plasiyer(firma, 0, 0, null);
            // The numeric ID column comes back as decimal, so it is unboxed as decimal before the
            // cast to long.
            satir.PlasiyerPirimId = (long)(decimal)oku.Data.Tables["PLASIYERPIRIM"].Rows[0]["ID"];
            // Removes the first tier by its PlasiyerPirimId.
            Assert.False(sv.PirimSatirIptal(satir).IslemSonuc);
            // The remaining tier keeps SIRA 2, so the other tiers are not renumbered after a
            // removal.
            Assert.Equal(new[] { "2" }, Sutun(sv.OkuId(Plasiyer(firma, id, 0, null)).Data.Tables["PLASIYERPIRIM"], "SIRA"));

            // Cancelling the rep empties both the rep list and the card list for this firm.
            var iptal = sv.Iptal(Plasiyer(firma, id, 0, null));
            Assert.False(iptal.IslemSonuc);
            Assert.Empty(iptal.Data.Tables["PLASIYERLISTE"].Rows);
            Assert.Empty(iptal.Data.Tables["CARIGLOBALTABLE"].Rows);
        }

        /// <summary>
        /// Builds a route header with an optional rep, plus its stops.
        /// </summary>
        private static CydaLioCariRootTanitimiType Root(long firma, long id, long kodu, string adi, long plasiyer = 0, params CydaLioCariRootDetayCL[] duraklar) => new CydaLioCariRootTanitimiType
        {
            ServisKontrol = I, FirmaId = firma,
            CariKartRootBaslikCLib = new CydaLioCariRootBaslikCL { Id = id, FirmaId = firma, Kodu = kodu, Adi = adi, PlasiyerId = plasiyer },
            CariKartRootDetayListCLib = duraklar.ToList()
        };

        /// <summary>
        /// A stop names a card and its visiting order; a branch of 0 means the card itself.
        /// </summary>
        private static CydaLioCariRootDetayCL Durak(long kart, int sira, int sube = 0) => new CydaLioCariRootDetayCL { CariKartId = kart, IslemSira = sira, CariSubeId = sube };

        /// <summary>
        /// Adds a branch row straight to CARI_KARTSUBE with the next free ID and SIRA 1, then
        /// returns that ID.
        /// </summary>
        private static int Sube(long kart, string adi)
        {
            // The scalar comes back as decimal, so it is unboxed as decimal before the cast to
            // int.
            int id = (int)(decimal)VtIslem.ExecuteScalar("SELECT COALESCE(MAX(ID), 0) + 1 FROM CARI_KARTSUBE", TestKurum.Kod);
            VtIslem.ExecuteNonQuery("INSERT INTO CARI_KARTSUBE (ID, CARIKARTID, SIRA, ADI) VALUES (" + id + ", " + kart + ", 1, '" + adi + "')", TestKurum.Kod);
            return id;
        }

        [Fact]
        public void J19_Root_SiraliDuraklarVeCariSubeSecimi()
        {
            long firma = TestKurum.YeniFirma();
            long a = Kart(firma, 1, "Müşteri A"), b = Kart(firma, 1, "Müşteri B");
            int sube = Sube(a, "A Girne Şubesi");
            // The selection list has one row per card and one per branch; a branch row shows the
            // branch name as its title.
            var secim = new CydaLioRootCariSecimListeSV().CariRootListe(new CydaLioRootCariSecimListeType { ServisKontrol = I, FirmaId = firma }).Data.Tables["CARIKARTROOTSECIM"];
            // Sorted because the service's row order is not what is checked here.
            Assert.Equal(new[] { "A Girne Şubesi", "Müşteri A", "Müşteri B" }, Sutun(secim, "UNVANI").OrderBy(s => s).ToArray());
            // A branch row carries its owning card's Id in ID and the branch in SUBEID.
            Assert.Equal(a.ToString(), secim.Select("SUBEID = " + sube)[0]["ID"].ToString());

            var sv = new CydaLioCariRootTanitimiSV();
            // Stops are given out of card order: card b first, then card a at its branch, then
            // card a itself.
            sv.Kayit(Root(firma, 0, 0, "Pazartesi", 0, Durak(b, 1), Durak(a, 2, sube), Durak(a, 3)));
            // The answer field for the last route code is named SonCariKodu.
            Assert.Equal(1, sv.SonRootKodu(Root(firma, 0, 0, null)).SonCariKodu);
            var oku = sv.OkuKey(Root(firma, 0, 1, null));
            Assert.Equal("Pazartesi", oku.CariKartRootBaslikCLib.Adi);
            DataTable duraklar = oku.Data.Tables["CARIKARTROOTDETAY"];
            // The stops come back in IslemSira order; the stop with a branch shows the branch name
            // instead of the card title.
            Assert.Equal(new[] { "Müşteri B", "A Girne Şubesi", "Müşteri A" }, Sutun(duraklar, "CARIUNVANI"));

            var satir = Root(firma, 0, 1, null);
            // Only the stop's Id is needed to remove it.
            satir.CariKartRootDetayCLib = new CydaLioCariRootDetayCL { Id = (long)(decimal)duraklar.Rows[0]["ID"] };
            Assert.False(sv.SatirIptal(satir).IslemSonuc);
            // Two of the three stops remain after the removal.
            Assert.Equal(2, sv.OkuKey(Root(firma, 0, 1, null)).Data.Tables["CARIKARTROOTDETAY"].Rows.Count);
            Assert.Equal("Pazartesi", sv.KayitKonumlan("KAYITILK", Root(firma, 0, 0, null)).CariKartRootBaslikCLib.Adi);

            // Cancels the header by its Id.
            Assert.False(sv.Iptal(Root(firma, oku.CariKartRootBaslikCLib.Id, 1, null)).IslemSonuc);
            // The header list is empty afterwards.
            Assert.Empty(sv.CariRootBaslikListe(Root(firma, 0, 0, null)).Data.Tables["CARIKARTROOTBASLIK"].Rows);
        }

        [Fact]
        public void J20_GenelIskonto_KayitVeListe()
        {
            long firma = TestKurum.YeniFirma();
            long a = Kart(firma, 1, "Müşteri A");
            Kart(firma, 1, "Müşteri B");
            // A kind-2 card is created so the check below shows it is left out of the discount
            // list.
            Kart(firma, 2, "Plasiyer");
            var sv = new CydaLioCariGenelIskontoTanitimiSV();
            // Only card a gets discounts; the card is picked by Id alone.
            sv.Kayit(new CydaLioCariGenelIskontoTanitimiType
            { ServisKontrol = I, CariKartCLibList = new List<CariKartCL> { new CariKartCL { Id = a, CariAlisIskonto = 5, CariSatisIskonto = 7.5m } } });
            // The list is requested by firm only.
            DataTable liste = sv.CariGenelIskontoListe(new CydaLioCariGenelIskontoTanitimiType { ServisKontrol = I, CariKartCLib = new CariKartCL { FirmaId = firma } }).Data.Tables["CARIGENELISKONTO"];
            // Only the two kind-1 cards are listed, and the rep card is not.
            Assert.Equal(new[] { "Müşteri A", "Müşteri B" }, Sutun(liste, "UNVANI"));
            // Row 0 is Müşteri A, with purchase discount 5 and sales discount 7.5.
            Assert.Equal(new[] { 5m, 7.5m }, new[] { (decimal)liste.Rows[0]["CARIALISISKONTO"], (decimal)liste.Rows[0]["CARISATISISKONTO"] });
        }

        [Fact]
        public void BosAdReddedilir_HicbirSeyYazilmaz()
        {
            long firma = TestKurum.YeniFirma();
            // A name made only of spaces counts as blank.
            var ozel = new CydaLioCariOzelKodTanitimiType { ServisKontrol = I, CariOzelKodCLib = new CydaLioCariOzelKodCL { FirmaId = firma, Tip = 1, Adi = "  " } };
            Assert.Equal("Adı boş geçilemez(CariGrupTanitimiSV)", new CydaLioCariOzelKodTanitimiSV().Kayit(ozel).IslemSonucAciklama);
            // Nothing was saved, so the last code stays 0.
            Assert.Equal(0, new CydaLioCariOzelKodTanitimiSV().SonGrupKodu(ozel).SonGrupKodu);

            var plasiyer = new CydaLioCariPlasiyerTanitimiSV();
            // An empty title is refused even though a tier is supplied.
            Assert.Equal("Plasiyer Adı boş geçilemez(CydaLioCariPlasiyerTanitimiSV)", plasiyer.Kayit(Plasiyer(firma, 0, 0, "", 1)).IslemSonucAciklama);
            // The rejected rep was not written.
            Assert.Empty(plasiyer.SabitYukleme(Plasiyer(firma, 0, 0, null)).Data.Tables["PLASIYERLISTE"].Rows);

            var root = new CydaLioCariRootTanitimiSV();
            // A null route name is refused as well.
            Assert.Equal("Cari Root Adı boş geçilemez(CydaLioCariRootTanitimiSV)", root.Kayit(Root(firma, 0, 0, null)).IslemSonucAciklama);
            Assert.Empty(root.CariRootBaslikListe(Root(firma, 0, 0, null)).Data.Tables["CARIKARTROOTBASLIK"].Rows);
        }

        [Fact]
        public void KullanilanKayitIptalEdilemez_HicbirSeySilinmez()
        {
            long firma = TestKurum.YeniFirma();
            var plasiyer = new CydaLioCariPlasiyerTanitimiSV();
            // The rep is saved with one tier, and its card Id is kept.
            long p = plasiyer.Kayit(Plasiyer(firma, 0, 0, "Veli Satıcı", 4)).CariKartCLib.Id;
            // The route points at the rep through PlasiyerId, which puts the rep in use.
            new CydaLioCariRootTanitimiSV().Kayit(Root(firma, 0, 0, "Salı", p));
            var iptal = plasiyer.Iptal(Plasiyer(firma, p, 0, null));
            // The refusal comes from CariKartCI, the card layer under the rep service.
            Assert.StartsWith("İptal edilemiyor(CariKartCI)", iptal.IslemSonucAciklama);
            var oku = plasiyer.OkuId(Plasiyer(firma, p, 0, null));
            // The card survives the refused cancel.
            Assert.True(oku.CariKartCLib.KayitVarmi);
            // Its single tier also survives, so no partial delete happened.
            Assert.Single(oku.Data.Tables["PLASIYERPIRIM"].Rows);
        }

        [Fact]
        public void BasligiIptalEdilemeyenRootDuraklariniKorur()
        {
            long firma = TestKurum.YeniFirma();
            long a = Kart(firma, 1, "Müşteri A");
            var sv = new CydaLioCariRootTanitimiSV();
            // Saves a route with two stops on the same card.
            long id = sv.Kayit(Root(firma, 0, 0, "Çarşamba", 0, Durak(a, 1), Durak(a, 2))).CariKartRootBaslikCLib.Id;
            // Another module's row that still points at the route header.
            VtIslem.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS TEST_ROOTZIYARET (ROOTBASLIKID NUMERIC(18) REFERENCES CYDALIO_CARIROOTBASLIK (ID))", TestKurum.Kod);
            // This row keeps the header referenced through the foreign key.
            VtIslem.ExecuteNonQuery("INSERT INTO TEST_ROOTZIYARET VALUES (" + id + ")", TestKurum.Kod);
            var iptal = sv.Iptal(Root(firma, id, 1, null));
            // The refusal comes from CydaLioCariRootBaslikCI.
            Assert.StartsWith("İptal edilemiyor(CydaLioCariRootBaslikCI)", iptal.IslemSonucAciklama);
            // Both stops are still there after the refused cancel, so the stops were not removed
            // ahead of the header.
            Assert.Equal(2, sv.OkuKey(Root(firma, 0, 1, null)).Data.Tables["CARIKARTROOTDETAY"].Rows.Count);
        }
    }
}
