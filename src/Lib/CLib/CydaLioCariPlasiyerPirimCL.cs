/*
 * Maps one commission tier row of CYDALIO_CARIPLASIYERPIRIM. Each property passes its column name
 * to Al on get and to Ver on set. Amounts and rates are decimal, and the tier's position is an
 * int.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A commission tier of a sales rep: sales and collection ranges with a rate for each (CYDALIO_CARIPLASIYERPIRIM).</summary>
    public class CydaLioCariPlasiyerPirimCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_CARIPLASIYERPIRIM";

        /// <summary>
        /// PlasiyerId ties the tier to its sales rep. There is no FirmaId column here, unlike most
        /// classes of this set.
        /// </summary>
        public long PlasiyerId { get => Al<long>("PLASIYERID"); set => Ver("PLASIYERID", value); }
        public int Sira { get => Al<int>("SIRA"); set => Ver("SIRA", value); }
        /// <summary>
        /// BslSatisTutar and BtsSatisTutar bound the sales range that SatisPirimOran goes with. The
        /// three collection columns below follow the same pattern for TahsilatPirimOran.
        /// </summary>
        public decimal BslSatisTutar { get => Al<decimal>("BSLSATISTUTAR"); set => Ver("BSLSATISTUTAR", value); }
        public decimal BtsSatisTutar { get => Al<decimal>("BTSSATISTUTAR"); set => Ver("BTSSATISTUTAR", value); }
        public decimal SatisPirimOran { get => Al<decimal>("SATISPIRIMORAN"); set => Ver("SATISPIRIMORAN", value); }
        public decimal BslTahsilatTutar { get => Al<decimal>("BSLTAHSILATTUTAR"); set => Ver("BSLTAHSILATTUTAR", value); }
        public decimal BtsTahsilatTutar { get => Al<decimal>("BTSTAHSILATTUTAR"); set => Ver("BTSTAHSILATTUTAR", value); }
        public decimal TahsilatPirimOran { get => Al<decimal>("TAHSILATPIRIMORAN"); set => Ver("TAHSILATPIRIMORAN", value); }
    }
}
