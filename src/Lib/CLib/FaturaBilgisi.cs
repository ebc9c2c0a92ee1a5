using System;

namespace CydaLio.Lib.CLib
{
    /// <summary>An invoice the logged operation touched (JSON list in CYDALIO_ISLEMLOG.FATURAJSON).</summary>
    public class FaturaBilgisi
    {
        public long FtrFisId { get; set; }
        public string EvrakSeri { get; set; }
        public long EvrakNo { get; set; }
        public DateTime? FisTarihi { get; set; }
        public string ParaCinsi { get; set; }
        public decimal FaturaTutari { get; set; }
    }
}
