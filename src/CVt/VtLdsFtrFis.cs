/*
 * Describes LDS_FTRFIS for the LinaDestek Vt layer. LinaVtObje builds a new VtTable holding
 * invoice fields, from the linking and reference ids through date, type codes, series and number
 * to currency, rate and totals. None of the eighteen columns is marked NotNull. One unique index
 * on KAYITREFERANSID and three foreign keys are added before the table is returned.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace CydaLio.WS.CVt
{
    public class VtLdsFtrFis : LinaDestek.Lib.Vt.IVtObje
    {
        public LinaDestek.Lib.Vt.VtObje LinaVtObje()
        {
            LinaDestek.Lib.Vt.VtTable vt = new LinaDestek.Lib.Vt.VtTable();
            vt.ObjeAd = "LDS_FTRFIS";
            LinaDestek.Lib.Vt.VtKolon kayitFtrFisId;
            // KAYITFTRFISID is nullable; when set, it must be an FTR_FIS ID, through the third
            // foreign key below.
            kayitFtrFisId = new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "KAYITFTRFISID", Precision=18 };
            vt.Kolonlar.Add(kayitFtrFisId);
            LinaDestek.Lib.Vt.VtKolon KAYITREFERANSID;
            KAYITREFERANSID = new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "KAYITREFERANSID", Precision = 18 };
            vt.Kolonlar.Add(KAYITREFERANSID);
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonDate() { ColumnName = "FATURATARIHI" });
            // The type codes use precision 2, so each holds at most two digits: 15 fits but 100
            // does not.
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "ISLEMTURU", Precision = 2 });
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "FATURATURU", Precision = 2 });
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonVarChar2() { ColumnName = "FATURASERI", Size = 10 });
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "FATURANO", Precision = 18 });
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonVarChar2() { ColumnName = "ACIKLAMA", Size = 100 });
            // CARIKODU stores the account code as text of up to 50 characters rather than as a
            // key, and no foreign key checks it.
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonVarChar2() { ColumnName = "CARIKODU", Size = 50 });
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "ISKTURU", Precision = 2 });
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "KDVTURU", Precision = 2 });
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonVarChar2() { ColumnName = "PARACINSI", Size = 10 });
            // DKURU keeps five decimals and 13 integer digits, such as 32.12345; the money columns
            // below keep two decimals and 16 integer digits.
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "DKURU", Precision = 18, Scale = 5 });
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "FISTOPLAM", Precision = 18, Scale = 2 });
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "ISKTOPLAM", Precision = 18, Scale = 2 });
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "TUTAR", Precision = 18, Scale = 2 });
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "KDVTUTAR", Precision = 18, Scale = 2 });
            vt.Kolonlar.Add(new LinaDestek.Lib.Vt.VtKolonNumber() { ColumnName = "FATURATUTARI", Precision = 18,Scale=2 });
            LinaDestek.Lib.Vt.VtIndexObject index;
            // Unique on KAYITREFERANSID alone. Because the column is nullable, Oracle allows many
            // rows without a reference, while filled references must all differ.
            index = new LinaDestek.Lib.Vt.VtUIndex()
            {
                Sira = 1,
                Kolonlar = new List<LinaDestek.Lib.Vt.VtKolon>()
                                        {KAYITREFERANSID}
            };
            vt.Indexler.Add(index);
            LinaDestek.Lib.Vt.VtKisitlama kisitlama;
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 1, TabloKolon = vt.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" };
            vt.Kisitlamalar.Add(kisitlama);
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 2, TabloKolon = vt.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" };
            vt.Kisitlamalar.Add(kisitlama);
            kisitlama = new LinaDestek.Lib.Vt.VtKisitlamaForeignKey() { Sira = 3, TabloKolon = kayitFtrFisId, RefTablo = "FTR_FIS", RefKolon = "ID" };
            vt.Kisitlamalar.Add(kisitlama);
            return vt;
        }
    }
}
