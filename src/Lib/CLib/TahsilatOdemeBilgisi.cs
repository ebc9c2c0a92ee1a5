namespace CydaLio.Lib.CLib
{
    /// <summary>A collection or payment of the logged operation (JSON list in CYDALIO_ISLEMLOG.TAHSILATODEMEJSON).</summary>
    public class TahsilatOdemeBilgisi
    {
        public string OdemeTuru { get; set; }
        public long KasaBankaId { get; set; }
        public string KasaBankaAdi { get; set; }
        public string MakbuzNo { get; set; }
        public string ParaCinsi { get; set; }
        public decimal DovizKuru { get; set; }
        public decimal Tutar { get; set; }
    }
}
