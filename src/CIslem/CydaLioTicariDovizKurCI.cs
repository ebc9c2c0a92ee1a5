/*
 * Keeps the CYDALIO_TICARIDOVIZKUR rate table for a company: rows are read by Id, saved from a
 * list, deleted by Id and listed by company and date. DovizTable fills days that are missing. When
 * the company's parameters ask for it and the table has no row yet for the date, it fetches each
 * currency through KurOkuKKTCMB from a remote XML feed, stepping back a day at a time, and inserts
 * one row per currency before reading the day back. Kayit relies on OkuId to choose between
 * creating and updating a row. Database work goes through VtIslem with the institution code the
 * caller passes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Net;
using System.Xml;
using Galvarex.Common;
using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIslem;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;

namespace CydaLio.WS.CIslem
{

    #region CydaLioTicariDovizKurCI

    /// <summary>
    /// Reads, saves, deletes and fills daily exchange rates in CYDALIO_TICARIDOVIZKUR, one row per
    /// company, date and currency code.
    /// </summary>
    public class CydaLioTicariDovizKurCI
    {

        #region OkuIdIslemleri

        /// <summary>
        /// Looks up one row by Id, and the ID &gt; 0 filter means a pId of zero or below never
        /// matches. Only the first returned row is mapped, and KayitVarmi is set true only in that
        /// case, so callers test it rather than null. With no row, the freshly constructed object
        /// comes back.
        /// </summary>
        public CydaLioTicariDovizKurCL OkuId(long pId, string pKurumKodu)
        {
            CydaLioTicariDovizKurCL kur = new CydaLioTicariDovizKurCL();

            string sorgu;
            sorgu = "SELECT * FROM CYDALIO_TICARIDOVIZKUR WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId);

            DataTable dt = null;
            dt = VtIslem.ExecuteReader(sorgu, pKurumKodu);

            if (dt.Rows.Count > 0)
            {
                kur.KayitVarmi = true;
                // Each column is converted through ObjeDonustur and assigned to its property, and
                // the assigned value is then handed to SetDegisenler.
                kur.SetDegisenler(kur.Id                    = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ID"]));
                kur.SetDegisenler(kur.FirmaId               = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
                kur.SetDegisenler(kur.DovizTarihi           = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["DOVIZTARIHI"]));
                kur.SetDegisenler(kur.DovizCinsi            = ObjeDonustur.GalvarexDbString(dt.Rows[0]["DOVIZCINSI"]));
                kur.SetDegisenler(kur.AlisDovizKuru         = ObjeDonustur.GalvarexDbDecimal(dt.Rows[0]["ALISDOVIZKURU"]));
                kur.SetDegisenler(kur.SatisDovizKuru        = ObjeDonustur.GalvarexDbDecimal(dt.Rows[0]["SATISDOVIZKURU"]));
                kur.SetDegisenler(kur.EfektifAlisDovizKuru  = ObjeDonustur.GalvarexDbDecimal(dt.Rows[0]["EFEKTIFALISDOVIZKURU"]));
                kur.SetDegisenler(kur.EfektifSatisDovizKuru = ObjeDonustur.GalvarexDbDecimal(dt.Rows[0]["EFEKTIFSATISDOVIZKURU"]));
                kur.SetDegisenler(kur.IlkKayitKullaniciId   = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
                kur.SetDegisenler(kur.SonKayitKullaniciId   = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
                kur.SetDegisenler(kur.IlkKayitTarihi        = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
                kur.SetDegisenler(kur.SonKayitTarihi        = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
                kur.SetDegisenler(kur.LinkId                = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
            }
            return kur;

        }
        #endregion OkuIdIslemleri

        #region KayitIslemleri

        /// <summary>
        /// Saves each item in order but returns only the record most recently read by OkuId,
        /// because eskiKayit is not reset between items. For items with Ids 5 and 0 it returns the
        /// row read for 5; for a list of only new items, or an empty list, it returns a fresh
        /// object.
        /// </summary>
        public CydaLioTicariDovizKurCL Kayit(List<CydaLioTicariDovizKurCL> pIslem, ServisIstek paramIstek)
        {
            string    kurumKod = paramIstek.KurumKod;
            CydaLioTicariDovizKurCL eskiKayit = new CydaLioTicariDovizKurCL();

            

            foreach (CydaLioTicariDovizKurCL islem in pIslem)
            {
                bool kayitVarmi = false;
                // An Id above zero that has no row in the table is treated like Id 0: a new Id is
                // taken below and replaces it.
                if (islem.Id > 0)
                {
                    eskiKayit = OkuId(islem.Id, kurumKod);
                    if (eskiKayit.KayitVarmi) kayitVarmi = true;
                }

                // The last-record fields come from the request for both new and existing rows. The
                // first-record column names are handed to SetDegisenlerKaldir, and for new rows
                // the first-record values are supplied only in the VtGalvarexId call.
                islem.SetDegisenler(islem.LinkId = paramIstek.LinkNo);
                islem.SetDegisenler(islem.SonKayitKullaniciId     = paramIstek.KullaniciId);
                islem.SetDegisenler(islem.SonKayitTarihi = ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
                islem.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
                islem.SetDegisenlerKaldir("ILKKAYITTARIHI");

                if (!kayitVarmi)
                {
                    GalvarexIdReturn lnidRet = new GalvarexIdReturn();
                    // Gets the new key from VtGalvarexId in VtMaxId mode. It passes the ID column
                    // with 0, then the company, date and currency code as the first column list,
                    // then the four rates plus the first-record user and date as the second list.
                    // PkValue then becomes the item's Id.
                    lnidRet = VtIslem.VtGalvarexId("CYDALIO_TICARIDOVIZKUR",
                                               new GalvarexColumn
                                               {
                                                   ColAd    = "ID",
                                                   ColValue = 0
                                               }, GalvarexIdIslemTuru.VtMaxId, new List<GalvarexColumn>
                                                                           {
                                                                               new GalvarexColumn
                                                                               {
                                                                                   ColAd    = "FIRMAID",
                                                                                   ColValue = islem.FirmaId
                                                                               },
                                                                               new GalvarexColumn
                                                                               {
                                                                                   ColAd    = "DOVIZTARIHI",
                                                                                   ColValue = islem.DovizTarihi
                                                                               },
                                                                               new GalvarexColumn
                                                                               {
                                                                                   ColAd    = "DOVIZCINSI",
                                                                                   ColValue = islem.DovizCinsi
                                                                               }
                                                                           }, new List<GalvarexColumn>
                                                                              {
                                                                                  new GalvarexColumn
                                                                                  {
                                                                                      ColAd    = "ALISDOVIZKURU",
                                                                                      ColValue = islem.AlisDovizKuru
                                                                                  },
                                                                                  new GalvarexColumn
                                                                                  {
                                                                                      ColAd    = "SATISDOVIZKURU",
                                                                                      ColValue = islem.SatisDovizKuru
                                                                                  },
                                                                                  new GalvarexColumn
                                                                                  {
                                                                                      ColAd    = "EFEKTIFALISDOVIZKURU",
                                                                                      ColValue = islem.EfektifAlisDovizKuru
                                                                                  },
                                                                                  new GalvarexColumn
                                                                                  {
                                                                                      ColAd    = "EFEKTIFSATISDOVIZKURU",
                                                                                      ColValue = islem.EfektifSatisDovizKuru
                                                                                  },
                                                                                  new GalvarexColumn
                                                                                  {
                                                                                      ColAd    = "ILKKAYITKULLANICIID",
                                                                                      ColValue = paramIstek.KullaniciId
                                                                                  },
                                                                                  new GalvarexColumn
                                                                                  {
                                                                                      ColAd    = "ILKKAYITTARIHI",
                                                                                      ColValue = paramIstek.SistemTarih
                                                                                  }
                                                                              }, kurumKod);
                    islem.SetDegisenler(islem.Id = lnidRet.PkValue);
                }
                // Runs for every item, new or existing, so a new row's values also go through
                // GetUpdate after its Id is set.
                VtIslem.ExecuteNonQuery(islem.GetUpdate(), kurumKod);

            }

            return eskiKayit;

        }
        #endregion KayitIslemleri

        #region SilIslemleri

        /// <summary>
        /// Deletes the row with Id pId. It returns an empty string on success, when pId is zero or
        /// below, or when no row has that Id. An OracleException is turned into its message plus a
        /// suffix; other exceptions reach the caller.
        /// </summary>
        public string Iptal(long pId, ServisIstek paramIstek)
        {
            string    sonuc     = "";
            string    kurumKod = paramIstek.KurumKod;
            if (pId > 0)
            {
                try
                {
                    VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_TICARIDOVIZKUR WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId), kurumKod);
                }
                catch (OracleException ex)
                {
                    sonuc = ex.Message + "-İptal edilemiyor(TicariDovizKurCI)";
                    return sonuc;
                }
            }
            return sonuc;

        }
        #endregion SilIslemleri

        #region DovizKurIslemleri


        /// <summary>
        /// Returns the day's rates for a company as a table named DOVIZTABLE. It first fills the
        /// day from the remote feed, but only when the company's DovizKuruCekilsin parameter is 1
        /// and the table has no row at all for that company and date. Because the check looks for
        /// any row, a day that already holds even one currency is never topped up. The parameter
        /// record is read with pFirmaId as its Id.
        /// </summary>
        public DataTable DovizTable(long pFirmaId, DateTime? pDovizTarihi, string pKurumKodu)
        {
            DataTable dt = new DataTable();
            CydaLioParametreCI cydaLioParametreCi = new CydaLioParametreCI();
            CydaLioParametreCL parametre = cydaLioParametreCi.OkuId(pFirmaId, pKurumKodu);

            if (ObjeDonustur.GalvarexInt(parametre.DovizKuruCekilsin) == 1)
            {
                if (VtIslem.ExecuteReader(@"SELECT *
                         FROM CYDALIO_TICARIDOVIZKUR 
                         WHERE ID > 0
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                           
                               AND DOVIZTARIHI =" + SqlVtIslem.SqlKolonEkle(pDovizTarihi), pKurumKodu).Rows.Count <= 0)
                {

                    ParaCI paraCinsi = new ParaCI();
                    DataTable paraTable = paraCinsi.ParaCinsi();

                    // Currencies come from ParaCI.ParaCinsi, minus TL here and minus ILS, BTC and
                    // RUB below. Each remaining code costs at least one feed request, and up to
                    // ten.
                    DataRow[] drDoviz = paraTable.Select("CINSI <> 'TL'");
                    DataTable dtDovizTable = new DataTable();
                    dtDovizTable.Columns.Add(new DataColumn("ADI", typeof(String)));
                    dtDovizTable.Columns.Add(new DataColumn("KODU", typeof(String)));
                    dtDovizTable.Columns.Add(new DataColumn("DOVIZALIS", typeof(decimal)));
                    dtDovizTable.Columns.Add(new DataColumn("DOVIZSATIS", typeof(decimal)));
                    dtDovizTable.Columns.Add(new DataColumn("EFEKTIFALIS", typeof(decimal)));
                    dtDovizTable.Columns.Add(new DataColumn("EFEKTIFSATIS", typeof(decimal)));

                    for (int i = 0; i < drDoviz.Length; i++)
                    {
                        if (ObjeDonustur.GalvarexString(drDoviz[i]["CINSI"]) != "ILS" &&
                            ObjeDonustur.GalvarexString(drDoviz[i]["CINSI"]) != "BTC" &&
                            ObjeDonustur.GalvarexString(drDoviz[i]["CINSI"]) != "RUB")
                        {
                            // With a null date nothing is fetched, so the insert loop below has no
                            // rows.
                            if (pDovizTarihi != null)
                            {
                                DataTable dtKur = new DataTable();
                                DateTime kurTarihi = pDovizTarihi.Value;
                                // Tries the requested date and then up to nine earlier days,
                                // stopping at the first that gives a row for the code. For
                                // example, if the date and the day before give nothing and the day
                                // before that does, three requests are made. The row found is
                                // later stored under pDovizTarihi, not under the date it came
                                // from.
                                for (int j = 0; j < 10; j++)
                                {
                                    dtKur = KurOkuKKTCMB(ObjeDonustur.GalvarexString(drDoviz[i]["CINSI"]), ObjeDonustur.GalvarexDate(kurTarihi));
                                    if (dtKur.Rows.Count > 0) break;
                                    kurTarihi = kurTarihi.AddDays(-1);
                                }

                                // A code with no row after ten tries is left out, so the day can
                                // end up with fewer currencies than ParaCinsi lists.
                                if (dtKur.Rows.Count > 0)
                                {
                                    // ADI is not filled here; only the code and the four rates are
                                    // carried to the insert.
                                    DataRow dr = dtDovizTable.NewRow();
                                    dr["KODU"] = ObjeDonustur.GalvarexString(dtKur.Rows[0]["KODU"]);
                                    dr["DOVIZALIS"] = ObjeDonustur.GalvarexDecimal(dtKur.Rows[0]["DOVIZALIS"]);
                                    dr["DOVIZSATIS"] = ObjeDonustur.GalvarexDecimal(dtKur.Rows[0]["DOVIZSATIS"]);
                                    dr["EFEKTIFALIS"] = ObjeDonustur.GalvarexDecimal(dtKur.Rows[0]["EFEKTIFALIS"]);
                                    dr["EFEKTIFSATIS"] = ObjeDonustur.GalvarexDecimal(dtKur.Rows[0]["EFEKTIFSATIS"]);
                                    dtDovizTable.Rows.Add(dr);
                                }
                            }
                        }
                    }

                    // Each currency is inserted in its own transaction, so when one insert fails
                    // the rows committed before it stay in the table.
                    for (int i = 0; i < dtDovizTable.Rows.Count; i++)
                    {

                        // Each row reads MAX(ID)+1 just before its insert, under a lock on the table
                        // that lasts until the row is in, so two calls never compute the same Id.
                        using (System.Transactions.TransactionScope kapsam = new System.Transactions.TransactionScope())
                        {
                            VtIslem.ExecuteNonQuery("LOCK TABLE CYDALIO_TICARIDOVIZKUR IN EXCLUSIVE MODE", pKurumKodu);
                            long lnId = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar("SELECT MAX(ID) FROM CYDALIO_TICARIDOVIZKUR", pKurumKodu)) + 1;
                            try
                            {
                                // Only the key, company, date, code and rates are written; the
                                // first-record, last-record and LINKID columns are left out of the
                                // column list.
                                VtIslem.ExecuteNonQuery(@"INSERT INTO CYDALIO_TICARIDOVIZKUR (ID,
                                                                               FIRMAID,
                                                                               DOVIZTARIHI,
                                                                               DOVIZCINSI,
                                                                               ALISDOVIZKURU,
                                                                               SATISDOVIZKURU,
                                                                               EFEKTIFALISDOVIZKURU,
                                                                               EFEKTIFSATISDOVIZKURU
                                                                              )VALUES(" + SqlVtIslem.SqlKolonEkle(lnId) + @","
                                                        + SqlVtIslem.SqlKolonEkle(pFirmaId) + @","
                                                        + SqlVtIslem.SqlKolonEkle(pDovizTarihi) + @","
                                                        + SqlVtIslem.SqlKolonEkle(ObjeDonustur.GalvarexString(dtDovizTable.Rows[i]["KODU"])) + @","
                                                        + SqlVtIslem.SqlKolonEkle(ObjeDonustur.GalvarexDecimal(dtDovizTable.Rows[i]["DOVIZALIS"])) + @","
                                                        + SqlVtIslem.SqlKolonEkle(ObjeDonustur.GalvarexDecimal(dtDovizTable.Rows[i]["DOVIZSATIS"])) + @","
                                                        + SqlVtIslem.SqlKolonEkle(ObjeDonustur.GalvarexDecimal(dtDovizTable.Rows[i]["EFEKTIFALIS"])) + @","
                                                        + SqlVtIslem.SqlKolonEkle(ObjeDonustur.GalvarexDecimal(dtDovizTable.Rows[i]["EFEKTIFSATIS"])) + @")", pKurumKodu);

                            }
                            catch (OracleException orex)
                            {
                                // Throwing here skips Complete, so this row's transaction, with
                                // its lock, is rolled back when the scope is disposed.
                                throw new Exception(orex.Message);
                            }
                            // Committing ends the transaction and releases the table lock, so the
                            // next row or another call can compute its Id.
                            kapsam.Complete();
                        }
                    }


                }
            }
            // With EfektifDovizKuruKullan set to 1, the effective rates are returned under the
            // names ALISDOVIZKURU and SATISDOVIZKURU, so callers read the same column names in
            // both modes. The other branch returns the plain rates and no effective columns.
            if (ObjeDonustur.GalvarexInt(parametre.EfektifDovizKuruKullan) == 1)
            {
                dt = VtIslem.ExecuteReader(@"SELECT ID,FIRMAID,DOVIZTARIHI,DOVIZCINSI,
                                EFEKTIFALISDOVIZKURU AS ALISDOVIZKURU,
                                EFEKTIFSATISDOVIZKURU AS SATISDOVIZKURU,
                                ILKKAYITKULLANICIID,ILKKAYITTARIHI,
                                SONKAYITKULLANICIID,SONKAYITTARIHI,LINKID
                         FROM CYDALIO_TICARIDOVIZKUR
                         WHERE ID > 0 
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                           
                               AND DOVIZTARIHI =" + SqlVtIslem.SqlKolonEkle(pDovizTarihi) + @"  
                         ORDER BY DOVIZCINSI", pKurumKodu);
                dt.TableName = "DOVIZTABLE";
            }
            else
            {
                dt = VtIslem.ExecuteReader(@"SELECT ID,FIRMAID,DOVIZTARIHI,DOVIZCINSI,
                                ALISDOVIZKURU,SATISDOVIZKURU,
                                ILKKAYITKULLANICIID,ILKKAYITTARIHI,
                                SONKAYITKULLANICIID,SONKAYITTARIHI,
                                LINKID
                         FROM CYDALIO_TICARIDOVIZKUR
                         WHERE ID > 0 
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                           
                               AND DOVIZTARIHI =" + SqlVtIslem.SqlKolonEkle(pDovizTarihi) + @"  
                         ORDER BY DOVIZCINSI", pKurumKodu);
                dt.TableName = "DOVIZTABLE";
            }
            return dt;
        }

        /// <summary>
        /// Returns all four rate columns for the company and date whatever the company's parameters
        /// say, and never fetches missing days from the feed.
        /// </summary>
        public DataTable DovizTableTumKur(long pFirmaId, DateTime? pDovizTarihi, string pKurumKodu)
        {
            DataTable dt = new DataTable();

            dt = VtIslem.ExecuteReader(@"SELECT ID,FIRMAID,DOVIZTARIHI,DOVIZCINSI,ALISDOVIZKURU,
                            SATISDOVIZKURU,EFEKTIFALISDOVIZKURU,EFEKTIFSATISDOVIZKURU,
                            ILKKAYITKULLANICIID,ILKKAYITTARIHI,SONKAYITKULLANICIID,
                            SONKAYITTARIHI,LINKID
                     FROM CYDALIO_TICARIDOVIZKUR
                     WHERE ID > 0 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                           
                           AND DOVIZTARIHI =" + SqlVtIslem.SqlKolonEkle(pDovizTarihi) + @"  
                     ORDER BY DOVIZCINSI", pKurumKodu);
            dt.TableName = "DOVIZTABLE";
            return dt;
        }

        /// <summary>
        /// Fetches the feed for one date and returns a table named DOVIZ holding at most one row:
        /// the first entry whose Sembol equals sKodu. A date later than the current moment returns
        /// the table with no columns or rows and makes no request. Any failure while loading or
        /// reading returns the table with its columns but no rows, so callers see a failure and a
        /// missing code the same way.
        /// </summary>
        public DataTable KurOkuKKTCMB(string sKodu, DateTime? KurTarihi)
        {
            DataTable dt = new DataTable("DOVIZ");

            if (KurTarihi > DateTime.Now)
            {
                return dt;
            }


            dt.Columns.Add(new DataColumn("ADI", typeof(String)));
            dt.Columns.Add(new DataColumn("KODU", typeof(String)));
            dt.Columns.Add(new DataColumn("DOVIZALIS", typeof(decimal)));
            dt.Columns.Add(new DataColumn("DOVIZSATIS", typeof(decimal)));
            dt.Columns.Add(new DataColumn("EFEKTIFALIS", typeof(decimal)));
            dt.Columns.Add(new DataColumn("EFEKTIFSATIS", typeof(decimal)));
            // The date becomes a suffix of the year followed by month and day, each passed to
            // MetinSolaEkle with width 2 and "0". Month 3 and day 7 give the year followed by "03"
            // and "07".
            int yil = ObjeDonustur.GalvarexDateYil(KurTarihi);
            int ay = ObjeDonustur.GalvarexDateAy(KurTarihi);
            int gun = ObjeDonustur.GalvarexDateGun(KurTarihi);
            string strEk = yil + GalvarexCommon.MetinSolaEkle(ObjeDonustur.GalvarexString(ay), 2, "0") + GalvarexCommon.MetinSolaEkle(ObjeDonustur.GalvarexString(gun), 2, "0");

            try
            {
                // The address comes from the KurAdresi app setting, or a built-in default when it
                // is absent, with the date suffix appended. DTD declarations in the response are
                // skipped rather than processed.
                XmlTextReader xmlRd = new XmlTextReader((ConfigurationManager.AppSettings["KurAdresi"] ?? "http://mb.gov.ct.tr/kur/tarih/") + strEk);
                xmlRd.DtdProcessing = DtdProcessing.Ignore;
                XmlDocument xmlDoc = new XmlDocument();

                try
                {
                    // The decimal separator of the current thread's culture decides below whether
                    // the rate text gets its dots replaced.
                    string dovizayirac = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                    // This setting applies to the whole process. The reader opens the address only
                    // when Load starts reading, so the setting is in effect for this request.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                    // Closing the reader gives its HTTP connection back; the next fetch waits for it.
                    using (xmlRd) xmlDoc.Load(xmlRd);
                    // Every entry is turned into a row, but only the one matching sKodu is added.
                    // Rows for other codes are dropped, and the loop stops at the match.
                    foreach (XmlNode x in xmlDoc.SelectNodes("/KKTCMB_Doviz_Kurlari/Resmi_Kurlar/Resmi_Kur"))
                    {
                        DataRow dr = dt.NewRow();
                        dr[0] = x["Isim"].InnerText;
                        dr[1] = x["Sembol"].InnerText;
                        dr[2] = x["Doviz_Alis"].InnerText;
                        dr[3] = x["Doviz_Satis"].InnerText;
                        dr[4] = x["Efektif_Alis"].InnerText;
                        dr[5] = x["Efektif_Satis"].InnerText;
                        // Under a culture whose separator is a comma, dots in the four rates are
                        // swapped for commas, so text 1.2345 becomes 1,2345. Under other cultures
                        // the text is stored as sent.
                        if (dovizayirac == ",")
                        {
                            dr[2] = (x["Doviz_Alis"].InnerText).Replace(".", ",");
                            dr[3] = (x["Doviz_Satis"].InnerText).Replace(".", ",");
                            dr[4] = (x["Efektif_Alis"].InnerText).Replace(".", ",");
                            dr[5] = (x["Efektif_Satis"].InnerText).Replace(".", ",");
                        }
                        if (sKodu == ObjeDonustur.GalvarexString(dr[1]))
                        {
                            dt.Rows.Add(dr);
                            break;
                        }
                    }
                    return dt;
                }
                catch (Exception)
                {
                    // Errors after the reader is created end here: a failed request, unreadable
                    // XML, or an entry lacking one of the six elements read above.
                    return dt;
                }

            }
            catch (Exception)
            {
                // Errors raised while the reader itself is created end here with the same row-less
                // result.
                return dt;
            }
        }

        #endregion DovizKurIslemleri

    }
    #endregion CydaLioTicariDovizKurCI

}
