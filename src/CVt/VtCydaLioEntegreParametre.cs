/*
 * Builds an in-memory schema description of the table CYDALIO_ENTEGREPARAMETRE and hands it out
 * through the IVtObje interface. The single method works in a fixed order: it sets the table name,
 * sets the FIRMAID key column, appends the ordinary columns, and only then adds foreign keys. The
 * foreign keys hold the same VtKolon objects that were appended as columns, so they can only be
 * built after those objects exist. Nothing else in the class holds state.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Firma entegre parametre tablosu
    /// </summary>
    public class VtCydaLioEntegreParametre : IVtObje
    {
        #region IVtObject Members
        /// <summary>
        /// The returned object carries only names, types, sizes and constraints. Columns appear in
        /// Kolonlar in the order they are added here, so moving an Add call changes the column
        /// order the caller sees. Constraints come last because eight of the ten reuse column
        /// objects created earlier in the method.
        /// </summary>
        public VtObje LinaVtObje()
        {
            // Builds the schema description for CYDALIO_ENTEGREPARAMETRE and returns it; nothing
            // is read from or written to the database here, and every call returns a new VtTable.
            VtTable table = new VtTable();
            // RefTablo values further down name the target tables in the same way, as plain
            // strings, so a spelling mismatch in either place is not caught by the compiler.
            table.ObjeAd = "CYDALIO_ENTEGREPARAMETRE";

            #region Kolonlar

            // The key goes into table.Id, not into Kolonlar, so it is not part of the column list
            // built below. As a NotNull primary key with precision 18, it allows at most one
            // parameter row per FIRMAID value.
            table.Id = new VtKolonNumber { ColumnName = "FIRMAID", Precision = 18, NotNull = true, PK = true };
            // Every VARCHAR2 column from here through VERILENSENET has Size 50 and no NotNull
            // setting. None is referenced again, so each is created inline without a local. Most
            // names follow a grid of a stem plus a suffix 0, 5, 10, 16, 20 and sometimes
            // OZELMATRAH. The first six columns, for example, share the stem YURTICIMALALIS.
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALALIS0", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALALIS5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALALIS10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALALIS16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALALIS20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALALISOZELMATRAH", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIMALALIS0", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIMALALIS5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIMALALIS10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIMALALIS16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIMALALIS20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIMALALISOZELMATRAH", Size = 50 });
            // YURTICIMALSATIS repeats the full six-suffix pattern of the two ALIS stems above it.
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALSATIS0", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALSATIS5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALSATIS10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALSATIS16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALSATIS20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALSATISOZELMATRAH", Size = 50 });
            // YURTDISIMALSATIS breaks the grid. It is a single column with no suffix.
            // YURTDISIHIZMETSATIS and the two IADE counterparts of these stems break it in the
            // same way.
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIMALSATIS", Size = 50 });
            // The four HIZMET stems carry suffixes 0 through 20 but, unlike the MAL stems, have no
            // OZELMATRAH column.
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETALIS0", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETALIS5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETALIS10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETALIS16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETALIS20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIHIZMETALIS0", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIHIZMETALIS5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIHIZMETALIS10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIHIZMETALIS16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIHIZMETALIS20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETSATIS0", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETSATIS5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETSATIS10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETSATIS16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETSATIS20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIHIZMETSATIS", Size = 50 });
            // This block mirrors the 35 columns that precede it, with IADE inserted before the
            // suffix. The same stems, suffixes and exceptions appear in the same order. A new
            // column added to one block therefore has an obvious counterpart position in the
            // other.
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALALISIADE0", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALALISIADE5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALALISIADE10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALALISIADE16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALALISIADE20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALALISIADEOZELMATRAH", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIMALALISIADE0", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIMALALISIADE5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIMALALISIADE10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIMALALISIADE16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIMALALISIADE20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIMALALISIADEOZELMATRAH", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALSATISIADE0", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALSATISIADE5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALSATISIADE10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALSATISIADE16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALSATISIADE20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIMALSATISIADEOZELMATRAH", Size = 50 });
            // Like YURTDISIMALSATIS, this IADE column stands alone with no suffix.
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIMALSATISIADE", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETALISIADE0", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETALISIADE5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETALISIADE10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETALISIADE16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETALISIADE20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIHIZMETALISIADE0", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIHIZMETALISIADE5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIHIZMETALISIADE10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIHIZMETALISIADE16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIHIZMETALISIADE20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETSATISIADE0", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETSATISIADE5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETSATISIADE10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETSATISIADE16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTICIHIZMETSATISIADE20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "YURTDISIHIZMETSATISIADE", Size = 50 });
            // ALISKDV and SATISKDV run 5, 10, 16, 20 plus MUAF and have no 0 variant. The IADE
            // versions further down drop MUAF as well, keeping only the four numeric suffixes.
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "ALISKDV5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "ALISKDV10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "ALISKDV16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "ALISKDV20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "ALISKDVMUAF", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "SATISKDV5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "SATISKDV10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "SATISKDV16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "SATISKDV20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "SATISKDVMUAF", Size = 50 });
            // ALISIADEKDV and SATISIADEKDV each have four columns, 5 through 20, with neither 0
            // nor MUAF.
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "ALISIADEKDV5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "ALISIADEKDV10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "ALISIADEKDV16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "ALISIADEKDV20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "SATISIADEKDV5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "SATISIADEKDV10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "SATISIADEKDV16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "SATISIADEKDV20", Size = 50 });
            // These three columns share the MUHHESAPKODU ending and carry no suffix. The GIDERKDV
            // group that follows has only the four suffixes 5 through 20.
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "GIDERINDIRIMMUHHESAPKODU", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "GIDERCARIMUHHESAPKODU", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "GIDERSORUMLUKDVMUHHESAPKODU", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "GIDERKDV5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "GIDERKDV10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "GIDERKDV16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "GIDERKDV20", Size = 50 });
            // HARCAMATURUKDV is the only KDV stem with the full 0 through 20 plus OZELMATRAH set,
            // matching the MAL stems rather than the other KDV groups.
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "HARCAMATURUKDV0", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "HARCAMATURUKDV5", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "HARCAMATURUKDV10", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "HARCAMATURUKDV16", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "HARCAMATURUKDV20", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "HARCAMATURUKDVOZELMATRAH", Size = 50 });
            // Five ALINANSENET columns with different endings, followed by a single VERILENSENET
            // column, close the VARCHAR2 section.
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "ALINANSENETPORTFOY", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "ALINANSENETBANKATAHSIL", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "ALINANSENETBANKATEMINAT", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "ALINANSENETBANKAKARSILIKSIZ", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "ALINANSENETBANKAKREDI", Size = 50 });
            table.Kolonlar.Add(new VtKolonVarChar2 { ColumnName = "VERILENSENET", Size = 50 });
            // The eight numeric columns from here on use precision 18, the same as FIRMAID, and
            // none sets NotNull. Each is held in a local typed as VtKolon. The foreign key for
            // that column must receive this exact object as TabloKolon. Inlining the constructor
            // into the Add call would leave no reference to pass later.
            VtKolon glrVergisiCariKartId = new VtKolonNumber { ColumnName = "GLRVERGISICARIKARTID", Precision = 18 };
            table.Kolonlar.Add(glrVergisiCariKartId);
            // Each of the three stems has one CARIKARTID column. GLRVERGISI has a single
            // GIDERKARTID1, while IHTSANDIGI and SSD each have GIDERKARTID1 and GIDERKARTID2.
            // Every one of these eight columns receives its own foreign key below.
            VtKolon glrVergisiGiderKartId1 = new VtKolonNumber { ColumnName = "GLRVERGISIGIDERKARTID1", Precision = 18 };
            table.Kolonlar.Add(glrVergisiGiderKartId1);
            VtKolon ihtSandigiCariKartId = new VtKolonNumber { ColumnName = "IHTSANDIGICARIKARTID", Precision = 18 };
            table.Kolonlar.Add(ihtSandigiCariKartId);
            VtKolon ihtSandigiGiderKartId1 = new VtKolonNumber { ColumnName = "IHTSANDIGIGIDERKARTID1", Precision = 18 };
            table.Kolonlar.Add(ihtSandigiGiderKartId1);
            VtKolon ihtSandigiGiderKartId2 = new VtKolonNumber { ColumnName = "IHTSANDIGIGIDERKARTID2", Precision = 18 };
            table.Kolonlar.Add(ihtSandigiGiderKartId2);
            // The SSD columns repeat the IHTSANDIGI layout exactly: one CARIKARTID and two
            // GIDERKARTID columns.
            VtKolon ssdCariKartId = new VtKolonNumber { ColumnName = "SSDCARIKARTID", Precision = 18 };
            table.Kolonlar.Add(ssdCariKartId);
            VtKolon ssdGiderKartId1 = new VtKolonNumber { ColumnName = "SSDGIDERKARTID1", Precision = 18 };
            table.Kolonlar.Add(ssdGiderKartId1);
            VtKolon ssdGiderKartId2 = new VtKolonNumber { ColumnName = "SSDGIDERKARTID2", Precision = 18 };
            table.Kolonlar.Add(ssdGiderKartId2);

            #endregion

            #region Kisitlamalar

            // IlkKayitKullaniciId and SonKayitKullaniciId are never set in this method, so these
            // two keys rest on VtTable itself creating those audit columns; the other eight keys
            // point at columns added above.
            table.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 1, TabloKolon = table.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            // Sira values run 1 through 10 in the order the keys are added, with no gaps. A key
            // added at the end would continue the sequence at 11.
            table.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 2, TabloKolon = table.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            // All ten keys point at an ID column. CARI_KART is the target of the three CARIKARTID
            // columns (Sira 3, 5, 8). FTR_GIDERKART is the target of the five GIDERKARTID columns
            // (Sira 4, 6, 7, 9, 10).
            table.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 3, TabloKolon = glrVergisiCariKartId, RefTablo = "CARI_KART", RefKolon = "ID" });
            table.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 4, TabloKolon = glrVergisiGiderKartId1, RefTablo = "FTR_GIDERKART", RefKolon = "ID" });
            table.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 5, TabloKolon = ihtSandigiCariKartId, RefTablo = "CARI_KART", RefKolon = "ID" });
            table.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 6, TabloKolon = ihtSandigiGiderKartId1, RefTablo = "FTR_GIDERKART", RefKolon = "ID" });
            table.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 7, TabloKolon = ihtSandigiGiderKartId2, RefTablo = "FTR_GIDERKART", RefKolon = "ID" });
            // Changing the type or precision of any of these eight columns affects both the column
            // and its key, because the same object is shared between Kolonlar and Kisitlamalar.
            table.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 8, TabloKolon = ssdCariKartId, RefTablo = "CARI_KART", RefKolon = "ID" });
            table.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 9, TabloKolon = ssdGiderKartId1, RefTablo = "FTR_GIDERKART", RefKolon = "ID" });
            table.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 10, TabloKolon = ssdGiderKartId2, RefTablo = "FTR_GIDERKART", RefKolon = "ID" });
            #endregion

            // The VtTable is returned as VtObje. The column and constraint objects are created
            // anew on every call, so a caller that edits the returned description does not affect
            // later calls.
            return table;
        }
        #endregion

    }
}
