/*
 * Holds one stock card as typed properties over STOK_KART columns through the inherited Al and
 * Ver, plus two import-error fields kept only in the object. StokKartCI.OkuId copies a stored row
 * into it field by field, and Kayit saves it keyed by firm, kind and code. StokHareketCI.Kayit
 * reads its units and ratios to turn a movement's quantity into main units.
 */
using GalvarexDestek.Lib.CLib;

namespace Stok.Lib.CLib
{
    /// <summary>A stock card of a firm (STOK_KART), numbered by KODU within its firm and kind (KARTCINSI 1: stock).</summary>
    public class StokKartCL : GalvarexCL
    {
        protected override string VtTablo => "STOK_KART";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public int KartCinsi { get => Al<int>("KARTCINSI"); set => Ver("KARTCINSI", value); }
        /// <summary>
        /// StokKartCI.Kayit overwrites this with the value KayitIslem.Kaydet returns, when that is
        /// not null. OkuKey finds a card by firm, kind and this code, taking the lowest Id when
        /// several match.
        /// </summary>
        public long Kodu { get => Al<long>("KODU"); set => Ver("KODU", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
        public string ReferansKodu { get => Al<string>("REFERANSKODU"); set => Ver("REFERANSKODU", value); }
        public string StokParaCinsi { get => Al<string>("STOKPARACINSI"); set => Ver("STOKPARACINSI", value); }
        /// <summary>
        /// The main unit: a movement line with no unit takes it, and a movement in it counts at
        /// ratio 1.
        /// </summary>
        public long Birim1Id { get => Al<long>("BIRIM1ID"); set => Ver("BIRIM1ID", value); }
        public long Birim2Id { get => Al<long>("BIRIM2ID"); set => Ver("BIRIM2ID", value); }
        public long Birim3Id { get => Al<long>("BIRIM3ID"); set => Ver("BIRIM3ID", value); }
        /// <summary>How many main units (Birim1) one unit 2 or 3 holds; a movement in that unit counts this many in the depot.</summary>
        public decimal Birim2Orani { get => Al<decimal>("BIRIM2ORANI"); set => Ver("BIRIM2ORANI", value); }
        /// <summary>
        /// Works like Birim2Orani, for Birim3Id. StokHareketCI reads a value of 0 or less as 1, so
        /// 4 of such a unit count as 4 in the depot.
        /// </summary>
        public decimal Birim3Orani { get => Al<decimal>("BIRIM3ORANI"); set => Ver("BIRIM3ORANI", value); }
        public int SatisKdvId { get => Al<int>("SATISKDVID"); set => Ver("SATISKDVID", value); }
        public int AlisKdvId { get => Al<int>("ALISKDVID"); set => Ver("ALISKDVID", value); }
        public long OzelKod1Id { get => Al<long>("OZELKOD1ID"); set => Ver("OZELKOD1ID", value); }
        public long OzelKod2Id { get => Al<long>("OZELKOD2ID"); set => Ver("OZELKOD2ID", value); }
        /// <summary>
        /// StokKartCI.StokBarkodVarMi checks a barcode against all three barcode columns of the
        /// firm's other cards.
        /// </summary>
        public string Barkod1 { get => Al<string>("BARKOD1"); set => Ver("BARKOD1", value); }
        public string Barkod2 { get => Al<string>("BARKOD2"); set => Ver("BARKOD2", value); }
        public string Barkod3 { get => Al<string>("BARKOD3"); set => Ver("BARKOD3", value); }
        public int Barkod1Turu { get => Al<int>("BARKOD1TURU"); set => Ver("BARKOD1TURU", value); }
        public int Barkod2Turu { get => Al<int>("BARKOD2TURU"); set => Ver("BARKOD2TURU", value); }
        public int Barkod3Turu { get => Al<int>("BARKOD3TURU"); set => Ver("BARKOD3TURU", value); }
        public int Barkod1BirimGrubu { get => Al<int>("BARKOD1BIRIMGRUBU"); set => Ver("BARKOD1BIRIMGRUBU", value); }
        public int Barkod2BirimGrubu { get => Al<int>("BARKOD2BIRIMGRUBU"); set => Ver("BARKOD2BIRIMGRUBU", value); }
        public int Barkod3BirimGrubu { get => Al<int>("BARKOD3BIRIMGRUBU"); set => Ver("BARKOD3BIRIMGRUBU", value); }
        public int Barkod1FiyatGrubu { get => Al<int>("BARKOD1FIYATGRUBU"); set => Ver("BARKOD1FIYATGRUBU", value); }
        public int Barkod2FiyatGrubu { get => Al<int>("BARKOD2FIYATGRUBU"); set => Ver("BARKOD2FIYATGRUBU", value); }
        public int Barkod3FiyatGrubu { get => Al<int>("BARKOD3FIYATGRUBU"); set => Ver("BARKOD3FIYATGRUBU", value); }

        /// <summary>Set by the spreadsheet import on a card with a data error (1), with the reason; such a card is not saved.</summary>
        public int StokExcelTransferHatali { get; set; }
        /// <summary>
        /// These two are plain auto-properties with no column behind them, so a card from OkuId has
        /// them at 0 and null.
        /// </summary>
        public string StokExcelTransferHataAciklama { get; set; }
    }
}
