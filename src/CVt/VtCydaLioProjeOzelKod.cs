/*
 * Builds a table with no Id column and returns it as a VtObje. It has four NotNull number columns
 * (FIRMAID, TUR, TIP, KODU) and a NotNull ADI text column of up to 100 characters. A VtUIndex over
 * the first four Kolonlar positions is the only index. Two foreign keys link IlkKayitKullaniciId
 * and SonKayitKullaniciId to SERVISKULLANICI.ID.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioProjeOzelKod : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable cydaLioProjeOzelKod = new VtTable()
            {
                ObjeAd = "CYDALIO_PROJEOZELKOD",
                Kolonlar = { new VtKolonNumber()
                {
                    // TUR and TIP use Precision 4, so under a NUMBER(p) reading they hold at most
                    // four digits, up to 9999. FIRMAID and KODU allow 18 digits.
                    ColumnName = "FIRMAID",
                    NotNull = true,
                    Precision = 18
                },
                new VtKolonNumber()
                {
                    ColumnName = "TUR",
                    NotNull = true,
                    Precision = 4
                },
                new VtKolonNumber()
                {
                    ColumnName = "TIP",
                    NotNull = true,
                    Precision = 4
                },
                new VtKolonNumber()
                {
                    ColumnName = "KODU",
                    NotNull = true,
                    Precision = 18
                },
                new VtKolonVarChar2()
                {
                    ColumnName = "ADI",
                    NotNull = true,
                    Size = 100
                }
                }
            };
            // The index takes the first four Kolonlar positions. ADI, added fifth, is outside it,
            // so two rows may share the same ADI as long as the four number values differ.
            // Reordering the initializer changes which columns are covered.
            cydaLioProjeOzelKod.Indexler.Add(
                    new VtUIndex()
                    {
                        Sira = 1,
                        Kolonlar = new System.Collections.Generic.List<VtKolon>
                        {
                            cydaLioProjeOzelKod.Kolonlar[0],
                            cydaLioProjeOzelKod.Kolonlar[1],
                            cydaLioProjeOzelKod.Kolonlar[2],
                            cydaLioProjeOzelKod.Kolonlar[3]
                        }
                    });
            cydaLioProjeOzelKod.Kisitlamalar.Add(
                    new VtKisitlamaForeignKey()
                    {
                        Sira = 1,
                        TabloKolon = cydaLioProjeOzelKod.IlkKayitKullaniciId,
                        RefTablo = "SERVISKULLANICI",
                        RefKolon = "ID"
                    });
            cydaLioProjeOzelKod.Kisitlamalar.Add(
                    new VtKisitlamaForeignKey()
                    {
                        Sira = 2,
                        TabloKolon = cydaLioProjeOzelKod.SonKayitKullaniciId,
                        RefTablo = "SERVISKULLANICI",
                        RefKolon = "ID"
                    });
            return cydaLioProjeOzelKod;
        }
    }
}
