/*
 * Builds the schema description for CYDALIO_MOBKULLANICI: one required SERVISKULLANICIID column,
 * kept unique by an index, with it and the table's IlkKayitKullaniciId and SonKayitKullaniciId
 * columns each tied to SERVISKULLANICI.ID.
 */
using System.Collections.Generic;
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioMobKullanici : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable table = new VtTable() { ObjeAd = "CYDALIO_MOBKULLANICI" };
            VtKolon kolonSERVISKULLANICIID;
            table.Kolonlar.Add(kolonSERVISKULLANICIID = new VtKolonNumber()
            { ColumnName = "SERVISKULLANICIID", Precision = 18, NotNull = true });

            // A unique index on this single column allows at most one row per service user; unlike
            // the menu table, no Id or primary key is set here.
            table.Indexler.Add(new VtUIndex() { Sira = 1, Kolonlar = new List<VtKolon>() { kolonSERVISKULLANICIID } });

            table.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 1, TabloKolon = table.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            table.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 2, TabloKolon = table.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });

            table.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 3, TabloKolon = kolonSERVISKULLANICIID, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });

            return table;
        }
    }
}
