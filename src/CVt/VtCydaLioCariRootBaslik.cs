/*
 * Builds the schema description of CYDALIO_CARIROOTBASLIK for the LinaDestek Vt layer. LinaVtObje
 * creates a fresh VtTable on each call, fills its column list, then adds one unique index and
 * three foreign keys before returning it. Column objects held in locals are added to Kolonlar and
 * also reused by reference in the index and constraint definitions.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Describes the CYDALIO_CARIROOTBASLIK table; each header row is owned by one FIRMAID and
    /// identified within it by KODU.
    /// </summary>
    public class VtCydaLioCariRootBaslik : LinaDestek.Lib.Vt.IVtObje
    {
        /// <summary>
        /// Returns a new description on each call; nothing is cached or shared between calls.
        /// </summary>
        public LinaDestek.Lib.Vt.VtObje LinaVtObje()
        {
            LinaDestek.Lib.Vt.VtTable vt = new LinaDestek.Lib.Vt.VtTable();
            vt.ObjeAd = "CYDALIO_CARIROOTBASLIK";
            LinaDestek.Lib.Vt.VtKolon firmaId = new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "FIRMAID", Precision = 18, NotNull = true };
            vt.Kolonlar.Add(firmaId);
            LinaDestek.Lib.Vt.VtKolon Kodu = new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "KODU", Precision = 18, NotNull = true };
            vt.Kolonlar.Add(Kodu);
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonVarChar2() { ColumnName = "ADI", Size = 50, NotNull = true });
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonVarChar2() { ColumnName = "ACIKLAMA", Size = 100 });
            LinaDestek.Lib.Vt.VtKolon plasiyerId = new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "PLASIYERID", Precision = 18 };
            vt.Kolonlar.Add(plasiyerId);
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "HAFTANINGUNU", Precision = 1 });
            // FIRMAID and KODU together must be unique, so the same KODU may repeat across firms
            // but not within one firm.
            LinaDestek.Lib.Vt.VtIndexObject index = new LinaDestek.Lib.Vt.VtUIndex()
            {
                Sira = 1,
                Kolonlar = new List<LinaDestek.Lib.Vt.VtKolon>()
                                        {firmaId, Kodu}
            };
            vt.Indexler.Add(index);
            LinaDestek.Lib.Vt.VtKisitlama kisitlama;
            // The first- and last-record user columns come from the table object itself rather
            // than from Kolonlar, and both point at SERVISKULLANICI.
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 1, TabloKolon = vt.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" };
            vt.Kisitlamalar.Add(kisitlama);
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 2, TabloKolon = vt.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" };
            vt.Kisitlamalar.Add(kisitlama);
            // PLASIYERID is nullable, so a header may have no value here; when one is set, it must
            // be an existing CARI_KART ID.
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 3, TabloKolon = plasiyerId, RefTablo = "CARI_KART", RefKolon = "ID" };
            vt.Kisitlamalar.Add(kisitlama);
            return vt;
        }
    }
}
