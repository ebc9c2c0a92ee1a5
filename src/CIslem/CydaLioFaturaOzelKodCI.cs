/*
 * Reads, saves and deletes rows of CYDALIO_FTROZELKOD, each identified within a company by the TUR
 * and TIP pair plus KODU. OkuKey, SonOzelKodu and FtrOzelKodTable all filter on company, TUR and
 * TIP, and OkuKey reloads the found row through OkuId. Kayit checks for an existing row with OkuId
 * and creates a missing one through VtGalvarexId, keyed on all four columns. It then always runs
 * GetUpdate. Only rows with a positive ID are read or deleted.
 */
using System.Data;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;
using CydaLio.Lib.CLib;
using Oracle.DataAccess.Client;

namespace CydaLio.WS.CIslem
{
    public class CydaLioFaturaOzelKodCI
    {
        /// <summary>
        /// Loads one row by ID, setting KayitVarmi and each field only when found; TUR, TIP and
        /// KODU are read as ints.
        /// </summary>
        public CydaLioFaturaOzelKodCL OkuId(long pId, string pKurumKodu)
        {
            var vClass = new CydaLioFaturaOzelKodCL();
            var cSql = "SELECT * FROM CYDALIO_FTROZELKOD WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
            DataTable vTable = null;
            vTable = VtIslem.ExecuteReader(cSql, pKurumKodu);
            if (vTable.Rows.Count > 0)
            {
                vClass.KayitVarmi = true;
                vClass.SetDegisenler(vClass.Id = Galvarex.Common.ObjeDonustur.GalvarexDbLong(vTable.Rows[0]["ID"]));
                vClass.SetDegisenler(vClass.FirmaId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(vTable.Rows[0]["FIRMAID"]));
                vClass.SetDegisenler(vClass.Tur = Galvarex.Common.ObjeDonustur.GalvarexDbInt(vTable.Rows[0]["TUR"]));
                vClass.SetDegisenler(vClass.Tip = Galvarex.Common.ObjeDonustur.GalvarexDbInt(vTable.Rows[0]["TIP"]));
                vClass.SetDegisenler(vClass.Kodu = Galvarex.Common.ObjeDonustur.GalvarexDbInt(vTable.Rows[0]["KODU"]));
                vClass.SetDegisenler(vClass.Adi = Galvarex.Common.ObjeDonustur.GalvarexDbString(vTable.Rows[0]["ADI"]));
                vClass.SetDegisenler(vClass.IlkKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(vTable.Rows[0]["ILKKAYITKULLANICIID"]));
                vClass.SetDegisenler(vClass.SonKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(vTable.Rows[0]["SONKAYITKULLANICIID"]));
                vClass.SetDegisenler(vClass.IlkKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(vTable.Rows[0]["ILKKAYITTARIHI"]));
                vClass.SetDegisenler(vClass.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(vTable.Rows[0]["SONKAYITTARIHI"]));
                vClass.SetDegisenler(vClass.LinkId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(vTable.Rows[0]["LINKID"]));
            }

            return vClass;
        }

        /// <summary>
        /// The parameters come as pTip then pTur while the SQL tests TUR first. Both are matched by
        /// column name, so the order has no effect. The found ID is reloaded through OkuId, the
        /// first match wins, and no match gives the unfilled object.
        /// </summary>
        public CydaLioFaturaOzelKodCL OkuKey(long pFirmaId, long pTip, long pTur, int pKodu, string pKurumKodu)
        {
            var vClass = new CydaLioFaturaOzelKodCL();
            var cSql = @"SELECT ID 
                            FROM CYDALIO_FTROZELKOD
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND TUR =" + SqlVtIslem.SqlKolonEkle(pTur) + @"          
                                  AND TIP =" + SqlVtIslem.SqlKolonEkle(pTip) + @"
                                  AND KODU =" + SqlVtIslem.SqlKolonEkle(pKodu);
            DataTable vTable = null;
            vTable = VtIslem.ExecuteReader(cSql, pKurumKodu);
            if (vTable.Rows.Count > 0)
            {
                vClass = OkuId(Galvarex.Common.ObjeDonustur.GalvarexLong(vTable.Rows[0]["ID"]), pKurumKodu);
            }

            return vClass;
        }

