namespace Stok.Lib.CLib
{
    /// <summary>The module whose document a set of stock lines belongs to: a stock slip or an invoice.</summary>
    public enum TicariModul
    {
        Stok = 1,
        Fatura = 2
    }
}
