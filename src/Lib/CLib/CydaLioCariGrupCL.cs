/*
 * Maps one CYDALIO_CARIGRUP row, whose table name comes from the VtTablo override. Each property
 * passes its column name to Al on get and to Ver on set.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A customer group heading or sub-group, numbered under its parent (CYDALIO_CARIGRUP).</summary>
    public class CydaLioCariGrupCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_CARIGRUP";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        /// <summary>
        /// ParentId holds the ID of the parent group row, and Kodu is numbered under that parent.
        /// </summary>
        public long ParentId { get => Al<long>("PARENTID"); set => Ver("PARENTID", value); }
        public int Kodu { get => Al<int>("KODU"); set => Ver("KODU", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
    }
}
