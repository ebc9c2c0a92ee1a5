/*
 * Builds the VtTable schema for CYDALIO_STOKREYON with FIRMAID, PARENTID, KODU and a required ADI.
 * It then ties the table's IlkKayitKullaniciId and SonKayitKullaniciId to SERVISKULLANICI.ID.
 */
using LinaDestek.Lib.Vt;
using System.Collections.Generic;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioStokReyon
    {
        public VtObje LinaVtObje()
        {
            VtKolonNumber lFirmaId = new VtKolonNumber() { ColumnName = "FIRMAID", Precision = 18, NotNull = true };
            // PARENTID is NOT NULL, so every row must supply a value. Together with FIRMAID and
            // KODU, it forms the VtUIndex below.
            VtKolonNumber lParentId = new VtKolonNumber() { ColumnName = "PARENTID", Precision = 18, NotNull = true };
            VtKolonNumber lKodu = new VtKolonNumber() { ColumnName = "KODU", Precision = 18, NotNull = true };
            VtTable lret = new VtTable()
            {
                ObjeAd = "CYDALIO_STOKREYON",
                Kolonlar = {
                lFirmaId,
                lParentId,
                lKodu,
                new VtKolonVarChar2() { ColumnName = "ADI",Size = 100,NotNull = true},
                },
                Indexler = {
                new VtUIndex() { Sira = 1,Kolonlar = new List<VtKolon>() { lFirmaId, lParentId, lKodu }},
			}
            };
            // Added after construction because lret must exist before its own columns can be
            // referenced.
            lret.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 1, TabloKolon = lret.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            lret.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 2, TabloKolon = lret.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            return lret;
        }
    }
}
