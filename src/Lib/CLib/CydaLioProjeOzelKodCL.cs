using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A project detail special code of a firm, by type and kind (CYDALIO_PROJEOZELKOD).</summary>
    public class CydaLioProjeOzelKodCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_PROJEOZELKOD";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public int Tur { get => Al<int>("TUR"); set => Ver("TUR", value); }
        public int Tip { get => Al<int>("TIP"); set => Ver("TIP", value); }
        public int Kodu { get => Al<int>("KODU"); set => Ver("KODU", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
    }
}
