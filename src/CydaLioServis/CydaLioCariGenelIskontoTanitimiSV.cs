/*
 * Serves the general discount screen for cari cards: Kayit writes each card's purchase and sale
 * discount rates back to CARI_KART, and CariGenelIskontoListe returns the rows to edit. Both
 * methods first pass the request's ServisKontrol to ServisIstekIslemCI.IstekKontrol and use its
 * KurumKod for every database call.
 */
using Cari.Lib.CInterface;

using CydaLio.Lib.CInterface;
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.CIslem;
using GalvarexDestek.WS.Vt;
using CydaLio.Lib.CLib;
using CydaLio.WS.CIslem;
using Oracle.DataAccess.Client;
using System.Data;

namespace CydaLio.WS.CydaLioServis
{
    // HATA : Aşağıda 'CydaLioCariGenelIskontoTanitimiSV' sınıf adını, 'svc' ve yapılandırma dosyasındaki 'CydaLioCariGenelIskontoTanitimiSV' öğesinin adıyla ilişkilendirilmiş olarak değiştirmek için 'Yeniden Adlandır' komutunu kullanın.
    // NOT: Bu servis hizmeti test sınaması yapmak için WCF Test İstemcisini başlatmak amacıyla İstemci'de CydaLioCariGenelIskontoTanitimiSV.svc'yi de seçin.
    public class CydaLioCariGenelIskontoTanitimiSV : ICydaLioCariGenelIskontoTanitimiSV
    {
        #region Public Metod---
        public CydaLioCariGenelIskontoTanitimiType Kayit(CydaLioCariGenelIskontoTanitimiType pType)
        {
            //İşlem sonuc
            CydaLioCariGenelIskontoTanitimiType islem = new CydaLioCariGenelIskontoTanitimiType();

            //0.)İşlem kontrol
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            //1.)Cari iskonto kayıt: all rows or none, in one transaction
            using (System.Transactions.TransactionScope kapsam = new System.Transactions.TransactionScope())
            {
                // Runs one UPDATE per card in CariKartCLibList, matched by Id. An empty list runs
                // no statement, the scope still completes, and an empty result comes back.
                foreach (var cariKart in pType.CariKartCLibList)
                {
                    try
                    {
                        VtIslem.ExecuteNonQuery(@"UPDATE CARI_KART SET
                                        CARIALISISKONTO =" + SqlVtIslem.SqlKolonEkle(cariKart.CariAlisIskonto) + @",
                                        CARISATISISKONTO =" + SqlVtIslem.SqlKolonEkle(cariKart.CariSatisIskonto) + @"
                                 WHERE ID =" + SqlVtIslem.SqlKolonEkle(cariKart.Id), pType.ServisKontrol.KurumKod);
                    }
                    catch (OracleException ex)
                    {
                        // If any card raises an OracleException, the method returns from inside
                        // the using block before Complete. The scope is then disposed without
                        // completing, so updates to earlier cards roll back. IslemSonuc set to
                        // true with the Oracle message is how these services report a failure.
                        islem.IslemSonuc = true;
                        islem.IslemSonucAciklama = ex.Message;
                        return islem;
                    }
                }
                // Reached only when every UPDATE ran without an Oracle error; other exception
                // types are not caught and also leave the scope uncompleted.
                kapsam.Complete();
            }

            return islem;
        }

        public CydaLioCariGenelIskontoTanitimiType CariGenelIskontoListe(CydaLioCariGenelIskontoTanitimiType pType)
        {
            //0.)İşlem kontrol
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            CydaLioCariGenelIskontoTanitimiType islem = new CydaLioCariGenelIskontoTanitimiType();

            //1.)Cari liste
            string sql = @"SELECT ID,UNVANI,CARIALISISKONTO,CARISATISISKONTO
                     FROM CARI_KART
                     WHERE ID > 0 
                           AND KARTCINSI = 1
                           AND PASIFMI = 0 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariKartCLib.FirmaId) + @"
                     ORDER BY UNVANI";

            DataTable dt = VtIslem.ExecuteReader(sql, pType.ServisKontrol.KurumKod);

            // Gives the table a fixed name so it can be found by name in islem.Data, which holds
            // only this table.
            dt.TableName = "CARIGENELISKONTO";

            //2.)Table ekle
            islem.Data.Tables.Add(dt);


            return islem;

        }
        #endregion
    }
}
