using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A report or print design kept as a blob (CYDALIO_SERVISRAPOR), with the table and column that hold it.</summary>
    public class DosyaCL : GalvarexCL
    {
        public long FirmaId { get; set; }
        public long RaporId { get; set; }
        public long SubeId { get; set; }
        public long KullaniciId { get; set; }
        public byte[] Icerik { get; set; }
        public string Adi { get; set; }
        public string Aciklama { get; set; }
        public int MaksimumSatir { get; set; }
        public int MaksimumSutun { get; set; }
        public int DizaynTipi { get; set; }
        public int VarsayilanDizaynMi { get; set; }
        public string TabloAdi { get; set; }
        public string KolonAdi { get; set; }
        public bool KayitEdildimi { get; set; }
    }
}
