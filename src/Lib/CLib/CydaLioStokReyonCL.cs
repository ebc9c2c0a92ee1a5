/*
 * Maps one CYDALIO_STOKREYON row, which VtTablo names. Each property passes its column name to Al
 * on get and to Ver on set.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A shelf aisle of a firm under a parent aisle (CYDALIO_STOKREYON).</summary>
    public class CydaLioStokReyonCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_STOKREYON";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        /// <summary>
        /// ParentId holds, as a long, the ID of the parent aisle row.
        /// </summary>
        public long ParentId { get => Al<long>("PARENTID"); set => Ver("PARENTID", value); }
        public int Kodu { get => Al<int>("KODU"); set => Ver("KODU", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
    }
}
