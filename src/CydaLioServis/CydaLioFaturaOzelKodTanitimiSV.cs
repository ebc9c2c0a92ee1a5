/*
 * Service methods for records keyed by FirmaId, Tip, Tur and a numeric Kodu, each validated
 * through ServisIstekIslemCI.IstekKontrol and handed to CydaLioFaturaOzelKodCI for the database
 * named by KurumKod. Most methods return the affected record together with a fresh table of every
 * record that shares the same FirmaId, Tip and Tur, so a client can refresh its list after each
 * call. Failures come back as IslemSonuc true with a message in IslemSonucAciklama. No method here
 * opens a transaction. KayitKonumlan steps through codes inside one FirmaId, Tip and Tur group.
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
    public class CydaLioFaturaOzelKodTanitimiSV : ICydaLioFaturaOzelKodTanitimiSV
    {
        /// <summary>
        /// Returns only the parameter record that CydaLioParametreCI.OkuId reads for the top-level
        /// pType.FirmaId.
        /// </summary>
        public CydaLioFaturaOzelKodTanitimiType SabitYukleme(CydaLioFaturaOzelKodTanitimiType pType)
        {
            CydaLioFaturaOzelKodTanitimiType vType = new CydaLioFaturaOzelKodTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            vType.CydaLioParametreCLib = new CydaLioParametreCI().OkuId(pType.FirmaId, pType.ServisKontrol.KurumKod);
            return vType;
        }

        /// <summary>
        /// Sets SonGrupKodu from SonOzelKodu for the request's FirmaId, Tip and Tur and adds that
        /// group's table, the same work FtrOzelKodTable below does.
        /// </summary>
        public CydaLioFaturaOzelKodTanitimiType SonGrupKodu(CydaLioFaturaOzelKodTanitimiType pType)
        {
            CydaLioFaturaOzelKodTanitimiType vType = new CydaLioFaturaOzelKodTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            
            vType.SonGrupKodu = new CydaLioFaturaOzelKodCI().SonOzelKodu(pType.FtrOzelKodCLib.FirmaId,pType.FtrOzelKodCLib.Tip,pType.FtrOzelKodCLib.Tur, pType.ServisKontrol.KurumKod);
            DataTable dtTable = new CydaLioFaturaOzelKodCI().FtrOzelKodTable(
                pType.FtrOzelKodCLib.FirmaId, pType.FtrOzelKodCLib.Tip, pType.FtrOzelKodCLib.Tur, pType.ServisKontrol.KurumKod);
            vType.Data.Tables.Add(dtTable);

            return vType;
        }
        /// <summary>
        /// All four key parts are needed, and only the record is returned, with no table.
        /// </summary>
        public CydaLioFaturaOzelKodTanitimiType OkuKey(CydaLioFaturaOzelKodTanitimiType pType)
        {
            CydaLioFaturaOzelKodTanitimiType vType = new CydaLioFaturaOzelKodTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            vType.FtrOzelKodCLib = new CydaLioFaturaOzelKodCI().OkuKey(
                pType.FtrOzelKodCLib.FirmaId, pType.FtrOzelKodCLib.Tip, pType.FtrOzelKodCLib.Tur, pType.FtrOzelKodCLib.Kodu, pType.ServisKontrol.KurumKod);
            return vType;
        }

        /// <summary>
        /// The record is read by Id alone, but the table is built from the request's FirmaId, Tip
        /// and Tur. The list therefore shows the group named in the request, which is not
        /// necessarily the record's own group.
        /// </summary>
        public CydaLioFaturaOzelKodTanitimiType OkuId(CydaLioFaturaOzelKodTanitimiType pType)
        {
            CydaLioFaturaOzelKodTanitimiType vType = new CydaLioFaturaOzelKodTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            vType.FtrOzelKodCLib = new CydaLioFaturaOzelKodCI().OkuId(pType.FtrOzelKodCLib.Id, pType.ServisKontrol.KurumKod);
            DataTable dtTable = new CydaLioFaturaOzelKodCI().FtrOzelKodTable(
                pType.FtrOzelKodCLib.FirmaId, pType.FtrOzelKodCLib.Tip, pType.FtrOzelKodCLib.Tur, pType.ServisKontrol.KurumKod);
            vType.Data.Tables.Add(dtTable);
            return vType;
        }
        public CydaLioFaturaOzelKodTanitimiType Kayit(CydaLioFaturaOzelKodTanitimiType pType)
        {
            CydaLioFaturaOzelKodTanitimiType vType = new CydaLioFaturaOzelKodTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // A name that is empty or only whitespace after trimming ends the request before
            // anything is written.
            if (ObjeDonustur.GalvarexString(pType.FtrOzelKodCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.FtrOzelKodCLib.Adi).Trim().Equals(""))
            {
                vType.IslemSonuc = true;
                vType.IslemSonucAciklama = "Adı boş geçilemez(CariGrupTanitimiSV)";
                return vType;
            }

            // The saved record comes back from the helper, while the refreshed table is keyed by
            // the request's FirmaId, Tip and Tur.
            vType.FtrOzelKodCLib = new CydaLioFaturaOzelKodCI().Kayit(pType.FtrOzelKodCLib, pType.ServisKontrol);
            DataTable dtTable = new CydaLioFaturaOzelKodCI().FtrOzelKodTable(pType.FtrOzelKodCLib.FirmaId, pType.FtrOzelKodCLib.Tip, pType.FtrOzelKodCLib.Tur,pType.ServisKontrol.KurumKod);
            vType.Data.Tables.Add(dtTable);
            
            return vType;
        }

        
        public CydaLioFaturaOzelKodTanitimiType Iptal(CydaLioFaturaOzelKodTanitimiType pType)
        {
            CydaLioFaturaOzelKodTanitimiType vType = new CydaLioFaturaOzelKodTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string Sonuc = "";
            // The cancel result is a string, and any non-empty value means failure.
            Sonuc = new CydaLioFaturaOzelKodCI().Iptal(pType.FtrOzelKodCLib.Id, pType.ServisKontrol);
            if (Sonuc.Length > 0)
            {
                vType.IslemSonuc = true;
                vType.IslemSonucAciklama = Sonuc;
            }
            // The table is rebuilt whether or not the cancel failed, so the client gets the
            // current list together with any error message.
            DataTable dtTable = new CydaLioFaturaOzelKodCI().FtrOzelKodTable(pType.FtrOzelKodCLib.FirmaId, pType.FtrOzelKodCLib.Tip, pType.FtrOzelKodCLib.Tur,pType.ServisKontrol.KurumKod);
            vType.Data.Tables.Add(dtTable);
            
            return vType;
        }

        /// <summary>
        /// Returns the group's last code and its full table without changing any data.
        /// </summary>
        public CydaLioFaturaOzelKodTanitimiType FtrOzelKodTable(CydaLioFaturaOzelKodTanitimiType pType)
        {
            CydaLioFaturaOzelKodTanitimiType vType = new CydaLioFaturaOzelKodTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            
            vType.SonGrupKodu = new CydaLioFaturaOzelKodCI().SonOzelKodu(pType.FtrOzelKodCLib.FirmaId, pType.FtrOzelKodCLib.Tip, pType.FtrOzelKodCLib.Tur, pType.ServisKontrol.KurumKod);
            DataTable dtTable = new CydaLioFaturaOzelKodCI().FtrOzelKodTable(
                pType.FtrOzelKodCLib.FirmaId, pType.FtrOzelKodCLib.Tip, pType.FtrOzelKodCLib.Tur, pType.ServisKontrol.KurumKod);
            vType.Data.Tables.Add(dtTable);
            
            return vType;
        }

        /// <summary>
        /// Every query filters on the request's FirmaId, Tip and Tur, so stepping never leaves the
        /// group. For example, with codes 1, 4 and 9 and a current Kodu of 1, KAYITSONRAKI returns
        /// 4, while KAYITONCEKI's MAX over no matching rows yields NULL.
        /// </summary>
        public CydaLioFaturaOzelKodTanitimiType KayitKonumlan(string pKomut, CydaLioFaturaOzelKodTanitimiType pType)
        {
            CydaLioFaturaOzelKodTanitimiType vType = new CydaLioFaturaOzelKodTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // A pKomut outside the four handled values leaves sSQL empty.
            string sSQL = "";


            if (pKomut == "KAYITILK")
            {
                sSQL = @"SELECT MIN(KODU) AS KODU 
                         FROM CYDALIO_FTROZELKOD
                         WHERE ID > 0 
                               AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.FtrOzelKodCLib.Tip) + @"
                               AND TUR =" + SqlVtIslem.SqlKolonEkle(pType.FtrOzelKodCLib.Tur) + @"
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FtrOzelKodCLib.FirmaId);

            }

            if (pKomut == "KAYITONCEKI")
            {
                sSQL = @"SELECT MAX(KODU) AS KODU 
                         FROM CYDALIO_FTROZELKOD 
                         WHERE ID > 0                                
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FtrOzelKodCLib.FirmaId) + @" 
                               AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.FtrOzelKodCLib.Tip) + @"
                               AND TUR =" + SqlVtIslem.SqlKolonEkle(pType.FtrOzelKodCLib.Tur) + @"
                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.FtrOzelKodCLib.Kodu);
            }
            if (pKomut == "KAYITSONRAKI")
            {
                sSQL = @"SELECT MIN(KODU) AS KODU
                         FROM CYDALIO_FTROZELKOD 
                         WHERE ID > 0 
                               AND FIRMAID =" + pType.FtrOzelKodCLib.FirmaId + @" 
                               AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.FtrOzelKodCLib.Tip) + @"
                               AND TUR =" + SqlVtIslem.SqlKolonEkle(pType.FtrOzelKodCLib.Tur) + @"
                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.FtrOzelKodCLib.Kodu);


            }
            if (pKomut == "KAYITSON")
            {
                sSQL = @"SELECT MAX(KODU) AS KODU
                         FROM CYDALIO_FTROZELKOD 
                         WHERE ID > 0 
                               AND TIP =" + SqlVtIslem.SqlKolonEkle(pType.FtrOzelKodCLib.Tip) + @"
                               AND TUR =" + SqlVtIslem.SqlKolonEkle(pType.FtrOzelKodCLib.Tur) + @"
                               AND FIRMAID =" + pType.FtrOzelKodCLib.FirmaId;
            }
            // Here the code is converted to int, whereas the branch and root services convert to
            // long; OkuKey is then called with the full group key.
            int SonKayit = ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar(sSQL, pType.ServisKontrol.KurumKod));
            vType.FtrOzelKodCLib = new CydaLioFaturaOzelKodCI().OkuKey(pType.FtrOzelKodCLib.FirmaId, pType.FtrOzelKodCLib.Tip, pType.FtrOzelKodCLib.Tur, SonKayit ,pType.ServisKontrol.KurumKod);
            return vType;
        }

    }
}
