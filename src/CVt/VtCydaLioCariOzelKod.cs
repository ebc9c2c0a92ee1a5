/*
 * Builds the schema description of CYDALIO_CARIOZELKOD as a VtTable and hands it back through
 * LinaVtObje. The three numeric columns are held in locals so the same instances can be added to
 * Kolonlar and then reused in the unique index. The name column is added inline because nothing
 * else points to it. Two foreign keys tie the record-keeping user columns that VtTable itself
 * exposes to SERVISKULLANICI.ID.
 */
using LinaDestek.Lib.Serv;
using LinaDestek.Lib.Vt;
using System.Collections.Generic;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Describes the CYDALIO_CARIOZELKOD table; each IVtObje returns one database object
    /// definition built from column, index and constraint lists.
    /// </summary>
    public class VtCydaLioCariOzelKod : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable Tablo = new VtTable();
            Tablo.ObjeAd = "CYDALIO_CARIOZELKOD";


            VtKolonNumber FIRMAID = new VtKolonNumber()
            {
                ColumnName = "FIRMAID",
                Precision = 18,
                NotNull = true
            };
            Tablo.Kolonlar.Add(FIRMAID);
            VtKolonNumber TIP = new VtKolonNumber()
            {
                ColumnName = "TIP",
                Precision = 4,
                NotNull = true
            };
            Tablo.Kolonlar.Add(TIP);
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
            // Uniqueness covers the whole triple: for FIRMAID, TIP, KODU the rows (5, 1, 10) and
            // (5, 2, 10) can both exist, but a second (5, 1, 10) is refused.
            Tablo.Indexler.Add(new VtUIndex()
            {
                Sira = 1,
                Kolonlar = new List<VtKolon>() { FIRMAID, TIP, KODU }
            });
            // Sira numbers the constraints in order; the two here use IlkKayitKullaniciId and
            // SonKayitKullaniciId, which come from VtTable rather than from Kolonlar.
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
            return Tablo;
        }
    }
    
}
