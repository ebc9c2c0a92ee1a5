using System;
using System.Threading;
using System.Transactions;
using CydaLio.WS;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CydaLio.Tests
{
    /// <summary>The test kurum, prepared once per run as the program prepares one.</summary>
    public static class TestKurum
    {
        public const string Kod = "TESTKURUM";
        private static readonly Lazy<string> Hazir = new Lazy<string>(() => YenidenHazirla(Kod));
        private static long _firma = 100;

        /// <summary>Drops the kurum's schema and prepares it again, as the program does at its start.</summary>
        public static string YenidenHazirla(string kurum)
        {
            VtIslem.ExecuteNonQuery("DROP SCHEMA IF EXISTS " + kurum + " CASCADE", kurum);
            return Program.KurumHazirla(kurum);
        }

        /// <summary>A request of user 1 on the prepared test kurum, as a client sends it (no SistemTarih).</summary>
        public static ServisIstek Istek()
        {
            _ = Hazir.Value;
            return new ServisIstek { KurumKod = Kod, KullaniciId = 1, LinkNo = 1 };
        }

        /// <summary>A firm id no other test uses, so that tests do not see each other's rows.</summary>
        public static long YeniFirma() => Interlocked.Increment(ref _firma);

        /// <summary>
        /// Two clients at once: the second call runs on its own thread while the first one's
        /// transaction is still open, and goes on when that commits. Gives what the second threw.
        /// </summary>
        public static Exception Esanli(Action birinci, Action ikinci)
        {
            Exception hata = null;
            var ikinciIstemci = new Thread(() => { try { ikinci(); } catch (Exception ex) { hata = ex; } });
            using (var kapsam = new TransactionScope())
            {
                birinci();
                ikinciIstemci.Start();
                Thread.Sleep(1000);
                kapsam.Complete();
            }
            ikinciIstemci.Join();
            return hata;
        }
    }
}
