using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A customer special code of a firm, numbered within its type (CYDALIO_CARIOZELKOD).</summary>
    public class CydaLioCariOzelKodCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_CARIOZELKOD";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public int Tip { get => Al<int>("TIP"); set => Ver("TIP", value); }
        public int Kodu { get => Al<int>("KODU"); set => Ver("KODU", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
    }
}
