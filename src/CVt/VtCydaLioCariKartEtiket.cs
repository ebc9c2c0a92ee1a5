/*
 * Describes CYDALIO_CARIKARTETIKET, a table whose rows link a CARI_KART row to a
 * CYDALIO_CARIETIKET row, and returns it as a VtTable. The key columns and all four foreign keys
 * are set on one VtTable before it is returned.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioCariKartEtiket : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable VtTable = new VtTable();
            VtTable.ObjeAd = "CYDALIO_CARIKARTETIKET";

            // Id is replaced by a FIRMAID column, and FIRMAID, CARIKARTID and CARIETIKETID all
            // carry PK = true, which makes the three together the row's key.
            VtTable.Id = new VtKolonNumber("FIRMAID", 18) { NotNull = true, PK = true };
            VtKolon carikartid = new VtKolonNumber("CARIKARTID", 18) {  NotNull=true,PK=true};
            VtTable.Kolonlar.Add(carikartid);

            VtKolon carietiketid = new VtKolonNumber("CARIETIKETID", 18) { NotNull = true, PK = true };
            VtTable.Kolonlar.Add(carietiketid);

            // Sira numbers 1 to 4 run in order across the two user foreign keys here and the card
            // and tag keys below.
            VtKisitlamaForeignKey kullaniciIlk = new VtKisitlamaForeignKey();
            kullaniciIlk.Sira = 1;
            kullaniciIlk.TabloKolon = VtTable.IlkKayitKullaniciId;
            kullaniciIlk.RefTablo = "SERVISKULLANICI";
            kullaniciIlk.RefKolon = "ID";
            VtTable.Kisitlamalar.Add(kullaniciIlk);
            VtKisitlamaForeignKey kullaniciSon = new VtKisitlamaForeignKey();
            kullaniciSon.Sira = 2;
            kullaniciSon.TabloKolon = VtTable.SonKayitKullaniciId;
            kullaniciSon.RefTablo = "SERVISKULLANICI";
            kullaniciSon.RefKolon = "ID";
            VtTable.Kisitlamalar.Add(kullaniciSon);
            // Links can only point at existing CARI_KART and CYDALIO_CARIETIKET rows, so
            // deleting a referenced card or tag fails while a link to it still exists.
            VtKisitlamaForeignKey cariFK = new VtKisitlamaForeignKey();
            cariFK.Sira = 3;
            cariFK.TabloKolon = carikartid;
            cariFK.RefTablo = "CARI_KART";
            cariFK.RefKolon = "ID";
            VtTable.Kisitlamalar.Add(cariFK);
            VtKisitlamaForeignKey etiketFK = new VtKisitlamaForeignKey();
            etiketFK.Sira = 4;
            etiketFK.TabloKolon = carietiketid;
            etiketFK.RefTablo = "CYDALIO_CARIETIKET";
            etiketFK.RefKolon = "ID";
            VtTable.Kisitlamalar.Add(etiketFK);
  
            return VtTable;
        }
    }
}
