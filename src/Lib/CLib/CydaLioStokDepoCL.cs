/*
 * Maps one warehouse row of CYDALIO_STOKDEPO, which VtTablo names. Each property passes its column
 * name to Al when read and to Ver when written.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A warehouse of a firm (CYDALIO_STOKDEPO).</summary>
    public class CydaLioStokDepoCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_STOKDEPO";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public long Kodu { get => Al<long>("KODU"); set => Ver("KODU", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
        public string YetkiliAdiSoyadi { get => Al<string>("YETKILIADISOYADI"); set => Ver("YETKILIADISOYADI", value); }
        public string ReferansKodu { get => Al<string>("REFERANSKODU"); set => Ver("REFERANSKODU", value); }
        /// <summary>
        /// DepoTuru and ETicaretteGosterilirMi are plain ints, and this class applies no range or
        /// flag check to them.
        /// </summary>
        public int DepoTuru { get => Al<int>("DEPOTURU"); set => Ver("DEPOTURU", value); }
        public int ETicaretteGosterilirMi { get => Al<int>("ETICARETTEGOSTERILIRMI"); set => Ver("ETICARETTEGOSTERILIRMI", value); }
    }
}
