using Cari.Lib.CInterface;
using CydaLio.Lib.CInterface;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.CIslem;
using GalvarexDestek.WS.Vt;
using System.Data;

namespace CydaLio.WS.CydaLioServis
{
    // HATA : Aşağıda 'CydaLioRootCariSecimListeSV' sınıf adını, 'svc' ve yapılandırma dosyasındaki 'CydaLioRootCariSecimListeSV' öğesinin adıyla ilişkilendirilmiş olarak değiştirmek için 'Yeniden Adlandır' komutunu kullanın.
    // NOT: Bu servis hizmeti test sınaması yapmak için WCF Test İstemcisini başlatmak amacıyla İstemci'de CydaLioRootCariSecimListeSV.svc'yi de seçin.
    public class CydaLioRootCariSecimListeSV : ICydaLioRootCariSecimListeSV
    {
        #region Metod---
        /// <summary>
        /// Returns one selectable list that mixes cards and their branches for the firm.
        /// </summary>
        public CydaLioRootCariSecimListeType CariRootListe(CydaLioRootCariSecimListeType pType)
        {
            //İşlem sonuc
            CydaLioRootCariSecimListeType islem = new CydaLioRootCariSecimListeType();

            //0.)İşlem kontrol
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            //1.)İslem
            string sql = "";

            // Card rows carry SUBEID 0. Branch rows carry their own Id as SUBEID and the parent
            // card Id as ID, so ID alone is not unique. The column names of the first SELECT name
            // the whole result. Because C.FIRMAID is tested in WHERE, branches without a matching
            // card are dropped.
            sql += @"SELECT ID,0 AS SUBEID,UNVANI,ADRES1,ILGILIADISOYADI,ILGILICEPTELEFONU  
                      FROM CARI_KART
                      WHERE ID > 0
                            AND KARTCINSI = 1
                            AND NVL(PASIFMI,0) = 0 
                            AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + @"

                      UNION ALL

                      SELECT S.CARIKARTID,S.ID SUBEID,S.ADI UNVANI,S.ADRES ADRES1,
                             S.YETKILIADI ILGILIADISOYADI,S.CEPTELEFONU ILGILICEPTELEFONU
                      FROM CARI_KARTSUBE S
                           LEFT JOIN CARI_KART C ON C.ID = S.CARIKARTID 
                      WHERE NVL(C.PASIFMI,0) = 0 
                            AND C.FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId);


            DataTable dt = VtIslem.ExecuteReader(sql, pType.ServisKontrol.KurumKod);

            // The returned DataSet is read by this table name.
            dt.TableName = "CARIKARTROOTSECIM";

            //2.)Table ekle
            islem.Data.Tables.Add(dt);

            return islem;
        }
        #endregion
    }
}
