/*
 * Maps an invoice header to the FTR_FIS row, with one property per column, named by the string its
 * getter and setter pass on. FtrFisCI.OkuId fills these properties from a read row, and
 * FtrFisCI.Kayit saves them, numbering FisNo under FirmaId, IslemYili, SubeId and IslemTuru and
 * writing FATURAIPTAL 0, which has no property here. The four Cari properties at the end have no
 * column behind them.
 */
using System;
using GalvarexDestek.Lib.CLib;

namespace Fatura.Lib.CLib
{
    /// <summary>
    /// An invoice header (FTR_FIS). ISLEMTURU 51 purchase, 52 sale, 53/54/75 opening-balance
    /// purchase/sale/expense; FATURATURU 1 invoice, 2 return, 4 linked sale. CariFisId and
    /// CariHareketId link it to its account voucher and ledger line.
    /// </summary>
    public class FtrFisCL : GalvarexCL
    {
        /// <summary>
        /// Same table name that FtrFisCI passes to KayitIslem.Oku and Kaydet together with this
        /// object.
        /// </summary>
        protected override string VtTablo => "FTR_FIS";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public int IslemYili { get => Al<int>("ISLEMYILI"); set => Ver("ISLEMYILI", value); }
        /// <summary>
        /// The column is FTRSUBEID, not SUBEID; SonFisNo filters on that name and Kayit keys on it.
        /// </summary>
        public long SubeId { get => Al<long>("FTRSUBEID"); set => Ver("FTRSUBEID", value); }
        public int IslemTuru { get => Al<int>("ISLEMTURU"); set => Ver("ISLEMTURU", value); }
        /// <summary>
        /// FtrFisCI.Kayit overwrites this with the number KayitIslem.Kaydet returns when that is
        /// not null. SonFisNo gives the largest within firm, year, branch and type; with 7 there, a
        /// caller's next number is 8.
        /// </summary>
        public long FisNo { get => Al<long>("FISNO"); set => Ver("FISNO", value); }
        public string EvrakSeri { get => Al<string>("EVRAKSERI"); set => Ver("EVRAKSERI", value); }
        public long EvrakNo { get => Al<long>("EVRAKNO"); set => Ver("EVRAKNO", value); }
        /// <summary>
        /// Nullable, so a header without a document date can hold null instead of
        /// DateTime.MinValue; FisTarihi and VadeTarihi work the same way.
        /// </summary>
        public DateTime? EvrakTarihi { get => Al<DateTime?>("EVRAKTARIHI"); set => Ver("EVRAKTARIHI", value); }
        public int FaturaTuru { get => Al<int>("FATURATURU"); set => Ver("FATURATURU", value); }
        public int YurtIciYurtDisi { get => Al<int>("YURTICIYURTDISI"); set => Ver("YURTICIYURTDISI", value); }
        public int FtrKesilmeTuru { get => Al<int>("FTRKESILMETURU"); set => Ver("FTRKESILMETURU", value); }
        public int GayriResmi { get => Al<int>("GAYRIRESMI"); set => Ver("GAYRIRESMI", value); }
        public int IskTuru { get => Al<int>("ISKTURU"); set => Ver("ISKTURU", value); }
        public int DetayIskTuru { get => Al<int>("DETAYISKTURU"); set => Ver("DETAYISKTURU", value); }
        public int KdvTuru { get => Al<int>("KDVTURU"); set => Ver("KDVTURU", value); }
        public DateTime? FisTarihi { get => Al<DateTime?>("FISTARIHI"); set => Ver("FISTARIHI", value); }
        public DateTime? VadeTarihi { get => Al<DateTime?>("VADETARIHI"); set => Ver("VADETARIHI", value); }
        public string Aciklama { get => Al<string>("ACIKLAMA"); set => Ver("ACIKLAMA", value); }
        public string ParaCinsi { get => Al<string>("PARACINSI"); set => Ver("PARACINSI", value); }
        public decimal DovizKuru { get => Al<decimal>("DOVIZKURU"); set => Ver("DOVIZKURU", value); }
        public long CariKartId { get => Al<long>("CARIKARTID"); set => Ver("CARIKARTID", value); }
        public long CariKartPlasiyerId { get => Al<long>("CARIKARTPLASIYERID"); set => Ver("CARIKARTPLASIYERID", value); }
        public long DepoId { get => Al<long>("DEPOID"); set => Ver("DEPOID", value); }
        public decimal FisToplam { get => Al<decimal>("FISTOPLAM"); set => Ver("FISTOPLAM", value); }
        public decimal IskToplam { get => Al<decimal>("ISKTOPLAM"); set => Ver("ISKTOPLAM", value); }
        public decimal Tutar { get => Al<decimal>("TUTAR"); set => Ver("TUTAR", value); }
        public decimal Kdv { get => Al<decimal>("KDV"); set => Ver("KDV", value); }
        public decimal FaturaTutari { get => Al<decimal>("FATURATUTARI"); set => Ver("FATURATUTARI", value); }
        public long CariFisId { get => Al<long>("CARIFISID"); set => Ver("CARIFISID", value); }
        public long CariHareketId { get => Al<long>("CARIHAREKETID"); set => Ver("CARIHAREKETID", value); }

        /// <summary>
        /// A spreadsheet row's customer title, sales rep name and account currency with its rate;
        /// the invoice import turns them into CariKartId, CariKartPlasiyerId and the ledger amounts.
        /// </summary>
        public string CariUnvani { get; set; }
        /// <summary>
        /// Like CariUnvani, these three are plain properties with no column, so OkuId never sets
        /// them, and a read header keeps their defaults: null texts and a zero rate.
        /// </summary>
        public string CariPlasiyerAdi { get; set; }
        public string CariParaCinsi { get; set; }
        public decimal CariDovizKuru { get; set; }
    }
}
