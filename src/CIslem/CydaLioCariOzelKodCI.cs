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

		public CydaLioCariOzelKodCL OkuId(long pId, string pKurumKodu)
		{
			CydaLioCariOzelKodCL resSs = new CydaLioCariOzelKodCL();
			// The ID > 0 condition skips rows with zero or negative ids, and every query in this
			// class uses it.
			string sqlComm = "SELECT * FROM CYDALIO_CARIOZELKOD WHERE ID > 0 AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
			DataTable dt = null;
			dt = VtIslem.ExecuteReader(sqlComm, pKurumKodu);
			if (dt.Rows.Count > 0)
			{
				resSs.KayitVarmi = true;
				resSs.SetDegisenler(resSs.Id = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ID"]));
				resSs.SetDegisenler(resSs.FirmaId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
				resSs.SetDegisenler(resSs.Tip = ObjeDonustur.GalvarexDbInt(dt.Rows[0]["TIP"]));
				resSs.SetDegisenler(resSs.Kodu = ObjeDonustur.GalvarexDbInt(dt.Rows[0]["KODU"]));
				resSs.SetDegisenler(resSs.Adi = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ADI"]));
				resSs.SetDegisenler(resSs.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
				resSs.SetDegisenler(resSs.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
				resSs.SetDegisenler(resSs.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
				resSs.SetDegisenler(resSs.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
				resSs.SetDegisenler(resSs.LinkId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
			}

			return resSs;
		}
		/// <summary>
		/// Only the first matching row is used. The full record is then read again by Id, and
		/// KayitVarmi stays unset when nothing matches.
		/// </summary>
		public CydaLioCariOzelKodCL OkuKey(long pFirmaId, long pTip, int pKodu, string pKurumKodu)
		{
			CydaLioCariOzelKodCL resSs = new CydaLioCariOzelKodCL();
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
				resSs = OkuId(ObjeDonustur.GalvarexLong(dt.Rows[0]["ID"]), pKurumKodu);
			}

			return resSs;
		}
		/// <summary>
		/// Same as OkuKey, but it matches on the exact name within the company and type.
		/// </summary>
		public CydaLioCariOzelKodCL OkuByAdi(long pFirmaId, long pTip, string pAdi, string pKurumKodu)
		{
			CydaLioCariOzelKodCL resSs = new CydaLioCariOzelKodCL();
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
				resSs = OkuId(ObjeDonustur.GalvarexLong(dt.Rows[0]["ID"]), pKurumKodu);
			}

			return resSs;
		}
		public long SonOzelKodu(long pFirmaId, long pTip, string pKurumKodu)
		{
			return ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(@"SELECT MAX(KODU)
                            FROM CYDALIO_CARIOZELKOD
                            WHERE ID > 0 
                                  AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                                  AND TIP =" + SqlVtIslem.SqlKolonEkle(pTip)
											 , pKurumKodu));
		}
		/// <summary>
		/// Saves one code. An Id above zero that matches a stored row is only updated; any other Id
		/// gets a new row with an assigned Id and code.
		/// </summary>
		public CydaLioCariOzelKodCL Kayit(CydaLioCariOzelKodCL pIslem, GalvarexDestek.Lib.CIstek.ServisIstek paramIstek)
		{
			string pKurumKodu = paramIstek.KurumKod;
			CydaLioCariOzelKodCL resSs = new CydaLioCariOzelKodCL();
			bool kayitVarmi = false;
			if (pIslem.Id > 0)
			{
				resSs = OkuId(pIslem.Id, pKurumKodu);
				if (resSs.KayitVarmi == true)
				{
					kayitVarmi = true;
				}
			}

			// The caller's own object is changed and returned, so the caller sees the new Id and
			// code.
			resSs = pIslem;
			resSs.SetDegisenler(resSs.LinkId = paramIstek.LinkNo);
			resSs.SetDegisenler(resSs.SonKayitKullaniciId = paramIstek.KullaniciId);
			resSs.SetDegisenler(resSs.SonKayitTarihi = ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
			resSs.SetDegisenler(resSs.LinkId = paramIstek.LinkNo);
			// The first-save user and date are removed from the changed columns so that later
			// updates never overwrite them. For a new row they are written by the insert below
			// instead.
			resSs.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
			resSs.SetDegisenlerKaldir("ILKKAYITTARIHI");
			if (kayitVarmi == false)
			{
				GalvarexIdReturn lnRet = new GalvarexIdReturn();
				// FIRMAID, TIP and KODU go in the first list and the other columns in the second.
				// The returned PkValue becomes the Id and UiValue becomes the code, replacing
				// whatever code the caller sent.
				lnRet = VtIslem.VtGalvarexId("CYDALIO_CARIOZELKOD", new GalvarexColumn()
				{
					ColAd = "ID",
					ColValue = 0
				}, GalvarexIdIslemTuru.Ekle, new System.Collections.Generic.List<GalvarexColumn>() { new GalvarexColumn() { ColAd = "FIRMAID", ColValue = resSs.FirmaId }, new GalvarexColumn() { ColAd = "TIP", ColValue = resSs.Tip }, new GalvarexColumn() { ColAd = "KODU", ColValue = resSs.Kodu } }
											  , new System.Collections.Generic.List<GalvarexColumn>() { new GalvarexColumn() { ColAd = "ADI", ColValue = resSs.Adi }, new GalvarexColumn() { ColAd = "ILKKAYITKULLANICIID", ColValue = paramIstek.KullaniciId }, new GalvarexColumn() { ColAd = "ILKKAYITTARIHI", ColValue = paramIstek.SistemTarih } },
											  pKurumKodu);

				resSs.SetDegisenler(resSs.Id = lnRet.PkValue);
				resSs.SetDegisenler(resSs.Kodu = ObjeDonustur.GalvarexInt(lnRet.UiValue));
			}

			// This runs for both new and existing rows. It writes every column still marked as
			// changed, including the stamps set above.
			VtIslem.ExecuteNonQuery(resSs.GetUpdate(), pKurumKodu);
			return resSs;
		}
		/// <summary>
		/// Returns an empty string on success or when pId is zero or less. On an Oracle error it
		/// returns the message text. Other exceptions are not caught.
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
		public DataTable OzelKodTable(long pFirmaId, long pTip, string pKurumKodu)
		{
			DataTable dt = VtIslem.ExecuteReader(@"SELECT *
                     FROM CYDALIO_CARIOZELKOD
                     WHERE ID > 0 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @"
                           AND TIP =" + SqlVtIslem.SqlKolonEkle(pTip) + @"
                     ORDER BY FIRMAID,TIP,KODU", pKurumKodu);
			// The fixed table name gives callers a known name for the result, for example when it
			// is serialized.
			dt.TableName = "CARIOZELKOD";
			return dt;
		}
	}
}
