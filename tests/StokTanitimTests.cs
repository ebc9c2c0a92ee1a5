/*
 * Exercises the stock definition services through their list, save, read-by-key, last-code, step
 * and cancel calls. The generic Tanitim helper runs one fixed round on any definition screen,
 * given delegates that build a record, move it in and out of a request, and call each service
 * method. Tests J1–J7 and J45 plug their service into it and add checks of their own. The
 * remaining tests cover a tag in use, a locked user and an unknown institution, an update after a
 * serialised round trip, and the hosted WCF endpoints.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.WS;
using CydaLio.WS.CydaLioServis;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.Lib.CLib;
using GalvarexDestek.WS.Vt;
using Xunit;

namespace CydaLio.Tests
{
    /// <summary>The stock definition jobs J1-J7 and J45, called as a client calls their services.</summary>
    public class StokTanitimTests
    {
        /// <summary>
        /// One definition screen's round: a blank name is refused with the service's message; a given
        /// free code is kept and a taken one moves to the next; the list, the last code, the read by
        /// key and the steps first/next/previous/last see the two saved records; a cancel removes one.
        /// </summary>
        private static void Tanitim<T, C>(Func<long, string, C> yeni, Func<T, C> al, Action<T, C> ver, Func<C, long> kod,
            Func<T, T> liste, Func<T, T> son, Func<T, long> sonKod, Func<T, T> oku, Func<T, T> kayit, Func<T, T> iptal,
            Func<string, T, T> konum) where T : GalvarexType, new() where C : GalvarexCL
        {
            // Each request gets a fresh ServisKontrol, and the record is put into it through the
            // ver delegate.
            T Istek(C c) { var t = new T { ServisKontrol = TestKurum.Istek() }; ver(t, c); return t; }
            // Code 0 with a one-space name must be refused.
            T bos = kayit(Istek(yeni(0, " ")));
            Assert.True(bos.IslemSonuc);
            // kayit.Target is the service instance the method group was bound to, so the message
            // must end with that service's class name.
            Assert.StartsWith("Adı boş geçilemez(" + kayit.Target.GetType().Name, bos.IslemSonucAciklama);

            // Both saves ask for code 5. The first keeps it and the second gets 6, as checked
            // below.
            C a = al(kayit(Istek(yeni(5, "Raf 'A'"))));
            C b = al(kayit(Istek(yeni(5, "İkinci"))));
            Assert.Equal(new long[] { 5, 6 }, new[] { kod(a), kod(b) });
            // The list comes back in saved order, and the name with single quotes must come back
            // unchanged.
            Assert.Equal(new[] { "Raf 'A'", "İkinci" }, liste(Istek(yeni(0, null))).Data.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["ADI"]));
            Assert.Equal(6, sonKod(son(Istek(yeni(0, null)))));
            // Reading by code 5 must find the first record.
            C okunan = al(oku(Istek(yeni(5, null))));
            Assert.True(okunan.KayitVarmi);
            Assert.Equal(a.Id, okunan.Id);

            // First, next, previous and last steps move between the two records, and a next step
            // from the last one finds nothing.
            Assert.Equal(a.Id, al(konum("KAYITILK", Istek(yeni(0, null)))).Id);
            Assert.Equal(b.Id, al(konum("KAYITSONRAKI", Istek(a))).Id);
            Assert.Equal(a.Id, al(konum("KAYITONCEKI", Istek(b))).Id);
            Assert.Equal(b.Id, al(konum("KAYITSON", Istek(yeni(0, null)))).Id);
            Assert.False(al(konum("KAYITSONRAKI", Istek(b))).KayitVarmi);

            T iptalCevap = iptal(Istek(a));
            Assert.False(iptalCevap.IslemSonuc);
            // The response lists the record left after the cancel, here the record with code 6.
            Assert.Equal(1, iptalCevap.Data.Tables[0].Rows.Count);
            Assert.False(al(oku(Istek(yeni(5, null)))).KayitVarmi);
        }

        [Fact]
        public void J1_StokBirim_IkinciTabloEFaturaBirimleri()
        {
            long f = TestKurum.YeniFirma();
            var sv = new CydaLioStokBirimTanitimiSV();
            // Runs the shared round on the unit service; the last code is read from SonBirimKodu.
            Tanitim<CydaLioStokBirimTanitimiType, CydaLioStokBirimCL>((k, a) => new CydaLioStokBirimCL { FirmaId = f, Kodu = k, Adi = a },
                t => t.StokBirimCLib, (t, c) => t.StokBirimCLib = c, c => c.Kodu,
                sv.SabitYukleme, sv.SonBirimKodu, t => t.SonBirimKodu, sv.OkuKey, sv.Kayit, sv.Iptal, sv.KayitKonumlan);
            // The fixed load returns the firm's units together with the e-invoice unit table,
            // which must include a row with code C62.
            DataSet ds = sv.SabitYukleme(new CydaLioStokBirimTanitimiType { ServisKontrol = TestKurum.Istek(), StokBirimCLib = new CydaLioStokBirimCL { FirmaId = f } }).Data;
            Assert.Equal(new[] { "STOKBIRIM", "STOKEFATURABIRIM" }, ds.Tables.Cast<DataTable>().Select(t => t.TableName));
            Assert.Contains(ds.Tables[1].Rows.Cast<DataRow>(), r => (string)r["KODU"] == "C62");
            // The unit left by the round must have a date value stored as its first-record date.
            Assert.IsType<DateTime>(VtIslem.ExecuteScalar("SELECT ILKKAYITTARIHI FROM CYDALIO_STOKBIRIM WHERE FIRMAID = " + f, TestKurum.Kod));
        }

        [Fact]
        public void J2_StokDepo()
        {
            long f = TestKurum.YeniFirma();
            var sv = new CydaLioStokDepoTanitimiSV();
            Tanitim<CydaLioStokDepoTanitimiType, CydaLioStokDepoCL>((k, a) => new CydaLioStokDepoCL { FirmaId = f, Kodu = k, Adi = a, DepoTuru = 1 },
                t => t.StokDepoCLib, (t, c) => t.StokDepoCLib = c, c => c.Kodu,
                sv.SabitYukleme, sv.SonDepoKodu, t => t.SonDepoKodu, sv.OkuKey, sv.Kayit, sv.Iptal, sv.KayitKonumlan);
        }

        [Fact]
        public void J3_StokReyon()
        {
            long f = TestKurum.YeniFirma();
            var sv = new CydaLioStokReyonTanitimiSV();
            // Reyon codes are int, so the long code is cast.
            Tanitim<CydaLioStokReyonTanitimiType, CydaLioStokReyonCL>((k, a) => new CydaLioStokReyonCL { FirmaId = f, Kodu = (int)k, Adi = a },
                t => t.StokReyonCLib, (t, c) => t.StokReyonCLib = c, c => c.Kodu,
                sv.SabitYukleme, sv.SonReyonKodu, t => t.SonReyonKodu, sv.OkuKey, sv.Kayit, sv.Iptal, sv.KayitKonumlan);
        }

        [Fact]
        public void J4_StokEtiket()
        {
            long f = TestKurum.YeniFirma();
            var sv = new CydaLioStokEtiketTanitimiSV();
            Tanitim<CydaLioStokEtiketTanitimiType, CydaLioStokEtiketCL>((k, a) => new CydaLioStokEtiketCL { FirmaId = f, Kodu = k, Adi = a },
                t => t.StokEtiketCLib, (t, c) => t.StokEtiketCLib = c, c => c.Kodu,
                sv.SabitYukleme, sv.SonEtiketKodu, t => t.SonEtiketKodu, sv.OkuKey, sv.Kayit, sv.Iptal, sv.KayitKonumlan);
        }

        [Fact]
        public void J5_StokGrupBaslik()
        {
            long f = TestKurum.YeniFirma();
            var sv = new CydaLioStokGrupBaslikTanitimiSV();
            Tanitim<CydaLioStokGrupBaslikTanitimiType, CydaLioStokGrupCL>((k, a) => new CydaLioStokGrupCL { FirmaId = f, Kodu = (int)k, Adi = a },
                t => t.StokGrupCLib, (t, c) => t.StokGrupCLib = c, c => c.Kodu,
                sv.SabitYukleme, sv.SonGrupKodu, t => t.SonGrupKodu, sv.OkuKey, sv.Kayit, sv.Iptal, sv.KayitKonumlan);
        }

        [Fact]
        public void J6_StokGrupDetay_BaslikAltinda()
        {
            long f = TestKurum.YeniFirma();
            // The heading's ID is past 1000, as the growing IDs soon are.
            VtIslem.ExecuteNonQuery("INSERT INTO CYDALIO_STOKGRUP (ID, FIRMAID, PARENTID, KODU, ADI) SELECT GREATEST(MAX(ID), 1000) + 1, 0, 0, 0, 'Eski' FROM CYDALIO_STOKGRUP", TestKurum.Istek().KurumKod);
            var baslik = new CydaLioStokGrupCL { FirmaId = f, Adi = "Gıda" };
            // The in-process save fills baslik.Id, which the detail records below take as their
            // ParentId.
            new CydaLioStokGrupBaslikTanitimiSV().Kayit(new CydaLioStokGrupBaslikTanitimiType { ServisKontrol = TestKurum.Istek(), StokGrupCLib = baslik });
            var sv = new CydaLioStokGrupDetayTanitimiSV();
            // For detail groups, the listing goes through GrupDetayTable instead of the fixed
            // load.
            Tanitim<CydaLioStokGrupDetayTanitimiType, CydaLioStokGrupCL>((k, a) => new CydaLioStokGrupCL { FirmaId = f, ParentId = baslik.Id, Kodu = (int)k, Adi = a },
                t => t.StokGrupCLib, (t, c) => t.StokGrupCLib = c, c => c.Kodu,
                sv.GrupDetayTable, sv.SonGrupKodu, t => t.SonGrupKodu, sv.OkuKey, sv.Kayit, sv.Iptal, sv.KayitKonumlan);
            // The fixed load lists only this firm's heading, Gıda, and not the firm-0 row inserted
            // above.
            DataTable basliklar = sv.SabitYukleme(new CydaLioStokGrupDetayTanitimiType { ServisKontrol = TestKurum.Istek(), StokGrupCLib = new CydaLioStokGrupCL { FirmaId = f } }).Data.Tables["STOKGRUPBASLIK"];
            Assert.Equal("Gıda", basliklar.Rows.Cast<DataRow>().Single()["ADI"]);
        }

        [Fact]
        public void J7_StokOzelKod()
        {
            long f = TestKurum.YeniFirma();
            var sv = new CydaLioStokOzelKodTanitimiSV();
            // Special codes are saved with Tip 2, listed through OzelKodTable and numbered through
            // SonGrupKodu.
            Tanitim<CydaLioStokOzelKodTanitimiType, CydaLioStokOzelKodCL>((k, a) => new CydaLioStokOzelKodCL { FirmaId = f, Tip = 2, Kodu = (int)k, Adi = a },
                t => t.StokOzelKodCLib, (t, c) => t.StokOzelKodCLib = c, c => c.Kodu,
                sv.OzelKodTable, sv.SonGrupKodu, t => t.SonGrupKodu, sv.OkuKey, sv.Kayit, sv.Iptal, sv.KayitKonumlan);
        }

        [Fact]
        public void J45_PerakendeSatisPaneliKategori()
        {
            long f = TestKurum.YeniFirma();
            var sv = new CydaLioPerakendeSatisPaneliKategoriTanitimiSV();
            // Categories hang under parent 1000, and their last code is read back from
            // SonGrupKodu.
            Tanitim<CydaLioPerakendeSatisPaneliKategoriTanitimiType, CydaLioStokGrupCL>((k, a) => new CydaLioStokGrupCL { FirmaId = f, ParentId = 1000, Kodu = (int)k, Adi = a },
                t => t.SatisPaneliKategoriCLib, (t, c) => t.SatisPaneliKategoriCLib = c, c => c.Kodu,
                sv.SabitYukleme, sv.SonKategoriKodu, t => t.SonGrupKodu, sv.OkuKey, sv.Kayit, sv.Iptal, sv.KayitKonumlan);
            // A step asked without the parent lands on a category too.
            Assert.Equal(6, sv.KayitKonumlan("KAYITILK", new CydaLioPerakendeSatisPaneliKategoriTanitimiType
            { ServisKontrol = TestKurum.Istek(), SatisPaneliKategoriCLib = new CydaLioStokGrupCL { FirmaId = f } }).SatisPaneliKategoriCLib.Kodu);
        }

        [Fact]
        public void KullanilanEtiketIptalEdilemez()
        {
            long f = TestKurum.YeniFirma();
            var sv = new CydaLioStokEtiketTanitimiSV();
            var etiket = new CydaLioStokEtiketCL { FirmaId = f, Adi = "İndirimli" };
            sv.Kayit(new CydaLioStokEtiketTanitimiType { ServisKontrol = TestKurum.Istek(), StokEtiketCLib = etiket });
            // A bare card row with only ID and firm is enough to link the tag to.
            VtIslem.ExecuteNonQuery("INSERT INTO STOK_KART (ID, FIRMAID) SELECT COALESCE(MAX(ID), 0) + 1, " + f + " FROM STOK_KART", TestKurum.Kod);
            // Links the firm's only card, the one just inserted, to the saved tag, so the tag is
            // in use.
            VtIslem.ExecuteNonQuery("INSERT INTO CYDALIO_STOKKARTETIKET (FIRMAID, STOKKARTID, STOKETIKETID) SELECT " + f + ", ID, " + etiket.Id +
                                    " FROM STOK_KART WHERE FIRMAID = " + f, TestKurum.Kod);

            var cevap = sv.Iptal(new CydaLioStokEtiketTanitimiType { ServisKontrol = TestKurum.Istek(), StokEtiketCLib = etiket });
            // IslemSonuc true marks the refusal, and the returned tag list still contains the tag.
            Assert.True(cevap.IslemSonuc);
            Assert.StartsWith("İptal edilemiyor(CydaLioStokEtiketCI)", cevap.IslemSonucAciklama);
            Assert.Equal("İndirimli", cevap.Data.Tables["STOKETIKET"].Rows[0]["ADI"]);
        }

        [Fact]
        public void IstekKontrol_KilitliKullaniciVeTanimsizKurumReddedilir()
        {
            ServisIstek istek = TestKurum.Istek();
            // A locked user is added, and the next line makes the request use it.
            VtIslem.ExecuteNonQuery("INSERT INTO SERVISKULLANICI (ID, KODU, ADI, KILITLI) SELECT MAX(ID) + 1, 'KILITLI', 'Kilitli', 1 FROM SERVISKULLANICI", TestKurum.Kod);
            istek.KullaniciId = Convert.ToInt64(VtIslem.ExecuteScalar("SELECT MAX(ID) FROM SERVISKULLANICI", TestKurum.Kod));
            var sv = new CydaLioStokDepoTanitimiSV();
            var depo = new CydaLioStokDepoCL { FirmaId = TestKurum.YeniFirma(), Adi = "Depo" };
            // A locked user gets a FaultException rather than a result in the response.
            Assert.Contains("kilitli", Assert.ThrowsAny<FaultException>(() => sv.Kayit(new CydaLioStokDepoTanitimiType { ServisKontrol = istek, StokDepoCLib = depo })).Message);
            istek.KurumKod = "YOKKURUM";
            Assert.Contains("Kurum tanımsız", Assert.ThrowsAny<FaultException>(() => sv.Kayit(new CydaLioStokDepoTanitimiType { ServisKontrol = istek, StokDepoCLib = depo })).Message);
            // Neither call saved the depot, so its Id stays 0.
            Assert.Equal(0L, depo.Id);
        }

        [Fact]
        public void OkunupDegistirilenKayitGeriGonderilinceGuncellenir()
        {
            long f = TestKurum.YeniFirma();
            var sv = new CydaLioStokDepoTanitimiSV();
            CydaLioStokDepoTanitimiType Istek(CydaLioStokDepoCL c) => new CydaLioStokDepoTanitimiType { ServisKontrol = TestKurum.Istek(), StokDepoCLib = c };
            sv.Kayit(Istek(new CydaLioStokDepoCL { FirmaId = f, Adi = "Ana depo", DepoTuru = 1 }));
            // The depot saved without a code gets code 1, which is the key read here.
            CydaLioStokDepoCL okunan = sv.OkuKey(Istek(new CydaLioStokDepoCL { FirmaId = f, Kodu = 1 })).StokDepoCLib;
            okunan.Adi = "Gümrük";
            okunan.DepoTuru = 2;
            // It goes back as a client sends it: serialised, and read into a new object.
            var dcs = new DataContractSerializer(typeof(CydaLioStokDepoCL));
            var ms = new MemoryStream();
            dcs.WriteObject(ms, okunan);
            ms.Position = 0;
            DataTable liste = sv.Kayit(Istek((CydaLioStokDepoCL)dcs.ReadObject(ms))).Data.Tables["STOKDEPO"];
            // The single depot row now has the new name, and type 2 is listed as Antrepo under the
            // same code 1.
            Assert.Equal(new object[] { "Gümrük", "Antrepo", 1m }, new[] { liste.Rows.Cast<DataRow>().Single()["ADI"], liste.Rows[0]["DEPOTURUADI"], liste.Rows[0]["KODU"] });
        }

        [Fact]
        public void Hostlar_AspNetUyumluServisWcfIstemcisineCevapVerir()
        {
            ServisIstek istek = TestKurum.Istek();
            long f = TestKurum.YeniFirma();
            // Hosts on a fixed port and closes them in the finally block.
            List<ServiceHost> hostlar = Program.Hostla("http://localhost:8741/CydaLio");
            try
            {
                // Each of the three services must have an opened host.
                foreach (Type t in new[] { typeof(CydaLioStokEtiketTanitimiSV), typeof(CydaLioStokGrupBaslikTanitimiSV), typeof(CydaLioStokGrupDetayTanitimiSV) })
                    Assert.Contains(hostlar, h => h.Description.ServiceType == t && h.State == CommunicationState.Opened);
                var kanal = new ChannelFactory<ICydaLioStokGrupBaslikTanitimiSV>(Program.Binding(),
                    new EndpointAddress("http://localhost:8741/CydaLio/CydaLioStokGrupBaslikTanitimiSV"));
                CydaLioStokGrupBaslikTanitimiType cevap = kanal.CreateChannel().Kayit(new CydaLioStokGrupBaslikTanitimiType
                { ServisKontrol = istek, StokGrupCLib = new CydaLioStokGrupCL { FirmaId = f, Adi = "Temizlik" } });
                kanal.Close();
                // The first heading saved for the new firm gets code 1 and a database Id.
                Assert.Equal(1, cevap.StokGrupCLib.Kodu);
                Assert.True(cevap.StokGrupCLib.Id > 0);
                Assert.Equal("Temizlik", cevap.Data.Tables["STOKGRUPBASLIK"].Rows.Cast<DataRow>().Single()["ADI"]);
            }
            finally
            {
                foreach (ServiceHost h in hostlar) h.Close();
            }
        }
    }
}
