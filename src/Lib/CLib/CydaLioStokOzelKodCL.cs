using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A stock special code of a firm, numbered per type TIP (CYDALIO_STOKOZELKOD).</summary>
    public class CydaLioStokOzelKodCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_STOKOZELKOD";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public int Tip { get => Al<int>("TIP"); set => Ver("TIP", value); }
        public int Kodu { get => Al<int>("KODU"); set => Ver("KODU", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
    }
}
