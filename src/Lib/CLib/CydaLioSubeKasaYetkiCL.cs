using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A cash desk a branch may use, and whether it is the branch's default (CYDALIO_SUBEKASAYETKI).</summary>
    public class CydaLioSubeKasaYetkiCL : GalvarexCL
    {
        public long KasaId { get; set; }
        public int VarsayilanKasa { get; set; }
    }
}
