/*
 * Serves customer group detail records through the same request flow as the header service:
 * IstekKontrol on ServisKontrol, then a new CydaLioCariGrupCI, then a new
 * CydaLioCariGrupDetayTanitimiType as the reply. Every lookup is scoped by firm, ParentId and
 * KurumKod, with ParentId naming the header whose details are shown. Kayit and Iptal return the
 * outcome along with the reloaded detail table. GrupTable returns both the last code and the table
 * in one call. KayitKonumlan turns a navigation command into a MIN or MAX query and reads the
 * record it finds.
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
    /// Service for customer group details. It uses the same CydaLioCariGrupCI and CYDALIO_CARIGRUP
    /// table as the header service, so details and headers differ only by the ParentId the client
    /// sends.
    /// </summary>
    public class CydaLioCariGrupDetayTanitimiSV : ICydaLioCariGrupDetayTanitimiSV
    {
        /// <summary>
        /// Loads the details under the request's ParentId for the firm into Data; nothing else in
        /// the reply is set.
        /// </summary>
        public CydaLioCariGrupDetayTanitimiType SabitYukleme(CydaLioCariGrupDetayTanitimiType pType)
        {
            CydaLioCariGrupDetayTanitimiType vtGuncellemeType = new CydaLioCariGrupDetayTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            System.Data.DataTable DT = new CydaLioCariGrupCI().GrupTable(pType.CariGrupCLib.FirmaId, pType.CariGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            vtGuncellemeType.Data.Tables.Add(DT);
            return vtGuncellemeType;
        }

        /// <summary>
        /// Returns only SonGrupKodu, taken for the same firm and parent.
        /// </summary>
        public CydaLioCariGrupDetayTanitimiType SonGrupKodu(CydaLioCariGrupDetayTanitimiType pType)
        {
            CydaLioCariGrupDetayTanitimiType vtGuncellemeType = new CydaLioCariGrupDetayTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            vtGuncellemeType.SonGrupKodu = new CydaLioCariGrupCI().SonGrupKodu(pType.CariGrupCLib.FirmaId, pType.CariGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            return vtGuncellemeType;
        }

        /// <summary>
        /// Reads one detail by firm, parent and code, and the result replaces CariGrupCLib in the
        /// reply.
        /// </summary>
        public CydaLioCariGrupDetayTanitimiType OkuKey(CydaLioCariGrupDetayTanitimiType pType)
        {
            CydaLioCariGrupDetayTanitimiType vtGuncellemeType = new CydaLioCariGrupDetayTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            vtGuncellemeType.CariGrupCLib = new CydaLioCariGrupCI().OkuKey(pType.CariGrupCLib.FirmaId, pType.CariGrupCLib.ParentId, pType.CariGrupCLib.Kodu, pType.ServisKontrol.KurumKod);
            return vtGuncellemeType;
        }

        /// <summary>
        /// Saves the detail in CariGrupCLib after checking its name, then returns the saved record
        /// with the reloaded detail list.
        /// </summary>
        public CydaLioCariGrupDetayTanitimiType Kayit(CydaLioCariGrupDetayTanitimiType pType)
        {
            CydaLioCariGrupDetayTanitimiType vtGuncellemeType = new CydaLioCariGrupDetayTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // The name is converted with GalvarexString and trimmed, so empty and space-only names
            // both fail the check.
            if (ObjeDonustur.GalvarexString(pType.CariGrupCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.CariGrupCLib.Adi).Trim().Equals(""))
            {
                // An empty name returns at once with IslemSonuc set to true and a message; Kayit
                // is not called and Data holds no table.
                vtGuncellemeType.IslemSonuc = true;
                vtGuncellemeType.IslemSonucAciklama = "Adı boş geçilemez(CydaLioCariGrupDetayTanitimiSV)";
                return vtGuncellemeType;
            }

            vtGuncellemeType.CariGrupCLib = new CydaLioCariGrupCI().Kayit(pType.CariGrupCLib, pType.ServisKontrol);
            // The list is reloaded with FirmaId and ParentId from the request, not from the record
            // that Kayit returned.
            System.Data.DataTable DT = new CydaLioCariGrupCI().GrupTable(pType.CariGrupCLib.FirmaId, pType.CariGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            vtGuncellemeType.Data.Tables.Add(DT);
            return vtGuncellemeType;
        }

        /// <summary>
        /// Cancels a detail by Id and reports a non-empty result string from
        /// CydaLioCariGrupCI.Iptal as the message.
        /// </summary>
        public CydaLioCariGrupDetayTanitimiType Iptal(CydaLioCariGrupDetayTanitimiType pType)
        {
            CydaLioCariGrupDetayTanitimiType vtGuncellemeType = new CydaLioCariGrupDetayTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string SilIslemesi = new CydaLioCariGrupCI().Iptal(pType.CariGrupCLib.Id, pType.ServisKontrol);
            // Only a non-empty string marks the result; with an empty string, IslemSonuc and the
            // message keep their defaults.
            if (SilIslemesi.Length > 0)
            {
                vtGuncellemeType.IslemSonuc = true;
                vtGuncellemeType.IslemSonucAciklama = SilIslemesi;
            }
            // The list is reloaded even when Iptal returned a message.
            System.Data.DataTable DT = new CydaLioCariGrupCI().GrupTable(pType.CariGrupCLib.FirmaId, pType.CariGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            vtGuncellemeType.Data.Tables.Add(DT);
            return vtGuncellemeType;
        }

        /// <summary>
        /// Combines SonGrupKodu and SabitYukleme in one reply, which carries the last code for the
        /// parent and the detail table.
        /// </summary>
        public CydaLioCariGrupDetayTanitimiType GrupTable(CydaLioCariGrupDetayTanitimiType pType)
        {
            CydaLioCariGrupDetayTanitimiType vtGuncellemeType = new CydaLioCariGrupDetayTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // Both calls use the same firm, parent and KurumKod but run one after another, so the
            // code and the table come from two separate database reads.
            vtGuncellemeType.SonGrupKodu = new CydaLioCariGrupCI().SonGrupKodu(pType.CariGrupCLib.FirmaId, pType.CariGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            System.Data.DataTable DT = new CydaLioCariGrupCI().GrupTable(pType.CariGrupCLib.FirmaId, pType.CariGrupCLib.ParentId, pType.ServisKontrol.KurumKod);
            vtGuncellemeType.Data.Tables.Add(DT);
            return vtGuncellemeType;
        }

        /// <summary>
        /// Navigation among the details of one parent. Previous and next are strict comparisons
        /// with the code the client sends, and a missing neighbour gives a NULL scalar, which is
        /// converted by GalvarexInt before the read.
        /// </summary>
        public CydaLioCariGrupDetayTanitimiType KayitKonumlan(string pKomut, CydaLioCariGrupDetayTanitimiType pType)
        {
            CydaLioCariGrupDetayTanitimiType vtGuncellemeType = new CydaLioCariGrupDetayTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            string SqlKomut = "";

            // The four commands are checked with separate ifs, and because they are distinct, at
            // most one query is built.
            if (pKomut == "KAYITILK")
            {
                SqlKomut = "SELECT MIN(KODU) AS KODU\r\n                         FROM CYDALIO_CARIGRUP\r\n                         WHERE ID > 0 \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.ParentId) + "\r\n                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.FirmaId);
            }
            if (pKomut == "KAYITONCEKI")
            {
                // Previous is the largest code below the current one under this parent; for
                // example, codes 1, 3 and 8 with a current code of 3 give 1.
                SqlKomut = "SELECT MAX(KODU) AS KODU\r\n                         FROM CYDALIO_CARIGRUP \r\n                         WHERE ID > 0                                \r\n                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.FirmaId) + " \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.ParentId) + "\r\n                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.Kodu);
            }
            if (pKomut == "KAYITSONRAKI")
            {
                // Next is the smallest code above the current one; codes 1, 3 and 8 with a current
                // code of 3 give 8, and with a current code of 8 the result is NULL.
                SqlKomut = "SELECT MIN(KODU) AS KODU\r\n                         FROM CYDALIO_CARIGRUP \r\n                         WHERE ID > 0 \r\n                               AND FIRMAID =" + pType.CariGrupCLib.FirmaId.ToString() + " \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.ParentId) + "\r\n                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.Kodu);
            }
            if (pKomut == "KAYITSON")
            {
                // Last is the largest code under the parent and firm, and a parent with no details
                // gives a NULL scalar.
                SqlKomut = "SELECT MAX(KODU) AS KODU\r\n                         FROM CYDALIO_CARIGRUP \r\n                         WHERE ID > 0 \r\n                               AND PARENTID =" + SqlVtIslem.SqlKolonEkle(pType.CariGrupCLib.ParentId) + "\r\n                               AND FIRMAID =" + pType.CariGrupCLib.FirmaId.ToString();
            }

            // Detail codes are read as int, the same as group headers.
            int kodu = ObjeDonustur.GalvarexInt(GalvarexDestek.WS.Vt.VtIslem.ExecuteScalar(SqlKomut, pType.ServisKontrol.KurumKod));

            // The read is given the request's FirmaId and ParentId together with the code found
            // above.
            vtGuncellemeType.CariGrupCLib = new CydaLioCariGrupCI().OkuKey(pType.CariGrupCLib.FirmaId, pType.CariGrupCLib.ParentId, kodu, pType.ServisKontrol.KurumKod);
            return vtGuncellemeType;
        }
    }
}
