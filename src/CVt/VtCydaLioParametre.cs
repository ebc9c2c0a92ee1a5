/*
 * Describes the CYDALIO_PARAMETRE table as an object graph that the LinaDestek Vt library
 * consumes, built fresh on every call to LinaVtObje. The method first creates six ID columns as
 * locals, then builds a VtTable with its FIRMAID key and its full column list, then attaches eight
 * foreign-key constraints. The locals are needed because each of those six column objects is used
 * twice: once in the column list and once as the source column of a constraint. The constraints
 * are added after the table object exists, since two of them point at VtTable's own
 * IlkKayitKullaniciId and SonKayitKullaniciId members.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Schema description for the CYDALIO_PARAMETRE table: one row per firm, keyed by FIRMAID,
    /// holding the firm-wide switches, limits, labels and default references that the sales,
    /// purchase, stock, order, instalment, cheque and bank screens read.
    /// </summary>
    public class VtCydaLioParametre : IVtObje
    {
        /// <summary>
        /// Keeps no state between calls: every call allocates new column, table and constraint
        /// objects and returns a separate graph, so a caller that changes the returned object does
        /// not affect later calls. The VtTable is returned through its VtObje type, which is what
        /// IVtObje asks for.
        /// </summary>
        public VtObje LinaVtObje()
        {
            // Held in a local instead of being written inline in Kolonlar because the same
            // instance is reused as TabloKolon of the constraint with Sira 3. The constraint
            // therefore refers to the exact object in the column list, not to a second object that
            // only shares the column name. No NotNull is set here, so under ordinary SQL
            // foreign-key rules a row may leave this ID empty and the constraint is not checked
            // for that row.
            VtKolon perakendeCariKartId = new VtKolonNumber { ColumnName = "PERAKENDECARIKARTID", Precision = 18 };
            // Built the same way as the column above and reused by the constraint with Sira 4.
            // Both this column and PERAKENDECARIKARTID point at CARI_KART.ID, and a foreign key
            // only checks that a value exists there. Nothing in this schema stops the two columns
            // from holding the same CARI_KART ID.
            VtKolon muhtelifCariKartId = new VtKolonNumber { ColumnName = "MUHTELIFCARIKARTID", Precision = 18 };
            // Starts the four cash-account references, one per currency suffix (TL, EUR, USD,
            // GBP). Each has its own column and its own constraint, Sira 5 to 8, so a firm can set
            // any subset of them. Like the other ID columns they use Precision 18, the same width
            // as FIRMAID.
            VtKolon ftrMahsupKasaTlId = new VtKolonNumber { ColumnName = "FTRMAHSUPKASATLID", Precision = 18 };
            // Paired with the constraint with Sira 6; added to Kolonlar right after the TL column.
            VtKolon ftrMahsupKasaEurId = new VtKolonNumber { ColumnName = "FTRMAHSUPKASAEURID", Precision = 18 };
            // Paired with the constraint with Sira 7.
            VtKolon ftrMahsupKasaUsdId = new VtKolonNumber { ColumnName = "FTRMAHSUPKASAUSDID", Precision = 18 };
            // Paired with the constraint with Sira 8, the last constraint in the list.
            VtKolon ftrMahsupKasaGbpId = new VtKolonNumber { ColumnName = "FTRMAHSUPKASAGBPID", Precision = 18 };

            // The key column is given through Id, separately from Kolonlar. Because it is marked
            // PK and NotNull, each FIRMAID value can appear in at most one row and can never be
            // empty. Kolonlar = { ... } is a C# collection initializer: it calls Add on the
            // collection VtTable already holds and does not assign a new one, so that collection
            // must exist once VtTable is constructed. The list mixes the six locals with columns
            // created inline; the inline ones are never referenced again and get no constraint.
            VtTable VT = new VtTable
            {
                ObjeAd = "CYDALIO_PARAMETRE",
                Id = new VtKolonNumber { ColumnName = "FIRMAID", Precision = 18, NotNull = true, PK = true },
                Kolonlar =
                 {
                     perakendeCariKartId,
                     muhtelifCariKartId,
                     new VtKolonNumber { ColumnName = "KDVTURU", Precision = 1 },
                     new VtKolonNumber { ColumnName = "SATISFATURATURU", Precision = 1 },
                     new VtKolonNumber { ColumnName = "ALISFATURATURU", Precision = 1 },
                     new VtKolonNumber { ColumnName = "SATIRISKEKSILTMELI", Precision = 1 },
                     new VtKolonNumber { ColumnName = "STOKDEPOMIKTARKONTROLYETKI", Precision = 1 },
                     new VtKolonNumber { ColumnName = "STOKALISFIYATYETKI", Precision = 1 },
                     new VtKolonNumber { ColumnName = "SIPARISDEPOMIKTARKONTROLYETKI", Precision = 1 },
                     new VtKolonNumber { ColumnName = "SIPFYTVARSADACARIOZELFYT", Precision = 1 },
                     new VtKolonNumber { ColumnName = "SIPFYTVARSADACARIOZELISK", Precision = 1 },
                     new VtKolonNumber { ColumnName = "SIPYUKLEMELISTESIONAYABAGLI", Precision = 1 },
                     new VtKolonNumber { ColumnName = "SIPACIKFATURATOLEREAY", Precision = 2 },
                     new VtKolonVarChar2 { ColumnName = "SIPARISYUKLEMEGRUBU1ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "SIPARISYUKLEMEGRUBU2ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "SIPARISYUKLEMEGRUBU3ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "SIPARISYUKLEMEGRUBU4ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "SIPARISYUKLEMEGRUBU5ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "SIPARISYUKLEMEGRUBU6ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "SIPARISYUKLEMEGRUBU7ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "SIPARISYUKLEMEGRUBU8ADI", Size = 30 },
                     new VtKolonNumber { ColumnName = "YURTICIYURTDISI", Precision = 1 },
                     new VtKolonNumber { ColumnName = "SERINOZORUNLU", Precision = 1 },
                     new VtKolonNumber { ColumnName = "SATISFATURASIPLASIYERZORUNLU", Precision = 1 },
                     new VtKolonNumber { ColumnName = "SATISPLASIYERMAKBUZZORUNLU", Precision = 1 },
                     new VtKolonNumber { ColumnName = "ALISPLASIYERMAKBUZZORUNLU", Precision = 1 },
                     new VtKolonNumber { ColumnName = "GIDERPLASIYERMAKBUZZORUNLU", Precision = 1 },
                     new VtKolonNumber { ColumnName = "DOVIZKURUCEKILSIN", Precision = 1 },
                     new VtKolonNumber { ColumnName = "EFEKTIFDOVIZKURUKULLAN", Precision = 1 },
                     new VtKolonNumber { ColumnName = "TAKSITLISATISADET", Precision = 3 },
                     new VtKolonNumber { ColumnName = "TAKSITLISATISKASA", Precision = 1 },
                     new VtKolonNumber { ColumnName = "TAKSITLISATISGECIKMEHESAPTIPI", Precision = 1 },
                     new VtKolonNumber { ColumnName = "TAKSITLISATISAYLIKGECIKMEORANI", Precision = 5, Scale =2 },
                     new VtKolonNumber { ColumnName = "TAKSITLISATISSONTAKSITFAZLAODM", Precision = 1 },
                     new VtKolonVarChar2 { ColumnName = "STOKKARTSATISFIYAT1ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "STOKKARTSATISFIYAT2ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "STOKKARTSATISFIYAT3ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "STOKKARTSATISFIYAT4ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "STOKKARTSATISFIYAT5ADI", Size = 30 },
                     new VtKolonNumber { ColumnName = "STOKFIYATSKALA", Precision = 1 },
                     new VtKolonNumber { ColumnName = "STOKMIKTARSKALA", Precision = 1 },
                     new VtKolonNumber { ColumnName = "STOKVARSAYILANSATISFIYATGRUBU", Precision = 2 },
                     new VtKolonNumber { ColumnName = "STOKVARSAYILANBARKODFIYATGRUBU", Precision = 2 },
                     new VtKolonNumber { ColumnName = "STOKREFERANSKODLU", Precision = 1 },
                     new VtKolonNumber { ColumnName = "STOKYETKILISUBEDEGORUNSUN", Precision = 1 },
                     new VtKolonNumber { ColumnName = "STOKKARTSUBEYOKSAUYARIVERSIN", Precision=1 },
                     new VtKolonNumber { ColumnName = "STOKKARTGRUPBASLIKYOKSAUYAR", Precision=1 },
                     new VtKolonNumber { ColumnName = "STOKKARTGRUPDETAYYOKSAUYAR", Precision=1 },
                     new VtKolonNumber { ColumnName = "FATURAKAPATMAGUNU", Precision=2 },
                     new VtKolonNumber { ColumnName = "ALISGIDERFATURANOZORUNLU", Precision=1 },
                     new VtKolonNumber { ColumnName = "ALISFATNOMUKERRERLIKKONTROL", Precision=1 },
                     new VtKolonNumber { ColumnName = "GIDERFATNOMUKERRERLIKKONTROL", Precision=1 },
                     new VtKolonNumber { ColumnName = "FATURABARKODLU", Precision=1 },
                     new VtKolonNumber { ColumnName = "FATURAREFERANSKODLU", Precision=1 },
                     new VtKolonNumber { ColumnName = "FATURANOOTOMATIK", Precision=1 },
                     new VtKolonNumber { ColumnName = "FATURANOKULLANICIBAZLI", Precision=1 },
                     new VtKolonNumber { ColumnName = "IRSFIYATYOKSAFATURADADAOLMASIN", Precision=1 },
                     new VtKolonNumber { ColumnName = "IRSFATURALASMAIRSDEPOSUKULLAN", Precision=1 },
                     new VtKolonNumber { ColumnName = "SIPFIYATYOKSAFATURADADAOLMASIN", Precision=1 },
                     new VtKolonNumber { ColumnName = "FATURAACIKLAMABELGENOGETIR", Precision=1 },
                     new VtKolonVarChar2 { ColumnName = "FATURAOZELKOD1ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "FATURAOZELKOD2ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "FATURAOZELKOD3ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "FATURAILAVETUTARADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "SATISFATURASIPARACINSI", Size = 10 },
                     new VtKolonVarChar2 { ColumnName = "SATISIRSALIYESIPARACINSI", Size = 10 },
                     new VtKolonVarChar2 { ColumnName = "ALINANSIPARISPARACINSI", Size = 10 },
                     new VtKolonNumber { ColumnName = "ALISFATURAPROJEZORUNLU", Precision=1 },
                     new VtKolonNumber { ColumnName = "ALISIRSPROJEZORUNLU", Precision=1 },
                     new VtKolonNumber { ColumnName = "ALISFATURAPLASIYERZORUNLU", Precision=1 },
                     new VtKolonNumber { ColumnName = "SATISFATURAPROJEZORUNLU", Precision=1 },
                     new VtKolonNumber { ColumnName = "GIDERFATURAPROJEZORUNLU", Precision=1 },
                     new VtKolonNumber { ColumnName = "TOPLUIRSTEKFATURAOZETDOKUM", Precision=1 },
                     new VtKolonNumber { ColumnName = "FATURAYETKILISUBEDEGORUNSUN", Precision=1 },
                     new VtKolonNumber { ColumnName = "KULLANICIFATURATARIHKISITLAMA", Precision=1 },
                     new VtKolonNumber { ColumnName = "FATURATARIHKISITLAMATIPI", Precision=1 },
                     new VtKolonNumber { ColumnName = "DOVIZLIFATURAYAZIILETUTARING", Precision=1 },
                     new VtKolonNumber { ColumnName = "SATISIADEFATURAONAYBEKLESIN", Precision=1 },
                     new VtKolonNumber { ColumnName = "BAGLANTISATISKULLANIR", Precision=1 },
                     new VtKolonNumber { ColumnName = "BAGLANTIALISKULLANIR", Precision=1 },
                     new VtKolonNumber { ColumnName = "KONSINYESATISKULLANIR", Precision=1 },
                     new VtKolonNumber { ColumnName = "FATURADAVARSAYILANCARIPCINSI", Precision=1 },
                     new VtKolonNumber { ColumnName = "FATURALISTELERIGUNLUK", Precision=1 },
                     new VtKolonVarChar2 { ColumnName = "PROJEDETAYOZELKOD1ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "PROJEDETAYOZELKOD2ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "PROJEDETAYOZELKOD3ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "PROJEDETAYOZELKOD4ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "PROJEDETAYOZELKOD5ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "PROJEDETAYOZELKOD6ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "FATURAENTEGRASYONSERI", Size = 5 },
                     new VtKolonVarChar2 { ColumnName = "IRSALIYEENTEGRASYONSERI", Size = 5 },
                     new VtKolonNumber { ColumnName = "IRSALIYEENTEGRASYONSTOKBIRIMID", Precision=18 },
                     new VtKolonNumber { ColumnName = "IRSALIYEENTUSTEYUVARLAMASTOKID", Precision=18 },
                     new VtKolonNumber { ColumnName = "SATISFYTALISFYTDANDUSUKSEUYAR", Precision=1 },
                     new VtKolonNumber { ColumnName = "BIRIMFIYATAMUDAHALEYETKIYETABI", Precision=1 },
                     new VtKolonNumber { ColumnName = "ALISBIRIMFIYATAMDHLYETKIYETABI", Precision=1 },
                     new VtKolonNumber { ColumnName = "ALISBIRIMFYTSTOKKARTAYAZILSIN", Precision=1 },
                     new VtKolonNumber { ColumnName = "FATURACARITHSMAKBUZNOKONTROL", Precision=1 },
                     new VtKolonNumber { ColumnName = "ALISFATHAREKETBORCCARISECILSIN", Precision=1 },
                     new VtKolonNumber { ColumnName = "ALISIRSALIYELISTEPROJEGOSTER", Precision=1 },
                     new VtKolonNumber { ColumnName = "ALISFATURALISTEPROJEGOSTER", Precision=1 },
                     new VtKolonNumber { ColumnName = "SATISIRSALIYELISTEPROJEGOSTER", Precision=1 },
                     new VtKolonNumber { ColumnName = "SATISFATURALISTEPROJEGOSTER", Precision=1 },
                     new VtKolonNumber { ColumnName = "GIDERFATURALISTEPROJEGOSTER", Precision=1 },
                     new VtKolonNumber { ColumnName = "ALISFATURAODEMEMAKNOKONTROL", Precision=1 },
                     new VtKolonNumber { ColumnName = "GIDERFATURAODEMEMAKNOKONTROL", Precision=1 },
                     new VtKolonNumber { ColumnName = "GIDERPUSODEMEMAKNOKONTROL", Precision=1 },
                     new VtKolonNumber { ColumnName = "SATISFATTAHSILATMAKNOKONTROL", Precision=1 },
                     new VtKolonNumber { ColumnName = "ALISFATTRHFISTARIHINEGELSIN", Precision=1 },
                     new VtKolonNumber { ColumnName = "GIDERFATTRHFISTARIHINEGELSIN", Precision=1 },
                     new VtKolonNumber { ColumnName = "GIDERPUSTRHFISTARIHINEGELSIN", Precision=1 },
                     new VtKolonNumber { ColumnName = "FTRTAHODEMEESLESTIRMEKONTROL", Precision=1 },
                     ftrMahsupKasaTlId,
                     ftrMahsupKasaEurId,
                     ftrMahsupKasaUsdId,
                     ftrMahsupKasaGbpId,
                     new VtKolonNumber { ColumnName = "CARIBORCDEKONTPROJEZORUNLU", Precision=1 },
                     new VtKolonNumber { ColumnName = "CARIALACAKDEKONTPROJEZORUNLU", Precision=1 },
                     new VtKolonNumber { ColumnName = "PERSONELMAASPROJEZORUNLU", Precision=1 },
                     new VtKolonNumber { ColumnName = "CARIYETKILISUBEDEGORUNSUN", Precision=1 },
                     new VtKolonNumber { ColumnName = "PASIFCARIHAREKETRAPGELMESIN", Precision=1 },
                     new VtKolonNumber { ColumnName = "CARIHAREKETRAPCEKISLEMBELGENO", Precision=1 },
                     new VtKolonNumber { ColumnName = "CARIKARTGRUPBASLIKUYARIVER", Precision=1 },
                     new VtKolonNumber { ColumnName = "CARIKARTGRUPDETAYUYARIVER", Precision=1 },
                     new VtKolonNumber { ColumnName = "CARITAHSILATFISPLASIYERZORUNLU", Precision=1 },
                     new VtKolonNumber { ColumnName = "CARIODEMEFISPLASIYERZORUNLU", Precision=1 },
                     new VtKolonNumber { ColumnName = "CARIKARTGRUPDETAYMUKERRERLIK", Precision=1 },
                     new VtKolonNumber { ColumnName = "PERCARIHRKGORMEKYETKIYETABI", Precision=1 },
                     new VtKolonNumber { ColumnName = "CARIDURUMRAPORUNDASUBESECIMI", Precision=1 },
                     new VtKolonVarChar2 { ColumnName = "PRKNDACIKLAMABUTON1ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "PRKNDACIKLAMABUTON2ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "PRKNDACIKLAMABUTON3ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "PRKNDACIKLAMABUTON4ADI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "PRKNDACIKLAMABUTON5ADI", Size = 30 },
                     new VtKolonNumber { ColumnName = "FCEKKESILMEGUNLUKLIMIT", Precision=18, Scale=2 },
                     new VtKolonNumber { ColumnName = "FCEKKESILMEHAFTALIKLIMIT", Precision=18, Scale=2 },
                     new VtKolonNumber { ColumnName = "FCEKKESILMEAYLIKLIMIT", Precision=18, Scale=2 },
                     new VtKolonNumber { ColumnName = "FCEKKESILMEGUNLUKEKLIMIT", Precision=18, Scale=2 },
                     new VtKolonNumber { ColumnName = "FCEKKESILMEHAFTALIKEKLIMIT", Precision=18, Scale=2 },
                     new VtKolonNumber { ColumnName = "FCEKKESILMEAYLIKEKLIMIT", Precision=18, Scale=2 },
                     new VtKolonNumber { ColumnName = "CEKKALANGUNUYARIKACGUNONCE", Precision=3 },
                     new VtKolonVarChar2 { ColumnName = "BANKAZIRAATAPIKULLANICI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "BANKAZIRAATAPISIFRE", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "BANKAISAPIKULLANICI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "BANKAISAPISIFRE", Size = 30 },
                     new VtKolonNumber { ColumnName = "BANKAISAPISORGUGECMISGUNSAYISI", Precision=3 },
                     new VtKolonVarChar2 { ColumnName = "BANKAHALKBANKAPIKULLANICI", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "BANKAHALKBANKAPISIFRE", Size = 30 },
                     new VtKolonVarChar2 { ColumnName = "BANKAGARANTIAPIKULLANICI", Size = 50 },
                     new VtKolonVarChar2 { ColumnName = "BANKAGARANTIAPISIFRE", Size = 40 },
                     new VtKolonVarChar2 { ColumnName = "BANKAGARANTIAPIREDIRECTURI", Size = 150 },
                     new VtKolonVarChar2 { ColumnName = "BANKAGARANTIAPICONSENTID", Size = 50 },
                     new VtKolonNumber { ColumnName = "BANKAGARANTIAPISORGUARALIGIGUN", Precision= 3 },
                     new VtKolonNumber { ColumnName = "BANKAGIDERKARTAKTARILDI", Precision=1},
                },
            };
            // Constraints are added only after the initializer has finished, because C# does not
            // let VT be read inside its own object initializer, and this constraint needs
            // VT.IlkKayitKullaniciId. That column is a VtTable member, not one of the Kolonlar
            // entries above. Sira numbers run 1 to 8 with no gaps or repeats, one per constraint,
            // in the order they are added.
            VT.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 1, TabloKolon = VT.IlkKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            // The second audit user column points at the same SERVISKULLANICI.ID target as the
            // first. The two are kept as separate constraints with their own Sira, so one row may
            // name different users in the two columns.
            VT.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 2, TabloKolon = VT.SonKayitKullaniciId, RefTablo = "SERVISKULLANICI", RefKolon = "ID" });
            // Uses the perakendeCariKartId local from above, so the constraint source is the same
            // column object placed in Kolonlar.
            VT.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 3, TabloKolon = perakendeCariKartId, RefTablo = "CARI_KART", RefKolon = "ID" });
            // Another CARI_KART.ID reference, reusing the muhtelifCariKartId local. It is the last
            // of the customer-card constraints before the cash-account ones.
            VT.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 4, TabloKolon = muhtelifCariKartId, RefTablo = "CARI_KART", RefKolon = "ID" });
            // Starts the four KASA_KART.ID constraints. Each takes the local of its currency
            // column, so any one cash-account ID is checked against KASA_KART independently of the
            // other three.
            VT.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 5, TabloKolon = ftrMahsupKasaTlId, RefTablo = "KASA_KART", RefKolon = "ID" });
            // EUR cash-account column checked against KASA_KART.ID.
            VT.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 6, TabloKolon = ftrMahsupKasaEurId, RefTablo = "KASA_KART", RefKolon = "ID" });
            // USD cash-account column checked against KASA_KART.ID.
            VT.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 7, TabloKolon = ftrMahsupKasaUsdId, RefTablo = "KASA_KART", RefKolon = "ID" });
            // GBP cash-account column checked against KASA_KART.ID, closing the constraint list at
            // Sira 8.
            VT.Kisitlamalar.Add(new VtKisitlamaForeignKey { Sira = 8, TabloKolon = ftrMahsupKasaGbpId, RefTablo = "KASA_KART", RefKolon = "ID" });
            // Returns the finished table with its key, columns and all eight constraints attached.
            // Nothing from this graph is kept after the return.
            return VT;
        }
    }
}
