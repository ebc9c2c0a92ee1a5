/*
 * Builds the CYDALIO_CARIETIKET description as a VtTable with three required columns, a VtUIndex
 * on FIRMAID then KODU, and two foreign keys to SERVISKULLANICI.ID, all assembled in LinaVtObje
 * and returned as a VtObje.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Defines CYDALIO_CARIETIKET, the customer tag table. FN_CYDALIOCARIETIKET takes these tag
    /// values as its filter list.
    /// </summary>
    public class VtCydaLioCariEtiket : IVtObje
    {
        public VtObje LinaVtObje()
        {
            // FirmaId and Kodu are held in locals so the same instances go into both Kolonlar and
            // the index column list; both are numbers of up to 18 digits.
            VtKolon FirmaId = new VtKolonNumber { ColumnName = "FIRMAID", Precision = 18, NotNull = true };
            VtKolon Kodu = new VtKolonNumber { ColumnName = "KODU", Precision = 18, NotNull = true };

            VtTable Tbl = new VtTable()
            {
                ObjeAd = "CYDALIO_CARIETIKET",
                Kolonlar =
                {
                    FirmaId,
                    Kodu,
                    new VtKolonVarChar2 { ColumnName = "ADI", Size = 100, NotNull = true }
                }
            };

            Tbl.Indexler.Add(new VtUIndex()
            {
                Sira = 1,
                Kolonlar = new System.Collections.Generic.List<VtKolon>()
                {
                    FirmaId,
                    Kodu
                }
            });

            // Tbl.IlkKayitKullaniciId and Tbl.SonKayitKullaniciId come from the table object
            // itself, not from Kolonlar; Sira numbers the two keys 1 and 2.
            Tbl.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 1, TabloKolon = Tbl.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            Tbl.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 2, TabloKolon = Tbl.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });

            return Tbl;
        }
    }
}
