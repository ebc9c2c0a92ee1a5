/*
 * Reads, saves, deletes and lists rows of the CYDALIO_FTRSUBE table, which are keyed by ID and can
 * also be looked up by the pair FIRMAID and KODU. Every method builds its SQL text and runs it
 * through VtIslem against the database named by the institution code, which is either passed in or
 * taken from the ServisIstek. OkuKey finds the ID for a firm and code, then calls OkuId to fill
 * the object. Kayit calls OkuId only to learn whether the row exists, and from that decides
 * whether to allocate a new ID before the update runs. Iptal and SubeReferansKoduGuncelle return
 * errors as message text, and an empty string means success.
 */
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using System.Collections.Generic;
using System.Data;

namespace CydaLio.WS.CIslem
{
    /// <summary>
    /// Has no fields, so every call depends only on its arguments and the database.
    /// </summary>
    public class CydaLioFaturaSubeCI
    {
        /// <summary>
        /// Returns a new object whose KayitVarmi is set to true only when a row with ID pId exists;
        /// with no row, the object is returned as constructed. Because of the ID &gt; 0 condition,
        /// a pId of zero or below never matches. Only the first row of the result is read.
        /// </summary>
        public CydaLio.Lib.CLib.CydaLioFaturaSubeCL OkuId(long pId, string pKurumKodu)
        {
            CydaLio.Lib.CLib.CydaLioFaturaSubeCL _return = new CydaLio.Lib.CLib.CydaLioFaturaSubeCL();//Dönüş

            string strSql =
                                    @"SELECT * FROM CYDALIO_FTRSUBE WHERE ID > 0 AND ID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pId);

            DataTable dt = null;
            dt = VtIslem.ExecuteReader(strSql, pKurumKodu);

            if (dt.Rows.Count > 0)
            {
                _return.KayitVarmi = true;

                // Each value is assigned and the assigned value is passed to SetDegisenler, the
                // same pattern Kayit uses before GetUpdate builds its statement.
                _return.SetDegisenler(_return.Id = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ID"]));
                _return.SetDegisenler(_return.FirmaId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
                _return.SetDegisenler(_return.Kodu = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["KODU"]));
                _return.SetDegisenler(_return.FaturaRaporId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FATURARAPORID"]));
                _return.SetDegisenler(_return.IrsaliyeRaporId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["IRSALIYERAPORID"]));
                _return.SetDegisenler(_return.GayriResmiFaturaRaporId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["GAYRIRESMIFATURARAPORID"])); 
                _return.SetDegisenler(_return.IadeFaturaRaporId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["IADEFATURARAPORID"])); 
                _return.SetDegisenler(_return.Adi = Galvarex.Common.ObjeDonustur.GalvarexDbString(dt.Rows[0]["ADI"]));
                _return.SetDegisenler(_return.YetkiliAdiSoyadi = Galvarex.Common.ObjeDonustur.GalvarexDbString(dt.Rows[0]["YETKILIADISOYADI"]));
                _return.SetDegisenler(_return.ReferansKodu = Galvarex.Common.ObjeDonustur.GalvarexDbString(dt.Rows[0]["REFERANSKODU"])); 
                _return.SetDegisenler(_return.Adres = Galvarex.Common.ObjeDonustur.GalvarexDbString(dt.Rows[0]["ADRES"])); 
                _return.SetDegisenler(_return.Telefon = Galvarex.Common.ObjeDonustur.GalvarexDbString(dt.Rows[0]["TELEFON"]));
                _return.SetDegisenler(_return.StokFiyatSkala = Galvarex.Common.ObjeDonustur.GalvarexDbInt(dt.Rows[0]["STOKFIYATSKALA"]));
                _return.SetDegisenler(_return.IlkKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
                _return.SetDegisenler(_return.SonKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
                _return.SetDegisenler(_return.IlkKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
                _return.SetDegisenler(_return.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
                _return.SetDegisenler(_return.LinkId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
            }

            return _return;
        }

        /// <summary>
        /// Looks the row up by firm and code in two steps: the first query fetches only the ID,
        /// then OkuId reads the full row by that ID. With no match the untouched object is
        /// returned, so callers tell the cases apart by KayitVarmi.
        /// </summary>
        public CydaLio.Lib.CLib.CydaLioFaturaSubeCL OkuKey(long pFirmaId, long pKodu, string pKurumKodu)
        {
            CydaLio.Lib.CLib.CydaLioFaturaSubeCL _return = new CydaLio.Lib.CLib.CydaLioFaturaSubeCL();//Dönüş

            string strSql =
                                    @"SELECT ID 
                            FROM CYDALIO_FTRSUBE
                            WHERE ID > 0 
                                  AND FIRMAID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                                  
                                  AND KODU =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pKodu);

            DataTable dt = null;
            dt = VtIslem.ExecuteReader(strSql, pKurumKodu);

            if (dt.Rows.Count > 0)
            {
                _return = OkuId(Galvarex.Common.ObjeDonustur.GalvarexLong(dt.Rows[0]["ID"]), pKurumKodu);
            }

            return _return;
        }

        /// <summary>
        /// Returns the highest KODU among the firm's rows. MAX yields one row even when the firm
        /// has none, and that row holds NULL, so the result in that case is whatever GalvarexLong
        /// makes of a NULL.
        /// </summary>
        public long SonSubeKodu(long pFirmaId, string pKurumKodu)
        {
            long _return = 0;

            string strSql =
                                    @"SELECT MAX(KODU)
                            FROM CYDALIO_FTRSUBE
                            WHERE ID > 0 
                                  AND FIRMAID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pFirmaId);

            _return = Galvarex.Common.ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(strSql, pKurumKodu));

            return _return;
        }

        /// <summary>
        /// Saves pIslem as either a new or an existing row and returns it with the request's link,
        /// user and system date stamped on. A row counts as existing only when pIslem.Id is above
        /// zero and OkuId finds it; otherwise VtGalvarexId allocates an ID and a code first.
        /// </summary>
        public CydaLio.Lib.CLib.CydaLioFaturaSubeCL Kayit(CydaLio.Lib.CLib.CydaLioFaturaSubeCL pIslem, ServisIstek paramIstek)
        {
            string kurumKodu = paramIstek.KurumKod;

            CydaLio.Lib.CLib.CydaLioFaturaSubeCL _return = new CydaLio.Lib.CLib.CydaLioFaturaSubeCL();

            bool bKayitVarmi = false;

            if (pIslem.Id > 0)
            {
                // Only the KayitVarmi flag of this read is used; the next line replaces the object
                // with pIslem.
                _return = OkuId(pIslem.Id, kurumKodu);
                if (_return.KayitVarmi) bKayitVarmi = true;
            }

            _return = pIslem;

            // The last-save user, date and link come from the request, whatever the caller's
            // object held.
            _return.SetDegisenler(_return.LinkId = paramIstek.LinkNo);
            _return.SetDegisenler(_return.SonKayitKullaniciId = paramIstek.KullaniciId);
            _return.SetDegisenler(_return.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
            _return.SetDegisenler(_return.LinkId = paramIstek.LinkNo);

            // The first-save user and date columns are passed to SetDegisenlerKaldir; for a new
            // row those two values go to VtGalvarexId below together with ADI.
            _return.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            _return.SetDegisenlerKaldir("ILKKAYITTARIHI");

            if (bKayitVarmi == false) //Yeni kayit ise
            {   //Otomatik id ata
                GalvarexIdReturn liRet = new GalvarexIdReturn();

                // Called with SetMAX on the ID column, FIRMAID and KODU as key columns, and ADI
                // plus the first-save user and date as extra columns. Its PkValue becomes Id and
                // its UiValue replaces Kodu, even when the caller had set a code.
                liRet = VtIslem.VtGalvarexId("CYDALIO_FTRSUBE", new GalvarexColumn { ColAd = "ID", ColValue = 0 },
                                                      GalvarexIdIslemTuru.SetMAX, new List<GalvarexColumn>
                                                      {
                                                             new GalvarexColumn { ColAd = "FIRMAID",ColValue = _return.FirmaId }
                                                             ,new GalvarexColumn { ColAd = "KODU",ColValue = _return.Kodu }
                                                      },
                                        new List<GalvarexColumn>            {
                                                                           new GalvarexColumn { ColAd = "ADI",ColValue = _return.Adi }
                                                                          ,new GalvarexColumn { ColAd = "ILKKAYITKULLANICIID",ColValue = paramIstek.KullaniciId }
                                                                          ,new GalvarexColumn { ColAd = "ILKKAYITTARIHI",ColValue = paramIstek.SistemTarih }
                                                                        }, kurumKodu);

                _return.SetDegisenler(_return.Id = liRet.PkValue);
                _return.SetDegisenler(_return.Kodu = Galvarex.Common.ObjeDonustur.GalvarexLong(liRet.UiValue));//Kodu UI dan gelsin eğer yoksa FirmaId ile Maxla
            }

            // This update runs for new and existing rows alike, so a new row's remaining columns
            // are written by this statement after its ID has been allocated.
            VtIslem.ExecuteNonQuery(_return.GetUpdate(), kurumKodu);

            return _return;
        }

        /// <summary>
        /// Deletes the row with ID pId; a pId of zero or below runs nothing. Returns an empty
        /// string on success and the Oracle message with a prefix when the delete fails. Exceptions
        /// of other types are not caught here.
        /// </summary>
        public string Iptal(long pId, ServisIstek paramIstek)
        {
            string _return = "";

            string kurumKodu = paramIstek.KurumKod;

            if (pId > 0) //Gerçekten silme varsa
            {
                try
                {
                            #region Silme Sorgu
                    VtIslem.ExecuteNonQuery(@"DELETE FROM CYDALIO_FTRSUBE WHERE ID > 0 AND ID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pId), kurumKodu);
                    #endregion
                }
                catch (Oracle.DataAccess.Client.OracleException ex)
                {
                    _return = "İptal edilemiyor(FtrSubeCI)" + ex.Message; return _return;
                }
            }

            return _return;
        }

        /// <summary>
        /// Returns all columns of the firm's rows in a table named FTRSUBE, ordered by KODU since
        /// only one FIRMAID is selected.
        /// </summary>
        public DataTable SubeTable(long pFirmaId, string pKurumKodu)
        {
            DataTable dt = VtIslem.ExecuteReader(@"SELECT *
                     FROM CYDALIO_FTRSUBE
                     WHERE ID > 0 
                           AND FIRMAID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                           
                     ORDER BY FIRMAID,KODU", pKurumKodu);

            dt.TableName = "FTRSUBE";

            return dt;
        }

        /// <summary>
        /// Gives each listed row its ReferansKodu while taking that code off every other row that
        /// held it, whatever its firm. Items with Id zero or below are skipped. The first Oracle
        /// error stops the loop and returns its message, so later items are not processed.
        /// </summary>
        public string SubeReferansKoduGuncelle(List<CydaLio.Lib.CLib.CydaLioFaturaSubeCL> pCydaLioFaturaSubeCLibList, ServisIstek paramIstek)
        {
            string _return = "";

            string kurumKodu = paramIstek.KurumKod;

            foreach (var item in pCydaLioFaturaSubeCLibList)
            {
                if (item.Id > 0) //Gerçekten güncelleme varsa
                {
                    try
                    {
                        #region Sube ReferansKodu Update
                        // Clearing first and then setting is what leaves the code on one row only;
                        // in the other order the clear would also wipe the value just set.
                        // Example: items (Id 5, code X) then (Id 7, code X) leave X on row 7 and
                        // null on row 5.
                        VtIslem.ExecuteNonQuery(@"UPDATE CYDALIO_FTRSUBE SET 
                                        REFERANSKODU = null
                                  WHERE REFERANSKODU = " + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(item.ReferansKodu), kurumKodu);

                        VtIslem.ExecuteNonQuery(@"UPDATE CYDALIO_FTRSUBE SET 
                                        REFERANSKODU = " + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(item.ReferansKodu) + @"
                                  WHERE ID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(item.Id), kurumKodu);
                        #endregion
                    }
                    catch (Oracle.DataAccess.Client.OracleException ex)
                    {
                        _return = "Sube ReferansKodu Guncelleme Yapılamadı(FtrSubeCI)" + ex.Message; return _return;
                    }
                }
            }
            return _return;
        }
    }
}
