using LinaDestek.Lib.Vt;

namespace CydaLio.WS.CVt
{
    /// <summary>
    /// Describes the mobile menu table; it carries no foreign keys of its own, and
    /// CYDALIO_MOBYETKI references its MENUID.
    /// </summary>
    public class VtCydaLioMobMenu : IVtObje
    {
        public VtObje LinaVtObje()
        {
            VtTable vTable = new VtTable() { ObjeAd = "CYDALIO_MOBMENU" };
            VtKolon kolonMENUID = new VtKolonNumber()
            { ColumnName = "MENUID", Precision = 18, NotNull = true, PK = true };
            // MENUID is set as the table's Id and primary key, which is the column
            // CYDALIO_MOBYETKI points at.
            vTable.Id = kolonMENUID;

            // PARENTID is NOT NULL, so a top-level menu row still needs some parent value stored
            // here.
            vTable.Kolonlar.Add(new VtKolonNumber()
            { ColumnName = "PARENTID", Precision = 18, NotNull = true });

            vTable.Kolonlar.Add(new VtKolonNumber()
            { ColumnName = "MODULID", Precision = 5, NotNull = true });

            vTable.Kolonlar.Add(new VtKolonNumber()
            { ColumnName = "MODULTIPI", Precision = 2, NotNull = true });

            vTable.Kolonlar.Add(new VtKolonNumber()
            { ColumnName = "MENUSIRA", Precision = 5, NotNull = true });

            vTable.Kolonlar.Add(new VtKolonVarChar2()
            { ColumnName = "MENUADI", Size = 100, NotNull = true });

            vTable.Kolonlar.Add(new VtKolonVarChar2()
            { ColumnName = "MENUPAGEADI", Size = 100, NotNull = true });

            vTable.Kolonlar.Add(new VtKolonNumber()
            { ColumnName = "MENUTIPI", Precision = 2, NotNull = true });

            return vTable;
        }
    }
}
