/*
 * Runs the customer import, code change and merge services as a client does and checks the cards,
 * branches and references they leave behind. Cards are created through CariKartCI, and branches
 * and referencing rows are inserted directly with Oracle parameters or raw SQL. The merge tests
 * build a target with existing branch order numbers, then check how the source's branches are
 * renumbered and which references move. Failure cases check the exact explanation each service
 * returns.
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
using Oracle.DataAccess.Client;
using Xunit;

namespace CydaLio.Tests
{
    /// <summary>The customer jobs J21-J23 (import, code change, merge), called as a client calls them.</summary>
    public class CariIslemTests
    {
        private static ServisIstek I => TestKurum.Istek();

        /// <summary>
        /// Saves a type-1 card with only a title and returns its new id; the code is left to the
        /// save, and cards created one after another get 1 and 2.
        /// </summary>
        private static long Kart(long firma, string unvani) =>
            new CariKartCI().Kayit(new CariKartCL { FirmaId = firma, KartCinsi = 1, Unvani = unvani }, I).Id;

        /// <summary>
        /// Reads every card of the firm through the code-change service's table helper, so each
        /// test reads the same columns the services return.
        /// </summary>
        private static DataTable Cariler(long firma) => new CydaLioCariKoduDegistirmeSV().CariGlobalTable(firma, TestKurum.Kod);

        /// <summary>
        /// Returns the named column of the first row matching the filter as text, so the asserts
        /// compare strings; a filter that matches nothing makes the [0] index throw.
        /// </summary>
        private static string Deger(DataTable dt, string filtre, string kolon) => dt.Select(filtre)[0][kolon].ToString();

        private static long Sube(long kart, int sira)
        {
            // Takes the next free id as MAX + 1, and COALESCE makes it 1 on an empty table; the
            // scalar comes back as decimal and is cast to long.
            long id = (long)(decimal)VtIslem.ExecuteScalar("SELECT COALESCE(MAX(ID), 0) + 1 FROM CARI_KARTSUBE", TestKurum.Kod);
            VtIslem.ExecuteNonQuery("INSERT INTO CARI_KARTSUBE (ID, CARIKARTID, SIRA) VALUES (:id, :kart, :sira)",
                new List<OracleParameter> { new OracleParameter(":id", id), new OracleParameter(":kart", kart), new OracleParameter(":sira", sira) }, TestKurum.Kod);
            return id;
        }

        [Fact]
        public void J21_ExcelTransfer_OzelKodlarlaAktarirHataliListeyiAlmaz()
        {
            long firma = TestKurum.YeniFirma();
            long OzelKod(int tip, string adi) => new CydaLioCariOzelKodTanitimiSV().Kayit(new CydaLioCariOzelKodTanitimiType
            { ServisKontrol = I, CariOzelKodCLib = new CydaLioCariOzelKodCL { FirmaId = firma, Tip = tip, Adi = adi } }).CariOzelKodCLib.Id;
            // The type-1 code ends up in OZELKOD1ID and the type-3 code in OZELKOD3ID, and each is
            // matched to an import row by its name.
            long bayi = OzelKod(1, "Bayi"), girne = OzelKod(3, "Girne");
            Kart(firma, "Eski Müşteri");

            var sv = new CydaLioCariExcelTransferSV();
            CydaLioCariExcelTransferType T(bool sil, params CariKartCL[] kartlar) => new CydaLioCariExcelTransferType
            { ServisKontrol = I, FirmaId = firma, EskiKayitSil = sil, CariKartCLibList = kartlar.ToList() };
            CariKartCL M(string unvani, string referans, string ozel1 = null, string ozel3 = null) => new CariKartCL
            { FirmaId = firma, KartCinsi = 1, Kodu = 0, Unvani = unvani, ReferansKodu = referans, OzelKod1Adi = ozel1, OzelKod3Adi = ozel3 };

            // With EskiKayitSil set, the card made earlier is gone from the final list, and each
            // name given here is turned into its special code id.
            Assert.False(sv.Kayit(T(true, M("Ada Market", "R1", "Bayi"), M("Kıbrıs Ltd", "R2", null, "Girne"), M("Deniz Ticaret", "R3", "Bayi", "Girne"))).IslemSonuc);
            // A single blank title refuses the whole batch, so the valid card beside it is not
            // saved either.
            Assert.Equal("Cari ünvanı boş geçilemez(CydaLioCariExcelTransferSV)", sv.Kayit(T(false, M("Yeni Müşteri", "R4"), M(" ", "R5"))).IslemSonucAciklama);
            // A row with an existing reference code updates that card instead of adding one: the
            // final list still has three cards, with the new title.
            Assert.False(sv.Kayit(T(false, M("Ada Market Ltd", "R1"))).IslemSonuc);

            DataTable liste = Cariler(firma);
            Assert.Equal(new[] { "Ada Market Ltd", "Deniz Ticaret", "Kıbrıs Ltd" }, liste.Rows.Cast<DataRow>().Select(r => r["UNVANI"].ToString()).OrderBy(s => s).ToArray());
            // Kodu was sent as 0, and the first imported card was given code 1.
            Assert.Equal("1", Deger(liste, "REFERANSKODU = 'R1'", "KODU"));
            Assert.Equal(bayi.ToString(), Deger(liste, "REFERANSKODU = 'R1'", "OZELKOD1ID"));
            Assert.Equal(girne.ToString(), Deger(liste, "REFERANSKODU = 'R2'", "OZELKOD3ID"));
            Assert.Equal(new[] { bayi.ToString(), girne.ToString() }, new[] { Deger(liste, "REFERANSKODU = 'R3'", "OZELKOD1ID"), Deger(liste, "REFERANSKODU = 'R3'", "OZELKOD3ID") });
        }

        [Fact]
        public void J22_KoduDegistirme_YeniKoduYazar()
        {
            long firma = TestKurum.YeniFirma();
            long a = Kart(firma, "Müşteri A");
            var sonuc = new CydaLioCariKoduDegistirmeSV().Kayit(new CydaLioCariKoduDegistirmeType { ServisKontrol = I, FirmaId = firma, CariId = a, CariKodu = 10 });
            Assert.False(sonuc.IslemSonuc);
            // The response table already shows the new code, so no second read is needed.
            Assert.Equal("10", Deger(sonuc.Data.Tables["CARIGLOBALTABLE"], "ID = " + a, "KODU"));
        }

        [Fact]
        public void J23_Birlestirme_KaynagaBaglananlarHedefeGecerSubelerSonSiradanDevamEder()
        {
            long firma = TestKurum.YeniFirma();
            long kaynak = Kart(firma, "Kaynak"), hedef = Kart(firma, "Hedef");
            // The target starts with order numbers 1 and 3, so the gap shows that numbering
            // continues from the highest number, not from the count.
            Sube(hedef, 1);
            Sube(hedef, 3);
            long s1 = Sube(kaynak, 1), s2 = Sube(kaynak, 2);
            // Puts one slip on the source card so the merge has a reference to move; its id reuses
            // the firm id.
            VtIslem.ExecuteNonQuery("INSERT INTO FTR_FIS (ID, FIRMAID, CARIKARTID) VALUES (:id, :firma, :kart)", new List<OracleParameter>
            { new OracleParameter(":id", firma), new OracleParameter(":firma", firma), new OracleParameter(":kart", kaynak) }, TestKurum.Kod);
            // A route detail row on the source must be gone after the merge, and it also blocks
            // cancelling the source before the merge.
            new CydaLioCariRootTanitimiSV().Kayit(new CydaLioCariRootTanitimiType
            {
                ServisKontrol = I, FirmaId = firma,
                CariKartRootBaslikCLib = new CydaLioCariRootBaslikCL { FirmaId = firma, Adi = "Perşembe" },
                CariKartRootDetayListCLib = new List<CydaLioCariRootDetayCL>
                { new CydaLioCariRootDetayCL { CariKartId = kaynak, IslemSira = 1, CariSubeId = (int)s1 }, new CydaLioCariRootDetayCL { CariKartId = hedef, IslemSira = 2 } }
            });
            var sv = new CydaLioCariBirlestirmeSV();
            CydaLioCariBirlestirmeType T(long k, long h) => new CydaLioCariBirlestirmeType { ServisKontrol = I, FirmaId = firma, KaynakCariId = k, HedefCariId = h };
            // Cancelling the source while rows still point at it is refused with this constraint
            // message.
            Assert.StartsWith("Veritabanı kısıtlamaları nedeniyle", sv.Iptal(T(kaynak, 0)).IslemSonucAciklama);

            Assert.False(sv.CariBirlestirme(T(kaynak, hedef)).IslemSonuc);
            DataTable subeler = new CariKartSubeCI().CariKartSubeTable(hedef, TestKurum.Kod);
            // The source's branches 1 and 2 continue after the target's highest number 3 and
            // become 4 and 5.
            Assert.Equal(new[] { "1", "3", "4", "5" }, subeler.Rows.Cast<DataRow>().Select(r => r["SIRA"].ToString()).ToArray());
            Assert.Equal(new[] { "4", "5" }, new[] { Deger(subeler, "ID = " + s1, "SIRA"), Deger(subeler, "ID = " + s2, "SIRA") });
            Assert.Equal(0m, VtIslem.ExecuteScalar("SELECT COUNT(*) FROM CYDALIO_CARIROOTDETAY WHERE CARIKARTID = " + kaynak, TestKurum.Kod));
            // The slip that pointed at the source now points at the target.
            Assert.Equal((decimal)hedef, VtIslem.ExecuteScalar("SELECT CARIKARTID FROM FTR_FIS WHERE ID = " + firma, TestKurum.Kod));

            // After the merge the source can be cancelled, and the result lists only the target
            // card.
            var iptal = sv.Iptal(T(kaynak, 0));
            Assert.False(iptal.IslemSonuc);
            Assert.Equal("Hedef", iptal.Data.Tables["CARIGLOBALTABLE"].Rows.Cast<DataRow>().Single()["UNVANI"]);
        }

        [Fact]
        public void AlinmisKodVeTanimsizCariReddedilir()
        {
            long firma = TestKurum.YeniFirma();
            long a = Kart(firma, "Müşteri A"), b = Kart(firma, "Müşteri B");
            var kod = new CydaLioCariKoduDegistirmeSV();
            CydaLioCariKoduDegistirmeType K(long id, long kodu) => new CydaLioCariKoduDegistirmeType { ServisKontrol = I, FirmaId = firma, CariId = id, CariKodu = kodu };
            // Code 1 already belongs to the first card, so the change is refused and the second
            // card keeps its code 2.
            Assert.Equal("Yeni vereceğiniz kod dolu başka bir kod ile değiştiriniz", kod.Kayit(K(b, 1)).IslemSonucAciklama);
            Assert.Equal("2", Deger(Cariler(firma), "ID = " + b, "KODU"));
            Assert.Equal("Cari kart tanımlı değil(CariKartCI)", kod.Kayit(K(-1, 5)).IslemSonucAciklama);

            var sv = new CydaLioCariBirlestirmeSV();
            CydaLioCariBirlestirmeType T(long k, long h) => new CydaLioCariBirlestirmeType { ServisKontrol = I, FirmaId = firma, KaynakCariId = k, HedefCariId = h };
            Assert.Equal("Kaynak cari tanımsız(CydaLioCariBirlestirmeSV-KY)", sv.CariBirlestirme(T(-1, a)).IslemSonucAciklama);
            Assert.Equal("Hedef cari tanımsız(CydaLioCariBirlestirmeSV-KY)", sv.CariBirlestirme(T(a, -1)).IslemSonucAciklama);

            // A referencing table that cannot take the target keeps its rows, and the result says so; the rest moves.
            VtIslem.ExecuteNonQuery("CREATE TABLE CARI_BIRLESTIRMERED (ID NUMERIC(18) PRIMARY KEY, CARIKARTID NUMERIC(18) REFERENCES CARI_KART (ID) CHECK (CARIKARTID <> " + b + "));" +
                                    "INSERT INTO CARI_BIRLESTIRMERED VALUES (1, " + a + "); INSERT INTO FTR_FIS (ID, FIRMAID, CARIKARTID) SELECT COALESCE(MAX(ID), 0) + 1, " + firma + ", " + a + " FROM FTR_FIS", TestKurum.Kod);
            CydaLioCariBirlestirmeType kismi = sv.CariBirlestirme(T(a, b));
            // A partial merge sets IslemSonuc and names the table it could not update in the
            // explanation.
            Assert.True(kismi.IslemSonuc);
            Assert.StartsWith("CARI_BIRLESTIRMERED: ", kismi.IslemSonucAciklama);
            // The scalar read assumes this firm has one FTR_FIS row, and that row has moved to the
            // target.
            Assert.Equal((decimal)b, VtIslem.ExecuteScalar("SELECT CARIKARTID FROM FTR_FIS WHERE FIRMAID = " + firma, TestKurum.Kod));
        }
    }
}
