using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the report design store (CydaLioServisRaporSV): one design and the firm's designs of a report.</summary>
    public class DosyaType : GalvarexType
    {
        public DosyaCL DosyaCL { get; set; }
        public long FirmaId { get; set; }
        public long RaporId { get; set; }
    }
}
