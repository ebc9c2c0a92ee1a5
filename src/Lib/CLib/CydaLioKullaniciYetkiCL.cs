using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A branch a user may work in, and whether it is the user's default (CYDALIO_KULLANICIYETKI).</summary>
    public class CydaLioKullaniciYetkiCL : GalvarexCL
    {
        public long SubeId { get; set; }
        public int VarsayilanSube { get; set; }
    }
}
