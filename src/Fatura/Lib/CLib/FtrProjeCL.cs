using GalvarexDestek.Lib.CLib;

namespace Fatura.Lib.CLib
{
    /// <summary>A project of the firm's project tree (FTR_PROJE).</summary>
    public class FtrProjeCL : GalvarexCL
    {
        protected override string VtTablo => "FTR_PROJE";
    }
}
