/*
 * Tests that LDS invoices staged through LDSFaturaIslemSV are transferred into invoices with stock
 * lines, VAT rows and account entries, and that an error rolls back the whole batch. On first use,
 * the lazy Kullanici runs Hazirla once, which clears this file's rows in the Lds kurum and seeds
 * what the staged invoices refer to: two stock cards, customer 903601, unit 36, a branch, a depot,
 * the external user lds36 and its permission. Al stages an invoice and returns its LDS id, Type
 * builds a transfer request for the user's default branch, and SQL read through Oku checks what
 * the transfer wrote.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using Cari.Lib.CLib;
using Cari.WS.CIslem;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.WS;
using CydaLio.WS.CIslem;
using CydaLio.WS.CydaLioServis;
using Fatura.Lib.CLib;
using Galvarex.Common;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Xunit;

namespace CydaLio.Tests
{
    /// <summary>The transfer of staged LDS invoices into invoices with stock lines, VAT rows and account entries (J36).</summary>
    public class FaturaAktarimTests
    {
        // The LDS invoices are staged in the kurum of appSettings "User", which persists between
        // runs: its firm 9036 and references 9036xx are this file's own, cleared once per run.
        private static readonly string Lds = ConfigurationManager.AppSettings["User"];
        /// <summary>
        /// Lazy, so Hazirla runs once per run, at the first Kullanici.Value access from Al or Type.
        /// </summary>
        private static readonly Lazy<CydaLioDisSerKullaniciCL> Kullanici = new Lazy<CydaLioDisSerKullaniciCL>(Hazirla);
        /// <summary>
        /// Firm 9036 is this file's own; every cleanup and seed below is tied to it.
        /// </summary>
        private const long Firma = 9036;

        /// <summary>
        /// Each access builds a new request for the Lds kurum, stamped with the current time.
        /// </summary>
        private static ServisIstek Istek => new ServisIstek { KurumKod = Lds, KullaniciId = 1, LinkNo = 1, SistemTarih = DateTime.Now };

        /// <summary>
        /// Runs a scalar query in the Lds kurum and converts the result to a string.
        /// </summary>
        private static string Oku(string sql) => ObjeDonustur.GalvarexString(VtIslem.ExecuteScalar(sql, Lds));

        private static CydaLioDisSerKullaniciCL Hazirla()
        {
            // The kurum is prepared before any of its tables are cleared.
            Program.KurumHazirla(Lds);
            // Selects the staged invoices whose references fall in 903600–903699, the range used
            // by the tests.
            const string fis = " IN (SELECT ID FROM LDS_FTRFIS WHERE KAYITREFERANSID BETWEEN 903600 AND 903699)";
            // Deletes child rows before their parents (lines before headers, VAT before invoices,
            // permissions before users), then seeds two stock cards with IDs after the current
            // maximum, codes 1 and 2, and reference codes 903601 and 903602. Units of firm 9037
            // are cleared too, because a test below adds one there.
            VtIslem.ExecuteNonQuery("DELETE FROM LDS_FTRHAREKET WHERE LDSFTRFISID" + fis + "; DELETE FROM LDS_FTRFIS WHERE ID" + fis + ";" +
                "DELETE FROM FTR_KDV WHERE FTRFISID IN (SELECT ID FROM FTR_FIS WHERE FIRMAID = 9036); DELETE FROM STOK_HAREKET WHERE FIRMAID = 9036;" +
                "DELETE FROM CARI_HAREKET WHERE CARIFISID IN (SELECT ID FROM CARI_FIS WHERE FIRMAID = 9036); DELETE FROM CARI_FIS WHERE FIRMAID = 9036;" +
                "DELETE FROM FTR_FIS WHERE FIRMAID = 9036; DELETE FROM CYDALIO_DISSERYETKI WHERE DISSERVISKULLANICIID IN (SELECT ID FROM CYDALIO_DISSERKULLANICI WHERE FIRMAID = 9036);" +
                "DELETE FROM CYDALIO_DISSERKULLANICI WHERE FIRMAID = 9036;" +
                "DELETE FROM CARI_KART WHERE FIRMAID = 9036; DELETE FROM STOK_KART WHERE FIRMAID = 9036; DELETE FROM CYDALIO_STOKBIRIM WHERE FIRMAID IN (9036, 9037);" +
                "DELETE FROM CYDALIO_FTRSUBE WHERE FIRMAID = 9036; DELETE FROM CYDALIO_STOKDEPO WHERE FIRMAID = 9036;" +
                "INSERT INTO STOK_KART (ID, FIRMAID, KARTCINSI, KODU, REFERANSKODU) SELECT (SELECT COALESCE(MAX(ID), 0) FROM STOK_KART) + K, 9036, 1, K, '90360' || K " +
                "FROM (VALUES (1), (2)) V(K)", Lds);
            // The reference 903601 is the customer code every staged invoice uses.
            new CariKartCI().Kayit(new CariKartCL { FirmaId = Firma, KartCinsi = 1, Unvani = "LDS Müşteri 36", ReferansKodu = "903601" }, Istek);
            // Unit code 36 is the BirimKodu that Satir puts on every line.
            new CydaLioStokBirimCI().Kayit(new CydaLioStokBirimCL { FirmaId = Firma, Kodu = 36, Adi = "Adet" }, Istek);
            // The user's default branch and depot are created inline; Type later takes the branch
            // from here.
            CydaLioDisSerKullaniciCL kullanici = new CydaLioDisSerKullaniciCI().Kayit(new CydaLioDisSerKullaniciCL
            {
                FirmaId = Firma, Adi = "lds36", Sifre = "gizli36",
                VarsayilanSubeId = new CydaLioFaturaSubeCI().Kayit(new CydaLioFaturaSubeCL { FirmaId = Firma, Adi = "LDS 36" }, Istek).Id,
                VarsayilanDepoId = new CydaLioStokDepoCI().Kayit(new CydaLioStokDepoCL { FirmaId = Firma, Adi = "LDS 36" }, Istek).Id
            }, Istek);
            // Grants the user service 1.
            VtIslem.ExecuteNonQuery("INSERT INTO CYDALIO_DISSERYETKI (DISSERVISKULLANICIID, YETKISERVISID) VALUES (" + kullanici.Id + ", 1)", Lds);
            return kullanici;
        }

        /// <summary>A line of the given net amount; with KDVTURU 2 its amount to compute from (HesapTutar) includes the VAT.</summary>
        private static LdsFaturaHareketCL Satir(string stok, decimal oran, decimal net, int kdvTuru)
        {
            // Net 100 at 16 gives VAT 16. With KDVTURU 2, HesapTutar is 116; otherwise it is 100.
            // Fiyat is 50, since Miktar is always 2.
            decimal kdv = net * oran / 100;
            return new LdsFaturaHareketCL { StokKodu = stok, BirimKodu = 36, Miktar = 2, Fiyat = net / 2, Tutar = net, HesapTutar = kdvTuru == 2 ? net + kdv : net,
                                            NetTutar = net, KdvOrani = oran, KdvTutar = kdv, Toplam = net + kdv };
        }

        /// <summary>Takes in an invoice of a 16 % and a 5 % line through the LDS service; gives its LDS_FTRFIS id.</summary>
        private static long Al(long referans, int islemTuru, int kdvTuru)
        {
            // 100 at 16 % gives VAT 16, and 200 at 5 % gives VAT 10, so the header totals below
            // are 300 + 26 = 326.
            var satirlar = new[] { Satir("903601", 16, 100, kdvTuru), Satir("903602", 5, 200, kdvTuru) };
            // An empty HataAciklama means the service accepted the invoice.
            Assert.Equal("", new LDSFaturaIslemSV().FaturaKayit(new FaturaIslemGType
            {
                FirmaId = (int)Firma, KullaniciKodu = (int)Kullanici.Value.Kodu, KullaniciAdi = "lds36", KullaniciSifre = "gizli36", KayitReferansId = referans,
                FaturaTarihi = new DateTime(2024, 3, 5), IslemTuru = islemTuru, FaturaTuru = 1, FaturaSeri = "L", FaturaNo = referans, CariKodu = 903601,
                KdvTuru = kdvTuru, ParaCinsi = "TL", DKuru = 1, FisToplam = 300, Tutar = 300, KdvTutari = 26, FaturaTutari = 326, LdsFtrHareketCLibList = satirlar.ToList()
            }).HataAciklama);
            // Finds the staged invoice by its reference number.
            return ObjeDonustur.GalvarexLong(Oku("SELECT ID FROM LDS_FTRFIS WHERE KAYITREFERANSID = " + referans));
        }

        /// <summary>
        /// IslemYili 2024 matches the invoice date used by Al, and the branch is the user's
        /// default.
        /// </summary>
        private static CydaLioDisSerFaturaAktarimiType Type(params long[] idler) => new CydaLioDisSerFaturaAktarimiType
        {
            ServisKontrol = Istek, FirmaId = Firma, IslemYili = 2024, SubeId = Kullanici.Value.VarsayilanSubeId, KullaniciKodu = Kullanici.Value.Kodu,
            LdsFtrFisIdList = idler.ToList()
        };

        /// <summary>
        /// True while the invoice is still in the pending LDSFTRLISTE, that is, not yet
        /// transferred.
        /// </summary>
        private static bool Bekliyor(DataSet ds, long id) => ds.Tables["LDSFTRLISTE"].Select("ID = " + id).Length > 0;

        [Fact]
        public void J36_LdsFaturalariStokKdvVeCariKaydiylaAktarilir()
        {
            // A sale with net amounts, and a purchase whose amounts include VAT.
            long satis = Al(903601, 52, 1), alis = Al(903602, 51, 2);
            // The constant data lists exactly one user and both pending invoices.
            var sv = new CydaLioDisSerFaturaAktarimiSV();
            DataSet sabit = sv.SabitYukleme(Type()).Data;
            Assert.Equal("lds36", sabit.Tables["KULLANICI"].Rows.Cast<DataRow>().Single()["ADI"]);
            Assert.True(Bekliyor(sabit, satis) && Bekliyor(sabit, alis));

            // Both invoices go in one request.
            var sonuc = sv.Kayit(Type(satis, alis));
            Assert.Equal("", sonuc.IslemSonucAciklama);
            // Both leave the pending list; one is checked in the Kayit answer and the other
            // through a fresh Liste call.
            Assert.False(Bekliyor(sonuc.Data, satis) || Bekliyor(sv.Liste(Type()).Data, alis));

            // Each invoice with its stock lines, VAT rows and ledger line: all come to the same totals.
            string Fatura(long ldsId) => Oku(
                @"SELECT CONCAT_WS(' ', F.ISLEMTURU, F.KDVTURU, F.TUTAR, F.KDV, F.FATURATUTARI, '|',
                         (SELECT COUNT(*) || ' ' || MIN(GCTIPI) || ' ' || TRIM_SCALE(SUM(TOPLAM)) FROM STOK_HAREKET H WHERE H.FTRFISID = F.ID), '|',
                         (SELECT STRING_AGG(KDVID || ':' || TUTAR || '+' || KDV || '=' || TOPLAM, ' ' ORDER BY KDVID) FROM FTR_KDV K WHERE K.FTRFISID = F.ID), '|',
                         H.BORC, H.ALACAK)
                    FROM LDS_FTRFIS L JOIN FTR_FIS F ON F.ID = L.KAYITFTRFISID JOIN CARI_FIS CF ON CF.ID = F.CARIFISID
                         JOIN CARI_HAREKET H ON H.ID = F.CARIHAREKETID AND H.CARIFISID = CF.ID AND H.CARIKARTID = F.CARIKARTID
                   WHERE L.ID = " + ldsId);
            // The sale keeps 300, 26 and 326. It has two stock lines with GCTIPI 2 summing to 326,
            // one VAT row per KDVID (5 % on 2, 16 % on 4), and a debit of 326.
            Assert.Equal("52 1 300.00 26.00 326.00 | 2 2 326 | 2:200.00+10.00=210.00 4:100.00+16.00=116.00 | 326.00 0.00", Fatura(satis));
            // The purchase was staged with VAT-inclusive amounts yet stores the same 300/26/326
            // split; its stock lines have GCTIPI 1 and its ledger line is a credit.
            Assert.Equal("51 2 300.00 26.00 326.00 | 2 1 326 | 2:200.00+10.00=210.00 4:100.00+16.00=116.00 | 0.00 326.00", Fatura(alis));

            // A request that names another branch: the number still follows the header's branch, the user's default.
            long diger = new CydaLioFaturaSubeCI().Kayit(new CydaLioFaturaSubeCL { FirmaId = Firma, Adi = "LDS 36 diğer" }, Istek).Id;
            // Seeds a sale numbered 41 in the other branch for 2024; a number following that
            // branch would come out as 42.
            VtIslem.ExecuteNonQuery("INSERT INTO FTR_FIS (ID, FIRMAID, ISLEMYILI, FTRSUBEID, ISLEMTURU, FISNO) SELECT MAX(ID) + 1, 9036, 2024, " + diger + ", 52, 41 FROM FTR_FIS", Lds);
            long ucuncu = Al(903603, 52, 1);
            CydaLioDisSerFaturaAktarimiType baskaSube = Type(ucuncu);
            // Only the request names the other branch, not the staged invoice.
            baskaSube.SubeId = diger;
            Assert.Equal("", sv.Kayit(baskaSube).IslemSonucAciklama);
            // The number 2 shows that the seeded row in the other branch was ignored.
            Assert.Equal("2", Oku("SELECT F.FISNO FROM LDS_FTRFIS L JOIN FTR_FIS F ON F.ID = L.KAYITFTRFISID WHERE L.ID = " + ucuncu));
        }

        [Fact]
        public void J36_TanimsizKodVeIslemTuruTumFaturalariGeriAlir()
        {
            // Both invoices start out valid, and only kotu is damaged later.
            long iyi = Al(903611, 52, 1), kotu = Al(903612, 52, 1);
            // Counts the firm's invoices, stock lines and account records together, to show that
            // nothing is kept after a failure.
            string Say() => Oku("SELECT (SELECT COUNT(*) FROM FTR_FIS WHERE FIRMAID = 9036) + (SELECT COUNT(*) FROM STOK_HAREKET WHERE FIRMAID = 9036)" +
                                " + (SELECT COUNT(*) FROM CARI_FIS WHERE FIRMAID = 9036)");
            string once = Say();
            // The second invoice is broken at every step; each mend lets the transfer reach the next check.
            string Hata(string duzelt)
            {
                // Each mend stays in place, so the damage builds down step by step across the
                // calls below.
                VtIslem.ExecuteNonQuery(duzelt, Lds);
                return new CydaLioDisSerFaturaAktarimiSV().Kayit(Type(iyi, kotu)).IslemSonucAciklama;
            }
            // Filters for kotu's lines and for its header.
            string hareket = " WHERE LDSFTRFISID = " + kotu, fis = " WHERE ID = " + kotu;
            // Customer, stock and unit codes are all unknown at once, and the customer is the
            // error reported first; FATURATURU 3 stays in place to the end.
            Assert.Equal("CariKart Tanımsız Kodu=(903699)", Hata("UPDATE LDS_FTRFIS SET CARIKODU = '903699', FATURATURU = 3" + fis +
                                                                "; UPDATE LDS_FTRHAREKET SET STOKKODU = '903699', BIRIMKODU = 99" + hareket));
            // With the customer mended, the unknown stock code is reported.
            Assert.Equal("StokKart Tanımsız Kodu=(903699)", Hata("UPDATE LDS_FTRFIS SET CARIKODU = '903601'" + fis));
            // With the stock mended, the unknown unit 99 is reported.
            Assert.Equal("Birim Tanımsız Kodu=(99)", Hata("UPDATE LDS_FTRHAREKET SET STOKKODU = '903601'" + hareket));
            // With every code valid, the invoice type 3 left from the first step fails when the
            // account record is made.
            Assert.Equal("Cari kayıt türü oluşmadı(CydaLioDisSerFaturaAktarimiSV-KY)", Hata("UPDATE LDS_FTRHAREKET SET BIRIMKODU = 36" + hareket));
            // The valid invoice was rolled back with the broken one, so the counts are unchanged.
            Assert.Equal(once, Say());
            // Neither staged invoice is marked as transferred.
            Assert.Equal("0", Oku("SELECT COUNT(KAYITFTRFISID) FROM LDS_FTRFIS WHERE ID IN (" + iyi + ", " + kotu + ")"));
        }

        /// <summary>Matches stay within the request's firm (J30 customer and rep, J36 unit) and aisle steps within their parent (J3).</summary>
        [Fact]
        public void FirmaVeUstIcindeEslesir_J30CariPlasiyer_J36Birim_J3Reyon()
        {
            ServisIstek I = TestKurum.Istek();
            // Two separate firms, so the same titles can exist in both.
            long a = TestKurum.YeniFirma(), b = TestKurum.YeniFirma();
            // The title depends only on the kind, so kind 1 is "Ortak 1" and kind 2 is "Ortak 2"
            // in every firm.
            long Kart(long firma, int cinsi) => new CariKartCI().Kayit(new CariKartCL { FirmaId = firma, KartCinsi = cinsi, Unvani = "Ortak " + cinsi }, I).Id;
            Kart(a, 1);
            // Only firm a has a rep titled "Ortak 2".
            Kart(a, 2);
            long musteri = Kart(b, 1);
            // The Excel-transfer invoice for firm b names the customer "Ortak 1".
            FtrFisCL fis = FaturaCariIslemTests.Satir(b, "Ortak 1", 54, "TL", 1, "TL", 1, 50m, 1);
            // The named rep exists only in firm a.
            fis.CariPlasiyerAdi = "Ortak 2";
            Assert.Equal("", new CydaLioFaturaExcelTransferSV().Kayit(FaturaCariIslemTests.Aktar(b, fis)).IslemSonucAciklama);
            // The invoice uses firm b's customer, and its rep card belongs to firm b, not to firm
            // a's rep with the same title.
            Assert.Equal(musteri + " " + b, ObjeDonustur.GalvarexString(VtIslem.ExecuteScalar(
                "SELECT F.CARIKARTID || ' ' || P.FIRMAID FROM FTR_FIS F JOIN CARI_KART P ON P.ID = F.CARIKARTPLASIYERID WHERE F.FIRMAID = " + b, TestKurum.Kod)));

            long lds = Al(903621, 52, 1);
            // Unit 98 exists only in firm 9037.
            new CydaLioStokBirimCI().Kayit(new CydaLioStokBirimCL { FirmaId = 9037, Kodu = 98, Adi = "Koli" }, Istek);
            VtIslem.ExecuteNonQuery("UPDATE LDS_FTRHAREKET SET BIRIMKODU = 98 WHERE LDSFTRFISID = " + lds, Lds);
            // The transfer for firm 9036 does not find firm 9037's unit.
            Assert.Equal("Birim Tanımsız Kodu=(98)", new CydaLioDisSerFaturaAktarimiSV().Kayit(Type(lds)).IslemSonucAciklama);

            var reyon = new CydaLioStokReyonTanitimiSV();
            // Builds an aisle request in firm a under the given parent.
            CydaLioStokReyonTanitimiType R(long ust, int kodu, string adi = null) => new CydaLioStokReyonTanitimiType
            { ServisKontrol = I, StokReyonCLib = new CydaLioStokReyonCL { FirmaId = a, ParentId = ust, Kodu = kodu, Adi = adi } };
            // Two top-level aisles, coded 1 and 2.
            long p1 = reyon.Kayit(R(0, 1, "Üst 1")).StokReyonCLib.Id, p2 = reyon.Kayit(R(0, 2, "Üst 2")).StokReyonCLib.Id;
            // Two children under p1.
            long x = reyon.Kayit(R(p1, 1, "A1")).StokReyonCLib.Id, y = reyon.Kayit(R(p1, 2, "A2")).StokReyonCLib.Id;
            // Three children under p2, so p2 holds a code 3 that p1 lacks.
            foreach (int k in new[] { 1, 2, 3 }) reyon.Kayit(R(p2, k, "B" + k));
            // Under p1, the first record is x, the next after code 1 is y, and the last is also y
            // rather than p2's code 3, so each step stays within its parent.
            Assert.Equal(new[] { x, y, y }, new[] { reyon.KayitKonumlan("KAYITILK", R(p1, 0)), reyon.KayitKonumlan("KAYITSONRAKI", R(p1, 1)),
                                                   reyon.KayitKonumlan("KAYITSON", R(p1, 0)) }.Select(r => r.StokReyonCLib.Id));
        }
    }
}
