/*
 * Builds the CYDALIO_SUBEKASAYETKI description returned by LinaVtObje, pairing a branch with a
 * cash register. SUBEID is assigned to Tablo.Id and KASAID is added to Kolonlar, both flagged PK.
 * Both objects are reused as foreign key sources, so each row needs an existing branch and
 * register. Constraints at Sira 1 and 2 link the record-keeping columns VtTable supplies to
 * SERVISKULLANICI.ID.
 */
using LinaDestek.Lib.Serv;
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Describes CYDALIO_SUBEKASAYETKI, which lists the cash registers each branch may use.
    /// </summary>
    public class VtCydaLioSubeKasaYetki : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable Tablo = new VtTable();
            Tablo.ObjeAd = "CYDALIO_SUBEKASAYETKI";

            VtKolonNumber SUBEID = new VtKolonNumber()
            {
                ColumnName = "SUBEID",
                Precision = 18,
                NotNull = true,
                PK = true
            };
            Tablo.Id = SUBEID;
            VtKolonNumber KASAID = new VtKolonNumber()
            {
                ColumnName = "KASAID",
                Precision = 18,
                NotNull = true,
                PK = true
            };
            Tablo.Kolonlar.Add(KASAID);
            // VARSAYILANKASA has precision 1 and no NotNull, leaving room for one digit or an
            // empty value.
            Tablo.Kolonlar.Add(new VtKolonNumber()
            {
                ColumnName = "VARSAYILANKASA",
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
            // The branch side points to CYDALIO_FTRSUBE.ID, the same parent used by the bank,
            // warehouse, invoice number and user permission tables.
            Tablo.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 3,
                TabloKolon = SUBEID,
                RefTablo = "CYDALIO_FTRSUBE",
                RefKolon = "ID"
            });
            // Register IDs must exist in KASA_KART and branch IDs in CYDALIO_FTRSUBE.
            Tablo.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 4,
                TabloKolon = KASAID,
                RefTablo = "KASA_KART",
                RefKolon = "ID"
            });
            return Tablo;
        }
    }
}
