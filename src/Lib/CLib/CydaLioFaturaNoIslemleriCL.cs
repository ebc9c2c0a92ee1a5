using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>The invoice number range of one user in one branch (a CYDALIO_FTRNO row); KullaniciAdi is for messages only.</summary>
    public class CydaLioFaturaNoIslemleriCL : GalvarexCL
    {
        public long SubeId { get; set; }
        public long KullaniciId { get; set; }
        public string KullaniciAdi { get; set; }
        public string FaturaSeri { get; set; }
        public long FaturaBaslangicNo { get; set; }
        public long FaturaBitisNo { get; set; }
        public long FaturaNoSonGirilen { get; set; }
    }
}
