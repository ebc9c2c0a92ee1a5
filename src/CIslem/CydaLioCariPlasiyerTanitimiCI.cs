/*
 * Reads a firm's CARI_KART rows with KARTCINSI 2 and a positive ID into a DataTable named
 * PLASIYERLISTE.
 */
using Fatura.WS.CIslem;
using GalvarexDestek.Lib.Vt;
using System.Data;

namespace CydaLio.WS.CIslem
{
    public class CydaLioCariPlasiyerTanitimiCI
    {
      
        public DataTable PlasiyerListesi(long pFirmaId, string pKurumKod)
        {

            // pFirmaId is a long, so it is written into the SQL text unquoted; pKurumKod is handed
            // to ExecuteReader alongside the query.
            DataTable lret = GalvarexDestek.WS.Vt.VtIslem.ExecuteReader($@"SELECT CK.ID,CK.KODU,CK.UNVANI
                     FROM CARI_KART CK
                     WHERE CK.ID > 0 
                           AND CK.FIRMAID ={pFirmaId.ToString()}
                           AND CK.KARTCINSI = 2", pKurumKod);
            lret.TableName = "PLASIYERLISTE";
            return lret;

        }

    }
}
