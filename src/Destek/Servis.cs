using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using Galvarex.Common;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;

namespace GalvarexDestek.Lib.CIstek
{
    /// <summary>Who asks, for which kurum (database schema), sent with every service request.</summary>
    public class ServisIstek
    {
        public string KurumKod { get; set; }
        public long KullaniciId { get; set; }
        public long LinkNo { get; set; }
        public DateTime? SistemTarih { get; set; }
        public DateTime? Tarih { get; set; }
        public string KullaniciKod { get; set; }
        public string KullaniciSifre { get; set; }
    }

    /// <summary>
    /// Base of every request/response class: the request, the tables of the reply (never null),
    /// and IslemSonuc = true with its text when the operation failed.
    /// </summary>
    public class GalvarexType
    {
        private DataSet _data;
        public ServisIstek ServisKontrol { get; set; }
        public DataSet Data
        {
            get => _data ?? (_data = new DataSet());
            set => _data = value;
        }
        public bool IslemSonuc { get; set; }
        public string IslemSonucAciklama { get; set; } = "";
    }
}

namespace GalvarexDestek.WS.CIslem
{
    public static class ServisIstekIslemCI
    {
        /// <summary>
        /// Refuses (FaultException) a request that is missing, whose KurumKod names no prepared
        /// kurum, or whose user is not an unlocked row of that kurum's SERVISKULLANICI. A request
        /// with no SistemTarih gets the current date and time, which the saves stamp as record dates.
        /// </summary>
        public static void IstekKontrol(ServisIstek istek)
        {
            if (istek == null)
                throw new FaultException("Servis isteği boş");
            string kurum = istek.KurumKod ?? "";
            var prms = new List<OracleParameter> { new OracleParameter(":kurum", kurum) };
            if (ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(
                    "SELECT COUNT(*) FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace " +
                    "WHERE n.nspname = LOWER(:kurum) AND c.relname = 'serviskullanici'", prms, kurum)) == 0)
                throw new FaultException("Kurum tanımsız(" + kurum + ")");
            prms = new List<OracleParameter> { new OracleParameter(":id", istek.KullaniciId) };
            if (ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(
                    "SELECT COUNT(*) FROM SERVISKULLANICI WHERE ID = :id AND NVL(KILITLI, 0) = 0", prms, kurum)) == 0)
                throw new FaultException("Kullanıcı tanımsız veya kilitli(" + istek.KullaniciId + ")");
            if (istek.SistemTarih == null)
                istek.SistemTarih = DateTime.Now;
        }
    }
}
