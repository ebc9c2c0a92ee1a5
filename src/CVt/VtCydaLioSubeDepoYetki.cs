/*
 * Builds the CYDALIO_SUBEDEPOYETKI description returned by LinaVtObje, pairing a branch with a
 * warehouse. SUBEID is assigned to Tablo.Id and DEPOID is added to Kolonlar; both carry PK = true,
 * so one row covers one branch and warehouse pair. The column objects are kept in locals because
 * the foreign keys at Sira 3 and 4 take the objects themselves rather than names.
 */
using LinaDestek.Lib.Serv;
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Describes CYDALIO_SUBEDEPOYETKI, which lists the warehouses each branch may use.
    /// </summary>
    public class VtCydaLioSubeDepoYetki : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable Tablo = new VtTable();
            Tablo.ObjeAd = "CYDALIO_SUBEDEPOYETKI";

            VtKolonNumber SUBEID = new VtKolonNumber()
            {
                ColumnName = "SUBEID",
                Precision = 18,
                NotNull = true,
                PK = true
            };
            Tablo.Id = SUBEID;
            VtKolonNumber DEPOID = new VtKolonNumber()
            {
                ColumnName = "DEPOID",
                Precision = 18,
                NotNull = true,
                PK = true
            };
            Tablo.Kolonlar.Add(DEPOID);
            // VARSAYILANDEPO is nullable with precision 1, so a row may carry a single digit here
            // or nothing at all.
            Tablo.Kolonlar.Add(new VtKolonNumber()
            {
                ColumnName = "VARSAYILANDEPO",
                Precision = 1,
            });
            // As in every table in this group, constraints 1 and 2 tie the record-keeping columns
            // from VtTable to SERVISKULLANICI.ID.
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
            // Branch rows must exist in CYDALIO_FTRSUBE and warehouse rows in CYDALIO_STOKDEPO
            // before a permission row is inserted.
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
                TabloKolon = DEPOID,
                RefTablo = "CYDALIO_STOKDEPO",
                RefKolon = "ID"
            });
            return Tablo;
        }
    }
}
