/*
 * Takes in invoices from an outside caller and stores them in the LDS_FTRFIS header table and the
 * LDS_FTRHAREKET line table. It can also check whether a given reference was already received, and
 * delete an invoice that has not been processed. KayitReferansId, chosen by the caller, ties the
 * three operations together: saving refuses a reference already present, the existence check looks
 * it up, and deletion finds the header by it. Every database call runs against the schema named by
 * the User application setting. Expected failures come back as text in
 * FaturaIslemCType.HataAciklama, which stays empty on success.
 */
using GalvarexDestek.Lib.CIstek;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using GalvarexDestek.WS.Vt;
using Galvarex.Common;
using Oracle.DataAccess.Client;
using System.Transactions;
using GalvarexDestek.Lib.Vt;
using CydaLio.WS.CIslem;

namespace CydaLio.WS.CydaLioServis
{
    /// <summary>
    /// Request for all three operations, holding credentials, invoice header fields and the invoice
    /// lines. The existence check reads only KayitReferansId, and deletion reads KayitReferansId
    /// plus the credentials.
    /// </summary>
    [DataContract]
    public class FaturaIslemGType
    {
        /// <summary>
        /// Genel parametre
        /// </summary>
        /// 
        [DataMember]
        public int FirmaId { get; set; }
        /// <summary>
        /// FirmaId, KullaniciKodu, KullaniciAdi and KullaniciSifre go, together with the configured
        /// User, to LDSYetkiVarMi in FaturaKayit and FaturaSil. FirmaId also selects the firm whose
        /// customers, stock cards and units a saved invoice must match.
        /// </summary>
        [DataMember]
        public int KullaniciKodu { get; set; }
        [DataMember]
        public string KullaniciAdi { get; set; } = "";
        [DataMember]
        public string KullaniciSifre { get; set; } = "";
        

        /// <summary>
        /// A missing date stays null and is rejected by the date check in FaturaKayit.
        /// </summary>
        [DataMember]
        public DateTime? FaturaTarihi { get; set; }
        [DataMember]
        public int IslemTuru { get; set; }
        [DataMember]
        public int FaturaTuru { get; set; }
        [DataMember]
        public string FaturaSeri { get; set; } = "";
        [DataMember]
        public long FaturaNo { get; set; }
        [DataMember]
        public string Aciklama { get; set; } = "";
        /// <summary>
        /// Matched as text against CARI_KART.REFERANSKODU and stored in the header as given.
        /// </summary>
        [DataMember]
        public long CariKodu { get; set; }
        [DataMember]
        public int IskontoTuru { get; set; }
        /// <summary>
        /// Only 0, 1 and 2 pass FaturaKayit.
        /// </summary>
        [DataMember]
        public int KdvTuru { get; set; }
        [DataMember]
        public string ParaCinsi { get; set; } = "";
        [DataMember]
        public decimal DKuru { get; set; }
        [DataMember]
        public decimal FisToplam { get; set; }
        [DataMember]
        public decimal IskontoToplam { get; set; }
        [DataMember]
        public decimal Tutar { get; set; }
        [DataMember]
        public decimal KdvTutari { get; set; }
        [DataMember]
        public decimal FaturaTutari { get; set; }

        /// <summary>
        /// Caller-chosen key for one invoice. It must be positive, and FaturaKayit accepts each
        /// value once.
        /// </summary>
        [DataMember]
        public long KayitReferansId { get; set; }
        /// <summary>
        /// Invoice lines. Each is validated and then stored in LDS_FTRHAREKET under the header's
        /// id.
        /// </summary>
        [DataMember]
        public List<LdsFaturaHareketCL> LdsFtrHareketCLibList { get; set; }
        
        public FaturaIslemGType()
        {
            LdsFtrHareketCLibList = new List<LdsFaturaHareketCL>();
        }
    }

    /// <summary>
    /// Result of every operation. HataAciklama carries the first failure found, and
    /// KayitVarlikKontrol is set only by FaturaVarlikKontrol.
    /// </summary>
    [DataContract]
    public class FaturaIslemCType
    {
        /// <summary>
        /// Genel parametre
        /// </summary>
        /// 
        [DataMember]
        public bool KayitVarlikKontrol { get; set; }


        [DataMember]
        public string HataAciklama { get; set; } = "";

    }

