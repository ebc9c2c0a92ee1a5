using System.Collections.Generic;
using System.Data;
using Fatura.Lib.CLib;
using Galvarex.Common;
using GalvarexDestek.Lib.CIstek;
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

        /// <summary>All the firm's active projects, every level, by parent and code; pPasifDahil adds the inactive ones.</summary>
        public DataTable AktifTumProjeTable(long pFirmaId, string pKurumKodu, bool pPasifDahil)
        {
            var prms = new List<OracleParameter> { new OracleParameter(":firma", pFirmaId), new OracleParameter(":pasif", pPasifDahil ? 1 : 0) };
            DataTable dt = VtIslem.Oku(@"SELECT * FROM FTR_PROJE
                     WHERE ID > 0 AND FIRMAID = :firma AND (NVL(PASIFMI,0) = 0 OR :pasif = 1)
                     ORDER BY PARENTID, KODU", prms, pKurumKodu);
            dt.TableName = "FTRPROJE";
            return dt;
        }

        /// <summary>The project; none gives an empty one with KayitVarmi false.</summary>
        public FtrProjeCL OkuId(long pId, string pKurumKodu)
        {
            FtrProjeCL proje = new FtrProjeCL();
            long id = VtIslem.ExecuteScalar("SELECT MIN(ID) FROM FTR_PROJE WHERE ID > 0 AND ID = :id",
                new List<OracleParameter> { new OracleParameter(":id", pId) }, pKurumKodu).GalvarexLong();
            if (id > 0)
            {
                proje.KayitVarmi = true;
                proje.SetDegisenler(proje.Id = id);
            }
            return proje;
        }

        /// <summary>Deletes the project; a database refusal comes back as its text, success as "".</summary>
        public string Iptal(long pId, ServisIstek paramIstek)
        {
            try
            {
                VtIslem.ExecuteNonQuery("DELETE FROM FTR_PROJE WHERE ID > 0 AND ID = :id",
                    new List<OracleParameter> { new OracleParameter(":id", pId) }, paramIstek.KurumKod);
            }
            catch (OracleException ex)
            {
                return "İptal edilemiyor(FtrProjeCI)" + ex.Message;
            }
            return "";
        }

        private static List<OracleParameter> Parametreler(long pFirmaId, long pParentId) =>
            new List<OracleParameter> { new OracleParameter(":firma", pFirmaId), new OracleParameter(":parent", pParentId) };
    }
}
