using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the invoice branch screen (CydaLioFaturaSubeTanitimiSV).</summary>
    public class CydaLioFaturaSubeTanitimiType : GalvarexType
    {
        public long FirmaId { get; set; }
        public CydaLioFaturaSubeCL FtrSubeCLib { get; set; }
        public long SonSubeKodu { get; set; }
    }
}
