/*
 * Checks two database behaviours against live schemas. The first test rebuilds TESTVT, counts its
 * tables, constraints, indexes and catalog rows, then runs the preparation again and expects every
 * table to be reported unchanged and every count to stay the same. The second inserts
 * SERVISKULLANICI rows inside TransactionScopes on the prepared test kurum.
 */
using System;
using System.Linq;
using System.Transactions;
using CydaLio.WS.CVt;
using Galvarex.Common;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;
using Xunit;

namespace CydaLio.Tests
{
    public class VtOlusturTests
    {
        /// <summary>
        /// Runs a scalar query on the given kurum and turns the result into a long, so each count
        /// below compares as a long.
        /// </summary>
        private static long Say(string sql, string kurum) => ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(sql, kurum));

        [Fact]
        public void KurumHazirlanir_IkinciCalismaHicbirSeyiTekrarlamaz()
        {
            const string kurum = "TESTVT";
            string sonuc = TestKurum.YenidenHazirla(kurum);
            const string tablolar = "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = 'testvt' AND (table_name LIKE 'cydalio%' OR table_name LIKE 'lds%')";
            const string kisitlar = "SELECT COUNT(*) FROM ALL_CONSTRAINTS WHERE OWNER = 'TESTVT'";
            const string indexler = "SELECT COUNT(*) FROM pg_indexes WHERE schemaname = 'testvt'";
            const string katalog = "SELECT COUNT(*) FROM LINANESNE";
            // The preparation is expected to leave 41 cydalio and lds tables, and the same figure
            // is checked again after the second run.
            Assert.Equal(41, Say(tablolar, kurum));
            Assert.Contains("CYDALIO_STOKBIRIM: tablo, index UI_CYDALIO_STOKBIRIM_1, index I_CYDALIO_STOKBIRIM_1, kısıt FK_CYDALIO_STOKBIRIM_1", sonuc);
            Assert.Equal(2, Say("SELECT COUNT(*) FROM ALL_CONSTRAINTS WHERE OWNER = 'TESTVT' AND TABLE_NAME = 'CYDALIO_STOKBIRIM' AND CONSTRAINT_TYPE = 'R'", kurum));
            long kisit = Say(kisitlar, kurum), index = Say(indexler, kurum), nesne = Say(katalog, kurum);
            Assert.Equal(new ModulObje.ModObje().Nesneler.Select(n => n.Id).Distinct().Count(), nesne);

            // A second run on the already prepared schema must report each of the 41 tables as
            // unchanged and leave every count taken above as it was.
            string ikinci = new VtOlustur().GetVtOlustur(kurum);
            Assert.Equal(41, ikinci.Split('\n').Count(s => s.Contains(": değişiklik yok")));
            Assert.Equal(41, Say(tablolar, kurum));
            Assert.Equal(kisit, Say(kisitlar, kurum));
            Assert.Equal(index, Say(indexler, kurum));
            Assert.Equal(nesne, Say(katalog, kurum));
        }

        private static void KullaniciEkle(long id) =>
            VtIslem.ExecuteNonQuery("INSERT INTO SERVISKULLANICI (ID, KODU, ADI, KILITLI) VALUES (" + id + ", 'K" + id + "', 'Deneme', 0)", TestKurum.Kod);

        private static long KullaniciVar(long id) => Say("SELECT COUNT(*) FROM SERVISKULLANICI WHERE ID = " + id, TestKurum.Kod);

        [Fact]
        public void Islem_HataliKomutYalnizcaKendisiniGeriAlir_TamamlanmayanKapsamHicbirSeyBirakmaz()
        {
            TestKurum.Istek();
            // The ids are multiples of 3 from 9000, so one run's three ids never meet another
            // run's. For example, ticks ending in 417 give 10251, and the test uses 10251 to
            // 10253.
            long id = 9000 + DateTime.Now.Ticks % 1000 * 3;
            using (var kapsam = new TransactionScope())
            {
                KullaniciEkle(id);
                // The same key again: the database refuses it, as an OracleException.
                Assert.Throws<OracleException>(() => KullaniciEkle(id));
                KullaniciEkle(id + 1);
                // Completing the scope commits id and id + 1, which shows that the refused
                // duplicate insert rolled back only itself.
                kapsam.Complete();
            }
            Assert.Equal(1, KullaniciVar(id));
            Assert.Equal(1, KullaniciVar(id + 1));

            // There is no Complete here, so leaving the scope rolls back the insert that was
            // visible inside it.
            using (new TransactionScope())
            {
                KullaniciEkle(id + 2);
                Assert.Equal(1, KullaniciVar(id + 2));
            }
            Assert.Equal(0, KullaniciVar(id + 2));
        }
    }
}
