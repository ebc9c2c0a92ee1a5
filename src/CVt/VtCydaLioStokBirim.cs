/*
 * Builds the table description for CYDALIO_STOKBIRIM as a VtTable with five columns, a unique
 * index on FIRMAID plus KODU, a plain index on ADI, and two foreign keys to SERVISKULLANICI.ID.
 * Column objects are kept in locals so the indexes refer to the same instances that were added to
 * Kolonlar.
 */
using LinaDestek.Lib.Vt;
using System.Collections.Generic;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Schema for CYDALIO_STOKBIRIM: stock units per company, with unit code unique within each
    /// company.
    /// </summary>
    public class VtCydaLioStokBirim : IVtObje
    {
        /// <summary>
        /// Each call returns a freshly built VtTable, with no state shared between calls.
        /// </summary>
        public VtObje LinaVtObje()
        {
            VtTable vt = new VtTable();
            vt.ObjeAd = "CYDALIO_STOKBIRIM";

            VtKolon tFIRMAID = new VtKolonNumber() { ColumnName = "FIRMAID", Precision = 18, NotNull = true };
            vt.Kolonlar.Add(tFIRMAID);

            VtKolon tKODU = new VtKolonNumber() { ColumnName = "KODU", Precision = 18, NotNull = true };
            vt.Kolonlar.Add(tKODU);

            VtKolon tADI = new VtKolonVarChar2() { ColumnName = "ADI", Size = 100 };
            vt.Kolonlar.Add(tADI);

            vt.Kolonlar.Add(new VtKolonVarChar2() { ColumnName = "EFATURAKODU", Size = 10 });
            vt.Kolonlar.Add(new VtKolonNumber() { ColumnName = "BIRIMCINSI", Precision = 2 });

            // Both key columns are NotNull, so the same KODU may repeat across different FIRMAID
            // values but not within one.
            vt.Indexler.Add(new VtUIndex() { Sira = 1, Kolonlar = new List<VtKolon> { tFIRMAID, tKODU } });

            // This index carries no uniqueness rule on ADI, so duplicate unit names are allowed.
            vt.Indexler.Add(new VtIndex() { Sira = 1, Kolonlar = new List<VtKolon> { tADI } });

            // The referencing column is read from vt rather than added in this method; Sira 1 and
            // 2 keep the two constraints apart.
            vt.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 1, TabloKolon = vt.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });

            vt.Kisitlamalar.Add(new VtKisitlamaForeignKey() { Sira = 2, TabloKolon = vt.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });

            return vt;
        }
    }
}
