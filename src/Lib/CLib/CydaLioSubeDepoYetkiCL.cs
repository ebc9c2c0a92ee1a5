using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A warehouse a branch may use, and whether it is the branch's default (CYDALIO_SUBEDEPOYETKI).</summary>
    public class CydaLioSubeDepoYetkiCL : GalvarexCL
    {
        public long DepoId { get; set; }
        public int VarsayilanDepo { get; set; }
    }
}
