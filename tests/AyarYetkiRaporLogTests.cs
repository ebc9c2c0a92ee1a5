/*
 * Exercises the settings, permission, report-design and operation-log services through the same
 * request objects a client sends, against a per-test firm from TestKurum.YeniFirma. Seed rows go
 * in with raw SQL through Sql, and each test checks the service's result flags and the DataSet
 * tables it returns. Across these asserts a false IslemSonuc is the success case, and
 * IslemSonucAciklama carries the reason when a call is refused. Report designs are saved with
 * Dizayn and read back by id or by firm and report id. Log entries are written with
 * IslemLog.LogYaz and listed by date range with LogListe.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.WS.CIslem;
using CydaLio.WS.CydaLioServis;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Newtonsoft.Json;
using Xunit;

namespace CydaLio.Tests
{
    /// <summary>Settings, permissions, report designs and the operation log (J37-J40, J42-J44).</summary>
    public class AyarYetkiRaporLogTests
    {
        /// <summary>
        /// A property, not a field, so each use calls TestKurum.Istek() again and builds a fresh
        /// request context.
        /// </summary>
        private static ServisIstek I => TestKurum.Istek();
        /// <summary>
        /// Runs raw SQL on the institution named by the request context, the same database the
        /// services read.
        /// </summary>
        private static void Sql(string sql) => VtIslem.ExecuteNonQuery(sql, I.KurumKod);
        private static IEnumerable<DataRow> Satirlar(DataTable t) => t.Rows.Cast<DataRow>();

        /// <summary>
        /// Uses the id's last two digits as the branch code: an id of 301 gets code 1 and 302 gets
        /// code 2, so two branches of one firm get different codes.
        /// </summary>
        private static void Sube(long firma, long id) =>
            Sql("INSERT INTO CYDALIO_FTRSUBE (ID, FIRMAID, KODU, ADI) VALUES (" + id + "," + firma + "," + id % 100 + ",'Şube')");

        /// <summary>
        /// Sets the firm and report ids on both the envelope and its DosyaCL, with a fixed user id
        /// of 1, and returns the whole save response so callers can check DosyaCL.KayitEdildimi or
        /// the RAPORTABLE table.
        /// </summary>
        private static DosyaType Dizayn(long firma, long rapor, string adi, byte[] icerik) =>
            new CydaLioServisRaporSV().KayitRapor(new DosyaType
            {
                ServisKontrol = I, FirmaId = firma, RaporId = rapor,
                DosyaCL = new DosyaCL { TabloAdi = "CYDALIO_SERVISRAPOR", KolonAdi = "ICERIK", FirmaId = firma, RaporId = rapor, KullaniciId = 1, Adi = adi, Icerik = icerik }
            });

        [Fact]
        public void Parametre_KaydedilirOkunur_VezneRaporuAlinmadanKasaDegismez()
        {
            long f = TestKurum.YeniFirma();
            var sv = new CydaLioParametreSV();
            var p = new CydaLioParametreCL { FirmaId = f, KdvTuru = 2, FaturaOzelKod1Adi = "Bölge", FCekKesilmeGunlukLimit = 1500.25m, BankaGarantiApiKullanici = "api" };
            // The local functions capture p itself, so each later call sends whatever p holds at
            // that moment, including the changed TaksitliSatisKasa.
            CydaLioParametreType Kayit() => sv.Kayit(new CydaLioParametreType { ServisKontrol = I, CydaLioParametreCLib = p });
            CydaLioParametreCL Oku() => sv.OkuId(new CydaLioParametreType { ServisKontrol = I, FirmaId = f }).CydaLioParametreCLib;
            Assert.False(Kayit().IslemSonuc);
            CydaLioParametreCL oku = Oku();
            // KayitVarmi must be true after the save, and TaksitliSatisKasa reads back 0 because p
            // never set it before the first save.
            Assert.Equal((true, 2, "Bölge", 1500.25m, "api", 0), (oku.KayitVarmi, oku.KdvTuru, oku.FaturaOzelKod1Adi, oku.FCekKesilmeGunlukLimit, oku.BankaGarantiApiKullanici, oku.TaksitliSatisKasa));

            // A header of today without a closing code blocks a change of the cash desk switch.
            Sql("INSERT INTO TAKSITLISATIS_BASLIK (ID, KAYITTARIHI) VALUES (" + f + ", CURRENT_TIMESTAMP(0))");
            // The switch changes from 0 to 1, which is the change the open header has to block.
            p.TaksitliSatisKasa = 1;
            CydaLioParametreType red = Kayit();
            Assert.Equal((true, "Günlük Vezne Raporu Alınmamış.Kasa Durumu Değiştirilemez"), (red.IslemSonuc, red.IslemSonucAciklama));
            // A closing code on the header is the only change made, and it is enough for the next
            // save to pass.
            Sql("UPDATE TAKSITLISATIS_BASLIK SET TAKSITLIKAPATMAKODU = 1 WHERE ID = " + f);
            Assert.False(Kayit().IslemSonuc);
            // Reading back 1 shows the second save of the same object stored the switch.
            Assert.Equal(1, Oku().TaksitliSatisKasa);
        }

        [Fact]
        public void EntegreParametre_HerTurdenAyarKaydedilirOkunur()
        {
            long f = TestKurum.YeniFirma();
            var sv = new CydaLioEntegreParametreSV();
            // Fills the context and firm on whichever request is passed in and returns that same
            // object, so one call can build a request inline.
            CydaLioEntegreParametreType T(CydaLioEntegreParametreType t) { t.ServisKontrol = I; t.FirmaId = f; return t; }
            // Passes the explanation as the assert message, so a refused save shows its reason.
            void Tamam(CydaLioEntegreParametreType t) => Assert.False(t.IslemSonuc, t.IslemSonucAciklama);

            Tamam(sv.Kayit(T(new CydaLioEntegreParametreType
            {
                TicariEntegreParametreCLib = new CydaLioEntegreParametreCL { FirmaId = f, YurtIciMalAlis0 = "153.01", GlrVergisiCariKartId = 0 },
                GiderStopajCList = { new CydaLioGiderStopajParametreCL { FirmaId = f, StopajOran = 15, GiderStopaj = "360.01" } }
            })));
            // Each of these settings is keyed by the envelope's own fields (stock and cost type,
            // or currency) as well as by the same values in its detail object, and the later
            // OkuKey and Iptal calls reuse these same request objects as keys.
            var harcama = T(new CydaLioEntegreParametreType { StokTuru = 1, HarcamaMaliyetTuru = 2, CydaLioHarcamaParametreCLib = new CydaLioHarcamaParametreCL { FirmaId = f, StokTuru = 1, HarcamaMaliyetTuru = 2, Harcama5 = "770.05" } });
            var cari = T(new CydaLioEntegreParametreType { ParaCinsi = "USD", CydaLioCariMuhParametreCLib = new CydaLioCariMuhParametreCL { FirmaId = f, ParaCinsi = "USD", CariAlis = "320.02" } });
            var mcek = T(new CydaLioEntegreParametreType { ParaCinsi = "EUR", CydaLioMCekMuhParametreCLib = new CydaLioMCekMuhParametreCL { FirmaId = f, ParaCinsi = "EUR", AlinanCekPortfoy = "101.02" } });
            var fcek = T(new CydaLioEntegreParametreType { ParaCinsi = "TL", CydaLioFCekMuhParametreCLib = new CydaLioFCekMuhParametreCL { FirmaId = f, ParaCinsi = "TL", VerilenCek = "103.01" } });
            foreach (var t in new[] { sv.HarcamaKayit(harcama), sv.CariMuhParametreKayit(cari), sv.MCekMuhParametreKayit(mcek), sv.FCekMuhParametreKayit(fcek) }) Tamam(t);

            // One read of the firm's settings returns the general settings object and a DataSet
            // whose GIDERSTOPAJORAN table holds the withholding rows.
            CydaLioEntegreParametreType oku = sv.OkuId(T(new CydaLioEntegreParametreType()));
            Assert.Equal(("153.01", (long?)0), (oku.TicariEntegreParametreCLib.YurtIciMalAlis0, oku.TicariEntegreParametreCLib.GlrVergisiCariKartId));
            // Selects the withholding row by its rate, so the 15 saved above must come back as
            // exactly one row.
            Assert.Equal("360.01", oku.Data.Tables["GIDERSTOPAJORAN"].Select("STOPAJORAN = 15").Single()["GIDERSTOPAJ"]);
            Assert.Equal("770.05", sv.HarcamaOkuKey(harcama).CydaLioHarcamaParametreCLib.Harcama5);
            Assert.Equal("320.02", sv.CariMuhParametreOkuKey(cari).CydaLioCariMuhParametreCLib.CariAlis);
            Assert.Equal("101.02", sv.MCekMuhParametreOkuKey(mcek).CydaLioMCekMuhParametreCLib.AlinanCekPortfoy);
            Assert.Equal("103.01", sv.FCekMuhParametreOkuKey(fcek).CydaLioFCekMuhParametreCLib.VerilenCek);
            // An empty explanation is what a successful cancel returns here, and the following
            // read must then find no record.
            Assert.Equal("", sv.HarcamaIptal(harcama).IslemSonucAciklama);
            Assert.False(sv.HarcamaOkuKey(harcama).CydaLioHarcamaParametreCLib.KayitVarmi);

            // The expense cards for the screen: only the active ones.
            Sql("INSERT INTO FTR_GIDERKART (ID, FIRMAID, KODU, ADI, PASIFMI) VALUES (" + f * 10 + "," + f + ",1,'Kira',0), (" + (f * 10 + 1) + "," + f + ",2,'Eski',1)");
            // Single fails if the passive card is listed too, so this proves rows with PASIFMI = 1
            // are filtered out.
            Assert.Equal("Kira", Satirlar(sv.SabitYukleme(T(new CydaLioEntegreParametreType())).Data.Tables["FTRGIDERKART"]).Single()["ADI"]);
        }

        [Fact]
        public void KullaniciYetki_IkiSubeVerilirOkunur()
        {
            // All ids come from the firm id so parallel tests don't collide: for firm 3 the user
            // is 503 and the branches are 301 and 302.
            long f = TestKurum.YeniFirma(), u = 500 + f, s = f * 100;
            Sql("INSERT INTO SERVISKULLANICI (ID, KODU, ADI, KILITLI) VALUES (" + u + ",'U" + u + "','Kasiyer',0)");
            Sube(f, s + 1);
            Sube(f, s + 2);
            var sv = new CydaLioKullaniciYetkiSV();
            // The first branch in the list is sent as the default and the second is sent with no
            // default set.
            Assert.False(sv.Kayit(new CydaLioKullaniciYetkiType
            {
                ServisKontrol = I, FirmaId = f, KullaniciId = u,
                SeciliSubeList = { new CydaLioKullaniciYetkiCL { SubeId = s + 1, VarsayilanSube = 1 }, new CydaLioKullaniciYetkiCL { SubeId = s + 2 } }
            }).IslemSonuc);

            DataTable t = sv.Liste(new CydaLioKullaniciYetkiType { ServisKontrol = I, FirmaId = f, KullaniciId = u }).Data.Tables["SUBEYETKI"];
            // The rows are sorted by the id column before comparing, so the check does not depend
            // on the order the service lists them in, and the branch sent without a default must
            // read back 0.
            Assert.Equal(new[] { (s + 1m, 1m), (s + 2m, 0m) }, Satirlar(t).Select(r => ((decimal)r["YETKIKULLANICIID"], (decimal)r["VARSAYILANSUBE"])).OrderBy(x => x.Item1));
        }

        [Fact]
        public void SubeYetki_KasaBankaDepoVerilirOkunur()
        {
            // One id, k, is reused for the cash desk, bank, depot, slip and movement, since each
            // sits in its own table.
            long f = TestKurum.YeniFirma(), s = f * 100, k = f * 10;
            Sube(f, s);
            Sql("INSERT INTO KASA_KART (ID, FIRMAID, KODU, ADI) VALUES (" + k + "," + f + ",1,'Kasa')");
            Sql("INSERT INTO BANKA_KART (ID, FIRMAID, KODU, ADI) VALUES (" + k + "," + f + ",1,'Banka')");
            Sql("INSERT INTO CYDALIO_STOKDEPO (ID, FIRMAID, KODU, ADI) VALUES (" + k + "," + f + ",1,'Depo')");
            // Seeds one cash movement on that desk so the listing has a movement count to report.
            Sql("INSERT INTO KASA_FIS (ID, FIRMAID, SONKAYITKULLANICIID) VALUES (" + k + "," + f + ",1); INSERT INTO KASA_HAREKET (ID, KASAFISID, KASAKARTID) VALUES (" + k + "," + k + "," + k + ")");
            var sv = new CydaLioSubeYetkiSV();
            Assert.False(sv.Kayit(new CydaLioSubeYetkiType
            {
                ServisKontrol = I, FirmaId = f, SubeId = s, KullaniciId = 1,
                SeciliSubeKasaList = { new CydaLioSubeKasaYetkiCL { KasaId = k, VarsayilanKasa = 1 } },
                SeciliSubeBankaList = { new CydaLioSubeBankaYetkiCL { BankaId = k, VarsayilanBanka = 1 } },
                SeciliSubeDepoList = { new CydaLioSubeDepoYetkiCL { DepoId = k, VarsayilanDepo = 1 } }
            }).IslemSonuc);

            DataSet liste = sv.Liste(new CydaLioSubeYetkiType { ServisKontrol = I, FirmaId = f, SubeId = s, KullaniciId = 1 }).Data;
            // The same three checks run against each permission table, each with its own
            // default-flag column.
            foreach (var (tablo, varsayilan) in new[] { ("KASAYETKI", "VARSAYILANKASA"), ("BANKAYETKI", "VARSAYILANBANKA"), ("DEPOYETKI", "VARSAYILANDEPO") })
            {
                DataRow r = Satirlar(liste.Tables[tablo]).Single();
                // The numeric columns come back as decimal, so they are unboxed as decimal before
                // the cast to long.
                Assert.Equal((k, s, 1m), ((long)(decimal)r["ID"], (long)(decimal)r["YETKISUBEID"], (decimal)r[varsayilan]));
            }
            // The count of 1 matches the single KASA_HAREKET row seeded for this desk.
            Assert.Equal(1m, liste.Tables["KASAYETKI"].Rows[0]["KASAHAREKETADET"]);
        }

        [Fact]
        public void Rapor_DizaynKaydedilirOkunurGuncellenirIptalEdilir_TasarimciSemalari()
        {
            long f = TestKurum.YeniFirma();
            var sv = new CydaLioServisRaporSV();
            // 3000 bytes whose values wrap through the byte cast: i = 37 gives 259, which is
            // stored as 3.
            byte[] icerik = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
            DosyaType kayit = Dizayn(f, 230, "Fatura A4", icerik);
            // The explanation is the assert message, so a failed save shows why.
            Assert.True(kayit.DosyaCL.KayitEdildimi, kayit.DosyaCL.SonucAciklama);
            Assert.Equal("Fatura A4", Satirlar(kayit.Data.Tables["RAPORTABLE"]).Single()["ADI"]);

            // Only the table, column, firm and record id are given, so the read has to find the
            // row by its id alone.
            var oku = new DosyaCL { TabloAdi = "CYDALIO_SERVISRAPOR", KolonAdi = "ICERIK", FirmaId = f, Id = kayit.DosyaCL.Id };
            oku = sv.OkuRapor(new DosyaType { ServisKontrol = I, DosyaCL = oku }).DosyaCL;
            Assert.True(oku.KayitVarmi);
            Assert.Equal(icerik, oku.Icerik);

            oku.Adi = "Fatura A5";
            // Only the name changes; the content read earlier is sent back unchanged, and the next
            // read must still return the same bytes.
            Assert.True(sv.UpdateRaporBilgi(new DosyaType { ServisKontrol = I, DosyaCL = oku }).DosyaCL.KayitEdildimi);
            // Lists by firm and report id, so Single also proves the update did not add a second
            // row.
            DataRow satir = Satirlar(sv.RaporTable(new CydaLioServisRaporType { ServisKontrol = I, FirmaId = f, RaporId = 230 }).Data.Tables["RAPORTABLE"]).Single();
            Assert.Equal("Fatura A5", satir["ADI"]);
            Assert.Equal(icerik, satir["ICERIK"]);

            // The cancel response lists what is left for this firm and report, and with the only
            // design gone that table is empty.
            DosyaType iptal = sv.IptalRapor(new DosyaType { ServisKontrol = I, FirmaId = f, RaporId = 230, DosyaCL = oku });
            Assert.False(iptal.IslemSonuc, iptal.IslemSonucAciklama);
            Assert.Empty(iptal.Data.Tables["RAPORTABLE"].Rows);

            // The designer's layouts: 29 tables with columns and no rows.
            DataSet semalar = sv.TableOku(new CydaLioServisRaporType { ServisKontrol = I }).Data;
            // TableOku is called with no firm, and the count of 29 is exact, so adding or dropping
            // a designer table breaks this assert.
            Assert.Equal(29, semalar.Tables.Count);
            Assert.All(semalar.Tables.Cast<DataTable>(), t => Assert.True(t.Columns.Count > 0 && t.Rows.Count == 0, t.TableName));
            Assert.True(semalar.Tables["FTRBASLIK"].Columns.Contains("CARIUNVANI") && semalar.Tables["FTRHAREKET"].Columns.Contains("STOKKARTID"));
        }

        [Fact]
        public void Rapor_BaskaTablodaDizaynKaydedilirOkunurIptalEdilir_KolonsuzKayit_EsanliKayitlar()
        {
            long f = TestKurum.YeniFirma();
            var sv = new CydaLioServisRaporSV();
            Dizayn(f, 230, "Fatura", new byte[] { 1 });
            // Makes a copy of the design table with its content column renamed, so the save, read
            // and cancel must use the table and column named in the request.
            Sql("CREATE TABLE RAPOR_YEDEK (LIKE CYDALIO_SERVISRAPOR INCLUDING ALL); ALTER TABLE RAPOR_YEDEK RENAME COLUMN ICERIK TO DOSYA");
            DosyaType Yedek(long id, string adi = null) => new DosyaType { ServisKontrol = I, FirmaId = f, RaporId = 230, DosyaCL = new DosyaCL
            { TabloAdi = "RAPOR_YEDEK", KolonAdi = "DOSYA", FirmaId = f, RaporId = 230, Id = id, Adi = adi, Icerik = new byte[] { 9, 8 } } };
            DosyaCL kayit = sv.KayitRapor(Yedek(0, "Yedek")).DosyaCL;
            // The first row saved into the new, empty table is expected to get id 1.
            Assert.Equal((true, 1L), (kayit.KayitEdildimi, kayit.Id));
            // Yedek(1) addresses the row created just above by its id.
            Assert.Equal(new byte[] { 9, 8 }, sv.OkuRapor(Yedek(1)).DosyaCL.Icerik);
            Assert.False(sv.IptalRapor(Yedek(1)).IslemSonuc);
            // The count comes back as decimal, so it is compared with 0m.
            Assert.Equal(0m, VtIslem.ExecuteScalar("SELECT COUNT(*) FROM RAPOR_YEDEK", I.KurumKod));

            // A design whose content column the table lacks is not saved, and leaves no row; one sent with no content column is saved with its other columns.
            DosyaType yanlisKolon = sv.KayitRapor(new DosyaType { ServisKontrol = I, FirmaId = f, RaporId = 233, DosyaCL = new DosyaCL
            { TabloAdi = "CYDALIO_SERVISRAPOR", KolonAdi = "ICERIKX", FirmaId = f, RaporId = 233, Adi = "Yanlış", Icerik = new byte[] { 1 } } });
            // The refused save returns an empty RAPORTABLE table for report 233, so no partial row
            // is left behind.
            Assert.False(yanlisKolon.DosyaCL.KayitEdildimi);
            Assert.Empty(yanlisKolon.Data.Tables["RAPORTABLE"].Rows);
            // No content is given and the column name is empty, yet the save has to succeed with
            // the name alone.
            DosyaType bos = sv.KayitRapor(new DosyaType { ServisKontrol = I, FirmaId = f, RaporId = 231, DosyaCL = new DosyaCL { TabloAdi = "CYDALIO_SERVISRAPOR", KolonAdi = "", FirmaId = f, RaporId = 231, Adi = "İçeriksiz" } });
            Assert.True(bos.DosyaCL.KayitEdildimi, bos.DosyaCL.SonucAciklama);
            Assert.Equal("İçeriksiz", Satirlar(bos.Data.Tables["RAPORTABLE"]).Single()["ADI"]);

            // Two designs saved at once each get their own row.
            DosyaCL ikinci = null;
            // The test requires Esanli to return null for this pair, and the second save's result
            // is captured so it can be checked afterwards.
            Assert.Null(TestKurum.Esanli(() => Dizayn(f, 232, "Birinci", new byte[] { 1 }), () => ikinci = Dizayn(f, 232, "İkinci", new byte[] { 2 }).DosyaCL));
            Assert.True(ikinci.KayitEdildimi, ikinci.SonucAciklama);
            // Both names must be listed for report 232, in this order.
            Assert.Equal(new object[] { "Birinci", "İkinci" }, Satirlar(new DosyaCI().RaporTable(f, 232, I.KurumKod)).Select(r => r["ADI"]));
        }

        [Fact]
        public void DizaynListe_KaydedilenDizayniGosterir()
        {
            long f = TestKurum.YeniFirma();
            Dizayn(f, 230, "Fatura", new byte[] { 1 });
            Dizayn(f, 231, "İrsaliye", new byte[] { 2 });
            // Lists design names filtered by module id and a text list of report ids; module 0
            // with an empty id list applies neither filter.
            IEnumerable<object> Adlar(long modul, string idler) => Satirlar(new CydaLioServisRaporDizaynListeSV().Liste(new CydaLioServisRaporDizaynListeType
            {
                ServisKontrol = I, FirmaId = f, RaporModulId = modul, RaporIdler = idler
            }).Data.Tables["FTRRAPORDIZAYN"]).Select(r => r["ADI"]);
            Assert.Equal(new object[] { "Fatura", "İrsaliye" }, Adlar(0, ""));
            // Module 231 returns only the design saved under report 231.
            Assert.Equal(new object[] { "İrsaliye" }, Adlar(231, ""));
            // The id list is plain text; the value x beside 230 does not make the call fail, and
            // only report 230 is matched.
            Assert.Equal(new object[] { "Fatura" }, Adlar(0, "230, x"));
        }

        /// <summary>
        /// Returns the entries of one firm between two dates, where the end day itself is excluded:
        /// a range from one day to the next returns only the first day's entries.
        /// </summary>
        private static List<CydaLioIslemLogCL> LogListe(long firma, DateTime bsl, DateTime bts) => new CydaLioIslemLogSV().Liste(new CydaLioIslemLogType
        {
            ServisKontrol = I, FirmaId = firma, BslFisTarihi = bsl, BtsFisTarihi = bts
        }).IslemLogCLList;

        [Fact]
        public void IslemLog_YazilanlarTarihAraligindaJsonParcalariylaListelenir()
        {
            long f = TestKurum.YeniFirma();
            new IslemLog
            {
                // The header, invoice and movement parts are stored as separate JSON strings and
                // must come back as typed objects and lists.
                FirmaId = f, IslemTuru = VtIslemTuru.Kayit, IslemTipi = VtIslemTipi.Fatura, IlkKayitKullaniciId = 1, IlkKayitTarihi = new DateTime(2024, 3, 10, 10, 0, 0), IpAdres = "10.0.0.5",
                IslemJson = JsonConvert.SerializeObject(new BaslikBilgisi { FisNo = 7, CariUnvani = "Ada Ltd" }),
                FaturaJson = JsonConvert.SerializeObject(new[] { new FaturaBilgisi { EvrakSeri = "A", EvrakNo = 7 } }),
                HareketJsonClob = JsonConvert.SerializeObject(new[] { new HareketBilgisi { StokKodu = 5 }, new HareketBilgisi { StokKodu = 6 } })
            }.LogYaz(TestKurum.Kod);
            new IslemLog
            {
                // This entry carries payment and cheque JSON instead of invoice and movement JSON,
                // and no IP address.
                FirmaId = f, IslemTuru = VtIslemTuru.Iptal, IslemTipi = VtIslemTipi.Tahsilat, IlkKayitKullaniciId = 1, IlkKayitTarihi = new DateTime(2024, 3, 12, 15, 0, 0),
                IslemJson = JsonConvert.SerializeObject(new BaslikBilgisi { FisNo = 8 }),
                TahsilatOdemeJson = JsonConvert.SerializeObject(new[] { new TahsilatOdemeBilgisi { OdemeTuru = "Çek" } }),
                CekDetayJson = JsonConvert.SerializeObject(new[] { new CekDetayBilgisi { CekNo = "C-1" } })
            }.LogYaz(TestKurum.Kod);

            // Two entries written at once are both kept.
            IslemLog Giris(int saat) => new IslemLog { FirmaId = f, IslemTuru = VtIslemTuru.Guncelleme, IslemTipi = VtIslemTipi.Odeme, IlkKayitKullaniciId = 1,
                                                       IlkKayitTarihi = new DateTime(2024, 3, 20, saat, 0, 0), IslemJson = JsonConvert.SerializeObject(new BaslikBilgisi { FisNo = saat }) };
            // Both entries fall in the same hour-free day range, and the count of 2 proves neither
            // write was lost.
            Assert.Null(TestKurum.Esanli(() => Giris(9).LogYaz(TestKurum.Kod), () => Giris(10).LogYaz(TestKurum.Kod)));
            Assert.Equal(2, LogListe(f, new DateTime(2024, 3, 20), new DateTime(2024, 3, 21)).Count);

            // The range stops before the second entry's day, so only the invoice entry is
            // returned.
            CydaLioIslemLogCL fatura = LogListe(f, new DateTime(2024, 3, 10), new DateTime(2024, 3, 11)).Single();
            // The user name is not stored on the entry; the listing resolves user id 1 to its
            // name.
            Assert.Equal((VtIslemTuru.Kayit, VtIslemTipi.Fatura, "Yönetici", "10.0.0.5"), (fatura.IslemTuru, fatura.IslemTipi, fatura.KullaniciAdi, fatura.IpAdres));
            Assert.Equal((7L, "Ada Ltd"), (fatura.BaslikBilgisi.FisNo, fatura.BaslikBilgisi.CariUnvani));
            Assert.Equal("A", fatura.FaturaBilgisiList.Single().EvrakSeri);
            Assert.Equal(new[] { 5L, 6L }, fatura.HareketBilgisiList.Select(h => h.StokKodu));

            // This range covers both entries, so Single picks the collection entry by its type.
            CydaLioIslemLogCL tahsilat = LogListe(f, new DateTime(2024, 3, 10), new DateTime(2024, 3, 13)).Single(l => l.IslemTipi == VtIslemTipi.Tahsilat);
            Assert.Equal((VtIslemTuru.Iptal, "Çek", "C-1"), (tahsilat.IslemTuru, tahsilat.TahsilatOdemeBilgisiList.Single().OdemeTuru, tahsilat.CekDetayBilgisiList.Single().CekNo));

            // A firm without parameters fetches no rates: the users and the day's stored rates.
            DataSet sabit = new CydaLioIslemLogSV().SabitYukleme(new CydaLioIslemLogType { ServisKontrol = I, FirmaId = f, BtsFisTarihi = new DateTime(2024, 3, 12) }).Data;
            // With no parameters saved for this firm, exactly two tables come back.
            Assert.Equal(2, sabit.Tables.Count);
            Assert.Contains(Satirlar(sabit.Tables["SERVISKULLANICI"]), r => (string)r["ADI"] == "Yönetici");
        }

        [Fact]
        public void Kurallar_TabloAdiBosDizaynReddedilir_KayitsizLogAraligiBosListe()
        {
            long f = TestKurum.YeniFirma();
            // A design with an empty table name is refused even though every other field is valid.
            DosyaType ret = new CydaLioServisRaporSV().KayitRapor(new DosyaType
            {
                ServisKontrol = I, FirmaId = f, RaporId = 230,
                DosyaCL = new DosyaCL { TabloAdi = "", KolonAdi = "ICERIK", FirmaId = f, RaporId = 230, Adi = "X", Icerik = new byte[] { 1 } }
            });
            Assert.False(ret.DosyaCL.KayitEdildimi);
            Assert.Empty(ret.Data.Tables["RAPORTABLE"].Rows);
            // A date range with no entries gives an empty list, not null.
            Assert.Empty(LogListe(f, new DateTime(2030, 1, 1), new DateTime(2030, 1, 2)));
        }
    }
}
