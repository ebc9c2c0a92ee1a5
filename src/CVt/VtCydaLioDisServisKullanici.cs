/*
 * Builds the CYDALIO_DISSERKULLANICI table description returned by LinaVtObje. Columns that later
 * feed an index or a foreign key are kept in locals, so those definitions point at the same column
 * objects; ADI alone is added inline. The table gets a unique index on the firm and code pair, a
 * plain index on SIFRE, and the two record-keeping user foreign keys every table here carries. Two
 * more foreign keys bind the default branch and warehouse columns to their tables.
 */
using LinaDestek.Lib.Serv;
using LinaDestek.Lib.Vt;
using System.Collections.Generic;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Describes the CYDALIO_DISSERKULLANICI table of external service users, each tied to a
    /// default branch and warehouse.
    /// </summary>
    public class VtCydaLioDisServisKullanici : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable Tablo = new VtTable();
            Tablo.ObjeAd = "CYDALIO_DISSERKULLANICI";


            VtKolonNumber FIRMAID = new VtKolonNumber()
            {
                ColumnName = "FIRMAID",
                Precision = 18,
                NotNull = true
            };
            Tablo.Kolonlar.Add(FIRMAID);
            VtKolonNumber KODU = new VtKolonNumber()
            {
                ColumnName = "KODU",
                Precision = 18,
                NotNull = true
            };
            Tablo.Kolonlar.Add(KODU);
            Tablo.Kolonlar.Add(new VtKolonVarChar2()
            {
                ColumnName = "ADI",
                Size = 100,
                NotNull = true
            });
            // The password's salted hash (48 bytes in base64), never the password itself.
            VtKolonVarChar2 SIFRE = new VtKolonVarChar2()
            {
                ColumnName = "SIFRE",
                Size = 64,
                NotNull = true
            };
            // At 64 characters the column fits a 48-byte value exactly, since base64 turns every 3
            // bytes into 4 characters: 48 / 3 × 4 = 64.
            Tablo.Kolonlar.Add(SIFRE);
            VtKolonNumber VARSAYILANSUBEID = new VtKolonNumber()
            {
                ColumnName = "VARSAYILANSUBEID",
                Precision = 18,
                NotNull = true
            };
            Tablo.Kolonlar.Add(VARSAYILANSUBEID);
            VtKolonNumber VARSAYILANDEPOID = new VtKolonNumber()
            {
                ColumnName = "VARSAYILANDEPOID",
                Precision = 18,
                NotNull = true
            };
            Tablo.Kolonlar.Add(VARSAYILANDEPOID);
            // One KODU per FIRMAID: the same code may appear under different firms but never twice
            // within one firm.
            Tablo.Indexler.Add(new VtUIndex()
            {
                Sira = 1,
                Kolonlar = new List<VtKolon>() { FIRMAID, KODU }
            });
            // A plain VtIndex rather than VtUIndex, so lookups by the stored hash get an index
            // without the database demanding distinct values.
            Tablo.Indexler.Add(new VtIndex()
            {
                Sira = 1,
                Kolonlar = new List<VtKolon>() { SIFRE }
            });
            // Sira numbers the constraints 1 to 4 within this table; the first two reference
            // SERVISKULLANICI.ID from the record-keeping columns that VtTable itself supplies.
            Tablo.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 1,
                TabloKolon = Tablo.IlkKayitKullaniciId,
                RefTablo = "SERVISKULLANICI",
                RefKolon = "ID"
            });
            Tablo.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 2,
                TabloKolon = Tablo.SonKayitKullaniciId,
                RefTablo = "SERVISKULLANICI",
                RefKolon = "ID"
            });
            // Both default columns are NOT NULL and referenced, so the branch row in
            // CYDALIO_FTRSUBE and the warehouse row in CYDALIO_STOKDEPO must exist before a
            // user row is inserted.
            Tablo.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 3,
                TabloKolon = VARSAYILANSUBEID,
                RefTablo = "CYDALIO_FTRSUBE",
                RefKolon = "ID"
            });
            Tablo.Kisitlamalar.Add(new VtKisitlamaForeignKey()
            {
                Sira = 4,
                TabloKolon = VARSAYILANDEPOID,
                RefTablo = "CYDALIO_STOKDEPO",
                RefKolon = "ID"
            });
            return Tablo;
        }
    }
}
