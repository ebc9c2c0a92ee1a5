using System.Collections.Generic;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;

namespace Stok.WS.CIslem
{
    /// <summary>The parameter and column shorthands of the stock module's records.</summary>
    internal static class StokKayit
    {
        internal static List<OracleParameter> Prm(string ad, object deger) => new List<OracleParameter> { new OracleParameter(ad, deger) };

        internal static GalvarexColumn Kolon(string ad, object deger) => new GalvarexColumn { ColAd = ad, ColValue = deger };
    }
}
