namespace Cari.Lib.CLib
{
    /// <summary>
    /// The kinds of account voucher (CARI_FIS.ISLEMTURU) that invoices post. The sale, purchase
    /// and opening-balance kinds carry the invoice's own ISLEMTURU code; the returns and the
    /// linked sale follow them.
    /// </summary>
    public class CariIslemTuru
    {
        public int FtrAlis => 51;
        public int FtrSatis => 52;
        public int FtrAlisDevir => 53;
        public int FtrSatisDevir => 54;
        public int FtrIadeAlmak => 55;
        public int FtrIadeEtmek => 56;
        public int FtrSatisBaglantiliSatis => 57;
        public int FtrGiderDevir => 75;
    }
}
