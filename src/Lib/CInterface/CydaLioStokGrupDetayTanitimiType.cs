using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of CydaLioStokGrupDetayTanitimiSV (stock sub-groups).</summary>
    public class CydaLioStokGrupDetayTanitimiType : GalvarexType
    {
        public CydaLioStokGrupCL StokGrupCLib { get; set; }
        public long SonGrupKodu { get; set; }
    }
}
