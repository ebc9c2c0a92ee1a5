/*
 * Describes the CYDALIO_SERVISRAPOR table as a VtTable schema object, returned through the IVtObje
 * method LinaVtObje; no data is read or written here.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioServisRapor : IVtObje
    {
        public VtObje LinaVtObje()
        {
            // Only the four id columns are NOT NULL with 18-digit precision, and every other
            // column accepts null. ICERIK is a blob, ADI and ACIKLAMA hold up to 100 characters,
            // and VARSAYILANDIZAYNMI holds a single digit. No index or constraint is declared for
            // this table.
            VtTable lret = new VtTable()
            {
                ObjeAd = "CYDALIO_SERVISRAPOR",
                Kolonlar = {
                new VtKolonNumber() { ColumnName = "FIRMAID", Precision = 18,NotNull = true },
                new VtKolonNumber() { ColumnName = "RAPORID", Precision = 18,NotNull = true },
                new VtKolonNumber() { ColumnName = "SUBEID", Precision = 18,NotNull = true },
                new VtKolonNumber() { ColumnName = "KULLANICIID", Precision = 18,NotNull = true },
                new VtKolonBlob() { ColumnName = "ICERIK"},
                new VtKolonVarChar2() { ColumnName = "ADI",Size = 100},
                new VtKolonVarChar2() { ColumnName = "ACIKLAMA",Size = 100},
                new VtKolonNumber() { ColumnName = "MAKSIMUMSATIR", Precision = 18 },
                new VtKolonNumber() { ColumnName = "VARSAYILANDIZAYNID", Precision = 18 },
                new VtKolonNumber() { ColumnName = "VARSAYILANDIZAYNMI", Precision = 1 },
                new VtKolonNumber() { ColumnName = "MAKSIMUMSUTUN", Precision = 18 },
                },
            };
            return lret;
        }
    }
}
