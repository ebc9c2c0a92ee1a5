/*
 * Maps one cost-centre row of CYDALIO_FTRMASRAFMERKEZI. Each property passes its column name to Al
 * on get and to Ver on set.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A cost centre of a firm (CYDALIO_FTRMASRAFMERKEZI).</summary>
    public class CydaLioFaturaMasrafMerkeziCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_FTRMASRAFMERKEZI";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public long Kodu { get => Al<long>("KODU"); set => Ver("KODU", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
        /// <summary>
        /// PasifMi is an int column rather than a bool.
        /// </summary>
        public int PasifMi { get => Al<int>("PASIFMI"); set => Ver("PASIFMI", value); }
    }
}
