/*
 * Handles special codes in CYDALIO_STOKOZELKOD, where each company keeps separate code lists told
 * apart by TIP. The methods mirror the label class: OkuId and OkuKey load one record, SonOzelKodu
 * gives the highest code within one company and type, and Kayit inserts through VtGalvarexId or
 * updates through GetUpdate. Iptal deletes by Id, and OzelKodTable lists one type. TIP joins
 * FIRMAID and KODU in the key, and Tip and Kodu are read as int.
 */
using CydaLio.Lib.CLib;
using System.Data;
using System.Collections.Generic;
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;

namespace CydaLio.WS.CIslem
{
    public class CydaLioStokOzelKodCI
        {
        /// <summary>
        /// Tip and Kodu come back as int through GalvarexDbInt. A non-positive or unknown pId
        /// returns the object as constructed, with KayitVarmi not set to true.
        /// </summary>
        public CydaLioStokOzelKodCL OkuId(long pId, string pKurumKodu)
            {
            CydaLioStokOzelKodCL ClsSonuc = new CydaLioStokOzelKodCL();
            string strSql;
            strSql = "SELECT * FROM CYDALIO_STOKOZELKOD WHERE ID > 0 "
                     + " AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
            DataTable dt = null;
            dt = VtIslem.ExecuteReader(strSql, pKurumKodu);
            if (dt.Rows.Count > 0)
                {
                ClsSonuc.KayitVarmi = true;
                ClsSonuc.SetDegisenler(ClsSonuc.Id = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ID"]));
                ClsSonuc.SetDegisenler(ClsSonuc.FirmaId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
                ClsSonuc.SetDegisenler(ClsSonuc.Tip = ObjeDonustur.GalvarexDbInt(dt.Rows[0]["TIP"]));
                ClsSonuc.SetDegisenler(ClsSonuc.Kodu = ObjeDonustur.GalvarexDbInt(dt.Rows[0]["KODU"]));
                ClsSonuc.SetDegisenler(ClsSonuc.Adi = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ADI"]));
                ClsSonuc.SetDegisenler(ClsSonuc.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
                ClsSonuc.SetDegisenler(ClsSonuc.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
                ClsSonuc.SetDegisenler(ClsSonuc.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
                ClsSonuc.SetDegisenler(ClsSonuc.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
                ClsSonuc.SetDegisenler(ClsSonuc.LinkId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
                }

            return ClsSonuc;
            }

        /// <summary>
        /// pTip is a long here, while the record holds Tip as an int. The lookup is by company,
        /// type and code, and the ID found is reloaded in full through OkuId.
        /// </summary>
        public CydaLioStokOzelKodCL OkuKey(long pFirmaId, long pTip, int pKodu, string pKurumKodu)
        {
            CydaLioStokOzelKodCL ClsSonuc = new CydaLioStokOzelKodCL();
            string strSql;
            strSql = @"SELECT ID 
                            FROM CYDALIO_STOKOZELKOD
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND TIP =" + SqlVtIslem.SqlKolonEkle(pTip) + @"
                                  AND KODU =" + SqlVtIslem.SqlKolonEkle(pKodu);
            DataTable dt = null;
            dt = VtIslem.ExecuteReader(strSql, pKurumKodu);
            if (dt.Rows.Count > 0)
                {
                ClsSonuc = OkuId(ObjeDonustur.GalvarexLong(dt.Rows[0]["ID"]), pKurumKodu);
                }

            return ClsSonuc;
            }

        /// <summary>
        /// Numbering runs per company and type. For example, with TIP 2 holding codes 1 to 4 and
        /// TIP 3 holding code 10, a call for TIP 2 returns 4. A type with no rows makes MAX return
        /// NULL before GalvarexLong converts it.
        /// </summary>
        public long SonOzelKodu(long pFirmaId, long pTip, string pKurumKodu)
            {
            return ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(@"SELECT MAX(KODU) 
                            FROM CYDALIO_STOKOZELKOD
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND TIP =" + SqlVtIslem.SqlKolonEkle(pTip), pKurumKodu));
            }
        /// <summary>
        /// Same save path as the other classes. On insert, TIP is sent with FIRMAID and KODU as key
        /// columns, and the returned UiValue is converted with GalvarexInt to fill the int Kodu.
        /// </summary>
        public CydaLioStokOzelKodCL Kayit(CydaLioStokOzelKodCL pIslem, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
            {
            string strKurumKod = paramIstek.KurumKod;
            CydaLioStokOzelKodCL pEski = new CydaLioStokOzelKodCL();
            bool boKayitVar = false;
            if (pIslem.Id > 0)
                {
                pEski = OkuId(pIslem.Id, strKurumKod);
                if (pEski.KayitVarmi)
                    {
                    boKayitVar = true;
                    }
                }

            // The caller's values are saved from here on; the OkuId read above only decided
            // between insert and update.
            pEski = pIslem;

            pEski.SetDegisenler(pEski.LinkId = paramIstek.LinkNo);
            pEski.SetDegisenler(pEski.SonKayitKullaniciId = paramIstek.KullaniciId);
            pEski.SetDegisenler(pEski.SonKayitTarihi = ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
            pEski.SetDegisenler(pEski.LinkId = paramIstek.LinkNo);

            // The first-record audit columns are kept out of the tracked set, so the closing
            // statement does not write them.
            pEski.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            pEski.SetDegisenlerKaldir("ILKKAYITTARIHI");

            // A new code gets its Id and Kodu from VtGalvarexId before the shared statement below
            // runs.
            if (!boKayitVar)
                {

                GalvarexIdReturn GalvarexIdReturn = new GalvarexIdReturn();
                GalvarexIdReturn = VtIslem.VtGalvarexId("CYDALIO_STOKOZELKOD",
                    new GalvarexColumn()
                        {
                        ColAd = "ID",
                        ColValue = 0
                        },
                    GalvarexIdIslemTuru.Max,
                    new List<GalvarexColumn>()
                        {
                        new GalvarexColumn()
                            {
                            ColAd = "FIRMAID",
                            ColValue = pEski.FirmaId
                            },
                        new GalvarexColumn()
                            {
                            ColAd = "TIP",
                            ColValue = pEski.Tip
                            },
                        new GalvarexColumn()
                            {
                            ColAd = "KODU",
                            ColValue = pEski.Kodu
                            }
                        },

                    new List<GalvarexColumn>()
                        {
                        new GalvarexColumn()
                            {
                            ColAd = "ADI",
                            ColValue = pEski.Adi
                            },
                        new GalvarexColumn()
                            {
                            ColAd = "ILKKAYITKULLANICIID",
                            ColValue = paramIstek.KullaniciId
                            },
                        new GalvarexColumn()
                            {
                            ColAd = "ILKKAYITTARIHI",
                            ColValue = paramIstek.SistemTarih
                            }
                        },
                        strKurumKod);

                pEski.SetDegisenler(pEski.Id = GalvarexIdReturn.PkValue);
                pEski.SetDegisenler(pEski.Kodu = ObjeDonustur.GalvarexInt(GalvarexIdReturn.UiValue));
                }

            // Runs for both inserts and updates, writing the fields tracked through SetDegisenler,
            // including the audit stamps set above.
            VtIslem.ExecuteNonQuery(pEski.GetUpdate(), strKurumKod);

            return pEski;
            }
        /// <summary>
        /// An empty string means the delete ran or pId was not positive. An OracleException is
        /// returned as its message after a fixed prefix, and other exceptions propagate.
        /// </summary>
        public string Iptal(long pId, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
            {
            string str = "";
            string strKurumKod = paramIstek.KurumKod;
            

            if (pId > 0)
                {
                try
                    {
                    VtIslem.ExecuteNonQuery(@"DELETE FROM CYDALIO_STOKOZELKOD WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId), strKurumKod);
                    }
                catch (Oracle.DataAccess.Client.OracleException e)
                    {
                    str = "İptal edilemiyor(CydaLioStokOzelKodCI)" + e.Message;
                    return str;
                    }
                }

            return str;
            }

        /// <summary>
        /// Lists one type of one company, sorted by code, as a table named STOKOZELKOD. Rows of
        /// other types are excluded by the TIP filter.
        /// </summary>
        public DataTable OzelKodTable(long pFirmaId, long pTip, string pKurumKodu)
            {
            DataTable dt = VtIslem.ExecuteReader(@"SELECT * 
                     FROM CYDALIO_STOKOZELKOD
                     WHERE ID > 0 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                           AND TIP =" + SqlVtIslem.SqlKolonEkle(pTip) + @"
                     ORDER BY FIRMAID,TIP,KODU", pKurumKodu);

            dt.TableName = "STOKOZELKOD";
            return dt;
            }
        }
}
