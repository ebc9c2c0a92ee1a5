/*
 * Changes one stock card's code. It checks the request, refuses a code already in use, loads the
 * card by StokId, and saves it with the new code inside a TransactionScope. It then returns the
 * firm's cards from V_STOKKART in the Data set as table STOKGLOBALTABLE. The steps match a rename
 * elsewhere, but this one uses its own table read instead of the CI's card table.
 */
using GalvarexDestek.WS.CIslem;
using GalvarexDestek.WS.Vt;
using Galvarex.Common;
using CydaLio.Lib.CInterface;
using Stok.Lib.CLib;
using Stok.WS.CIslem;
using System.Data;
using System.Transactions;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioStokKoduDegistirmeSV : ICydaLioStokKoduDegistirmeSV
    {
        public CydaLioStokKoduDegistirmeType Kayit(CydaLioStokKoduDegistirmeType pType)
        {
            CydaLioStokKoduDegistirmeType aCydaLioStokKoduDegistirmeType = new CydaLioStokKoduDegistirmeType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            
            // Any card found under the key FirmaId, 1, StokKodu means the new code is taken. The
            // call stops before the card to rename is loaded.
            StokKartCL vStokKartCLPasif = new StokKartCI().OkuKey(pType.FirmaId,1, pType.StokKodu, pType.ServisKontrol.KurumKod);
            if (vStokKartCLPasif.KayitVarmi)
            {
                aCydaLioStokKoduDegistirmeType.IslemSonuc = true;
                aCydaLioStokKoduDegistirmeType.IslemSonucAciklama = "Yeni vereceğiniz kod dolu başka bir kod ile değiştiriniz(CydaLioStokKoduDegistirmeSV-KY)";
                return aCydaLioStokKoduDegistirmeType;
            }


            StokKartCL vStokKartCL = new StokKartCI().OkuId(pType.StokId, pType.ServisKontrol.KurumKod);
            if (!vStokKartCL.KayitVarmi)
            {
                aCydaLioStokKoduDegistirmeType.IslemSonuc = true;
                aCydaLioStokKoduDegistirmeType.IslemSonucAciklama = vStokKartCL.SonucAciklama;
                return aCydaLioStokKoduDegistirmeType;
            }

            using (TransactionScope vTransaction = new TransactionScope())
            {
                // StokKodu is turned into a long and stored in Kodu, and the same value is passed
                // to SetDegisenler before the save.
                vStokKartCL.SetDegisenler(vStokKartCL.Kodu = ObjeDonustur.GalvarexLong(pType.StokKodu));
                vStokKartCL = new StokKartCI().Kayit(vStokKartCL, pType.ServisKontrol);

                // A non-empty SonucAciklama from Kayit means the save failed. The scope is
                // disposed without Complete and the message is returned.
                if(vStokKartCL.SonucAciklama.Length>0)
                {
                    vTransaction.Dispose();
                    aCydaLioStokKoduDegistirmeType.IslemSonuc = true;
                    aCydaLioStokKoduDegistirmeType.IslemSonucAciklama = vStokKartCL.SonucAciklama;
                    return aCydaLioStokKoduDegistirmeType;
                }

                // The read happens inside the scope, after the save, using the saved card's
                // FirmaId, so the list shows the new code.
                DataTable vStokGlobalTable = StokGlobalTable(vStokKartCL.FirmaId, pType.ServisKontrol.KurumKod);
                aCydaLioStokKoduDegistirmeType.Data.Tables.Add(vStokGlobalTable);

                vTransaction.Complete();
            }

            return aCydaLioStokKoduDegistirmeType;
        }



        /// <summary>
        /// Reads every column of V_STOKKART for one firm through VtIslem.ExecuteReader. It names
        /// the table STOKGLOBALTABLE so that callers can find it by that name in the response's
        /// Data set.
        /// </summary>
        private DataTable StokGlobalTable(long pFirmaId, string pKurumKod)
        {
            DataTable vStokKartTable = VtIslem.ExecuteReader("SELECT * FROM V_STOKKART WHERE FIRMAID =" + GalvarexDestek.Lib.Vt.SqlVtIslem.SqlKolonEkle(pFirmaId), pKurumKod);
            vStokKartTable.TableName = "STOKGLOBALTABLE";
            return vStokKartTable;
        }
    }
}
