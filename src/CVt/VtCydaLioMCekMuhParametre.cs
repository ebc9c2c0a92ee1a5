/*
 * Defines a table keyed by FIRMAID (the Id column) and PARACINSI, with five optional 50-character
 * text columns whose names begin with ALINANCEK, and returns it as a VtObje. Its layout matches
 * VtCydaLioFCekMuhParametre apart from those value columns. No indexes are added, and the only
 * constraints are the two foreign keys from IlkKayitKullaniciId and SonKayitKullaniciId to
 * SERVISKULLANICI.ID.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioMCekMuhParametre : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable cydaLioMCekMuhParametre = new VtTable()
            {
                ObjeAd = "CYDALIO_MCEKMUHPARAMETRE",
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
                        // Both this column and the Id column have PK = true. If every flagged
                        // column forms one key, a FIRMAID can repeat across rows, with one row per
                        // PARACINSI value.
                        ColumnName = "PARACINSI",
                        NotNull = true,
                        PK = true,
                        Size = 50
                    },
                    new VtKolonVarChar2()
                    {
                        ColumnName = "ALINANCEKPORTFOY",
                        Size = 50
                    },
                    new VtKolonVarChar2()
                    {
                        ColumnName = "ALINANCEKBANKATAHSIL",
                        Size = 50
                    },
                    new VtKolonVarChar2()
                    {
                        ColumnName = "ALINANCEKBANKATEMINAT",
                        Size = 50
                    },
                    new VtKolonVarChar2()
                    {
                        ColumnName = "ALINANCEKBANKAKARSILIKSIZ",
                        Size = 50
                    },
                    new VtKolonVarChar2()
                    {
                        ColumnName = "ALINANCEKBANKAKREDI",
                        Size = 50
                    }
                }
            };
            // The two constraints differ only in Sira and TabloKolon. Another constraint would
            // continue with Sira = 3, as VtCydaLioCariPlasiyerPirim does.
            cydaLioMCekMuhParametre.Kisitlamalar.Add(
                    new VtKisitlamaForeignKey()
                    {
                        Sira = 1,
                        TabloKolon = cydaLioMCekMuhParametre.IlkKayitKullaniciId,
                        RefTablo = "SERVISKULLANICI",
                        RefKolon = "ID"
                    });
            cydaLioMCekMuhParametre.Kisitlamalar.Add(
                    new VtKisitlamaForeignKey()
                    {
                        Sira = 2,
                        TabloKolon = cydaLioMCekMuhParametre.SonKayitKullaniciId,
                        RefTablo = "SERVISKULLANICI",
                        RefKolon = "ID"
                    });
            return cydaLioMCekMuhParametre;
        }
    }
}
