/*
 * Serves customer group headers, which are records in CYDALIO_CARIGRUP scoped by firm, ParentId
 * and institution. Every method checks ServisKontrol through ServisIstekIslemCI.IstekKontrol
 * first, then delegates to a new CydaLioCariGrupCI and returns a new
 * CydaLioCariGrupBaslikTanitimiType. Group lists, last-code lookups, reads and navigation all take
 * ParentId from the request, so the client chooses which level of groups it works on. Kayit and
 * Iptal return the outcome together with the reloaded group table for that firm and parent.
 */
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.CIslem;
using CydaLio.Lib.CInterface;
using CydaLio.WS.CIslem;
using System;
using System.Data;

namespace CydaLio.WS.CydaLioServis
{
    /// <summary>
    /// Holds no fields, and each call creates its own CydaLioCariGrupCI objects and response, so
    /// nothing is shared between requests.
    /// </summary>
    public class CydaLioCariGrupBaslikTanitimiSV : ICydaLioCariGrupBaslikTanitimiSV
    {
        /// <summary>
        /// Loads the groups under the request's FirmaId and ParentId into Data; nothing else in the
        /// response is set.
        /// </summary>
        public CydaLioCariGrupBaslikTanitimiType SabitYukleme(CydaLioCariGrupBaslikTanitimiType pType)
        {
            CydaLioCariGrupBaslikTanitimiType vtGuncellemeType = new CydaLioCariGrupBaslikTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            System.Data.DataTable DT = new CydaLioCariGrupCI().GrupTable(pType.CariGrupCLib.FirmaId, pType.CariGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            vtGuncellemeType.Data.Tables.Add(DT);
            return vtGuncellemeType;
        }

        /// <summary>
        /// Fills only SonGrupKodu, whose value comes from CydaLioCariGrupCI.SonGrupKodu for the
        /// same firm and parent.
        /// </summary>
        public CydaLioCariGrupBaslikTanitimiType SonGrupKodu(CydaLioCariGrupBaslikTanitimiType pType)
        {
            CydaLioCariGrupBaslikTanitimiType vtGuncellemeType = new CydaLioCariGrupBaslikTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            vtGuncellemeType.SonGrupKodu = new CydaLioCariGrupCI().SonGrupKodu(pType.CariGrupCLib.FirmaId, pType.CariGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            return vtGuncellemeType;
        }

        /// <summary>
        /// A group is found by firm, parent and code together, so the same Kodu under a different
        /// ParentId reads a different record.
        /// </summary>
        public CydaLioCariGrupBaslikTanitimiType OkuKey(CydaLioCariGrupBaslikTanitimiType pType)
        {
            CydaLioCariGrupBaslikTanitimiType vtGuncellemeType = new CydaLioCariGrupBaslikTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            vtGuncellemeType.CariGrupCLib = new CydaLioCariGrupCI().OkuKey(pType.CariGrupCLib.FirmaId, pType.CariGrupCLib.ParentId, pType.CariGrupCLib.Kodu, pType.ServisKontrol.KurumKod);
            return vtGuncellemeType;
        }

        /// <summary>
        /// Saves the group in CariGrupCLib, rejecting a name that is empty after trimming, then
        /// returns the saved record with the reloaded list.
        /// </summary>
        public CydaLioCariGrupBaslikTanitimiType Kayit(CydaLioCariGrupBaslikTanitimiType pType)
        {
            CydaLioCariGrupBaslikTanitimiType vtGuncellemeType = new CydaLioCariGrupBaslikTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Adi is first turned into a string by GalvarexString and then trimmed, so a name made
            // only of spaces trims to empty and is rejected.
            if (ObjeDonustur.GalvarexString(pType.CariGrupCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.CariGrupCLib.Adi).Trim().Equals(""))
            {
                // Rejection returns early with IslemSonuc set to true and a message, so neither
                // Kayit nor the list reload runs.
                vtGuncellemeType.IslemSonuc = true;
                vtGuncellemeType.IslemSonucAciklama = "Adı boş geçilemez(CydaLioFaturaOzelKodTanitimiType)";
                return vtGuncellemeType;
            }

            vtGuncellemeType.CariGrupCLib = new CydaLioCariGrupCI().Kayit(pType.CariGrupCLib, pType.ServisKontrol);
            // The reload uses FirmaId and ParentId from the request, so the client gets the list
            // under the parent it sent.
            System.Data.DataTable DT = new CydaLioCariGrupCI().GrupTable(pType.CariGrupCLib.FirmaId, pType.CariGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            vtGuncellemeType.Data.Tables.Add(DT);
            return vtGuncellemeType;
        }

        /// <summary>
        /// Iptal works on Id alone; FirmaId and ParentId only choose which list is returned
        /// afterwards.
        /// </summary>
        public CydaLioCariGrupBaslikTanitimiType Iptal(CydaLioCariGrupBaslikTanitimiType pType)
        {
            CydaLioCariGrupBaslikTanitimiType vtGuncellemeType = new CydaLioCariGrupBaslikTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string SilIslemesi = new CydaLioCariGrupCI().Iptal(pType.CariGrupCLib.Id, pType.ServisKontrol);
            // A non-empty string from CydaLioCariGrupCI.Iptal becomes the message with IslemSonuc
            // set to true, and an empty one leaves the defaults.
            if (SilIslemesi.Length > 0)
            {
                vtGuncellemeType.IslemSonuc = true;
                vtGuncellemeType.IslemSonucAciklama = SilIslemesi;
            }
            // The list is reloaded in both cases, so the response carries the table whether or not
            // Iptal returned a message.
            System.Data.DataTable DT = new CydaLioCariGrupCI().GrupTable(pType.CariGrupCLib.FirmaId, pType.CariGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            vtGuncellemeType.Data.Tables.Add(DT);
            return vtGuncellemeType;
        }

        /// <summary>
        /// Moves to the first, previous, next or last group code under one firm and parent, as
        /// chosen by pKomut, and reads that record.
        /// </summary>
        public CydaLioCariGrupBaslikTanitimiType KayitKonumlan(string pKomut, CydaLioCariGrupBaslikTanitimiType pType)
        {
            CydaLioCariGrupBaslikTanitimiType vtGuncellemeType = new CydaLioCariGrupBaslikTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            string SqlKomut = "";

            if (pKomut == "KAYITILK")
            {
                // First is the smallest code among rows with ID > 0 for this parent and firm.
                SqlKomut = "SELECT MIN(KODU) AS KODU \r\n                         FROM CYDALIO_CARIGRUP\r\n                         WHERE ID > 0 \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.ParentId) + "\r\n                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.FirmaId);
            }
            if (pKomut == "KAYITONCEKI")
            {
                // Previous compares strictly, so with codes 2, 4 and 7 and a current code of 4,
                // MAX gives 2; with a current code of 2 no row matches and the scalar is NULL.
                SqlKomut = "SELECT MAX(KODU) AS KODU\r\n                         FROM CYDALIO_CARIGRUP \r\n                         WHERE ID > 0                                \r\n                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.FirmaId) + " \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.ParentId) + "\r\n                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.Kodu);
            }
            if (pKomut == "KAYITSONRAKI")
            {
                // Next is MIN over the codes above the current one: codes 2, 4 and 7 with a
                // current code of 4 give 7.
                SqlKomut = "SELECT MIN(KODU) AS KODU\r\n                         FROM CYDALIO_CARIGRUP \r\n                         WHERE ID > 0 \r\n                               AND FIRMAID =" + pType.CariGrupCLib.FirmaId.ToString() + " \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.ParentId) + "\r\n                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.Kodu);
            }
            if (pKomut == "KAYITSON")
            {
                // Last is the largest code under the parent, and a parent with no groups gives
                // NULL.
                SqlKomut = "SELECT MAX(KODU) AS KODU \r\n                         FROM CYDALIO_CARIGRUP \r\n                         WHERE ID > 0 \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.ParentId) + "\r\n                               AND FIRMAID =" + pType.CariGrupCLib.FirmaId.ToString();
            }

            // Group codes are read as int, unlike labels, which are read as long. A NULL result,
            // meaning no neighbour or an empty group, is converted by GalvarexInt before it
            // reaches OkuKey.
            int kodu = ObjeDonustur.GalvarexInt(GalvarexDestek.WS.Vt.VtIslem.ExecuteScalar(SqlKomut, pType.ServisKontrol.KurumKod));

            // OkuKey gets the request's FirmaId and ParentId with the code found, so the lookup is
            // made under the same parent the query searched.
            vtGuncellemeType.CariGrupCLib = new CydaLioCariGrupCI().OkuKey(pType.CariGrupCLib.FirmaId, pType.CariGrupCLib.ParentId, kodu, pType.ServisKontrol.KurumKod);
            return vtGuncellemeType;
        }
    }
}
