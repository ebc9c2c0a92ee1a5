using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.WS.CIslem;
using CydaLio.WS.CydaLioServis;
using Oracle.DataAccess.Client;
using Xunit;

namespace CydaLio.Tests
{
    /// <summary>
    /// The rate feed's stand-in (stubs/KurServisi) on port 8734, serving its shipped rates plus a
    /// rate for a future date.
    /// </summary>
    public sealed class KurServisi : IDisposable
    {
        public static readonly DateTime IleriTarih = DateTime.Today.AddDays(30);
        private readonly Process _surec;
        private readonly string _veri = Path.GetTempFileName();

        public KurServisi()
        {
            string kok = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(kok, "stubs", "KurServisi"))) kok = Path.GetDirectoryName(kok);
            string dizin = Path.Combine(kok, "stubs", "KurServisi");
            File.WriteAllText(_veri, File.ReadAllText(Path.Combine(dizin, "kurlar.csv")) +
                                     IleriTarih.ToString("yyyyMMdd") + ";ABD DOLARI;USD;1;1;1;1\n");
            _surec = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(dizin, "kurservisi.py")}\" 8734 \"{_veri}\"") { UseShellExecute = false });
            for (int i = 0; ; i++)
            {
                try { new TcpClient("127.0.0.1", 8734).Close(); return; }
                catch (SocketException) when (i < 50) { Thread.Sleep(100); }
            }
        }

        public void Dispose()
        {
            _surec.Kill();
            _surec.WaitForExit();
            File.Delete(_veri);
        }
    }

    public class TicariDovizKurTests : IClassFixture<KurServisi>
    {
        private static readonly DateTime Tarih = new DateTime(2024, 1, 3);

        private static void Parametre(long firma, int efektif) =>
            Assert.Equal(firma, new CydaLioParametreCI().Kayit(new CydaLioParametreCL { FirmaId = firma, DovizKuruCekilsin = 1, EfektifDovizKuruKullan = efektif }, TestKurum.Istek()));

        private static CydaLioTicariDovizKurType Istek(long firma, List<CydaLioTicariDovizKurCL> liste = null) =>
            new CydaLioTicariDovizKurType { ServisKontrol = TestKurum.Istek(), FirmaId = firma, DovizTarihi = Tarih, TicariDovizKurCLibList = liste };

        /// <summary>Each row as "CINSI rate rate ..." over the given columns.</summary>
        private static string[] Satirlar(DataTable dt, params string[] kurlar) =>
            dt.Rows.Cast<DataRow>().Select(r => r["DOVIZCINSI"] + string.Concat(kurlar.Select(k =>
                " " + ((decimal)r[k]).ToString("0.#####", CultureInfo.InvariantCulture)))).ToArray();

        private static readonly string[] DortKur = { "ALISDOVIZKURU", "SATISDOVIZKURU", "EFEKTIFALISDOVIZKURU", "EFEKTIFSATISDOVIZKURU" };

        [Fact]
        public void Kurlar_BankadanCekilir_OkunurDegisirIptalEdilir()
        {
            long firma = TestKurum.YeniFirma();
            Parametre(firma, 1);
            var sv = new CydaLioTicariDovizKurSV();

            // The fetch, as the import and log services reach it: effective rates in use come under the plain names.
            DataTable cekilen = new CydaLioTicariDovizKurCI().DovizTable(firma, Tarih, TestKurum.Kod);
            Assert.Equal(new[] { "EUR 32.464 32.758", "GBP 37.488 37.827", "USD 29.696 29.964" }, Satirlar(cekilen, "ALISDOVIZKURU", "SATISDOVIZKURU"));
            DataTable okunan = sv.DovizOku(Istek(firma)).Data.Tables["DOVIZTABLE"];
            Assert.Equal(new[] { "EUR 32.562 32.66 32.464 32.758", "GBP 37.601 37.714 37.488 37.827", "USD 29.785 29.874 29.696 29.964" },
                         Satirlar(okunan, DortKur));

            var usd = new CydaLioTicariDovizKurCL { Id = Convert.ToInt64(okunan.Rows[2]["ID"]), AlisDovizKuru = 30m, SatisDovizKuru = 30.1m };
            var yeni = new CydaLioTicariDovizKurCL { FirmaId = firma, DovizTarihi = Tarih, DovizCinsi = "CHF", AlisDovizKuru = 35m, SatisDovizKuru = 35.1m };
            DataTable kayit = sv.Kayit(Istek(firma, new List<CydaLioTicariDovizKurCL> { usd, yeni })).Data.Tables["DOVIZTABLE"];
            // A new row keeps the effective rates it was given (none here), not its plain ones.
            Assert.Equal(new[] { "CHF 35 35.1 0 0", "EUR 32.562 32.66 32.464 32.758", "GBP 37.601 37.714 37.488 37.827", "USD 30 30.1 29.696 29.964" },
                         Satirlar(kayit, DortKur));
            Assert.Equal(Satirlar(kayit, DortKur), Satirlar(sv.DovizOku(Istek(firma)).Data.Tables["DOVIZTABLE"], DortKur));

            CydaLioTicariDovizKurType iptal = sv.Iptal(Istek(firma));
            Assert.False(iptal.IslemSonuc);
            Assert.Empty(iptal.Data.Tables["DOVIZTABLE"].Rows);
            Assert.Empty(sv.DovizOku(Istek(firma)).Data.Tables["DOVIZTABLE"].Rows);
        }

        [Fact]
        public void KurKurallari_GelecekVeKursuzTarihBos_HaftaSonuOncekiGunden_AyniKurIkiKezKaydedilmez()
        {
            long firma = TestKurum.YeniFirma();
            Parametre(firma, 0);
            var ci = new CydaLioTicariDovizKurCI();

            // The stand-in has a rate for this future date, yet a future date fetches nothing.
            Assert.Empty(ci.DovizTable(firma, KurServisi.IleriTarih, TestKurum.Kod).Rows);
            // The feed has nothing for this date nor the nine days before it: empty, not an error.
            Assert.Empty(ci.DovizTable(firma, new DateTime(2023, 6, 15), TestKurum.Kod).Rows);
            // A Sunday gets the Friday's rates, kept under the Sunday.
            DataTable pazar = ci.DovizTable(firma, new DateTime(2024, 1, 7), TestKurum.Kod);
            Assert.Equal("USD 29.913", Satirlar(pazar, "ALISDOVIZKURU")[2]);
            Assert.Equal(new DateTime(2024, 1, 7), pazar.Rows[2]["DOVIZTARIHI"]);

            // A date that has rates is not fetched again, even for a currency it lacks.
            Assert.Equal("", ci.Iptal(Convert.ToInt64(ci.DovizTable(firma, Tarih, TestKurum.Kod).Rows[0]["ID"]), TestKurum.Istek()));
            Assert.Equal(new[] { "GBP", "USD" }, Satirlar(ci.DovizTable(firma, Tarih, TestKurum.Kod)));
            // A rate already saved for that date and currency is not saved a second time.
            var ikinci = new CydaLioTicariDovizKurCL { FirmaId = firma, DovizTarihi = Tarih, DovizCinsi = "USD", AlisDovizKuru = 1m, SatisDovizKuru = 1m };
            Assert.Throws<OracleException>(() => new CydaLioTicariDovizKurSV().Kayit(Istek(firma, new List<CydaLioTicariDovizKurCL> { ikinci })));
            Assert.Equal(new[] { "GBP 37.601", "USD 29.785" }, Satirlar(new CydaLioTicariDovizKurSV().DovizOku(Istek(firma)).Data.Tables["DOVIZTABLE"], "ALISDOVIZKURU"));
        }
    }
}
