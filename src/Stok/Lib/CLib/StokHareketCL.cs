/*
 * Holds one stock movement line as typed properties over STOK_HAREKET columns through the
 * inherited Al and Ver, plus a StokKodu kept only in the object. Before saving,
 * StokHareketCI.Kayit fills its firm, document id, depot, direction, line number, unit, unit ratio
 * and depot quantity from the document row and the stock card. Lines are read back through
 * V_STOKHAREKET.
 */
using GalvarexDestek.Lib.CLib;

namespace Stok.Lib.CLib
{
    /// <summary>A stock movement line (STOK_HAREKET) of a stock slip or of an invoice.</summary>
    public class StokHareketCL : GalvarexCL
    {
        protected override string VtTablo => "STOK_HAREKET";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        /// <summary>
        /// Only one of FtrFisId and StokFisId is set by StokHareketCI.Kayit: the one the document's
        /// module names, while the other column is handed to SetDegisenlerBosalt.
        /// </summary>
        public long FtrFisId { get => Al<long>("FTRFISID"); set => Ver("FTRFISID", value); }
        public long StokFisId { get => Al<long>("STOKFISID"); set => Ver("STOKFISID", value); }
        public long StokKartId { get => Al<long>("STOKKARTID"); set => Ver("STOKKARTID", value); }
        /// <summary>
        /// A value of 0 or less takes the card's BIRIM1ID on save. The unit also picks the ratio,
        /// by matching the card's BIRIM2ID, then BIRIM3ID.
        /// </summary>
        public long StokBirimId { get => Al<long>("STOKBIRIMID"); set => Ver("STOKBIRIMID", value); }
        /// <summary>
        /// Filled from the slip's DEPOID only on a stock slip line with a value of 0 or less.
        /// Invoice lines keep what they carry.
        /// </summary>
        public long StokDepoId { get => Al<long>("STOKDEPOID"); set => Ver("STOKDEPOID", value); }
        public decimal Miktar { get => Al<decimal>("MIKTAR"); set => Ver("MIKTAR", value); }
        public decimal Fiyat { get => Al<decimal>("FIYAT"); set => Ver("FIYAT", value); }
        public string ParaCinsi { get => Al<string>("PARACINSI"); set => Ver("PARACINSI", value); }
        public decimal DovizKuru { get => Al<decimal>("DOVIZKURU"); set => Ver("DOVIZKURU", value); }
        public decimal DovizTutar { get => Al<decimal>("DOVIZTUTAR"); set => Ver("DOVIZTUTAR", value); }
        public decimal Tutar { get => Al<decimal>("TUTAR"); set => Ver("TUTAR", value); }
        public decimal IskOran1 { get => Al<decimal>("ISKORAN1"); set => Ver("ISKORAN1", value); }
        public decimal IskOran2 { get => Al<decimal>("ISKORAN2"); set => Ver("ISKORAN2", value); }
        public decimal IskOran3 { get => Al<decimal>("ISKORAN3"); set => Ver("ISKORAN3", value); }
        public decimal IskTutar1 { get => Al<decimal>("ISKTUTAR1"); set => Ver("ISKTUTAR1", value); }
        public decimal IskTutar2 { get => Al<decimal>("ISKTUTAR2"); set => Ver("ISKTUTAR2", value); }
        public decimal IskTutar3 { get => Al<decimal>("ISKTUTAR3"); set => Ver("ISKTUTAR3", value); }
        public decimal IskToplam { get => Al<decimal>("ISKTOPLAM"); set => Ver("ISKTOPLAM", value); }
        public decimal IskUstTutar1 { get => Al<decimal>("ISKUSTTUTAR1"); set => Ver("ISKUSTTUTAR1", value); }
        public decimal IskUstTutar2 { get => Al<decimal>("ISKUSTTUTAR2"); set => Ver("ISKUSTTUTAR2", value); }
        public decimal IskUstToplam { get => Al<decimal>("ISKUSTTOPLAM"); set => Ver("ISKUSTTOPLAM", value); }
        public decimal IskUstDeger { get => Al<decimal>("ISKUSTDEGER"); set => Ver("ISKUSTDEGER", value); }
        public int KdvId { get => Al<int>("KDVID"); set => Ver("KDVID", value); }
        public decimal KdvOrani { get => Al<decimal>("KDVORANI"); set => Ver("KDVORANI", value); }
        public decimal HspTutar { get => Al<decimal>("HSPTUTAR"); set => Ver("HSPTUTAR", value); }
        public decimal NetTutar { get => Al<decimal>("NETTUTAR"); set => Ver("NETTUTAR", value); }
        public decimal KdvTutar { get => Al<decimal>("KDVTUTAR"); set => Ver("KDVTUTAR", value); }
        public decimal Toplam { get => Al<decimal>("TOPLAM"); set => Ver("TOPLAM", value); }
        public decimal TLNetTutar { get => Al<decimal>("TLNETTUTAR"); set => Ver("TLNETTUTAR", value); }
        public decimal TLKdvTutar { get => Al<decimal>("TLKDVTUTAR"); set => Ver("TLKDVTUTAR", value); }
        public decimal TLToplam { get => Al<decimal>("TLTOPLAM"); set => Ver("TLTOPLAM", value); }
        public string Aciklama { get => Al<string>("ACIKLAMA"); set => Ver("ACIKLAMA", value); }
        /// <summary>Direction: 1 in (giriş), 2 out (çıkış).</summary>
        public int GCTipi { get => Al<int>("GCTIPI"); set => Ver("GCTIPI", value); }
        /// <summary>
        /// A value of 0 or less takes the line's 1-based place in the saved list, so a third line
        /// without one gets 3. Lines that carry a number keep it.
        /// </summary>
        public int DetaySira { get => Al<int>("DETAYSIRA"); set => Ver("DETAYSIRA", value); }
        /// <summary>Main units (Birim1) in one unit of the line, and the quantity in main units; StokHareketCI.Kayit sets both.</summary>
        public decimal HareketBirimOrani { get => Al<decimal>("HAREKETBIRIMORANI"); set => Ver("HAREKETBIRIMORANI", value); }
        /// <summary>
        /// Example: 5 of a unit 2 whose card has BIRIM2ORANI 12 gives HareketBirimOrani 12 and
        /// DepoMiktar 60. A main-unit line, or a card ratio of 0 or less, counts as 1, so
        /// DepoMiktar then equals Miktar.
        /// </summary>
        public decimal DepoMiktar { get => Al<decimal>("DEPOMIKTAR"); set => Ver("DEPOMIKTAR", value); }

        /// <summary>The card's code as the source gives it; the caller finds StokKartId from it.</summary>
        public long StokKodu { get; set; }
    }
}
