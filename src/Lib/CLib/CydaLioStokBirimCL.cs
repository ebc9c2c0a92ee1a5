/*
 * Maps one stock-unit row of CYDALIO_STOKBIRIM, which VtTablo names. Each property passes its
 * column name to Al on get and to Ver on set.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A stock unit of a firm (CYDALIO_STOKBIRIM).</summary>
    public class CydaLioStokBirimCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_STOKBIRIM";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public long Kodu { get => Al<long>("KODU"); set => Ver("KODU", value); }
        /// <summary>
        /// BirimCinsi is typed int?, so it can hold null where the other numeric fields cannot.
        /// </summary>
        public int? BirimCinsi { get => Al<int?>("BIRIMCINSI"); set => Ver("BIRIMCINSI", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
        public string EFaturaKodu { get => Al<string>("EFATURAKODU"); set => Ver("EFATURAKODU", value); }
    }
}
