using System;
using System.Collections.Generic;
using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the exchange-rate service: a firm's rates of one date.</summary>
    public class CydaLioTicariDovizKurType : GalvarexType
    {
        public long FirmaId { get; set; }
        public DateTime? DovizTarihi { get; set; }
        public List<CydaLioTicariDovizKurCL> TicariDovizKurCLibList { get; set; }
        public CydaLioTicariDovizKurCL TicariDovizKurCLib { get; set; }
    }
}
