/*
 * Holds one ledger line's column values for CARI_HAREKET. Each property reads and writes through
 * the base class's Al and Ver, so every value set also enters the change set that GetUpdate writes
 * to the row with this Id.
 */
using System;
using GalvarexDestek.Lib.CLib;

namespace Cari.Lib.CLib
{
    /// <summary>
    /// A ledger line of an account voucher (CARI_HAREKET): the local amounts in Borc/Alacak, the
    /// foreign ones in DovizBorc/DovizAlacak and DTutar, in ParaCinsi at the rate DKuru.
    /// </summary>
    public class CariHareketCL : GalvarexCL
    {
        /// <summary>
        /// GetUpdate uses this as the table name in its UPDATE statement.
        /// </summary>
        protected override string VtTablo => "CARI_HAREKET";

        /// <summary>
        /// CariHareketCI.Kayit overwrites this with the voucher id it is given before saving each
        /// line, so a value set here beforehand is not kept.
        /// </summary>
        public long CariFisId { get => Al<long>("CARIFISID"); set => Ver("CARIFISID", value); }
        public long CariKartId { get => Al<long>("CARIKARTID"); set => Ver("CARIKARTID", value); }
        public DateTime? IslemTarihi { get => Al<DateTime?>("ISLEMTARIHI"); set => Ver("ISLEMTARIHI", value); }
        public DateTime? VadeTarihi { get => Al<DateTime?>("VADETARIHI"); set => Ver("VADETARIHI", value); }
        public string Aciklama { get => Al<string>("ACIKLAMA"); set => Ver("ACIKLAMA", value); }
        public string BelgeNo { get => Al<string>("BELGENO"); set => Ver("BELGENO", value); }
        /// <summary>
        /// An amount never set reads as 0, because Al gives the type's default for a missing or
        /// null value.
        /// </summary>
        public decimal Borc { get => Al<decimal>("BORC"); set => Ver("BORC", value); }
        public decimal Alacak { get => Al<decimal>("ALACAK"); set => Ver("ALACAK", value); }
        public decimal DovizBorc { get => Al<decimal>("DOVIZBORC"); set => Ver("DOVIZBORC", value); }
        public decimal DovizAlacak { get => Al<decimal>("DOVIZALACAK"); set => Ver("DOVIZALACAK", value); }
        public string ParaCinsi { get => Al<string>("PARACINSI"); set => Ver("PARACINSI", value); }
        public decimal DKuru { get => Al<decimal>("DKURU"); set => Ver("DKURU", value); }
        public decimal DTutar { get => Al<decimal>("DTUTAR"); set => Ver("DTUTAR", value); }
    }
}
