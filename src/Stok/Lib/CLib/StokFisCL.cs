/*
 * Holds one stock slip header as typed properties, each handing its STOK_FIS column name to the
 * inherited Al and Ver. StokFisCI.Kayit saves it with the firm, year, depot, kind and number
 * columns as its key. StokHareketCI.Kayit reads the stored row's firm, depot and kind to fill the
 * slip's lines.
 */
using System;
using GalvarexDestek.Lib.CLib;

namespace Stok.Lib.CLib
{
    /// <summary>A stock slip header (STOK_FIS), numbered by FISNO within its firm, year, depot and kind.</summary>
    public class StokFisCL : GalvarexCL
    {
        /// <summary>
        /// Matches the "STOK_FIS" that StokFisCI passes to KayitIslem.Kaydet and that StokHareketCI
        /// reads a slip's header from.
        /// </summary>
        protected override string VtTablo => "STOK_FIS";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public int IslemYili { get => Al<int>("ISLEMYILI"); set => Ver("ISLEMYILI", value); }
        /// <summary>
        /// Acts as the lines' default depot: StokHareketCI.Kayit copies it onto a slip line whose
        /// StokDepoId is 0 or less.
        /// </summary>
        public long DepoId { get => Al<long>("DEPOID"); set => Ver("DEPOID", value); }
        /// <summary>
        /// When this equals StokIslemTuru.Devir (1), StokHareketCI.Kayit marks any line without a
        /// direction (GCTipi 0 or less) as an entry, GCTipi 1.
        /// </summary>
        public int IslemTuru { get => Al<int>("ISLEMTURU"); set => Ver("ISLEMTURU", value); }
        /// <summary>
        /// StokFisCI.Kayit overwrites this with the value KayitIslem.Kaydet returns, when that is
        /// not null. SonFisNo gives the highest stored number of the same key, e.g. slips 1 to 7
        /// give 7, so the caller's next is 8.
        /// </summary>
        public long FisNo { get => Al<long>("FISNO"); set => Ver("FISNO", value); }
        public DateTime? FisTarihi { get => Al<DateTime?>("FISTARIHI"); set => Ver("FISTARIHI", value); }
        public DateTime? VadeTarihi { get => Al<DateTime?>("VADETARIHI"); set => Ver("VADETARIHI", value); }
        public string Aciklama { get => Al<string>("ACIKLAMA"); set => Ver("ACIKLAMA", value); }
        public int KdvTuru { get => Al<int>("KDVTURU"); set => Ver("KDVTURU", value); }
        public int IskTuru { get => Al<int>("ISKTURU"); set => Ver("ISKTURU", value); }
        public int DetayIskTuru { get => Al<int>("DETAYISKTURU"); set => Ver("DETAYISKTURU", value); }
        public decimal IskOran1 { get => Al<decimal>("ISKORAN1"); set => Ver("ISKORAN1", value); }
        public decimal IskOran2 { get => Al<decimal>("ISKORAN2"); set => Ver("ISKORAN2", value); }
        public decimal IskDeger { get => Al<decimal>("ISKDEGER"); set => Ver("ISKDEGER", value); }
        public decimal IskYuvarlama { get => Al<decimal>("ISKYUVARLAMA"); set => Ver("ISKYUVARLAMA", value); }
        public decimal FisToplam { get => Al<decimal>("FISTOPLAM"); set => Ver("FISTOPLAM", value); }
        public decimal IskToplam { get => Al<decimal>("ISKTOPLAM"); set => Ver("ISKTOPLAM", value); }
        public decimal Tutar { get => Al<decimal>("TUTAR"); set => Ver("TUTAR", value); }
        public decimal Kdv { get => Al<decimal>("KDV"); set => Ver("KDV", value); }
        public decimal Toplam { get => Al<decimal>("TOPLAM"); set => Ver("TOPLAM", value); }
        public decimal FaturaTutari { get => Al<decimal>("FATURATUTARI"); set => Ver("FATURATUTARI", value); }
    }
}
