/*
 * Lists a firm's cancelled invoices and restores chosen ones to active, rebuilding their cari
 * side. Liste returns FTRIPTALLISTE from V_FTRFIS. Kayit runs in two phases. First, with no
 * transaction, it checks every stock movement of every requested invoice against the order and
 * delivery-note lines it came from, so that restoring cannot take more than those lines hold.
 * Then, inside one TransactionScope, it clears FATURAIPTAL on each invoice, makes sure the invoice
 * has a cari slip and a cari movement, and writes their Ids back onto FTR_FIS.
 */
using GalvarexDestek.WS.CIslem;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.Lib.Vt;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.WS.CIslemDestek;
using CydaLio.WS.CIslem;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using Oracle.DataAccess.Client;
using Galvarex.Common;
using Fatura.WS.CIslem;
using Fatura.Lib.Vt;
using Fatura.Lib.CLib;
using Stok.WS.CIslem;
using Stok.Lib.Vt;
using Stok.Lib.CLib;
using Cari.WS.CIslem;
using Cari.Lib.Vt;
using Cari.Lib.CLib;
using Galvarex.CSGenel.Vt;


namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioFaturaIptalDuzenlemeSV : ICydaLioFaturaIptalDuzenlemeSV
    {
        /// <summary>
        /// Lists only invoices with FATURAIPTAL = 1 and an FTRFISID above 0 for pType.FirmaId,
        /// newest EVRAKTARIHI first.
        /// </summary>
        public CydaLioFaturaIptalDuzenlemeType Liste(CydaLioFaturaIptalDuzenlemeType pType)
        {
            CydaLioFaturaIptalDuzenlemeType vTypeSonuc = new CydaLioFaturaIptalDuzenlemeType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            string sSql;
            DataTable TFaturaListe = new DataTable();

            sSql = @"SELECT FTRFISID,CARIKARTID,FISNO,CARIUNVANI,EVRAKTARIHI,
                            EVRAKNO,FISACIKLAMA,FATURATUTARI
                     FROM V_FTRFIS 
                     WHERE FTRFISID > 0 
                           AND FATURAIPTAL = 1
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + @"
                     ORDER BY EVRAKTARIHI DESC ";

            TFaturaListe = VtIslem.ExecuteReader(sSql, pType.ServisKontrol.KurumKod);
            TFaturaListe.TableName = "FTRIPTALLISTE";
            vTypeSonuc.Data.Tables.Add(TFaturaListe);

            return vTypeSonuc;
        }

        public CydaLioFaturaIptalDuzenlemeType Kayit(CydaLioFaturaIptalDuzenlemeType pType)
        {
            CydaLioFaturaIptalDuzenlemeType vTypeSonuc = new CydaLioFaturaIptalDuzenlemeType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // An empty list is refused before any query runs.
            if (pType.FtrFisIdList.Count <= 0)
            {
                vTypeSonuc.IslemSonuc = true;
                vTypeSonuc.IslemSonucAciklama = "Fatura gönderilmemiş(CydaLioFaturaIptalDuzenlemeSV)";
                return vTypeSonuc;
            }

            #region Faturalar Kontrol Ediliyor
            // These hold the values of the movement being checked and are overwritten on each
            // pass. Only the two dictionaries carry amounts across movements and invoices.
            long lSipHareketId = 0;
            decimal dSipIrsMiktar = 0;
            decimal dSipFaturaMiktari = 0;

            long lIrsHareketId = 0;
            decimal dIrsIrsMiktar = 0;
            decimal dIrsFaturaMiktari = 0;

            // What the invoices earlier in this list take from each order and delivery-note line,
            // since restoring them counts it too.
            Dictionary<long, decimal> sipAlinanlar = new Dictionary<long, decimal>();
            Dictionary<long, decimal> irsAlinanlar = new Dictionary<long, decimal>();

            // This phase only reads, so a rejection here returns before any row is changed and
            // needs no rollback.
            foreach (long ftrFisId in pType.FtrFisIdList)
            {
                DataTable TStokHareket = new DataTable();
                TStokHareket = VtIslem.ExecuteReader(@"SELECT ID FROM STOK_HAREKET
                                WHERE FTRFISID =" + SqlVtIslem.SqlKolonEkle(ftrFisId), pType.ServisKontrol.KurumKod);

                for (int sh = 0; sh < TStokHareket.Rows.Count; sh++)
                {
                    // NVL turns a movement with no order link into 0, which skips the order check
                    // for it.
                    lSipHareketId = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(@"SELECT NVL(SIPHAREKETID,0) FROM V_STOKHAREKET WHERE HAREKETID =" +
                                    ObjeDonustur.GalvarexLong(TStokHareket.Rows[sh]["ID"]), pType.ServisKontrol.KurumKod));
                    if (lSipHareketId > 0)
                    {
                        // This sum covers only movements on invoices that are not cancelled. The
                        // movement being checked still belongs to a cancelled invoice here, so its
                        // own quantity, and what earlier invoices of this list take, are added
                        // separately below.
                        dSipIrsMiktar = ObjeDonustur.GalvarexDecimal(VtIslem.ExecuteScalar(@"SELECT NVL(SUM(DEPOMIKTAR),0)
                                 FROM V_STOKHAREKET
                                 WHERE FATURAIPTAL = 0
                                       AND SIPHAREKETID =" + SqlVtIslem.SqlKolonEkle(lSipHareketId), pType.ServisKontrol.KurumKod));

                        decimal dHareketSipMiktar = ObjeDonustur.GalvarexDecimal(VtIslem.ExecuteScalar(@"SELECT NVL(DEPOMIKTAR,0) FROM V_SIPHAREKET WHERE HAREKETID =" +
                                                       SqlVtIslem.SqlKolonEkle(lSipHareketId), pType.ServisKontrol.KurumKod));

                        dSipFaturaMiktari = ObjeDonustur.GalvarexDecimal(VtIslem.ExecuteScalar(@"SELECT NVL(DEPOMIKTAR,0)
                                 FROM V_STOKHAREKET
                                 WHERE HAREKETID =" + SqlVtIslem.SqlKolonEkle(ObjeDonustur.GalvarexLong(TStokHareket.Rows[sh]["ID"])), pType.ServisKontrol.KurumKod));

                        sipAlinanlar.TryGetValue(lSipHareketId, out decimal dSipAlinan);
                        // A movement fails when the order line's quantity is smaller than what
                        // active invoices already hold, plus what earlier movements in this
                        // request take, plus this movement. With an order line of 10, 6 held
                        // elsewhere, 3 taken earlier in the list and 2 here, the sum is 11, which
                        // exceeds 10, so the request is refused. With 1 here the sum is exactly 10
                        // and passes.
                        if (dHareketSipMiktar < dSipIrsMiktar + dSipAlinan + dSipFaturaMiktari)
                        {
                            vTypeSonuc.IslemSonuc = true;
                            vTypeSonuc.IslemSonucAciklama = "Sipariş başka bir faturada kullanılmış veya iptal edilmiş(CydaLioFaturaIptalDuzenlemeSV-KY)";
                            return vTypeSonuc;
                        }
                        // The amount is recorded per movement rather than per invoice, so two
                        // movements of the same invoice on one order line are also summed.
                        sipAlinanlar[lSipHareketId] = dSipAlinan + dSipFaturaMiktari;
                    }

                    // The delivery-note check is independent of the order check, so one movement
                    // may be tested against both.
                    lIrsHareketId = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(@"SELECT NVL(IRSHAREKETID,0) FROM V_STOKHAREKET WHERE HAREKETID =" +
                                    ObjeDonustur.GalvarexLong(TStokHareket.Rows[sh]["ID"]), pType.ServisKontrol.KurumKod));
                    if (lIrsHareketId > 0)
                    {
                        dIrsIrsMiktar = ObjeDonustur.GalvarexDecimal(VtIslem.ExecuteScalar(@"SELECT NVL(SUM(DEPOMIKTAR),0) 
                                 FROM V_STOKHAREKET
                                 WHERE FATURAIPTAL = 0 
                                       AND IRSHAREKETID =" + SqlVtIslem.SqlKolonEkle(lIrsHareketId), pType.ServisKontrol.KurumKod));

                        // The delivery-note line's own quantity is its MIKTAR times
                        // HAREKETBIRIMORANI, while the sums it is compared with use DEPOMIKTAR.
                        decimal dHareketIrsMiktar = ObjeDonustur.GalvarexDecimal(VtIslem.ExecuteScalar(@"SELECT NVL(MIKTAR,0) * HAREKETBIRIMORANI 
                                 FROM V_STOKHAREKET 
                                 WHERE HAREKETID =" + SqlVtIslem.SqlKolonEkle(lIrsHareketId), pType.ServisKontrol.KurumKod));

                        dIrsFaturaMiktari = ObjeDonustur.GalvarexDecimal(VtIslem.ExecuteScalar(@"SELECT NVL(DEPOMIKTAR,0)
                                 FROM V_STOKHAREKET 
                                 WHERE HAREKETID =" + SqlVtIslem.SqlKolonEkle(ObjeDonustur.GalvarexLong(TStokHareket.Rows[sh]["ID"])), pType.ServisKontrol.KurumKod));

                        irsAlinanlar.TryGetValue(lIrsHareketId, out decimal dIrsAlinan);
                        // Same rule as the order check: active amount, plus what earlier movements
                        // of this list take, plus this movement, must not exceed the delivery-note
                        // line.
                        if (dHareketIrsMiktar < dIrsIrsMiktar + dIrsAlinan + dIrsFaturaMiktari)
                        {
                            vTypeSonuc.IslemSonuc = true;
                            vTypeSonuc.IslemSonucAciklama = "İrsaliye başka bir faturada kullanılmış veya iptal edilmiş(CydaLioFaturaIptalDuzenlemeSV-KY)";
                            return vTypeSonuc;
                        }
                        irsAlinanlar[lIrsHareketId] = dIrsAlinan + dIrsFaturaMiktari;
                    }
                }
            }
            #endregion

            // Every change from here on runs in one scope. Each early return disposes it without
            // Complete, and an exception other than the caught OracleException leaves the using
            // block the same way, so the invoices already handled in this loop are rolled back
            // too.
            using (TransactionScope TS = new TransactionScope())
            {
                foreach (long ftrFisId in pType.FtrFisIdList)
                {
                    // An Id of 0 or less is refused here, inside the scope, after the check phase
                    // has already run for it.
                    if (ftrFisId <= 0)
                    {
                        TS.Dispose();
                        vTypeSonuc.IslemSonuc = true;
                        vTypeSonuc.IslemSonucAciklama = "Fatura Geçersiz(CydaLioFaturaIptalDuzenlemeSV-KY)";
                        return vTypeSonuc;
                    }

                    #region Fatura Bilgisi Okunur
                    try
                    {
                        // The cancel flag is cleared first; the invoice is read afterwards, within
                        // the same scope.
                        VtIslem.ExecuteNonQuery("UPDATE FTR_FIS SET FATURAIPTAL = 0 WHERE ID =" + SqlVtIslem.SqlKolonEkle(ftrFisId), pType.ServisKontrol.KurumKod);
                    }
                    catch (global::Oracle.DataAccess.Client.OracleException ex)
                    {
                        TS.Dispose();

                        vTypeSonuc.IslemSonuc = true;
                        vTypeSonuc.IslemSonucAciklama = ex.Message;
                        return vTypeSonuc;
                    }

                    // vTypeSonuc.FtrFisCLib is overwritten on each pass, so the result carries the
                    // last invoice of the list.
                    vTypeSonuc.FtrFisCLib = new FtrFisCI().OkuId(ftrFisId, pType.ServisKontrol.KurumKod);
                    #endregion

                    #region Cari Kayıt Ayarları
                    // Only FaturaTuru 1, 2 and 4 map to a cari transaction type. Any other type
                    // leaves 0 and is refused below.
                    int iCariIslemTuru = 0;
                    if (vTypeSonuc.FtrFisCLib.FaturaTuru == 1) iCariIslemTuru = new CariIslemTuru().FtrSatis;
                    if (vTypeSonuc.FtrFisCLib.FaturaTuru == 2) iCariIslemTuru = new CariIslemTuru().FtrIadeEtmek;
                    if (vTypeSonuc.FtrFisCLib.FaturaTuru == 4) iCariIslemTuru = new CariIslemTuru().FtrSatisBaglantiliSatis;
                    // The group type is fixed at B, so the invoice total goes to the debit side of
                    // the movement built below.
                    string sCariHarGrupTip = "B";

                    if (iCariIslemTuru == 0)
                    {
                        TS.Dispose();
                        vTypeSonuc.IslemSonuc = true;
                        vTypeSonuc.IslemSonucAciklama = "Cari kayıt türü oluşmadı(CydaLioFaturaIptalDuzenlemeSV-KY)";
                        return vTypeSonuc;
                    }
                    #endregion

                    #region Cari Fiş Kontrol
                    // An invoice that already points to a cari slip reuses it after a consistency
                    // check; one without a slip gets a new one.
                    long lCariFisId = vTypeSonuc.FtrFisCLib.CariFisId;

                    if (lCariFisId > 0)
                    {
                        CariFisCL cCariFisLib = new CariFisCI().OkuId(lCariFisId, pType.ServisKontrol.KurumKod);
                        if (!cCariFisLib.KayitVarmi)
                        {
                            TS.Dispose();
                            vTypeSonuc.IslemSonuc = true;
                            vTypeSonuc.IslemSonucAciklama = "Cari fişi tanımsız(CydaLioFaturaIptalDuzenlemeSV-KY)";
                            return vTypeSonuc;
                        }

                        #region Bilgi uyum denetleniyor
                        Boolean blHataBilgisiVar = false;
                        // The slip must match the invoice on firm, transaction year and the cari
                        // transaction type derived above. Any mismatch refuses the whole request.
                        if (vTypeSonuc.FtrFisCLib.FirmaId != cCariFisLib.FirmaId) blHataBilgisiVar = true;
                        if (vTypeSonuc.FtrFisCLib.IslemYili != cCariFisLib.IslemYili) blHataBilgisiVar = true;
                        if (iCariIslemTuru != cCariFisLib.IslemTuru) blHataBilgisiVar = true;
                        if (blHataBilgisiVar)
                        {
                            TS.Dispose();
                            vTypeSonuc.IslemSonuc = true;
                            vTypeSonuc.IslemSonucAciklama = "Fatura cari hareketleri geçersiz. Fişi iptal edip tekrar giriniz(CydaLioFaturaIptalDuzenlemeSV-KY)";
                            return vTypeSonuc;
                        }
                        #endregion
                    }
                    else
                    {
                        // The new slip number is one past what SonFisNo gives for the same firm,
                        // year and transaction type. For example, 41 gives 42.
                        Int64 iFisNo = new CariFisCI().SonFisNo(vTypeSonuc.FtrFisCLib.FirmaId, vTypeSonuc.FtrFisCLib.IslemYili, iCariIslemTuru, pType.ServisKontrol.KurumKod) + 1;

                        CariFisCL cCariFisLib = new CariFisCL();

                        // Each field is assigned inside its SetDegisenler call, so the value
                        // assigned is also the value passed to it.
                        cCariFisLib.SetDegisenler(cCariFisLib.Id = 0);
                        cCariFisLib.SetDegisenler(cCariFisLib.FirmaId = vTypeSonuc.FtrFisCLib.FirmaId);
                        cCariFisLib.SetDegisenler(cCariFisLib.IslemYili = vTypeSonuc.FtrFisCLib.IslemYili);
                        cCariFisLib.SetDegisenler(cCariFisLib.IslemTuru = iCariIslemTuru);
                        cCariFisLib.SetDegisenler(cCariFisLib.FisNo = iFisNo);
                        cCariFisLib.SetDegisenler(cCariFisLib.FisTarihi = vTypeSonuc.FtrFisCLib.FisTarihi);
                        cCariFisLib.SetDegisenler(cCariFisLib.Aciklama = vTypeSonuc.FtrFisCLib.Aciklama);
                        cCariFisLib.SetDegisenler(cCariFisLib.ParaCinsi = vTypeSonuc.FtrFisCLib.ParaCinsi);
                        cCariFisLib.SetDegisenler(cCariFisLib.DovizKuru = vTypeSonuc.FtrFisCLib.DovizKuru);

                        // Kayit returns the saved slip. A non-empty SonucAciklama ends the
                        // request; otherwise the slip's Id is the one the movement is posted
                        // under.
                        cCariFisLib = new CariFisCI().Kayit(cCariFisLib, pType.ServisKontrol);
                        if (cCariFisLib.SonucAciklama.Length > 0)
                        {
                            TS.Dispose();

                            vTypeSonuc.IslemSonuc = true;
                            vTypeSonuc.IslemSonucAciklama = cCariFisLib.SonucAciklama;
                            return vTypeSonuc;
                        }

                        lCariFisId = cCariFisLib.Id;
                    }
                    #endregion

                    #region Cari Hareket Ayarları
                    long lCarikartId = vTypeSonuc.FtrFisCLib.CariKartId;
                    long lCariHareketId = vTypeSonuc.FtrFisCLib.CariHareketId;
                    DateTime? dtCariIslemTarihi = vTypeSonuc.FtrFisCLib.FisTarihi;
                    DateTime? dtVadeTarih = vTypeSonuc.FtrFisCLib.VadeTarihi;
                    // The document number is the series and number joined by a dash; series A and
                    // number 17 give A-17.
                    String sCBelgeNo = ObjeDonustur.GalvarexString(vTypeSonuc.FtrFisCLib.EvrakSeri) + "-" + ObjeDonustur.GalvarexString(vTypeSonuc.FtrFisCLib.EvrakNo);
                    String sCAciklama = vTypeSonuc.FtrFisCLib.Aciklama;
                    decimal dTLBorc = 0;
                    decimal dDovBorc = 0;
                    decimal dDTutar = 0;
                    decimal dTLAlacak = 0;
                    decimal dDovAlacak = 0;
                    decimal dCKuru = ObjeDonustur.GalvarexDecimal(vTypeSonuc.FtrFisCLib.DovizKuru);
                    decimal dCTutar = ObjeDonustur.GalvarexDecimal(vTypeSonuc.FtrFisCLib.FaturaTutari);

                    if (sCariHarGrupTip == "B") dTLBorc = dCTutar;
                    if (sCariHarGrupTip == "A") dTLAlacak = dCTutar;

                    sCAciklama = vTypeSonuc.FtrFisCLib.Aciklama;

                    // For TL the TL debit is the total. For any other currency the total becomes
                    // the foreign debit and DTutar, and the TL debit is that total times
                    // DovizKuru: 100 at a rate of 30 gives DovizBorc 100 and Borc 3000. The credit
                    // fields stay 0.
                    if (ObjeDonustur.GalvarexString(vTypeSonuc.FtrFisCLib.ParaCinsi) == "TL")
                    {
                        dTLBorc = dCTutar;
                    }
                    else
                    {
                        dDovBorc = dCTutar;
                        dDTutar = dDovBorc;
                        dTLBorc = ObjeDonustur.GalvarexDecimal(dDovBorc * dCKuru);
                    }
                    #endregion

                    #region Cari Hareket Kaydı
                    // A movement is posted only when the invoice has none. An existing
                    // CariHareketId is kept as it is and only written back below.
                    if (lCariHareketId <= 0)
                    {
                        CariHareketCL cCariHareketLib = new CariHareketCL();
                        List<CariHareketCL> lCCariHareketLibList = new List<CariHareketCL>();

                        cCariHareketLib.SetDegisenler(cCariHareketLib.Id = 0);
                        cCariHareketLib.SetDegisenler(cCariHareketLib.IslemTarihi = ObjeDonustur.GalvarexDate(dtCariIslemTarihi));
                        cCariHareketLib.SetDegisenler(cCariHareketLib.CariKartId = lCarikartId);
                        cCariHareketLib.SetDegisenler(cCariHareketLib.VadeTarihi = ObjeDonustur.GalvarexDate(dtVadeTarih));
                        cCariHareketLib.SetDegisenler(cCariHareketLib.Aciklama = ObjeDonustur.GalvarexString(sCAciklama));
                        cCariHareketLib.SetDegisenler(cCariHareketLib.BelgeNo = ObjeDonustur.GalvarexString(sCBelgeNo));
                        cCariHareketLib.SetDegisenler(cCariHareketLib.Borc = ObjeDonustur.GalvarexDecimal(dTLBorc));
                        cCariHareketLib.SetDegisenler(cCariHareketLib.DovizBorc = ObjeDonustur.GalvarexDecimal(dDovBorc));
                        cCariHareketLib.SetDegisenler(cCariHareketLib.Alacak = ObjeDonustur.GalvarexDecimal(dTLAlacak));
                        cCariHareketLib.SetDegisenler(cCariHareketLib.DovizAlacak = ObjeDonustur.GalvarexDecimal(dDovAlacak));
                        cCariHareketLib.SetDegisenler(cCariHareketLib.DTutar = ObjeDonustur.GalvarexDecimal(dDTutar));
                        cCariHareketLib.SetDegisenler(cCariHareketLib.ParaCinsi = ObjeDonustur.GalvarexString(vTypeSonuc.FtrFisCLib.ParaCinsi));
                        cCariHareketLib.SetDegisenler(cCariHareketLib.DKuru = ObjeDonustur.GalvarexDecimal(vTypeSonuc.FtrFisCLib.DovizKuru));

                        lCCariHareketLibList.Add(cCariHareketLib);

                        // The one-element list is saved under the slip chosen above. The returned
                        // object's Id is the new movement, and a non-empty SonucAciklama ends the
                        // request.
                        cCariHareketLib = new CariHareketCI().Kayit(lCariFisId, lCCariHareketLibList, pType.ServisKontrol, true);
                        if (cCariHareketLib.SonucAciklama.Length > 0)
                        {
                            TS.Dispose();

                            vTypeSonuc.IslemSonuc = true;
                            vTypeSonuc.IslemSonucAciklama = cCariHareketLib.SonucAciklama;
                            return vTypeSonuc;
                        }
                        lCariHareketId = cCariHareketLib.Id;
                    }
                    try
                    {
                        // This update runs for every invoice, whether the slip and movement are
                        // new or already existed, so FTR_FIS ends up pointing at the ones used
                        // here.
                        VtIslem.ExecuteNonQuery(@"UPDATE FTR_FIS SET                                    
                                        CARIFISID =" + SqlVtIslem.SqlKolonEkle(lCariFisId) + @",
                                        CARIHAREKETID =" + SqlVtIslem.SqlKolonEkle(lCariHareketId) + @"
                                 WHERE ID =" + SqlVtIslem.SqlKolonEkle(vTypeSonuc.FtrFisCLib.Id), pType.ServisKontrol.KurumKod);
                    }
                    catch (global::Oracle.DataAccess.Client.OracleException ex)
                    {
                        TS.Dispose();

                        vTypeSonuc.IslemSonuc = true;
                        vTypeSonuc.IslemSonucAciklama = ex.Message;
                        return vTypeSonuc;
                    }
                    #endregion
                }

                // Reached only after every invoice in the list has passed all steps.
                TS.Complete();
            }
            return vTypeSonuc;
        }
    }
}
