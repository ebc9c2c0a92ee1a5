using System.Collections.Generic;
using System.Data;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;

namespace Fatura.WS.CIslem
{
    /// <summary>
    /// The firm's project tree (FTR_PROJE): a project hangs under its PARENTID, and the top-level
    /// projects (the headers) have PARENTID 0.
    /// </summary>
    public class FtrProjeCI
    {
        /// <summary>The firm's projects directly under pParentId (0 gives the headers), by code.</summary>
        public DataTable ProjeBaslikTable(long pFirmaId, long pParentId, string pKurumKodu)
        {
            DataTable dt = VtIslem.Oku(@"SELECT * FROM FTR_PROJE
                     WHERE ID > 0 AND FIRMAID = :firma AND NVL(PARENTID,0) = :parent
                     ORDER BY KODU", Parametreler(pFirmaId, pParentId), pKurumKodu);
            dt.TableName = "FTRPROJE";
            return dt;
        }

        /// <summary>
        /// The whole breakdown under pParentId: its sub-projects and theirs, every level, ordered
        /// by parent and code.
        /// </summary>
        public DataTable ProjeDetayKirinimTable(long pFirmaId, long pParentId, string pKurumKodu)
        {
            DataTable dt = VtIslem.Oku(@"WITH RECURSIVE ALTPROJE AS (
                         SELECT P.* FROM FTR_PROJE P WHERE P.ID > 0 AND P.FIRMAID = :firma AND P.PARENTID = :parent
                         UNION ALL
                         SELECT P.* FROM FTR_PROJE P JOIN ALTPROJE A ON P.PARENTID = A.ID)
                     SELECT * FROM ALTPROJE ORDER BY PARENTID, KODU", Parametreler(pFirmaId, pParentId), pKurumKodu);
            dt.TableName = "FTRPROJE";
            return dt;
        }

        private static List<OracleParameter> Parametreler(long pFirmaId, long pParentId) =>
            new List<OracleParameter> { new OracleParameter(":firma", pFirmaId), new OracleParameter(":parent", pParentId) };
    }
}
