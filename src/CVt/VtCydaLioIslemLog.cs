/*
 * Describes the table CYDALIO_ISLEMLOG and returns it as a VtTable. Each row stores two required
 * numeric codes, a required ISLEMJSON text with optional JSON text columns beside it, and an
 * IPADRES text. Three single-column indexes cover the two codes and FIRMAID, and two foreign keys
 * tie the user columns from VtTable to SERVISKULLANICI.ID.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioIslemLog : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable VtTable = new VtTable();
            VtTable.ObjeAd = "CYDALIO_ISLEMLOG";

            // FIRMAID is sized 3 here and may be null, where the other tables give it 18 and NOT
            // NULL, so a row can be stored without a firm.
            VtKolon firmaId = new VtKolonNumber("FIRMAID", 3);
            VtTable.Kolonlar.Add(firmaId);
            VtKolon islemTuru = new VtKolonNumber("ISLEMTURU", 1) { NotNull = true };
            VtTable.Kolonlar.Add(islemTuru);
            VtKolon islemTipi = new VtKolonNumber("ISLEMTIPI", 4) { NotNull = true };
            VtTable.Kolonlar.Add(islemTipi);

            // The VARCHAR2 JSON columns are capped at 4000 each. HAREKETJSONCLOB is a CLOB, so
            // text longer than that cap has to go there.
            VtTable.Kolonlar.Add(new VtKolonVarChar2("ISLEMJSON", 4000) { NotNull = true });
            VtTable.Kolonlar.Add(new VtKolonVarChar2("FATURAJSON", 4000));
            VtTable.Kolonlar.Add(new VtKolonVarChar2("CSDETAYJSON", 4000));
            VtTable.Kolonlar.Add(new VtKolonVarChar2("TAHSILATODEMEJSON", 4000));
            VtTable.Kolonlar.Add(new VtKolonClob("HAREKETJSONCLOB"));
            // 16 characters covers the longest dotted IPv4 text, which is 15 characters: four
            // three-digit parts and three dots.
            VtTable.Kolonlar.Add(new VtKolonVarChar2("IPADRES", 16));

            #region Indexler
            VtIndex I_CYDALIOISLEMLOGTUR=new VtIndex();
            I_CYDALIOISLEMLOGTUR.Sira=1;
            I_CYDALIOISLEMLOGTUR.Kolonlar = new System.Collections.Generic.List<VtKolon>() { islemTuru };
            VtTable.Indexler.Add(I_CYDALIOISLEMLOGTUR);
            VtIndex I_CYDALIOISLEMLOGTIPI=new VtIndex();
            I_CYDALIOISLEMLOGTIPI.Sira=2;
            I_CYDALIOISLEMLOGTIPI.Kolonlar = new System.Collections.Generic.List<VtKolon>() { islemTipi };
            VtTable.Indexler.Add(I_CYDALIOISLEMLOGTIPI);
            VtIndex I_CYDALIOISLOGFIRMA = new VtIndex();
            I_CYDALIOISLOGFIRMA.Sira = 3;
            I_CYDALIOISLOGFIRMA.Kolonlar = new System.Collections.Generic.List<VtKolon>() { firmaId };
            VtTable.Indexler.Add(I_CYDALIOISLOGFIRMA);
            #endregion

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
