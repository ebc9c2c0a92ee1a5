/*
 * Builds a table with no Id column and returns it as a VtObje. It holds a NotNull PLASIYERID, a
 * NotNull SIRA and six decimal columns. Since no Id is set, a VtUIndex spans the first two
 * Kolonlar entries and a VtIndex covers the first alone. Three foreign keys follow:
 * IlkKayitKullaniciId and SonKayitKullaniciId point to SERVISKULLANICI.ID, and the first column
 * points to CARI_KART.ID.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioCariPlasiyerPirim : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable cydaLioCariPlasiyerPirim = new VtTable()
            {
                ObjeAd = "CYDALIO_CARIPLASIYERPIRIM",
                Kolonlar = { new VtKolonNumber()
                {
                    // Unlike the tables that set Id, this one leaves PLASIYERID as an ordinary
                    // column: NotNull with Precision 18, but no PK flag.
                    ColumnName = "PLASIYERID",
                    NotNull = true,
                    Precision = 18
                },
                new VtKolonNumber()
                {
                    ColumnName = "SIRA",
                    NotNull = true,
                    Precision = 4
                },
                new VtKolonNumber()
                {
                    ColumnName = "BSLSATISTUTAR",
                    Precision = 18,
                    Scale = 2
                },
                new VtKolonNumber()
                {
                    ColumnName = "BTSSATISTUTAR",
                    Precision = 18,
                    Scale = 2
                },
                new VtKolonNumber()
                {
                    ColumnName = "SATISPIRIMORAN",
                    Precision = 18,
                    Scale = 2
                },
                new VtKolonNumber()
                {
                    ColumnName = "BSLTAHSILATTUTAR",
                    Precision = 18,
                    Scale = 2
                },
                new VtKolonNumber()
                {
                    ColumnName = "BTSTAHSILATTUTAR",
                    Precision = 18,
                    Scale = 2
                },
                new VtKolonNumber()
                {
                    ColumnName = "TAHSILATPIRIMORAN",
                    Precision = 18,
                    Scale = 2
                },
                }
            };
            // Columns are chosen by their position in Kolonlar. Inserting or reordering columns in
            // the initializer above changes which columns these indexes and the CARI_KART key
            // cover.
            cydaLioCariPlasiyerPirim.Indexler.Add(
                    new VtUIndex()
                    {
                        Sira = 1,
                        Kolonlar = new System.Collections.Generic.List<VtKolon>
                        {
                            cydaLioCariPlasiyerPirim.Kolonlar[0],
                            cydaLioCariPlasiyerPirim.Kolonlar[1]
                        }
                    });
            // This index lists only Kolonlar[0], which is also the leading column of the
            // two-column index above.
            cydaLioCariPlasiyerPirim.Indexler.Add(
                    new VtIndex()
                    {
                        Sira = 1,
                        Kolonlar = new System.Collections.Generic.List<VtKolon>
                        {
                            cydaLioCariPlasiyerPirim.Kolonlar[0]
                        }
                    });
            cydaLioCariPlasiyerPirim.Kisitlamalar.Add(
                    new VtKisitlamaForeignKey()
                    {
                        Sira = 1,
                        TabloKolon = cydaLioCariPlasiyerPirim.IlkKayitKullaniciId,
                        RefTablo = "SERVISKULLANICI",
                        RefKolon = "ID"
                    });
            cydaLioCariPlasiyerPirim.Kisitlamalar.Add(
                    new VtKisitlamaForeignKey()
                    {
                        Sira = 2,
                        TabloKolon = cydaLioCariPlasiyerPirim.SonKayitKullaniciId,
                        RefTablo = "SERVISKULLANICI",
                        RefKolon = "ID"
                    });
            // Sira 3 continues after the two user constraints. This key ties Kolonlar[0] to
            // CARI_KART.ID, so it depends on column order in the same way as the indexes.
            cydaLioCariPlasiyerPirim.Kisitlamalar.Add(
                    new VtKisitlamaForeignKey()
                    {
                        Sira = 3,
                        TabloKolon = cydaLioCariPlasiyerPirim.Kolonlar[0],
                        RefTablo = "CARI_KART",
                        RefKolon = "ID"
                    });
            return cydaLioCariPlasiyerPirim;
        }
    }
}
