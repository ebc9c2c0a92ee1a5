using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the customer merge (J23): the source account merged into the target.</summary>
    public class CydaLioCariBirlestirmeType : GalvarexType
    {
        public long FirmaId { get; set; }
        public long KaynakCariId { get; set; }
        public long HedefCariId { get; set; }
    }
}
