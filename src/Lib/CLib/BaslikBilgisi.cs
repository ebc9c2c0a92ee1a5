/*
 * Holds the header fields of one document as plain auto-properties with no logic, for storage as
 * JSON in the operation log.
 */
using System;

namespace CydaLio.Lib.CLib
{
    /// <summary>The header of the logged document (JSON in CYDALIO_ISLEMLOG.ISLEMJSON).</summary>
    public class BaslikBilgisi
    {
        public long FisId { get; set; }
        public long FisNo { get; set; }
        /// <summary>
        /// FisTarihi is nullable, so a header may carry no date. The other value-type fields read
        /// as 0 when never set.
        /// </summary>
        public DateTime? FisTarihi { get; set; }
        public string EvrakSeri { get; set; }
        public long EvrakNo { get; set; }
        public long CariKartId { get; set; }
        public string CariUnvani { get; set; }
        public string ParaCinsi { get; set; }
        public decimal DovizKuru { get; set; }
        public decimal Tutar { get; set; }
        public string Aciklama { get; set; }
    }
}
