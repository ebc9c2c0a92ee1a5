namespace Stok.Lib.CLib
{
    /// <summary>The kinds of stock slip (STOK_FIS.ISLEMTURU).</summary>
    public class StokIslemTuru
    {
        /// <summary>Opening balance (devir): the stock a depot starts the year with, an entry.</summary>
        public int Devir => 1;
    }
}
