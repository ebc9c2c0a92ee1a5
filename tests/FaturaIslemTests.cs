/*
 * Drives the LDS invoice intake, the receipt restore and the project merge services as a client
 * calls them. Each test asserts on the returned message or flag and then reads tables back by SQL.
 * LDS tests use the kurum named by appSettings "User". LdsHazir runs LdsHazirla once per process,
 * on the first Fatura call: it clears firm 9035 and references 903500–903599, then seeds the
 * account card, unit, stock card, branch, depot and two external users that Fatura's requests rely
 * on. Receipt and project tests use a fresh TestKurum firm and insert their rows directly. These
 * services return IslemSonuc false on success, and true with a message on refusal.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.ServiceModel;
using Cari.Lib.CLib;
using Cari.WS.CIslem;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.WS;
using CydaLio.WS.CIslem;
using CydaLio.WS.CydaLioServis;
using Galvarex.Common;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Xunit;

namespace CydaLio.Tests
{
    /// <summary>LDS invoice intake (J35), restore of cancelled receipts (J29) and project merge (J32), called as a client calls them.</summary>
    public class FaturaIslemTests
    {
        // The LDS service writes to the kurum of appSettings "User", which persists between runs:
        // its firm 9035 and references 9035xx are this file's own, cleared once per run.
        private static readonly string Lds = ConfigurationManager.AppSettings["User"];
        /// <summary>
        /// Lazy, so the clearing and seeding run once per process even when several tests build
        /// requests.
        /// </summary>
        private static readonly Lazy<bool> LdsHazir = new Lazy<bool>(LdsHazirla);

        /// <summary>
        /// Gives the first column of the first row as a long. The kurum defaults to the test kurum,
        /// and LDS reads pass Lds.
        /// </summary>
        private static long Say(string sql, string kurum = TestKurum.Kod) => ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(sql, kurum));

        private static long Ekle(string tablo, string kolonlar, string degerler)
        {
            // kolonlar and degerler each start with a comma, as they follow ID in the column and
            // value lists. Empty strings insert just the ID.
            long id = Say("SELECT COALESCE(MAX(ID), 0) + 1 FROM " + tablo);
            VtIslem.ExecuteNonQuery("INSERT INTO " + tablo + " (ID" + kolonlar + ") VALUES (" + id + degerler + ")", TestKurum.Kod);
            return id;
        }

        private static bool LdsHazirla()
        {
            Program.KurumHazirla(Lds);
            // Deletes child rows first, invoice lines before headers and rights before users. It
            // then adds stock card S1 with code 1 under the next ID, all in the LDS kurum.
            VtIslem.ExecuteNonQuery(
                "DELETE FROM LDS_FTRHAREKET WHERE LDSFTRFISID IN (SELECT ID FROM LDS_FTRFIS WHERE KAYITREFERANSID BETWEEN 903500 AND 903599);" +
                "DELETE FROM LDS_FTRFIS WHERE KAYITREFERANSID BETWEEN 903500 AND 903599;" +
                "DELETE FROM CYDALIO_DISSERYETKI WHERE DISSERVISKULLANICIID IN (SELECT ID FROM CYDALIO_DISSERKULLANICI WHERE FIRMAID = 9035);" +
                "DELETE FROM CYDALIO_DISSERKULLANICI WHERE FIRMAID = 9035; DELETE FROM CARI_KART WHERE FIRMAID = 9035;" +
                "DELETE FROM STOK_KART WHERE FIRMAID = 9035; DELETE FROM CYDALIO_STOKBIRIM WHERE FIRMAID = 9035;" +
                "DELETE FROM CYDALIO_FTRSUBE WHERE FIRMAID = 9035; DELETE FROM CYDALIO_STOKDEPO WHERE FIRMAID = 9035;" +
                "INSERT INTO STOK_KART (ID, FIRMAID, KARTCINSI, KODU, REFERANSKODU) SELECT COALESCE(MAX(ID), 0) + 1, 9035, 1, 1, 'S1' FROM STOK_KART", Lds);
            // Aimed at the LDS kurum, not the test kurum, so the records below land where the LDS
            // service reads them.
            var ist = new ServisIstek { KurumKod = Lds, KullaniciId = 1, LinkNo = 1, SistemTarih = DateTime.Now };
            // ReferansKodu 5001 is what Fatura's CariKodu names, and unit code 1 below is Satir's
            // default BirimKodu.
            new CariKartCI().Kayit(new CariKartCL { FirmaId = 9035, KartCinsi = 1, Unvani = "LDS Müşteri", ReferansKodu = "5001" }, ist);
            new CydaLioStokBirimCI().Kayit(new CydaLioStokBirimCL { FirmaId = 9035, Kodu = 1, Adi = "Adet" }, ist);
            long sube = new CydaLioFaturaSubeCI().Kayit(new CydaLioFaturaSubeCL { FirmaId = 9035, Adi = "LDS" }, ist).Id;
            // The branch and the depot become both users' defaults.
            long depo = new CydaLioStokDepoCI().Kayit(new CydaLioStokDepoCL { FirmaId = 9035, Adi = "LDS" }, ist).Id;
            // User 1 holds a service right; user 2, of the same name and password, holds none.
            foreach (int yetki in new[] { 1, 0 })
                new CydaLioDisSerKullaniciTanitimiSV().Kayit(new CydaLioDisKullaniciTanitimiType
                {
                    ServisKontrol = ist,
                    DisKullaniciCLib = new CydaLioDisSerKullaniciCL { FirmaId = 9035, Kodu = 2 - yetki, Adi = "lds", Sifre = "gizli", VarsayilanSubeId = sube, VarsayilanDepoId = depo },
                    DisSerKullaniciYetkiCLib = Enumerable.Repeat(new CydaLioDisSerKullaniciYetkiCL { YetkiServisId = 1 }, yetki).ToList()
                });
            return true;
        }

        /// <summary>
        /// A line of 2 × 50 = 100 net with the given rate and tax. Toplam is 100 plus the tax, so
        /// Satir(16, 16) totals 116.
        /// </summary>
        private static LdsFaturaHareketCL Satir(decimal oran, decimal kdv, int birim = 1) => new LdsFaturaHareketCL
        { StokKodu = "S1", BirimKodu = birim, Miktar = 2, Fiyat = 50, Tutar = 100, HesapTutar = 100, NetTutar = 100, KdvOrani = oran, KdvTutar = kdv, Toplam = 100 + kdv };

        private static FaturaIslemGType Fatura(long referans, string sifre, params LdsFaturaHareketCL[] satirlar)
        {
            // Reading the Lazy makes sure the LDS kurum is prepared before any request goes out.
            _ = LdsHazir.Value;
            // FaturaTutari is 200 plus the lines' tax, so lines (16, 16) and (0, 0) give 216. The
            // reference also serves as the invoice number.
            return new FaturaIslemGType
            {
                FirmaId = 9035, KullaniciKodu = 1, KullaniciAdi = "lds", KullaniciSifre = sifre, KayitReferansId = referans,
                FaturaTarihi = new DateTime(2024, 3, 5), IslemTuru = 52, FaturaTuru = 1, FaturaSeri = "A", FaturaNo = referans, CariKodu = 5001,
                KdvTuru = 1, ParaCinsi = "TL", DKuru = 1, FisToplam = 200, Tutar = 200, KdvTutari = satirlar.Sum(s => s.KdvTutar),
                FaturaTutari = 200 + satirlar.Sum(s => s.KdvTutar), LdsFtrHareketCLibList = satirlar.ToList()
            };
        }

        [Fact]
        public void J35_LdsFaturasiIkiKdvOranliSatirlaAlinirBulunurSilinir()
        {
            var sv = new LDSFaturaIslemSV();
            var fatura = Fatura(903501, "gizli", Satir(16, 16), Satir(0, 0));
            Assert.Equal("", sv.FaturaKayit(fatura).HataAciklama);
            Assert.True(sv.FaturaVarlikKontrol(fatura).KayitVarlikKontrol);
            DataTable satirlar = VtIslem.ExecuteReader("SELECT H.KDVORANI, H.KDVTUTAR, F.FATURATUTARI FROM LDS_FTRHAREKET H JOIN LDS_FTRFIS F ON F.ID = H.LDSFTRFISID " +
                                                       "WHERE F.KAYITREFERANSID = 903501 ORDER BY H.ID", Lds);
            // Both lines keep their rate and tax, and the join repeats the header total of 216 on
            // each.
            Assert.Equal(new object[] { 16m, 16m, 216m, 0m, 0m, 216m }, satirlar.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));

            // A wrong password refuses the delete, and the invoice stays.
            Assert.Equal("Yetkiniz Yok", sv.FaturaSil(Fatura(903501, "yanlis")).HataAciklama);
            Assert.True(sv.FaturaVarlikKontrol(fatura).KayitVarlikKontrol);
            Assert.Equal("", sv.FaturaSil(fatura).HataAciklama);
            Assert.False(sv.FaturaVarlikKontrol(fatura).KayitVarlikKontrol);
            // A second delete of the same reference finds nothing.
            Assert.Equal("Fatura Kaydı Bulunmamaktadır", sv.FaturaSil(fatura).HataAciklama);

            // Two LDS calls at once: each invoice is saved under its own ids.
            string ikinci = null;
            // The first action asserts inside itself. The second keeps its message in ikinci,
            // which is checked after Esanli's result is asserted null.
            Assert.Null(TestKurum.Esanli(() => Assert.Equal("", sv.FaturaKayit(Fatura(903503, "gizli", Satir(0, 0))).HataAciklama),
                                         () => ikinci = sv.FaturaKayit(Fatura(903504, "gizli", Satir(16, 16))).HataAciklama));
            Assert.Equal("", ikinci);
            // Counts the headers of the two references that have lines, so 2 means each call saved
            // its own header with its own line.
            Assert.Equal(2L, Say("SELECT COUNT(DISTINCT F.ID) FROM LDS_FTRFIS F JOIN LDS_FTRHAREKET H ON H.LDSFTRFISID = F.ID WHERE F.KAYITREFERANSID IN (903503, 903504)", Lds));

            // The program hosts the service under its own contract.
            List<ServiceHost> hostlar = Program.Hostla("http://localhost:8745/CydaLio");
            // The hosts are closed at once; only their descriptions are read after that.
            foreach (ServiceHost h in hostlar) h.Close();
            // The LDS host must expose exactly one endpoint, typed by the interface contract.
            Assert.Equal(typeof(ILDSFaturaIslemSV), hostlar.Single(h => h.Description.ServiceType == typeof(LDSFaturaIslemSV)).Description.Endpoints.Single().Contract.ContractType);
        }

        [Fact]
        public void J35_YanlisKullaniciBirimVeKdvReddedilir_AlinanFaturaIkinciKezAlinmaz()
        {
            var sv = new LDSFaturaIslemSV();
            string Hata(FaturaIslemGType f) => sv.FaturaKayit(f).HataAciklama;
            // Every case uses reference 903502. Each refused save must leave nothing, or the later
            // valid save would be refused as a duplicate.
            FaturaIslemGType baskaFirma = Fatura(903502, "gizli", Satir(0, 0)), yetkisiz = Fatura(903502, "gizli", Satir(0, 0));
            // Firm 9034 has no such user, and user 2 holds no service right.
            baskaFirma.FirmaId = 9034;
            yetkisiz.KullaniciKodu = 2;
            // A wrong password, another firm and a user without rights all give the same message.
            Assert.Equal(new[] { "Yetkiniz Yok", "Yetkiniz Yok", "Yetkiniz Yok" }, new[] { Fatura(903502, "yanlis", Satir(16, 16)), baskaFirma, yetkisiz }.Select(Hata));
            // The second line's unit 9 is not defined, so the invoice is refused, though its first
            // line is valid.
            Assert.Equal("Birim Kodu Tanımsız", Hata(Fatura(903502, "gizli", Satir(0, 0), Satir(16, 16, birim: 9))));
            Assert.Equal("Kdv Oranı 0-5-10-16-20 den biri olmalı", Hata(Fatura(903502, "gizli", Satir(18, 18))));
            // Rate 5 with a tax of 0 is refused, because any tax must be above 0.
            Assert.Equal("KdvTutar 0 dan büyük olmalı", Hata(Fatura(903502, "gizli", Satir(5, 0))));
            // A refused line takes its invoice header back with it.
            Assert.False(sv.FaturaVarlikKontrol(Fatura(903502, "")).KayitVarlikKontrol);

            Assert.Equal("", Hata(Fatura(903502, "gizli", Satir(0, 0))));
            // The same reference saved again is refused.
            Assert.Equal("KayıtReferansId daha önce kayıt edilmiş", Hata(Fatura(903502, "gizli", Satir(0, 0))));
        }

        // The receipt's slips in the order of its columns CARIFISID ... SENETCIROFISID.
        private static readonly string[] FisTablolari = { "CARI_FIS", "KASA_FIS", "BANKA_FIS", "CS_FIS", "CS_FIS", "CS_FIS", "CS_FIS", "CS_FIS", "CS_FIS" };

        private static long IptalMakbuz(long firma, out long[] fisler)
        {
            // Marks a row as cancelled with both a flag and a cancellation time.
            const string iptal = ", IPTALDURUMU, IPTALTARIHI", iptalDeger = ", 1, TIMESTAMP '2024-03-05 10:00:00'";
            long cari = new CariKartCI().Kayit(new CariKartCL { FirmaId = firma, KartCinsi = 1, Unvani = "Makbuz Müşterisi" }, TestKurum.Istek()).Id;
            // One slip per column, each in its own table, with the IDs kept in column order.
            fisler = FisTablolari.Select(t => Ekle(t, iptal, iptalDeger)).ToArray();
            // Header of receipt 77, cancelled the same way, pointing at the nine slips in the
            // column order of FisTablolari.
            return Ekle("FTR_ODEMEBASLIK", ", FIRMAID, CARIKARTID, FISNO, FISTARIHI, MAKBUZNO" + iptal +
                        ", CARIFISID, KASAFISID, BANKAFISID, FCEKFISID, FSENETFISID, MCEKFISID, MSENETFISID, CEKCIROFISID, SENETCIROFISID",
                        ", " + firma + ", " + cari + ", 1, TIMESTAMP '2024-03-01 00:00:00', 77" + iptalDeger + ", " + string.Join(", ", fisler));
        }

        /// <summary>
        /// A slip counts while either mark is left, the header only while both are. So fully
        /// cancelled gives 9 + 1 = 10, and fully restored gives 0.
        /// </summary>
        private static long IptalliSay(long id, long[] fisler) =>
            FisTablolari.Select((t, i) => Say("SELECT COUNT(*) FROM " + t + " WHERE (IPTALDURUMU = 1 OR IPTALTARIHI IS NOT NULL) AND ID = " + fisler[i])).Sum()
            + Say("SELECT COUNT(*) FROM FTR_ODEMEBASLIK WHERE IPTALDURUMU = 1 AND IPTALTARIHI IS NOT NULL AND ID = " + id);

        [Fact]
        public void J29_IptalMakbuzSlipleriyleGeriAlinir()
        {
            long firma = TestKurum.YeniFirma();
            long makbuz = IptalMakbuz(firma, out long[] fisler);
            var sv = new CydaLioFaturaOdemeIptalDuzenlemeSV();
            var istek = new CydaLioFaturaOdemeIptalDuzenlemeType { ServisKontrol = TestKurum.Istek(), FirmaId = firma };
            // The list row gives the header ID (a decimal as read from the database), the account
            // title and receipt number 77.
            DataRow satir = sv.Liste(istek).Data.Tables["FTRODEMEIPTALLISTE"].Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { (decimal)makbuz, "Makbuz Müşterisi", 77m }, new[] { "FTRODEMEBASLIKID", "CARIUNVANI", "MAKBUZNO" }.Select(k => satir[k]));

            istek.FtrOdemeBaslikIdList.Add(makbuz);
            var sonuc = sv.Kayit(istek);
            Assert.False(sonuc.IslemSonuc, sonuc.IslemSonucAciklama);
            // 0 shows that every slip lost both marks and the header lost at least one.
            Assert.Equal(0, IptalliSay(makbuz, fisler));
            // A restored receipt leaves the list.
            Assert.Empty(sv.Liste(istek).Data.Tables["FTRODEMEIPTALLISTE"].Rows);
        }

        [Fact]
        public void J29_BosSecimVeGecersizMakbuzHicbirSeyiGeriAlmaz()
        {
            long firma = TestKurum.YeniFirma();
            long makbuz = IptalMakbuz(firma, out long[] fisler);
            var sv = new CydaLioFaturaOdemeIptalDuzenlemeSV();
            CydaLioFaturaOdemeIptalDuzenlemeType Kayit(params long[] idler) =>
                sv.Kayit(new CydaLioFaturaOdemeIptalDuzenlemeType { ServisKontrol = TestKurum.Istek(), FirmaId = firma, FtrOdemeBaslikIdList = idler.ToList() });

            var bos = Kayit();
            // An empty selection is refused with IslemSonuc true.
            Assert.Equal(new object[] { true, "Ödeme/tahsilat makbuzları seçilmemiş(CydaLioFaturaOdemeIptalDuzenlemeSV)" }, new object[] { bos.IslemSonuc, bos.IslemSonucAciklama });
            // ID 0 matches no receipt, and the whole list fails with it, so the valid receipt
            // stays fully cancelled: 10 below.
            Assert.Equal("Makbuz Bulunamadı(CydaLioFaturaOdemeIptalDuzenlemeSV-KY)", Kayit(makbuz, 0).IslemSonucAciklama);
            Assert.Equal(10, IptalliSay(makbuz, fisler));
        }

        private static readonly string[] ProjeTablolari = { "BANKA_HAREKET", "CARI_HAREKET", "KASA_HAREKET", "CS_DETAY", "STOK_HAREKET", "FTR_GIDERHAREKET" };
        private static readonly string[] ProjeBaslikTablolari = { "TAKSITLISATIS_SOZLESME", "TAKSITLISATIS_ENTLOG", "SIP_FIS", "TEKLIF_FIS" };

        /// <summary>
        /// Rows tied to a project across all ten tables: detail tables by PROJEID, header tables by
        /// PROJEBASLIKID.
        /// </summary>
        private static long ProjeSay(long proje) =>
            ProjeTablolari.Sum(t => Say("SELECT COUNT(*) FROM " + t + " WHERE PROJEID = " + proje)) +
            ProjeBaslikTablolari.Sum(t => Say("SELECT COUNT(*) FROM " + t + " WHERE PROJEBASLIKID = " + proje));

        [Fact]
        public void J32_IkiProjeBirlestirilir_KaynakIptalEdilir()
        {
            var sv = new CydaLioProjeBaslikBirlestirmeSV();
            // Project IDs are the firm ID × 10 plus a digit, so IDs differ from firm to firm.
            long firma = TestKurum.YeniFirma(), kaynak = firma * 10 + 1, hedef = firma * 10 + 2, diger = firma * 10 + 3;
            var istek = new CydaLioProjeBaslikBirlestirmeType { ServisKontrol = TestKurum.Istek(), FirmaId = firma, KaynakProjeId = kaynak, HedefProjeId = hedef };
            void Proje(long id, long parent, int kodu, string adi, int pasif = 0) => VtIslem.ExecuteNonQuery(
                "INSERT INTO FTR_PROJE (ID, FIRMAID, PARENTID, KODU, ADI, PASIFMI) VALUES (" + id + ", " + firma + ", " + parent + ", " + kodu + ", '" + adi + "', " + pasif + ")", TestKurum.Kod);
            // The source Otel gets children Temel (code 1) and Çatı (code 2), and the target gets
            // Bahçe (code 1). diger is passive and only holds rows.
            Proje(kaynak, 0, 1, "Otel");
            Proje(hedef, 0, 2, "Otel Yeni");
            Proje(diger, 0, 3, "Eski", 1);
            Proje(firma * 10 + 4, kaynak, 1, "Temel");
            Proje(firma * 10 + 5, kaynak, 2, "Çatı");
            Proje(firma * 10 + 6, hedef, 1, "Bahçe");
            // Each of the six detail tables gets one source row and one diger row.
            foreach (string t in ProjeTablolari) { Ekle(t, ", PROJEID", ", " + kaynak); Ekle(t, ", PROJEID", ", " + diger); }
            // The four header tables get source rows only.
            foreach (string t in ProjeBaslikTablolari) Ekle(t, ", PROJEBASLIKID", ", " + kaynak);

            // The lookup lists five of the firm's six project rows.
            Assert.Equal(5, sv.SabitYukleme(istek).Data.Tables[0].Rows.Count);
            var sonuc = sv.ProjeBaslikBirlestirme(istek);
            Assert.False(sonuc.IslemSonuc, sonuc.IslemSonucAciklama);

            // After the merge the source has 0 rows, the target 6 + 4 = 10, and diger keeps its 6.
            Assert.Equal(new long[] { 0, 10, 6 }, new[] { kaynak, hedef, diger }.Select(ProjeSay));
            DataTable altlar = VtIslem.ExecuteReader("SELECT ADI, KODU FROM FTR_PROJE WHERE PARENTID = " + hedef + " ORDER BY KODU", TestKurum.Kod);
            // The source's children move under the target and are renumbered after Bahçe's code 1,
            // in their old code order: Temel becomes 2 and Çatı 3.
            Assert.Equal(new object[] { "Bahçe", 1m, "Temel", 2m, "Çatı", 3m }, altlar.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));

            // Cancelling the emptied source deletes its project row.
            Assert.False(sv.Iptal(istek).IslemSonuc);
            Assert.Equal(0, Say("SELECT COUNT(*) FROM FTR_PROJE WHERE ID = " + kaynak));
        }

        [Fact]
        public void J32_TanimsizProjelerBirlestirilmez()
        {
            var ist = TestKurum.Istek();
            long firma = TestKurum.YeniFirma(), proje = firma * 10 + 1;
            VtIslem.ExecuteNonQuery("INSERT INTO FTR_PROJE (ID, FIRMAID, PARENTID, KODU, ADI) VALUES (" + proje + ", " + firma + ", 0, 1, 'Otel')", TestKurum.Kod);
            string Hata(long kaynak, long hedef) => new CydaLioProjeBaslikBirlestirmeSV().ProjeBaslikBirlestirme(new CydaLioProjeBaslikBirlestirmeType
            { ServisKontrol = ist, FirmaId = firma, KaynakProjeId = kaynak, HedefProjeId = hedef }).IslemSonucAciklama;
            // proje + 1 is never inserted, so it is undefined whether given as source or as
            // target.
            Assert.Equal("Kaynak proje tanımsız(CydaLioProjeBaslikBirlestirmeSV-KY)", Hata(proje + 1, proje));
            Assert.Equal("Hedef proje tanımsız(CydaLioProjeBaslikBirlestirmeSV-KY)", Hata(proje, proje + 1));
        }
    }
}
