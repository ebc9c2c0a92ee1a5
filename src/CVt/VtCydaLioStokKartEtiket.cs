/*
 * Defines CYDALIO_STOKKARTETIKET as a VtTable linking STOK_KART rows to CYDALIO_STOKETIKET rows.
 * FIRMAID, STOKKARTID and STOKETIKETID all carry PK = true, so together they form the key.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioStokKartEtiket : IVtObje
    {
        public VtObje LinaVtObje()
        {
            // Both link columns are kept as locals so the same objects serve as table columns and
            // as foreign-key sources below.
            VtKolonNumber lStokKartId = new VtKolonNumber() { ColumnName = "STOKKARTID", Precision = 18, NotNull = true, PK = true };
            VtKolonNumber lStokEtiketId = new VtKolonNumber() { ColumnName = "STOKETIKETID", Precision = 18, NotNull = true, PK = true };
            VtTable lret = new VtTable()
            {
                ObjeAd = "CYDALIO_STOKKARTETIKET",
                Id = new VtKolonNumber() { ColumnName = "FIRMAID", Precision = 18, NotNull = true, PK = true },
                Kolonlar = {
                lStokKartId,
                lStokEtiketId
                }
            };
            // Sira numbers the four foreign keys from 1 to 4 in the order they are added. The
            // first two are added after construction because they use lret's own columns.
            lret.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 1, TabloKolon = lret.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            lret.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 2, TabloKolon = lret.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            // Links must reference an existing STOK_KART row and an existing CYDALIO_STOKETIKET
            // row.
            lret.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 3, TabloKolon = lStokKartId, RefTablo = "STOK_KART", RefKolon = "ID" });
            lret.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 4, TabloKolon = lStokEtiketId, RefTablo = "CYDALIO_STOKETIKET", RefKolon = "ID" });
            return lret;
        }
    }
}
