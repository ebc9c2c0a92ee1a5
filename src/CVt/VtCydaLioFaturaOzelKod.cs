/*
 * Describes CYDALIO_FTROZELKOD as a VtTable with five NOT NULL columns, a four-column VtUIndex and
 * two foreign keys to SERVISKULLANICI.ID, assembled and returned by LinaVtObje.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Defines CYDALIO_FTROZELKOD. A special code is distinguished by firm, TIP, TUR and KODU
    /// together.
    /// </summary>
    public class VtCydaLioFaturaOzelKod : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtKolon FirmaId = new VtKolonNumber { ColumnName = "FIRMAID", Precision = 18, NotNull = true };
            // TIP and TUR have precision 4, so each holds at most four digits (up to 9999), unlike
            // the 18-digit FIRMAID and KODU.
            VtKolon Tip = new VtKolonNumber { ColumnName = "TIP", Precision = 4, NotNull = true };
            VtKolon Tur = new VtKolonNumber { ColumnName = "TUR", Precision = 4, NotNull = true };
            VtKolon Kodu = new VtKolonNumber { ColumnName = "KODU", Precision = 18, NotNull = true };

            VtTable Tbl = new VtTable()
            {
                ObjeAd = "CYDALIO_FTROZELKOD",
                Kolonlar =
                {
                    FirmaId,
                    Tip,
                    Tur,
                    Kodu,
                    new VtKolonVarChar2 { ColumnName = "ADI", Size = 100, NotNull = true }
                }
            };

            // The index lists FIRMAID, TIP, TUR, KODU in that order, using the same objects as
            // Kolonlar; with KODU last, one KODU value can recur across TIP/TUR pairs, e.g. (1, 2,
            // 3, 7) and (1, 2, 4, 7).
            Tbl.Indexler.Add(new VtUIndex()
            {
                Sira = 1,
                Kolonlar = new System.Collections.Generic.List<VtKolon>()
                {
                    FirmaId,
                    Tip,
                    Tur,
                    Kodu
                }
            });

            Tbl.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 1, TabloKolon = Tbl.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            Tbl.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 2, TabloKolon = Tbl.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });

            return Tbl;
        }
    }
}
