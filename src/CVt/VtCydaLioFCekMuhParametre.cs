/*
 * Returns the definition of a small table with three columns. FIRMAID (the Id column) and
 * PARACINSI are both NotNull and flagged PK, and VERILENCEK is an optional 50-character text
 * column. Two foreign keys then link IlkKayitKullaniciId and SonKayitKullaniciId to
 * SERVISKULLANICI.ID.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioFCekMuhParametre : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable cydaLioFCekMuhParametre = new VtTable()
            {
                ObjeAd = "CYDALIO_FCEKMUHPARAMETRE",
                Id = new VtKolonNumber()
                {
                    ColumnName = "FIRMAID",
                    NotNull = true,
                    PK = true,
                    Precision = 18
                },
                Kolonlar =
                {
                    new VtKolonVarChar2()
                    {
                        ColumnName = "PARACINSI",
                        NotNull = true,
                        PK = true,
                        Size = 50
                    },
                    new VtKolonVarChar2()
                    {
                        ColumnName = "VERILENCEK",
                        Size = 50
                    }
                }
            };
            // This must come after the initializer, since it reads columns from the finished table
            // instance. No index is added, so the PK flags are the only key information this
            // definition carries.
            cydaLioFCekMuhParametre.Kisitlamalar.Add(
                    new VtKisitlamaForeignKey()
                    {
                        Sira = 1,
                        TabloKolon = cydaLioFCekMuhParametre.IlkKayitKullaniciId,
                        RefTablo = "SERVISKULLANICI",
                        RefKolon = "ID"
                    });
            cydaLioFCekMuhParametre.Kisitlamalar.Add(
                    new VtKisitlamaForeignKey()
                    {
                        Sira = 2,
                        TabloKolon = cydaLioFCekMuhParametre.SonKayitKullaniciId,
                        RefTablo = "SERVISKULLANICI",
                        RefKolon = "ID"
                    });
            return cydaLioFCekMuhParametre;
        }
    }
}
