/*
 * Maps one VAT rate's row of an invoice to the FTR_KDV table, with each property backed by the
 * column its getter and setter name. Net, VAT and gross are kept once in total and again for each
 * of goods, services and fixed assets.
 */
using GalvarexDestek.Lib.CLib;

namespace Fatura.Lib.CLib
{
    /// <summary>
    /// One VAT rate's row of an invoice (FTR_KDV): net, VAT and gross, in all and split into
    /// goods, services and fixed assets.
    /// </summary>
    public class FtrKdvCL : GalvarexCL
    {
        protected override string VtTablo => "FTR_KDV";

        public long KdvId { get => Al<long>("KDVID"); set => Ver("KDVID", value); }
        public decimal KdvOrani { get => Al<decimal>("KDVORANI"); set => Ver("KDVORANI", value); }
        public decimal Tutar { get => Al<decimal>("TUTAR"); set => Ver("TUTAR", value); }
        /// <summary>
        /// The column is KDV, not KDVTUTARI; the same short form holds for STOKURUNKDV, HIZMETKDV
        /// and SABITKIYMETKDV below.
        /// </summary>
        public decimal KdvTutari { get => Al<decimal>("KDV"); set => Ver("KDV", value); }
        /// <summary>
        /// Nothing here computes this from Tutar and KdvTutari; it holds whatever is set or read.
        /// </summary>
        public decimal Toplam { get => Al<decimal>("TOPLAM"); set => Ver("TOPLAM", value); }
        public decimal StokUrunTutar { get => Al<decimal>("STOKURUNTUTAR"); set => Ver("STOKURUNTUTAR", value); }
        public decimal StokUrunKdvTutari { get => Al<decimal>("STOKURUNKDV"); set => Ver("STOKURUNKDV", value); }
        public decimal StokUrunToplam { get => Al<decimal>("STOKURUNTOPLAM"); set => Ver("STOKURUNTOPLAM", value); }
        public decimal HizmetTutar { get => Al<decimal>("HIZMETTUTAR"); set => Ver("HIZMETTUTAR", value); }
        public decimal HizmetKdvTutari { get => Al<decimal>("HIZMETKDV"); set => Ver("HIZMETKDV", value); }
        public decimal HizmetToplam { get => Al<decimal>("HIZMETTOPLAM"); set => Ver("HIZMETTOPLAM", value); }
        public decimal SabitKiymetTutar { get => Al<decimal>("SABITKIYMETTUTAR"); set => Ver("SABITKIYMETTUTAR", value); }
        public decimal SabitKiymetKdvTutari { get => Al<decimal>("SABITKIYMETKDV"); set => Ver("SABITKIYMETKDV", value); }
        public decimal SabitKiymetToplam { get => Al<decimal>("SABITKIYMETTOPLAM"); set => Ver("SABITKIYMETTOPLAM", value); }
    }
}
