/*
 * Covers the definition services for invoice branches, invoice number ranges, invoice and project
 * special codes, cost centres, project selection and external-service users, each on a fresh firm
 * of the test kurum. Tests save through the service as the screen does. They read back through
 * OkuKey, OkuId, record navigation or the lists, and some check tables by SQL. In the branch and
 * special-code tests, rows saved with code 0 are given the next code, which the later reads by
 * code rely on. Refusals come back as IslemSonuc true with a message.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.WS.CIslem;
using CydaLio.WS.CydaLioServis;
using Fatura.Lib.CInterface;
using Fatura.WS.FaturaServis;
using Galvarex.Common;
using GalvarexDestek.WS.Vt;
using Xunit;

namespace CydaLio.Tests
{
    /// <summary>Invoice branches, number ranges, special codes, cost centres, projects and external-service users (J24-J27, J31, J33, J34).</summary>
    public class FaturaTanitimTests
    {
        private static long Say(string sql) => ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(sql, TestKurum.Kod));

        /// <summary>
        /// Values of one column across all rows, compared as objects, so IDs read from the database
        /// compare as decimals.
        /// </summary>
        private static IEnumerable<object> Kolon(DataTable dt, string kolon) => dt.Rows.Cast<DataRow>().Select(r => r[kolon]);

        /// <summary>
        /// A request carrying one branch record. Id and Kodu default to 0.
        /// </summary>
        private static CydaLioFaturaSubeTanitimiType SubeIstek(long firma, string adi = null, long kodu = 0, long id = 0, long faturaRaporId = 0) =>
            new CydaLioFaturaSubeTanitimiType
            {
                ServisKontrol = TestKurum.Istek(), FirmaId = firma,
                FtrSubeCLib = new CydaLioFaturaSubeCL { Id = id, FirmaId = firma, Kodu = kodu, Adi = adi, FaturaRaporId = faturaRaporId }
            };

        /// <summary>
        /// Saves a branch named Merkez with code 0 and gives the returned record, whose Id the
        /// tests use.
        /// </summary>
        private static CydaLioFaturaSubeCL Sube(long firma, long faturaRaporId = 0) =>
            new CydaLioFaturaSubeTanitimiSV().Kayit(SubeIstek(firma, "Merkez", faturaRaporId: faturaRaporId)).FtrSubeCLib;

        /// <summary>
        /// The last-entered number defaults to 0; J25 shows the service then stores the start
        /// number.
        /// </summary>
        private static CydaLioFaturaNoIslemleriCL Aralik(long kullanici, string seri, long bas, long bit, long son = 0) =>
            new CydaLioFaturaNoIslemleriCL { KullaniciId = kullanici, FaturaSeri = seri, FaturaBaslangicNo = bas, FaturaBitisNo = bit, FaturaNoSonGirilen = son };

        /// <summary>Saves the branch's ranges; the rows carry no SubeId, as the screen's list has none.</summary>
        private static CydaLioFaturaNoIslemleri FaturaNoKayit(long sube, params CydaLioFaturaNoIslemleriCL[] liste)
        {
            // The list stands for all of the branch's ranges after the save. An empty list clears
            // them, and the branch cancel test relies on that.
            return new CydaLioFaturaNoIslemleriSV().Kayit(new CydaLioFaturaNoIslemleri { ServisKontrol = TestKurum.Istek(), SubeId = sube, FtrNoIslemList = liste.ToList() });
        }

        [Fact]
        public void J24_SubeTasarimlariylaKaydedilirOkunur()
        {
            long firma = TestKurum.YeniFirma();
            string kurum = TestKurum.Istek().KurumKod;
            // Stores a two-byte design file under the given report ID in the content column of
            // CYDALIO_SERVISRAPOR.
            long Tasarim(long raporId, string adi) => new DosyaCI().Kayit(new DosyaCL
            {
                FirmaId = firma, RaporId = raporId, TabloAdi = "CYDALIO_SERVISRAPOR", KolonAdi = "ICERIK", Adi = adi, Icerik = new byte[] { 1, 2 }
            }, kurum).Id;
            long fatura = Tasarim(230, "Fatura A4");
            Tasarim(231, "İrsaliye");

            var sv = new CydaLioFaturaSubeTanitimiSV();
            var sabit = sv.SabitYukleme(SubeIstek(firma));
            // The design saved under 230 is the only entry in FATURADIZAYN, and the one under 231
            // the only entry in IRSALIYEDIZAYN.
            Assert.Equal(new object[] { (decimal)fatura }, Kolon(sabit.Data.Tables["FATURADIZAYN"], "ID"));
            Assert.Equal(new object[] { "İrsaliye" }, Kolon(sabit.Data.Tables["IRSALIYEDIZAYN"], "ADI"));

            Sube(firma, fatura);
            // The branch saved with code 0 is read back by code 1, the first code of the fresh
            // firm.
            var oku = sv.OkuKey(SubeIstek(firma, kodu: 1)).FtrSubeCLib;
            Assert.Equal(new object[] { true, "Merkez", fatura }, new object[] { oku.KayitVarmi, oku.Adi, oku.FaturaRaporId });
        }

        [Fact]
        public void J25_IkiKullanicininAraliklariKaydedilirOkunur()
        {
            long sube = Sube(TestKurum.YeniFirma()).Id;
            // A second service user with the next ID, unlocked.
            long diger = Say("SELECT MAX(ID) + 1 FROM SERVISKULLANICI");
            VtIslem.ExecuteNonQuery("INSERT INTO SERVISKULLANICI (ID, ADI, KILITLI) VALUES (" + diger + ", 'Kasiyer', 0)", TestKurum.Kod);
            // Besides two real ranges, a blank row for user 1 and an all-default row are passed.
            // Neither is stored, since Single below finds one row per user.
            var sonuc = FaturaNoKayit(sube, Aralik(1, "A", 100, 500), Aralik(diger, "B", 1000, 2000, 1500), Aralik(1, "", 0, 0), new CydaLioFaturaNoIslemleriCL());
            Assert.False(sonuc.IslemSonuc, sonuc.IslemSonucAciklama);

            var liste = new CydaLioFaturaNoIslemleriSV().Liste(new CydaLioFaturaNoIslemleri { ServisKontrol = TestKurum.Istek(), SubeId = sube });
            DataRow Satir(long k) => liste.Data.Tables["FATURANOISLEM"].Rows.Cast<DataRow>().Single(r => ObjeDonustur.GalvarexLong(r["KULLANICIID"]) == k);
            // User 1's range had no last number, so the start, 100, is stored as the last.
            Assert.Equal(new object[] { "A", 100m, 500m, 100m }, new[] { "FATURASERI", "FATURABASLANGICNO", "FATURABITISNO", "FATURANOSONGIRILEN" }.Select(c => Satir(1)[c]));
            // The given last number of 1500 is kept.
            Assert.Equal(new object[] { "B", 1500m }, new[] { "FATURASERI", "FATURANOSONGIRILEN" }.Select(c => Satir(diger)[c]));
        }

        [Fact]
        public void J25_HataliAralikHicbirSeyiDegistirmez()
        {
            long sube = Sube(TestKurum.YeniFirma()).Id;
            // The valid range is saved first; each refused save below must leave it as it is.
            FaturaNoKayit(sube, Aralik(1, "A", 100, 500));
            string Hata(CydaLioFaturaNoIslemleriCL satir) => FaturaNoKayit(sube, satir).IslemSonucAciklama;

            // Start equal to end, start above end, last below start (that message begins with the
            // value 99) and last above end are each refused.
            Assert.StartsWith("Fatura Başlangıç Numarası Bitiş Numarasına Eşit Olamaz!", Hata(Aralik(1, "A", 100, 100)));
            Assert.StartsWith("Fatura Başlangıç Numarası Bitiş Numarasından Büyük Olamaz!", Hata(Aralik(1, "A", 200, 100)));
            Assert.StartsWith("99Son Girilen Fatura Numarası, Fatura Başlangıç", Hata(Aralik(1, "A", 100, 500, 99)));
            Assert.StartsWith("Son Girilen Fatura Numarası, Fatura Bitiş", Hata(Aralik(1, "A", 100, 500, 501)));
            // Exactly one range ending at 500 remains, so no refused save replaced it.
            Assert.Equal(1, Say("SELECT COUNT(*) FROM CYDALIO_FTRNO WHERE FATURABITISNO = 500 AND SUBEID = " + sube));
        }

        [Fact]
        public void J26_FaturaOzelKodKaydetOkuGezIptal()
        {
            long firma = TestKurum.YeniFirma();
            var sv = new CydaLioFaturaOzelKodTanitimiSV();
            CydaLioFaturaOzelKodTanitimiType Istek(int tip, int kodu = 0, string adi = null, long id = 0) =>
                new CydaLioFaturaOzelKodTanitimiType { ServisKontrol = TestKurum.Istek(), FtrOzelKodCLib = new CydaLioFaturaOzelKodCL { Id = id, FirmaId = firma, Tip = tip, Tur = 1, Kodu = kodu, Adi = adi } };
            // Both type 1 codes are saved with code 0 and get 1 and 2; the type 2 code keeps 5.
            sv.Kayit(Istek(1, 0, "Toptan"));
            var ikinci = sv.Kayit(Istek(1, 0, "Perakende"));
            sv.Kayit(Istek(2, 5, "Başka tip"));
            // The save returns the list for the saved record's type only: the two type 1 rows.
            Assert.Equal(2, ikinci.Data.Tables["FTROZELKOD"].Rows.Count);

            Assert.Equal("Toptan", sv.OkuKey(Istek(1, 1)).FtrOzelKodCLib.Adi);
            // Moving next from code 1 reaches code 2, and from code 2 there is no record.
            Assert.Equal("Perakende", sv.KayitKonumlan("KAYITSONRAKI", Istek(1, 1)).FtrOzelKodCLib.Adi);
            Assert.False(sv.KayitKonumlan("KAYITSONRAKI", Istek(1, 2)).FtrOzelKodCLib.KayitVarmi);
            // The last code of type 1 is 2; type 2's code 5 is not counted.
            Assert.Equal(2, sv.SonGrupKodu(Istek(1)).SonGrupKodu);

            var iptal = sv.Iptal(Istek(1, id: ikinci.FtrOzelKodCLib.Id));
            Assert.False(iptal.IslemSonuc);
            // The cancel returns the refreshed list, now holding only Toptan.
            Assert.Equal(new object[] { "Toptan" }, Kolon(iptal.Data.Tables["FTROZELKOD"], "ADI"));
        }

        [Fact]
        public void J27_MasrafMerkeziKaydetOkuGezIptal()
        {
            long firma = TestKurum.YeniFirma();
            var sv = new CydaLioFaturaMasrafMerkeziTanitimiSV();
            CydaLioFaturaMasrafMerkeziTanitimiType Istek(long kodu = 0, string adi = null, long id = 0) =>
                new CydaLioFaturaMasrafMerkeziTanitimiType { ServisKontrol = TestKurum.Istek(), FtrMasrafMerkeziCLib = new CydaLioFaturaMasrafMerkeziCL { Id = id, FirmaId = firma, Kodu = kodu, Adi = adi } };
            // Üretim gets an assigned code, and Satış keeps 7.
            sv.Kayit(Istek(0, "Üretim"));
            var ikinci = sv.Kayit(Istek(7, "Satış"));
            Assert.False(ikinci.IslemSonuc, ikinci.IslemSonucAciklama);

            Assert.Equal("Satış", sv.OkuKey(Istek(7)).FtrMasrafMerkeziCLib.Adi);
            // Moving back from 7 lands on Üretim, so its assigned code is below 7.
            Assert.Equal("Üretim", sv.KayitKonumlan("KAYITONCEKI", Istek(7)).FtrMasrafMerkeziCLib.Adi);
            Assert.Equal(7, sv.SonMasrafMerkeziKodu(Istek()).SonMasrafMerkeziKodu);

            Assert.False(sv.Iptal(Istek(id: ikinci.FtrMasrafMerkeziCLib.Id)).IslemSonuc);
            // Only Üretim is left in the firm's list.
            Assert.Equal(new object[] { "Üretim" }, Kolon(sv.FtrMasrafMerkeziTable(Istek()).Data.Tables["FTRMASRAFMERKEZI"], "ADI"));
        }

        [Fact]
        public void J31_ProjeOzelKodKaydetOkuGezIptal()
        {
            long firma = TestKurum.YeniFirma();
            var sv = new CydaLioProjeOzelKodTanitimiSV();
            CydaLioProjeOzelKodTanitimiType Istek(int tur, int kodu = 0, string adi = null, long id = 0) =>
                new CydaLioProjeOzelKodTanitimiType { ServisKontrol = TestKurum.Istek(), ProjeOzelKodCLib = new CydaLioProjeOzelKodCL { Id = id, FirmaId = firma, Tip = 3, Tur = tur, Kodu = kodu, Adi = adi } };
            // Tip is 3 throughout. Bölge A and B of tur 1 get codes 1 and 2, and the tur 2 code
            // keeps 9.
            var ilk = sv.Kayit(Istek(1, 0, "Bölge A"));
            sv.Kayit(Istek(1, 0, "Bölge B"));
            sv.Kayit(Istek(2, 9, "Başka tür"));

            Assert.Equal("Bölge B", sv.OkuKey(Istek(1, 2)).ProjeOzelKodCLib.Adi);
            Assert.Equal("Bölge A", sv.OkuId(Istek(1, id: ilk.ProjeOzelKodCLib.Id)).ProjeOzelKodCLib.Adi);
            // The last record of tur 1 is Bölge B at code 2; code 9 of tur 2 is not reached.
            Assert.Equal("Bölge B", sv.KayitKonumlan("KAYITSON", Istek(1)).ProjeOzelKodCLib.Adi);

            sv.Iptal(Istek(1, id: ilk.ProjeOzelKodCLib.Id));
            var liste = sv.ProjeOzelKodTable(Istek(1));
            // After Bölge A is cancelled, the highest tur 1 code is still 2, and only Bölge B is
            // listed.
            Assert.Equal(2, liste.SonGrupKodu);
            Assert.Equal(new object[] { "Bölge B" }, Kolon(liste.Data.Tables["PROJEOZELKOD"], "ADI"));
        }

        [Fact]
        public void J33_ProjeListedenSecilir()
        {
            long firma = TestKurum.YeniFirma(), id = firma * 10;
            string kurum = TestKurum.Istek().KurumKod;
            void Proje(long pid, long parent, int kodu, string adi) => VtIslem.ExecuteNonQuery(
                "INSERT INTO FTR_PROJE (ID, FIRMAID, PARENTID, KODU, ADI) VALUES (" + pid + ", " + firma + ", " + parent + ", " + kodu + ", '" + adi + "')", kurum);
            // The tree is Otel, then Kaba inşaat, then Temel, with Okul also at the top. PARENTID
            // 0 marks a top project.
            Proje(id + 1, 0, 1, "Otel");
            Proje(id + 2, id + 1, 1, "Kaba inşaat");
            Proje(id + 3, id + 2, 1, "Temel");
            Proje(id + 4, 0, 2, "Okul");

            var sv = new CydaLioProjeSecimSV();
            var basliklar = sv.SabitYukleme(new CydaLioProjeSecimType { ServisKontrol = TestKurum.Istek(), FirmaId = firma }).Data.Tables[0];
            // Only top projects are listed, in code order.
            Assert.Equal(new object[] { "Otel", "Okul" }, Kolon(basliklar, "ADI"));

            long secilen = ObjeDonustur.GalvarexLong(basliklar.Rows[0]["ID"]);
            var detay = sv.ProjeDetay(new CydaLioProjeSecimType { ServisKontrol = TestKurum.Istek(), FirmaId = firma, ParentId = secilen });
            // The details of Otel take in both its child and its grandchild.
            Assert.Equal(new object[] { "Kaba inşaat", "Temel" }, Kolon(detay.Data.Tables["FTRPROJEDETAY"], "ADI"));
        }

        /// <summary>
        /// Saves an external user with no code, with one right per given service ID, and gives the
        /// result message.
        /// </summary>
        private static string DisKullaniciKayit(long firma, string adi, string sifre, long sube = 0, long depo = 0, params long[] yetkiler) =>
            new CydaLioDisSerKullaniciTanitimiSV().Kayit(new CydaLioDisKullaniciTanitimiType
            {
                ServisKontrol = TestKurum.Istek(),
                DisKullaniciCLib = new CydaLioDisSerKullaniciCL { FirmaId = firma, Adi = adi, Sifre = sifre, VarsayilanSubeId = sube, VarsayilanDepoId = depo },
                DisSerKullaniciYetkiCLib = yetkiler.Select(y => new CydaLioDisSerKullaniciYetkiCL { YetkiServisId = y }).ToList()
            }).IslemSonucAciklama;

        [Fact]
        public void J34_DisKullaniciIkiYetkiyleKaydedilir_OkumaYetkiTablosundaKalir()
        {
            long firma = TestKurum.YeniFirma();
            long depo = new CydaLioStokDepoCI().Kayit(new CydaLioStokDepoCL { FirmaId = firma, Adi = "Ana depo" }, TestKurum.Istek()).Id, sube = Sube(firma).Id;
            // Makes the branch user 1's default and the depot the branch's default, which the
            // lookup below lists.
            VtIslem.ExecuteNonQuery("INSERT INTO CYDALIO_KULLANICIYETKI (KULLANICIID, SUBEID, VARSAYILANSUBE) VALUES (1, " + sube + ", 1);" +
                                    "INSERT INTO CYDALIO_SUBEDEPOYETKI (SUBEID, DEPOID, VARSAYILANDEPO) VALUES (" + sube + ", " + depo + ", 1)", TestKurum.Kod);
            var sv = new CydaLioDisSerKullaniciTanitimiSV();
            var sabit = sv.SabitYukleme(new CydaLioDisKullaniciTanitimiType { ServisKontrol = TestKurum.Istek(), FirmaId = firma, KullaniciId = 1 }).Data;
            // Only that branch and depot are offered to user 1.
            Assert.Equal(new object[] { (decimal)sube, (decimal)depo }, new[] { "FTRSUBE", "STOKDEPO" }.Select(t => Kolon(sabit.Tables[t], "ID").Single()));
            // The save with rights 1 and 2 returns this message, yet the user and both rights are
            // written, as the reads below show.
            Assert.Equal("Servis Okuma Yetkiniz Yok", DisKullaniciKayit(firma, "lds", "gizli", sube, depo, 1, 2));

            // The user got code 1, the first of the fresh firm.
            long id = new CydaLioDisSerKullaniciCI().OkuKeyIdReturn(firma, 1, TestKurum.Kod);
            string sifre = ObjeDonustur.GalvarexString(VtIslem.ExecuteScalar("SELECT SIFRE FROM CYDALIO_DISSERKULLANICI WHERE ID = " + id, TestKurum.Kod));
            // The stored password is 64 characters long and does not contain the plain text.
            Assert.True(sifre.Length == 64 && !sifre.Contains("gizli"), sifre);
            string yetkiSay = "SELECT COUNT(*) FROM CYDALIO_DISSERYETKI WHERE DISSERVISKULLANICIID = " + id;
            Assert.Equal(2, Say(yetkiSay));

            var istek = new CydaLioDisKullaniciTanitimiType { ServisKontrol = TestKurum.Istek(), Id = id, DisKullaniciCLib = new CydaLioDisSerKullaniciCL { FirmaId = firma, Kodu = 1 } };
            var oku = sv.OkuKey(istek);
            // Reading the user back is refused: IslemSonuc is true, the message is set and no
            // record is returned.
            Assert.Equal(new object[] { true, "Servis Okuma Yetkiniz Yok", null }, new object[] { oku.IslemSonuc, oku.IslemSonucAciklama, oku.DisKullaniciCLib });

            sv.Iptal(istek);
            // Cancelling removes the user together with its rights.
            Assert.Equal(0, Say(yetkiSay) + Say("SELECT COUNT(*) FROM CYDALIO_DISSERKULLANICI WHERE ID = " + id));
        }

        [Fact]
        public void BosAdlarVeBosSifreMesajlariylaReddedilir()
        {
            long firma = TestKurum.YeniFirma();
            var ist = TestKurum.Istek();
            // Names of only spaces count as empty. Each service answers with its own exact text,
            // which these assertions pin.
            Assert.Equal("Adı boş geçilemez(CydaLioFaturaSubeTanitimiSV)", new CydaLioFaturaSubeTanitimiSV().Kayit(SubeIstek(firma, "  ")).IslemSonucAciklama);
            Assert.Equal("Adı boş geçilemez(CariGrupTanitimiSV)", new CydaLioFaturaOzelKodTanitimiSV().Kayit(
                new CydaLioFaturaOzelKodTanitimiType { ServisKontrol = ist, FtrOzelKodCLib = new CydaLioFaturaOzelKodCL { FirmaId = firma } }).IslemSonucAciklama);
            Assert.Equal("Masraf Merkezi Adı Boş Geçilemez! (CydaLioFaturaMasrafMerkeziTanitimiSV-KY)", new CydaLioFaturaMasrafMerkeziTanitimiSV().Kayit(
                new CydaLioFaturaMasrafMerkeziTanitimiType { ServisKontrol = ist, FtrMasrafMerkeziCLib = new CydaLioFaturaMasrafMerkeziCL { FirmaId = firma, Adi = "" } }).IslemSonucAciklama);
            Assert.Equal("Adı boş geçilemez(CariGrupTanitimiSV)", new CydaLioProjeOzelKodTanitimiSV().Kayit(
                new CydaLioProjeOzelKodTanitimiType { ServisKontrol = ist, ProjeOzelKodCLib = new CydaLioProjeOzelKodCL { FirmaId = firma, Adi = " " } }).IslemSonucAciklama);
            Assert.Equal("Adı boş geçilemez(CydaLioDisKullaniciTanitimiSV)", DisKullaniciKayit(firma, " ", "gizli"));
            Assert.Equal("Şifre boş geçilemez(CydaLioDisKullaniciTanitimiSV)", DisKullaniciKayit(firma, "lds", ""));
        }

        [Fact]
        public void KullanilanSubeIptalEdilemez_AraliklariSilininceIptalEdilir()
        {
            long firma = TestKurum.YeniFirma();
            long sube = Sube(firma).Id;
            FaturaNoKayit(sube, Aralik(1, "A", 1, 99));
            var sv = new CydaLioFaturaSubeTanitimiSV();

            // A branch with a number range cannot be cancelled, and the refusal carries a table
            // with one row.
            var red = sv.Iptal(SubeIstek(firma, id: sube));
            Assert.True(red.IslemSonuc);
            Assert.StartsWith("İptal edilemiyor(FtrSubeCI)", red.IslemSonucAciklama);
            Assert.Equal(1, red.Data.Tables[0].Rows.Count);

            // Saving an empty list clears the branch's range, after which the cancel succeeds and
            // deletes the row.
            FaturaNoKayit(sube);
            Assert.False(sv.Iptal(SubeIstek(firma, id: sube)).IslemSonuc);
            Assert.Equal(0, Say("SELECT COUNT(*) FROM CYDALIO_FTRSUBE WHERE ID = " + sube));
        }
    }
}
