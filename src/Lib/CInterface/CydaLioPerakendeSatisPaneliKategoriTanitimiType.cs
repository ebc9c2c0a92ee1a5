using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of CydaLioPerakendeSatisPaneliKategoriTanitimiSV (point-of-sale panel categories).</summary>
    public class CydaLioPerakendeSatisPaneliKategoriTanitimiType : GalvarexType
    {
        public CydaLioStokGrupCL SatisPaneliKategoriCLib { get; set; }
        public long SonGrupKodu { get; set; }
    }
}
