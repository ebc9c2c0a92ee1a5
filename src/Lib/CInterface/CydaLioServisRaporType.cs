using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the designer's table layouts and design list (CydaLioServisRaporSV).</summary>
    public class CydaLioServisRaporType : GalvarexType
    {
        public long FirmaId { get; set; }
        public long RaporId { get; set; }
    }
}
