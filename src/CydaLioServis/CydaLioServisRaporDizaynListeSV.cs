/*
 * Lists the report designs of one firm from CYDALIO_SERVISRAPOR after the request check,
 * optionally narrowed to one report module or to a comma-separated set of report ids, sorted by
 * name and returned as a single table.
 */
using System;
using System.Linq;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Galvarex.Common;
using System.Transactions;
using CydaLio.Lib.CInterface;
using GalvarexDestek.WS.Vt.KDal;
using CydaLio.WS.CIslem;
using GalvarexDestek.WS.CIslem;
using System.ServiceModel;
using GalvarexDestek.Lib.Vt;
using System.Data;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioServisRaporDizaynListeSV : ICydaLioServisRaporDizaynListeSV
    {
        public CydaLioServisRaporDizaynListeType Liste(CydaLioServisRaporDizaynListeType pType)
        {
            CydaLioServisRaporDizaynListeType nesne = new CydaLioServisRaporDizaynListeType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            string strSQL = "";
            strSQL = @"SELECT ID,RAPORID,ADI,ACIKLAMA
                     FROM CYDALIO_SERVISRAPOR
                     WHERE ID > 0 
                           AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pType.FirmaId);

            // Zero or less means no module filter.
            if (pType.RaporModulId > 0)
            {
                strSQL += @"AND RAPORID =" + SqlVtIslem.SqlKolonEkle(pType.RaporModulId);
            }
            // An empty RaporIdler adds no id filter at all.
            if (pType.RaporIdler.Length > 0)
            {
                long raporId;
                // Keeps only the pieces that parse as long after trimming; for "3, x ,15" the list
                // becomes "3,15".
                string raporIdler = string.Join(",", pType.RaporIdler.Split(',').Select(x => x.Trim()).Where(x => long.TryParse(x, out raporId)));
                strSQL += @"AND RAPORID IN (" + (raporIdler.Length > 0 ? raporIdler : "NULL") + ")"; // no numeric id: no row
            }
            strSQL += "ORDER BY ADI";
            DataTable dtRapor = VtIslem.ExecuteReader(strSQL, pType.ServisKontrol.KurumKod);
            // Callers find the result by this table name.
            dtRapor.TableName = "FTRRAPORDIZAYN";
            nesne.Data.Tables.Add(dtRapor);
            return nesne;
        }
    }
}
