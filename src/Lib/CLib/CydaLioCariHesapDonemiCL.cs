/*
 * Maps one CYDALIO_CARIHESAPDONEMI row, which VtTablo names. Each of the four properties passes
 * its own column name to Al when read and to Ver when written.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A customer account period of a firm (CYDALIO_CARIHESAPDONEMI).</summary>
    public class CydaLioCariHesapDonemiCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_CARIHESAPDONEMI";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public long Kodu { get => Al<long>("KODU"); set => Ver("KODU", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
        /// <summary>
        /// Aciklama is a separate text column beside Adi.
        /// </summary>
        public string Aciklama { get => Al<string>("ACIKLAMA"); set => Ver("ACIKLAMA", value); }
    }
}
