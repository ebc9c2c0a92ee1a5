/*
 * Describes CYDALIO_MOBYETKI, which pairs a service user with a mobile menu entry and a YETKI
 * value. A unique index on SERVISKULLANICIID plus MOBMENUID allows one row per user and menu. Four
 * foreign keys tie the record-user columns and SERVISKULLANICIID to SERVISKULLANICI.ID and
 * MOBMENUID to CYDALIO_MOBMENU.MENUID.
 */
using System.Collections.Generic;
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioMobYetki : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable table = new VtTable() { ObjeAd = "CYDALIO_MOBYETKI" };
            VtKolon kolonSERVISKULLANICIID;
            table.Kolonlar.Add(kolonSERVISKULLANICIID = new VtKolonNumber()
            { ColumnName = "SERVISKULLANICIID", Precision = 18, NotNull = true });
            VtKolon kolonMOBMENUID;
            table.Kolonlar.Add(kolonMOBMENUID = new VtKolonNumber()
            { ColumnName = "MOBMENUID", Precision = 10, NotNull = true });

            // Precision 1 limits YETKI to a single digit.
            table.Kolonlar.Add(new VtKolonNumber()
            { ColumnName = "YETKI", Precision = 1, NotNull = true });

            // The list order sets the index key order, SERVISKULLANICIID first and then MOBMENUID,
            // so the same menu may appear for many users but only once per user.
            table.Indexler.Add(new VtUIndex()
            {
                Sira = 1,
                Kolonlar = new List<VtKolon>() { kolonSERVISKULLANICIID, kolonMOBMENUID }
            });

            table.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 1, TabloKolon = table.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            table.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 2, TabloKolon = table.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });

            table.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 3, TabloKolon = kolonSERVISKULLANICIID, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            // This key needs CYDALIO_MOBMENU to exist first, so the menu table must stay ahead
            // of this one in the build list.
            table.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 4, TabloKolon = kolonMOBMENUID, RefTablo = "CYDALIO_MOBMENU", RefKolon = "MENUID" });

            return table;
        }
    }
}
