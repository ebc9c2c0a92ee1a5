/*
 * Service methods for records keyed by FirmaId and a numeric Kodu, each validated with
 * ServisIstekIslemCI.IstekKontrol and handed to CydaLioFaturaSubeCI for the database named by
 * KurumKod. Kayit, Iptal and FtrSubeTable return a fresh SubeTable of the firm's records, while
 * SabitYukleme supplies two DosyaCI report tables. Errors come back as IslemSonuc true with
 * IslemSonucAciklama, and KayitKonumlan steps through codes in KODU order within one firm.
 */
using Fatura.Lib;
using Oracle.DataAccess.Client;
using System;
using System.Data;
using System.Transactions;
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.WS.CIslem;
using CydaLio.Lib.CInterface;
using CydaLio.WS.CIslem;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioFaturaSubeTanitimiSV : ICydaLioFaturaSubeTanitimiSV
    {
        public CydaLioFaturaSubeTanitimiType SabitYukleme(CydaLioFaturaSubeTanitimiType pType)
        {
            CydaLioFaturaSubeTanitimiType vType = new CydaLioFaturaSubeTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Loads the DosyaCI.RaporTable results for the numbers 230 and 231 and renames them,
            // so the client can find each one by name in Data. Distinct names are also required
            // because DataSet.Tables.Add throws on a duplicate table name.
            DataTable dtTable = new DosyaCI().RaporTable(pType.FirmaId, 230, pType.ServisKontrol.KurumKod);
            dtTable.TableName = "FATURADIZAYN";
            vType.Data.Tables.Add(dtTable);

            dtTable = new DosyaCI().RaporTable(pType.FirmaId, 231, pType.ServisKontrol.KurumKod);
            dtTable.TableName = "IRSALIYEDIZAYN";
            vType.Data.Tables.Add(dtTable);

            return vType;
        }

        /// <summary>
        /// Returns only SonSubeKodu for the firm given inside FtrSubeCLib.
        /// </summary>
        public CydaLioFaturaSubeTanitimiType SonSubeKodu(CydaLioFaturaSubeTanitimiType pType)
        {
            CydaLioFaturaSubeTanitimiType vType = new CydaLioFaturaSubeTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            vType.SonSubeKodu = new CydaLioFaturaSubeCI().SonSubeKodu(pType.FtrSubeCLib.FirmaId, pType.ServisKontrol.KurumKod);

            return vType;
        }
        /// <summary>
        /// Returns the record for FirmaId and Kodu without a table.
        /// </summary>
        public CydaLioFaturaSubeTanitimiType OkuKey(CydaLioFaturaSubeTanitimiType pType)
        {
            CydaLioFaturaSubeTanitimiType vType = new CydaLioFaturaSubeTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            vType.FtrSubeCLib = new CydaLioFaturaSubeCI().OkuKey(
                pType.FtrSubeCLib.FirmaId, pType.FtrSubeCLib.Kodu, pType.ServisKontrol.KurumKod);
            return vType;
        }


        public CydaLioFaturaSubeTanitimiType Kayit(CydaLioFaturaSubeTanitimiType pType)
        {
            CydaLioFaturaSubeTanitimiType vType = new CydaLioFaturaSubeTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // A name that is empty or only whitespace after trimming stops the request before the
            // save.
            if (ObjeDonustur.GalvarexString(pType.FtrSubeCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.FtrSubeCLib.Adi).Trim().Equals(""))
            {
                vType.IslemSonuc = true;
                vType.IslemSonucAciklama = "Adı boş geçilemez(CydaLioFaturaSubeTanitimiSV)";
                return vType;
            }

            vType.FtrSubeCLib = new CydaLioFaturaSubeCI().Kayit(pType.FtrSubeCLib, pType.ServisKontrol);
            // The list is rebuilt from the request's FirmaId after the save, so it reflects the
            // save's outcome.
            DataTable dtTable = new CydaLioFaturaSubeCI().SubeTable(pType.FtrSubeCLib.FirmaId, pType.ServisKontrol.KurumKod);
            vType.Data.Tables.Add(dtTable);

            return vType;
        }



        /// <summary>
        /// Returns the same table that Kayit and Iptal return, without changing any data.
        /// </summary>
        public CydaLioFaturaSubeTanitimiType FtrSubeTable(CydaLioFaturaSubeTanitimiType pType)
        {
            CydaLioFaturaSubeTanitimiType vType = new CydaLioFaturaSubeTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            DataTable dtTable = new CydaLioFaturaSubeCI().SubeTable(pType.FtrSubeCLib.FirmaId, pType.ServisKontrol.KurumKod);
            vType.Data.Tables.Add(dtTable);

            return vType;
        }


        public CydaLioFaturaSubeTanitimiType Iptal(CydaLioFaturaSubeTanitimiType pType)
        {
            CydaLioFaturaSubeTanitimiType vType = new CydaLioFaturaSubeTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string Sonuc = "";
            // A non-empty cancel result marks the failure, but execution continues so the table is
            // still returned.
            Sonuc = new CydaLioFaturaSubeCI().Iptal(pType.FtrSubeCLib.Id, pType.ServisKontrol);
            if (Sonuc.Length > 0)
            {
                vType.IslemSonuc = true;
                vType.IslemSonucAciklama = Sonuc;
            }

            DataTable dtTable = new CydaLioFaturaSubeCI().SubeTable(pType.FtrSubeCLib.FirmaId, pType.ServisKontrol.KurumKod);
            vType.Data.Tables.Add(dtTable);

            return vType;
        }

        /// <summary>
        /// Finds one KODU within the firm and loads that record. For example, with codes 2, 5 and 8
        /// and a current Kodu of 8, KAYITSONRAKI's MIN above 8 finds no row, and KAYITILK returns
        /// 2.
        /// </summary>
        public CydaLioFaturaSubeTanitimiType KayitKonumlan(string pKomut, CydaLioFaturaSubeTanitimiType pType)
        {
            CydaLioFaturaSubeTanitimiType vType = new CydaLioFaturaSubeTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // A pKomut outside the four handled values leaves sSQL empty.
            string sSQL = "";


            if (pKomut == "KAYITILK")
            {
                sSQL = @"SELECT MIN(KODU) AS KODU 
                         FROM CYDALIO_FTRSUBE
                         WHERE ID > 0 
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FtrSubeCLib.FirmaId);

            }

            if (pKomut == "KAYITONCEKI")
            {
                sSQL = @"SELECT MAX(KODU) AS KODU
                         FROM CYDALIO_FTRSUBE 
                         WHERE ID > 0                                
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FtrSubeCLib.FirmaId) + @" 
                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.FtrSubeCLib.Kodu);
            }
            if (pKomut == "KAYITSONRAKI")
            {
                sSQL = @"SELECT MIN(KODU) AS KODU
                         FROM CYDALIO_FTRSUBE 
                         WHERE ID > 0 
                               AND FIRMAID =" + pType.FtrSubeCLib.FirmaId + @" 
                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.FtrSubeCLib.Kodu);


            }
            if (pKomut == "KAYITSON")
            {
                sSQL = @"SELECT MAX(KODU) AS KODU
                         FROM CYDALIO_FTRSUBE 
                         WHERE ID > 0 
                               AND FIRMAID =" + pType.FtrSubeCLib.FirmaId;
            }
            // The code is read as long and passed to OkuKey with the request's FirmaId.
            long SonKayit = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(sSQL, pType.ServisKontrol.KurumKod));
            vType.FtrSubeCLib = new CydaLioFaturaSubeCI().OkuKey(pType.FtrSubeCLib.FirmaId, SonKayit, pType.ServisKontrol.KurumKod);

            return vType;
        }

    }
}
