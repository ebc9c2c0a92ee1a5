using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the customer tag screen (J16).</summary>
    public class CydaLioCariEtiketTanitimiType : GalvarexType
    {
        public CydaLioCariEtiketCL CariEtiketCLib { get; set; }
        public long SonEtiketKodu { get; set; }
    }
}
