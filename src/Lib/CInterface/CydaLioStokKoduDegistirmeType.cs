using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the stock code change (J10): the card and its new code.</summary>
    public class CydaLioStokKoduDegistirmeType : GalvarexType
    {
        public long FirmaId { get; set; }
        public long StokId { get; set; }
        public long StokKodu { get; set; }
    }
}
