/*
 * Maps one CYDALIO_STOKETIKET row. VtTablo names the table, and each property passes its column
 * name to Al on get and to Ver on set.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A stock label of a firm (CYDALIO_STOKETIKET).</summary>
    public class CydaLioStokEtiketCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_STOKETIKET";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public long Kodu { get => Al<long>("KODU"); set => Ver("KODU", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
    }
}
