/*
 * Reads, saves, deletes and lists rows of CYDALIO_STOKREYON in the schema given by the kurum kodu,
 * in the same pattern as the depot operations. Here a row is keyed by FIRMAID, PARENTID and an int
 * KODU, so records form a tree: SonReyonKodu works per parent and ReyonTable lists the children of
 * one parent. OkuKey resolves the key to an ID, and OkuId loads the row and sets KayitVarmi. Kayit
 * uses OkuId to choose between inserting through VtGalvarexId and only updating, then runs
 * GetUpdate. Every SELECT and DELETE written here filters on ID > 0.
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
    /// CydaLioStokReyonCL için Classın İşlemlerinin Yapıldığı Class(CydaLioStokReyonCI)
    /// </summary>
    public class CydaLioStokReyonCI
    {
        /// <summary>
        /// CydaLioStokReyonCL Classından Id kolonuna göre okuma yapar
        /// </summary>
        /// <param name="pId">CYDALIO_STOKREYON.ID nullable long</param>
        /// <param name="pKurumKodu">Firmanın kurum kodu string.Empty(Kayıt okunacak firmanın schemaname)</param>
        /// <returns>Sonuç olarak Id ile sorgulanıp okunan kolonların Classa set edilmiş halini döndürür CydaLioStokReyonCL</returns>
        public CydaLioStokReyonCL OkuId(long pId, string pKurumKodu)
        {
            // Returned unchanged, with KayitVarmi never set to true, when no row has this ID.
            CydaLioStokReyonCL _Deger = new CydaLioStokReyonCL();
            string _Sql = @"SELECT * FROM CYDALIO_STOKREYON WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId);

            DataTable DBTable = null;
            DBTable = VtIslem.ExecuteReader(_Sql, pKurumKodu);
            if (DBTable.Rows.Count > 0)
            {
                _Deger.KayitVarmi = true;

                // Each property is assigned and the same value is passed to SetDegisenler in one
                // expression.
                _Deger.SetDegisenler(_Deger.Id = ObjeDonustur.GalvarexDbLong(DBTable.Rows[0]["ID"]));
                _Deger.SetDegisenler(_Deger.FirmaId = ObjeDonustur.GalvarexDbLong(DBTable.Rows[0]["FIRMAID"]));
                // PARENTID links the row to its parent. ReyonTable and SonReyonKodu filter on it.
                _Deger.SetDegisenler(_Deger.ParentId = ObjeDonustur.GalvarexDbLong(DBTable.Rows[0]["PARENTID"]));
                // KODU is read as int here, unlike the depot table, where it is long.
                _Deger.SetDegisenler(_Deger.Kodu = ObjeDonustur.GalvarexDbInt(DBTable.Rows[0]["KODU"]));
                _Deger.SetDegisenler(_Deger.Adi = ObjeDonustur.GalvarexDbString(DBTable.Rows[0]["ADI"]));
                _Deger.SetDegisenler(_Deger.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(DBTable.Rows[0]["ILKKAYITKULLANICIID"]));
                _Deger.SetDegisenler(_Deger.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(DBTable.Rows[0]["SONKAYITKULLANICIID"]));
                _Deger.SetDegisenler(_Deger.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(DBTable.Rows[0]["ILKKAYITTARIHI"]));
                _Deger.SetDegisenler(_Deger.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(DBTable.Rows[0]["SONKAYITTARIHI"]));
                _Deger.SetDegisenler(_Deger.LinkId = ObjeDonustur.GalvarexDbLong(DBTable.Rows[0]["LINKID"]));
            }

            return _Deger;
        }

        /// <summary>
        /// CydaLioStokReyonCL Classından Key kolonuna göre okuma yapar
        /// </summary>
        /// <param name="pFirmaId">CYDALIO_STOKREYON.FIRMAID nullable long</param>
        /// <param name="pParentId">CYDALIO_STOKREYON.PARENTID nullable long</param>
        /// <param name="pKodu">CYDALIO_STOKREYON.KODU nullable int</param>
        /// <param name="pKurumKodu">Firmanın kurum kodu string.Empty(Kayıt okunacak firmanın schemaname)</param>
        /// <returns>Sonuç olarak Key ile sorgulanıp okunan kolonların Classa set edilmiş halini döndürür CydaLioStokReyonCL</returns>
        public CydaLioStokReyonCL OkuKey(long pFirmaId, long pParentId, int pKodu, string pKurumKodu)
        {
            CydaLioStokReyonCL _Deger = new CydaLioStokReyonCL();
            // The key has three parts: the same KODU under a different PARENTID is a different
            // row.
            string _Sql = @"SELECT ID 
                            FROM CYDALIO_STOKREYON
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pParentId) + @"
                                  AND KODU =" + SqlVtIslem.SqlKolonEkle(pKodu);

            DataTable DBTable = null;
            DBTable = VtIslem.ExecuteReader(_Sql, pKurumKodu);
            if (DBTable.Rows.Count > 0)
            {
                // A match triggers a second query through OkuId to load the full row.
                _Deger = OkuId(ObjeDonustur.GalvarexLong(DBTable.Rows[0]["ID"]), pKurumKodu);
            }

            return _Deger;
        }


        /// <summary>
        /// Reyon Son kodu verir
        /// </summary>
        public long SonReyonKodu(long pFirmaId, long pParentId, string pKurumKodu)
        {
            // The maximum is taken only among siblings under one parent. For example, codes 1 and
            // 3 under parent 10 give 3, whatever codes exist under other parents.
            return ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(@"SELECT MAX(KODU)
                            FROM CYDALIO_STOKREYON 
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pParentId), pKurumKodu));
        }

        /// <summary>
        /// CydaLioStokReyonCL Classını Kayıt eder
        /// </summary>
        /// <param name="pIslem">Kayıt için kullanılan job</param>
        /// <param name="paramIstek">Global değişkenlerin bulunduğu class</param>
        /// <returns>kaydeden CydaLioStokReyonCL</returns>
        public CydaLioStokReyonCL Kayit(CydaLioStokReyonCL pIslem, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
        {
            string _KurumKodu = paramIstek.KurumKod;
            CydaLioStokReyonCL _Deger = new CydaLioStokReyonCL();
            bool _Varmi = false;
            // An Id of 0 or less skips the lookup and leads to an insert.
            if (pIslem.Id > 0)
            {
                _Deger = OkuId(pIslem.Id, _KurumKodu);
                if (_Deger.KayitVarmi)
                {
                    _Varmi = true;
                }
            }

            // From here the caller's object is stamped with the link, user and date from the
            // request.
            _Deger = pIslem;
            _Deger.SetDegisenler(_Deger.LinkId = paramIstek.LinkNo);
            _Deger.SetDegisenler(_Deger.SonKayitKullaniciId = paramIstek.KullaniciId);
            _Deger.SetDegisenler(_Deger.SonKayitTarihi = ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
            _Deger.SetDegisenler(_Deger.LinkId = paramIstek.LinkNo);
            // Removing the first-record fields keeps updates from overwriting who created the row
            // and when. New rows get them only through VtGalvarexId's extra columns.
            _Deger.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            _Deger.SetDegisenlerKaldir("ILKKAYITTARIHI");

            // Reached for a new record, or when the given Id has no row.
            if (!_Varmi)
            {
                GalvarexIdReturn _IDDon = new GalvarexIdReturn();
                // PARENTID is part of the key passed to VtGalvarexId, alongside FIRMAID and KODU.
                _IDDon = VtIslem.VtGalvarexId("CYDALIO_STOKREYON", new GalvarexColumn { ColAd = "ID", ColValue = 0 },
                    GalvarexIdIslemTuru.OncekilerinMaxSonrakiler0, new List<GalvarexColumn> { new GalvarexColumn { ColAd = "FIRMAID", ColValue = _Deger.FirmaId },
                    new GalvarexColumn { ColAd = "PARENTID", ColValue = _Deger.ParentId },
                    new GalvarexColumn { ColAd = "KODU", ColValue = _Deger.Kodu } }, new List<GalvarexColumn> {
               new GalvarexColumn { ColAd = "ADI", ColValue = _Deger.Adi},
               new GalvarexColumn { ColAd = "ILKKAYITKULLANICIID", ColValue = paramIstek.KullaniciId },
               new GalvarexColumn { ColAd = "ILKKAYITTARIHI", ColValue = paramIstek.SistemTarih }}, _KurumKodu);

                _Deger.SetDegisenler(_Deger.Id = _IDDon.PkValue);
                // Kodu is overwritten with UiValue converted to int, so the stored code is the
                // returned one.
                _Deger.SetDegisenler(_Deger.Kodu = ObjeDonustur.GalvarexInt(_IDDon.UiValue));
            }
            // Runs for both new and existing rows, after Id and Kodu are set for a new one.
            VtIslem.ExecuteNonQuery(_Deger.GetUpdate(), _KurumKodu);

            return _Deger;
        }


        /// <summary>
        /// CydaLioStokReyonCL Classını İptal eder
        /// </summary>
        /// <param name="pId">CYDALIO_STOKREYON.ID nullable long</param>
        /// <param name="paramIstek">Global değişkenlerin bulunduğu class</param>
        /// <returns>Hata mesajı</returns>
        public string Iptal(long pId, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
        {
            // An empty result means success, and also covers pId of 0 or less, where no delete
            // runs.
            string Sonuc = "";
            string _KurumKodu = paramIstek.KurumKod;
            if (pId > 0)
            {
                try
                {
                    VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_STOKREYON WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId), _KurumKodu);
                }
                catch (OracleException ex)
                {
                    // Only OracleException is caught, and its message is appended. Other
                    // exceptions propagate.
                    Sonuc = "İptal edilemiyor(StokGrupCI)-" + ex.Message;
                    return Sonuc;
                }
            }
            return Sonuc;
        }


        /// <summary>
        /// Reyon Ağacı içindeki alt Reyonların tablosunu verir
        /// </summary>        
        public DataTable ReyonTable(long pFirmaId, long pParentId, string pKurumKodu)
        {

            // Returns only the direct children of pParentId. Deeper levels need one call per
            // child, and no type names are added here.
            DataTable _Deger = VtIslem.ExecuteReader(@"SELECT * 
                     FROM CYDALIO_STOKREYON 
                     WHERE ID > 0 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                           AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pParentId) + @"
                     ORDER BY FIRMAID,PARENTID,KODU", pKurumKodu);
            _Deger.TableName = "STOKREYON";
            return _Deger;
        }




    }
}
