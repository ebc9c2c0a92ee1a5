/*
 * Reads, saves, deletes and lists rows of CYDALIO_STOKDEPO in the schema named by the kurum kodu,
 * which is passed in or taken from the request. OkuId fills a CydaLioStokDepoCL from one row and
 * sets KayitVarmi when it is found. OkuKey finds the ID by FIRMAID and KODU, then hands it to
 * OkuId, so both return the same shape. Kayit calls OkuId to choose between inserting through
 * VtGalvarexId and only updating, and then runs the object's GetUpdate statement. Every SELECT and
 * DELETE written here filters on ID > 0, and values enter the SQL text through
 * SqlVtIslem.SqlKolonEkle.
 */
using System.Collections.Generic;
using System.Data;
using LinaDestek.Lib.Enum;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.Lib.Vt;
using Galvarex.Common;
using CydaLio.Lib.CLib;
using Oracle.DataAccess.Client;

namespace CydaLio.WS.CIslem
{
    /// <summary>
    /// CydaLioStokDepoCL için Classın İşlemlerinin Yapıldığı Class(CydaLioStokDepoCI)
    /// </summary>
    public class CydaLioStokDepoCI
    {
        /// <summary>
        /// CydaLioStokDepoCL Classından Id kolonuna göre okuma yapar
        /// </summary>
        /// <param name="pId">CYDALIO_STOKDEPO.ID nullable long</param>
        /// <param name="pKurumKodu">Firmanın kurum kodu string.Empty(Kayıt okunacak firmanın schemaname)</param>
        /// <returns>Sonuç olarak Id ile sorgulanıp okunan kolonların Classa set edilmiş halini döndürür CydaLioStokDepoCL</returns>
        public CydaLioStokDepoCL OkuId(long pId, string pKurumKodu)
        {
            // When no row matches, this fresh object is returned with KayitVarmi never set to
            // true, so callers test that flag instead of checking for null.
            CydaLioStokDepoCL _Deger = new CydaLioStokDepoCL();
            string _Sql = @"SELECT * FROM CYDALIO_STOKDEPO WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId);

            DataTable DBTable = null;
            DBTable = VtIslem.ExecuteReader(_Sql, pKurumKodu);
            // Only Rows[0] is read.
            if (DBTable.Rows.Count > 0)
            {
                _Deger.KayitVarmi = true;

                // Each line assigns a property and passes the assigned value to SetDegisenler in
                // the same expression.
                _Deger.SetDegisenler(_Deger.Id = ObjeDonustur.GalvarexDbLong(DBTable.Rows[0]["ID"]));
                _Deger.SetDegisenler(_Deger.FirmaId = ObjeDonustur.GalvarexDbLong(DBTable.Rows[0]["FIRMAID"]));
                _Deger.SetDegisenler(_Deger.Kodu = ObjeDonustur.GalvarexDbLong(DBTable.Rows[0]["KODU"]));
                _Deger.SetDegisenler(_Deger.Adi = ObjeDonustur.GalvarexDbString(DBTable.Rows[0]["ADI"]));
                _Deger.SetDegisenler(_Deger.YetkiliAdiSoyadi = ObjeDonustur.GalvarexDbString(DBTable.Rows[0]["YETKILIADISOYADI"]));
                _Deger.SetDegisenler(_Deger.ReferansKodu = ObjeDonustur.GalvarexDbString(DBTable.Rows[0]["REFERANSKODU"]));
                // DEPOTURU is kept as a raw int here, and DepoTable turns the values 1 to 4 into
                // names.
                _Deger.SetDegisenler(_Deger.DepoTuru = ObjeDonustur.GalvarexDbInt(DBTable.Rows[0]["DEPOTURU"]));
                _Deger.SetDegisenler(_Deger.ETicaretteGosterilirMi = ObjeDonustur.GalvarexDbInt(DBTable.Rows[0]["ETICARETTEGOSTERILIRMI"]));
                _Deger.SetDegisenler(_Deger.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(DBTable.Rows[0]["ILKKAYITKULLANICIID"]));
                _Deger.SetDegisenler(_Deger.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(DBTable.Rows[0]["SONKAYITKULLANICIID"]));
                _Deger.SetDegisenler(_Deger.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(DBTable.Rows[0]["ILKKAYITTARIHI"]));
                _Deger.SetDegisenler(_Deger.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(DBTable.Rows[0]["SONKAYITTARIHI"]));
                _Deger.SetDegisenler(_Deger.LinkId = ObjeDonustur.GalvarexDbLong(DBTable.Rows[0]["LINKID"]));
            }

            return _Deger;
        }

