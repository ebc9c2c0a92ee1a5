namespace Stok.Lib.CLib
{
    /// <summary>The document a set of stock lines is saved under: a stock slip (StokFisId) or an invoice (FtrFisId).</summary>
    public class StokHareketKayitBaslikCL
    {
        public TicariModul ModulKodu { get; set; }
        public long FtrFisId { get; set; }
        public long StokFisId { get; set; }
    }
}
