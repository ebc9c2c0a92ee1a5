using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>
    /// Request and reply of the stock code change (J10) and of the moves from an old card to a new
    /// one (J11); StokHareketIptalEdilsinMi has the old card deleted after the move.
    /// </summary>
    public class CydaLioStokKoduDegistirmeIslemleriType : GalvarexType
    {
        public long FirmaId { get; set; }
        public long YeniStokKodu { get; set; }
        public long EskiStokKartId { get; set; }
        public long YeniStokKartId { get; set; }
        public bool StokHareketIptalEdilsinMi { get; set; }
    }
}
