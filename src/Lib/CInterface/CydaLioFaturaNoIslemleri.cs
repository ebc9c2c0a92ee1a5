using System.Collections.Generic;
using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the invoice number ranges of a branch (CydaLioFaturaNoIslemleriSV).</summary>
    public class CydaLioFaturaNoIslemleri : GalvarexType
    {
        public long FirmaId { get; set; }
        public long SubeId { get; set; }
        public List<CydaLioFaturaNoIslemleriCL> FtrNoIslemList { get; set; }
    }
}
