/*
 * Describes one database table as a VtTable object and returns it from LinaVtObje, so code working
 * through IVtObje can use this definition. FIRMAID is the Id column. A NotNull PARACINSI text
 * column sits beside it, followed by seven optional text columns of 50 characters each. Once the
 * table object exists, two foreign keys link its IlkKayitKullaniciId and SonKayitKullaniciId
 * columns to SERVISKULLANICI.ID.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioCariMuhParametre : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable cydaLioCariMuhParametre = new VtTable()
            {
                ObjeAd = "CYDALIO_CARIMUHPARAMETRE",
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
                        // PARACINSI also carries PK = true, so two columns are flagged as primary
                        // key: the FIRMAID Id column and this one. Both are NotNull, so neither
                        // part can be left empty.
                        ColumnName = "PARACINSI",
                        NotNull = true,
                        PK = true,
                        Size = 50
                    },
                    new VtKolonVarChar2()
                    {
                        ColumnName = "CARIALIS",
                        Size = 50
                    },
                    new VtKolonVarChar2()
                    {
                        ColumnName = "CARISATIS",
                        Size = 50
                    },
                    new VtKolonVarChar2()
                    {
                        ColumnName = "CARIAVANS",
                        Size = 50
                    },
                    new VtKolonVarChar2()
                    {
                        ColumnName = "ISAVANSMUHHESAPKODU",
                        Size = 50
                    },
                    new VtKolonVarChar2()
                    {
                        ColumnName = "MAASAVANSMUHHESAPKODU",
                        Size = 50
                    },
                    new VtKolonVarChar2()
                    {
                        ColumnName = "MAASODEMEMUHHESAPKODU",
                        Size = 50
                    },
                    new VtKolonVarChar2()
                    {
                        ColumnName = "EKKAZANCMUHHESAPKODU",
                        Size = 50
                    }
                }
            };
            // The constraints are added after the initializer because they read
            // IlkKayitKullaniciId and SonKayitKullaniciId from the table instance, and a local
            // cannot be used inside its own object initializer. Those two columns come from
            // VtTable itself, not from Kolonlar. Sira numbers the constraints 1 and 2 in the order
            // they are added.
            cydaLioCariMuhParametre.Kisitlamalar.Add(
                    new VtKisitlamaForeignKey()
                    {
                        Sira = 1,
                        TabloKolon = cydaLioCariMuhParametre.IlkKayitKullaniciId,
                        RefTablo = "SERVISKULLANICI",
                        RefKolon = "ID"
                    });
            cydaLioCariMuhParametre.Kisitlamalar.Add(
                    new VtKisitlamaForeignKey()
                    {
                        Sira = 2,
                        TabloKolon = cydaLioCariMuhParametre.SonKayitKullaniciId,
                        RefTablo = "SERVISKULLANICI",
                        RefKolon = "ID"
                    });
            return cydaLioCariMuhParametre;
        }
    }
}
