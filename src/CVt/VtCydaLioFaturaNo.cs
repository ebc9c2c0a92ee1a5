/*
 * Builds the CYDALIO_FTRNO description returned by LinaVtObje. SUBEID and KULLANICIID are both
 * flagged PK, and each also points to its own parent table, so a row stands for one branch and one
 * user that must already exist. The series and number columns carry no NotNull, so a row may be
 * stored before any of them is filled in.
 */
using LinaDestek.Lib.Serv;
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Describes CYDALIO_FTRNO, the invoice number range and series kept for each branch and user
    /// pair.
    /// </summary>
    public class VtCydaLioFaturaNo : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable Tablo = new VtTable();
            Tablo.ObjeAd = "CYDALIO_FTRNO";

            VtKolonNumber SUBEID = new VtKolonNumber()
            {
                ColumnName = "SUBEID",
                Precision = 18,
                NotNull = true,
                PK = true
            };
            // SUBEID goes into Tablo.Id while KULLANICIID below is added to Kolonlar; both carry
            // PK = true, and the foreign key at Sira 3 reuses this same SUBEID object.
            Tablo.Id = SUBEID;
            VtKolonNumber KULLANICIID = new VtKolonNumber()
            {
                ColumnName = "KULLANICIID",
                Precision = 18,
                NotNull = true,
                PK = true
            };
            Tablo.Kolonlar.Add(KULLANICIID);
            // Size 10 caps the series text at ten characters, and leaving out NotNull allows it to
            // stay empty.
            Tablo.Kolonlar.Add(new VtKolonVarChar2()
            {
                ColumnName = "FATURASERI",
                Size = 10,
            });
            Tablo.Kolonlar.Add(new VtKolonNumber()
            {
                ColumnName = "FATURABASLANGICNO",
                Precision = 18,
            });
            Tablo.Kolonlar.Add(new VtKolonNumber()
            {
                ColumnName = "FATURANOSONGIRILEN",
                Precision = 18
            });
            Tablo.Kolonlar.Add(new VtKolonNumber()
            {
                ColumnName = "FATURABITISNO",
                Precision = 18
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
            Tablo.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 3,
                TabloKolon = SUBEID,
                RefTablo = "CYDALIO_FTRSUBE",
                RefKolon = "ID"
            });
            // KULLANICIID points to SERVISKULLANICI.ID, the same table the two record-keeping
            // constraints above use, not to CYDALIO_DISSERKULLANICI.
            Tablo.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 4,
                TabloKolon = KULLANICIID,
                RefTablo = "SERVISKULLANICI",
                RefKolon = "ID"
            });
            return Tablo;
        }
    }
}
