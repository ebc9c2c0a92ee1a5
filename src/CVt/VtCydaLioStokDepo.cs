/*
 * Builds the VtTable schema for CYDALIO_STOKDEPO through LinaVtObje. Columns used in indexes are
 * created first as locals so the same objects appear in both Kolonlar and Indexler. The table's
 * IlkKayitKullaniciId and SonKayitKullaniciId columns are then tied to SERVISKULLANICI.ID.
 */
using LinaDestek.Lib.Vt;
using System.Collections.Generic;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioStokDepo : IVtObje
    {
        public VtObje LinaVtObje()
        {
            // KODU is numeric with 18-digit precision, not text. A VtUIndex covers FIRMAID plus
            // KODU, and a VtIndex covers ADI, both with Sira 1.
            VtKolonNumber lFirmaId = new VtKolonNumber() { ColumnName = "FIRMAID", Precision = 18, NotNull = true };
            VtKolonNumber lKodu = new VtKolonNumber() { ColumnName = "KODU", Precision = 18, NotNull = true };
            VtKolonVarChar2 lAdi = new VtKolonVarChar2() { ColumnName = "ADI", Size = 100 };
            VtTable lret = new VtTable()
            {
                ObjeAd = "CYDALIO_STOKDEPO",
                Kolonlar = {
                lFirmaId,
                lKodu,
                lAdi,
                new VtKolonNumber() { ColumnName = "DEPOTURU", Precision = 1 },
                new VtKolonVarChar2() { ColumnName = "YETKILIADISOYADI",Size = 100},
                new VtKolonVarChar2() { ColumnName = "REFERANSKODU",Size = 100},
                new VtKolonNumber() { ColumnName = "ETICARETTEGOSTERILIRMI", Precision = 1},
                },
                Indexler = {
                new VtUIndex() { Sira = 1,Kolonlar = new List<VtKolon>() { lFirmaId, lKodu }},
                new VtIndex() { Sira = 1,Kolonlar = new List<VtKolon>() { lAdi } },
			}
            };
            // These keys reference the table's own columns, so they are added only after lret
            // exists; the object initializer cannot refer to it.
            lret.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 1, TabloKolon = lret.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            lret.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 2, TabloKolon = lret.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            return lret;
        }
    }
}
