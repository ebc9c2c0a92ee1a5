namespace Cari.Lib.CLib
{
    /// <summary>The kind of an account card (CARI_KART.KARTCINSI); Satis is a customer.</summary>
    public enum ECariSatisSekli
    {
        Satis = 1
    }
}
