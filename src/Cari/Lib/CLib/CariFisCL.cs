using System;
using GalvarexDestek.Lib.CLib;

namespace Cari.Lib.CLib
{
    /// <summary>
    /// An account voucher (CARI_FIS), numbered by FISNO within firm, year and ISLEMTURU
    /// (CariIslemTuru); its ledger lines are CARI_HAREKET rows.
    /// </summary>
    public class CariFisCL : GalvarexCL
    {
        protected override string VtTablo => "CARI_FIS";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public int IslemYili { get => Al<int>("ISLEMYILI"); set => Ver("ISLEMYILI", value); }
        public int IslemTuru { get => Al<int>("ISLEMTURU"); set => Ver("ISLEMTURU", value); }
        public long FisNo { get => Al<long>("FISNO"); set => Ver("FISNO", value); }
        public DateTime? FisTarihi { get => Al<DateTime?>("FISTARIHI"); set => Ver("FISTARIHI", value); }
        public string Aciklama { get => Al<string>("ACIKLAMA"); set => Ver("ACIKLAMA", value); }
        public string ParaCinsi { get => Al<string>("PARACINSI"); set => Ver("PARACINSI", value); }
        public decimal DovizKuru { get => Al<decimal>("DOVIZKURU"); set => Ver("DOVIZKURU", value); }
    }
}
