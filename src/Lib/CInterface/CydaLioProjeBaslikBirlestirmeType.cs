using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the project merge (CydaLioProjeBaslikBirlestirmeSV): the source project merged into the target.</summary>
    public class CydaLioProjeBaslikBirlestirmeType : GalvarexType
    {
        public long FirmaId { get; set; }
        public long KaynakProjeId { get; set; }
        public long HedefProjeId { get; set; }
    }
}
