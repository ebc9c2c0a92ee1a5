/*
 * Describes the table LDS_FTRHAREKET and returns it as a VtTable. Each row holds one line under an
 * LDS_FTRFIS row: a stock code, quantity, unit, price, several rate and amount columns, three
 * discount rates and amounts with their total, and a note. Three foreign keys cover the two user
 * columns from VtTable and LDSFTRFISID.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtLdsFtrHareket : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable VtTable = new VtTable();
            VtTable.ObjeAd = "LDS_FTRHAREKET";

            // LDSFTRFISID has no NotNull, so the LDS_FTRFIS foreign key below is checked only on
            // rows that set it.
            VtKolonNumber fisId = new VtKolonNumber("LDSFTRFISID", 18);
            VtTable.Kolonlar.Add(fisId);
            VtTable.Kolonlar.Add(new VtKolonVarChar2("STOKKODU", 50));
            // Scales differ by column: MIKTAR keeps 3 decimals, FIYAT keeps 8, the amount columns
            // keep 2, and the rate columns keep 2 with at most 6 integer digits. A computed value
            // such as 2.500 × 0.12345678 = 0.30864195 is rounded to the scale of the column it is
            // stored in, which gives 0.31 in a two-decimal amount column.
            VtTable.Kolonlar.Add(new VtKolonNumber("MIKTAR", 18,3));
            VtTable.Kolonlar.Add(new VtKolonNumber("BIRIMKODU", 8));
            VtTable.Kolonlar.Add(new VtKolonNumber("FIYAT", 18, 8));
            VtTable.Kolonlar.Add(new VtKolonNumber("TUTAR", 18, 2));
            VtTable.Kolonlar.Add(new VtKolonNumber("HESAPTUTAR", 18, 2));
            VtTable.Kolonlar.Add(new VtKolonNumber("NETTUTAR", 18, 2));
            VtTable.Kolonlar.Add(new VtKolonNumber("KDVTUTAR", 18, 2));
            VtTable.Kolonlar.Add(new VtKolonNumber("TOPLAM", 18, 2));
            VtTable.Kolonlar.Add(new VtKolonNumber("KDVORANI", 8, 2));
            VtTable.Kolonlar.Add(new VtKolonNumber("ISKORAN1", 8, 2));
            VtTable.Kolonlar.Add(new VtKolonNumber("ISKORAN2", 8, 2));
            VtTable.Kolonlar.Add(new VtKolonNumber("ISKORAN3", 8, 2));
            VtTable.Kolonlar.Add(new VtKolonNumber("ISKTUTAR1", 18, 2));
            VtTable.Kolonlar.Add(new VtKolonNumber("ISKTUTAR2", 18, 2));
            VtTable.Kolonlar.Add(new VtKolonNumber("ISKTUTAR3", 18, 2));
            VtTable.Kolonlar.Add(new VtKolonNumber("ISKTOPLAM", 18, 2));
            VtTable.Kolonlar.Add(new VtKolonVarChar2("ACIKLAMA", 100));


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
            VtKisitlamaForeignKey fis = new VtKisitlamaForeignKey();
            fis.Sira = 3;
            fis.TabloKolon = fisId;
            fis.RefTablo = "LDS_FTRFIS";
            fis.RefKolon = "ID";
            VtTable.Kisitlamalar.Add(fis);

            return VtTable;
        }
    }
}
