using System.Data;

namespace GalvarexDestek.Lib.CIslem
{
    public class ParaCI
    {
        /// <summary>
        /// The currencies the system keeps amounts in (column CINSI): TL, the base currency, the
        /// currencies of the firm parameters' cash desks, and those the rate fetch skips.
        /// </summary>
        public DataTable ParaCinsi()
        {
            var dt = new DataTable("PARACINSI");
            dt.Columns.Add("CINSI", typeof(string));
            foreach (string cinsi in new[] { "TL", "USD", "EUR", "GBP", "ILS", "BTC", "RUB" })
                dt.Rows.Add(cinsi);
            return dt;
        }
    }
}
