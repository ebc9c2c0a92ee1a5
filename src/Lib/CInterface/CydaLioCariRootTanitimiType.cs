using System.Collections.Generic;
using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the customer visit route screen (J19): the route header and its stops.</summary>
    public class CydaLioCariRootTanitimiType : GalvarexType
    {
        public long FirmaId { get; set; }
        public CydaLioCariRootBaslikCL CariKartRootBaslikCLib { get; set; }
        public CydaLioCariRootDetayCL CariKartRootDetayCLib { get; set; }
        public List<CydaLioCariRootDetayCL> CariKartRootDetayListCLib { get; set; }
        public long SonCariKodu { get; set; }
    }
}
