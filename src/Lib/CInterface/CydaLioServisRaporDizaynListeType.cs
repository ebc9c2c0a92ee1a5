using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the report design list (CydaLioServisRaporDizaynListeSV).</summary>
    public class CydaLioServisRaporDizaynListeType : GalvarexType
    {
        public long FirmaId { get; set; }
        public long RaporModulId { get; set; }
        /// <summary>Report ids separated by commas; empty for all.</summary>
        public string RaporIdler { get; set; } = "";
    }
}
