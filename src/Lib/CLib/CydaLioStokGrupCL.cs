using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>
    /// A stock group of a firm (CYDALIO_STOKGRUP): a heading when PARENTID is 0, a point-of-sale
    /// panel category when it is 1000, else a sub-group of the heading with that ID.
    /// </summary>
    public class CydaLioStokGrupCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_STOKGRUP";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public long ParentId { get => Al<long>("PARENTID"); set => Ver("PARENTID", value); }
        public int Kodu { get => Al<int>("KODU"); set => Ver("KODU", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
        public int HizliSatisGrup { get => Al<int>("HIZLISATISGRUP"); set => Ver("HIZLISATISGRUP", value); }
        public int HizliSatisGrupSira { get => Al<int>("HIZLISATISGRUPSIRA"); set => Ver("HIZLISATISGRUPSIRA", value); }
    }
}
