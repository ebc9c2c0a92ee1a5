/*
 * Gives the operation log screen its lookup data and its log list. SabitYukleme returns two
 * tables: the unlocked service users for the user filter and a currency rate table for the firm at
 * the end date. Liste builds a CYDALIO_ISLEMLOG query from the firm and the optional date and user
 * filters. It then turns each row into a CydaLioIslemLogCL whose header, invoice, movement,
 * collection/payment and cheque details are rebuilt from JSON columns. Both methods check the
 * request through ServisIstekIslemCI.IstekKontrol before touching the database.
 */
using CydaLio.Lib.CInterface;
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.CIslem;
using GalvarexDestek.WS.Vt;
using CydaLio.Lib.CLib;
using CydaLio.WS.CIslem;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data;

namespace CydaLio.WS.CydaLioServis
{
    // HATA : Aşağıda 'CydaLioIslemLogSV' sınıf adını, 'svc' ve yapılandırma dosyasındaki 'CydaLioIslemLogSV' öğesinin adıyla ilişkilendirilmiş olarak değiştirmek için 'Yeniden Adlandır' komutunu kullanın.
    // NOT: Bu servis hizmeti test sınaması yapmak için WCF Test İstemcisini başlatmak amacıyla İstemci'de CydaLioIslemLogSV.svc'yi de seçin.
    public class CydaLioIslemLogSV : ICydaLioIslemLogSV
    {
        #region Sabit Yükleme
        public CydaLioIslemLogType SabitYukleme(CydaLioIslemLogType pType)
        {
            //İşlem sonuc
            CydaLioIslemLogType islem = new CydaLioIslemLogType();

            //0.)İşlem kontrol
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            //1.)Kullanıcı List
            DataTable dt = VtIslem.ExecuteReader(
                @"SELECT ID,KODU,ADI
                     FROM SERVISKULLANICI
                     WHERE ID > 0
                           AND NVL(KILITLI,0) = 0
                     ORDER BY KODU", pType.ServisKontrol.KurumKod);

            // NVL treats a null KILITLI as unlocked, so only users whose KILITLI is set to
            // something other than 0 are left out.
            dt.TableName = "SERVISKULLANICI";

            islem.Data.Tables.Add(dt);


            //2.)Döviz kur table
            dt = new CydaLioTicariDovizKurCI().DovizTable(pType.FirmaId,
                pType.BtsFisTarihi, pType.ServisKontrol.KurumKod);

            // The rate table is added second, as returned by DovizTable, with no renaming here.
            islem.Data.Tables.Add(dt);

            return islem;

        }
        #endregion

        #region Liste
        public CydaLioIslemLogType Liste(CydaLioIslemLogType pType)
        {
            //İşlem sonuc
            CydaLioIslemLogType islem = new CydaLioIslemLogType();

            //0.)İşlem kontrol
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // The INNER JOIN drops any log row whose ILKKAYITKULLANICIID has no SERVISKULLANICI
            // row; S.ADI supplies the user name read into KullaniciAdi below.
            string sql = @"SELECT L.*, S.ADI 
                             FROM CYDALIO_ISLEMLOG L INNER JOIN 
                                  SERVISKULLANICI S ON S.ID = L.ILKKAYITKULLANICIID
                             WHERE L.FIRMAID = " + SqlVtIslem.SqlKolonEkle(pType.FirmaId);

            //Tarih Aralık
            if (ObjeDonustur.GalvarexIsDate(pType.BslFisTarihi))
                sql += " AND L.ILKKAYITTARIHI >=" + SqlVtIslem.SqlKolonEkle(pType.BslFisTarihi);

            // Each date bound is added only when it passes GalvarexIsDate, and both bounds are
            // inclusive; with neither set, the list covers every date for the firm.
            if (ObjeDonustur.GalvarexIsDate(pType.BtsFisTarihi))
                sql += " AND L.ILKKAYITTARIHI <=" + SqlVtIslem.SqlKolonEkle(pType.BtsFisTarihi);

            // A KullaniciId of zero or below means no user filter is applied.
            if (pType.KullaniciId > 0)
                sql += " AND L.ILKKAYITKULLANICIID =" + SqlVtIslem.SqlKolonEkle(pType.KullaniciId);

            DataTable dt = VtIslem.ExecuteReader(sql, pType.ServisKontrol.KurumKod);

            List<CydaLioIslemLogCL> islemLogList = new List<CydaLioIslemLogCL>();

            foreach (DataRow dr in dt.Rows)
            {
                CydaLioIslemLogCL cydaLioIslemLog = new CydaLioIslemLogCL();

                cydaLioIslemLog.Id = ObjeDonustur.GalvarexLong(dr["ID"]);
                cydaLioIslemLog.FirmaId = ObjeDonustur.GalvarexLong(dr["FIRMAID"]);

                // ISLEMTURU and ISLEMTIPI are stored as integers and turned into their log types
                // through CydaLioIslemLogCL's static converters.
                cydaLioIslemLog.IslemTuru = CydaLioIslemLogCL.GetIslemTuru(ObjeDonustur.GalvarexInt(dr["ISLEMTURU"]));

                cydaLioIslemLog.IslemTipi = CydaLioIslemLogCL.GetIslemTipi(ObjeDonustur.GalvarexInt(dr["ISLEMTIPI"]));

                //Jsondan parse edilecek
                string baslikBilgisiString = ObjeDonustur.GalvarexDbString(dr["ISLEMJSON"]);
                // FATURAJSON, HAREKETJSONCLOB, TAHSILATODEMEJSON and CSDETAYJSON are read as
                // lists, while ISLEMJSON is read as a single BaslikBilgisi object.
                string faturaBilgisiString = ObjeDonustur.GalvarexDbString(dr["FATURAJSON"]);
                string hareketBilgisiString = ObjeDonustur.GalvarexDbString(dr["HAREKETJSONCLOB"]);
                string tahsilatOdemeBilgisiString = ObjeDonustur.GalvarexDbString(dr["TAHSILATODEMEJSON"]);
                string cekDetayBilgisiString = ObjeDonustur.GalvarexDbString(dr["CSDETAYJSON"]);

                // No try/catch surrounds these calls, so a value that Newtonsoft cannot parse
                // throws out of Liste, and no list is returned for the request.
                BaslikBilgisi baslikBilgisi = JsonConvert.DeserializeObject<BaslikBilgisi>(baslikBilgisiString);
                List<FaturaBilgisi> faturaBilgisiList = JsonConvert.DeserializeObject<List<FaturaBilgisi>>(faturaBilgisiString);
                List<HareketBilgisi> hareketBilgisiList = JsonConvert.DeserializeObject<List<HareketBilgisi>>(hareketBilgisiString);
                List<TahsilatOdemeBilgisi> tahsilatOdemeBilgisiList = JsonConvert.DeserializeObject<List<TahsilatOdemeBilgisi>>(tahsilatOdemeBilgisiString);
                List<CekDetayBilgisi> cekDetayBilgisiList = JsonConvert.DeserializeObject<List<CekDetayBilgisi>>(cekDetayBilgisiString);

                cydaLioIslemLog.BaslikBilgisi = baslikBilgisi;
                cydaLioIslemLog.FaturaBilgisiList = faturaBilgisiList;
                cydaLioIslemLog.HareketBilgisiList = hareketBilgisiList;
                cydaLioIslemLog.TahsilatOdemeBilgisiList = tahsilatOdemeBilgisiList;
                cydaLioIslemLog.CekDetayBilgisiList = cekDetayBilgisiList;

                cydaLioIslemLog.IpAdres = ObjeDonustur.GalvarexDbString(dr["IPADRES"]);

                cydaLioIslemLog.KullaniciAdi = ObjeDonustur.GalvarexDbString(dr["ADI"]);
                cydaLioIslemLog.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dr["ILKKAYITKULLANICIID"]);
                cydaLioIslemLog.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dr["SONKAYITKULLANICIID"]);
                cydaLioIslemLog.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(dr["ILKKAYITTARIHI"]);
                cydaLioIslemLog.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(dr["SONKAYITTARIHI"]);
                cydaLioIslemLog.LinkId = ObjeDonustur.GalvarexDbLong(dr["LINKID"]);

                islemLogList.Add(cydaLioIslemLog);
                
            }

            // Rows keep the order the database returns, since the query has no ORDER BY; an empty
            // result gives an empty list, not null.
            islem.IslemLogCLList = islemLogList;

            return islem;
        }
        #endregion
    }
}
