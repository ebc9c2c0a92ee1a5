/*
 * Describes CYDALIO_STOKETIKET: a required FIRMAID, KODU and a 100-character ADI. A unique index
 * on FIRMAID plus KODU lets the same KODU repeat across firms but not within one, and two foreign
 * keys tie the record-user columns to SERVISKULLANICI.ID.
 */
using System.Collections.Generic;
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioStokEtiket : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable vtTable = new VtTable() { ObjeAd = "CYDALIO_STOKETIKET" };
            VtKolon kolonFIRMAID;
            vtTable.Kolonlar.Add(kolonFIRMAID = new VtKolonNumber() { ColumnName = "FIRMAID", Precision = 18, NotNull = true });
            VtKolon kolonKODU;
            vtTable.Kolonlar.Add(kolonKODU = new VtKolonNumber()
            { ColumnName = "KODU", Precision = 18, NotNull = true });
            vtTable.Kolonlar.Add(new VtKolonVarChar2() { ColumnName = "ADI", Size = 100, NotNull = true });

            vtTable.Indexler.Add(new VtUIndex()
            {
                Sira = 1,
                Kolonlar = new List<VtKolon>() { kolonFIRMAID, kolonKODU }
            });

            // FIRMAID gets no foreign key here; only the two record-user columns are checked
            // against another table.
            vtTable.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 1, TabloKolon = vtTable.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            vtTable.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 2, TabloKolon = vtTable.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });

            return vtTable;
        }
    }
}
