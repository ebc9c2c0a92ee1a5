using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the cost centre screen (CydaLioFaturaMasrafMerkeziTanitimiSV).</summary>
    public class CydaLioFaturaMasrafMerkeziTanitimiType : GalvarexType
    {
        public CydaLioFaturaMasrafMerkeziCL FtrMasrafMerkeziCLib { get; set; }
        public long SonMasrafMerkeziKodu { get; set; }
    }
}