        /// <summary>
        /// Returns the highest code used for this company, kind and type; the caller adds one to
        /// offer the next code. With no rows MAX is NULL, and the result is whatever GalvarexLong
        /// makes of that.
        /// </summary>
        public long SonOzelKodu(long pFirmaId, long pTip, long pTur, string pKurumKodu)
        {
            return Galvarex.Common.ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(@"SELECT MAX(KODU)
                            FROM CYDALIO_FTROZELKOD
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND TUR =" + SqlVtIslem.SqlKolonEkle(pTur) + @"
                                  AND TIP =" + SqlVtIslem.SqlKolonEkle(pTip), pKurumKodu));
        }

        /// <summary>
        /// Saves a row and returns the caller's own object with link, last user and last date taken
        /// from the request. OkuId only decides whether an insert comes first.
        /// </summary>
        public CydaLioFaturaOzelKodCL Kayit(CydaLioFaturaOzelKodCL pIslem, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
        {
            var cKurumKodu = paramIstek.KurumKod;
            var vClass = new CydaLioFaturaOzelKodCL();
            var vEskiVarmi = false;
            if (pIslem.Id > 0)
            {
                vClass = OkuId(pIslem.Id, cKurumKodu);
                if (vClass.KayitVarmi) vEskiVarmi = true;
            }

            vClass = pIslem;
            vClass.SetDegisenler(vClass.LinkId = paramIstek.LinkNo);
            vClass.SetDegisenler(vClass.SonKayitKullaniciId = paramIstek.KullaniciId);
            vClass.SetDegisenler(vClass.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
            vClass.SetDegisenler(vClass.LinkId = paramIstek.LinkNo);
            // Creation user and date are dropped from the SetDegisenler set before GetUpdate is
            // built. They are written only by the insert below.
            vClass.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            vClass.SetDegisenlerKaldir("ILKKAYITTARIHI");
            if (!vEskiVarmi)
            {
                var GalvarexReturn = new GalvarexIdReturn();
                // The first list holds the key columns FIRMAID, TUR, TIP and KODU. The second
                // holds ADI and the creation user and date. PkValue and UiValue come back.
                GalvarexReturn = VtIslem.VtGalvarexId("CYDALIO_FTROZELKOD", new GalvarexColumn { ColAd = "ID", ColValue = 0 },
                    GalvarexIdIslemTuru.OtomatikArttir,
                    new System.Collections.Generic.List<GalvarexColumn>
                    {
                        new GalvarexColumn {ColAd = "FIRMAID", ColValue = vClass.FirmaId},
                        new GalvarexColumn {ColAd = "TUR", ColValue = vClass.Tur},
                        new GalvarexColumn {ColAd = "TIP", ColValue = vClass.Tip},
                        new GalvarexColumn {ColAd = "KODU", ColValue = vClass.Kodu}
                    },
                    new System.Collections.Generic.List<GalvarexColumn>
                    {
                        new GalvarexColumn {ColAd = "ADI", ColValue = vClass.Adi},
                        new GalvarexColumn {ColAd = "ILKKAYITKULLANICIID", ColValue = paramIstek.KullaniciId},
                        new GalvarexColumn {ColAd = "ILKKAYITTARIHI", ColValue = paramIstek.SistemTarih},
                    }, cKurumKodu);
                vClass.SetDegisenler(vClass.Id = GalvarexReturn.PkValue);
                // Kodu is replaced by the returned value converted to int, so it may differ from
                // what the caller sent.
                vClass.SetDegisenler(vClass.Kodu = Galvarex.Common.ObjeDonustur.GalvarexInt(GalvarexReturn.UiValue));
            }

            // Runs on both paths, so a new row is inserted and then updated in the same call.
            VtIslem.ExecuteNonQuery(vClass.GetUpdate(), cKurumKodu);
            return vClass;
        }

        /// <summary>
        /// An empty result means the delete ran, or pId was zero or below and nothing ran. An
        /// OracleException is returned as text, and other exceptions are not caught.
        /// </summary>
        public string Iptal(long pId, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
        {
            string cSonuc = "";
            var cKurumKodu = paramIstek.KurumKod;
            if (pId > 0)
                try
                {
                    VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_FTROZELKOD WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId), cKurumKodu);
                }
                catch (OracleException e)
                {
                    cSonuc = "İptal edilemiyor(FaturaOzelKodCI)" + e.Message;
                    return cSonuc;
                }

            return cSonuc;
        }

        public DataTable FtrOzelKodTable(long pFirmaId, long pTip, long pTur, string pKurumKodu)
        {
            // Lists rows for one company, TUR and TIP as table FTROZELKOD. The ORDER BY names TIP
            // but not TUR, yet with both fixed by the WHERE clause the rows come out ordered by
            // KODU.
            var vTable = VtIslem.ExecuteReader(@"SELECT *
                     FROM CYDALIO_FTROZELKOD
                     WHERE ID > 0 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                           AND TUR =" + SqlVtIslem.SqlKolonEkle(pTur) + @"
                           AND TIP =" + SqlVtIslem.SqlKolonEkle(pTip) + @"
                     ORDER BY FIRMAID,TIP,KODU", pKurumKodu);
            vTable.TableName = "FTROZELKOD";
            return vTable;
        }
    }
}
