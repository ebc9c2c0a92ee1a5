using GalvarexDestek.Lib.CLib;

namespace Fatura.Lib.CLib
{
    /// <summary>
    /// A payment/collection receipt header (FTR_ODEMEBASLIK) with the ids of the slips it produced:
    /// its account voucher (CARI_FIS), cash and bank slips (KASA_FIS, BANKA_FIS) and its cheque,
    /// note and endorsement slips (CS_FIS). A zero id means no slip of that kind.
    /// </summary>
    public class FtrOdemeBaslikCL : GalvarexCL
    {
        protected override string VtTablo => "FTR_ODEMEBASLIK";

        public long CariFisId { get => Al<long>("CARIFISID"); set => Ver("CARIFISID", value); }
        public long KasaFisId { get => Al<long>("KASAFISID"); set => Ver("KASAFISID", value); }
        public long BankaFisId { get => Al<long>("BANKAFISID"); set => Ver("BANKAFISID", value); }
        public long FCekFisId { get => Al<long>("FCEKFISID"); set => Ver("FCEKFISID", value); }
        public long FSenetFisId { get => Al<long>("FSENETFISID"); set => Ver("FSENETFISID", value); }
        public long MCekFisId { get => Al<long>("MCEKFISID"); set => Ver("MCEKFISID", value); }
        public long MSenetFisId { get => Al<long>("MSENETFISID"); set => Ver("MSENETFISID", value); }
        public long CekCiroFisId { get => Al<long>("CEKCIROFISID"); set => Ver("CEKCIROFISID", value); }
        public long SenetCiroFisId { get => Al<long>("SENETCIROFISID"); set => Ver("SENETCIROFISID", value); }
    }
}