    [DataContract]
    public class LDSFaturaIslemSV: ILDSFaturaIslemSV
    {
        /// <summary>
        /// Saves one invoice. The checks before the transaction cover the caller and the header.
        /// Then, under an exclusive table lock, the header is inserted and each line is validated
        /// and inserted in list order. The first failing check or insert ends the call with its
        /// message. Any such exit after the header insert leaves the scope without Complete, so
        /// nothing in it is committed.
        /// </summary>
        public FaturaIslemCType FaturaKayit(FaturaIslemGType pType)
        {
            FaturaIslemCType nesne = new FaturaIslemCType();

            // The configured User names the schema for every query below and is also passed to the
            // permission check.
            string User = ConfigurationManager.AppSettings["User"];

            if (new CydaLioDisSerKullaniciCI().LDSYetkiVarMi(pType.FirmaId,pType.KullaniciAdi, pType.KullaniciSifre, pType.KullaniciKodu , User) == false)
            {
                nesne.HataAciklama = "Yetkiniz Yok";
                return nesne;
            }
            // Zero or negative references are refused before any query, the same rule
            // FaturaVarlikKontrol and FaturaSil apply.
            if (pType.KayitReferansId <= 0)
            {
                nesne.HataAciklama = "Kayıt ReferansId 0 dan büyük olmalıdır";
                return nesne;
            }
            // A reference already stored makes a repeated send fail here instead of creating a
            // second invoice.
            if (ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar("SELECT COUNT(ID) FROM LDS_FTRFIS WHERE KAYITREFERANSID =" + SqlVtIslem.SqlKolonEkle(pType.KayitReferansId), User)) > 0)
            {
                nesne.HataAciklama = "KayıtReferansId daha önce kayıt edilmiş";
                return nesne;
            }
            // The customer must be a KARTCINSI 1 card of this firm whose REFERANSKODU equals
            // CariKodu as text. For example, CariKodu 1205 is looked up as '1205'.
            if (ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar(@"SELECT COUNT(ID) 
                     FROM CARI_KART
                     WHERE KARTCINSI = 1 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + @"
                           AND REFERANSKODU =" + SqlVtIslem.SqlKolonEkle(ObjeDonustur.GalvarexString(pType.CariKodu)), User)) <= 0)
            {
                nesne.HataAciklama = "Cari Kodu Tanımsız";
                return nesne;
            }
            if (ObjeDonustur.GalvarexIsDate(pType.FaturaTarihi) == false)
            {
                nesne.HataAciklama = "Fatura Tarihi Geçersiz";
                return nesne;
            }
            // IslemTuru and FaturaTuru only have to be positive; their values are not checked
            // further.
            if (pType.IslemTuru <= 0)
            {
                nesne.HataAciklama = "İşlem Türü Geçersiz";
                return nesne;
            }
            if (pType.FaturaTuru <= 0)
            {
                nesne.HataAciklama = "Fatura Türü Geçersiz";
                return nesne;
            }
            if (pType.KdvTuru != 0 && pType.KdvTuru != 1 && pType.KdvTuru != 2)
            {
                nesne.HataAciklama = "Kdv Türü Geçersiz";
                return nesne;
            }
            // These three checks reject zero as well as negative amounts. IskontoToplam and
            // KdvTutari are not checked.
            if (pType.FisToplam <= 0)
            {
                nesne.HataAciklama = "FişToplam 0'dan küçük olamaz";
                return nesne;
            }
            if (pType.Tutar <= 0)
            {
                nesne.HataAciklama = "Tutar 0'dan küçük olamaz";
                return nesne;
            }
            if (pType.FaturaTutari <= 0)
            {
                nesne.HataAciklama = "Fatura Tutarı 0'dan küçük olamaz";
                return nesne;
            }
            

            // From here on, every exit before Complete leaves the scope uncompleted. This includes
            // the returns inside the line loop that do not call Dispose themselves, because the
            // using block disposes the scope for them.
            using (TransactionScope kontrolTran = new TransactionScope())
            {

                ServisIstek nesneIstek = new ServisIstek();
                try
                {
                    nesneIstek = new ServisIstek();
                    nesneIstek.KullaniciId = 1;
                    nesneIstek.KullaniciKod = "";
                    nesneIstek.KullaniciSifre = "";
                    nesneIstek.KurumKod = User;
                    nesneIstek.SistemTarih = ObjeDonustur.GalvarexDate(pType.FaturaTarihi);
                    nesneIstek.Tarih = ObjeDonustur.GalvarexDate(pType.FaturaTarihi);
                    nesneIstek.LinkNo = 571;
                }
                catch (Exception)
                {
                    kontrolTran.Dispose();
                    nesne.HataAciklama = "Sistem Hatası(Istek)(FtrKayit)";
                    return nesne;
                }


                Int64 Id = 0;
                // The header and line ids are MAX(ID) + 1: the lock on the header table, held until
                // this transaction ends, lets one save at a time take them.
                VtIslem.ExecuteNonQuery("LOCK TABLE LDS_FTRFIS IN EXCLUSIVE MODE", User);
                // NVL turns an empty table's NULL into 0, so the first header gets id 1. With
                // MAX(ID) at 41, the new header gets 42.
                Id = ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar("SELECT NVL(MAX(ID),0) FROM LDS_FTRFIS", User)) + 1;

                try
                {
                    // The header row is written with the caller's values as given; its totals are
                    // not recomputed from the lines.
                    VtIslem.ExecuteNonQuery(@"INSERT INTO LDS_FTRFIS(ID,
                                                    KAYITREFERANSID,
                                                    FATURATARIHI,
                                                    ISLEMTURU,
                                                    FATURATURU,
                                                    FATURASERI,
                                                    FATURANO,
                                                    ACIKLAMA,
                                                    CARIKODU,
                                                    ISKTURU,
                                                    KDVTURU,
                                                    PARACINSI,
                                                    DKURU,
                                                    FISTOPLAM,
                                                    ISKTOPLAM,
                                                    TUTAR,
                                                    KDVTUTAR,  
                                                    FATURATUTARI
                                                    )
                           VALUES(" + SqlVtIslem.SqlKolonEkle(Id) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.KayitReferansId) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.FaturaTarihi) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.IslemTuru) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.FaturaTuru) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.FaturaSeri) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.FaturaNo) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.Aciklama) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.CariKodu) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.IskontoTuru) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.KdvTuru) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.ParaCinsi) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.DKuru) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.FisToplam) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.IskontoToplam) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.Tutar) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.KdvTutari) + @","
                                    + SqlVtIslem.SqlKolonEkle(pType.FaturaTutari) + @")", User);
                }
                catch (OracleException hata)
                {
                    // Only Oracle errors are caught and returned as text. Any other exception
                    // leaves the using block, which still disposes the scope without Complete.
                    kontrolTran.Dispose();
                    nesne.HataAciklama = hata.Message;
                    return nesne;
                }


                Int64 IdHrkt = 0;
                // Line ids follow the same MAX+1 rule and are given out one after another. With
                // MAX(ID) at 100 and three lines, they get 101, 102 and 103, all pointing at
                // header Id.
                IdHrkt = ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar("SELECT NVL(MAX(ID),0) FROM LDS_FTRHAREKET", User)) + 1;
                foreach (LdsFaturaHareketCL Lib in pType.LdsFtrHareketCLibList)
                {
                    // Lines are checked one at a time after the header is already inserted. A bad
                    // third line therefore ends the call with the header and the first two lines
                    // uncommitted.
                    if (new CydaLioStokBirimCI().OkuKey(pType.FirmaId , ObjeDonustur.GalvarexLong(Lib.BirimKodu),User).KayitVarmi == false)
                    {
                        nesne.HataAciklama = "Birim Kodu Tanımsız";
                        return nesne;
                    }
                    // The stock must be a card of this firm whose REFERANSKODU equals StokKodu as
                    // text.
                    if(ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar(@"SELECT COUNT(ID) 
                             FROM STOK_KART
                             WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId) + @"
                                   AND REFERANSKODU =" + SqlVtIslem.SqlKolonEkle(ObjeDonustur.GalvarexString(Lib.StokKodu)), User)) <= 0)
                    {
                        nesne.HataAciklama = "Stok Kodu Tanımsız";
                        return nesne;
                    }
                    // Miktar, Fiyat, Tutar, HesapTutar and NetTutar must each be above zero; zero
                    // is refused like a negative value.
                    if (Lib.Miktar <= 0)
                    {
                        nesne.HataAciklama = "Miktar 0 dan büyük olmalı";
                        return nesne;
                    }
                    if (Lib.Fiyat <= 0)
                    {
                        nesne.HataAciklama = "Fiyat 0 dan büyük olmalı";
                        return nesne;
                    }
                    if (Lib.Tutar <= 0)
                    {
                        nesne.HataAciklama = "Tutar 0 dan büyük olmalı";
                        return nesne;
                    }
                    if (Lib.HesapTutar <= 0)
                    {
                        nesne.HataAciklama = "HesapTutar 0 dan büyük olmalı";
                        return nesne;
                    }
                    if (Lib.NetTutar <= 0)
                    {
                        nesne.HataAciklama = "NetTutar 0 dan büyük olmalı";
                        return nesne;
                    }
                    // A 0 % line carries no VAT: the amount must be positive only when a rate is given.
                    if (Lib.KdvOrani > 0 && Lib.KdvTutar <= 0)
                    {
                        nesne.HataAciklama = "KdvTutar 0 dan büyük olmalı";
                        return nesne;
                    }
                    if (Lib.Toplam <= 0)
                    {
                        nesne.HataAciklama = "Toplam 0 dan büyük olmalı";
                        return nesne;
                    }
                    // A discount rate without its amount fails. An amount without a rate passes,
                    // since only positive rates are checked.
                    if (Lib.IskOran1 > 0 && Lib.IskTutar1 <= 0)
                    {
                        nesne.HataAciklama = "İskonto1 Oranı girilmişse İskonto1 Tutar 0 dan büyük olmalı";
                        return nesne;
                    }
                    if (Lib.IskOran2 > 0 && Lib.IskTutar2 <= 0)
                    {
                        nesne.HataAciklama = "İskonto2 Oranı girilmişse İskonto2 Tutar 0 dan büyük olmalı";
                        return nesne;
                    }
                    if (Lib.IskOran3 > 0 && Lib.IskTutar3 <= 0)
                    {
                        nesne.HataAciklama = "İskonto3 Oranı girilmişse İskonto3 Tutar 0 dan büyük olmalı";
                        return nesne;
                    }
                    // This runs after the VAT amount check, so a line with rate 8 and a positive
                    // amount passes that check and fails here.
                    if (Lib.KdvOrani != 0 && Lib.KdvOrani != 5 && Lib.KdvOrani != 10  && Lib.KdvOrani != 16 && Lib.KdvOrani != 20)
                    {
                        nesne.HataAciklama = "Kdv Oranı 0-5-10-16-20 den biri olmalı";
                        return nesne;
                    }


                    try
                    {
                        // Each line stores the header's Id in LDSFTRFISID, the link FaturaSil
                        // deletes by.
                        string strSQL = @"INSERT INTO LDS_FTRHAREKET(ID,
                                                            LDSFTRFISID,
                                                            STOKKODU,
                                                            MIKTAR,
                                                            BIRIMKODU,
                                                            FIYAT,
                                                            TUTAR,
                                                            HESAPTUTAR,
                                                            NETTUTAR,
                                                            KDVTUTAR,
                                                            TOPLAM,
                                                            KDVORANI,
                                                            ISKORAN1,
                                                            ISKORAN2,
                                                            ISKORAN3,
                                                            ISKTUTAR1,
                                                            ISKTUTAR2,
                                                            ISKTUTAR3,
                                                            ISKTOPLAM,
                                                            ACIKLAMA
                                                           )
                                   VALUES(" + SqlVtIslem.SqlKolonEkle(IdHrkt) + @"," + SqlVtIslem.SqlKolonEkle(Id) + @","
                                        + SqlVtIslem.SqlKolonEkle(Lib.StokKodu) + @","
                                        + SqlVtIslem.SqlKolonEkle(Lib.Miktar) + @"," + SqlVtIslem.SqlKolonEkle(Lib.BirimKodu) + @","
                                        + SqlVtIslem.SqlKolonEkle(Lib.Fiyat) + @"," + SqlVtIslem.SqlKolonEkle(Lib.Tutar) + @","
                                        + SqlVtIslem.SqlKolonEkle(Lib.HesapTutar) + @"," + SqlVtIslem.SqlKolonEkle(Lib.NetTutar) + @","
                                        + SqlVtIslem.SqlKolonEkle(Lib.KdvTutar) + @"," + SqlVtIslem.SqlKolonEkle(Lib.Toplam) + @","
                                        + SqlVtIslem.SqlKolonEkle(Lib.KdvOrani) + @"," + SqlVtIslem.SqlKolonEkle(Lib.IskOran1) + @","
                                        + SqlVtIslem.SqlKolonEkle(Lib.IskOran2) + @"," + SqlVtIslem.SqlKolonEkle(Lib.IskOran3) + @","
                                        + SqlVtIslem.SqlKolonEkle(Lib.IskTutar1) + @"," + SqlVtIslem.SqlKolonEkle(Lib.IskTutar2) + @","
                                        + SqlVtIslem.SqlKolonEkle(Lib.IskTutar3) + @"," + SqlVtIslem.SqlKolonEkle(Lib.IskToplam) + @","
                                        + SqlVtIslem.SqlKolonEkle(Lib.Aciklama) + @")";
                        // The counter moves on before the insert runs. If the insert throws, the
                        // call returns, so the skipped number is never used.
                        IdHrkt = IdHrkt + 1;
                        VtIslem.ExecuteNonQuery(strSQL, User);
                    }
                    catch (OracleException hata)
                    {
                        kontrolTran.Dispose();
                        nesne.HataAciklama = hata.Message;
                        return nesne;
                    }

                }

                // An empty line list comes straight here, so a header with no lines is committed.
                kontrolTran.Complete();
            }
            return nesne;
        }

