using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A stop of a visit route: a customer, or one of its branches, in visiting order (CYDALIO_CARIROOTDETAY).</summary>
    public class CydaLioCariRootDetayCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_CARIROOTDETAY";

        public long RootBaslikId { get => Al<long>("ROOTBASLIKID"); set => Ver("ROOTBASLIKID", value); }
        public long CariKartId { get => Al<long>("CARIKARTID"); set => Ver("CARIKARTID", value); }
        public int CariSubeId { get => Al<int>("CARISUBEID"); set => Ver("CARISUBEID", value); }
        public int IslemSira { get => Al<int>("ISLEMSIRA"); set => Ver("ISLEMSIRA", value); }
    }
}
