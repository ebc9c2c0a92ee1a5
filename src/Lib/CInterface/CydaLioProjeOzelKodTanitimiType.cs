using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the project detail special code screen (CydaLioProjeOzelKodTanitimiSV).</summary>
    public class CydaLioProjeOzelKodTanitimiType : GalvarexType
    {
        public long FirmaId { get; set; }
        public CydaLioParametreCL CydaLioParametreCLib { get; set; }
        public CydaLioProjeOzelKodCL ProjeOzelKodCLib { get; set; }
        public long SonGrupKodu { get; set; }
    }
}
