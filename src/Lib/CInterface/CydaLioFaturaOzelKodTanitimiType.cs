using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the invoice special code screen (CydaLioFaturaOzelKodTanitimiSV).</summary>
    public class CydaLioFaturaOzelKodTanitimiType : GalvarexType
    {
        public long FirmaId { get; set; }
        public CydaLioParametreCL CydaLioParametreCLib { get; set; }
        public CydaLioFaturaOzelKodCL FtrOzelKodCLib { get; set; }
        public long SonGrupKodu { get; set; }
    }
}
