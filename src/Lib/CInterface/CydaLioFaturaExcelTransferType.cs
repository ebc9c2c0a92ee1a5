using System;
using System.Collections.Generic;
using Fatura.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>
    /// Request and reply of the opening-balance invoice import (J30): the invoices the client read
    /// from a spreadsheet, whether to post them to the accounts (CariIslem 1), and the rate date.
    /// </summary>
    public class CydaLioFaturaExcelTransferType : GalvarexType
    {
        public long FirmaId { get; set; }
        public int IslemTuru { get; set; }
        public int CariIslem { get; set; }
        public DateTime? DovizKurTarihi { get; set; }
        public List<FtrFisCL> FtrFisCLibList { get; set; }
        public FtrFisCL FtrFisCLib { get; set; }
    }
}
