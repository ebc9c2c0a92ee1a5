/*
 * Serves customer label definitions for one firm and institution. Each public method first checks
 * the request's ServisKontrol with ServisIstekIslemCI.IstekKontrol, then delegates to a new
 * CydaLioCariEtiketCI and wraps the result in a new CydaLioCariEtiketTanitimiType. Reads and
 * writes are scoped by CariEtiketCLib.FirmaId and ServisKontrol.KurumKod, which the client must
 * fill in. Kayit and Iptal both end by reloading the firm's label table into Data, so the client
 * gets the refreshed list along with the outcome. KayitKonumlan finds a neighbouring label code
 * with a MIN or MAX query and then reads that record through OkuKey.
 */
using Galvarex.Common;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.WS.CIslem;
using CydaLio.Lib.CInterface;
using CydaLio.Lib.CLib;
using CydaLio.WS.CIslem;
using System;

namespace CydaLio.WS.CydaLioServis
{
    /// <summary>
    /// Holds no fields, and every method creates its own CydaLioCariEtiketCI and response object,
    /// so no state carries over between calls.
    /// </summary>
    public class CydaLioCariEtiketTanitimiSV : ICydaLioCariEtiketTanitimiSV
    {
        /// <summary>
        /// Returns the firm's label list as a DataTable added to Data of an otherwise new response;
        /// only FirmaId and ServisKontrol are read from the request.
        /// </summary>
        public CydaLioCariEtiketTanitimiType SabitYukleme(CydaLioCariEtiketTanitimiType pType)
        {
            CydaLioCariEtiketTanitimiType vtGuncellemeType = new CydaLioCariEtiketTanitimiType();
            // The request check runs before any database access in every method of this class.
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            System.Data.DataTable DT = new CydaLioCariEtiketCI().EtiketTable(pType.CariEtiketCLib.FirmaId, pType.ServisKontrol.KurumKod);
            vtGuncellemeType.Data.Tables.Add(DT);
            return vtGuncellemeType;
        }
        /// <summary>
        /// Fills only SonEtiketKodu, and the rest of the response keeps the defaults of a new
        /// CydaLioCariEtiketTanitimiType.
        /// </summary>
        public CydaLioCariEtiketTanitimiType SonEtiketKodu(CydaLioCariEtiketTanitimiType pType)
        {
            CydaLioCariEtiketTanitimiType vtGuncellemeType = new CydaLioCariEtiketTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            vtGuncellemeType.SonEtiketKodu = new CydaLioCariEtiketCI().SonEtiketKodu(pType.CariEtiketCLib.FirmaId, pType.ServisKontrol.KurumKod);
            return vtGuncellemeType;
        }
        /// <summary>
        /// Reads one label by firm and code (Kodu), not by Id, and the record from OkuKey replaces
        /// CariEtiketCLib in the response.
        /// </summary>
        public CydaLioCariEtiketTanitimiType OkuKey(CydaLioCariEtiketTanitimiType pType)
        {
            CydaLioCariEtiketTanitimiType vtGuncellemeType = new CydaLioCariEtiketTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            vtGuncellemeType.CariEtiketCLib = new CydaLioCariEtiketCI().OkuKey(pType.CariEtiketCLib.FirmaId, pType.CariEtiketCLib.Kodu, pType.ServisKontrol.KurumKod);
            return vtGuncellemeType;
        }

        /// <summary>
        /// Saves the label sent in CariEtiketCLib after checking its name, then returns the stored
        /// record together with the refreshed label table.
        /// </summary>
        public CydaLioCariEtiketTanitimiType Kayit(CydaLioCariEtiketTanitimiType pType)
        {
            CydaLioCariEtiketTanitimiType vtGuncellemeType = new CydaLioCariEtiketTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // Adi is converted with GalvarexString and trimmed, so a name made only of spaces is
            // rejected too; for example "   " trims to length 0.
            if (ObjeDonustur.GalvarexString(pType.CariEtiketCLib.Adi).Trim().Length <= 0 || ObjeDonustur.GalvarexString(pType.CariEtiketCLib.Adi).Trim().Equals(""))
            {
                // On rejection IslemSonuc is set to true with a message, and the method returns
                // before Kayit, so nothing is written and Data gets no table.
                vtGuncellemeType.IslemSonuc = true;
                vtGuncellemeType.IslemSonucAciklama = "Adı boş geçilemez(CariEtiketTanitimiSV)";
                return vtGuncellemeType;
            }

            vtGuncellemeType.CariEtiketCLib = new CydaLioCariEtiketCI().Kayit(pType.CariEtiketCLib, pType.ServisKontrol);
            // The table is reloaded using the FirmaId from the request, not the one on the record
            // that Kayit returned.
            System.Data.DataTable DT = new CydaLioCariEtiketCI().EtiketTable(pType.CariEtiketCLib.FirmaId, pType.ServisKontrol.KurumKod);
            vtGuncellemeType.Data.Tables.Add(DT);
            return vtGuncellemeType;
        }

