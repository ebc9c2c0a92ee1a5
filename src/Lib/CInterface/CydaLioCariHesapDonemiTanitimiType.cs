using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the customer account period screen (J17).</summary>
    public class CydaLioCariHesapDonemiTanitimiType : GalvarexType
    {
        public CydaLioCariHesapDonemiCL CariHesapDonemiCLib { get; set; }
        public long SonCariHesapDonemiKodu { get; set; }
    }
}
