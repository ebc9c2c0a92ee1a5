using System;

namespace Lina.Common
{
    public enum YuvarlamaSekli
    {
        /// <summary>Midpoint rounds to even, as Math.Round does by default.</summary>
        AS_IS,
        /// <summary>Midpoint rounds away from zero.</summary>
        Aritmetik
    }

    /// <summary>A VAT split: net amount, VAT and gross total.</summary>
    public class LinaKdv
    {
        public decimal Tutar { get; set; }
        public decimal Kdv { get; set; }
        public decimal Toplam { get; set; }
    }

    public static class LinaCommon
    {
        public static decimal LinaSayiYuvarla(decimal sayi, YuvarlamaSekli sekil, int basamak)
        {
            return Math.Round(sayi, basamak, sekil == YuvarlamaSekli.Aritmetik ? MidpointRounding.AwayFromZero : MidpointRounding.ToEven);
        }

        /// <summary>
        /// Splits an amount by the VAT rate (percent). Type 1: the amount is net; type 2: the amount
        /// includes VAT. Any other type carries no VAT.
        /// </summary>
        public static LinaKdv KdvHesapla(int kdvTuru, decimal kdvOrani, decimal tutar)
        {
            var sonuc = new LinaKdv();
            if (kdvTuru == 2)
            {
                sonuc.Toplam = tutar;
                sonuc.Tutar = tutar * 100 / (100 + kdvOrani);
                sonuc.Kdv = sonuc.Toplam - sonuc.Tutar;
            }
            else
            {
                sonuc.Tutar = tutar;
                sonuc.Kdv = kdvTuru == 1 ? tutar * kdvOrani / 100 : 0;
                sonuc.Toplam = sonuc.Tutar + sonuc.Kdv;
            }
            return sonuc;
        }
    }
}