        /// <summary>
        /// Cancels the label by Id; a non-empty string from CydaLioCariEtiketCI.Iptal comes back as
        /// the message with IslemSonuc set to true, while an empty string leaves both at their
        /// defaults.
        /// </summary>
        public CydaLioCariEtiketTanitimiType Iptal(CydaLioCariEtiketTanitimiType pType)
        {
            CydaLioCariEtiketTanitimiType vtGuncellemeType = new CydaLioCariEtiketTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string SilIslemesi = new CydaLioCariEtiketCI().Iptal (pType.CariEtiketCLib.Id, pType.ServisKontrol);
            if (SilIslemesi.Length > 0)
            {
                vtGuncellemeType.IslemSonuc = true;
                vtGuncellemeType.IslemSonucAciklama = SilIslemesi;
            }
            // The list is reloaded whether or not Iptal returned a message.
            System.Data.DataTable DT = new CydaLioCariEtiketCI().EtiketTable(pType.CariEtiketCLib.FirmaId, pType.ServisKontrol.KurumKod);
            vtGuncellemeType.Data.Tables.Add(DT);
            return vtGuncellemeType;
        }

        /// <summary>
        /// pKomut selects KAYITILK, KAYITONCEKI, KAYITSONRAKI or KAYITSON, and each builds a query
        /// over the firm's CYDALIO_CARIETIKET rows that have ID &gt; 0.
        /// </summary>
        public CydaLioCariEtiketTanitimiType KayitKonumlan(string pKomut, CydaLioCariEtiketTanitimiType pType)
        {
            CydaLioCariEtiketTanitimiType vtGuncellemeType = new CydaLioCariEtiketTanitimiType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            string SqlKomut = "";

            // The checks are separate ifs rather than else-if, but the four values are distinct,
            // so at most one of them sets SqlKomut.
            if (pKomut == "KAYITILK")
            {
                SqlKomut = "SELECT MIN(KODU) AS KODU\r\n                         FROM CYDALIO_CARIETIKET\r\n                         WHERE ID > 0 \r\n                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariEtiketCLib.FirmaId);
            }
            if (pKomut == "KAYITONCEKI")
            {
                // Previous is the largest code strictly below the current one; with codes 3, 5 and
                // 9 and a current code of 5, this gives 3.
                SqlKomut = "SELECT MAX(KODU) AS KODU\r\n                         FROM CYDALIO_CARIETIKET \r\n                         WHERE ID > 0                                \r\n                               AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.CariEtiketCLib.FirmaId) + " \r\n                               AND KODU <" + SqlVtIslem.SqlKolonEkle(pType.CariEtiketCLib.Kodu);
            }
            if (pKomut == "KAYITSONRAKI")
            {
                // Next is the smallest code strictly above the current one; with codes 3, 5 and 9
                // and a current code of 5 this gives 9, and with a current code of 9 no row
                // matches.
                SqlKomut = "SELECT MIN(KODU) AS KODU\r\n                         FROM CYDALIO_CARIETIKET \r\n                         WHERE ID > 0 \r\n                               AND FIRMAID =" + pType.CariEtiketCLib.FirmaId.ToString() + " \r\n                               AND KODU >" + SqlVtIslem.SqlKolonEkle(pType.CariEtiketCLib.Kodu);
            }
            if (pKomut == "KAYITSON")
            {
                SqlKomut = "SELECT MAX(KODU) AS KODU\r\n                         FROM CYDALIO_CARIETIKET \r\n                         WHERE ID > 0 \r\n                               AND FIRMAID =" + pType.CariEtiketCLib.FirmaId.ToString();
            }

            // The MIN/MAX query gives a single value, or NULL when there is no matching row, such
            // as stepping past the last label. Whatever GalvarexLong makes of that is passed to
            // OkuKey as the code.
            long kodu = ObjeDonustur.GalvarexLong(GalvarexDestek.WS.Vt.VtIslem.ExecuteScalar(SqlKomut, pType.ServisKontrol.KurumKod));

            // The record is read with the request's FirmaId and the code found above.
            vtGuncellemeType.CariEtiketCLib = new CydaLioCariEtiketCI().OkuKey(pType.CariEtiketCLib.FirmaId, kodu, pType.ServisKontrol.KurumKod);
            return vtGuncellemeType;
        }
    }
}
