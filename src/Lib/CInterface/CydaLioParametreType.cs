using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the firm parameters service (CydaLioParametreSV).</summary>
    public class CydaLioParametreType : GalvarexType
    {
        public long FirmaId { get; set; }
        public CydaLioParametreCL CydaLioParametreCLib { get; set; } = new CydaLioParametreCL();
    }
}