        /// <summary>
        /// CydaLioStokDepoCL Classından Key kolonuna göre okuma yapar
        /// </summary>
        /// <param name="pFirmaId">CYDALIO_STOKDEPO.FIRMAID nullable long</param>
        /// <param name="pKodu">CYDALIO_STOKDEPO.KODU nullable long</param>
        /// <param name="pKurumKodu">Firmanın kurum kodu string.Empty(Kayıt okunacak firmanın schemaname)</param>
        /// <returns>Sonuç olarak Key ile sorgulanıp okunan kolonların Classa set edilmiş halini döndürür CydaLioStokDepoCL</returns>
        public CydaLioStokDepoCL OkuKey(long pFirmaId, long pKodu, string pKurumKodu)
        {
            CydaLioStokDepoCL _Deger = new CydaLioStokDepoCL();
            // Only ID is selected, and the full row is then loaded by OkuId, so a hit costs two
            // queries.
            string _Sql = @"SELECT ID 
                            FROM CYDALIO_STOKDEPO
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                                  
                                  AND KODU =" + SqlVtIslem.SqlKolonEkle(pKodu);

            DataTable DBTable = null;
            DBTable = VtIslem.ExecuteReader(_Sql, pKurumKodu);
            if (DBTable.Rows.Count > 0)
            {
                _Deger = OkuId(ObjeDonustur.GalvarexLong(DBTable.Rows[0]["ID"]), pKurumKodu);
            }

            return _Deger;
        }


