/*
 * Builds a fixed, in-code catalogue of the objects of module 320 as one flat list whose entries
 * form a tree through their Id and ParentId values. The root entry (TurId Modul, ParentId 0) has
 * six group entries under it: Genel, Cari, Stok, Fatura, Perakende and Muhasebe. Each group holds
 * Form entries tagged with a FormTipi in TurDetayKod, and every form except FrmListeIslemLog holds
 * a btnKayit entry of type Kod, often with a btnKayitSil entry of type Buton. All of it is set in
 * the ModObje constructor, which fills members inherited from LinaNesneleri: Versiyon, ModulId,
 * SiraNo and Nesneler. There are no methods and no state shared between instances, so constructing
 * ModObje is the only call needed.
 */
using LinaDestek.Lib.LinaNesne;
using System;
using System.Collections.Generic;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Carries no fields or data of its own and serves only as the enclosing scope of ModObje, so
    /// the catalogue is reached through the nested type rather than through an instance of this
    /// class.
    /// </summary>
    public class ModulObje
    {
        /// <summary>
        /// Empty parameterless constructor; a nested C# class needs no outer instance, so ModObje
        /// can be created as new ModulObje.ModObje() without ever calling this.
        /// </summary>
        public ModulObje() { }

        /// <summary>
        /// Lets the runtime serializer write a ModObje, including its Nesneler list. The attribute
        /// is not inherited, so a class derived from ModObje would need its own. For the runtime
        /// formatters, the LinaNesneleri base and the LinaNesneCL element type must be serializable
        /// as well, or writing the object graph fails.
        /// </summary>
        [Serializable]
        public class ModObje : LinaNesneleri
        {
            /// <summary>
            /// Each call builds a fresh list, so instances never share entries, and changing one
            /// instance's Nesneler leaves the others as built. Entries are listed parent first: the
            /// root, then each group followed by its forms, and each form followed by its child
            /// entries; a new entry keeps that pattern by being placed after its parent. The list
            /// is not ordered by Id: in the Cari group, 3201812433149 comes before 3201812433142,
            /// so Id order is no guide to tree order. The constructor performs no checks, so a
            /// wrong ParentId or a repeated Id is stored exactly as written.
            /// </summary>
            public  ModObje()
            {
                // Set as the text "1.0" rather than a number. It is assigned before ModulId,
                // SiraNo and Nesneler, but none of these assignments depends on another, so their
                // order can change freely.
                this.Versiyon = "1.0";
                // The module number 320 equals the root entry's Id and the ParentId of every group
                // entry, and every entry Id in the list starts with the digits 320, for example
                // 3201812241543 for the Genel group. Changing ModulId alone would leave it out of
                // step with those entries, so they have to change together. These 13-digit Ids
                // exceed int.MaxValue (2147483647), so the Id and ParentId members cannot be int.
                this.ModulId = 320;
                // A fixed value of 24 that is independent of the entry list; changing it does not
                // affect any Id or ParentId below.
                this.SiraNo = 24;
                // Links resolve by Id. FrmKullaniciYetki (3201812333563) has ParentId
                // 3201812241543, the Genel group, whose ParentId 320 is the root, whose ParentId 0
                // ends the chain; so that form is two links from the root, and its btnKayit
                // (3201812333585) is one level below it. Ad is not unique, since btnKayit and
                // btnKayitSil repeat under many forms, so a child is identified by its Id or by Ad
                // together with ParentId. To add a form, give it an unused Id, set ParentId to its
                // group's Id and TurDetayKod to a FormTipi, then add its buttons with ParentId set
                // to the form's Id.
                this.Nesneler = new List<LinaNesneCL>()
                {
                    new LinaNesneCL() {Id=320,ParentId=0,TurId=NesneTur.Modul,Ad="CydaLio",Aciklama="Genel İşlemler"},
                    new LinaNesneCL() {Id=3201812241543,ParentId=320,TurId=NesneTur.NesneGrubu,Ad="Genel",Aciklama="Genel"},
                    new LinaNesneCL() {Id=3201812333563,ParentId=3201812241543,TurId=NesneTur.Form,Ad="FrmKullaniciYetki",Aciklama="Kullanıcı Bazlı Yetkilendirme",TurDetayKod=FormTipi.Liste},
                    new LinaNesneCL() {Id=3201812333585,ParentId=3201812333563,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812339701,ParentId=3201812241543,TurId=NesneTur.Form,Ad="FrmSubeYetki",Aciklama="Şube Bazlı Yetkilendirme",TurDetayKod=FormTipi.Liste},
                    new LinaNesneCL() {Id=3201812339730,ParentId=3201812339701,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},


                    new LinaNesneCL() {Id=3201812939811,ParentId=3201812241543,TurId=NesneTur.Form,Ad="FrmCariPlasiyerTanitimi",Aciklama="Plasiyer Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812939828,ParentId=3201812939811,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812939841,ParentId=3201812939811,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},

                    new LinaNesneCL() {Id=3201812838610,ParentId=3201812241543,TurId=NesneTur.Form,Ad="FrmTicariDovizKur",Aciklama="Ticari Döviz Kur",TurDetayKod=FormTipi.SabitMiktar},
                    new LinaNesneCL() {Id=3201812838620,ParentId=3201812838610,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812838627,ParentId=3201812838610,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},

                     new LinaNesneCL() {Id=3201812850768,ParentId=3201812241543,TurId=NesneTur.Form,Ad="FrmServisRapor",Aciklama="Servis Rapor Dizayn",TurDetayKod=FormTipi.SabitMiktar},
                     new LinaNesneCL() {Id=3201812850781,ParentId=3201812850768,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                     new LinaNesneCL() {Id=3201812850790,ParentId=3201812850768,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},

                    new LinaNesneCL() {Id=3201812241583,ParentId=3201812241543,TurId=NesneTur.Form,Ad="FrmTicariGenelParametre",Aciklama="Ticari Genel Parametre",TurDetayKod=FormTipi.SabitMiktar},
                    new LinaNesneCL() {Id=3201812241609,ParentId=3201812241583,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                    new LinaNesneCL() {Id=3201835456092,ParentId=3201812241543,TurId=NesneTur.Form,Ad="FrmDisServisKullaniciTanitimi",Aciklama="Dış Servis Kullanıcı Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201835456105,ParentId=3201835456092,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201835456110,ParentId=3201835456092,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},

                    new LinaNesneCL() {Id=3201836038137,ParentId=3201812241543,TurId=NesneTur.Form,Ad="FrmDisServisFaturaAktarimi",Aciklama="Dış Servis Fatura Aktarımı",TurDetayKod=FormTipi.Liste},
                    new LinaNesneCL() {Id=3201836038148,ParentId=3201836038137,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                    new LinaNesneCL() {Id=3201836030106,ParentId=3201812241543,TurId=NesneTur.Form,Ad="FrmListeIslemLog",Aciklama="İşlem Logları",TurDetayKod=FormTipi.Rapor},

                    new LinaNesneCL() {Id=3201812361848,ParentId=320,TurId=NesneTur.NesneGrubu,Ad="Cari",Aciklama="Cari"},
                    new LinaNesneCL() {Id=3201812433164,ParentId=3201812361848,TurId=NesneTur.Form,Ad="FrmCariOzelKodTanitimi",Aciklama="Cari Özel Kod Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812433176,ParentId=3201812433164,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812433183,ParentId=3201812433164,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},
                    
                    new LinaNesneCL() {Id=3201812433149,ParentId=3201812361848,TurId=NesneTur.Form,Ad="FrmCariGrupBaslikTanitimi",Aciklama="Cari Grup Başlık Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812433142,ParentId=3201812433149,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812433136,ParentId=3201812433149,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},
                    
                    new LinaNesneCL() {Id=3201812433123,ParentId=3201812361848,TurId=NesneTur.Form,Ad="FrmCariGrupDetayTanitimi",Aciklama="Cari Grup Detay Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812433104,ParentId=3201812433123,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812433114,ParentId=3201812433123,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},
                    
                    new LinaNesneCL() {Id=3201812436643,ParentId=3201812361848,TurId=NesneTur.Form,Ad="FrmCariEtiketTanitimi",Aciklama="Cari Etiket Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812436657,ParentId=3201812436643,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812436663,ParentId=3201812436643,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},

                    new LinaNesneCL() {Id=3201812838701,ParentId=3201812361848,TurId=NesneTur.Form,Ad="FrmCariRootTanitimi",Aciklama="Cari Root Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812838712,ParentId=3201812838701,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812838718,ParentId=3201812838701,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},

                    new LinaNesneCL() {Id=3201812953621,ParentId=3201812361848,TurId=NesneTur.Form,Ad="FrmCariGenelIskontoTanitimi",Aciklama="Cari Genel İskonto Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812953632,ParentId=3201812953621,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                    new LinaNesneCL() {Id=3202024763091,ParentId=3201812361848,TurId=NesneTur.Form,Ad="FrmCariHesapDonemiTanitimi",Aciklama="Cari Hesap Dönemi Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3202024763157,ParentId=3202024763091,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3202024763166,ParentId=3202024763091,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},

                    new LinaNesneCL() {Id=3201812341770,ParentId=3201812361848,TurId=NesneTur.Form,Ad="FrmCariExcelTransfer",Aciklama="Cari Excel Transfer",TurDetayKod=FormTipi.SabitMiktar},
                    new LinaNesneCL() {Id=3201812352528,ParentId=3201812341770,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                    new LinaNesneCL() {Id=3201812937680,ParentId=3201812361848,TurId=NesneTur.Form,Ad="FrmCariKoduDegistirme",Aciklama="Cari Kodu Değiştirme",TurDetayKod=FormTipi.SabitMiktar},
                    new LinaNesneCL() {Id=3201812937690,ParentId=3201812937680,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                    new LinaNesneCL() {Id=3201812937712,ParentId=3201812361848,TurId=NesneTur.Form,Ad="FrmCariBirlestirme",Aciklama="Cari Birleştirme",TurDetayKod=FormTipi.SabitMiktar},
                    new LinaNesneCL() {Id=3201812937720,ParentId=3201812937712,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                    new LinaNesneCL() {Id=3201812436151,ParentId=320,TurId=NesneTur.NesneGrubu,Ad="Stok",Aciklama="Stok"},
                    new LinaNesneCL() {Id=3201812732023,ParentId=3201812436151,TurId=NesneTur.Form,Ad="FrmStokBirimTanitimi",Aciklama="Stok Birim Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812732041,ParentId=3201812732023,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812732047,ParentId=3201812732023,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},
                    
                    new LinaNesneCL() {Id=3201812742294,ParentId=3201812436151,TurId=NesneTur.Form,Ad="FrmStokDepoTanitimi",Aciklama="Stok Depo Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812742305,ParentId=3201812742294,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812742314,ParentId=3201812742294,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},

                    new LinaNesneCL() {Id=3201812742321,ParentId=3201812436151,TurId=NesneTur.Form,Ad="FrmStokReyonTanitimi",Aciklama="Stok Reyon Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812742331,ParentId=3201812742321,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812742339,ParentId=3201812742321,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},
                    
                    new LinaNesneCL() {Id=3201812442599,ParentId=3201812436151,TurId=NesneTur.Form,Ad="FrmStokOzelKodTanitimi",Aciklama="Stok Özel Kod Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812442613,ParentId=3201812442599,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812442618,ParentId=3201812442599,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},
                    
                    new LinaNesneCL() {Id=3201812442631,ParentId=3201812436151,TurId=NesneTur.Form,Ad="FrmStokGrupBaslikTanitimi",Aciklama="Stok Grup Başlık Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812442643,ParentId=3201812442631,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812442650,ParentId=3201812442631,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},
                    
                    new LinaNesneCL() {Id=3201812442684,ParentId=3201812436151,TurId=NesneTur.Form,Ad="FrmStokGrupDetayTanitimi",Aciklama="Stok Grup Detay Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812442696,ParentId=3201812442684,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812442706,ParentId=3201812442684,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},
                    
                    new LinaNesneCL() {Id=3201812442714,ParentId=3201812436151,TurId=NesneTur.Form,Ad="FrmStokEtiketTanitimi",Aciklama="Stok Etiket Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812442722,ParentId=3201812442714,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812442736,ParentId=3201812442714,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},

                    new LinaNesneCL() {Id=3201812341783,ParentId=3201812436151,TurId=NesneTur.Form,Ad="FrmStokExcelTransfer",Aciklama="Stok Excel Transfer",TurDetayKod=FormTipi.SabitMiktar},
                    new LinaNesneCL() {Id=3201812352535,ParentId=3201812341783,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                    new LinaNesneCL() {Id=3201812855636,ParentId=3201812436151,TurId=NesneTur.Form,Ad="FrmStokKoduDegistirme",Aciklama="Stok Kodu Değiştirme",TurDetayKod=FormTipi.SabitMiktar},
                    new LinaNesneCL() {Id=3201812855648,ParentId=3201812855636,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                    new LinaNesneCL() {Id=3201812932187,ParentId=3201812436151,TurId=NesneTur.Form,Ad="FrmStokBirlestirme",Aciklama="Stok Birleştirme",TurDetayKod=FormTipi.SabitMiktar},
                    new LinaNesneCL() {Id=3201812932198,ParentId=3201812932187,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                    new LinaNesneCL() {Id=3201922053058,ParentId=3201812436151,TurId=NesneTur.Form,Ad="FrmStokKoduDegistirmeIslemleri",Aciklama="Stok Kodu Değiştirme İşlemleri",TurDetayKod=FormTipi.SabitMiktar},
                    new LinaNesneCL() {Id=3201922053071,ParentId=3201922053058,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                    new LinaNesneCL() {Id=3201812750872,ParentId=320,TurId=NesneTur.NesneGrubu,Ad="Fatura",Aciklama="Fatura"},
                    new LinaNesneCL() {Id=3201831137210,ParentId=3201812750872,TurId=NesneTur.Form,Ad="FrmFaturaNoIslemleri",Aciklama="Fatura No İşlemleri",TurDetayKod=FormTipi.Liste},
                    new LinaNesneCL() {Id=3201831137242,ParentId=3201831137210,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                    new LinaNesneCL() {Id=3201812759243,ParentId=3201812750872,TurId=NesneTur.Form,Ad="FrmFaturaSubeTanitimi",Aciklama="Fatura Şube Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812759256,ParentId=3201812759243,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812759263,ParentId=3201812759243,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},
                    
                    new LinaNesneCL() {Id=3201834560591,ParentId=3201812750872,TurId=NesneTur.Form,Ad="FrmFaturaMasrafMerkeziTanitimi",Aciklama="Masraf Merkezi Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201834560601,ParentId=3201834560591,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201834560608,ParentId=3201834560591,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},

                    new LinaNesneCL() {Id=3201812461163,ParentId=3201812750872,TurId=NesneTur.Form,Ad="FrmFaturaOzelKodTanitimi",Aciklama="Fatura Özel Kod Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3201812461180,ParentId=3201812461163,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3201812461187,ParentId=3201812461163,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},
                    
                    new LinaNesneCL() {Id=3201812948743,ParentId=3201812750872,TurId=NesneTur.Form,Ad="FrmFaturaIptalDuzenleme",Aciklama="Fatura İptal Düzenleme",TurDetayKod=FormTipi.Liste},
                    new LinaNesneCL() {Id=3201812948755,ParentId=3201812948743,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                    new LinaNesneCL() {Id=3202128061006,ParentId=3201812750872,TurId=NesneTur.Form,Ad="FrmFaturaOdemeIptalDuzenleme",Aciklama="Fatura Tahsilat/Ödeme İptal Düzenleme",TurDetayKod=FormTipi.Liste},
                    new LinaNesneCL() {Id=3202128061049,ParentId=3202128061006,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                    new LinaNesneCL() {Id=3201812341727,ParentId=3201812750872,TurId=NesneTur.Form,Ad="FrmFaturaExcelTransfer",Aciklama="Devir Fatura Excel Transfer",TurDetayKod=FormTipi.SabitMiktar},
                    new LinaNesneCL() {Id=3201812352512,ParentId=3201812341727,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                    new LinaNesneCL() {Id=3202232471888,ParentId=3201812750872,TurId=NesneTur.Form,Ad="FrmProjeDetayOzelKodTanitimi",Aciklama="Proje Detay Özel Kod Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3202232471937,ParentId=3202232471888,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3202232471943,ParentId=3202232471888,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},

                    new LinaNesneCL() {Id=3202232471889,ParentId=3201812750872,TurId=NesneTur.Form,Ad="FrmProjeBaslikBirlestirme",Aciklama="Proje Başlık Birleştirme",TurDetayKod=FormTipi.SabitMiktar},
                    new LinaNesneCL() {Id=3202232471938,ParentId=3202232471889,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                    new LinaNesneCL() {Id=3202221953976,ParentId=320,TurId=NesneTur.NesneGrubu,Ad="Perakende",Aciklama="Perakende"},
                    new LinaNesneCL() {Id=3202221953997,ParentId=3202221953976,TurId=NesneTur.Form,Ad="FrmPerakendeSatisPaneliKategoriTanitimi",Aciklama="Satış Paneli Kategori Tanıtımı",TurDetayKod=FormTipi.Tanitim},
                    new LinaNesneCL() {Id=3202221954017,ParentId=3202221953997,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},
                    new LinaNesneCL() {Id=3202221954023,ParentId=3202221953997,TurId=NesneTur.Buton,Ad="btnKayitSil",Aciklama="Silme butonu"},

                    new LinaNesneCL() {Id=3201819837832,ParentId=320,TurId=NesneTur.NesneGrubu,Ad="Muhasebe",Aciklama="Muhasebe"},

                    new LinaNesneCL() {Id=3201812740277,ParentId=3201819837832,TurId=NesneTur.Form,Ad="FrmTicariEntegreParametre",Aciklama="Ticari Entegre Parametre",TurDetayKod=FormTipi.SabitMiktar},
                    new LinaNesneCL() {Id=3201812740293,ParentId=3201812740277,TurId=NesneTur.Kod,Ad="btnKayit",Aciklama="Kayıt butonu"},

                };
               
            }
        }
    }
}
