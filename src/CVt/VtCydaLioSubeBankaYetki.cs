/*
 * Builds the CYDALIO_SUBEBANKAYETKI description returned by LinaVtObje, pairing a branch with a
 * bank. SUBEID goes into Tablo.Id and BANKAID into Kolonlar, both flagged PK, and the same column
 * objects are reused as sources of the foreign keys at Sira 3 and 4. The constraints at Sira 1 and
 * 2 bind the record-keeping columns VtTable supplies to SERVISKULLANICI.ID.
 */
using LinaDestek.Lib.Serv;
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Describes CYDALIO_SUBEBANKAYETKI, which lists the banks each branch may use.
    /// </summary>
    public class VtCydaLioSubeBankaYetki : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable Tablo = new VtTable();
            Tablo.ObjeAd = "CYDALIO_SUBEBANKAYETKI";


            VtKolonNumber SUBEID = new VtKolonNumber()
            {
                ColumnName = "SUBEID",
                Precision = 18,
                NotNull = true,
                PK = true
            };
            Tablo.Id = SUBEID;
            VtKolonNumber BANKAID = new VtKolonNumber()
            {
                ColumnName = "BANKAID",
                Precision = 18,
                NotNull = true,
                PK = true
            };
            Tablo.Kolonlar.Add(BANKAID);
            // VARSAYILANBANKA has precision 1 and no NotNull, so it holds one digit at most or no
            // value.
            Tablo.Kolonlar.Add(new VtKolonNumber()
            {
                ColumnName = "VARSAYILANBANKA",
                Precision = 1,
            });
            // Sira keeps the four constraints in a fixed order, 1 to 4, as in the other permission
            // tables.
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
            // Rows need an existing branch in CYDALIO_FTRSUBE and an existing bank in
            // BANKA_KART.
            Tablo.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 3,
                TabloKolon = SUBEID,
                RefTablo = "CYDALIO_FTRSUBE",
                RefKolon = "ID"
            });
            Tablo.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 4,
                TabloKolon = BANKAID,
                RefTablo = "BANKA_KART",
                RefKolon = "ID"
            });
            return Tablo;
        }
    }
 }
