/*
 * Builds the VtTable schema for CYDALIO_TICARIDOVIZKUR, keyed in a VtUIndex by FIRMAID,
 * DOVIZTARIHI and DOVIZCINSI, with four rate columns and foreign keys from IlkKayitKullaniciId and
 * SonKayitKullaniciId to SERVISKULLANICI.
 */
using LinaDestek.Lib.Vt;
using System.Collections.Generic;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioTicariDovizKur : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtKolonNumber lFirmaId = new VtKolonNumber() { ColumnName = "FIRMAID", Precision = 18, NotNull = true };
            VtKolonDate lDovizTarihi = new VtKolonDate() { ColumnName = "DOVIZTARIHI", NotNull = true };
            // DOVIZCINSI is text up to 20 characters. Like FIRMAID and DOVIZTARIHI it is NOT NULL,
            // so no indexed column can be null.
            VtKolonVarChar2 lDovizCinsi = new VtKolonVarChar2() { ColumnName = "DOVIZCINSI", Size = 20, NotNull = true };
            VtTable lret = new VtTable()
            {
                ObjeAd = "CYDALIO_TICARIDOVIZKUR",
                Kolonlar = {
                lFirmaId,
                lDovizTarihi,
                lDovizCinsi,
                new VtKolonNumber() { ColumnName = "ALISDOVIZKURU", Precision = 18, Scale = 5,NotNull = true },
                new VtKolonNumber() { ColumnName = "SATISDOVIZKURU", Precision = 18, Scale = 5,NotNull = true },
                new VtKolonNumber() { ColumnName = "EFEKTIFALISDOVIZKURU", Precision = 18, Scale = 5 },
                new VtKolonNumber() { ColumnName = "EFEKTIFSATISDOVIZKURU", Precision = 18, Scale = 5 },
                },
                Indexler = {
                new VtUIndex() { Sira = 1,Kolonlar = new List<VtKolon>() { lFirmaId, lDovizTarihi, lDovizCinsi }},
			}
            };
            lret.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 1, TabloKolon = lret.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            lret.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 2, TabloKolon = lret.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            return lret;
        }
    }
}
