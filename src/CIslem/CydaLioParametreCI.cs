/*
 * Loads and saves one company's CYDALIO_PARAMETRE row through VtIslem, looking it up by FIRMAID in
 * the database named by a kurum code. OkuId runs a SELECT and copies each column of the first
 * returned row into a new CydaLioParametreCL using the ObjeDonustur converters. As it copies each
 * value, it passes that value to SetDegisenler, in the order the lines read them. Kayit writes the
 * object back by deleting the company's row and then inserting one built from its properties. Both
 * statements run under one TransactionScope, and the scope is completed only after both succeed.
 * The class keeps no fields: all state travels in the CydaLioParametreCL instance and the kurum
 * code given to each call.
 */
using System.Data;
using System.Transactions;
using CydaLio.Lib.CLib;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS;
using GalvarexDestek.Lib.CIstek;
using Galvarex.Common;
using Oracle.DataAccess.Client;

namespace CydaLio.WS.CIslem
{
    /// <summary>
    /// Loads and saves the single CYDALIO_PARAMETRE row that holds one company's general settings.
    /// Saving replaces the whole row; it never updates columns one by one.
    /// </summary>
    public class CydaLioParametreCI
    {
        /// <summary>
        /// Returns a CydaLioParametreCL for pFirmaId from the database chosen by pKurumKodu. If no
        /// row matches, KayitVarmi is never set and every other property keeps whatever the
        /// CydaLioParametreCL constructor gave it. Callers should therefore test KayitVarmi, not
        /// FirmaId, to tell a loaded row from an empty result. Exceptions from
        /// VtIslem.ExecuteReader or from the converters are not caught here and reach the caller.
        /// </summary>
        public CydaLioParametreCL OkuId(long pFirmaId, string pKurumKodu)
        {
            // A new object is built on every call, so two reads never share state through the
            // returned instance.
            CydaLioParametreCL pCydaLioParametreCL = new CydaLioParametreCL();

            // The FIRMAID > 0 guard means a zero or negative pFirmaId matches nothing: OkuId(0,
            // ...) or OkuId(-3, ...) returns the empty object without KayitVarmi set. The id text
            // comes from SqlVtIslem.SqlKolonEkle, the same helper Kayit uses for its DELETE key,
            // so reading and deleting format the key the same way.
            string strSql = "SELECT * FROM CYDALIO_PARAMETRE WHERE FIRMAID > 0 AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId);

            // ExecuteReader returns the whole result as a DataTable, so all matching rows are
            // loaded before the row count test below.
            DataTable vtab = null;

            // The row count check below is the only not-found handling; vtab itself is used
            // directly without a null test.
            vtab = VtIslem.ExecuteReader(strSql, pKurumKodu);

            // Only Rows[0] is read. If several rows carried this FIRMAID, the others would be
            // ignored, and which one comes first depends on the database, since the SELECT has no
            // ORDER BY. Kayit deletes before inserting, which keeps one row per company when saves
            // go through it.
            if (vtab.Rows.Count > 0)
            {
                // KayitVarmi records that a stored row was found. Kayit never reads it, so it only
                // tells callers of OkuId whether the values came from the database.
                pCydaLioParametreCL.KayitVarmi = true;

               // lgData, liData and strData are reused as scratch holders for every long, int and
               // string column below. Each value is passed to SetDegisenler right after it is
               // assigned.
               long lgData;
                // FirmaId is taken from the row rather than copied from pFirmaId. Because the
                // WHERE clause matched on equality, the two are the same here.
                pCydaLioParametreCL.FirmaId =lgData= ObjeDonustur.GalvarexDbLong(vtab.Rows[0]["FIRMAID"]);pCydaLioParametreCL.SetDegisenler(lgData);
               // liData carries every int column from here on. It is reassigned just before each
               // SetDegisenler call, so at each call it holds the column that line just read.
               int liData;
                // Each line pairs one property with one column and converts by the property's
                // type: GalvarexDbInt for int settings, GalvarexDbLong for ids, GalvarexDbString
                // for text, GalvarexDbDecimal for limits and rates, and GalvarexDbDate for the two
                // dates. SetDegisenler receives the scratch variable, so the static type it sees
                // is that variable's type.
                pCydaLioParametreCL.KdvTuru = liData = ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["KDVTURU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.SatisFaturaTuru =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SATISFATURATURU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.AlisFaturaTuru =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["ALISFATURATURU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.SatirIskEksiltmeli =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SATIRISKEKSILTMELI"]);pCydaLioParametreCL.SetDegisenler(liData);
           
                pCydaLioParametreCL.StokDepoMiktarKontrolYetki =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["STOKDEPOMIKTARKONTROLYETKI"]);pCydaLioParametreCL.SetDegisenler(liData);
                // Column names do not always repeat the property name (STOKALISFIYATYETKI feeds a
                // much longer property name). The line itself is the only link between them.
                // Kayit's INSERT repeats the same column-to-property pairs, so renaming a column
                // means editing both methods.
                pCydaLioParametreCL.StokAlisFiyatiniAlisFaturasiYetkisiVarsaGorebilir = liData = ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["STOKALISFIYATYETKI"]); pCydaLioParametreCL.SetDegisenler(liData);
              
                // These StokKart columns appear here in a different position than in Kayit's
                // column list. The INSERT matches values to columns by name in its own lists, so
                // reordering lines here does not affect saving. It does change the order of
                // SetDegisenler calls.
                pCydaLioParametreCL.StokKartSubeYoksaUyariVersin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["STOKKARTSUBEYOKSAUYARIVERSIN"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.StokKartGrupBaslikYoksaUyariVersin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["STOKKARTGRUPBASLIKYOKSAUYAR"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.StokKartGrupDetayYoksaUyariVersin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["STOKKARTGRUPDETAYYOKSAUYAR"]);pCydaLioParametreCL.SetDegisenler(liData);
            
                pCydaLioParametreCL.SiparisDepoMiktarKontrolYetki = liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SIPARISDEPOMIKTARKONTROLYETKI"]); pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.SiparisteFiyatVarsadaCariOzelFiyatVarsaKullan =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SIPFYTVARSADACARIOZELFYT"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.SiparisteFiyatVarsadaCariOzelIskontoVarsaUygula =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SIPFYTVARSADACARIOZELISK"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.SiparisYuklemeListesiOnayaBagli =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SIPYUKLEMELISTESIONAYABAGLI"]);pCydaLioParametreCL.SetDegisenler(liData);
                // strData is declared at its first use, so it is in scope only for the string
                // columns from here down. The int and long scratch variables stay in use alongside
                // it.
                string strData;
                // The SIPARISYUKLEMEGRUBU1ADI to SIPARISYUKLEMEGRUBU8ADI columns are read in
                // numeric order and passed to SetDegisenler in that order. Reordering these lines
                // changes the sequence of values SetDegisenler receives.
                pCydaLioParametreCL.SiparisYuklemeGrubu1Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["SIPARISYUKLEMEGRUBU1ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.SiparisYuklemeGrubu2Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["SIPARISYUKLEMEGRUBU2ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.SiparisYuklemeGrubu3Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["SIPARISYUKLEMEGRUBU3ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.SiparisYuklemeGrubu4Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["SIPARISYUKLEMEGRUBU4ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.SiparisYuklemeGrubu5Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["SIPARISYUKLEMEGRUBU5ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.SiparisYuklemeGrubu6Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["SIPARISYUKLEMEGRUBU6ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.SiparisYuklemeGrubu7Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["SIPARISYUKLEMEGRUBU7ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.SiparisYuklemeGrubu8Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["SIPARISYUKLEMEGRUBU8ADI"]);pCydaLioParametreCL.SetDegisenler(strData);

                // This int is written back by Kayit with plain ToString, so the stored text is
                // just the digits of the value: 3 is written as 3.
                pCydaLioParametreCL.SiparisAcikFaturaTolereAy =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SIPACIKFATURATOLEREAY"]);pCydaLioParametreCL.SetDegisenler(liData);
                // Kayit writes string columns like this one through SqlKolonEkle rather than
                // ToString, because text has to become an SQL literal before it can sit in the
                // statement. The neighbouring int columns are already valid SQL as bare digits.
                pCydaLioParametreCL.AlinanSiparisParaCinsi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["ALINANSIPARISPARACINSI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.YurtIciYurtDisi =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["YURTICIYURTDISI"]);pCydaLioParametreCL.SetDegisenler(liData);
                // Here the assignment expression is passed directly. SetDegisenler gets the same
                // converted value as in the scratch-variable form, typed as the property's type.
                // Kayit writes these two ids as SQL null unless they are above zero, so a value of
                // 0 is never saved into these columns as 0.
                pCydaLioParametreCL.SetDegisenler(pCydaLioParametreCL.PerakendeCariKartId = ObjeDonustur.GalvarexDbLong(vtab.Rows[0]["PERAKENDECARIKARTID"]));
                pCydaLioParametreCL.SetDegisenler(pCydaLioParametreCL.MuhtelifCariKartId = ObjeDonustur.GalvarexDbLong(vtab.Rows[0]["MUHTELIFCARIKARTID"]));
               
                pCydaLioParametreCL.SeriNoZorunlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SERINOZORUNLU"]);pCydaLioParametreCL.SetDegisenler(liData);

                pCydaLioParametreCL.SatisPlasiyerMakbuzNoZorunlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SATISPLASIYERMAKBUZZORUNLU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.SatisFaturasiPlasiyerZorunlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SATISFATURASIPLASIYERZORUNLU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.SatisFaturasiParaCinsi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["SATISFATURASIPARACINSI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.SatisIrsaliyesiParaCinsi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["SATISIRSALIYESIPARACINSI"]);pCydaLioParametreCL.SetDegisenler(strData);
                
                // Same direct form as the two cari card ids, applied to int columns; the
                // property's int type is what reaches SetDegisenler.
                pCydaLioParametreCL.SetDegisenler(pCydaLioParametreCL.AlisPlasiyerMakbuzNoZorunlu = ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["ALISPLASIYERMAKBUZZORUNLU"]));
                pCydaLioParametreCL.SetDegisenler(pCydaLioParametreCL.GiderPlasiyerMakbuzNoZorunlu = ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["GIDERPLASIYERMAKBUZZORUNLU"]));
                
                pCydaLioParametreCL.SetDegisenler(pCydaLioParametreCL.DovizKuruCekilsin = ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["DOVIZKURUCEKILSIN"]));
                pCydaLioParametreCL.SetDegisenler(pCydaLioParametreCL.EfektifDovizKuruKullan = ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["EFEKTIFDOVIZKURUKULLAN"]));

                // TaksitliSatisAdet and TaksitliSatisKasa are plain ints, not ids, so Kayit writes
                // them as digits without the above-zero null rule: a 0 is stored as 0.
                pCydaLioParametreCL.TaksitliSatisAdet =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["TAKSITLISATISADET"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.TaksitliSatisKasa =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["TAKSITLISATISKASA"]);pCydaLioParametreCL.SetDegisenler(liData);

                // The five price name columns are strings numbered 1 to 5. Kayit writes each
                // through SqlKolonEkle, paired by position with STOKKARTSATISFIYAT1ADI to
                // STOKKARTSATISFIYAT5ADI in its column list.
                pCydaLioParametreCL.StokKartSatisFiyat1Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["STOKKARTSATISFIYAT1ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.StokKartSatisFiyat2Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["STOKKARTSATISFIYAT2ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.StokKartSatisFiyat3Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["STOKKARTSATISFIYAT3ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.StokKartSatisFiyat4Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["STOKKARTSATISFIYAT4ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.StokKartSatisFiyat5Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["STOKKARTSATISFIYAT5ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
               
                // From this column on, Kayit writes int settings through SqlKolonEkle instead of
                // ToString. The read side is the same GalvarexDbInt call as for the earlier ints.
                pCydaLioParametreCL.StokVarsayilanSatisFiyatGrubu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["STOKVARSAYILANSATISFIYATGRUBU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.StokVarsayilanBarkodFiyatGrubu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["STOKVARSAYILANBARKODFIYATGRUBU"]);pCydaLioParametreCL.SetDegisenler(liData);
               
                pCydaLioParametreCL.StokFiyatSkala =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["STOKFIYATSKALA"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.StokMiktarSkala =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["STOKMIKTARSKALA"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.StokReferansKodlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["STOKREFERANSKODLU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.StokYetkiliSubedeGorunsun =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["STOKYETKILISUBEDEGORUNSUN"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.FaturaKapatmaGunu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["FATURAKAPATMAGUNU"]);pCydaLioParametreCL.SetDegisenler(liData);
                // The four FaturaMahsupKasa ids follow the same rule as the two cari card ids:
                // Kayit writes each one as SQL null unless its value is above zero. For example,
                // FaturaMahsupKasaEURId = 0 saves null and 15 saves 15. Each currency is handled
                // independently.
                pCydaLioParametreCL.FaturaMahsupKasaTLId =lgData= ObjeDonustur.GalvarexDbLong(vtab.Rows[0]["FTRMAHSUPKASATLID"]);pCydaLioParametreCL.SetDegisenler(lgData);
                pCydaLioParametreCL.FaturaMahsupKasaEURId =lgData= ObjeDonustur.GalvarexDbLong(vtab.Rows[0]["FTRMAHSUPKASAEURID"]);pCydaLioParametreCL.SetDegisenler(lgData);
                pCydaLioParametreCL.FaturaMahsupKasaUSDId =lgData= ObjeDonustur.GalvarexDbLong(vtab.Rows[0]["FTRMAHSUPKASAUSDID"]);pCydaLioParametreCL.SetDegisenler(lgData);
                pCydaLioParametreCL.FaturaMahsupKasaGBPId =lgData= ObjeDonustur.GalvarexDbLong(vtab.Rows[0]["FTRMAHSUPKASAGBPID"]);pCydaLioParametreCL.SetDegisenler(lgData);
               
                pCydaLioParametreCL.FaturaBarkodlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["FATURABARKODLU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.FaturaReferansKodlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["FATURAREFERANSKODLU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.TopluIrsaliyeTekFaturaOzetDokum =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["TOPLUIRSTEKFATURAOZETDOKUM"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.FaturaAciklamaBelgeNoGetir =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["FATURAACIKLAMABELGENOGETIR"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.FaturaNoOtomatik =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["FATURANOOTOMATIK"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.DovizliFaturaYaziIleTutarIngilizce =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["DOVIZLIFATURAYAZIILETUTARING"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.SatisIadeFaturalariOnayBeklesin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SATISIADEFATURAONAYBEKLESIN"]);pCydaLioParametreCL.SetDegisenler(liData);
               
                // SiparisFaturalamaKullaniciBazli is filled from FATURANOKULLANICIBAZLI, and Kayit
                // writes the same property back to that column. The pair stays consistent only if
                // both methods are edited together.
                pCydaLioParametreCL.SiparisFaturalamaKullaniciBazli =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["FATURANOKULLANICIBAZLI"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.IrsaliyedeFiyatYoksaFaturadadaOlmasin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["IRSFIYATYOKSAFATURADADAOLMASIN"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.IrsaliyeFaturalasirkenIrsaliyeDeposuKullanilsin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["IRSFATURALASMAIRSDEPOSUKULLAN"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.SiparisteFiyatYoksaFaturadadaOlmasin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SIPFIYATYOKSAFATURADADAOLMASIN"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.AlisGiderFaturaNoZorunlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["ALISGIDERFATURANOZORUNLU"]);pCydaLioParametreCL.SetDegisenler(liData);
                // This value is read in the middle of the list, but Kayit places
                // SATISFATTAHSILATMAKNOKONTROL last in its INSERT. Read order and insert order are
                // independent; only the column-to-property pairing has to match.
                pCydaLioParametreCL.SatisFatTahsilatMakbuzNoKontrol =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SATISFATTAHSILATMAKNOKONTROL"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.AlisFatNoMukerrerlikKontrol =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["ALISFATNOMUKERRERLIKKONTROL"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.GiderFatNoMukerrerlikKontrol =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["GIDERFATNOMUKERRERLIKKONTROL"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.FaturaOzelKod1Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["FATURAOZELKOD1ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.FaturaOzelKod2Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["FATURAOZELKOD2ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.FaturaOzelKod3Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["FATURAOZELKOD3ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.ProjeDetayOzelKod1Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["PROJEDETAYOZELKOD1ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.ProjeDetayOzelKod2Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["PROJEDETAYOZELKOD2ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.ProjeDetayOzelKod3Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["PROJEDETAYOZELKOD3ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.ProjeDetayOzelKod4Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["PROJEDETAYOZELKOD4ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.ProjeDetayOzelKod5Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["PROJEDETAYOZELKOD5ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.ProjeDetayOzelKod6Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["PROJEDETAYOZELKOD6ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.FaturaEntegrasyonSeri =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["FATURAENTEGRASYONSERI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.IrsaliyeEntegrasyonSeri =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["IRSALIYEENTEGRASYONSERI"]);pCydaLioParametreCL.SetDegisenler(strData);
                // These two long ids are not given the above-zero null rule in Kayit. They go
                // straight through SqlKolonEkle, so a 0 is written however that helper renders 0,
                // not as the keyword null.
                pCydaLioParametreCL.IrsaliyeEntegrasyonStokBirimId =lgData= ObjeDonustur.GalvarexDbLong(vtab.Rows[0]["IRSALIYEENTEGRASYONSTOKBIRIMID"]);pCydaLioParametreCL.SetDegisenler(lgData);
                pCydaLioParametreCL.IrsaliyeEntegrasyonUsteYuvarlamaStokId =lgData= ObjeDonustur.GalvarexDbLong(vtab.Rows[0]["IRSALIYEENTUSTEYUVARLAMASTOKID"]);pCydaLioParametreCL.SetDegisenler(lgData);
                pCydaLioParametreCL.SatisFiyatiAlisFiyatindanDusukseUyar =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SATISFYTALISFYTDANDUSUKSEUYAR"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.FaturaIlaveTutarAdi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["FATURAILAVETUTARADI"]);pCydaLioParametreCL.SetDegisenler(strData);
              
                pCydaLioParametreCL.FaturaYetkiliSubedeGorunsun =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["FATURAYETKILISUBEDEGORUNSUN"]);pCydaLioParametreCL.SetDegisenler(liData);
                // KullaniciFaturaTarihKisitlamasiVar and KullaniciFaturaTarihKisitlamaTipi are
                // separate int columns read independently. Nothing here ties the type to the first
                // flag, so a type value is returned even when the flag is zero.
                pCydaLioParametreCL.KullaniciFaturaTarihKisitlamasiVar =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["KULLANICIFATURATARIHKISITLAMA"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.KullaniciFaturaTarihKisitlamaTipi =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["FATURATARIHKISITLAMATIPI"]);pCydaLioParametreCL.SetDegisenler(liData);

                pCydaLioParametreCL.AlisFaturaProjeZorunlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["ALISFATURAPROJEZORUNLU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.AlisIrsProjeZorunlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["ALISIRSPROJEZORUNLU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.AlisFaturaPlasiyerZorunlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["ALISFATURAPLASIYERZORUNLU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.SatisFaturaProjeZorunlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SATISFATURAPROJEZORUNLU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.GiderFaturaProjeZorunlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["GIDERFATURAPROJEZORUNLU"]);pCydaLioParametreCL.SetDegisenler(liData);
              
                pCydaLioParametreCL.BaglantiliSatisKullanir =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["BAGLANTISATISKULLANIR"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.BaglantiliAlisKullanir =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["BAGLANTIALISKULLANIR"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.KonsinyeSatisKullanir =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["KONSINYESATISKULLANIR"]);pCydaLioParametreCL.SetDegisenler(liData);
           
                pCydaLioParametreCL.FaturadaVarsayilanCariParaCinsiGelsin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["FATURADAVARSAYILANCARIPCINSI"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.FaturaListeleriGunlukGelsin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["FATURALISTELERIGUNLUK"]);pCydaLioParametreCL.SetDegisenler(liData);

                pCydaLioParametreCL.SatisFaturasiBirimFiyataMudahaleYetkiyeTabi =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["BIRIMFIYATAMUDAHALEYETKIYETABI"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.AlisFaturasiBirimFiyataMudahaleYetkiyeTabi =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["ALISBIRIMFIYATAMDHLYETKIYETABI"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.AlisBirimFiyatStokKartAlisFiyatinaYazilsin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["ALISBIRIMFYTSTOKKARTAYAZILSIN"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.FaturaCariTahsilatMakbuzNoKontrol =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["FATURACARITHSMAKBUZNOKONTROL"]);pCydaLioParametreCL.SetDegisenler(liData);
               
                pCydaLioParametreCL.AlisFaturasiKaydedilirkenHareketSatirindaBorcCariSecilsin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["ALISFATHAREKETBORCCARISECILSIN"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.AlisIrsaliyeListeProjeGoster =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["ALISIRSALIYELISTEPROJEGOSTER"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.AlisFaturaListeProjeGoster =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["ALISFATURALISTEPROJEGOSTER"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.SatisIrsaliyeListeProjeGoster =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SATISIRSALIYELISTEPROJEGOSTER"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.SatisFaturaListeProjeGoster =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["SATISFATURALISTEPROJEGOSTER"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.GiderFaturaListeProjeGoster =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["GIDERFATURALISTEPROJEGOSTER"]);pCydaLioParametreCL.SetDegisenler(liData);

                pCydaLioParametreCL.AlisFaturaOdemeMakbuzNoKontrol =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["ALISFATURAODEMEMAKNOKONTROL"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.GiderFaturaOdemeMakbuzNoKontrol =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["GIDERFATURAODEMEMAKNOKONTROL"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.GiderPusulasiOdemeMakbuzNoKontrol =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["GIDERPUSODEMEMAKNOKONTROL"]);pCydaLioParametreCL.SetDegisenler(liData);

                pCydaLioParametreCL.AlisFaturaTarihiFisTarihineOtomatikGelsin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["ALISFATTRHFISTARIHINEGELSIN"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.GiderFaturaTarihiFisTarihineOtomatikGelsin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["GIDERFATTRHFISTARIHINEGELSIN"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.GiderPusulaTarihiFisTarihineOtomatikGelsin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["GIDERPUSTRHFISTARIHINEGELSIN"]);pCydaLioParametreCL.SetDegisenler(liData);
               
                pCydaLioParametreCL.CariBorcDekontProjeZorunlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["CARIBORCDEKONTPROJEZORUNLU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.CariAlacakDekontProjeZorunlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["CARIALACAKDEKONTPROJEZORUNLU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.CariYetkiliSubedeGorunsun =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["CARIYETKILISUBEDEGORUNSUN"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.PasifCarilerCariHareketRaporunaGelmesin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["PASIFCARIHAREKETRAPGELMESIN"]);pCydaLioParametreCL.SetDegisenler(liData);
                // CARIHAREKETRAPCEKISLEMBELGENO follows CARIDURUMRAPORUNDASUBESECIMI in Kayit's
                // column list but comes earlier here. As with the other settings, only the name
                // pairing on each side matters.
                pCydaLioParametreCL.CariHareketRaporuCekIslemBelgeNoOkumaYeri =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["CARIHAREKETRAPCEKISLEMBELGENO"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.CariKartGrupBaslikYoksaUyariVer =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["CARIKARTGRUPBASLIKUYARIVER"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.CariKartGrupDetayYoksaUyariVer =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["CARIKARTGRUPDETAYUYARIVER"]);pCydaLioParametreCL.SetDegisenler(liData);

                pCydaLioParametreCL.PersonelMaasProjeZorunlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["PERSONELMAASPROJEZORUNLU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.CariTahsilatFisiPlasiyerZorunlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["CARITAHSILATFISPLASIYERZORUNLU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.CariOdemeFisiPlasiyerZorunlu =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["CARIODEMEFISPLASIYERZORUNLU"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.CariKartGrupDetayMukerrerlikKontroluYap =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["CARIKARTGRUPDETAYMUKERRERLIK"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.PersonelCariHareketGormekYetkiyeTabi =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["PERCARIHRKGORMEKYETKIYETABI"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.CariDurumRaporundaSubeSecimiYapilabilsin =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["CARIDURUMRAPORUNDASUBESECIMI"]);pCydaLioParametreCL.SetDegisenler(liData);
                
                // The five PRKNDACIKLAMABUTON name columns are strings numbered 1 to 5. Each is
                // written back through SqlKolonEkle in the same numeric order.
                pCydaLioParametreCL.PerakendeAciklamaButon1Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["PRKNDACIKLAMABUTON1ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.PerakendeAciklamaButon2Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["PRKNDACIKLAMABUTON2ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.PerakendeAciklamaButon3Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["PRKNDACIKLAMABUTON3ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.PerakendeAciklamaButon4Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["PRKNDACIKLAMABUTON4ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.PerakendeAciklamaButon5Adi =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["PRKNDACIKLAMABUTON5ADI"]);pCydaLioParametreCL.SetDegisenler(strData);
                
                // The FCekKesilme limit columns and TaksitliSatisAylikGecikmeOrani are the only
                // decimal settings. They are read with GalvarexDbDecimal and written by Kayit
                // through SqlKolonEkle, which decides their SQL number text.
                pCydaLioParametreCL.SetDegisenler(pCydaLioParametreCL.FCekKesilmeGunlukLimit = ObjeDonustur.GalvarexDbDecimal(vtab.Rows[0]["FCEKKESILMEGUNLUKLIMIT"]));
                pCydaLioParametreCL.SetDegisenler(pCydaLioParametreCL.FCekKesilmeHaftalikLimit = ObjeDonustur.GalvarexDbDecimal(vtab.Rows[0]["FCEKKESILMEHAFTALIKLIMIT"]));
                pCydaLioParametreCL.SetDegisenler(pCydaLioParametreCL.FCekKesilmeAylikLimit = ObjeDonustur.GalvarexDbDecimal(vtab.Rows[0]["FCEKKESILMEAYLIKLIMIT"]));
                pCydaLioParametreCL.SetDegisenler(pCydaLioParametreCL.FCekKesilmeGunlukEkLimit = ObjeDonustur.GalvarexDbDecimal(vtab.Rows[0]["FCEKKESILMEGUNLUKEKLIMIT"]));
                pCydaLioParametreCL.SetDegisenler(pCydaLioParametreCL.FCekKesilmeHaftalikEkLimit = ObjeDonustur.GalvarexDbDecimal(vtab.Rows[0]["FCEKKESILMEHAFTALIKEKLIMIT"]));
                pCydaLioParametreCL.SetDegisenler(pCydaLioParametreCL.FCekKesilmeAylikEkLimit = ObjeDonustur.GalvarexDbDecimal(vtab.Rows[0]["FCEKKESILMEAYLIKEKLIMIT"]));

                pCydaLioParametreCL.CekKalanGunUyariKacGunOnce =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["CEKKALANGUNUYARIKACGUNONCE"]);pCydaLioParametreCL.SetDegisenler(liData);
                                
                // TaksitliSatisGecikmeHesapTipi is an int read on its own, and the decimal rate
                // follows it. The two are independent columns, and nothing here checks one against
                // the other.
                pCydaLioParametreCL.TaksitliSatisGecikmeHesapTipi =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["TAKSITLISATISGECIKMEHESAPTIPI"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.SetDegisenler(pCydaLioParametreCL.TaksitliSatisAylikGecikmeOrani = ObjeDonustur.GalvarexDbDecimal(vtab.Rows[0]["TAKSITLISATISAYLIKGECIKMEORANI"]));
                pCydaLioParametreCL.TaksitliSatisSonTaksitteFazlaOdemeAlinabilir =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["TAKSITLISATISSONTAKSITFAZLAODM"]);pCydaLioParametreCL.SetDegisenler(liData);

                // The bank API columns are copied as stored strings. The two day-count columns
                // among them are ints and are read into liData. Nothing here validates or
                // transforms these values, and Kayit writes them back through SqlKolonEkle.
                pCydaLioParametreCL.BankaZiraatApiKullanici =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["BANKAZIRAATAPIKULLANICI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.BankaZiraatApiSifre =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["BANKAZIRAATAPISIFRE"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.BankaIsApiKullanici =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["BANKAISAPIKULLANICI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.BankaIsApiSifre =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["BANKAISAPISIFRE"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.BankaIsApiSorguGecmisGunSayisi =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["BANKAISAPISORGUGECMISGUNSAYISI"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.BankaHalkbankApiKullanici =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["BANKAHALKBANKAPIKULLANICI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.BankaHalkbankApiSifre =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["BANKAHALKBANKAPISIFRE"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.BankaGarantiApiKullanici =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["BANKAGARANTIAPIKULLANICI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.BankaGarantiApiSifre =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["BANKAGARANTIAPISIFRE"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.BankaGarantiApiRedirectUri =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["BANKAGARANTIAPIREDIRECTURI"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.BankaGarantiApiConsentId =strData= ObjeDonustur.GalvarexDbString(vtab.Rows[0]["BANKAGARANTIAPICONSENTID"]);pCydaLioParametreCL.SetDegisenler(strData);
                pCydaLioParametreCL.BankaGarantiApiSorguAraligiGun =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["BANKAGARANTIAPISORGUARALIGIGUN"]);pCydaLioParametreCL.SetDegisenler(liData);
                
                pCydaLioParametreCL.FtrTahOdemeEslestirmeKontrol =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["FTRTAHODEMEESLESTIRMEKONTROL"]);pCydaLioParametreCL.SetDegisenler(liData);
                pCydaLioParametreCL.BankaGiderKartAktarildi =liData= ObjeDonustur.GalvarexDbInt(vtab.Rows[0]["BANKAGIDERKARTAKTARILDI"]);pCydaLioParametreCL.SetDegisenler(liData);

                // The ILKKAYIT, SONKAYIT and LINKID columns are read here but do not appear in
                // Kayit's INSERT column list. After a save, the new row holds whatever the table
                // supplies for these columns, not the values read back here.
                pCydaLioParametreCL.IlkKayitKullaniciId =lgData= ObjeDonustur.GalvarexDbLong(vtab.Rows[0]["ILKKAYITKULLANICIID"]);pCydaLioParametreCL.SetDegisenler(lgData);
                pCydaLioParametreCL.SonKayitKullaniciId =lgData= ObjeDonustur.GalvarexDbLong(vtab.Rows[0]["SONKAYITKULLANICIID"]);pCydaLioParametreCL.SetDegisenler(lgData);
                // The two dates use GalvarexDbDate and are passed through the direct assignment
                // form, so SetDegisenler sees the property's date type.
                pCydaLioParametreCL.SetDegisenler(pCydaLioParametreCL.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(vtab.Rows[0]["ILKKAYITTARIHI"]));
                pCydaLioParametreCL.SetDegisenler(pCydaLioParametreCL.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(vtab.Rows[0]["SONKAYITTARIHI"]));
                // LinkId is the last column copied and the last value handed to SetDegisenler.
                pCydaLioParametreCL.LinkId =lgData= ObjeDonustur.GalvarexDbLong(vtab.Rows[0]["LINKID"]);pCydaLioParametreCL.SetDegisenler(lgData);
            }

            // This return is reached whether a row was found or not; only KayitVarmi tells the two
            // cases apart.
            return pCydaLioParametreCL;
         
        }

        /// <summary>
        /// Replaces the CYDALIO_PARAMETRE row for pIslem.FirmaId in the database named by
        /// paramIstek.KurumKod. It returns pIslem.FirmaId when the save completes and 0 when either
        /// statement throws an OracleException. When FirmaId is not above zero, it returns FirmaId
        /// unchanged without touching the database. For example, a saved FirmaId 7 returns 7, while
        /// FirmaId -1 returns -1 with nothing written.
        /// </summary>
        public long Kayit(CydaLioParametreCL pIslem, ServisIstek paramIstek)
        {
            // Only KurumKod is taken from paramIstek; it selects the database for both the DELETE
            // and the INSERT.
            string kurumKod = paramIstek.KurumKod;

            // Ids of zero or below skip the whole save, including the TransactionScope, so no SQL
            // is run and no transaction is opened.
            if (pIslem.FirmaId > 0)
            {
                using TransactionScope pScope = new TransactionScope();

                // These six ids start as the string "null" and are replaced by the numeric id only
                // when it is above zero. ToString inside the INSERT turns whichever object remains
                // into the SQL keyword null or the id's digits. For example, PerakendeCariKartId 0
                // puts null in the statement, while 1234 puts 1234. The TransactionScope declared
                // just above is the ambient transaction for both statements and is disposed when
                // this block ends.
                object perakendeCariKartId = "null";
                object muhtelifCariKartId = "null";
                object faturaMahsupKasaTLId = "null";
                object faturaMahsupKasaEURId = "null";
                object faturaMahsupKasaUSDId = "null";
                object faturaMahsupKasaGBPId = "null";

                // The test is strictly above zero, so a negative id is stored as null, just like
                // zero.
                if (pIslem.PerakendeCariKartId > 0)
                {
                    perakendeCariKartId = pIslem.PerakendeCariKartId;
                }
                if (pIslem.MuhtelifCariKartId > 0)
                {
                    muhtelifCariKartId = pIslem.MuhtelifCariKartId;
                }
                // The four kasa ids are tested separately, so one currency's id can be stored
                // while the others stay null.
                if (pIslem.FaturaMahsupKasaTLId > 0)
                {
                    faturaMahsupKasaTLId = pIslem.FaturaMahsupKasaTLId;
                }
                if (pIslem.FaturaMahsupKasaEURId > 0)
                {
                    faturaMahsupKasaEURId = pIslem.FaturaMahsupKasaEURId;
                }
                if (pIslem.FaturaMahsupKasaUSDId > 0)
                {
                    faturaMahsupKasaUSDId = pIslem.FaturaMahsupKasaUSDId;
                }
                if (pIslem.FaturaMahsupKasaGBPId > 0)
                {
                    faturaMahsupKasaGBPId = pIslem.FaturaMahsupKasaGBPId;
                }

                try
                {
                    // The DELETE runs first so the INSERT can add the row fresh instead of
                    // updating columns. It removes every row with this FIRMAID, so any duplicates
                    // are cleared as well. The scope is completed only after the insert succeeds,
                    // so if VtIslem's connection enlists in the ambient transaction, this delete
                    // is committed only together with the insert.
                    VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_PARAMETRE WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pIslem.FirmaId), kurumKod);
                }
                catch (OracleException)
                {
                    // Disposing the scope without Complete aborts the ambient transaction, and
                    // returning 0 reports the failure. Only OracleException is caught; any other
                    // exception leaves the method, and the using declaration then disposes the
                    // scope, also without completing it.
                    pScope.Dispose();
                    return 0;
                }

                // The insert has its own try, but it fails the same way as the delete: both paths
                // return 0, so callers see one failure result.
                try
                {
                    // The column list and the VALUES list are matched by position. Adding,
                    // removing or moving a column means making the same edit at the same spot in
                    // both lists; the VALUES order follows the column list, not the read order in
                    // OkuId. The first int settings use plain ToString, while later ints, all
                    // strings and all decimals use SqlVtIslem.SqlKolonEkle. The six ids prepared
                    // above appear as their ToString text.
                    VtIslem.ExecuteNonQuery($@"INSERT INTO CYDALIO_PARAMETRE (FIRMAID,
                                                                  KDVTURU,
                                                                  SATISFATURATURU,
                                                                  ALISFATURATURU,
                                                                  SATIRISKEKSILTMELI,
                                                                  STOKDEPOMIKTARKONTROLYETKI,
                                                                  STOKALISFIYATYETKI,                                                                 
                                                                  SIPARISDEPOMIKTARKONTROLYETKI,
                                                                  SIPFYTVARSADACARIOZELFYT,
                                                                  SIPFYTVARSADACARIOZELISK,
                                                                  SIPYUKLEMELISTESIONAYABAGLI,
                                                                  SIPACIKFATURATOLEREAY,
                                                                  ALINANSIPARISPARACINSI,
                                                                  SIPARISYUKLEMEGRUBU1ADI,
                                                                  SIPARISYUKLEMEGRUBU2ADI,
                                                                  SIPARISYUKLEMEGRUBU3ADI,
                                                                  SIPARISYUKLEMEGRUBU4ADI,
                                                                  SIPARISYUKLEMEGRUBU5ADI,
                                                                  SIPARISYUKLEMEGRUBU6ADI,
                                                                  SIPARISYUKLEMEGRUBU7ADI,
                                                                  SIPARISYUKLEMEGRUBU8ADI,
                                                                  YURTICIYURTDISI,
                                                                  PERAKENDECARIKARTID,
                                                                  MUHTELIFCARIKARTID,
                                                                  SERINOZORUNLU,
                                                                  SATISPLASIYERMAKBUZZORUNLU,
                                                                  SATISFATURASIPLASIYERZORUNLU,
                                                                  SATISFATURASIPARACINSI,
                                                                  SATISIRSALIYESIPARACINSI,
                                                                  ALISPLASIYERMAKBUZZORUNLU,
                                                                  GIDERPLASIYERMAKBUZZORUNLU,
                                                                  DOVIZKURUCEKILSIN,
                                                                  EFEKTIFDOVIZKURUKULLAN,
                                                                  TAKSITLISATISADET,
                                                                  TAKSITLISATISKASA,
                                                                  STOKKARTSATISFIYAT1ADI,
                                                                  STOKKARTSATISFIYAT2ADI,
                                                                  STOKKARTSATISFIYAT3ADI,
                                                                  STOKKARTSATISFIYAT4ADI,
                                                                  STOKKARTSATISFIYAT5ADI,
                                                                  STOKVARSAYILANSATISFIYATGRUBU,
                                                                  STOKVARSAYILANBARKODFIYATGRUBU,
                                                                  STOKFIYATSKALA,
                                                                  STOKMIKTARSKALA,
                                                                  STOKREFERANSKODLU,
                                                                  STOKYETKILISUBEDEGORUNSUN,
                                                                  STOKKARTSUBEYOKSAUYARIVERSIN,
                                                                  STOKKARTGRUPBASLIKYOKSAUYAR,
                                                                  STOKKARTGRUPDETAYYOKSAUYAR,
                                                                  FATURAKAPATMAGUNU,
                                                                  FATURAOZELKOD1ADI,
                                                                  FATURAOZELKOD2ADI,
                                                                  FATURAOZELKOD3ADI,
                                                                  PROJEDETAYOZELKOD1ADI,
                                                                  PROJEDETAYOZELKOD2ADI,
                                                                  PROJEDETAYOZELKOD3ADI,
                                                                  PROJEDETAYOZELKOD4ADI,
                                                                  PROJEDETAYOZELKOD5ADI,
                                                                  PROJEDETAYOZELKOD6ADI,
                                                                  FATURAENTEGRASYONSERI,
                                                                  IRSALIYEENTEGRASYONSERI,
                                                                  IRSALIYEENTEGRASYONSTOKBIRIMID,
                                                                  IRSALIYEENTUSTEYUVARLAMASTOKID,
                                                                  SATISFYTALISFYTDANDUSUKSEUYAR,
                                                                  FATURAILAVETUTARADI,
                                                                  FTRMAHSUPKASATLID,
                                                                  FTRMAHSUPKASAEURID,
                                                                  FTRMAHSUPKASAUSDID,
                                                                  FTRMAHSUPKASAGBPID,
                                                                  FATURABARKODLU,
                                                                  FATURAREFERANSKODLU,
                                                                  TOPLUIRSTEKFATURAOZETDOKUM,
                                                                  FATURAACIKLAMABELGENOGETIR,
                                                                  FATURANOOTOMATIK,
                                                                  DOVIZLIFATURAYAZIILETUTARING,
                                                                  SATISIADEFATURAONAYBEKLESIN,
                                                                  ALISGIDERFATURANOZORUNLU,
                                                                  ALISFATNOMUKERRERLIKKONTROL,
                                                                  GIDERFATNOMUKERRERLIKKONTROL,
                                                                  FATURANOKULLANICIBAZLI,
                                                                  IRSFIYATYOKSAFATURADADAOLMASIN,
                                                                  IRSFATURALASMAIRSDEPOSUKULLAN,
                                                                  SIPFIYATYOKSAFATURADADAOLMASIN,
                                                                  FATURAYETKILISUBEDEGORUNSUN,
                                                                  KULLANICIFATURATARIHKISITLAMA,
                                                                  FATURATARIHKISITLAMATIPI,
                                                                  ALISFATURAPROJEZORUNLU,
                                                                  ALISIRSPROJEZORUNLU,
                                                                  ALISFATURAPLASIYERZORUNLU,
                                                                  SATISFATURAPROJEZORUNLU,
                                                                  GIDERFATURAPROJEZORUNLU,
                                                                  BAGLANTISATISKULLANIR,
                                                                  BAGLANTIALISKULLANIR,
                                                                  KONSINYESATISKULLANIR,
                                                                  FATURADAVARSAYILANCARIPCINSI,
                                                                  FATURALISTELERIGUNLUK,
                                                                  BIRIMFIYATAMUDAHALEYETKIYETABI,
                                                                  ALISBIRIMFIYATAMDHLYETKIYETABI,
                                                                  ALISBIRIMFYTSTOKKARTAYAZILSIN,
                                                                  FATURACARITHSMAKBUZNOKONTROL,
                                                                  ALISFATHAREKETBORCCARISECILSIN,
                                                                  ALISIRSALIYELISTEPROJEGOSTER,
                                                                  ALISFATURALISTEPROJEGOSTER,
                                                                  SATISIRSALIYELISTEPROJEGOSTER,
                                                                  SATISFATURALISTEPROJEGOSTER,
                                                                  GIDERFATURALISTEPROJEGOSTER,
                                                                  ALISFATURAODEMEMAKNOKONTROL,
                                                                  GIDERFATURAODEMEMAKNOKONTROL,
                                                                  GIDERPUSODEMEMAKNOKONTROL,
                                                                  ALISFATTRHFISTARIHINEGELSIN,
                                                                  GIDERFATTRHFISTARIHINEGELSIN,
                                                                  GIDERPUSTRHFISTARIHINEGELSIN,
                                                                  CARIBORCDEKONTPROJEZORUNLU,
                                                                  CARIALACAKDEKONTPROJEZORUNLU,
                                                                  PERSONELMAASPROJEZORUNLU,
                                                                  CARITAHSILATFISPLASIYERZORUNLU,
                                                                  CARIODEMEFISPLASIYERZORUNLU,
                                                                  CARIYETKILISUBEDEGORUNSUN,
                                                                  PASIFCARIHAREKETRAPGELMESIN,
                                                                  PERCARIHRKGORMEKYETKIYETABI,
                                                                  CARIDURUMRAPORUNDASUBESECIMI,                                                                       
                                                                  CARIHAREKETRAPCEKISLEMBELGENO,
                                                                  PRKNDACIKLAMABUTON1ADI,
                                                                  PRKNDACIKLAMABUTON2ADI,
                                                                  PRKNDACIKLAMABUTON3ADI,
                                                                  PRKNDACIKLAMABUTON4ADI,
                                                                  PRKNDACIKLAMABUTON5ADI,
                                                                  FCEKKESILMEGUNLUKLIMIT,
                                                                  FCEKKESILMEHAFTALIKLIMIT,
                                                                  FCEKKESILMEAYLIKLIMIT,
                                                                  FCEKKESILMEGUNLUKEKLIMIT,
                                                                  FCEKKESILMEHAFTALIKEKLIMIT,
                                                                  FCEKKESILMEAYLIKEKLIMIT,
                                                                  CEKKALANGUNUYARIKACGUNONCE,
                                                                  TAKSITLISATISGECIKMEHESAPTIPI,
                                                                  TAKSITLISATISAYLIKGECIKMEORANI,
                                                                  TAKSITLISATISSONTAKSITFAZLAODM,
                                                                  CARIKARTGRUPBASLIKUYARIVER,
                                                                  CARIKARTGRUPDETAYUYARIVER,
                                                                  CARIKARTGRUPDETAYMUKERRERLIK,
                                                                  BANKAZIRAATAPIKULLANICI,
                                                                  BANKAZIRAATAPISIFRE,
                                                                  BANKAISAPIKULLANICI,
                                                                  BANKAISAPISIFRE,
                                                                  BANKAISAPISORGUGECMISGUNSAYISI,
                                                                  BANKAGARANTIAPIKULLANICI,
                                                                  BANKAGARANTIAPISIFRE,
                                                                  BANKAGARANTIAPIREDIRECTURI,
                                                                  BANKAGARANTIAPICONSENTID,
                                                                  BANKAGARANTIAPISORGUARALIGIGUN,
                                                                  BANKAHALKBANKAPIKULLANICI,
                                                                  BANKAHALKBANKAPISIFRE,
                                                                  FTRTAHODEMEESLESTIRMEKONTROL,
                                                                  BANKAGIDERKARTAKTARILDI,  
                                                                  SATISFATTAHSILATMAKNOKONTROL
                                                                 )
                               VALUES({pIslem.FirmaId.ToString()},{pIslem.KdvTuru.ToString()},{pIslem.SatisFaturaTuru.ToString()},{pIslem.AlisFaturaTuru.ToString()},{pIslem.SatirIskEksiltmeli.ToString()},{pIslem.StokDepoMiktarKontrolYetki.ToString()},{pIslem.StokAlisFiyatiniAlisFaturasiYetkisiVarsaGorebilir.ToString()},{pIslem.SiparisDepoMiktarKontrolYetki.ToString()},{pIslem.SiparisteFiyatVarsadaCariOzelFiyatVarsaKullan.ToString()},{pIslem.SiparisteFiyatVarsadaCariOzelIskontoVarsaUygula.ToString()},{pIslem.SiparisYuklemeListesiOnayaBagli.ToString()},{pIslem.SiparisAcikFaturaTolereAy.ToString()},{SqlVtIslem.SqlKolonEkle(pIslem.AlinanSiparisParaCinsi)},{SqlVtIslem.SqlKolonEkle(pIslem.SiparisYuklemeGrubu1Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.SiparisYuklemeGrubu2Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.SiparisYuklemeGrubu3Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.SiparisYuklemeGrubu4Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.SiparisYuklemeGrubu5Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.SiparisYuklemeGrubu6Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.SiparisYuklemeGrubu7Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.SiparisYuklemeGrubu8Adi)},{pIslem.YurtIciYurtDisi.ToString()},{(perakendeCariKartId == null ? null : perakendeCariKartId.ToString())},{(muhtelifCariKartId == null ? null : muhtelifCariKartId.ToString())},{pIslem.SeriNoZorunlu.ToString()},{pIslem.SatisPlasiyerMakbuzNoZorunlu.ToString()},{pIslem.SatisFaturasiPlasiyerZorunlu.ToString()},{SqlVtIslem.SqlKolonEkle(pIslem.SatisFaturasiParaCinsi)},{SqlVtIslem.SqlKolonEkle(pIslem.SatisIrsaliyesiParaCinsi)},{pIslem.AlisPlasiyerMakbuzNoZorunlu.ToString()},{pIslem.GiderPlasiyerMakbuzNoZorunlu.ToString()},{pIslem.DovizKuruCekilsin.ToString()},{pIslem.EfektifDovizKuruKullan.ToString()},{pIslem.TaksitliSatisAdet.ToString()},{pIslem.TaksitliSatisKasa.ToString()},{SqlVtIslem.SqlKolonEkle(pIslem.StokKartSatisFiyat1Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.StokKartSatisFiyat2Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.StokKartSatisFiyat3Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.StokKartSatisFiyat4Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.StokKartSatisFiyat5Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.StokVarsayilanSatisFiyatGrubu)},{SqlVtIslem.SqlKolonEkle(pIslem.StokVarsayilanBarkodFiyatGrubu)},{SqlVtIslem.SqlKolonEkle(pIslem.StokFiyatSkala)},{SqlVtIslem.SqlKolonEkle(pIslem.StokMiktarSkala)},{SqlVtIslem.SqlKolonEkle(pIslem.StokReferansKodlu)},{SqlVtIslem.SqlKolonEkle(pIslem.StokYetkiliSubedeGorunsun)},{SqlVtIslem.SqlKolonEkle(pIslem.StokKartSubeYoksaUyariVersin)},{SqlVtIslem.SqlKolonEkle(pIslem.StokKartGrupBaslikYoksaUyariVersin)},{SqlVtIslem.SqlKolonEkle(pIslem.StokKartGrupDetayYoksaUyariVersin)},{SqlVtIslem.SqlKolonEkle(pIslem.FaturaKapatmaGunu)},{SqlVtIslem.SqlKolonEkle(pIslem.FaturaOzelKod1Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.FaturaOzelKod2Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.FaturaOzelKod3Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.ProjeDetayOzelKod1Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.ProjeDetayOzelKod2Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.ProjeDetayOzelKod3Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.ProjeDetayOzelKod4Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.ProjeDetayOzelKod5Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.ProjeDetayOzelKod6Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.FaturaEntegrasyonSeri)},{SqlVtIslem.SqlKolonEkle(pIslem.IrsaliyeEntegrasyonSeri)},{SqlVtIslem.SqlKolonEkle(pIslem.IrsaliyeEntegrasyonStokBirimId)},{SqlVtIslem.SqlKolonEkle(pIslem.IrsaliyeEntegrasyonUsteYuvarlamaStokId)},{SqlVtIslem.SqlKolonEkle(pIslem.SatisFiyatiAlisFiyatindanDusukseUyar)},{SqlVtIslem.SqlKolonEkle(pIslem.FaturaIlaveTutarAdi)},{(faturaMahsupKasaTLId == null ? null : faturaMahsupKasaTLId.ToString())},{(faturaMahsupKasaEURId == null ? null : faturaMahsupKasaEURId.ToString())},{(faturaMahsupKasaUSDId == null ? null : faturaMahsupKasaUSDId.ToString())},{(faturaMahsupKasaGBPId == null ? null : faturaMahsupKasaGBPId.ToString())},{SqlVtIslem.SqlKolonEkle(pIslem.FaturaBarkodlu)},{SqlVtIslem.SqlKolonEkle(pIslem.FaturaReferansKodlu)},{SqlVtIslem.SqlKolonEkle(pIslem.TopluIrsaliyeTekFaturaOzetDokum)},{SqlVtIslem.SqlKolonEkle(pIslem.FaturaAciklamaBelgeNoGetir)},{SqlVtIslem.SqlKolonEkle(pIslem.FaturaNoOtomatik)},{SqlVtIslem.SqlKolonEkle(pIslem.DovizliFaturaYaziIleTutarIngilizce)},{SqlVtIslem.SqlKolonEkle(pIslem.SatisIadeFaturalariOnayBeklesin)},{SqlVtIslem.SqlKolonEkle(pIslem.AlisGiderFaturaNoZorunlu)},{SqlVtIslem.SqlKolonEkle(pIslem.AlisFatNoMukerrerlikKontrol)},{SqlVtIslem.SqlKolonEkle(pIslem.GiderFatNoMukerrerlikKontrol)},{SqlVtIslem.SqlKolonEkle(pIslem.SiparisFaturalamaKullaniciBazli)},{SqlVtIslem.SqlKolonEkle(pIslem.IrsaliyedeFiyatYoksaFaturadadaOlmasin)},{SqlVtIslem.SqlKolonEkle(pIslem.IrsaliyeFaturalasirkenIrsaliyeDeposuKullanilsin)},{SqlVtIslem.SqlKolonEkle(pIslem.SiparisteFiyatYoksaFaturadadaOlmasin)},{SqlVtIslem.SqlKolonEkle(pIslem.FaturaYetkiliSubedeGorunsun)},{SqlVtIslem.SqlKolonEkle(pIslem.KullaniciFaturaTarihKisitlamasiVar)},{SqlVtIslem.SqlKolonEkle(pIslem.KullaniciFaturaTarihKisitlamaTipi)},{SqlVtIslem.SqlKolonEkle(pIslem.AlisFaturaProjeZorunlu)},{SqlVtIslem.SqlKolonEkle(pIslem.AlisIrsProjeZorunlu)},{SqlVtIslem.SqlKolonEkle(pIslem.AlisFaturaPlasiyerZorunlu)},{SqlVtIslem.SqlKolonEkle(pIslem.SatisFaturaProjeZorunlu)},{SqlVtIslem.SqlKolonEkle(pIslem.GiderFaturaProjeZorunlu)},{SqlVtIslem.SqlKolonEkle(pIslem.BaglantiliSatisKullanir)},{SqlVtIslem.SqlKolonEkle(pIslem.BaglantiliAlisKullanir)},{SqlVtIslem.SqlKolonEkle(pIslem.KonsinyeSatisKullanir)},{SqlVtIslem.SqlKolonEkle(pIslem.FaturadaVarsayilanCariParaCinsiGelsin)},{SqlVtIslem.SqlKolonEkle(pIslem.FaturaListeleriGunlukGelsin)},{SqlVtIslem.SqlKolonEkle(pIslem.SatisFaturasiBirimFiyataMudahaleYetkiyeTabi)},{SqlVtIslem.SqlKolonEkle(pIslem.AlisFaturasiBirimFiyataMudahaleYetkiyeTabi)},{SqlVtIslem.SqlKolonEkle(pIslem.AlisBirimFiyatStokKartAlisFiyatinaYazilsin)},{SqlVtIslem.SqlKolonEkle(pIslem.FaturaCariTahsilatMakbuzNoKontrol)},{SqlVtIslem.SqlKolonEkle(pIslem.AlisFaturasiKaydedilirkenHareketSatirindaBorcCariSecilsin)},{SqlVtIslem.SqlKolonEkle(pIslem.AlisIrsaliyeListeProjeGoster)},{SqlVtIslem.SqlKolonEkle(pIslem.AlisFaturaListeProjeGoster)},{SqlVtIslem.SqlKolonEkle(pIslem.SatisIrsaliyeListeProjeGoster)},{SqlVtIslem.SqlKolonEkle(pIslem.SatisFaturaListeProjeGoster)},{SqlVtIslem.SqlKolonEkle(pIslem.GiderFaturaListeProjeGoster)},{SqlVtIslem.SqlKolonEkle(pIslem.AlisFaturaOdemeMakbuzNoKontrol)},{SqlVtIslem.SqlKolonEkle(pIslem.GiderFaturaOdemeMakbuzNoKontrol)},{SqlVtIslem.SqlKolonEkle(pIslem.GiderPusulasiOdemeMakbuzNoKontrol)},{SqlVtIslem.SqlKolonEkle(pIslem.AlisFaturaTarihiFisTarihineOtomatikGelsin)},{SqlVtIslem.SqlKolonEkle(pIslem.GiderFaturaTarihiFisTarihineOtomatikGelsin)},{SqlVtIslem.SqlKolonEkle(pIslem.GiderPusulaTarihiFisTarihineOtomatikGelsin)},{SqlVtIslem.SqlKolonEkle(pIslem.CariBorcDekontProjeZorunlu)},{SqlVtIslem.SqlKolonEkle(pIslem.CariAlacakDekontProjeZorunlu)},{SqlVtIslem.SqlKolonEkle(pIslem.PersonelMaasProjeZorunlu)},{SqlVtIslem.SqlKolonEkle(pIslem.CariTahsilatFisiPlasiyerZorunlu)},{SqlVtIslem.SqlKolonEkle(pIslem.CariOdemeFisiPlasiyerZorunlu)},{SqlVtIslem.SqlKolonEkle(pIslem.CariYetkiliSubedeGorunsun)},{SqlVtIslem.SqlKolonEkle(pIslem.PasifCarilerCariHareketRaporunaGelmesin)},{SqlVtIslem.SqlKolonEkle(pIslem.PersonelCariHareketGormekYetkiyeTabi)},{SqlVtIslem.SqlKolonEkle(pIslem.CariDurumRaporundaSubeSecimiYapilabilsin)},{SqlVtIslem.SqlKolonEkle(pIslem.CariHareketRaporuCekIslemBelgeNoOkumaYeri)},{SqlVtIslem.SqlKolonEkle(pIslem.PerakendeAciklamaButon1Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.PerakendeAciklamaButon2Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.PerakendeAciklamaButon3Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.PerakendeAciklamaButon4Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.PerakendeAciklamaButon5Adi)},{SqlVtIslem.SqlKolonEkle(pIslem.FCekKesilmeGunlukLimit)},{SqlVtIslem.SqlKolonEkle(pIslem.FCekKesilmeHaftalikLimit)},{SqlVtIslem.SqlKolonEkle(pIslem.FCekKesilmeAylikLimit)},{SqlVtIslem.SqlKolonEkle(pIslem.FCekKesilmeGunlukEkLimit)},{SqlVtIslem.SqlKolonEkle(pIslem.FCekKesilmeHaftalikEkLimit)},{SqlVtIslem.SqlKolonEkle(pIslem.FCekKesilmeAylikEkLimit)},{SqlVtIslem.SqlKolonEkle(pIslem.CekKalanGunUyariKacGunOnce)},{SqlVtIslem.SqlKolonEkle(pIslem.TaksitliSatisGecikmeHesapTipi)},{SqlVtIslem.SqlKolonEkle(pIslem.TaksitliSatisAylikGecikmeOrani)},{SqlVtIslem.SqlKolonEkle(pIslem.TaksitliSatisSonTaksitteFazlaOdemeAlinabilir)},{SqlVtIslem.SqlKolonEkle(pIslem.CariKartGrupBaslikYoksaUyariVer)},{SqlVtIslem.SqlKolonEkle(pIslem.CariKartGrupDetayYoksaUyariVer)},{SqlVtIslem.SqlKolonEkle(pIslem.CariKartGrupDetayMukerrerlikKontroluYap)},{SqlVtIslem.SqlKolonEkle(pIslem.BankaZiraatApiKullanici)},{SqlVtIslem.SqlKolonEkle(pIslem.BankaZiraatApiSifre)},{SqlVtIslem.SqlKolonEkle(pIslem.BankaIsApiKullanici)},{SqlVtIslem.SqlKolonEkle(pIslem.BankaIsApiSifre)},{SqlVtIslem.SqlKolonEkle(pIslem.BankaIsApiSorguGecmisGunSayisi)},{SqlVtIslem.SqlKolonEkle(pIslem.BankaGarantiApiKullanici)},{SqlVtIslem.SqlKolonEkle(pIslem.BankaGarantiApiSifre)},{SqlVtIslem.SqlKolonEkle(pIslem.BankaGarantiApiRedirectUri)},{SqlVtIslem.SqlKolonEkle(pIslem.BankaGarantiApiConsentId)},{SqlVtIslem.SqlKolonEkle(pIslem.BankaGarantiApiSorguAraligiGun)},{SqlVtIslem.SqlKolonEkle(pIslem.BankaHalkbankApiKullanici)},{SqlVtIslem.SqlKolonEkle(pIslem.BankaHalkbankApiSifre)},{SqlVtIslem.SqlKolonEkle(pIslem.FtrTahOdemeEslestirmeKontrol)},{SqlVtIslem.SqlKolonEkle(pIslem.BankaGiderKartAktarildi)},{SqlVtIslem.SqlKolonEkle(pIslem.SatisFatTahsilatMakbuzNoKontrol)})", kurumKod);
                }
                catch (OracleException)
                {
                    // The transaction is aborted and 0 returned, just as for a delete failure. A
                    // failed insert therefore does not commit the delete, as long as the delete
                    // ran inside the same ambient transaction.
                    pScope.Dispose();
                    return 0;
                }

                // Complete only marks the delete and insert to commit. The commit itself happens
                // when the using declaration disposes the scope as this block ends, and leaving
                // the block without this call would abort both.
                pScope.Complete();

            }

            // A positive return comes only from a completed save. A zero or negative return means
            // either the save was skipped for a non-positive FirmaId or, in the zero case, one of
            // the two statements failed.
            return pIslem.FirmaId;
        }
    }
}
