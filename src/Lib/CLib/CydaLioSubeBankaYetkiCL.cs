using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A bank account a branch may use, and whether it is the branch's default (CYDALIO_SUBEBANKAYETKI).</summary>
    public class CydaLioSubeBankaYetkiCL : GalvarexCL
    {
        public long BankaId { get; set; }
        public int VarsayilanBanka { get; set; }
    }
}
