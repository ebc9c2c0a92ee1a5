using System;

namespace CydaLio.Lib.CLib
{
    /// <summary>A cheque or note of the logged operation (JSON list in CYDALIO_ISLEMLOG.CSDETAYJSON).</summary>
    public class CekDetayBilgisi
    {
        public string CekNo { get; set; }
        public string BankaAdi { get; set; }
        public string Borclu { get; set; }
        public DateTime? VadeTarihi { get; set; }
        public string ParaCinsi { get; set; }
        public decimal Tutar { get; set; }
    }
}
