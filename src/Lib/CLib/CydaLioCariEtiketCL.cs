/*
 * Maps one CYDALIO_CARIETIKET row. VtTablo names the table, and each property passes its own
 * column name to Al on get and to Ver on set.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A customer tag of a firm (CYDALIO_CARIETIKET).</summary>
    public class CydaLioCariEtiketCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_CARIETIKET";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public long Kodu { get => Al<long>("KODU"); set => Ver("KODU", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
    }
}
