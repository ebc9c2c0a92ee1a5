/*
 * Supplies the PL/SQL source of the database function FN_CYDALIOSTOKOZELKODETIKET inside a VtView
 * whose Sql holds the full CREATE OR REPLACE statement. The function returns 1 when the given
 * STOK_KART row has a value from a comma-separated ID list in one of its OZELKOD columns, and 0
 * otherwise.
 */
using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    public class VtFnCydaLioStokOzelKodEtiket : IVtObje
    {
        public VtObje LinaVtObje()
        {
              VtView VtView = new VtView();
              VtView.ObjeAd ="FN_CYDALIOSTOKOZELKODETIKET";
              // Type ids 1 to 6 pick OZELKOD1ID to OZELKOD6ID. The list is pasted into dynamic SQL
              // text, so REGEXP_LIKE first checks that it holds only digits, spaces and commas. A
              // NULL list or any other character returns 0 before a query runs. For example, type
              // 2 with the list '5, 7' runs SELECT COUNT(ID) FROM STOK_KART WHERE ID = the card id
              // AND OZELKOD2ID IN(5, 7), and a count above 0 returns 1.
              VtView.Sql = @"CREATE OR REPLACE FUNCTION FN_CYDALIOSTOKOZELKODETIKET
                          (pSTOKKARTID NUMBER,pSTOKOZELKODTURID NUMBER ,pSTOKOZEZLKODETIKETLER VARCHAR2) 
                           RETURN NUMBER
                           AS 

                           nAdet NUMBER(18);nDonus NUMBER(18); sSql varchar2(500);   
                           nOzelKod varchar2(15);
                           BEGIN 
                           
                              if pSTOKOZELKODTURID = 1 THEN nOzelKod := 'OZELKOD1ID'; end if;
                              if pSTOKOZELKODTURID = 2 THEN nOzelKod := 'OZELKOD2ID'; end if;
                              if pSTOKOZELKODTURID = 3 THEN nOzelKod := 'OZELKOD3ID'; end if;
                              if pSTOKOZELKODTURID = 4 THEN nOzelKod := 'OZELKOD4ID'; end if;
                              if pSTOKOZELKODTURID = 5 THEN nOzelKod := 'OZELKOD5ID'; end if;
                              if pSTOKOZELKODTURID = 6 THEN nOzelKod := 'OZELKOD6ID'; end if;
                              if pSTOKOZEZLKODETIKETLER IS NULL OR NOT REGEXP_LIKE(pSTOKOZEZLKODETIKETLER, '^[0-9 ,]+$') THEN RETURN 0; end if;
                              
                           nAdet:=0;
                           sSql := 'SELECT COUNT(ID)   
                                    FROM STOK_KART 
                                    WHERE ID =' || to_char(pSTOKKARTID) || '
                                          AND ' ||nOzelKod|| ' IN(' || pSTOKOZEZLKODETIKETLER|| ')';
                           Execute Immediate sSql INTO nadet;                           
                           if nAdet IS NULL THEN nAdet:=0; end if;
                           nDonus:=0;
                           if(nAdet>0) then nDonus:=1; end if;
                          
                           RETURN nDonus;
                           END;";
              return VtView;

            }
    }
}
