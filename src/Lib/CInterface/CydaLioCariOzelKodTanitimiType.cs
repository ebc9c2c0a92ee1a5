using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the customer special code screen (J13).</summary>
    public class CydaLioCariOzelKodTanitimiType : GalvarexType
    {
        public CydaLioCariOzelKodCL CariOzelKodCLib { get; set; }
        public long SonGrupKodu { get; set; }
    }
}