        /// <summary>
        /// Depo Son kodu verir
        /// </summary>
        public long SonDepoKodu(long pFirmaId, string pKurumKodu)
        {
            // Returns the current largest KODU for the firm, not the next free one. For example,
            // codes 1, 2 and 5 give 5.
            return ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(@"SELECT MAX(KODU)
                            FROM CYDALIO_STOKDEPO
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId), pKurumKodu));

        }

        /// <summary>
        /// CydaLioStokDepoCL Classını Kayıt eder
        /// </summary>
        /// <param name="pIslem">Kayıt için kullanılan job</param>
        /// <param name="paramIstek">Global değişkenlerin bulunduğu class</param>
        /// <returns>kaydeden CydaLioStokDepoCL</returns>
        public CydaLioStokDepoCL Kayit(CydaLioStokDepoCL pIslem, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
        {
            string _KurumKodu = paramIstek.KurumKod;
            CydaLioStokDepoCL _Deger = new CydaLioStokDepoCL();
            bool _Varmi = false;
            // An Id of 0 or less skips the lookup, so the record is treated as new and inserted.
            if (pIslem.Id > 0)
            {
                _Deger = OkuId(pIslem.Id, _KurumKodu);
                if (_Deger.KayitVarmi)
                {
                    _Varmi = true;
                }
            }

            // From here the caller's pIslem is the object that is stamped and saved.
            _Deger = pIslem;
            _Deger.SetDegisenler(_Deger.LinkId = paramIstek.LinkNo);
            _Deger.SetDegisenler(_Deger.SonKayitKullaniciId = paramIstek.KullaniciId);
            // The last-saved date comes from the request's SistemTarih, not from the server clock.
            _Deger.SetDegisenler(_Deger.SonKayitTarihi = ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
            _Deger.SetDegisenler(_Deger.LinkId = paramIstek.LinkNo);
            // First-record user and date are dropped from the changed set so an update never
            // overwrites them. For a new row they are written only through the extra columns
            // passed to VtGalvarexId below.
            _Deger.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            _Deger.SetDegisenlerKaldir("ILKKAYITTARIHI");

            // Runs when Id was 0 or less, or when an Id was given but OkuId found no row with it.
            if (!_Varmi)
            {
                GalvarexIdReturn _IDDon = new GalvarexIdReturn();
                // Creates the row through VtGalvarexId. The ID column starts at 0, FIRMAID and
                // KODU are passed as the key columns, and ADI plus the first-record user and date
                // as extra columns. The mode OncekilerinMaxSonrakiler0 is passed through
                // unchanged.
                _IDDon = VtIslem.VtGalvarexId("CYDALIO_STOKDEPO", new GalvarexColumn { ColAd = "ID", ColValue = 0 },
                    GalvarexIdIslemTuru.OncekilerinMaxSonrakiler0, new List<GalvarexColumn> { new GalvarexColumn { ColAd = "FIRMAID", ColValue = _Deger.FirmaId },
                    new GalvarexColumn { ColAd = "KODU", ColValue = _Deger.Kodu } }, new List<GalvarexColumn> {
               new GalvarexColumn { ColAd = "ADI", ColValue = _Deger.Adi},
               new GalvarexColumn { ColAd = "ILKKAYITKULLANICIID", ColValue = paramIstek.KullaniciId },
               new GalvarexColumn { ColAd = "ILKKAYITTARIHI", ColValue = paramIstek.SistemTarih }}, _KurumKodu);

                // Id takes PkValue and Kodu takes UiValue from the insert result, so the saved
                // Kodu is the returned one and not necessarily the one the caller sent.
                _Deger.SetDegisenler(_Deger.Id = _IDDon.PkValue);
                _Deger.SetDegisenler(_Deger.Kodu = ObjeDonustur.GalvarexLong(_IDDon.UiValue));
            }
            // Runs for both new and existing rows. For a new row it comes after the insert, once
            // Id and Kodu hold the returned values.
            VtIslem.ExecuteNonQuery(_Deger.GetUpdate(), _KurumKodu);

            return _Deger;
        }


        /// <summary>
        /// CydaLioStokDepoCL Classını İptal eder
        /// </summary>
        /// <param name="pId">CYDALIO_STOKDEPO.ID nullable long</param>
        /// <param name="paramIstek">Global değişkenlerin bulunduğu class</param>
        /// <returns>Hata mesajı</returns>
        public string Iptal(long pId, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
        {
            // An empty string means success. It is also returned for pId of 0 or less, in which
            // case nothing is deleted.
            string Sonuc = "";
            string _KurumKodu = paramIstek.KurumKod;
            if (pId > 0)
            {
                try
                {
                    VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_STOKDEPO WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId), _KurumKodu);
                }
                catch (OracleException ex)
                {
                    // Only OracleException is turned into a message. Any other exception
                    // propagates to the caller.
                    Sonuc = "İptal edilemiyor(StokDepoCI)" + ex.Message;
                    return Sonuc;
                }
            }
            return Sonuc;
        }


        /// <summary>
        /// Firmanın depolarının tablosunu verir
        /// </summary>        
        public DataTable DepoTable(long pFirmaId, string pKurumKodu)
        {

            // DEPOTURUADI labels types 1 to 4, and any other value gives NULL because the CASE has
            // no ELSE. Since one firm is selected, the ORDER BY effectively sorts by KODU.
            DataTable _Deger = VtIslem.ExecuteReader(@"SELECT D.*,
                            CASE D.DEPOTURU
                                 WHEN 1 THEN 'Standart' 
                                 WHEN 2 THEN 'Antrepo' 
                                 WHEN 3 THEN 'Emanet' 
                                 WHEN 4 THEN 'Değişim' 
                            END DEPOTURUADI      
                     FROM CYDALIO_STOKDEPO D
                     WHERE ID > 0 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"                           
                     ORDER BY FIRMAID,KODU", pKurumKodu);
            // The table name STOKDEPO is set on the returned DataTable.
            _Deger.TableName = "STOKDEPO";
            return _Deger;
        }




    }
}
