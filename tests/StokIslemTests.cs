/*
 * Drives the stock import, copy, code change, move and merge services against the test database,
 * mostly in-process and once through WCF hosts on a free local port. Each test starts with a new
 * firm from TestKurum.YeniFirma and saves cards through StokKartCI with the Kart and Kaydet
 * builders. Before a move or merge, Bagla gives the card one row in each referencing table, and
 * Bagli counts those rows back afterwards. Responses mark success with IslemSonuc false, carry the
 * reason in IslemSonucAciklama and return their result tables in Data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.WS;
using CydaLio.WS.CIslem;
using CydaLio.WS.CydaLioServis;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Stok.Lib.CLib;
using Stok.WS.CIslem;
using Xunit;

namespace CydaLio.Tests
{
    /// <summary>The stock jobs J8-J12 (import, copy, code change, moves, merge), called as a client calls them.</summary>
    public class StokIslemTests
    {
        /// <summary>
        /// Expression-bodied, so each use calls TestKurum.Istek() again instead of holding one
        /// request object.
        /// </summary>
        private static ServisIstek I => TestKurum.Istek();

        /// <summary>
        /// Builds the smallest card the tests save, deriving the reference code from the code: kodu
        /// 3 gives "R3", the value J8 expects in its error row. Birim1Id 1 and the TL currency are
        /// what J9 later reads back from a copy.
        /// </summary>
        private static StokKartCL Kart(long firma, long kodu, string adi, string barkod = null) => new StokKartCL
        { FirmaId = firma, KartCinsi = 1, Kodu = kodu, Adi = adi, ReferansKodu = "R" + kodu, StokParaCinsi = "TL", Birim1Id = 1, SatisKdvId = 2, AlisKdvId = 2, Barkod1 = barkod };

        /// <summary>
        /// Returns the Id that the save response carries for the new card.
        /// </summary>
        private static long Kaydet(long firma, long kodu, string adi, string barkod = null) => new StokKartCI().Kayit(Kart(firma, kodu, adi, barkod), I).Id;

        /// <summary>An import request with the error table the client sends (reference code, name, reason).</summary>
        private static CydaLioStokExcelTransferType Aktar(long firma, params StokKartCL[] kartlar)
        {
            // An empty movement list is set here, so only J8 has to fill StokHareketCLibList when
            // it wants opening-balance slip lines.
            var t = new CydaLioStokExcelTransferType { ServisKontrol = I, FirmaId = firma, StokKartCLibList = kartlar.ToList(), StokHareketCLibList = new List<StokHareketCL>() };
            // The import writes refused cards into this table, and J8 reads that single error row
            // back from the response's Data.
            t.Data.Tables.Add(new DataTable("HATALISTOKKART") { Columns = { "REFERANSKODU", "ADI", "ACIKLAMA" } });
            return t;
        }

        /// <summary>
        /// Each pair names a table and the column in it that holds the stock card id;
        /// STOK_GRUPPERAKENDE is the one whose column is STOKID. Bagli counts rows in this same
        /// order.
        /// </summary>
        private static readonly string[][] Baglar =
        {
            new[] { "STOK_HAREKET", "STOKKARTID" }, new[] { "CARI_STOKFIYAT", "STOKKARTID" }, new[] { "SIP_HAREKET", "STOKKARTID" },
            new[] { "CYDALIO_STOKKARTETIKET", "STOKKARTID" }, new[] { "STOK_SERINO", "STOKKARTID" },
            new[] { "STOK_KARTSUBEFIYAT", "STOKKARTID" }, new[] { "STOK_GRUPPERAKENDE", "STOKID" }
        };

        /// <summary>One row in each table that points at a stock card: a slip line, a tag and the others.</summary>
        private static void Bagla(long firma, long kart)
        {
            // The slip is saved first because the movement line below is attached to it through
            // StokFisId.
            var fis = new StokFisCI().Kayit(new StokFisCL { FirmaId = firma, IslemYili = 2024, DepoId = 1, IslemTuru = 1 }, I);
            // This single movement of quantity 1 is the card's STOK_HAREKET row, written through
            // the service rather than by SQL.
            new StokHareketCI().Kayit(new StokHareketKayitBaslikCL { ModulKodu = TicariModul.Stok, StokFisId = fis.Id },
                new List<StokHareketCL> { new StokHareketCL { StokKartId = kart, Miktar = 1 } }, I);
            // The next ID is MAX+1, and COALESCE makes it 1 on an empty table. The new tag's KODU
            // is simply the card id.
            VtIslem.ExecuteNonQuery("INSERT INTO CYDALIO_STOKETIKET (ID, FIRMAID, KODU, ADI) SELECT COALESCE(MAX(ID), 0) + 1, " + firma + ", " + kart + ", 'E' FROM CYDALIO_STOKETIKET", TestKurum.Kod);
            // MAX(ID) picks the tag that was inserted just above, so the link points at the new
            // tag.
            VtIslem.ExecuteNonQuery("INSERT INTO CYDALIO_STOKKARTETIKET (FIRMAID, STOKKARTID, STOKETIKETID) SELECT " + firma + ", " + kart + ", MAX(ID) FROM CYDALIO_STOKETIKET", TestKurum.Kod);
            // Skip(1) drops STOK_HAREKET, which the service line above already covers, and the
            // filter drops the tag link made just before. That leaves five tables, each given a
            // bare row of ID and card id.
            foreach (string[] b in Baglar.Skip(1).Where(b => b[0] != "CYDALIO_STOKKARTETIKET"))
                VtIslem.ExecuteNonQuery("INSERT INTO " + b[0] + " (ID, " + b[1] + ") SELECT COALESCE(MAX(ID), 0) + 1, " + kart + " FROM " + b[0], TestKurum.Kod);
        }

        /// <summary>How many rows of each referencing table point at the card.</summary>
        private static int[] Bagli(long kart) =>
            Baglar.Select(b => Convert.ToInt32(VtIslem.ExecuteScalar("SELECT COUNT(*) FROM " + b[0] + " WHERE " + b[1] + " = " + kart, TestKurum.Kod))).ToArray();

        /// <summary>
        /// Hosts the services, loads the fixed tables, saves a unit, then imports three cards with
        /// opening movements. It then tries to delete the used cards and reads back a currency
        /// rate.
        /// </summary>
        [Fact]
        public void J8_ExcelTransfer_WcfIleKartlarDevirFisiVeBirim()
        {
            long f = TestKurum.YeniFirma();
            // A free port: other runs on this machine may host on the fixed ones.
            var bos = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the system choose a free port, which is read and released so the hosts
            // below can bind to it.
            bos.Start();
            string adres = "http://localhost:" + ((IPEndPoint)bos.LocalEndpoint).Port + "/CydaLio";
            bos.Stop();
            // The hosts are opened here and closed in the finally block, even when an assert
            // fails.
            List<ServiceHost> hostlar = Program.Hostla(adres);
            var kanal = new ChannelFactory<ICydaLioStokExcelTransferSV>(Program.Binding(), new EndpointAddress(adres + "/CydaLioStokExcelTransferSV"));
            try
            {
                ICydaLioStokExcelTransferSV sv = kanal.CreateChannel();
                CydaLioStokExcelTransferType T() => new CydaLioStokExcelTransferType { ServisKontrol = I, FirmaId = f };
                // The four fixed tables must come back in exactly this order.
                Assert.Equal(new[] { "STOKBIRIM", "STOKDEPO", "STOKOZELKOD1", "STOKOZELKOD2" }, sv.SabitYukleme(T()).Data.Tables.Cast<DataTable>().Select(t => t.TableName));

                var birim = T();
                birim.BirimAdiList = new List<string> { "Koli" };
                // Single fails unless exactly one unit row is named Koli; its ID becomes every
                // imported card's Birim1Id.
                long koli = Convert.ToInt64(sv.BirimKayit(birim).Data.Tables["STOKBIRIM"].Select("ADI = 'Koli'").Single()["ID"]);

                // The barcode "869" + firm + code is different for each card in the firm.
                StokKartCL K(long kodu, string adi) { StokKartCL k = Kart(f, kodu, adi, "869" + f + kodu); k.Birim1Id = koli; return k; }
                // The third card's name is a single space, which is refused with the name-length
                // message checked below.
                var aktar = Aktar(f, K(1, "Çay"), K(2, "Şeker"), K(3, " "));
                aktar.StokHareketCLibList = new List<StokHareketCL>
                { new StokHareketCL { StokKodu = 1, Miktar = 10, Fiyat = 2.5m }, new StokHareketCL { StokKodu = 2, Miktar = 4, Fiyat = 1.25m }, new StokHareketCL { StokKodu = 1, Miktar = 1, Fiyat = 0.3m } };
                aktar.IslemYili = 2024;
                aktar.DevirDepoId = 3;
                aktar.FisTarihi = new DateTime(2024, 1, 1);
                CydaLioStokExcelTransferType cevap = sv.Kayit(aktar);
                // The message is passed so that a failed save shows the service's reason.
                Assert.False(cevap.IslemSonuc, cevap.IslemSonucAciklama);
                DataRow hatali = cevap.Data.Tables["HATALISTOKKART"].Rows.Cast<DataRow>().Single();
                // Only card code 3 is refused, identified by its reference code R3.
                Assert.Equal(new object[] { "R3", "Stok Adı karakter sayısı 0-101 arasında olmalıdır" }, new[] { hatali["REFERANSKODU"], hatali["ACIKLAMA"] });

                DataTable kartlar = new StokKartCI().StokKartTable(f, TestKurum.Kod);
                // The refused card is not saved, so only the first two cards exist, in import
                // order.
                Assert.Equal(new[] { "Çay", "Şeker" }, kartlar.Rows.Cast<DataRow>().Select(r => r["ADI"]));
                Assert.Equal(koli, Convert.ToInt64(kartlar.Rows[0]["BIRIM1ID"]));
                DataTable satirlar = VtIslem.ExecuteReader("SELECT H.STOKDEPOID, H.DEPOMIKTAR, F.FISNO, F.ACIKLAMA, F.TOPLAM FROM V_STOKHAREKET H " +
                                                           "JOIN STOK_FIS F ON F.ID = H.FISID WHERE H.FIRMAID = " + f + " ORDER BY HAREKETID", TestKurum.Kod);
                // The first movement sits in depot 3 with quantity 10, on slip number 1 described
                // as "Devir Excel Transfer", with the total 30.3 worked out at the movement list
                // above.
                Assert.Equal(new object[] { 3m, 10m, 1m, "Devir Excel Transfer", 30.3m }, satirlar.Rows[0].ItemArray);
                Assert.Equal(4m, satirlar.Rows[1]["DEPOMIKTAR"]);

                var sil = Aktar(f);
                sil.EskiKayitSil = true;
                // The firm's cards already have slip lines, so deleting the old cards before an
                // empty import is refused.
                Assert.StartsWith("Eski Stoklar Kullanılmış Silinemez", sv.Kayit(sil).IslemSonucAciklama);

                var tarih = new DateTime(2024, 1, 2);
                // Stores one USD rate for 2 January, so reading by that date must return exactly
                // that row.
                new CydaLioTicariDovizKurCI().Kayit(new List<CydaLioTicariDovizKurCL>
                { new CydaLioTicariDovizKurCL { FirmaId = f, DovizTarihi = tarih, DovizCinsi = "USD", AlisDovizKuru = 30, SatisDovizKuru = 31 } }, I);
                var kur = T();
                kur.DovizKurTarihi = tarih;
                Assert.Equal("USD", sv.DovizKurOku(kur).Data.Tables["DOVIZKUR"].Rows.Cast<DataRow>().Single()["DOVIZCINSI"]);
                // The channel is closed here, before the finally block closes the hosts.
                kanal.Close();
            }
            finally
            {
                foreach (ServiceHost h in hostlar) h.Close();
            }
        }

        /// <summary>
        /// Copies card 5 under a new name. The copy takes the next free code and loses its barcode,
        /// while the original keeps its own.
        /// </summary>
        [Fact]
        public void J9_StokCogalt_KopyaSonrakiKodlaKaydedilir()
        {
            long f = TestKurum.YeniFirma();
            Kaydet(f, 5, "Kalem", "111");
            var sv = new CydaLioStokCogaltListeSV();
            CydaLioStokCogaltListeType Oku(long kodu) => sv.SabitYukleme(new CydaLioStokCogaltListeType { ServisKontrol = I, FirmaId = f, StokKodu = kodu });
            StokKartCL kopya = Oku(5).StokKartCLib;
            // With Id 0 the save creates a card instead of overwriting card 5.
            kopya.Id = 0;
            kopya.Adi = "Kalem Mavi";
            kopya.ReferansKodu = "R6";
            // The original's barcode 111 stays with card 5, so the copy is sent without one.
            kopya.Barkod1 = null;
            var cevap = sv.StokKartKayit(new CydaLioStokCogaltListeType { ServisKontrol = I, StokKartCLib = kopya });
            Assert.False(cevap.IslemSonuc, cevap.IslemSonucAciklama);
            // The copy still carries code 5, which is taken, so the service gives it the next
            // code, 6.
            Assert.Equal(6, cevap.StokKartCLib.Kodu);
            StokKartCL okunan = Oku(6).StokKartCLib;
            // A null barcode reads back as an empty string, and the unit and currency come over
            // from the original.
            Assert.Equal(new object[] { "Kalem Mavi", "R6", 1L, "", "TL" }, new object[] { okunan.Adi, okunan.ReferansKodu, okunan.Birim1Id, okunan.Barkod1, okunan.StokParaCinsi });
            Assert.Equal("111", Oku(5).StokKartCLib.Barkod1);
        }

        /// <summary>
        /// Changes one card's code twice, once through each service, and checks the new code in the
        /// table each one returns.
        /// </summary>
        [Fact]
        public void J10_StokKoduDegistirme_IkiServisYeniKoduYazar()
        {
            long f = TestKurum.YeniFirma();
            long a = Kaydet(f, 1, "A");
            var sonuc = new CydaLioStokKoduDegistirmeSV().Kayit(new CydaLioStokKoduDegistirmeType { ServisKontrol = I, FirmaId = f, StokId = a, StokKodu = 10 });
            Assert.False(sonuc.IslemSonuc, sonuc.IslemSonucAciklama);
            // The code column comes back as decimal, so 10 is compared as 10m.
            Assert.Equal(10m, sonuc.Data.Tables["STOKGLOBALTABLE"].Rows.Cast<DataRow>().Single()["KODU"]);
            var islem = new CydaLioStokKoduDegistirmeIslemleriSV().StokKoduDegistir(new CydaLioStokKoduDegistirmeIslemleriType { ServisKontrol = I, FirmaId = f, EskiStokKartId = a, YeniStokKodu = 20 });
            Assert.False(islem.IslemSonuc, islem.IslemSonucAciklama);
            Assert.Equal(20m, islem.Data.Tables["STOKKART"].Rows.Cast<DataRow>().Single()["KODU"]);
        }

        /// <summary>
        /// Moves the old card's barcode, then all its referencing rows, to the new card, and the
        /// old card is deleted.
        /// </summary>
        [Fact]
        public void J11_BarkodlarSonraTumBaglarYeniKartaTasinirEskiKartSilinir()
        {
            long f = TestKurum.YeniFirma();
            StokKartCL eskiKart = Kart(f, 1, "Eski", "869" + f);
            // The barcode type, unit group and price group are set to 1, 2 and 3 so the check can
            // see them arrive on the new card.
            eskiKart.Barkod1Turu = 1;
            eskiKart.Barkod1BirimGrubu = 2;
            eskiKart.Barkod1FiyatGrubu = 3;
            long eski = new StokKartCI().Kayit(eskiKart, I).Id, yeni = Kaydet(f, 2, "Yeni");
            Bagla(f, eski);
            var sv = new CydaLioStokKoduDegistirmeIslemleriSV();
            CydaLioStokKoduDegistirmeIslemleriType T(bool iptal) => new CydaLioStokKoduDegistirmeIslemleriType
            { ServisKontrol = I, FirmaId = f, EskiStokKartId = eski, YeniStokKartId = yeni, StokHareketIptalEdilsinMi = iptal };

            // To a card that does not exist nothing moves.
            var yok = T(false);
            yok.YeniStokKartId = -1;
            Assert.Equal("Stok kart tanımlı değil(StokKartCI)", sv.StokBarkodAktar(yok).IslemSonucAciklama);
            // Moving the barcode is asked again, now to the real card, and must succeed.
            Assert.False(sv.StokBarkodAktar(T(false)).IslemSonuc);
            var oku = new CydaLioStokCogaltListeSV();
            StokKartCL Oku(long kodu) => oku.SabitYukleme(new CydaLioStokCogaltListeType { ServisKontrol = I, FirmaId = f, StokKodu = kodu }).StokKartCLib;
            StokKartCL e = Oku(1), y = Oku(2);
            // The old card is left with an empty barcode and type 0. The new card holds the
            // barcode with type 1, unit group 2 and price group 3.
            Assert.Equal(new object[] { "", 0, "869" + f, 1, 2, 3 }, new object[] { e.Barkod1, e.Barkod1Turu, y.Barkod1, y.Barkod1Turu, y.Barkod1BirimGrubu, y.Barkod1FiyatGrubu });

            // True for StokHareketIptalEdilsinMi sends the movements over along with the other
            // references.
            var cevap = sv.StokHareketAktar(T(true));
            Assert.False(cevap.IslemSonuc, cevap.IslemSonucAciklama);
            // Each of the seven referencing tables now has one row for the new card.
            Assert.All(Bagli(yeni), n => Assert.Equal(1, n));
            // After the move, reading the old card's code 1 finds no card.
            Assert.False(Oku(1).KayitVarmi);
        }

        /// <summary>
        /// Merges a linked source card into a target, then cancels the emptied source.
        /// </summary>
        [Fact]
        public void J12_Birlestirme_KaynagaBaglananHerSatirHedefeGecer()
        {
            long f = TestKurum.YeniFirma();
            long kaynak = Kaydet(f, 1, "Kaynak"), hedef = Kaydet(f, 2, "Hedef");
            Bagla(f, kaynak);
            var sv = new CydaLioStokBirlestirmeSV();
            CydaLioStokBirlestirmeType T(long k, long h) => new CydaLioStokBirlestirmeType { ServisKontrol = I, FirmaId = f, KaynakStokId = k, HedefStokId = h };
            // Before the merge, the source still has referencing rows, so cancelling it is refused
            // with this message.
            Assert.Equal("Veritabanı kısıtlamaları nedeniyle bu ekrandan iptal edilemedi. Kaynak stoku stok kart tanıtımından iptal ediniz.", sv.Iptal(T(kaynak, 0)).IslemSonucAciklama);

            Assert.False(sv.StokBirlestirme(T(kaynak, hedef)).IslemSonuc);
            Assert.All(Bagli(kaynak), n => Assert.Equal(0, n));
            Assert.All(Bagli(hedef), n => Assert.Equal(1, n));
            // After the merge the source has no referencing rows, so the cancel succeeds and the
            // card list returned holds only the target.
            var iptal = sv.Iptal(T(kaynak, 0));
            Assert.False(iptal.IslemSonuc, iptal.IslemSonucAciklama);
            Assert.Equal("Hedef", iptal.Data.Tables["STOKKART"].Rows.Cast<DataRow>().Single()["ADI"]);
        }

        /// <summary>
        /// Each service's refusals: a barcode already in use, repeated units, a code that is taken,
        /// and a card id that does not exist. It ends with two re-imports that succeed.
        /// </summary>
        [Fact]
        public void KullanilmisBarkodAyniBirimAlinmisKodVeTanimsizKartReddedilir()
        {
            long f = TestKurum.YeniFirma();
            long a = Kaydet(f, 1, "A", "869" + f), b = Kaydet(f, 2, "B");

            StokKartCL yeni = Kart(f, 3, "C");
            // Card A already holds this barcode as Barkod1, so using it as card C's Barkod2 is
            // refused.
            yeni.Barkod2 = "869" + f;
            Assert.Equal("Barkod2 Alanındaki 869" + f + " Barkod kodu Daha Önce kullanılmış(CydaLioStokExcelTransferSV-KY)", new CydaLioStokExcelTransferSV().Kayit(Aktar(f, yeni)).IslemSonucAciklama);
            // The refused import leaves no card with code 3.
            Assert.False(new StokKartCI().OkuKey(f, 1, 3, TestKurum.Kod).KayitVarmi);

            StokKartCL ayni = Kart(f, 4, "D");
            // Birim3Id 1 repeats the Birim1Id 1 set by Kart.
            ayni.Birim3Id = 1;
            Assert.Equal("Aynı birimler kullanılamaz(CydaLioStokCogaltListeSV)",
                new CydaLioStokCogaltListeSV().StokKartKayit(new CydaLioStokCogaltListeType { ServisKontrol = I, StokKartCLib = ayni }).IslemSonucAciklama);

            var kod = new CydaLioStokKoduDegistirmeSV();
            // Code 1 belongs to card A, so card B cannot take it.
            Assert.Equal("Yeni vereceğiniz kod dolu başka bir kod ile değiştiriniz(CydaLioStokKoduDegistirmeSV-KY)",
                kod.Kayit(new CydaLioStokKoduDegistirmeType { ServisKontrol = I, FirmaId = f, StokId = b, StokKodu = 1 }).IslemSonucAciklama);
            Assert.Equal("Stok kart tanımlı değil(StokKartCI)", kod.Kayit(new CydaLioStokKoduDegistirmeType { ServisKontrol = I, FirmaId = f, StokId = -1, StokKodu = 9 }).IslemSonucAciklama);

            var sv = new CydaLioStokBirlestirmeSV();
            Assert.Equal("Kaynak stok tanımsız(CydaLioStokBirlestirmeSV-KY)", sv.StokBirlestirme(new CydaLioStokBirlestirmeType { ServisKontrol = I, KaynakStokId = -1, HedefStokId = a }).IslemSonucAciklama);
            Assert.Equal("Hedef stok tanımsız(CydaLioStokBirlestirmeSV-KY)", sv.StokBirlestirme(new CydaLioStokBirlestirmeType { ServisKontrol = I, KaynakStokId = a, HedefStokId = -1 }).IslemSonucAciklama);

            // A card imported again with its own barcode is updated; a re-import that deletes the old cards takes their barcodes over.
            Assert.Equal("", new CydaLioStokExcelTransferSV().Kayit(Aktar(f, Kart(f, 1, "A yeni", "869" + f))).IslemSonucAciklama);
            Assert.Equal("A yeni", new StokKartCI().OkuKey(f, 1, 1, TestKurum.Kod).Adi);
            var yeniden = Aktar(f, Kart(f, 5, "E", "869" + f));
            // Unlike in J8, these cards have no slip lines, so deleting them is allowed. Card 5
            // then takes over A's barcode as the firm's only card.
            yeniden.EskiKayitSil = true;
            Assert.Equal("", new CydaLioStokExcelTransferSV().Kayit(yeniden).IslemSonucAciklama);
            Assert.Equal(new[] { "869" + f }, new StokKartCI().StokKartTable(f, TestKurum.Kod).Rows.Cast<DataRow>().Select(r => r["BARKOD1"]));
        }
    }
}
