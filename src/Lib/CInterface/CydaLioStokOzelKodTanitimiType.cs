using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of CydaLioStokOzelKodTanitimiSV (stock special codes).</summary>
    public class CydaLioStokOzelKodTanitimiType : GalvarexType
    {
        public CydaLioStokOzelKodCL StokOzelKodCLib { get; set; }
        public long SonGrupKodu { get; set; }
    }
}
