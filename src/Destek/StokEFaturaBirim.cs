using System.Data;

namespace GalvarexDestek.Lib.CLib
{
    /// <summary>
    /// The fixed list of e-invoice (UBL-TR) unit codes that a stock unit's EFATURAKODU is chosen
    /// from.
    /// </summary>
    public class StokEFaturaBirim
    {
        private static readonly string[,] Birimler =
        {
            { "C62", "Adet" }, { "NIU", "Parça" }, { "KGM", "Kilogram" }, { "GRM", "Gram" },
            { "TNE", "Ton" }, { "LTR", "Litre" }, { "MLT", "Mililitre" }, { "MTR", "Metre" },
            { "CMT", "Santimetre" }, { "KTM", "Kilometre" }, { "MTK", "Metrekare" }, { "MTQ", "Metreküp" },
            { "BX", "Kutu" }, { "PA", "Paket" }, { "SET", "Set" }, { "PR", "Çift" },
            { "DZN", "Düzine" }, { "KWH", "Kilovatsaat" }, { "MIN", "Dakika" }, { "HUR", "Saat" },
            { "DAY", "Gün" }, { "MON", "Ay" }, { "ANN", "Yıl" }
        };

        /// <summary>The unit codes (KODU) with their names (ADI), as the table "STOKEFATURABIRIM".</summary>
        public DataTable StokEFaturaBirimTable()
        {
            var dt = new DataTable("STOKEFATURABIRIM");
            dt.Columns.Add("KODU", typeof(string));
            dt.Columns.Add("ADI", typeof(string));
            for (int i = 0; i < Birimler.GetLength(0); i++)
                dt.Rows.Add(Birimler[i, 0], Birimler[i, 1]);
            return dt;
        }
    }
}
