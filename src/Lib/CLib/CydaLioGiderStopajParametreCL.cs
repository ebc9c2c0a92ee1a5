using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A firm's expense withholding account code for one withholding rate (CYDALIO_STOPAJPARAMETRE).</summary>
    public class CydaLioGiderStopajParametreCL : GalvarexCL
    {
        public long FirmaId { get; set; }
        public decimal StopajOran { get; set; }
        public string GiderStopaj { get; set; }
    }
}
