using System.Collections.Generic;
using Cari.Lib.CLib;
using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the sales rep screen (J18): the rep card and its commission tiers.</summary>
    public class CydaLioCariPlasiyerTanitimiType : GalvarexType
    {
        public long FirmaId { get; set; }
        public CariKartCL CariKartCLib { get; set; }
        public List<CydaLioCariPlasiyerPirimCL> CariPlasiyerPirimCList { get; set; }
        public long PlasiyerPirimId { get; set; }
        public long SonPlasiyerKodu { get; set; }
    }
}
