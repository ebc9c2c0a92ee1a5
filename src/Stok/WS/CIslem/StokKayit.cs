using System.Collections.Generic;
using Galvarex.Common;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.Lib.CLib;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;

namespace Stok.WS.CIslem
{
    /// <summary>The steps that every save of the stock module's records shares.</summary>
    internal static class StokKayit
    {
        internal static List<OracleParameter> Prm(string ad, object deger) => new List<OracleParameter> { new OracleParameter(ad, deger) };

        internal static GalvarexColumn Kolon(string ad, object deger) => new GalvarexColumn { ColAd = ad, ColValue = deger };

        /// <summary>Stamps the record with the request's link, user and time; its first-save columns stay as they are.</summary>
        internal static void Damgala(GalvarexCL kayit, ServisIstek istek)
        {
            kayit.SetDegisenler(kayit.LinkId = istek.LinkNo);
            kayit.SetDegisenler(kayit.SonKayitKullaniciId = istek.KullaniciId);
            kayit.SetDegisenler(kayit.SonKayitTarihi = istek.SistemTarih.GalvarexDate());
            kayit.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            kayit.SetDegisenlerKaldir("ILKKAYITTARIHI");
        }

        /// <summary>
        /// Inserts the record's new row (ID = MAX + 1) with its key columns and the first-save user and
        /// time, puts the new ID on the record and gives the code the allocation kept or chose.
        /// </summary>
        internal static long YeniSatir(GalvarexCL kayit, string tablo, GalvarexIdIslemTuru tur, ServisIstek istek, params GalvarexColumn[] anahtar)
        {
            GalvarexIdReturn idReturn = VtIslem.VtGalvarexId(tablo, Kolon("ID", 0), tur, new List<GalvarexColumn>(anahtar),
                new List<GalvarexColumn> { Kolon("ILKKAYITKULLANICIID", istek.KullaniciId), Kolon("ILKKAYITTARIHI", istek.SistemTarih) }, istek.KurumKod);
            kayit.SetDegisenler(kayit.Id = idReturn.PkValue);
            return idReturn.UiValue.GalvarexLong();
        }
    }
}
