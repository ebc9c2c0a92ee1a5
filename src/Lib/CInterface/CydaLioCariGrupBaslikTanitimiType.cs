using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the customer group heading screen (J14).</summary>
    public class CydaLioCariGrupBaslikTanitimiType : GalvarexType
    {
        public CydaLioCariGrupCL CariGrupCLib { get; set; }
        public long SonGrupKodu { get; set; }
    }
}
