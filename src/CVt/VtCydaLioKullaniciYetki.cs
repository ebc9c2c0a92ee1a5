/*
 * Builds the CYDALIO_KULLANICIYETKI description returned by LinaVtObje. KULLANICIID is set as
 * Tablo.Id and SUBEID is added to Kolonlar, both flagged PK, so each row pairs one user with one
 * branch. Four foreign keys follow: two from the record-keeping columns VtTable supplies and two
 * from the pair itself, reusing the same column objects.
 */
using LinaDestek.Lib.Serv;
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Describes CYDALIO_KULLANICIYETKI, which lists the branches each user may use.
    /// </summary>
    public class VtCydaLioKullaniciYetki : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable Tablo = new VtTable();
            Tablo.ObjeAd = "CYDALIO_KULLANICIYETKI";


            VtKolonNumber KULLANICIID = new VtKolonNumber()
            {
                ColumnName = "KULLANICIID",
                Precision = 18,
                NotNull = true,
                PK = true
            };
            // The foreign key at Sira 3 reuses this KULLANICIID object, so the constraint and the
            // column refer to one definition.
            Tablo.Id = KULLANICIID;
            VtKolonNumber SUBEID = new VtKolonNumber()
            {
                ColumnName = "SUBEID",
                Precision = 18,
                NotNull = true,
                PK = true
            };
            Tablo.Kolonlar.Add(SUBEID);
            // VARSAYILANSUBE has precision 1 and no NotNull, so it holds at most a single digit or
            // stays empty; the bank, warehouse and register permission tables below use the same
            // shape.
            Tablo.Kolonlar.Add(new VtKolonNumber()
            {
                ColumnName = "VARSAYILANSUBE",
                Precision = 1,
            });
            Tablo.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 1,
                TabloKolon = Tablo.IlkKayitKullaniciId,
                RefTablo = "SERVISKULLANICI",
                RefKolon = "ID"
            });
            Tablo.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 2,
                TabloKolon = Tablo.SonKayitKullaniciId,
                RefTablo = "SERVISKULLANICI",
                RefKolon = "ID"
            });
            // Users come from SERVISKULLANICI and branches from CYDALIO_FTRSUBE, so both must
            // exist first.
            Tablo.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 3,
                TabloKolon = KULLANICIID,
                RefTablo = "SERVISKULLANICI",
                RefKolon = "ID"
            });
            Tablo.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 4,
                TabloKolon = SUBEID,
                RefTablo = "CYDALIO_FTRSUBE",
                RefKolon = "ID"
            });
            return Tablo;
        }
    }
}
