using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the customer code change (J22): the card and its new code.</summary>
    public class CydaLioCariKoduDegistirmeType : GalvarexType
    {
        public long FirmaId { get; set; }
        public long CariId { get; set; }
        public long CariKodu { get; set; }
    }
}
