/*
 * Serves cost-centre definitions for a firm. Each public method first checks the request's
 * ServisKontrol with ServisIstekIslemCI.IstekKontrol. It then delegates to a new
 * CydaLioFaturaMasrafMerkeziCI and packs the result into a fresh response object of the request's
 * type. On success, save and cancel return the firm's full cost-centre table under the name
 * FTRMASRAFMERKEZI, the same table the plain listing returns. KayitKonumlan steps through codes by
 * running a MIN or MAX query on CYDALIO_FTRMASRAFMERKEZI and then reading the record at the code
 * it finds. No state is kept between calls: the firm comes from FtrMasrafMerkeziCLib.FirmaId and
 * the database from ServisKontrol.KurumKod.
 */
using GalvarexDestek.WS.CIslem;
using Galvarex.Common;
using CydaLio.Lib.CInterface;
using CydaLio.WS.CIslem;
using System;
using System.Data;
using System.Data.SqlClient;
using Oracle.DataAccess.Client;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.Lib.Vt;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioFaturaMasrafMerkeziTanitimiSV : ICydaLioFaturaMasrafMerkeziTanitimiSV
    {
        /// <summary>
        /// Returns a response with only SonMasrafMerkeziKodu filled in, holding whatever value the
        /// CI layer computes for this firm and database.
        /// </summary>
        public CydaLioFaturaMasrafMerkeziTanitimiType SonMasrafMerkeziKodu(CydaLioFaturaMasrafMerkeziTanitimiType pType)
        {
            CydaLioFaturaMasrafMerkeziTanitimiType faturaMasrafMerkeziTanitimiType = new CydaLioFaturaMasrafMerkeziTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            faturaMasrafMerkeziTanitimiType.SonMasrafMerkeziKodu = new CydaLioFaturaMasrafMerkeziCI().SonMasrafMerkeziKodu(pType.FtrMasrafMerkeziCLib.FirmaId, pType.ServisKontrol.KurumKod);
            return faturaMasrafMerkeziTanitimiType;
        }

        /// <summary>
        /// Reads one cost centre by firm and code, and the response carries just that record in
        /// FtrMasrafMerkeziCLib.
        /// </summary>
        public CydaLioFaturaMasrafMerkeziTanitimiType OkuKey(CydaLioFaturaMasrafMerkeziTanitimiType pType)
        {
            CydaLioFaturaMasrafMerkeziTanitimiType faturaMasrafMerkeziTanitimiType = new CydaLioFaturaMasrafMerkeziTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            faturaMasrafMerkeziTanitimiType.FtrMasrafMerkeziCLib = new CydaLioFaturaMasrafMerkeziCI().OkuKey(pType.FtrMasrafMerkeziCLib.FirmaId, pType.FtrMasrafMerkeziCLib.Kodu, pType.ServisKontrol.KurumKod);
            return faturaMasrafMerkeziTanitimiType;
        }

        /// <summary>
        /// In this class IslemSonuc is set to true only on the early-return paths, which also put
        /// into IslemSonucAciklama a message ending in a tag that names the class and step.
        /// </summary>
        public CydaLioFaturaMasrafMerkeziTanitimiType Kayit(CydaLioFaturaMasrafMerkeziTanitimiType pType)
        {
            CydaLioFaturaMasrafMerkeziTanitimiType faturaMasrafMerkeziTanitimiType = new CydaLioFaturaMasrafMerkeziTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Adi is converted with GalvarexString and trimmed, so an empty or whitespace-only
            // name stops the save before the CI layer is called.
            if (ObjeDonustur.GalvarexString(pType.FtrMasrafMerkeziCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.FtrMasrafMerkeziCLib.Adi).Trim().Equals(""))
            {
                faturaMasrafMerkeziTanitimiType.IslemSonuc = true;
                faturaMasrafMerkeziTanitimiType.IslemSonucAciklama = "Masraf Merkezi Adı Boş Geçilemez! (CydaLioFaturaMasrafMerkeziTanitimiSV-KY)";
                return faturaMasrafMerkeziTanitimiType;
            }

            // The CI layer returns the saved record, and a non-empty SonucAciklama on it is
            // treated below as a failure and passed back with this method's tag.
            faturaMasrafMerkeziTanitimiType.FtrMasrafMerkeziCLib = new CydaLioFaturaMasrafMerkeziCI().Kayit(pType.FtrMasrafMerkeziCLib, pType.ServisKontrol);

            if (faturaMasrafMerkeziTanitimiType.FtrMasrafMerkeziCLib.SonucAciklama.Length > 0)
            {
                faturaMasrafMerkeziTanitimiType.IslemSonuc = true;
                faturaMasrafMerkeziTanitimiType.IslemSonucAciklama = faturaMasrafMerkeziTanitimiType.FtrMasrafMerkeziCLib.SonucAciklama + "(CydaLioFaturaMasrafMerkeziTanitimiSV-KY)";
                return faturaMasrafMerkeziTanitimiType;
            }

            // The table is reloaded only after a successful save, for the firm given in the
            // request, so the client receives the list as it stands after the write.
            DataTable dataTable = new CydaLioFaturaMasrafMerkeziCI().MasrafMerkeziTable(pType.FtrMasrafMerkeziCLib.FirmaId, pType.ServisKontrol.KurumKod);
            dataTable.TableName = "FTRMASRAFMERKEZI";
            faturaMasrafMerkeziTanitimiType.Data.Tables.Add(dataTable);
            return faturaMasrafMerkeziTanitimiType;
        }

        public CydaLioFaturaMasrafMerkeziTanitimiType FtrMasrafMerkeziTable(CydaLioFaturaMasrafMerkeziTanitimiType pType)
        {
            CydaLioFaturaMasrafMerkeziTanitimiType faturaMasrafMerkeziTanitimiType = new CydaLioFaturaMasrafMerkeziTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            DataTable dataTable = new CydaLioFaturaMasrafMerkeziCI().MasrafMerkeziTable(pType.FtrMasrafMerkeziCLib.FirmaId, pType.ServisKontrol.KurumKod);
            dataTable.TableName = "FTRMASRAFMERKEZI";
            faturaMasrafMerkeziTanitimiType.Data.Tables.Add(dataTable);
            return faturaMasrafMerkeziTanitimiType;
        }

        public CydaLioFaturaMasrafMerkeziTanitimiType Iptal(CydaLioFaturaMasrafMerkeziTanitimiType pType)
        {
            CydaLioFaturaMasrafMerkeziTanitimiType faturaMasrafMerkeziTanitimiType = new CydaLioFaturaMasrafMerkeziTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Cancels by Id rather than by code. An empty returned string means success, and any
            // other text is returned to the caller as the error.
            string iptalSonuc = new CydaLioFaturaMasrafMerkeziCI().Iptal(pType.FtrMasrafMerkeziCLib.Id, pType.ServisKontrol);

            if (iptalSonuc.Length > 0)
            {
                faturaMasrafMerkeziTanitimiType.IslemSonuc = true;
                faturaMasrafMerkeziTanitimiType.IslemSonucAciklama = iptalSonuc + "(CydaLioFaturaMasrafMerkeziSV-IP)";
                return faturaMasrafMerkeziTanitimiType;
            }

            DataTable dataTable = new CydaLioFaturaMasrafMerkeziCI().MasrafMerkeziTable(pType.FtrMasrafMerkeziCLib.FirmaId, pType.ServisKontrol.KurumKod);
            dataTable.TableName = "FTRMASRAFMERKEZI";
            faturaMasrafMerkeziTanitimiType.Data.Tables.Add(dataTable);
            return faturaMasrafMerkeziTanitimiType;
        }

        /// <summary>
        /// pKomut picks the direction: KAYITILK gives the lowest code, KAYITSON the highest,
        /// KAYITONCEKI the highest code below the current Kodu and KAYITSONRAKI the lowest code
        /// above it. For codes 10, 20 and 30 with current code 20, previous gives 10 and next gives
        /// 30. Any other command leaves the query text empty.
        /// </summary>
        public CydaLioFaturaMasrafMerkeziTanitimiType KayitKonumlan(string pKomut, CydaLioFaturaMasrafMerkeziTanitimiType pType)
        {
            CydaLioFaturaMasrafMerkeziTanitimiType faturaMasrafMerkeziTanitimiType = new CydaLioFaturaMasrafMerkeziTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string sqlsorgu = "";

            if (pKomut == "KAYITILK")
            {
                // ID > 0 limits every variant to rows with a positive id, and the FIRMAID
                // condition keeps the search inside the requesting firm.
                sqlsorgu = @"SELECT MIN(KODU) AS KODU 
                         FROM CYDALIO_FTRMASRAFMERKEZI
                         WHERE ID > 0
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FtrMasrafMerkeziCLib.FirmaId);
            }

            if (pKomut == "KAYITONCEKI")
            {
                sqlsorgu = @"SELECT MAX(KODU) AS KODU
                         FROM CYDALIO_FTRMASRAFMERKEZI 
                         WHERE ID > 0                                
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FtrMasrafMerkeziCLib.FirmaId) + @" 
                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.FtrMasrafMerkeziCLib.Kodu);
            }

            if (pKomut == "KAYITSONRAKI")
            {
                sqlsorgu = @"SELECT MIN(KODU) AS KODU
                         FROM CYDALIO_FTRMASRAFMERKEZI 
                         WHERE ID > 0 
                               AND FIRMAID =" + pType.FtrMasrafMerkeziCLib.FirmaId.ToString() + @" 
                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.FtrMasrafMerkeziCLib.Kodu);
            }

            if (pKomut == "KAYITSON")
            {
                sqlsorgu = @"SELECT MAX(KODU) AS KODU
                         FROM CYDALIO_FTRMASRAFMERKEZI 
                         WHERE ID > 0 
                               AND FIRMAID =" + pType.FtrMasrafMerkeziCLib.FirmaId.ToString();
            }

            // MIN or MAX over no rows returns NULL, for example "next" from the last code;
            // GalvarexLong then turns it into a number and OkuKey is called with that value.
            long kodu = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(sqlsorgu, pType.ServisKontrol.KurumKod));
            faturaMasrafMerkeziTanitimiType.FtrMasrafMerkeziCLib = new CydaLioFaturaMasrafMerkeziCI().OkuKey(pType.FtrMasrafMerkeziCLib.FirmaId, kodu, pType.ServisKontrol.KurumKod);
            return faturaMasrafMerkeziTanitimiType;
        }
    }
}
