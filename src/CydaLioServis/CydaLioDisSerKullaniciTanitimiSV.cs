/*
 * Maintains DisServis users and the services each one is granted. OkuKey and KayitKonumlan turn a
 * firm and code into a user id and hand it to OkuDuzenle. OkuDuzenle builds the read result: the
 * user plus a table of the institution's services, with this user's grants marked. Kayit checks
 * the name and password, then saves the user and rewrites its CYDALIO_DISSERYETKI rows in one
 * transaction before reloading through OkuDuzenle. Iptal removes those rows and cancels the user
 * in one transaction. SabitYukleme and SonKodu return lookup data for the screen.
 */
namespace CydaLio.WS.CydaLioServis
{
    using System;
    using System.Data;
    using System.Transactions;
    using Galvarex.Common;
    using GalvarexDestek.Lib.Vt;
    using Oracle.DataAccess.Client;
    using GalvarexDestek.WS.Vt;
    using LinaDestek.WS.Enum;
    using GalvarexDestek.WS.CIslem;
    using LinaDestek.WS.Db;
    using CydaLio.WS.Db;
    using CydaLio.WS.CIslem;
    using CydaLio.Lib.CLib;
    using CydaLio.Lib.CInterface;
    using Fatura.Lib.CLib;
    using Fatura.WS.CDataBase;
    using Fatura.WS.CIslem;
    using Stok.Lib.CLib;
    using Stok.WS.CDataBase;
    using Stok.WS.CIslem;
    using ServErisim = CydaLio.WS.CydaLioServis.CydaLioServisErisim;
    using LinaDestek.WS.CType;

    public class CydaLioDisSerKullaniciTanitimiSV : ICydaLioDisSerKullaniciTanitimiSV
    {
        /// <summary>
        /// Returns the branch permission table and then the depot permission table for the given
        /// firm and user.
        /// </summary>
        public CydaLioDisKullaniciTanitimiType SabitYukleme(CydaLioDisKullaniciTanitimiType pType)
        {
            CydaLioDisKullaniciTanitimiType rType = new CydaLioDisKullaniciTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            DataTable subeTable = new CydaLioYetkilerCI().SubeYetkiTable(pType.FirmaId, pType.KullaniciId, pType.ServisKontrol.KurumKod);
            rType.Data.Tables.Add(subeTable);
            DataTable depoTable = new CydaLioYetkilerCI().DepoYetkiTable(pType.FirmaId, pType.KullaniciId, false, pType.ServisKontrol.KurumKod);
            rType.Data.Tables.Add(depoTable);
            return rType;
        }

        public CydaLioDisKullaniciTanitimiType SonKodu(CydaLioDisKullaniciTanitimiType pType)
        {
            CydaLioDisKullaniciTanitimiType rType = new CydaLioDisKullaniciTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            rType.SonKodu = new CydaLioDisSerKullaniciCI().SonDisKullaniciKodu(pType.DisKullaniciCLib.FirmaId, pType.ServisKontrol.KurumKod);
            return rType;
        }

        /// <summary>
        /// The id is resolved from firm and code, and the result is built through OkuDuzenle so the
        /// permission table comes with the user.
        /// </summary>
        public CydaLioDisKullaniciTanitimiType OkuKey(CydaLioDisKullaniciTanitimiType pType)
        {
            CydaLioDisKullaniciTanitimiType rType = new CydaLioDisKullaniciTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            long id = new CydaLioDisSerKullaniciCI().OkuKeyIdReturn(pType.DisKullaniciCLib.FirmaId, pType.DisKullaniciCLib.Kodu, pType.ServisKontrol.KurumKod);
            return this.OkuDuzenle(id, pType.ServisKontrol.KurumKod);
        }

