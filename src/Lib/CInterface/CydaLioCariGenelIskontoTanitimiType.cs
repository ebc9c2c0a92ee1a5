using System.Collections.Generic;
using Cari.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the customer general discount screen (J20).</summary>
    public class CydaLioCariGenelIskontoTanitimiType : GalvarexType
    {
        public List<CariKartCL> CariKartCLibList { get; set; }
        public CariKartCL CariKartCLib { get; set; }
    }
}
