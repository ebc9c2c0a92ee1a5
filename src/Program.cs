using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Description;
using System.Threading;
using CydaLio.WS.CVt;
using Galvarex.Common;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;

namespace CydaLio.WS
{
    /// <summary>
    /// The program's start: prepares the kurum named by appSettings "User" when its schema is
    /// missing, then hosts every service class on its own endpoint under "ServisAdresi".
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.WriteLine(KurumHazirla(ConfigurationManager.AppSettings["User"]));
            foreach (ServiceHost host in Hostla(ConfigurationManager.AppSettings["ServisAdresi"]))
                Console.WriteLine(host.Description.Endpoints[0].Address);
            Console.WriteLine("Servisler çalışıyor.");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Creates the kurum's schema when it is missing: the database's Oracle stand-in objects,
        /// the schema, the tables that this module uses but does not define, then the module's own
        /// objects. Gives what was done.
        /// </summary>
        public static string KurumHazirla(string kurumKod)
        {
            var prms = new List<OracleParameter> { new OracleParameter(":kurum", kurumKod) };
            if (ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar("SELECT COUNT(*) FROM pg_namespace WHERE nspname = LOWER(:kurum)", prms, kurumKod)) > 0)
                return kurumKod + " hazır.";
            string dizin = AppDomain.CurrentDomain.BaseDirectory;
            VtIslem.ExecuteNonQuery(File.ReadAllText(Path.Combine(dizin, "oracle.sql")), kurumKod);
            VtIslem.ExecuteNonQuery("CREATE SCHEMA " + kurumKod, kurumKod);
            VtIslem.ExecuteNonQuery(File.ReadAllText(Path.Combine(dizin, "Sql", "Kurum.sql")), kurumKod);
            return new VtOlustur().GetVtOlustur(kurumKod);
        }

        public static BasicHttpBinding Binding() => new BasicHttpBinding
        {
            MaxReceivedMessageSize = int.MaxValue,
            MaxBufferSize = int.MaxValue,
            MaxBufferPoolSize = int.MaxValue,
            ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max,
            SendTimeout = TimeSpan.FromMinutes(10),
            ReceiveTimeout = TimeSpan.FromMinutes(10)
        };

        /// <summary>Opens a host for every class that implements a [ServiceContract] interface.</summary>
        public static List<ServiceHost> Hostla(string adres)
        {
            var hostlar = new List<ServiceHost>();
            // Under Mono every open host keeps thread-pool threads waiting for its requests: without
            // this room a request waits about a minute for the pool to grow.
            ThreadPool.SetMaxThreads(1000, 1000);
            ThreadPool.SetMinThreads(300, 300);
            foreach (Type tip in Assembly.GetExecutingAssembly().GetTypes().Where(t => t.IsClass && !t.IsAbstract))
            {
                Type[] sozlesmeler = tip.GetInterfaces().Where(i => i.IsDefined(typeof(ServiceContractAttribute), false)).ToArray();
                if (sozlesmeler.Length == 0) continue;
                var host = new ServiceHost(tip, new Uri(adres.TrimEnd('/') + "/" + tip.Name));
                foreach (Type sozlesme in sozlesmeler)
                    host.AddServiceEndpoint(sozlesme, Binding(), sozlesmeler.Length == 1 ? "" : sozlesme.Name);
                // There is no ASP.NET here: a service that asks for its compatibility mode runs without it.
                host.Description.Behaviors.Remove<AspNetCompatibilityRequirementsAttribute>();
                host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
                // Mono's transaction-flow listener leaves a TransactionScope it never disposes on the
                // thread that opens the host: a thread of its own keeps the caller's thread out of it.
                Exception hata = null;
                var acan = new Thread(() => { try { host.Open(); } catch (Exception ex) { hata = ex; } });
                acan.Start();
                acan.Join();
                if (hata != null) throw hata;
                hostlar.Add(host);
            }
            return hostlar;
        }
    }
}
