namespace CydaLio.Lib.CLib
{
    /// <summary>A line of the logged document (JSON list in CYDALIO_ISLEMLOG.HAREKETJSONCLOB).</summary>
    public class HareketBilgisi
    {
        public long StokKartId { get; set; }
        public long StokKodu { get; set; }
        public string StokAdi { get; set; }
        public decimal Miktar { get; set; }
        public decimal Fiyat { get; set; }
        public decimal KdvOrani { get; set; }
        public decimal Tutar { get; set; }
        public string Aciklama { get; set; }
    }
}
