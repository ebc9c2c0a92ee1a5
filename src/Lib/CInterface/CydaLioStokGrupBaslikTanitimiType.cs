using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of CydaLioStokGrupBaslikTanitimiSV (stock group headings).</summary>
    public class CydaLioStokGrupBaslikTanitimiType : GalvarexType
    {
        public CydaLioStokGrupCL StokGrupCLib { get; set; }
        public long SonGrupKodu { get; set; }
    }
}
