/*
 * Describes the table CYDALIO_CARIHESAPDONEMI as a VtTable and returns it through
 * IVtObje.LinaVtObje. It adds four columns, one unique index and one plain index, and two foreign
 * keys that tie the user columns carried by VtTable itself to SERVISKULLANICI.ID.
 */
using LinaDestek.Lib.Vt;
using System.Collections.Generic;


namespace CydaLio.WS.CVt
{
    public class VtCydaLioCariHesapDonemi : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable VtTable = new VtTable();
            VtTable.ObjeAd = "CYDALIO_CARIHESAPDONEMI";

            VtKolon donemFirmaId=new VtKolonNumber("FIRMAID",18){NotNull=true};
            VtTable.Kolonlar.Add(donemFirmaId);
            VtKolon kodu = new VtKolonNumber("KODU", 18) { NotNull = true };
            VtTable.Kolonlar.Add(kodu);
            VtKolon adi=new VtKolonVarChar2("ADI",100);
            VtTable.Kolonlar.Add(adi);
            VtTable.Kolonlar.Add(new VtKolonVarChar2("ACIKLAMA", 250));
            #region Indexler
            // FIRMAID and KODU together must be unique, so one FIRMAID cannot hold the same KODU
            // twice, while the same KODU may repeat under different FIRMAID values. Both columns
            // are NOT NULL, so the rule applies to every row.
            VtUIndex UI_CARIDONEMI=new VtUIndex();
            UI_CARIDONEMI.Sira = 1;
            UI_CARIDONEMI.Kolonlar = new List<VtKolon>() { donemFirmaId, kodu};
            VtTable.Indexler.Add(UI_CARIDONEMI);
            VtIndex I_CARIDONEMI = new VtIndex();
            I_CARIDONEMI.Sira=1;
            I_CARIDONEMI.Kolonlar = new List<VtKolon>() { adi };
            VtTable.Indexler.Add(I_CARIDONEMI);
            #endregion

            // IlkKayitKullaniciId and SonKayitKullaniciId are not added to Kolonlar here; they
            // come from VtTable.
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

            return VtTable;
        }
    }
}
