/*
 * Describes CYDALIO_STOKOZELKOD: required FIRMAID, TIP, KODU and a 100-character ADI, with a
 * unique index over FIRMAID, TIP and KODU and two foreign keys from the record-user columns to
 * SERVISKULLANICI.ID.
 */
using System.Collections.Generic;
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtCydaLioStokOzelKod : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable vtTable = new VtTable() { ObjeAd = "CYDALIO_STOKOZELKOD" };
            VtKolon kolonFIRMAID;
            vtTable.Kolonlar.Add(kolonFIRMAID = new VtKolonNumber()
            {
                ColumnName = "FIRMAID",
                Precision = 18,
                NotNull = true
            });

            VtKolon kolonTIP;
            // Precision 4 lets TIP hold up to four digits, for example 0 to 9999 when
            // non-negative.
            vtTable.Kolonlar.Add(kolonTIP = new VtKolonNumber()
            {
                ColumnName = "TIP",
                Precision = 4,
                NotNull = true
            });

            VtKolon kolonKODU;
            vtTable.Kolonlar.Add(kolonKODU = new VtKolonNumber()
            {
                ColumnName = "KODU",
                Precision = 18,
                NotNull = true
            });

            vtTable.Kolonlar.Add(new VtKolonVarChar2()
            {
                ColumnName = "ADI",
                Size = 100,
                NotNull = true
            });

            // With TIP in the key, one firm may reuse a KODU under another TIP: firm 1 can hold
            // KODU 10 with TIP 1 and again with TIP 2, but not twice with TIP 1.
            vtTable.Indexler.Add(new VtUIndex()
            {
                Sira = 1,
                Kolonlar = new List<VtKolon>() { kolonFIRMAID, kolonTIP, kolonKODU }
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
