using GalvarexDestek.Lib.CIstek;
using Stok.Lib.CLib;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the stock card copy (J9): the source card read by its code, and the copy to save.</summary>
    public class CydaLioStokCogaltListeType : GalvarexType
    {
        public long FirmaId { get; set; }
        public long StokKodu { get; set; }
        public StokKartCL StokKartCLib { get; set; }
    }
}
