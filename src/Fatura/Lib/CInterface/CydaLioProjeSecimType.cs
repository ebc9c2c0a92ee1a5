using GalvarexDestek.Lib.CIstek;

namespace Fatura.Lib.CInterface
{
    /// <summary>Request and reply of the project picker (CydaLioProjeSecimSV): a firm's projects, and the breakdown under ParentId.</summary>
    public class CydaLioProjeSecimType : GalvarexType
    {
        public long FirmaId { get; set; }
        public long ParentId { get; set; }
    }
}
