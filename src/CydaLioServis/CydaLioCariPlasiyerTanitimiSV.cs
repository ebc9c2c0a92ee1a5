/*
 * Serves a plasiyer definition screen built on the CARI_KART card store. Each request object
 * carries the firm, card kind, code or Id plus ServisKontrol, and each answer is a fresh object of
 * the same type whose Data set collects the tables the screen needs. Every public entry except
 * PlasiyerListe runs ServisIstekIslemCI.IstekKontrol before touching data. Reads combine a card
 * from CariKartCI with the plasiyer list and the card's prim rows. Saves and cancellations put the
 * card and its prim rows in one TransactionScope so they are kept or undone together. The
 * rejection paths written here set IslemSonuc to true with a message in IslemSonucAciklama.
 */
using GalvarexDestek.WS.CIslem;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.Lib.Vt;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.WS.CIslemDestek;
using CydaLio.WS.CIslem;
using System;
using System.Data;
using System.Transactions;
using Oracle.DataAccess.Client;
using Galvarex.Common;
using Cari.WS.CIslem;
using Cari.Lib.Vt;
using Cari.Lib.CLib;
using Fatura.WS.CIslem;
using Fatura.Lib.Vt;
using Fatura.Lib.CLib;
using Stok.WS.CIslem;
using Stok.Lib.Vt;
using Stok.Lib.CLib;
using Galvarex.CSGenel.Vt;


namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioCariPlasiyerTanitimiSV : ICydaLioCariPlasiyerTanitimiSV
    {
        /// <summary>
        /// Fills the two lookup tables an empty screen needs, plasiyer list first and depot table
        /// second. The plasiyer list is read with pType.CariKartCLib.FirmaId, but the depot table
        /// is read with pType.FirmaId, so the caller has to set both firm fields.
        /// </summary>
        public CydaLioCariPlasiyerTanitimiType SabitYukleme(CydaLioCariPlasiyerTanitimiType pType)
        {
            CydaLioCariPlasiyerTanitimiType vTypeSonuc = new CydaLioCariPlasiyerTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            DataTable dt = PlasiyerListe(pType);
            vTypeSonuc.Data.Tables.Add(dt);
            dt = new CydaLioStokDepoCI().DepoTable(pType.FirmaId, pType.ServisKontrol.KurumKod);
            vTypeSonuc.Data.Tables.Add(dt);
            return vTypeSonuc;
        }

        /// <summary>
        /// Returns only the value SonCariKodu gives for the firm and card kind. No card is read,
        /// and the result's Data set stays empty.
        /// </summary>
        public CydaLioCariPlasiyerTanitimiType SonPlasiyerKodu(CydaLioCariPlasiyerTanitimiType pType)
        {
            CydaLioCariPlasiyerTanitimiType vTypeSonuc = new CydaLioCariPlasiyerTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            vTypeSonuc.SonPlasiyerKodu = new CariKartCI().SonCariKodu(pType.CariKartCLib.FirmaId, pType.CariKartCLib.KartCinsi, pType.ServisKontrol.KurumKod);
            return vTypeSonuc;
        }

        /// <summary>
        /// Runs no IstekKontrol of its own and reads only pType.CariKartCLib.FirmaId and KurumKod.
        /// The public methods in this class that use it have already checked the request.
        /// </summary>
        public DataTable PlasiyerListe(CydaLioCariPlasiyerTanitimiType pType)
        {
            return new CydaLioCariPlasiyerTanitimiCI().PlasiyerListesi(pType.CariKartCLib.FirmaId, pType.ServisKontrol.KurumKod);
        }

        /// <summary>
        /// Reads a card by Id, then adds the plasiyer list and the card's prim rows to Data, in
        /// that order.
        /// </summary>
        public CydaLioCariPlasiyerTanitimiType OkuId(CydaLioCariPlasiyerTanitimiType pType)
        {
            CydaLioCariPlasiyerTanitimiType vTypeSonuc = new CydaLioCariPlasiyerTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            vTypeSonuc.CariKartCLib = new CariKartCI().OkuId(pType.CariKartCLib.Id, pType.ServisKontrol.KurumKod);
            DataTable dt = PlasiyerListe(pType);
            vTypeSonuc.Data.Tables.Add(dt);
            // The prim rows are keyed by the Id of the card just read rather than by the requested
            // Id, so they always belong to the card returned.
            dt = new CydaLioCariPlasiyerPirimCI().PlasiyerPirimTable(vTypeSonuc.CariKartCLib.Id, pType.ServisKontrol.KurumKod);
            vTypeSonuc.Data.Tables.Add(dt);
            return vTypeSonuc;
        }

        /// <summary>
        /// Same shape as OkuId, but the card is found by firm, card kind and code. The prim rows
        /// then follow the Id of the card that was found.
        /// </summary>
        public CydaLioCariPlasiyerTanitimiType OkuKey(CydaLioCariPlasiyerTanitimiType pType)
        {
            CydaLioCariPlasiyerTanitimiType vTypeSonuc = new CydaLioCariPlasiyerTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            vTypeSonuc.CariKartCLib = new CariKartCI().OkuKey(pType.CariKartCLib.FirmaId, pType.CariKartCLib.KartCinsi, pType.CariKartCLib.Kodu, pType.ServisKontrol.KurumKod);
            DataTable dt = PlasiyerListe(pType);
            vTypeSonuc.Data.Tables.Add(dt);
            dt = new CydaLioCariPlasiyerPirimCI().PlasiyerPirimTable(vTypeSonuc.CariKartCLib.Id, pType.ServisKontrol.KurumKod);
            vTypeSonuc.Data.Tables.Add(dt);
            return vTypeSonuc;
        }

        public CydaLioCariPlasiyerTanitimiType Kayit(CydaLioCariPlasiyerTanitimiType pType)
        {
            CydaLioCariPlasiyerTanitimiType vTypeSonuc = new CydaLioCariPlasiyerTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // An empty or whitespace-only name is refused before any transaction opens, so nothing
            // is written on this path.
            if (ObjeDonustur.GalvarexString(pType.CariKartCLib.Unvani).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.CariKartCLib.Unvani).Trim().Equals(""))
            {
                vTypeSonuc.IslemSonuc = true;
                vTypeSonuc.IslemSonucAciklama = "Plasiyer Adı boş geçilemez(CydaLioCariPlasiyerTanitimiSV)";
                return vTypeSonuc;
            }
            // The card save and the prim save share this scope. If the prim save reports a
            // message, disposing without Complete also rolls back the card that was just written.
            using (TransactionScope TS = new TransactionScope())
            {
                vTypeSonuc.CariKartCLib = new CariKartCI().Kayit(pType.CariKartCLib, pType.ServisKontrol);
                // The prim rows are saved against the Id returned by the card save, which is why
                // the card has to be written first.
                CydaLioCariPlasiyerPirimCL CCPirimKayit = new CydaLioCariPlasiyerPirimCI().Kayit(vTypeSonuc.CariKartCLib.Id, pType.CariPlasiyerPirimCList, pType.ServisKontrol);

                if (CCPirimKayit.SonucAciklama.Length > 0)
                {
                    TS.Dispose();
                    vTypeSonuc.IslemSonuc = true;
                    vTypeSonuc.IslemSonucAciklama = CCPirimKayit.SonucAciklama;
                    return vTypeSonuc;
                }
                // The global cari table is read inside the scope, after both saves, so it reflects
                // them. Complete comes last, and a throw before it rolls both saves back.
                DataTable CCGlobalTable = new CariKartCI().CariGlobalTable(vTypeSonuc.CariKartCLib.FirmaId, pType.ServisKontrol.KurumKod);
                vTypeSonuc.Data.Tables.Add(CCGlobalTable);
                TS.Complete();
            }
            return vTypeSonuc;
        }

        /// <summary>
        /// Cancels each prim row of the card one at a time, then the card itself, all in one scope.
        /// The first non-empty message from any step disposes the scope, undoing the rows already
        /// cancelled, and returns that message with no tables.
        /// </summary>
        public CydaLioCariPlasiyerTanitimiType Iptal(CydaLioCariPlasiyerTanitimiType pType)
        {
            CydaLioCariPlasiyerTanitimiType vTypeSonuc = new CydaLioCariPlasiyerTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string sonucStr = "";
            using (TransactionScope TSIptal = new TransactionScope())
            {
                // The prim rows are looked up by pType.CariKartCLib.Id. A new
                // CydaLioCariPlasiyerPirimCI is made for each row; with no rows the loop is
                // skipped and only the card is cancelled.
                foreach (var item in new CydaLioCariPlasiyerPirimCI().PlasiyerPirimTable(pType.CariKartCLib.Id, pType.ServisKontrol.KurumKod).Rows)
                {
                    long CCPirimId = ObjeDonustur.GalvarexLong(((DataRow)item)["ID"]);
                    sonucStr = new CydaLioCariPlasiyerPirimCI().Iptal(CCPirimId, pType.ServisKontrol);
                    if (sonucStr.Length > 0)
                    {
                        TSIptal.Dispose();
                        vTypeSonuc.IslemSonuc = true;
                        vTypeSonuc.IslemSonucAciklama = sonucStr;
                        return vTypeSonuc;
                    }
                }
                sonucStr = new CariKartCI().Iptal(pType.CariKartCLib.Id, pType.ServisKontrol);
                if (sonucStr.Length > 0)
                {
                    TSIptal.Dispose();
                    vTypeSonuc.IslemSonuc = true;
                    vTypeSonuc.IslemSonucAciklama = sonucStr;
                    return vTypeSonuc;
                }
                TSIptal.Complete();
            }
            // The lists are rebuilt after commit, both for the request's firm.
            DataTable dt = PlasiyerListe(pType);
            vTypeSonuc.Data.Tables.Add(dt);
            dt = new CariKartCI().CariGlobalTable(pType.CariKartCLib.FirmaId, pType.ServisKontrol.KurumKod);
            vTypeSonuc.Data.Tables.Add(dt);
            return vTypeSonuc;
        }

        /// <summary>
        /// Cancels a single prim row by pType.PlasiyerPirimId without a TransactionScope and
        /// returns no tables. Apart from an empty result, the only outcome is the message from
        /// Iptal.
        /// </summary>
        public CydaLioCariPlasiyerTanitimiType PirimSatirIptal(CydaLioCariPlasiyerTanitimiType pType)
        {
            CydaLioCariPlasiyerTanitimiType vTypeSonuc = new CydaLioCariPlasiyerTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            String sonucStr = new CydaLioCariPlasiyerPirimCI().Iptal(pType.PlasiyerPirimId, pType.ServisKontrol);
            if (sonucStr.Length > 0)
            {
                vTypeSonuc.IslemSonuc = true;
                vTypeSonuc.IslemSonucAciklama = sonucStr;
                return vTypeSonuc;
            }
            return vTypeSonuc;
        }

        /// <summary>
        /// Moves between cards of the same firm and card kind by code. KAYITILK and KAYITSON take
        /// the lowest and highest code, KAYITONCEKI takes the highest below
        /// pType.CariKartCLib.Kodu, and KAYITSONRAKI takes the lowest above it. pKomut is compared
        /// exactly, case included, and rows with an ID not above 0 are left out. For codes 100, 105
        /// and 120 with Kodu 105, KAYITONCEKI gives 100 and KAYITSONRAKI gives 120.
        /// </summary>
        public CydaLioCariPlasiyerTanitimiType KayitKonumlan(string pKomut, CydaLioCariPlasiyerTanitimiType pType)
        {
            CydaLioCariPlasiyerTanitimiType vTypeSonuc = new CydaLioCariPlasiyerTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            string sSql = "";

            if (pKomut == "KAYITILK")
            {
                sSql = @"SELECT MIN(KODU) AS KODU 
                         FROM CARI_KART
                         WHERE ID > 0
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariKartCLib.FirmaId) + @"
                               AND KARTCINSI =" + SqlVtIslem.SqlKolonEkle(pType.CariKartCLib.KartCinsi);
            }

            if (pKomut == "KAYITONCEKI")
            {
                sSql = @"SELECT MAX(KODU) AS KODU
                         FROM CARI_KART
                         WHERE ID > 0                                
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariKartCLib.FirmaId) + @"
                               AND KARTCINSI =" + SqlVtIslem.SqlKolonEkle(pType.CariKartCLib.KartCinsi) + @" 
                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.CariKartCLib.Kodu);
            }


            if (pKomut == "KAYITSONRAKI")
            {
                sSql = @"SELECT MIN(KODU) AS KODU
                         FROM CARI_KART 
                         WHERE ID > 0 
                               AND FIRMAID =" + pType.CariKartCLib.FirmaId.ToString() + @"
                               AND KARTCINSI =" + SqlVtIslem.SqlKolonEkle(pType.CariKartCLib.KartCinsi) + @" 
                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.CariKartCLib.Kodu);
            }

            if (pKomut == "KAYITSON")
            {
                sSql = @"SELECT MAX(KODU) AS KODU
                         FROM CARI_KART 
                         WHERE ID > 0
                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariKartCLib.FirmaId) + @"
                               AND KARTCINSI =" + SqlVtIslem.SqlKolonEkle(pType.CariKartCLib.KartCinsi);
            }

            // When there is no neighbour, MIN or MAX yields NULL. That is converted by
            // GalvarexLong and then looked up as a key.
            long lKey = ObjeDonustur.GalvarexLong(VtIslem.ExecuteScalar(sSql, pType.ServisKontrol.KurumKod));
            // The card is read back with the request's firm and card kind, so the result comes
            // from the same group the query searched.
            vTypeSonuc.CariKartCLib = new CariKartCI().OkuKey(pType.CariKartCLib.FirmaId, pType.CariKartCLib.KartCinsi, lKey, pType.ServisKontrol.KurumKod);
            return vTypeSonuc;
        }
    }
}
