using System.Collections.Generic;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the restore of cancelled payment/collection receipts (CydaLioFaturaOdemeIptalDuzenlemeSV).</summary>
    public class CydaLioFaturaOdemeIptalDuzenlemeType : GalvarexType
    {
        public long FirmaId { get; set; }
        public List<long> FtrOdemeBaslikIdList { get; set; } = new List<long>();
    }
}
