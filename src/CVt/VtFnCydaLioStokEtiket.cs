/*
 * Supplies the SQL that creates FN_CYDALIOSTOKETIKET. The function returns 1 when a stock card has
 * at least one label from a comma-separated id list in CYDALIO_STOKKARTETIKET, and 0 otherwise.
 */
using LinaDestek.Lib.Vt;
using System.Data.SqlClient;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Defines the Oracle function FN_CYDALIOSTOKETIKET; it is carried as a VtView so it is
    /// created with raw SQL.
    /// </summary>
    public class VtFnCydaLioStokEtiket : LinaDestek.Lib.Vt.IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtView vt = new VtView();
            vt.ObjeAd = "FN_CYDALIOSTOKETIKET";
            // The list is split with REGEXP_SUBSTR over CONNECT BY LEVEL, giving one row per
            // token, and each token is trimmed and passed to TO_NUMBER. For card 5 and '3, 7',
            // tokens 3 and 7 are checked, and a single matching row yields 1. A token that is not
            // a number makes TO_NUMBER raise an error. CREATE OR REPLACE lets the script run again
            // over an existing function.
            vt.Sql = @"CREATE OR REPLACE FUNCTION FN_CYDALIOSTOKETIKET
                          (pSTOKKARTID NUMBER, pSTOKETIKETLER VARCHAR2) 
                           RETURN NUMBER 
                           AS 

                           nAdet NUMBER(18);nDonus NUMBER(18);   
  
                           BEGIN 
                            
                           nAdet:=0;
                           SELECT COUNT(STOKKARTID) INTO nAdet
                                    FROM CYDALIO_STOKKARTETIKET 
                                    WHERE STOKKARTID = pSTOKKARTID
                                          AND STOKETIKETID IN (SELECT TO_NUMBER(TRIM(REGEXP_SUBSTR(pSTOKETIKETLER, '[^,]+', 1, LEVEL)))
                                                               FROM DUAL
                                                               CONNECT BY REGEXP_SUBSTR(pSTOKETIKETLER, '[^,]+', 1, LEVEL) IS NOT NULL);
                           if nAdet IS NULL THEN nAdet:=0; end if;
                           nDonus:=0;
                           if(nAdet>0) then nDonus:=1; end if;
                          
                           RETURN nDonus;
                           END;";

            return vt;
        }
    }
}
