/*
 * Describes CYDALIO_FTRSUBE as a VtTable with twelve columns, of which only FIRMAID and KODU are
 * NOT NULL. Two indexes are added, a VtUIndex on FIRMAID and KODU and a VtIndex on ADI, followed
 * by two foreign keys to SERVISKULLANICI.ID.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Defines CYDALIO_FTRSUBE, the invoice branch table. A branch is located by firm and code,
    /// and can also be looked up by name.
    /// </summary>
    public class VtCydaLioFaturaSube : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtKolon FirmaId = new VtKolonNumber { ColumnName = "FIRMAID", Precision = 18, NotNull = true };
            VtKolon Kodu = new VtKolonNumber { ColumnName = "KODU", Precision = 18, NotNull = true };
            // ADI may be null here, unlike in CYDALIO_CARIETIKET, CYDALIO_CARIGRUP and
            // CYDALIO_FTROZELKOD; it is kept in a local because the second index reuses it.
            VtKolon Adi = new VtKolonVarChar2 { ColumnName = "ADI", Size = 100 };

            // The four RAPORID columns are optional 18-digit numbers, STOKFIYATSKALA at precision
            // 1 holds one digit, and text sizes run from 30 for TELEFON to 200 for ADRES.
            VtTable Tbl = new VtTable()
            {
                ObjeAd = "CYDALIO_FTRSUBE",
                Kolonlar =
                {
                    FirmaId,
                    Kodu,
                    Adi,
                    new VtKolonNumber { ColumnName = "FATURARAPORID", Precision = 18 },
                    new VtKolonNumber { ColumnName = "IRSALIYERAPORID", Precision = 18 },
                    new VtKolonNumber { ColumnName = "IADEFATURARAPORID", Precision = 18 },
                    new VtKolonNumber { ColumnName = "GAYRIRESMIFATURARAPORID", Precision = 18 },
                    new VtKolonVarChar2 { ColumnName = "YETKILIADISOYADI", Size = 100 },
                    new VtKolonVarChar2 { ColumnName = "REFERANSKODU", Size = 100 },
                    new VtKolonVarChar2 { ColumnName = "ADRES", Size = 200 },
                    new VtKolonVarChar2 { ColumnName = "TELEFON", Size = 30 },
                    new VtKolonNumber { ColumnName = "STOKFIYATSKALA", Precision = 1 }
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

            // This index is a VtIndex rather than a VtUIndex, covers ADI alone, and is added to
            // Indexler after the FIRMAID/KODU index.
            Tbl.Indexler.Add(new VtIndex()
            {
                Sira = 1,
                Kolonlar = new System.Collections.Generic.List<VtKolon>()
                {
                    Adi
                }
            });

            Tbl.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 1, TabloKolon = Tbl.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            Tbl.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 2, TabloKolon = Tbl.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });

            return Tbl;
        }
    }
}
