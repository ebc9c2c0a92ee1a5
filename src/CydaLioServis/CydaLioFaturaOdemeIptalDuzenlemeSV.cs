/*
 * Lists a firm's cancelled payment or collection receipts and reverses their cancellation. Liste
 * returns headers from FTR_ODEMEBASLIK whose IPTALDURUMU is 1, joined to CARI_KART for the account
 * title. Kayit takes the chosen header ids and reads each header with FtrOdemeBaslikCI.OkuId. It
 * then resets IPTALDURUMU to 0 and IPTALTARIHI to NULL on every slip the header points to, then on
 * the header itself, all inside one TransactionScope. The first error in Kayit stops the whole
 * batch and ends the scope without Complete.
 */
using GalvarexDestek.WS.CIslem;
using GalvarexDestek.WS.Vt;
using Galvarex.Common;
using CydaLio.Lib.CInterface;
using System;
using System.Data;
using System.Transactions;
using System.Data.SqlClient;
using Oracle.DataAccess.Client;
using GalvarexDestek.Lib.Vt;
using Fatura.Lib.CLib;
using Fatura.WS.CIslem;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioFaturaOdemeIptalDuzenlemeSV : ICydaLioFaturaOdemeIptalDuzenlemeSV
    {
        /// <summary>
        /// Only headers with IPTALDURUMU exactly 1 are listed, since NVL turns a null status into
        /// 0, which is excluded. The inner join on CARIKARTID drops headers whose account card row
        /// is missing, and the newest slip date comes first.
        /// </summary>
        public CydaLioFaturaOdemeIptalDuzenlemeType Liste(CydaLioFaturaOdemeIptalDuzenlemeType pType)
        {
            CydaLioFaturaOdemeIptalDuzenlemeType faturaOdemeIptalDuzenlemeType = new CydaLioFaturaOdemeIptalDuzenlemeType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // FirmaId is placed into the SQL text through SqlKolonEkle, and the database is chosen
            // by KurumKod.
            DataTable dataTable = VtIslem.ExecuteReader(@"SELECT B.ID AS FTRODEMEBASLIKID,B.CARIKARTID,B.FISNO,CK.UNVANI AS CARIUNVANI,B.FISTARIHI,
                            B.MAKBUZSERI,B.MAKBUZNO,B.ACIKLAMA
                       FROM FTR_ODEMEBASLIK B, CARI_KART CK
                     WHERE B.CARIKARTID =  CK.ID
                           AND NVL(B.IPTALDURUMU,0) = 1
                           AND B.FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + @"
                     ORDER BY B.FISTARIHI DESC ", pType.ServisKontrol.KurumKod);
            dataTable.TableName = "FTRODEMEIPTALLISTE";
            faturaOdemeIptalDuzenlemeType.Data.Tables.Add(dataTable);
            return faturaOdemeIptalDuzenlemeType;
        }

        /// <summary>
        /// On success the response carries no table, and IslemSonuc keeps the value a new response
        /// object has. Only the early-return paths set IslemSonuc to true and fill
        /// IslemSonucAciklama.
        /// </summary>
        public CydaLioFaturaOdemeIptalDuzenlemeType Kayit(CydaLioFaturaOdemeIptalDuzenlemeType pType)
        {
            CydaLioFaturaOdemeIptalDuzenlemeType faturaOdemeIptalDuzenlemeType = new CydaLioFaturaOdemeIptalDuzenlemeType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // An empty id list is rejected before the transaction is opened, so nothing is read or
            // written.
            if (pType.FtrOdemeBaslikIdList.Count <= 0)
            {
                faturaOdemeIptalDuzenlemeType.IslemSonuc = true;
                faturaOdemeIptalDuzenlemeType.IslemSonucAciklama = "Ödeme/tahsilat makbuzları seçilmemiş(CydaLioFaturaOdemeIptalDuzenlemeSV)";
                return faturaOdemeIptalDuzenlemeType;
            }

            // Every update for every header shares this one scope, and Complete is called only
            // after the loop ends. On the first failure the scope is disposed without Complete and
            // the method returns. So for ids 5, 8 and 12, an error on 12 means the changes for 5
            // and 8 are not committed either.
            using (TransactionScope ts = new TransactionScope())
            {
                // Ids are processed in list order. A duplicate id reads the same header again and
                // repeats its resets, which write the same values.
                foreach (long ftrOdemeBaslikID in pType.FtrOdemeBaslikIdList)
                {
                    // A non-positive id aborts the whole batch, including headers already handled
                    // earlier in the loop.
                    if (ftrOdemeBaslikID <= 0)
                    {
                        ts.Dispose();
                        faturaOdemeIptalDuzenlemeType.IslemSonuc = true;
                        faturaOdemeIptalDuzenlemeType.IslemSonucAciklama = "Makbuz Bulunamadı(CydaLioFaturaOdemeIptalDuzenlemeSV-KY)";
                        return faturaOdemeIptalDuzenlemeType;
                    }

                    try
                    {
                        // Each id is read on its own, and the slip ids on the header decide which
                        // of the updates below run. The outer OracleException catch only sees
                        // errors from this read, since every update has its own catch that takes
                        // any Exception.
                        FtrOdemeBaslikCL lib = new FtrOdemeBaslikCI().OkuId(ftrOdemeBaslikID, pType.ServisKontrol.KurumKod);

                        // A slip id of zero or less means the header has no such slip, and its
                        // update is skipped.
                        if (lib.CariFisId > 0)
                        {
                            try
                            {
                                // Setting IPTALDURUMU to 0 and IPTALTARIHI to NULL is the same
                                // two-column reset applied to every linked slip and finally to the
                                // header.
                                VtIslem.ExecuteNonQuery(@"UPDATE CARI_FIS SET 
                                                IPTALDURUMU = 0,
                                                IPTALTARIHI = NULL
                                          WHERE ID =" + SqlVtIslem.SqlKolonEkle(lib.CariFisId), pType.ServisKontrol.KurumKod);
                            }
                            catch (Exception err)
                            {
                                // The scope is disposed before the message is built, so work
                                // already done for this and earlier headers is not committed. The
                                // message names the step that failed.
                                ts.Dispose();
                                faturaOdemeIptalDuzenlemeType.IslemSonuc = true;
                                faturaOdemeIptalDuzenlemeType.IslemSonucAciklama = err.Message + "(FtrOdemeFisiSV-MakbuzIptal-CariFisUp)";
                                return faturaOdemeIptalDuzenlemeType;
                            }
                        }

                        // The KASA_FIS, BANKA_FIS and CS_FIS blocks follow the same pattern: run
                        // only for a positive id, reset the row, and on any exception end the
                        // scope and return a message tagged with the step.
                        if (lib.KasaFisId > 0)
                        {
                            try
                            {
                                VtIslem.ExecuteNonQuery(@"UPDATE KASA_FIS SET
                                                IPTALDURUMU = 0,
                                                IPTALTARIHI = NULL
                                        WHERE ID =" + SqlVtIslem.SqlKolonEkle(lib.KasaFisId), pType.ServisKontrol.KurumKod);
                            }
                            catch (Exception err)
                            {
                                ts.Dispose();
                                faturaOdemeIptalDuzenlemeType.IslemSonuc = true;
                                faturaOdemeIptalDuzenlemeType.IslemSonucAciklama = "Hata Mesajı = " + err.Message + "(FtrOdemeFisiSV-MakbuzIptal-KasaFisUp)";
                                return faturaOdemeIptalDuzenlemeType;
                            }
                        }

                        if (lib.BankaFisId > 0)
                        {
                            try
                            {
                                VtIslem.ExecuteNonQuery(@"UPDATE BANKA_FIS SET 
                                                IPTALDURUMU = 0,
                                                IPTALTARIHI = NULL
                                          WHERE ID =" + SqlVtIslem.SqlKolonEkle(lib.BankaFisId), pType.ServisKontrol.KurumKod);
                            }
                            catch (Exception err)
                            {
                                ts.Dispose();
                                faturaOdemeIptalDuzenlemeType.IslemSonuc = true;
                                faturaOdemeIptalDuzenlemeType.IslemSonucAciklama = "Hata Mesajı = " + err.Message + "(FtrOdemeFisiSV-MakbuzIptal-BankaFisUp)";
                                return faturaOdemeIptalDuzenlemeType;
                            }
                        }

                        // FCekFisId, FSenetFisId and the four ids further down all point into the
                        // same CS_FIS table. Each is updated separately, so a header linked to two
                        // of them resets two CS_FIS rows.
                        if (lib.FCekFisId > 0)
                        {
                            try
                            {
                                VtIslem.ExecuteNonQuery(@"UPDATE CS_FIS SET 
                                                IPTALDURUMU = 0,
                                                IPTALTARIHI = NULL
                                          WHERE ID =" + SqlVtIslem.SqlKolonEkle(lib.FCekFisId), pType.ServisKontrol.KurumKod);
                            }
                            catch (Exception err)
                            {
                                ts.Dispose();
                                faturaOdemeIptalDuzenlemeType.IslemSonuc = true;
                                faturaOdemeIptalDuzenlemeType.IslemSonucAciklama = "Hata Mesajı = " + err.Message + "(FtrOdemeFisiSV-MakbuzIptal-FirmaCekFis)";
                                return faturaOdemeIptalDuzenlemeType;
                            }
                        }

                        if (lib.FSenetFisId > 0)
                        {
                            try
                            {
                                VtIslem.ExecuteNonQuery(@"UPDATE CS_FIS SET 
                                                IPTALDURUMU = 0,
                                                IPTALTARIHI = NULL
                                          WHERE ID =" + SqlVtIslem.SqlKolonEkle(lib.FSenetFisId), pType.ServisKontrol.KurumKod);
                            }
                            catch (Exception err)
                            {
                                ts.Dispose();
                                faturaOdemeIptalDuzenlemeType.IslemSonuc = true;
                                faturaOdemeIptalDuzenlemeType.IslemSonucAciklama = "Hata Mesajı = " + err.Message + "(FtrOdemeFisiSV-MakbuzIptal-FirmaSenetFis)";
                                return faturaOdemeIptalDuzenlemeType;
                            }
                        }

                        // These ids go through GalvarexLong before the comparison, unlike the slip ids
                        // above, so an empty value counts as zero and its update is skipped.
                        if (ObjeDonustur.GalvarexLong(lib.MCekFisId) > 0)
                        {
                            try
                            {
                                VtIslem.ExecuteNonQuery(@"UPDATE CS_FIS SET 
                                        IPTALDURUMU = 0,
                                        IPTALTARIHI = NULL
                                 WHERE ID =" + SqlVtIslem.SqlKolonEkle(lib.MCekFisId), pType.ServisKontrol.KurumKod);
                            }
                            catch (Exception err)
                            {
                                ts.Dispose();
                                faturaOdemeIptalDuzenlemeType.IslemSonuc = true;
                                faturaOdemeIptalDuzenlemeType.IslemSonucAciklama = "Hata Mesajı = " + err.Message + "(FtrOdemeFisiSV-MakbuzIptal-MusteriCek)";
                                return faturaOdemeIptalDuzenlemeType;
                            }
                        }

                        if (ObjeDonustur.GalvarexLong(lib.MSenetFisId) > 0)
                        {
                            try
                            {
                                VtIslem.ExecuteNonQuery(@"UPDATE CS_FIS SET
                                        IPTALDURUMU = 0,
                                        IPTALTARIHI = NULL
                                 WHERE ID =" + SqlVtIslem.SqlKolonEkle(lib.MSenetFisId), pType.ServisKontrol.KurumKod);
                            }
                            catch (Exception err)
                            {
                                ts.Dispose();
                                faturaOdemeIptalDuzenlemeType.IslemSonuc = true;
                                faturaOdemeIptalDuzenlemeType.IslemSonucAciklama = "Hata Mesajı = " + err.Message + "(FtrOdemeFisiSV-MakbuzIptal-MusteriSenet)";
                                return faturaOdemeIptalDuzenlemeType;
                            }
                        }

                        // CekCiroFisId and SenetCiroFisId are handled like the two ids above:
                        // converted with GalvarexLong, compared, and reset in CS_FIS.
                        if (ObjeDonustur.GalvarexLong(lib.CekCiroFisId) > 0)
                        {
                            try
                            {
                                VtIslem.ExecuteNonQuery(@"UPDATE CS_FIS SET  
                                                IPTALDURUMU = 0,
                                                IPTALTARIHI = NULL
                                          WHERE ID =" + SqlVtIslem.SqlKolonEkle(lib.CekCiroFisId), pType.ServisKontrol.KurumKod);
                            }
                            catch (Exception err)
                            {
                                ts.Dispose();
                                faturaOdemeIptalDuzenlemeType.IslemSonuc = true;
                                faturaOdemeIptalDuzenlemeType.IslemSonucAciklama = "Hata Mesajı = " + err.Message + "(FtrOdemeFisiSV-MakbuzIptal-MusteriCekCiro)";
                                return faturaOdemeIptalDuzenlemeType;
                            }
                        }

                        if (ObjeDonustur.GalvarexLong(lib.SenetCiroFisId) > 0)
                        {
                            try
                            {
                                VtIslem.ExecuteNonQuery(@"UPDATE CS_FIS SET 
                                                IPTALDURUMU = 0,
                                                IPTALTARIHI = NULL
                                          WHERE ID =" + SqlVtIslem.SqlKolonEkle(lib.SenetCiroFisId), pType.ServisKontrol.KurumKod);
                            }
                            catch (Exception err)
                            {
                                ts.Dispose();
                                faturaOdemeIptalDuzenlemeType.IslemSonuc = true;
                                faturaOdemeIptalDuzenlemeType.IslemSonucAciklama = "Hata Mesajı = " + err.Message + "(FtrOdemeFisiSV-MakbuzIptal-MusteriSenetCiro)";
                                return faturaOdemeIptalDuzenlemeType;
                            }
                        }

                        // The header itself is reset last, after all of its linked slips, so
                        // within the scope it leaves the cancelled state only once every slip
                        // update for it has run without error.
                        try
                        {
                            VtIslem.ExecuteNonQuery(@"UPDATE FTR_ODEMEBASLIK SET 
                                                IPTALDURUMU = 0,
                                                IPTALTARIHI = NULL
                                          WHERE ID =" + SqlVtIslem.SqlKolonEkle(lib.Id), pType.ServisKontrol.KurumKod);
                        }
                        catch (Exception err)
                        {
                            // A failure on the header update, after its slips were reset, still
                            // discards those slip resets, since they sit in the same uncommitted
                            // scope.
                            ts.Dispose();
                            faturaOdemeIptalDuzenlemeType.IslemSonuc = true;
                            faturaOdemeIptalDuzenlemeType.IslemSonucAciklama = "Hata Mesajı = " + err.Message + "(FtrOdemeFisiSV-MakbuzIptal-FtrOdemeBaslik)";
                            return faturaOdemeIptalDuzenlemeType;
                        }

                    }
                    catch (OracleException err)
                    {
                        // This catch is reached for an OracleException thrown while reading the
                        // header. Other exception types from OkuId are not caught and leave the
                        // using block, which disposes the scope.
                        ts.Dispose();
                        faturaOdemeIptalDuzenlemeType.IslemSonuc = true;
                        faturaOdemeIptalDuzenlemeType.IslemSonucAciklama = err.Message;
                        return faturaOdemeIptalDuzenlemeType;
                    }
                }

                // Complete runs only when every header in the list has been processed, and until
                // then none of the resets is committed.
                ts.Complete();
            }

            return faturaOdemeIptalDuzenlemeType;
        }
    }
}
