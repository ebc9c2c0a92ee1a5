using GalvarexDestek.Lib.CLib;

namespace Cari.Lib.CLib
{
    /// <summary>An account card of a firm (CARI_KART): a customer (KARTCINSI 1) or a sales rep (KARTCINSI 2).</summary>
    public class CariKartCL : GalvarexCL
    {
        protected override string VtTablo => "CARI_KART";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public int KartCinsi { get => Al<int>("KARTCINSI"); set => Ver("KARTCINSI", value); }
        public long Kodu { get => Al<long>("KODU"); set => Ver("KODU", value); }
        public string Unvani { get => Al<string>("UNVANI"); set => Ver("UNVANI", value); }
        public int CariTuru { get => Al<int>("CARITURU"); set => Ver("CARITURU", value); }
        public int PasifMi { get => Al<int>("PASIFMI"); set => Ver("PASIFMI", value); }
        public decimal CariAlisIskonto { get => Al<decimal>("CARIALISISKONTO"); set => Ver("CARIALISISKONTO", value); }
        public decimal CariSatisIskonto { get => Al<decimal>("CARISATISISKONTO"); set => Ver("CARISATISISKONTO", value); }
        public string ReferansKodu { get => Al<string>("REFERANSKODU"); set => Ver("REFERANSKODU", value); }
        public long OzelKod1Id { get => Al<long>("OZELKOD1ID"); set => Ver("OZELKOD1ID", value); }
        public long OzelKod2Id { get => Al<long>("OZELKOD2ID"); set => Ver("OZELKOD2ID", value); }
        public long OzelKod3Id { get => Al<long>("OZELKOD3ID"); set => Ver("OZELKOD3ID", value); }

        /// <summary>Special code names as a spreadsheet gives them; the import turns them into the ids above.</summary>
        public string OzelKod1Adi { get; set; }
        public string OzelKod2Adi { get; set; }
        public string OzelKod3Adi { get; set; }
    }
}
