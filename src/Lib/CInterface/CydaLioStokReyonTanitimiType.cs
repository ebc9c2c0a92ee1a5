using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of CydaLioStokReyonTanitimiSV (shelf aisles).</summary>
    public class CydaLioStokReyonTanitimiType : GalvarexType
    {
        public CydaLioStokReyonCL StokReyonCLib { get; set; }
        public long SonReyonKodu { get; set; }
    }
}
