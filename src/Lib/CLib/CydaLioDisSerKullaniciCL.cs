/*
 * Maps one CYDALIO_DISSERKULLANICI row, which VtTablo names. Each property passes its column name
 * to Al when read and to Ver when written.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>An external-service user of a firm, with its default branch and warehouse (CYDALIO_DISSERKULLANICI).</summary>
    public class CydaLioDisSerKullaniciCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_DISSERKULLANICI";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public long Kodu { get => Al<long>("KODU"); set => Ver("KODU", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
        public string Sifre { get => Al<string>("SIFRE"); set => Ver("SIFRE", value); }
        /// <summary>
        /// VarsayilanSubeId and VarsayilanDepoId hold, as longs, the IDs of the default branch and
        /// warehouse.
        /// </summary>
        public long VarsayilanSubeId { get => Al<long>("VARSAYILANSUBEID"); set => Ver("VARSAYILANSUBEID", value); }
        public long VarsayilanDepoId { get => Al<long>("VARSAYILANDEPOID"); set => Ver("VARSAYILANDEPOID", value); }
    }
}
