/*
 * Describes CYDALIO_FTRMASRAFMERKEZI for the LinaDestek Vt layer by building a new VtTable. The
 * table has firm, code and name columns plus a one-digit PASIFMI column, a unique index, a name
 * index and the two audit-user foreign keys. The locals for FIRMAID, KODU and ADI are reused by
 * reference in the index definitions.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Describes CYDALIO_FTRMASRAFMERKEZI, the invoice cost centres kept per firm.
    /// </summary>
    public class VtCydaLioFaturaMasrafMerkezi : LinaDestek.Lib.Vt.IVtObje
    {
        public LinaDestek.Lib.Vt.VtObje LinaVtObje()
        {
            LinaDestek.Lib.Vt.VtTable vt = new LinaDestek.Lib.Vt.VtTable();
            vt.ObjeAd = "CYDALIO_FTRMASRAFMERKEZI";
            LinaDestek.Lib.Vt.VtKolon firmaId = new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "FIRMAID", Precision = 18, NotNull = true };
            vt.Kolonlar.Add(firmaId);
            // KODU is numeric, not text, so a code entered as 0012 is stored as 12.
            LinaDestek.Lib.Vt.VtKolon Kodu = new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "KODU", Precision = 18, NotNull = true };
            vt.Kolonlar.Add(Kodu);
            LinaDestek.Lib.Vt.VtKolon adi = new LinaDestek.Lib.Vt.VtKolonVarChar2() { ColumnName = "ADI", Size = 100 };
            vt.Kolonlar.Add(adi);
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "PASIFMI", Precision = 1 });
            LinaDestek.Lib.Vt.VtIndexObject index;
            // Firm plus code is unique; two firms may both use code 12.
            index = new LinaDestek.Lib.Vt.VtUIndex()
            {
                Sira = 1,
                Kolonlar = new List<LinaDestek.Lib.Vt.VtKolon>()
                                        {firmaId, Kodu}
            };
            vt.Indexler.Add(index);
            // Non-unique index on ADI, so several cost centres may share a name. ADI has no
            // NotNull, so rows without a name can still be inserted.
            index = new LinaDestek.Lib.Vt.VtIndex()
            {
                Sira = 1,
                Kolonlar = new List<LinaDestek.Lib.Vt.VtKolon>()
                                        {adi}
            };
            vt.Indexler.Add(index);
            LinaDestek.Lib.Vt.VtKisitlama kisitlama;
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 1, TabloKolon = vt.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" };
            vt.Kisitlamalar.Add(kisitlama);
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 2, TabloKolon = vt.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" };
            vt.Kisitlamalar.Add(kisitlama);
            return vt;
        }
    }
}
