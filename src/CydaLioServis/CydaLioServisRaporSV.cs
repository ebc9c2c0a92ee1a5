/*
 * Report-file service endpoints. Every method first passes the request's ServisKontrol to
 * ServisIstekIslemCI.IstekKontrol, then works through DosyaCI, StokHareketCI or VtIslem using the
 * request's KurumKod, and returns a freshly built response object. The save, info-update and
 * cancel calls each follow their change with DosyaCI.RaporTable for the request's FirmaId and
 * RaporId, so one round trip returns both the affected record and the refreshed report list.
 * TableOku instead assembles a DataSet of many named tables, one query per name. The class has no
 * fields, so nothing is shared between calls, and each step creates its own CI instance.
 */
using System.Web;
using System.Data;
using CydaLio.WS.CIslem;
using CydaLio.Lib.CInterface;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.WS.CIslem;
using Stok.WS.CIslem;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioServisRaporSV : ICydaLioServisRaporSV
    {
        /// <summary>
        /// Reads one report file by what pType.DosyaCL carries; unlike the write methods it returns
        /// no table, only the DosyaCL that DosyaCI.OkuId produces.
        /// </summary>
        public DosyaType OkuRapor(DosyaType pType)
        {
            DosyaType tReturn = new DosyaType();
            // The check comes before any data call here and in every other method, so the request
            // is checked before its KurumKod is handed on.
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            tReturn.DosyaCL = new DosyaCI().OkuId(pType.DosyaCL, pType.ServisKontrol.KurumKod);
            return tReturn;
        }
        public DosyaType KayitRapor(DosyaType pType)
        {
            DosyaType tReturn = new DosyaType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // The DosyaCL returned by DosyaCI.Kayit is what goes back to the caller, not the one
            // that was sent in.
            tReturn.DosyaCL = new DosyaCI().Kayit(pType.DosyaCL, pType.ServisKontrol.KurumKod);
            
            // The report list is read after the save. It is filtered by the request's FirmaId and
            // RaporId, not by values taken from the saved record.
            DataTable dt = new DosyaCI().RaporTable(pType.FirmaId, pType.RaporId, pType.ServisKontrol.KurumKod);
            tReturn.Data.Tables.Add(dt);

            return tReturn;
        }
        /// <summary>
        /// Same sequence as KayitRapor, but the record goes through DosyaCI.UpdateBilgi instead of
        /// Kayit.
        /// </summary>
        public DosyaType UpdateRaporBilgi(DosyaType pType)
        {
            DosyaType tReturn = new DosyaType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            tReturn.DosyaCL = new DosyaCI().UpdateBilgi(pType.DosyaCL, pType.ServisKontrol.KurumKod);

            DataTable dt = new DosyaCI().RaporTable(pType.FirmaId, pType.RaporId, pType.ServisKontrol.KurumKod);
            tReturn.Data.Tables.Add(dt);

            return tReturn;
        }
        public DosyaType IptalRapor(DosyaType pType)
        {
            DosyaType tReturn = new DosyaType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // DosyaCI.Iptal returns a message string. A non-empty one is copied to
            // IslemSonucAciklama with IslemSonuc set to true, while an empty one leaves both at
            // their defaults.
            string mSonuc = new DosyaCI().Iptal(pType.DosyaCL, pType.ServisKontrol.KurumKod);
            if (mSonuc.Length > 0)
            {
                tReturn.IslemSonuc = true;
                tReturn.IslemSonucAciklama = mSonuc;
            }
            // The report list is reloaded whether or not Iptal returned a message, so the caller
            // gets the table alongside any message.
            DataTable dt = new DosyaCI().RaporTable(pType.FirmaId, pType.RaporId, pType.ServisKontrol.KurumKod);
            tReturn.Data.Tables.Add(dt);

            return tReturn;
        }
        /// <summary>
        /// Builds one DataSet holding a named table for each entry from STOKKART to SERVISKART, in
        /// the order of the Add calls. Every query filters on an identifier equal to 0. Many
        /// queries also append literal columns such as ISK1TOPLAM or BAKIYETURU, whose 0 and ''
        /// values add those column names to the table.
        /// </summary>
        public CydaLioServisRaporType TableOku(CydaLioServisRaporType pType)
        {
            CydaLioServisRaporType tReturn = new CydaLioServisRaporType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            
            DataTable dt = VtIslem.ExecuteReader("SELECT * FROM V_STOKKART WHERE ID = 0",
                pType.ServisKontrol.KurumKod);
            // Each table is renamed before it is added. A DataSet refuses a second table with a
            // name it already holds and throws, so every name used in this method has to differ.
            dt.TableName = "STOKKART";
            tReturn.Data.Tables.Add(dt);

            // V_FTRFIS is left-joined to CARI_KART on CARIKARTID, so header columns come back even
            // without a matching CARI_KART row. The literal ISK, MATRAHKDV and KDV columns for 5,
            // 10, 16 and 20 extend the header table.
            DataTable dtFtrBaslik = VtIslem.ExecuteReader("SELECT VF.*,CK.*,\r\n" +
                                        "                            0 AS ISK1TOPLAM,0 AS ISK2TOPLAM,0 AS MATRAHKDV5,\r\n" +
                                        "                            0 AS MATRAHKDV10,0 AS MATRAHKDV16,0 AS MATRAHKDV20,\r\n" +
                                        "                            0 AS KDV5,0 AS KDV10,0 AS KDV16,0 AS KDV20\r\n"+
                                        "                     FROM V_FTRFIS VF \r\n"+
                                        "                          LEFT JOIN CARI_KART CK ON CK.ID = VF.CARIKARTID\r\n" +
                                        "                     WHERE FTRFISID = 0",
                pType.ServisKontrol.KurumKod);
            dtFtrBaslik.TableName = "FTRBASLIK";
            tReturn.Data.Tables.Add(dtFtrBaslik);
            
            // The dtTablo variable is reused for each table below. This works only because each
            // instance is added to the DataSet before dtTablo is reassigned.
            DataTable dtTablo = VtIslem.ExecuteReader("SELECT H.*,'' AS FTROZELKODADI1,'' AS FTROZELKODADI2,'' AS FTROZELKODADI\r\n"+
                    "                     FROM V_STOKHAREKET H\r\n" +
                    "                     WHERE H.HAREKETID = 0",
                   pType.ServisKontrol.KurumKod);

            dtTablo.TableName ="FATURADETAY";
            tReturn.Data.Tables.Add(dtTablo);

            // TableName is not set for this table, so it keeps whatever name FtrHareketTable gives
            // it. That name must not clash with the other names added in this method.
            dtTablo = new StokHareketCI().FtrHareketTable(0,pType.ServisKontrol.KurumKod);
            tReturn.Data.Tables.Add(dtTablo);

            dtTablo = VtIslem.ExecuteReader("SELECT * FROM FTR_KDV WHERE FTRFISID = 0",
                   pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "FTRKDV";
            tReturn.Data.Tables.Add(dtTablo);

            // STOK_KART columns with two literal price columns, SONALISFIYATI and SONSATISFIYATI,
            // appended as 0.
            dtTablo = VtIslem.ExecuteReader("SELECT SK.*,0 AS SONALISFIYATI,0 AS SONSATISFIYATI\r\n" +
                                        "                     FROM STOK_KART SK \r\n" +
                                        "                     WHERE SK.ID = 0",
                                         pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "STOKFIYAT";
            tReturn.Data.Tables.Add(dtTablo);

            dtTablo = VtIslem.ExecuteReader("SELECT * FROM V_KASAHAREKET WHERE FISID = 0",
                pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "KASAHAREKET";
            tReturn.Data.Tables.Add(dtTablo);

            dtTablo = VtIslem.ExecuteReader("SELECT * FROM V_BANKAHAREKET WHERE FISID = 0",
                   pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "BANKAHAREKET";
            tReturn.Data.Tables.Add(dtTablo);

            // The same V_CSDETAY query backs CEKHAREKET, SENETHAREKET, CEKCIROHAREKET and
            // SENETCIROHAREKET. It runs once per name because a DataTable can sit in only one
            // DataSet and each name needs its own instance.
            dtTablo = VtIslem.ExecuteReader("SELECT * FROM V_CSDETAY WHERE FISID = 0",
                   pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "CEKHAREKET";
            tReturn.Data.Tables.Add(dtTablo);

            dtTablo = VtIslem.ExecuteReader("SELECT * FROM V_CSDETAY WHERE FISID = 0",
                   pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "SENETHAREKET";
            tReturn.Data.Tables.Add(dtTablo);

            dtTablo = VtIslem.ExecuteReader("SELECT * FROM V_CSDETAY WHERE FISID = 0",
                   pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "CEKCIROHAREKET";
            tReturn.Data.Tables.Add(dtTablo);

            dtTablo = VtIslem.ExecuteReader("SELECT * FROM V_CSDETAY WHERE FISID = 0",
                    pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "SENETCIROHAREKET";
            tReturn.Data.Tables.Add(dtTablo);

            // CARIDURUM and CARIHAREKET come from the same V_CARIKART query, with the literal
            // balance columns BORC through BAKIYETURU added to each.
            dtTablo = VtIslem.ExecuteReader("SELECT C.*,0 AS BORC,0 AS ALACAK,0 AS BORCBAKIYE,\r\n"+
                                        "                            0 AS ALACAKBAKIYE,0 AS BAKIYE,'' AS BAKIYETURU   \r\n"+
                                        "                     FROM V_CARIKART C\r\n" +
                                        "                     WHERE ID = 0",
                   pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "CARIDURUM";
            tReturn.Data.Tables.Add(dtTablo);

            dtTablo = VtIslem.ExecuteReader("SELECT C.*,0 AS BORC,0 AS ALACAK,0 AS BORCBAKIYE,\r\n" +
                                        "                            0 AS ALACAKBAKIYE,0 AS BAKIYE,'' AS BAKIYETURU   \r\n" +
                                        "                     FROM V_CARIKART C\r\n" +
                                        "                     WHERE ID = 0",
                   pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "CARIHAREKET";
            tReturn.Data.Tables.Add(dtTablo);

            // CARIBORC and CARIALACAK both read CARI_FIS and differ only in the ISLEMTURU value,
            // 11 or 12.
            DataTable dtCariBorc = VtIslem.ExecuteReader("SELECT * FROM CARI_FIS WHERE ID = 0 AND ISLEMTURU = 11",
                   pType.ServisKontrol.KurumKod);
            dtCariBorc.TableName = "CARIBORC";
            tReturn.Data.Tables.Add(dtCariBorc);

            DataTable dtCariAlacak = VtIslem.ExecuteReader("SELECT * FROM CARI_FIS WHERE ID = 0 AND ISLEMTURU = 12",
                   pType.ServisKontrol.KurumKod);
            dtCariAlacak.TableName = "CARIALACAK";
            tReturn.Data.Tables.Add(dtCariAlacak);

            dtTablo = VtIslem.ExecuteReader("SELECT * FROM V_FTRFIS WHERE FTRFISID = 0",
                   pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "FTRLISTE";
            tReturn.Data.Tables.Add(dtTablo);

            dtTablo = VtIslem.ExecuteReader("SELECT * FROM V_SIPHAREKET WHERE SIPFISID = 0",
                   pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "SIPHAREKET";
            tReturn.Data.Tables.Add(dtTablo);

            dtTablo = VtIslem.ExecuteReader("SELECT * FROM V_TEKLIFHAREKET WHERE TEKLIFFISID = 0",
                   pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "TEKLIFHAREKET";
            tReturn.Data.Tables.Add(dtTablo);

            // Columns of both V_CARIACIKPERSONELMAASFIS and CARI_PERSONELODEMEHAREKET land in one
            // table, plus a literal TAHSILATTURUADI column.
            dtTablo = VtIslem.ExecuteReader("SELECT F.*,O.*, '' AS TAHSILATTURUADI\r\n"+
                                        "                     FROM V_CARIACIKPERSONELMAASFIS F, CARI_PERSONELODEMEHAREKET O\r\n" +
                                        "                     WHERE O.CARIPERSONELODEMEBASLIKID = 0",
                   pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "CARIMAASODEME";
            tReturn.Data.Tables.Add(dtTablo);

            // ACIKSATISFATURA, ACIKGIDERFATURA and ACIKALISFATURA run the identical
            // V_FTRACIKFATURALAR query and differ only in the name each table is given.
            dtTablo = VtIslem.ExecuteReader("SELECT F.*,'' AS CARIOZELKOD1ADI,'' AS CARIOZELKOD2ADI\r\n"+
                                            "                     FROM V_FTRACIKFATURALAR F WHERE FTRFISID = 0",
                   pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "ACIKSATISFATURA";
            tReturn.Data.Tables.Add(dtTablo);

            dtTablo = VtIslem.ExecuteReader("SELECT F.*,'' AS CARIOZELKOD1ADI,'' AS CARIOZELKOD2ADI\r\n" +
                                                        "                     FROM V_FTRACIKFATURALAR F WHERE FTRFISID = 0",
                   pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "ACIKGIDERFATURA";
            tReturn.Data.Tables.Add(dtTablo);

            dtTablo = VtIslem.ExecuteReader("SELECT F.*,'' AS CARIOZELKOD1ADI,'' AS CARIOZELKOD2ADI\r\n" +
                                                        "                     FROM V_FTRACIKFATURALAR F WHERE FTRFISID = 0",
                   pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "ACIKALISFATURA";
            tReturn.Data.Tables.Add(dtTablo);

            DataTable dtPerakende = VtIslem.ExecuteReader("SELECT * FROM PERAKENDE_FISHAREKET WHERE ID = 0",
                   pType.ServisKontrol.KurumKod);
            dtPerakende.TableName = "PERAKENDEHIZLISATIS";
            tReturn.Data.Tables.Add(dtPerakende);
            
            // The contract table is added first. The three tables after it are Copy calls on it,
            // so they get its columns and any rows it holds.
            DataTable dtTaksitliSozlesme = VtIslem.ExecuteReader("SELECT * FROM V_TAKSITLISATISSOZLESME WHERE TAKSITLISATISSOZLESMEID = 0",
                                pType.ServisKontrol.KurumKod);
            dtTaksitliSozlesme.TableName = "TAKSITLISATISSOZLESME";
            tReturn.Data.Tables.Add(dtTaksitliSozlesme);

            // Copy keeps the schema of dtTaksitliSozlesme. A table can belong to only one DataSet,
            // so reusing dtTaksitliSozlesme under several names requires these copies.
            DataTable dtCariEkstre = dtTaksitliSozlesme.Copy();
            dtCariEkstre.TableName = "TAKSITLISATISCARIEKSTRE";
            tReturn.Data.Tables.Add(dtCariEkstre);

            DataTable dtCariEkstreGecikmeli = dtTaksitliSozlesme.Copy();
            dtCariEkstreGecikmeli.TableName = "TAKSITLISATISCARIEKSTREGECIKMELI";
            tReturn.Data.Tables.Add(dtCariEkstreGecikmeli);

            DataTable dtTaksitliSatis = dtTaksitliSozlesme.Copy();
            dtTaksitliSatis.TableName = "TAKSITLISATISSATIS";
            tReturn.Data.Tables.Add(dtTaksitliSatis);

            // SERVISKART is the last table added, so it sits at the end of Data.Tables.
            dtTablo = VtIslem.ExecuteReader("SELECT * FROM TEKNIK_SERVISKART WHERE ID=0",
                  pType.ServisKontrol.KurumKod);
            dtTablo.TableName = "SERVISKART";
            tReturn.Data.Tables.Add(dtTablo);

            return tReturn;
        }
        /// <summary>
        /// Returns only the report list for FirmaId and RaporId, the same table that the write
        /// methods append after their changes.
        /// </summary>
        public CydaLioServisRaporType RaporTable(CydaLioServisRaporType pType)
        {
            CydaLioServisRaporType tReturn = new CydaLioServisRaporType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            DataTable dt = new DosyaCI().RaporTable(pType.FirmaId, pType.RaporId, pType.ServisKontrol.KurumKod);
            tReturn.Data.Tables.Add(dt);

            return tReturn;
        }

    }
}
