using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the route's customer and branch picker (J19).</summary>
    public class CydaLioRootCariSecimListeType : GalvarexType
    {
        public long FirmaId { get; set; }
    }
}
