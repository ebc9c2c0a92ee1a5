/*
 * Changes the code of an existing cari. It refuses a new code already used by a sales-type cari of
 * the same firm, then loads the cari by id. Inside one transaction it assigns the new code and
 * saves it, then returns every V_CARIKART row of the firm.
 */
namespace CydaLio.WS.CydaLioServis
{
    using System.Data;
    using System.Transactions;
    using Galvarex.Common;
    using GalvarexDestek.Lib.Vt;
    using Cari.Lib.CLib;
    using Cari.WS.CDataBase;
    using Cari.WS.CIslem;
    using GalvarexDestek.WS.Vt;
    using LinaDestek.WS.Enum;
    using GalvarexDestek.WS.CIslem;
    using LinaDestek.WS.Db;
    using CydaLio.WS.Db;
    using CydaLio.WS.CIslem;
    using CydaLio.Lib.CLib;
    using CydaLio.Lib.CInterface;
    using Fatura.Lib.CLib;
    using Fatura.WS.CDataBase;
    using Fatura.WS.CIslem;
    using Stok.Lib.CLib;
    using Stok.WS.CDataBase;
    using Stok.WS.CIslem;
    using ServErisim = CydaLio.WS.CydaLioServis.CydaLioServisErisim;
    using LinaDestek.WS.CType;

    public class CydaLioCariKoduDegistirmeSV : ICydaLioCariKoduDegistirmeSV
    {
        public CydaLioCariKoduDegistirmeType Kayit(CydaLioCariKoduDegistirmeType pType)
        {
            CydaLioCariKoduDegistirmeType rType = new CydaLioCariKoduDegistirmeType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // The clash check looks up the new code only under ECariSatisSekli.Satis, so a record
            // with the same code under another sales type is not found here.
            CariKartCL cariKartCLib = new CariKartCI().OkuKey(pType.FirmaId, (int)ECariSatisSekli.Satis, pType.CariKodu, pType.ServisKontrol.KurumKod);
            if (cariKartCLib.KayitVarmi)
            {
                rType.IslemSonuc = true;
                rType.IslemSonucAciklama = "Yeni vereceğiniz kod dolu başka bir kod ile değiştiriniz";
                return rType;
            }
            cariKartCLib = new CariKartCI().OkuId(pType.CariId, pType.ServisKontrol.KurumKod);
            if (!cariKartCLib.KayitVarmi)
            {
                rType.IslemSonuc = true;
                rType.IslemSonucAciklama = cariKartCLib.SonucAciklama;
                return rType;
            }
            using (TransactionScope tsI = new TransactionScope())
            {
                // The assignment sets Kodu and passes the converted value to SetDegisenler in one
                // expression.
                cariKartCLib.SetDegisenler(cariKartCLib.Kodu = ObjeDonustur.GalvarexLong(pType.CariKodu));
                cariKartCLib = new CariKartCI().Kayit(cariKartCLib, pType.ServisKontrol);
                // A non-empty SonucAciklama after the save marks a failure. Disposing without
                // Complete rolls the code change back.
                if (cariKartCLib.SonucAciklama.Length > 0)
                {
                    tsI.Dispose();
                    rType.IslemSonuc = true;
                    rType.IslemSonucAciklama = cariKartCLib.SonucAciklama;
                    return rType;
                }
                DataTable cariTable = CariGlobalTable(cariKartCLib.FirmaId, pType.ServisKontrol.KurumKod);
                rType.Data.Tables.Add(cariTable);
                tsI.Complete();
            }
            return rType;
        }

        /// <summary>
        /// Returns the firm's V_CARIKART rows in a table named CARIGLOBALTABLE. Kayit adds this
        /// table to its result after a successful save.
        /// </summary>
        public DataTable CariGlobalTable(long pFirmaId, string pKurumKod)
        {
            DataTable dt = VtIslem.ExecuteReader("SELECT * FROM V_CARIKART WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId), pKurumKod);
            dt.TableName = "CARIGLOBALTABLE";
            return dt;
        }
    }
}
