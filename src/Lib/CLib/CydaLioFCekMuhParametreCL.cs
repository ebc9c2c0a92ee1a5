/*
 * Holds one currency's issued-cheque account code for a firm, with each property passing its
 * column name to Al and Ver. It does not override VtTablo.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A firm's issued-cheque account code for one currency (CYDALIO_FCEKMUHPARAMETRE).</summary>
    public class CydaLioFCekMuhParametreCL : GalvarexCL
    {
        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public string ParaCinsi { get => Al<string>("PARACINSI"); set => Ver("PARACINSI", value); }
        public string VerilenCek { get => Al<string>("VERILENCEK"); set => Ver("VERILENCEK", value); }
    }
}
