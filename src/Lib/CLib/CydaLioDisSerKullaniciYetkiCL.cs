using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>One service an external-service user may call (a CYDALIO_DISSERYETKI row).</summary>
    public class CydaLioDisSerKullaniciYetkiCL : GalvarexCL
    {
        public long YetkiServisId { get; set; }
    }
}
