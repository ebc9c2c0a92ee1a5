/*
 * Serves the firm parameter screen. SabitYukleme sends the unit and cash-box lookup tables, OkuId
 * loads the firm's parameter record, and Kayit saves it. Kayit guards the TAKSITLISATISKASA
 * setting. When the incoming value differs from the stored one, it refuses the change if any of
 * today's installment-sale headers lacks a positive TAKSITLIKAPATMAKODU. Otherwise it writes the
 * record inside a TransactionScope. Every method validates ServisKontrol first, and Kayit reports
 * failures in IslemSonuc and IslemSonucAciklama.
 */
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.WS.CIslem;
using GalvarexDestek.WS.CIslem;
using System;
using System.Data;
using System.Data.SqlClient;
using GalvarexDestek.WS.Vt;
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using System.Transactions;
using GalvarexDestek.WS;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioParametreSV : ICydaLioParametreSV
    {
        public CydaLioParametreType SabitYukleme(CydaLioParametreType pType)
        {
            CydaLioParametreType Veri = new CydaLioParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // This empty table is replaced by the first lookup result and is never added itself.
            DataTable dt = new DataTable();

            dt = new CydaLioStokBirimCI().BirimTable(pType.FirmaId, pType.ServisKontrol.KurumKod);
            Veri.Data.Tables.Add(dt);

            // The cash-box table is built for the caller's KullaniciId from ServisKontrol, not
            // from a user id in the payload.
            dt = new CydaLioYetkilerCI().KasaYetkiTable(pType.FirmaId, pType.ServisKontrol.KullaniciId, true, pType.ServisKontrol.KurumKod);
            Veri.Data.Tables.Add(dt);


            return Veri;
        }

        public CydaLioParametreType OkuId(CydaLioParametreType pType)
        {
            CydaLioParametreType Veri = new CydaLioParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // The record is looked up by pType.FirmaId and returned as-is in CydaLioParametreCLib.
            Veri.CydaLioParametreCLib = new CydaLioParametreCI().OkuId(pType.FirmaId, pType.ServisKontrol.KurumKod);

            return Veri;
        }

        public CydaLioParametreType Kayit(CydaLioParametreType pType)
        {
            CydaLioParametreType Veri = new CydaLioParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Both bounds are today's date, so the check below covers headers recorded from
            // 00:00:00 to 23:59:59 of the current day.
            string BasTarih = ObjeDonustur.GalvarexDateString(DateTime.Now);
            string BtsTarih = ObjeDonustur.GalvarexDateString(DateTime.Now);

            using (TransactionScope Ts = new TransactionScope())
            {
                // A missing parameter row reads as whatever GalvarexInt makes of a null, which is
                // then compared with the incoming value.
                int TaksitliSatisKasa = ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar(@"SELECT TAKSITLISATISKASA 
                         FROM CYDALIO_PARAMETRE
                         WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CydaLioParametreCLib.FirmaId), pType.ServisKontrol.KurumKod));
                // The day check runs only when the setting actually changes. Saving the same value
                // skips it.
                if (TaksitliSatisKasa != pType.CydaLioParametreCLib.TaksitliSatisKasa)
                {
                    DataTable dt = VtIslem.ExecuteReader(@"SELECT TAKSITLIKAPATMAKODU 
                             FROM TAKSITLISATIS_BASLIK
                             WHERE KAYITTARIHI >= TO_DATE('" + BasTarih + @" 00:00:00', 'DD/MM/YYYY HH24:MI:SS')
                                   AND KAYITTARIHI <= TO_DATE('" + BtsTarih + @" 23:59:59', 'DD/MM/YYYY HH24:MI:SS')", pType.ServisKontrol.KurumKod);
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // A single header whose closing code converts to 0 or less blocks the
                            // change for the whole save.
                            if (ObjeDonustur.GalvarexLong(dt.Rows[i]["TAKSITLIKAPATMAKODU"]) <= 0)
                            {
                                // The scope is rolled back before anything is written, and the
                                // refusal message is returned with IslemSonuc set to true.
                                Ts.Dispose();
                                Veri.IslemSonuc = true;
                                Veri.IslemSonucAciklama = "Günlük Vezne Raporu Alınmamış.Kasa Durumu Değiştirilemez";
                                return Veri;
                            }
                        }
                    }
                }

                // CydaLioParametreCI.Kayit returns the saved firm id. A value of 0 or less is
                // treated as a failure, and the transaction is rolled back.
                Veri.CydaLioParametreCLib.FirmaId = new CydaLioParametreCI().Kayit(pType.CydaLioParametreCLib, pType.ServisKontrol);
                if (Veri.CydaLioParametreCLib.FirmaId <= 0)
                {
                    Ts.Dispose();
                    Veri.IslemSonuc = true;
                    Veri.IslemSonucAciklama = "CydaLio Parametre Kayıt Hata";
                    return Veri;
                }

                Ts.Complete();
            }

            return Veri;
        }
    }
}
