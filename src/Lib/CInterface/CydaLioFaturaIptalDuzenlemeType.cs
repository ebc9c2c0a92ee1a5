using System.Collections.Generic;
using Fatura.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the restore of cancelled invoices (J28): the invoices to restore, the last one read back.</summary>
    public class CydaLioFaturaIptalDuzenlemeType : GalvarexType
    {
        public long FirmaId { get; set; }
        public List<long> FtrFisIdList { get; set; }
        public FtrFisCL FtrFisCLib { get; set; }
    }
}