        /// <summary>
        /// Rows for the request's KurumKod are taken from the DisServisCL permission table. If
        /// there are none, the method returns a no-permission message before reading the user.
        /// Otherwise the matching rows are copied, and each YETKISERVISID this user holds in
        /// CYDALIO_DISSERYETKI sets YETKI to 1 on copied rows with the same id. Rows with no match
        /// keep the YETKI value they were copied with.
        /// </summary>
        CydaLioDisKullaniciTanitimiType OkuDuzenle(long pId, string pKurumKodu)
        {
            CydaLioDisKullaniciTanitimiType rType = new CydaLioDisKullaniciTanitimiType();
            var kurumYetkiTable = new CydaLio.Lib.CLib.DisServisCL().DisServisKurumYetkiTable();
            // A null code becomes empty and single quotes are doubled, so the code stays a literal
            // inside the DataTable.Select filter. For example, O'K becomes KURUMKOD='O''K'.
            string kurumFiltre = "KURUMKOD='" + (pKurumKodu ?? string.Empty).Replace("'", "''") + "'";
            if (kurumYetkiTable.Select(kurumFiltre).Length == 0)
            {
                rType.IslemSonuc = true;
                rType.IslemSonucAciklama = "Servis Okuma Yetkiniz Yok";
                return rType;
            }
            rType.DisKullaniciCLib = new CydaLioDisSerKullaniciCI().OkuId(pId, pKurumKodu);
            // CopyToDataTable creates a separate table, so setting YETKI below leaves the
            // DisServisCL table unchanged.
            DataTable yetkiTable = kurumYetkiTable.Select(kurumFiltre).CopyToDataTable();
            yetkiTable.TableName = "DISSERVISKURUMYETKI";
            foreach (DataRow drYetki in VtIslem.ExecuteReader(@"SELECT DISSERVISKULLANICIID,YETKISERVISID
                     FROM CYDALIO_DISSERYETKI
                     WHERE DISSERVISKULLANICIID =" + SqlVtIslem.SqlKolonEkle(pId), pKurumKodu).Rows)
            {
                foreach (DataRow drYetkiTable in yetkiTable.Rows)
                {
                    if (ObjeDonustur.GalvarexLong(drYetki["YETKISERVISID"]) == ObjeDonustur.GalvarexLong(drYetkiTable["YETKISERVISID"]))
                        drYetkiTable["YETKI"] = 1;
                }
            }
            rType.Data.Tables.Add(yetkiTable);
            return rType;
        }

        public CydaLioDisKullaniciTanitimiType Kayit(CydaLioDisKullaniciTanitimiType pType)
        {
            CydaLioDisKullaniciTanitimiType rType = new CydaLioDisKullaniciTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // Each check covers null as well as blank values through GalvarexString, and the name is
            // checked after trimming.
            if (ObjeDonustur.GalvarexString(pType.DisKullaniciCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.DisKullaniciCLib.Adi).Trim().Equals(""))
            {
                rType.IslemSonuc = true;
                rType.IslemSonucAciklama = "Adı boş geçilemez(CydaLioDisKullaniciTanitimiSV)";
                return rType;
            }
            // Unlike the name, the password is not trimmed, so a value made only of spaces passes
            // this check.
            if (ObjeDonustur.GalvarexString(pType.DisKullaniciCLib.Sifre).Length <= 0 || ObjeDonustur.GalvarexString(pType.DisKullaniciCLib.Sifre).Equals(""))
            {
                rType.IslemSonuc = true;
                rType.IslemSonucAciklama = "Şifre boş geçilemez(CydaLioDisKullaniciTanitimiSV)";
                return rType;
            }
            // The user save, the delete of old permissions and the inserts of new ones share one
            // scope. An OracleException in the delete or inserts disposes it without Complete and
            // rolls back all three, including the user record. Any other exception also leaves the
            // scope without Complete.
            using (TransactionScope tsI = new TransactionScope())
            {
                rType.DisKullaniciCLib = new CydaLioDisSerKullaniciCI().Kayit(pType.DisKullaniciCLib, pType.ServisKontrol);
                try
                {
                    // Permissions are replaced, not merged. Every existing row for the user is
                    // deleted, then one row is inserted per entry in DisSerKullaniciYetkiCLib, so
                    // an empty list leaves the user with none.
                    VtIslem.ExecuteNonQuery(@"DELETE FROM CYDALIO_DISSERYETKI WHERE DISSERVISKULLANICIID =" + SqlVtIslem.SqlKolonEkle(rType.DisKullaniciCLib.Id), pType.ServisKontrol.KurumKod);
                }
                catch (OracleException hata)
                {
                    tsI.Dispose();
                    rType.IslemSonuc = true;
                    rType.IslemSonucAciklama = hata.Message;
                    return rType;
                }
                foreach (CydaLioDisSerKullaniciYetkiCL yetkiCLib in pType.DisSerKullaniciYetkiCLib)
                {
                    try
                    {
                        VtIslem.ExecuteNonQuery(@"INSERT INTO CYDALIO_DISSERYETKI (DISSERVISKULLANICIID,
                                                                    YETKISERVISID) 
                                 VALUES(" + rType.DisKullaniciCLib.Id.ToString() + "," + yetkiCLib.YetkiServisId.ToString() + ")", pType.ServisKontrol.KurumKod);

                    }
                    catch (OracleException hata)
                    {
                        tsI.Dispose();
                        rType.IslemSonuc = true;
                        rType.IslemSonucAciklama = hata.Message;
                        return rType;
                    }
                }
                tsI.Complete();
            }
            // The reload runs after the scope has ended, using the id returned by the save, so the
            // result shows the committed user and its permission marks.
            rType = this.OkuDuzenle(rType.DisKullaniciCLib.Id, pType.ServisKontrol.KurumKod);
            return rType;
        }

        /// <summary>
        /// Permission rows are deleted first, then the user record is cancelled, both in one scope.
        /// Each early return skips Complete, so a failed cancel also restores the deleted
        /// permission rows.
        /// </summary>
        public CydaLioDisKullaniciTanitimiType Iptal(CydaLioDisKullaniciTanitimiType pType)
        {
            CydaLioDisKullaniciTanitimiType rType = new CydaLioDisKullaniciTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            using (TransactionScope tsI = new TransactionScope())
            {
                try
                {
                    VtIslem.ExecuteNonQuery(@"DELETE FROM CYDALIO_DISSERYETKI WHERE DISSERVISKULLANICIID =" + SqlVtIslem.SqlKolonEkle(pType.Id), pType.ServisKontrol.KurumKod);
                }
                catch (OracleException hata)
                {
                    rType.IslemSonuc = true;
                    rType.IslemSonucAciklama = "İptal edilemiyor(CydaLioDisSerKullaniciTanitimiSV)" + hata.Message;
                    return rType;
                }
                string sonucStr = new CydaLioDisSerKullaniciCI().Iptal(pType.Id, pType.ServisKontrol);
                if (sonucStr.Length > 0)
                {
                    rType.IslemSonuc = true;
                    rType.IslemSonucAciklama = sonucStr;
                    return rType;
                }
                rType = this.OkuDuzenle(rType.Id, pType.ServisKontrol.KurumKod);
                tsI.Complete();
            }
            return rType;
        }

        /// <summary>
        /// Steps first, previous, next or last by KODU within the firm over
        /// CYDALIO_DISSERKULLANICI. Only the four listed commands build a query, and previous and
        /// next are measured from the request's current Kodu.
        /// </summary>
        public CydaLioDisKullaniciTanitimiType KayitKonumlan(string pKomut, CydaLioDisKullaniciTanitimiType pType)
        {
            CydaLioDisKullaniciTanitimiType rType = new CydaLioDisKullaniciTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string vTabAdi = "CYDALIO_DISSERKULLANICI";
            string vSelectKomut = "";
            if (pKomut == "KAYITILK")
            {
                vSelectKomut = @"SELECT MIN(KODU) AS KODU
                         FROM " + vTabAdi + @"
                         WHERE ID > 0 
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.DisKullaniciCLib.FirmaId);
            }
            if (pKomut == "KAYITONCEKI")
            {
                vSelectKomut = @"SELECT MAX(KODU) AS KODU
                         FROM " + vTabAdi + @" 
                         WHERE ID > 0                                
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.DisKullaniciCLib.FirmaId) + @" 
                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.DisKullaniciCLib.Kodu);
            }
            if (pKomut == "KAYITSONRAKI")
            {
                vSelectKomut = @"SELECT MIN(KODU) AS KODU
                         FROM " + vTabAdi + @" 
                         WHERE ID > 0 
                               AND FIRMAID =" + pType.DisKullaniciCLib.FirmaId.ToString() + @" 
                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.DisKullaniciCLib.Kodu);
            }
            if (pKomut == "KAYITSON")
            {
                vSelectKomut = @"SELECT MAX(KODU) AS KODU 
                         FROM " + vTabAdi + @" 
                         WHERE ID > 0 
                               AND FIRMAID =" + pType.DisKullaniciCLib.FirmaId.ToString();
            }
            // The code found is turned back into an id and passed to OkuDuzenle, so the permission
            // table is included. For example, with codes 2, 5 and 9, KAYITILK yields 2 and
            // KAYITSON yields 9.
            long kodu = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(vSelectKomut, pType.ServisKontrol.KurumKod));
            long id = new CydaLioDisSerKullaniciCI().OkuKeyIdReturn(pType.DisKullaniciCLib.FirmaId, kodu, pType.ServisKontrol.KurumKod);
            return this.OkuDuzenle(id, pType.ServisKontrol.KurumKod);
        }
    }
}
