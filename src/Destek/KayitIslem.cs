using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galvarex.Common;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.Lib.CLib;
using Oracle.DataAccess.Client;

namespace GalvarexDestek.WS.Vt
{
    /// <summary>The read and save steps that the sibling modules' record classes share.</summary>
    internal static class KayitIslem
    {
        /// <summary>
        /// Reads the row of the table with this id into the record (its Id and audit columns, and
        /// KayitVarmi) and gives it for the other columns; none gives null and the text in the
        /// record's SonucAciklama.
        /// </summary>
        internal static DataRow Oku(GalvarexCL kayit, string tablo, long pId, string pKurumKodu, string yokAciklama)
        {
            DataTable dt = VtIslem.Oku("SELECT * FROM " + tablo + " WHERE ID > 0 AND ID = :id",
                new List<OracleParameter> { new OracleParameter(":id", pId) }, pKurumKodu);
            if (dt.Rows.Count == 0)
            {
                kayit.SonucAciklama = yokAciklama;
                return null;
            }
            DataRow r = dt.Rows[0];
            kayit.KayitVarmi = true;
            kayit.SetDegisenler(kayit.Id = r["ID"].GalvarexDbLong());
            kayit.SetDegisenler(kayit.IlkKayitKullaniciId = r["ILKKAYITKULLANICIID"].GalvarexDbLong());
            kayit.SetDegisenler(kayit.IlkKayitTarihi = r["ILKKAYITTARIHI"].GalvarexDbDate());
            kayit.SetDegisenler(kayit.SonKayitKullaniciId = r["SONKAYITKULLANICIID"].GalvarexDbLong());
            kayit.SetDegisenler(kayit.SonKayitTarihi = r["SONKAYITTARIHI"].GalvarexDbDate());
            kayit.SetDegisenler(kayit.LinkId = r["LINKID"].GalvarexDbLong());
            return r;
        }

        /// <summary>
        /// Writes the record with the last-record user and date. A record not yet stored first gets
        /// its row: a new ID, the key columns (the last one, its number, kept when free under the
        /// others, else the next one; VtMaxId keeps it as given), the first values and the
        /// first-record user and date. Gives the new row's number (null for an update); a database
        /// error comes back in the record's SonucAciklama.
        /// </summary>
        internal static object Kaydet(GalvarexCL kayit, bool kayitVarmi, string tablo, GalvarexIdIslemTuru islemTuru,
            List<GalvarexColumn> anahtar, List<GalvarexColumn> ilkDegerler, ServisIstek paramIstek, string sinif)
        {
            object numara = null;
            kayit.SetDegisenler(kayit.LinkId = paramIstek.LinkNo);
            kayit.SetDegisenler(kayit.SonKayitKullaniciId = paramIstek.KullaniciId);
            kayit.SetDegisenler(kayit.SonKayitTarihi = paramIstek.SistemTarih.GalvarexDate());
            kayit.SetDegisenlerKaldir("ILKKAYITKULLANICIID");
            kayit.SetDegisenlerKaldir("ILKKAYITTARIHI");
            try
            {
                if (!kayitVarmi)
                {
                    ilkDegerler.Add(new GalvarexColumn { ColAd = "ILKKAYITKULLANICIID", ColValue = paramIstek.KullaniciId });
                    ilkDegerler.Add(new GalvarexColumn { ColAd = "ILKKAYITTARIHI", ColValue = paramIstek.SistemTarih });
                    GalvarexIdReturn idReturn = VtIslem.VtGalvarexId(tablo, new GalvarexColumn { ColAd = "ID", ColValue = 0 }, islemTuru,
                        anahtar, ilkDegerler, paramIstek.KurumKod);
                    kayit.SetDegisenler(kayit.Id = idReturn.PkValue);
                    kayit.SetDegisenlerKaldir(anahtar.Last().ColAd);
                    numara = idReturn.UiValue;
                }
                VtIslem.ExecuteNonQuery(kayit.GetUpdate(), paramIstek.KurumKod);
            }
            catch (OracleException ex)
            {
                kayit.SonucAciklama = "Kayıt edilemiyor(" + sinif + ")" + ex.Message;
            }
            return numara;
        }
    }
}
