/*
 * Holds a firm's expense account codes for one StokTuru and HarcamaMaliyetTuru pair. Every
 * property passes its column name to Al on get and to Ver on set. This class does not override
 * VtTablo, unlike the table classes that name their own table.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A firm's expense account codes for one stock type and cost type (CYDALIO_HARCAMAPARAMETRE).</summary>
    public class CydaLioHarcamaParametreCL : GalvarexCL
    {
        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public int StokTuru { get => Al<int>("STOKTURU"); set => Ver("STOKTURU", value); }
        public int HarcamaMaliyetTuru { get => Al<int>("HARCAMAMALIYETTURU"); set => Ver("HARCAMAMALIYETTURU", value); }
        /// <summary>
        /// Harcama0 through Harcama20 hold one string code for each numeric suffix (0, 5, 10, 16
        /// and 20). HarcamaOzelMatrah sits beside them as a separate code.
        /// </summary>
        public string Harcama0 { get => Al<string>("HARCAMA0"); set => Ver("HARCAMA0", value); }
        public string Harcama5 { get => Al<string>("HARCAMA5"); set => Ver("HARCAMA5", value); }
        public string Harcama10 { get => Al<string>("HARCAMA10"); set => Ver("HARCAMA10", value); }
        public string Harcama16 { get => Al<string>("HARCAMA16"); set => Ver("HARCAMA16", value); }
        public string Harcama20 { get => Al<string>("HARCAMA20"); set => Ver("HARCAMA20", value); }
        public string HarcamaOzelMatrah { get => Al<string>("HARCAMAOZELMATRAH"); set => Ver("HARCAMAOZELMATRAH", value); }
        /// <summary>
        /// The HarcamaKdv columns repeat the same five suffixes, each with its own column name.
        /// </summary>
        public string HarcamaKdv0 { get => Al<string>("HARCAMAKDV0"); set => Ver("HARCAMAKDV0", value); }
        public string HarcamaKdv5 { get => Al<string>("HARCAMAKDV5"); set => Ver("HARCAMAKDV5", value); }
        public string HarcamaKdv10 { get => Al<string>("HARCAMAKDV10"); set => Ver("HARCAMAKDV10", value); }
        public string HarcamaKdv16 { get => Al<string>("HARCAMAKDV16"); set => Ver("HARCAMAKDV16", value); }
        public string HarcamaKdv20 { get => Al<string>("HARCAMAKDV20"); set => Ver("HARCAMAKDV20", value); }
    }
}
