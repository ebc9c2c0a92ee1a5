using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galvarex.Common;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;
using Stok.Lib.CLib;

namespace Stok.WS.CIslem
{
    /// <summary>The stock module's movement lines (STOK_HAREKET, read through V_STOKHAREKET).</summary>
    public class StokHareketCI
    {
        /// <summary>The stock lines of one invoice in line order, as table "FTRHAREKET".</summary>
        public DataTable FtrHareketTable(long pFtrFisId, string pKurumKodu)
        {
            DataTable dt = VtIslem.Oku("SELECT * FROM V_STOKHAREKET WHERE FTRFISID = :fis ORDER BY HAREKETID",
                new List<OracleParameter> { new OracleParameter(":fis", pFtrFisId) }, pKurumKodu);
            dt.TableName = "FTRHAREKET";
            return dt;
        }

        /// <summary>
        /// Saves all stock lines of one document: an invoice (ModulKodu Fatura, FtrFisId) or a stock
        /// slip (ModulKodu Stok, StokFisId). The list is the document's lines: a stored line of the
        /// document that is not in it is deleted, a stored one in it is updated, any other gets a new
        /// row. Each line takes the document's firm and, in list order, its line number when it has
        /// none; a slip's line without a depot takes the slip's depot, and on an opening slip the
        /// direction "in"; a line without a unit takes its card's main unit. The unit's ratio to the
        /// main unit and the quantity in main units (DEPOMIKTAR) are written for the depot views.
        /// Gives the last line saved (an empty one for no lines); a refusal or database error comes
        /// back in SonucAciklama and the caller's scope is not to be completed.
        /// </summary>
        public StokHareketCL Kayit(StokHareketKayitBaslikCL pBaslik, List<StokHareketCL> pHareketler, ServisIstek paramIstek)
        {
            string pKurumKodu = paramIstek.KurumKod;
            bool fatura = pBaslik.ModulKodu == TicariModul.Fatura;
            string fisKolon = fatura ? "FTRFISID" : "STOKFISID";
            long fisId = fatura ? pBaslik.FtrFisId : pBaslik.StokFisId;
            StokHareketCL sonuc = new StokHareketCL();
            DataTable dtFis = VtIslem.Oku("SELECT * FROM " + (fatura ? "FTR_FIS" : "STOK_FIS") + " WHERE ID > 0 AND ID = :fis", StokKayit.Prm(":fis", fisId), pKurumKodu);
            if (dtFis.Rows.Count == 0)
            {
                sonuc.SonucAciklama = "Fiş tanımlı değil(StokHareketCI)";
                return sonuc;
            }
            DataRow fis = dtFis.Rows[0];
            try
            {
                var prms = StokKayit.Prm(":fis", fisId);
                foreach (StokHareketCL h in pHareketler.Where(h => h.Id > 0))
                    prms.Add(new OracleParameter(":k" + prms.Count, h.Id));
                VtIslem.ExecuteNonQuery("DELETE FROM STOK_HAREKET WHERE " + fisKolon + " = :fis" +
                    (prms.Count > 1 ? " AND ID NOT IN (" + string.Join(", ", prms.Skip(1).Select(p => p.ParameterName)) + ")" : ""), prms, pKurumKodu);

                int sira = 0;
                foreach (StokHareketCL h in pHareketler)
                {
                    sira++;
                    DataTable dtKart = VtIslem.Oku("SELECT BIRIM1ID, BIRIM2ID, BIRIM2ORANI, BIRIM3ID, BIRIM3ORANI FROM STOK_KART WHERE ID > 0 AND ID = :kart",
                        StokKayit.Prm(":kart", h.StokKartId), pKurumKodu);
                    if (dtKart.Rows.Count == 0)
                    {
                        h.SonucAciklama = "Stok kart tanımlı değil(StokHareketCI)";
                        return h;
                    }
                    DataRow kart = dtKart.Rows[0];
                    h.SetDegisenler(h.FirmaId = fis["FIRMAID"].GalvarexDbLong());
                    if (fatura)
                    {
                        h.SetDegisenler(h.FtrFisId = fisId);
                        h.SetDegisenlerBosalt("STOKFISID");
                    }
                    else
                    {
                        h.SetDegisenler(h.StokFisId = fisId);
                        h.SetDegisenlerBosalt("FTRFISID");
                        if (h.StokDepoId <= 0) h.SetDegisenler(h.StokDepoId = fis["DEPOID"].GalvarexDbLong());
                        if (h.GCTipi <= 0 && fis["ISLEMTURU"].GalvarexDbInt() == new StokIslemTuru().Devir) h.SetDegisenler(h.GCTipi = 1);
                    }
                    if (h.DetaySira <= 0) h.SetDegisenler(h.DetaySira = sira);
                    if (h.StokBirimId <= 0) h.SetDegisenler(h.StokBirimId = kart["BIRIM1ID"].GalvarexDbLong());
                    decimal oran = 1;
                    if (h.StokBirimId == kart["BIRIM2ID"].GalvarexDbLong()) oran = kart["BIRIM2ORANI"].GalvarexDbDecimal();
                    else if (h.StokBirimId == kart["BIRIM3ID"].GalvarexDbLong()) oran = kart["BIRIM3ORANI"].GalvarexDbDecimal();
                    if (oran <= 0) oran = 1;
                    h.SetDegisenler(h.HareketBirimOrani = oran);
                    h.SetDegisenler(h.DepoMiktar = h.Miktar * oran);
                    var idPrm = StokKayit.Prm(":id", h.Id);
                    idPrm.Add(new OracleParameter(":fis", fisId));
                    bool kayitVarmi = h.Id > 0 && VtIslem.ExecuteScalar("SELECT COUNT(*) FROM STOK_HAREKET WHERE ID = :id AND " + fisKolon + " = :fis", idPrm, pKurumKodu).GalvarexLong() > 0;
                    KayitIslem.Kaydet(h, kayitVarmi, "STOK_HAREKET", GalvarexIdIslemTuru.VtMaxId,
                        new List<GalvarexColumn> { StokKayit.Kolon("FIRMAID", h.FirmaId), StokKayit.Kolon(fisKolon, fisId) }, new List<GalvarexColumn>(), paramIstek, "StokHareketCI");
                    sonuc = h;
                    if (h.SonucAciklama.Length > 0) return h;
                }
            }
            catch (OracleException ex)
            {
                sonuc.SonucAciklama = "Kayıt edilemiyor(StokHareketCI)" + ex.Message;
            }
            return sonuc;
        }
    }
}
