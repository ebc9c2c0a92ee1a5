/*
 * Describes CYDALIO_HARCAMAPARAMETRE as a VtTable whose key is spread over Id and two Kolonlar
 * entries, followed by eleven optional VARCHAR2(50) columns and two foreign keys to
 * SERVISKULLANICI.ID.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Defines CYDALIO_HARCAMAPARAMETRE. A row is identified by firm, stock type and expense cost
    /// type together, so each combination can appear only once.
    /// </summary>
    public class VtCydaLioHarcamaParametre : IVtObje
    {
        public VtObje LinaVtObje()
        {
            // Unlike the other tables here, FIRMAID is set as Id with PK = true instead of being
            // listed in Kolonlar, and no index is added; STOKTURU and HARCAMAMALIYETTURU also
            // carry PK = true, making a three-column key such as (1, 2, 3).
            VtTable Tbl = new VtTable()
            {
                ObjeAd = "CYDALIO_HARCAMAPARAMETRE",
                Id = new VtKolonNumber { ColumnName = "FIRMAID", PK = true, Precision = 18, NotNull = true },
                Kolonlar =
                {
                    new VtKolonNumber { ColumnName = "STOKTURU", PK = true, Precision = 18, NotNull = true },
                    new VtKolonNumber { ColumnName = "HARCAMAMALIYETTURU", PK = true, Precision = 18, NotNull = true },
                    new VtKolonVarChar2 { ColumnName = "HARCAMA0", Size = 50 },
                    new VtKolonVarChar2 { ColumnName = "HARCAMA5", Size = 50 },
                    new VtKolonVarChar2 { ColumnName = "HARCAMA10", Size = 50 },
                    new VtKolonVarChar2 { ColumnName = "HARCAMA16", Size = 50 },
                    new VtKolonVarChar2 { ColumnName = "HARCAMA20", Size = 50 },
                    new VtKolonVarChar2 { ColumnName = "HARCAMAOZELMATRAH", Size = 50 },
                    new VtKolonVarChar2 { ColumnName = "HARCAMAKDV0", Size = 50 },
                    new VtKolonVarChar2 { ColumnName = "HARCAMAKDV5", Size = 50 },
                    new VtKolonVarChar2 { ColumnName = "HARCAMAKDV10", Size = 50 },
                    new VtKolonVarChar2 { ColumnName = "HARCAMAKDV16", Size = 50 },
                    new VtKolonVarChar2 { ColumnName = "HARCAMAKDV20", Size = 50 }
                }
            };

            // The foreign keys use Tbl.IlkKayitKullaniciId and Tbl.SonKayitKullaniciId, which the
            // table object supplies; Sira numbers them 1 and 2, as in the other table definitions.
            Tbl.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 1, TabloKolon = Tbl.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            Tbl.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 2, TabloKolon = Tbl.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });

            return Tbl;
        }
    }
}
