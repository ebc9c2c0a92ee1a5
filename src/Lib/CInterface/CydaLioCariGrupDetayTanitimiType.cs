using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the customer sub-group screen (J15).</summary>
    public class CydaLioCariGrupDetayTanitimiType : GalvarexType
    {
        public CydaLioCariGrupCL CariGrupCLib { get; set; }
        public long SonGrupKodu { get; set; }
    }
}
