/*
 * Describes CYDALIO_STOKGRUP: required FIRMAID, PARENTID, KODU and ADI, plus three optional small
 * numbers. A unique index keeps the FIRMAID, PARENTID and KODU triple unique, and two foreign keys
 * tie the record-user columns to SERVISKULLANICI.ID.
 */
using System.Collections.Generic;
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioStokGrup : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable vtTable = new VtTable() { ObjeAd = "CYDALIO_STOKGRUP" };
            VtKolon kolonFIRMAID;
            vtTable.Kolonlar.Add(kolonFIRMAID = new VtKolonNumber()
            {
                ColumnName = "FIRMAID",
                Precision = 18,
                NotNull = true
            });

            VtKolon kolonPARENTID;
            // PARENTID is NOT NULL, so every row needs some value here; no key in this table
            // checks that the value names another row.
            vtTable.Kolonlar.Add(kolonPARENTID = new VtKolonNumber()
            {
                ColumnName = "PARENTID",
                Precision = 18,
                NotNull = true
            });

            VtKolon kolonKODU;
            vtTable.Kolonlar.Add(kolonKODU = new VtKolonNumber()
            {
                ColumnName = "KODU",
                Precision = 18,
                NotNull = true
            });

            // HIZLISATISGRUP, HIZLISATISGRUPSIRA and OLUSTURMAYERI leave NotNull unset, so inserts
            // may omit them; HIZLISATISGRUPSIRA holds up to three digits.
            vtTable.Kolonlar.Add(new VtKolonNumber()
            {
                ColumnName = "HIZLISATISGRUP",
                Precision = 1
            });

            vtTable.Kolonlar.Add(new VtKolonNumber()
            {
                ColumnName = "HIZLISATISGRUPSIRA",
                Precision = 3
            });

            vtTable.Kolonlar.Add(new VtKolonVarChar2()
            {
                ColumnName = "ADI",
                Size = 100,
                NotNull = true
            });

            vtTable.Kolonlar.Add(new VtKolonNumber()
            {
                ColumnName = "OLUSTURMAYERI",
                Precision = 1
            });

            // With PARENTID in the key, one firm may reuse a KODU under different parents, for
            // example KODU 5 under PARENTID 1 and again under PARENTID 2.
            vtTable.Indexler.Add(new VtUIndex()
            {
                Sira = 1,
                Kolonlar = new List<VtKolon>() { kolonFIRMAID, kolonPARENTID, kolonKODU }
            });

            vtTable.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 1,
                TabloKolon = vtTable.IlkKayitKullaniciId,
                RefTablo = "SERVISKULLANICI",
                RefKolon = "ID"
            });
            vtTable.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 2,
                TabloKolon = vtTable.SonKayitKullaniciId,
                RefTablo = "SERVISKULLANICI",
                RefKolon = "ID"
            });

            return vtTable;
        }
    }
}
