/*
 * Describes CYDALIO_DISSERYETKI for the LinaDestek Vt layer. LinaVtObje builds a VtTable whose
 * rows pair an external service user with a service number. The user column is assigned as the
 * table's Id instead of being added to Kolonlar, while the service column is added as an ordinary
 * column; both carry PK = true. One index and three foreign keys complete the description.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Describes CYDALIO_DISSERYETKI, which lists the services each external service user may
    /// call.
    /// </summary>
    public class VtCydaLioDisServisYetki : LinaDestek.Lib.Vt.IVtObje
    {
        public LinaDestek.Lib.Vt.VtObje LinaVtObje()
        {
            LinaDestek.Lib.Vt.VtTable vtDisServisyetkiler = new LinaDestek.Lib.Vt.VtTable();
            vtDisServisyetkiler.ObjeAd = "CYDALIO_DISSERYETKI";
            LinaDestek.Lib.Vt.VtKolon disServisKullaniciId;
            disServisKullaniciId = new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "DISSERVISKULLANICIID", Precision = 18, NotNull = true, PK = true };
            vtDisServisyetkiler.Id = disServisKullaniciId;
            LinaDestek.Lib.Vt.VtKolon yetkiServisId;
            // Precision 1 limits YETKISERVISID to a single digit, so 7 fits but 10 does not.
            yetkiServisId = new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "YETKISERVISID", Precision = 1, NotNull = true, PK = true };
            vtDisServisyetkiler.Kolonlar.Add(yetkiServisId);
            LinaDestek.Lib.Vt.VtIndex index;
            // Indexes the service column alone, so rows can be found by service without the user
            // id.
            index = new LinaDestek.Lib.Vt.VtIndex()
            {
                Sira = 1,
                Kolonlar = new List<LinaDestek.Lib.Vt.VtKolon>()
                                        {yetkiServisId}
            };
            vtDisServisyetkiler.Indexler.Add(index);
            LinaDestek.Lib.Vt.VtKisitlama kisitlama;
            // The audit user columns are taken from the table object and must match
            // SERVISKULLANICI rows.
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 1, TabloKolon = vtDisServisyetkiler.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" };
            vtDisServisyetkiler.Kisitlamalar.Add(kisitlama);
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 2, TabloKolon = vtDisServisyetkiler.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" };
            vtDisServisyetkiler.Kisitlamalar.Add(kisitlama);
            // Permissions can only be granted to users that exist in CYDALIO_DISSERKULLANICI.
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 3, TabloKolon = disServisKullaniciId, RefTablo = "CYDALIO_DISSERKULLANICI", RefKolon = "ID" };
            vtDisServisyetkiler.Kisitlamalar.Add(kisitlama);
            return vtDisServisyetkiler;
        }
    }
}
