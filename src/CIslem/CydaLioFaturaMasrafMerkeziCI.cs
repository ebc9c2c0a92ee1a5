using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using Oracle.DataAccess.Client;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.WS.CIslem
{
    public class CydaLioFaturaMasrafMerkeziCI
    {

        #region Fatura Masraf Merkezi SQL işlemleri
        public CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL OkuId(long pId, string pKurumKodu)
        {
            try
            {
                CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL lst = new Lib.CLib.CydaLioFaturaMasrafMerkeziCL();
                string mSql = "SELECT * FROM " +
                              "CYDALIO_FTRMASRAFMERKEZI " +
                              "WHERE ID > 0 " +
                              "AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
                DataTable dt = new DataTable();
                dt = VtIslem.ExecuteReader(mSql, pKurumKodu);
                if (dt.Rows.Count > 0)
                {
                    lst.KayitVarmi = true;
                    lst.SetDegisenler(lst.Id = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ID"]));
                    lst.SetDegisenler(lst.FirmaId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
                    lst.SetDegisenler(lst.Kodu = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["KODU"]));
                    lst.SetDegisenler(lst.Adi = Galvarex.Common.ObjeDonustur.GalvarexDbString(dt.Rows[0]["ADI"]));
                    lst.SetDegisenler(lst.PasifMi = Galvarex.Common.ObjeDonustur.GalvarexDbInt(dt.Rows[0]["PASIFMI"]));
                    lst.SetDegisenler(lst.IlkKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
                    lst.SetDegisenler(lst.SonKayitKullaniciId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
                    lst.SetDegisenler(lst.IlkKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
                    lst.SetDegisenler(lst.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
                    lst.SetDegisenler(lst.LinkId = Galvarex.Common.ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
                }
                return lst;
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message + "(CydaLioFaturaMasrafMerkeziCI-OkuId)");
            }
        }

        public CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL OkuKey(long pFirmaId, 
                                                                        long pKodu, 
                                                                        string pKurumKodu)
        {
            try
            {
                CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL lst = new Lib.CLib.CydaLioFaturaMasrafMerkeziCL();
                string mSql = "SELECT ID " +
                              "FROM CYDALIO_FTRMASRAFMERKEZI " +
                              "WHERE ID > 0 " +
                              "AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @" 
                              AND KODU =" + SqlVtIslem.SqlKolonEkle(pKodu);
                DataTable dt = new DataTable();
                dt = VtIslem.ExecuteReader(mSql, pKurumKodu);
                if (dt.Rows.Count > 0)
                {
                    lst = OkuId(Galvarex.Common.ObjeDonustur.GalvarexLong(dt.Rows[0]["ID"]), pKurumKodu);
                }
                return lst;
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message + "(CydaLioFaturaMasrafMerkeziCI-OkuKey)");
            }
        }

        public long SonMasrafMerkeziKodu(long pFirmaId, string pKurumKodu)
        {
            try
            {
                string mSql = "SELECT MAX(KODU) " +
                              "FROM CYDALIO_FTRMASRAFMERKEZI " +
                              "WHERE ID > 0 " +
                              "AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId);
                return Galvarex.Common.ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(mSql, pKurumKodu));
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message + "(CydaLioFaturaMasrafMerkeziCI-SonMasrafMerkeziKodu)");
            }

        }

        public CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL Kayit(CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL pIslem, ServisIstek paramIstek)
        {
            string pKurumKodu = paramIstek.KurumKod;
            //Varsa yüklüyoruz
            CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL olkl = new CydaLio.Lib.CLib.CydaLioFaturaMasrafMerkeziCL();
            bool kayitVarmi = false;
            if (pIslem.Id > 0)
            {
                olkl = OkuId(pIslem.Id, pKurumKodu);
                if (olkl.KayitVarmi == true)
                {
                    kayitVarmi = true;
                }
            }

            //yüklenen CydaLioFaturaMasrafMerkeziCL içerisine pIslem den gelen parametreler eklenecek.
            olkl = pIslem;
            olkl.SetDegisenler(olkl.LinkId = paramIstek.LinkNo);
            olkl.SetDegisenler(olkl.SonKayitKullaniciId = paramIstek.KullaniciId);
            olkl.SetDegisenler(olkl.SonKayitTarihi = Galvarex.Common.ObjeDonustur.GalvarexDate(paramIstek.SistemTarih));
            olkl.SetDegisenler(olkl.LinkId = paramIstek.LinkNo);

            olkl.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            olkl.SetDegisenlerKaldir("ILKKAYITTARIHI");

            //Yeni kayit ise varsayılan kolonlar eklenecek
            if (kayitVarmi == false)
            {
                GalvarexIdReturn idr = new GalvarexIdReturn();
                idr = VtIslem.VtGalvarexId("CYDALIO_FTRMASRAFMERKEZI",
                                                                new GalvarexColumn() { ColAd = "ID", ColValue = 0 },
                                                                GalvarexIdIslemTuru.SonId,
                                                                new List<GalvarexColumn>() {
                                                                            new GalvarexColumn() { ColAd="FIRMAID", ColValue=olkl.FirmaId},
                                                                            new GalvarexColumn() { ColAd="KODU", ColValue=olkl.Kodu} },
                                                                new List<GalvarexColumn>() {
                                                                            new GalvarexColumn() { ColAd="ADI", ColValue=olkl.Adi},
                                                                            new GalvarexColumn() { ColAd="PASIFMI", ColValue=olkl.PasifMi},
                                                                            new GalvarexColumn() { ColAd="ILKKAYITKULLANICIID", ColValue=paramIstek.KullaniciId},
                                                                            new GalvarexColumn() { ColAd="ILKKAYITTARIHI", ColValue=paramIstek.SistemTarih }},
                                                                            pKurumKodu);

                olkl.SetDegisenler(olkl.Id = idr.PkValue);
                olkl.SetDegisenler(olkl.Kodu = Galvarex.Common.ObjeDonustur.GalvarexLong(idr.UiValue));


            }

            //Güncelleme işlemi yapılıyor
            VtIslem.ExecuteNonQuery(olkl.GetUpdate(), pKurumKodu);


            return olkl;
        }

        public string Iptal(long pId, ServisIstek paramIstek)
        {
            string pSonuc = "";
            string pKurumKodu = paramIstek.KurumKod;
            if (pId > 0)
            {
                try
                {
                    string mSql = "DELETE FROM CYDALIO_FTRMASRAFMERKEZI " +
                                "WHERE ID > 0 " +
                                "AND ID =" + SqlVtIslem.SqlKolonEkle(pId);
                    VtIslem.ExecuteNonQuery(mSql, pKurumKodu);
                }
                catch (OracleException Ex)
                {
                    pSonuc = "İptal edilemiyor!(Mesaj =" + Ex.Message + ")(CydaLioFaturaMasrafMerkeziCI)";
                    return pSonuc;
                }
            }
            return pSonuc;
        }

        public DataTable MasrafMerkeziTable(long pFirmaId, string pKurumKodu)
        {
            try
            {
                string mSql = "SELECT * " +
                              "FROM CYDALIO_FTRMASRAFMERKEZI " +
                              "WHERE ID > 0 " +
                              "AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + @" 
                              ORDER BY FIRMAID,KODU";

                DataTable dt = VtIslem.ExecuteReader(mSql, pKurumKodu);
                dt.TableName = "FTRMASRAFMERKEZI";
                return dt;
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message + "(CydaLioFaturaMasrafMerkeziCI-MasrafMerkeziTable)");
            }
        }

        #endregion
    }
}
