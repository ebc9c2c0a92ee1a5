/*
 * Reads, saves, deletes and lists rows of the CYDALIO_CARIOZELKOD table. Each row is found by ID,
 * or within a firm and type by its code number or its name. OkuKey and OkuByAdi only look up an ID
 * and pass it to OkuId, so the column-to-property mapping lives in one place. Kayit calls OkuId to
 * choose between inserting a new row through VtGalvarexId or only updating, then runs the object's
 * own update statement in both cases. Every statement runs against the database picked by the
 * kurum code, which is passed in or taken from the request.
 */
using Oracle.DataAccess.Client;
using System.Data;
using CydaLio.Lib.CLib;
using Galvarex.Common;
using GalvarexDestek.WS.Gen;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;

namespace CydaLio.WS.CIslem
{
	public class CydaLioCariOzelKodCI
	{

		/// <summary>
		/// When no row matches, a fresh object comes back with KayitVarmi left unset, so callers
		/// check that flag instead of null. Only the first returned row is mapped, and each
		/// property assignment is passed through SetDegisenler.
		/// </summary>
		public CydaLioCariOzelKodCL OkuId(long pId, string pKurumKodu)
		{
			CydaLioCariOzelKodCL ozelKod = new CydaLioCariOzelKodCL();
			string sqlComm = "SELECT * FROM CYDALIO_CARIOZELKOD WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
			DataTable dt = null;
			dt = VtIslem.ExecuteReader(sqlComm, pKurumKodu);
			if (dt.Rows.Count > 0)
			{
				ozelKod.KayitVarmi = true;
				ozelKod.SetDegisenler(ozelKod.Id = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ID"]));
				ozelKod.SetDegisenler(ozelKod.FirmaId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
				ozelKod.SetDegisenler(ozelKod.Tip = ObjeDonustur.GalvarexDbInt(dt.Rows[0]["TIP"]));
				ozelKod.SetDegisenler(ozelKod.Kodu = ObjeDonustur.GalvarexDbInt(dt.Rows[0]["KODU"]));
				ozelKod.SetDegisenler(ozelKod.Adi = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ADI"]));
				ozelKod.SetDegisenler(ozelKod.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
				ozelKod.SetDegisenler(ozelKod.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
				ozelKod.SetDegisenler(ozelKod.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
				ozelKod.SetDegisenler(ozelKod.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
				ozelKod.SetDegisenler(ozelKod.LinkId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
			}

			return ozelKod;
		}
		/// <summary>
		/// Matches on firm, type and code. If several rows match, the first returned ID is used and
		/// the whole record is reread through OkuId, so a miss returns an empty object.
		/// </summary>
		public CydaLioCariOzelKodCL OkuKey(long pFirmaId, long pTip, int pKodu, string pKurumKodu)
		{
			CydaLioCariOzelKodCL ozelKod = new CydaLioCariOzelKodCL();
			string sqlComm = @"SELECT ID 
                            FROM CYDALIO_CARIOZELKOD
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND TIP =" + SqlVtIslem.SqlKolonEkle(pTip) + @"
                                  AND KODU =" + SqlVtIslem.SqlKolonEkle(pKodu);
			DataTable dt = null;
			dt = VtIslem.ExecuteReader(sqlComm, pKurumKodu);
			if (dt.Rows.Count > 0)
			{
				ozelKod = OkuId(ObjeDonustur.GalvarexLong(dt.Rows[0]["ID"]), pKurumKodu);
			}

			return ozelKod;
		}
		/// <summary>
		/// Works like OkuKey, but matches on the name column instead of the code.
		/// </summary>
		public CydaLioCariOzelKodCL OkuByAdi(long pFirmaId, long pTip, string pAdi, string pKurumKodu)
		{
			CydaLioCariOzelKodCL ozelKod = new CydaLioCariOzelKodCL();
			string sqlComm = @"SELECT ID 
                            FROM CYDALIO_CARIOZELKOD
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND TIP =" + SqlVtIslem.SqlKolonEkle(pTip) + @"
                                  AND ADI =" + SqlVtIslem.SqlKolonEkle(pAdi);
			DataTable dt = null;
			dt = VtIslem.ExecuteReader(sqlComm, pKurumKodu);
			if (dt.Rows.Count > 0)
			{
				ozelKod = OkuId(ObjeDonustur.GalvarexLong(dt.Rows[0]["ID"]), pKurumKodu);
			}

			return ozelKod;
		}
		/// <summary>
		/// Returns the converted MAX of the codes for the firm and type; for example, stored codes
		/// 3, 7 and 5 give 7.
		/// </summary>
		public long SonOzelKodu(long pFirmaId, long pTip, string pKurumKodu)
		{
			return ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(@"SELECT MAX(KODU)
                            FROM CYDALIO_CARIOZELKOD
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND TIP =" + SqlVtIslem.SqlKolonEkle(pTip)
											 , pKurumKodu));
		}
		public CydaLioCariOzelKodCL Kayit(CydaLioCariOzelKodCL pIslem, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
		{
			string pKurumKodu = paramIstek.KurumKod;
			CydaLioCariOzelKodCL ozelKod = new CydaLioCariOzelKodCL();
			bool kayitVarmi = false;
			// An Id of zero or less skips the lookup, so such a record is always handled as new.
			if (pIslem.Id > 0)
			{
				ozelKod = OkuId(pIslem.Id, pKurumKodu);
				if (ozelKod.KayitVarmi == true)
				{
					kayitVarmi = true;
				}
			}

			// The caller's own object is changed and returned. The earlier read only decides the
			// insert-or-update branch.
			ozelKod = pIslem;
			ozelKod.SetDegisenler(ozelKod.LinkId = paramIstek.LinkNo);
			ozelKod.SetDegisenler(ozelKod.SonKayitKullaniciId = paramIstek.KullaniciId);
			ozelKod.SetDegisenler(ozelKod.SonKayitTarihi = ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
			ozelKod.SetDegisenler(ozelKod.LinkId = paramIstek.LinkNo);
			// The first-save user and date are removed by name here. On insert they reach the
			// table only through the second column list given to VtGalvarexId.
			ozelKod.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
			ozelKod.SetDegisenlerKaldir("ILKKAYITTARIHI");
			if (kayitVarmi == false)
			{
				GalvarexIdReturn lnRet = new GalvarexIdReturn();
				// Passes ID with value 0, a key list of firm, type and code, and a list with the
				// name and first-save fields. The returned PkValue and UiValue become Id and Kodu,
				// so the stored code can differ from the one sent.
				lnRet = VtIslem.VtGalvarexId("CYDALIO_CARIOZELKOD", new GalvarexColumn()
				{
					ColAd = "ID",
					ColValue = 0
				}, GalvarexIdIslemTuru.Ekle, new System.Collections.Generic.List<GalvarexColumn>() { new GalvarexColumn() { ColAd = "FIRMAID", ColValue = ozelKod.FirmaId }, new GalvarexColumn() { ColAd = "TIP", ColValue = ozelKod.Tip }, new GalvarexColumn() { ColAd = "KODU", ColValue = ozelKod.Kodu } }
											  , new System.Collections.Generic.List<GalvarexColumn>() { new GalvarexColumn() { ColAd = "ADI", ColValue = ozelKod.Adi }, new GalvarexColumn() { ColAd = "ILKKAYITKULLANICIID", ColValue = paramIstek.KullaniciId }, new GalvarexColumn() { ColAd = "ILKKAYITTARIHI", ColValue = paramIstek.SistemTarih } },
											  pKurumKodu);

				ozelKod.SetDegisenler(ozelKod.Id = lnRet.PkValue);
				ozelKod.SetDegisenler(ozelKod.Kodu = ObjeDonustur.GalvarexInt(lnRet.UiValue));
			}

			// Runs for new and existing rows alike, so a newly inserted row gets its last-save
			// user, date and link values through this update.
			VtIslem.ExecuteNonQuery(ozelKod.GetUpdate(), pKurumKodu);
			return ozelKod;
		}
		/// <summary>
		/// Returns an empty string on success or when pId is not positive. An OracleException
		/// becomes a message that includes its text, and any other exception is not caught.
		/// </summary>
		public string Iptal(long pId, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
		{
			string resStr = "";
			string pKurumKodu = paramIstek.KurumKod;
			if (pId > 0)
			{
				try
				{
					VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_CARIOZELKOD WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId), pKurumKodu);
				}
				catch (OracleException e)
				{
					resStr = "İptal edilemiyor(CariOzelKodCI)" + e.Message;
					return resStr;
				}
			}

			return resStr;
		}
		/// <summary>
		/// Rows are ordered by code within the given firm and type, and the table is named
		/// CARIOZELKOD before it is returned.
		/// </summary>
		public DataTable OzelKodTable(long pFirmaId, long pTip, string pKurumKodu)
		{
			DataTable dt = VtIslem.ExecuteReader(@"SELECT *
                     FROM CYDALIO_CARIOZELKOD
                     WHERE ID > 0 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                           AND TIP =" + SqlVtIslem.SqlKolonEkle(pTip) + @"
                     ORDER BY FIRMAID,TIP,KODU", pKurumKodu);
			dt.TableName = "CARIOZELKOD";
			return dt;
		}
	}
}
