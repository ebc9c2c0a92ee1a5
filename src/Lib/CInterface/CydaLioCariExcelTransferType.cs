using System.Collections.Generic;
using Cari.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the customer import (J21): the cards the client read from a spreadsheet.</summary>
    public class CydaLioCariExcelTransferType : GalvarexType
    {
        public long FirmaId { get; set; }
        public bool EskiKayitSil { get; set; }
        public List<CariKartCL> CariKartCLibList { get; set; }
        public CariKartCL CariKartCLib { get; set; }
    }
}
