using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of CydaLioStokEtiketTanitimiSV (stock labels).</summary>
    public class CydaLioStokEtiketTanitimiType : GalvarexType
    {
        public CydaLioStokEtiketCL StokEtiketCLib { get; set; }
        public long SonEtiketKodu { get; set; }
    }
}
