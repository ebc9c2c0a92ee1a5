using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of CydaLioStokBirimTanitimiSV (stock units).</summary>
    public class CydaLioStokBirimTanitimiType : GalvarexType
    {
        public CydaLioStokBirimCL StokBirimCLib { get; set; }
        public long SonBirimKodu { get; set; }
    }
}
