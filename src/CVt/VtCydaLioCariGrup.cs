/*
 * Describes CYDALIO_CARIGRUP as a VtTable with five columns, a VtUIndex over FIRMAID, PARENTID and
 * KODU, and two foreign keys to SERVISKULLANICI.ID, built in LinaVtObje and returned.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Defines CYDALIO_CARIGRUP, customer groups arranged under a PARENTID. PARENTID is NOT NULL,
    /// so every row needs some parent value.
    /// </summary>
    public class VtCydaLioCariGrup : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtKolon FirmaId = new VtKolonNumber { ColumnName = "FIRMAID", Precision = 18, NotNull = true };
            // PARENTID sits in the index key between firm and code, so the same KODU under two
            // parents gives distinct keys, e.g. (1, 10, 5) and (1, 20, 5).
            VtKolon ParentId = new VtKolonNumber { ColumnName = "PARENTID", Precision = 18, NotNull = true };
            VtKolon Kodu = new VtKolonNumber { ColumnName = "KODU", Precision = 18, NotNull = true };

            // OLUSTURMAYERI is the only column without NotNull and, at precision 1, holds a single
            // digit.
            VtTable Tbl = new VtTable()
            {
                ObjeAd = "CYDALIO_CARIGRUP",
                Kolonlar =
                {
                    FirmaId,
                    ParentId,
                    Kodu,
                    new VtKolonVarChar2 { ColumnName = "ADI", Size = 100, NotNull = true },
                    new VtKolonNumber { ColumnName = "OLUSTURMAYERI", Precision = 1 }
                }
            };

            Tbl.Indexler.Add(new VtUIndex()
            {
                Sira = 1,
                Kolonlar = new System.Collections.Generic.List<VtKolon>()
                {
                    FirmaId,
                    ParentId,
                    Kodu
                }
            });

            // Both keys point at SERVISKULLANICI.ID through columns taken from Tbl rather than
            // declared in Kolonlar here.
            Tbl.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 1, TabloKolon = Tbl.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            Tbl.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 2, TabloKolon = Tbl.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            return Tbl;
        }
    }
}
