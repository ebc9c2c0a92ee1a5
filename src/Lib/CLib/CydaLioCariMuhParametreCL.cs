/*
 * Holds one currency's customer account codes for a firm. Every property passes its column name to
 * Al on get and to Ver on set. Unlike most of the table classes beside it, this class does not
 * override VtTablo, so whatever the base class supplies there applies.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A firm's customer account codes for one currency (CYDALIO_CARIMUHPARAMETRE).</summary>
    public class CydaLioCariMuhParametreCL : GalvarexCL
    {
        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        /// <summary>
        /// ParaCinsi is the currency these codes belong to, so a firm has one such row for each
        /// currency.
        /// </summary>
        public string ParaCinsi { get => Al<string>("PARACINSI"); set => Ver("PARACINSI", value); }
        public string CariAlis { get => Al<string>("CARIALIS"); set => Ver("CARIALIS", value); }
        public string CariSatis { get => Al<string>("CARISATIS"); set => Ver("CARISATIS", value); }
        public string CariAvans { get => Al<string>("CARIAVANS"); set => Ver("CARIAVANS", value); }
        /// <summary>
        /// The four ...MuhHesapKodu columns are also string codes, read and written the same way as
        /// the three CARI columns above.
        /// </summary>
        public string IsAvansMuhHesapKodu { get => Al<string>("ISAVANSMUHHESAPKODU"); set => Ver("ISAVANSMUHHESAPKODU", value); }
        public string MaasAvansMuhHesapKodu { get => Al<string>("MAASAVANSMUHHESAPKODU"); set => Ver("MAASAVANSMUHHESAPKODU", value); }
        public string MaasOdemeMuhHesapKodu { get => Al<string>("MAASODEMEMUHHESAPKODU"); set => Ver("MAASODEMEMUHHESAPKODU", value); }
        public string EkKazancMuhHesapKodu { get => Al<string>("EKKAZANCMUHHESAPKODU"); set => Ver("EKKAZANCMUHHESAPKODU", value); }
    }
}
