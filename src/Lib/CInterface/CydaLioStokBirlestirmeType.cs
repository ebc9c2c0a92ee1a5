using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the stock merge (J12): the source card merged into the target.</summary>
    public class CydaLioStokBirlestirmeType : GalvarexType
    {
        public long FirmaId { get; set; }
        public long KaynakStokId { get; set; }
        public long HedefStokId { get; set; }
    }
}