        /// <summary>
        /// Reports whether a header with this reference exists, reading only KayitReferansId from
        /// the request.
        /// </summary>
        public FaturaIslemCType FaturaVarlikKontrol(FaturaIslemGType pType)
        {
            FaturaIslemCType nesne = new FaturaIslemCType();

            string User = ConfigurationManager.AppSettings["User"];


            if (pType.KayitReferansId <= 0)
            {
                nesne.HataAciklama = "Kayıt Referans Id Alınamadı";
                return nesne;
            }
            if (ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar("SELECT COUNT(ID) FROM LDS_FTRFIS WHERE KAYITREFERANSID =" + SqlVtIslem.SqlKolonEkle(pType.KayitReferansId), User)) > 0)
            {
                nesne.KayitVarlikKontrol = true;
            }
            else
            {
                nesne.KayitVarlikKontrol = false;
            }
            return nesne;
        }
        /// <summary>
        /// Deletes an invoice by its reference. It refuses when no header has the reference, or
        /// when KAYITFTRFISID is positive, which the message calls already processed. The lines are
        /// deleted before the header inside one transaction.
        /// </summary>
        public FaturaIslemCType FaturaSil(FaturaIslemGType pType)
        {
            FaturaIslemCType nesne = new FaturaIslemCType();

            string User = ConfigurationManager.AppSettings["User"];

            if (new CydaLioDisSerKullaniciCI().LDSYetkiVarMi(pType.FirmaId, pType.KullaniciAdi, pType.KullaniciSifre, pType.KullaniciKodu, User) == false)
            {
                nesne.HataAciklama = "Yetkiniz Yok";
                return nesne;
            }
            if (pType.KayitReferansId <= 0)
            {
                nesne.HataAciklama = "Kayıt Referans Id Alınamadı";
                return nesne;
            }
            // The first row decides, since FaturaKayit refuses a reference that is already stored.
            DataTable dt = VtIslem.ExecuteReader(@"SELECT KAYITFTRFISID,KAYITREFERANSID
                     FROM LDS_FTRFIS 
                     WHERE KAYITREFERANSID =" + SqlVtIslem.SqlKolonEkle(pType.KayitReferansId), User);

            // A reference with no header ends the call before any transaction is opened.
            if (dt.Rows.Count <= 0)
            {
                nesne.HataAciklama = "Fatura Kaydı Bulunmamaktadır";
                return nesne;
            }
            if (ObjeDonustur.GalvarexLong(dt.Rows[0]["KAYITFTRFISID"]) > 0)
            {
                nesne.HataAciklama = "Fatura Kaydı işlem gördüğü için silinemez";
                return nesne;
            }

            using (TransactionScope kontrolTran = new TransactionScope())
            {
                Int64 IdFis = 0;
                // The header id is read again inside the transaction and drives both deletes.
                // ExecuteScalar returns the ID of the first row.
                IdFis = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar("SELECT ID FROM LDS_FTRFIS WHERE KAYITREFERANSID =" + SqlVtIslem.SqlKolonEkle(pType.KayitReferansId), User));

                try
                {
                    // Lines go first, so at no point does a line refer to a header that has been
                    // deleted.
                    VtIslem.ExecuteNonQuery("DELETE LDS_FTRHAREKET WHERE LDSFTRFISID =" + SqlVtIslem.SqlKolonEkle(IdFis), User);
                }
                catch (OracleException hata)
                {
                    kontrolTran.Dispose();
                    nesne.HataAciklama = hata.Message;
                    return nesne;
                }
                try
                {
                    // A failure here also leaves the line delete above uncommitted, because the
                    // scope ends without Complete.
                    VtIslem.ExecuteNonQuery("DELETE LDS_FTRFIS WHERE ID =" + SqlVtIslem.SqlKolonEkle(IdFis), User);
                }
                catch (OracleException hata)
                {
                    kontrolTran.Dispose();
                    nesne.HataAciklama = hata.Message;
                    return nesne;
                }

                kontrolTran.Complete();
            }
            return nesne;
        }
    }
}
