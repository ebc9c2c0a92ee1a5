/*
 * Returns the definition of a table keyed by the FIRMAID Id column together with a decimal
 * STOPAJORAN column, both NotNull and flagged PK. It also has an optional 50-character GIDERSTOPAJ
 * text column. Two foreign keys follow, linking IlkKayitKullaniciId and SonKayitKullaniciId to
 * SERVISKULLANICI.ID.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioStopajParametre : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable cydaLioStopajParametre = new VtTable()
            {
                ObjeAd = "CYDALIO_STOPAJPARAMETRE",
                Id = new VtKolonNumber()
                {
                    ColumnName = "FIRMAID",
                    NotNull = true,
                    PK = true,
                    Precision = 18
                },
                Kolonlar =
                {
                    new VtKolonNumber()
                    {
                        // Here the second PK column is a number with Precision 18 and Scale 2, not
                        // text. Rates written as 15 and 15.00 are the same numeric value and so
                        // the same key.
                        ColumnName = "STOPAJORAN",
                        NotNull = true,
                        PK = true,
                        Precision = 18,
                        Scale = 2
                    },
                    new VtKolonVarChar2()
                    {
                        ColumnName = "GIDERSTOPAJ",
                        Size= 50
                    }
                }
            };
            cydaLioStopajParametre.Kisitlamalar.Add(
                    new VtKisitlamaForeignKey()
                    {
                        Sira = 1,
                        TabloKolon = cydaLioStopajParametre.IlkKayitKullaniciId,
                        RefTablo = "SERVISKULLANICI",
                        RefKolon = "ID"
                    });
            cydaLioStopajParametre.Kisitlamalar.Add(
                    new VtKisitlamaForeignKey()
                    {
                        Sira = 2,
                        TabloKolon = cydaLioStopajParametre.SonKayitKullaniciId,
                        RefTablo = "SERVISKULLANICI",
                        RefKolon = "ID"
                    });
            return cydaLioStopajParametre;
        }
    }
}
