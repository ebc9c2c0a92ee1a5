/*
 * Returns project data in two calls, and each call checks the request's ServisKontrol first.
 * SabitYukleme loads the project header rows for the firm, and ProjeDetay loads the breakdown rows
 * under the given ParentId.
 */
using Fatura.Lib.CInterface;
using Fatura.WS.CIslem;
using GalvarexDestek.WS.CIslem;
using System.Data;
using System.ServiceModel;

namespace Fatura.WS.FaturaServis
{
    public class CydaLioProjeSecimSV : ICydaLioProjeSecimSV
    {
        public CydaLioProjeSecimType SabitYukleme(CydaLioProjeSecimType pType)
        {
            CydaLioProjeSecimType Ltip = new CydaLioProjeSecimType();            
            
            //SERVICE KONTROL:::::::::::::::::::::::
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);


            //PROJE
            DataTable DtSonuc = new FtrProjeCI().ProjeBaslikTable(pType.FirmaId, 0, pType.ServisKontrol.KurumKod);
            Ltip.Data.Tables.Add(DtSonuc);

            

            return Ltip;
        }
        public CydaLioProjeSecimType ProjeDetay(CydaLioProjeSecimType pType)
        {
            CydaLioProjeSecimType Ltip = new CydaLioProjeSecimType();

            //SERVICE KONTROL:::::::::::::::::::::::
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);


            //PROJE DETAY
            DataTable DtSonuc = new FtrProjeCI().ProjeDetayKirinimTable(pType.FirmaId, pType.ParentId, pType.ServisKontrol.KurumKod);
            // The table is renamed FTRPROJEDETAY before it is added, so callers can find it in
            // Ltip.Data by that name whatever name ProjeDetayKirinimTable gave it.
            DtSonuc.TableName = "FTRPROJEDETAY";
            Ltip.Data.Tables.Add(DtSonuc);



            return Ltip;
        }
    }
}
