using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Returns a VtView wrapper whose Sql creates a database function instead of a view.
    /// </summary>
    public class VtFnCydaLioCariEtiket : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtView vt = new VtView() { ObjeAd = "FN_CYDALIOCARIETIKET" };

            // Returns 1 if the customer has at least one of the comma-separated tag ids, otherwise
            // 0. An empty (null) list, or one containing anything other than digits, commas and
            // spaces, returns 0 without running a query. For example, '3, 7' matches tag 3 or tag 7.
            vt.Sql = @"CREATE OR REPLACE FUNCTION FN_CYDALIOCARIETIKET
                          (pCARIKARTID NUMBER, pCARIETIKETLER VARCHAR2) 
                           RETURN NUMBER 
                           AS 
 
                           nAdet NUMBER(18);nDonus NUMBER(18); sSql varchar2(500);   
  
                           BEGIN 
                           
                           nAdet:=0;
                           if pCARIETIKETLER IS NULL OR NOT REGEXP_LIKE(pCARIETIKETLER, '^[0-9, ]+$') then RETURN 0; end if;
                           sSql := 'SELECT COUNT(CARIKARTID)   
                                    FROM CYDALIO_CARIKARTETIKET 
                                    WHERE CARIKARTID=' || to_char(pCARIKARTID) || '
                                          AND CARIETIKETID IN(' || pCARIETIKETLER|| ')';
                           Execute Immediate sSql INTO nadet;                           
                           if nAdet IS NULL THEN nAdet:=0; end if;
                           nDonus:=0;
                           if(nAdet>0) then nDonus:=1; end if;
                          
                           RETURN nDonus;
                           END;";

            return vt;
        }
    }
}
