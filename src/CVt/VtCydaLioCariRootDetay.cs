/*
 * Describes CYDALIO_CARIROOTDETAY for the LinaDestek Vt layer by building a new VtTable with four
 * numeric columns, three indexes and five foreign keys. The column locals are shared between
 * Kolonlar, the index lists and the constraints, so a change to one column object shows up
 * everywhere it is used. Each row ties one CARI_KART account, and optionally one CARI_KARTSUBE
 * row, to a CYDALIO_CARIROOTBASLIK header at a numbered position.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Describes CYDALIO_CARIROOTDETAY, the ordered list of accounts visited under one route
    /// header.
    /// </summary>
    public class VtCydaLioCariRootDetay : LinaDestek.Lib.Vt.IVtObje
    {
        public LinaDestek.Lib.Vt.VtObje LinaVtObje()
        {
            LinaDestek.Lib.Vt.VtTable vt = new LinaDestek.Lib.Vt.VtTable();
            vt.ObjeAd = "CYDALIO_CARIROOTDETAY";
            LinaDestek.Lib.Vt.VtKolon rootBaslikId = new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "ROOTBASLIKID", Precision = 18, NotNull = true };
            vt.Kolonlar.Add(rootBaslikId);
            LinaDestek.Lib.Vt.VtKolon cariKartId = new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "CARIKARTID", Precision = 18, NotNull = true };
            vt.Kolonlar.Add(cariKartId);
            LinaDestek.Lib.Vt.VtKolon cariSubeId = new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "CARISUBEID", Precision = 18 };
            vt.Kolonlar.Add(cariSubeId);
            LinaDestek.Lib.Vt.VtKolon islemSira = new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "ISLEMSIRA", Precision = 18, NotNull = true };
            vt.Kolonlar.Add(islemSira);
            LinaDestek.Lib.Vt.VtIndexObject index;
            // ROOTBASLIKID with ISLEMSIRA is unique, so each position appears once per header:
            // header 10 can have positions 1, 2 and 3, but not two rows at 2. The same account may
            // still appear at several positions, since CARIKARTID has no unique index.
            index = new LinaDestek.Lib.Vt.VtUIndex()
            {
                Sira = 1,
                Kolonlar = new List<LinaDestek.Lib.Vt.VtKolon>()
                                        {rootBaslikId, islemSira}
            };
            vt.Indexler.Add(index);
            // Plain, non-unique indexes on the two reference columns; their Sira runs 1 and 2
            // separately from the unique index, which also uses 1.
            index = new LinaDestek.Lib.Vt.VtIndex()
            {
                Sira = 1,
                Kolonlar = new List<LinaDestek.Lib.Vt.VtKolon>()
                                        {cariKartId}
            };
            vt.Indexler.Add(index);
            index = new LinaDestek.Lib.Vt.VtIndex()
            {
                Sira = 2,
                Kolonlar = new List<LinaDestek.Lib.Vt.VtKolon>()
                                        {cariSubeId}
            };
            vt.Indexler.Add(index);
            LinaDestek.Lib.Vt.VtKisitlama kisitlama;
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 1, TabloKolon = vt.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" };
            vt.Kisitlamalar.Add(kisitlama);
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 2, TabloKolon = vt.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID"};
            vt.Kisitlamalar.Add(kisitlama);
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 3, TabloKolon = cariKartId, RefTablo = "CARI_KART", RefKolon = "ID" };
            vt.Kisitlamalar.Add(kisitlama);
            // Details reference the header's ID column, so a header must exist before its details
            // are inserted.
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 4, TabloKolon = rootBaslikId, RefTablo = "CYDALIO_CARIROOTBASLIK", RefKolon = "ID" };
            vt.Kisitlamalar.Add(kisitlama);
            // CARISUBEID is nullable; the branch reference is checked only when a value is given.
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 5, TabloKolon = cariSubeId, RefTablo = "CARI_KARTSUBE", RefKolon = "ID" };
            vt.Kisitlamalar.Add(kisitlama);
            return vt;
        }
    }
}
