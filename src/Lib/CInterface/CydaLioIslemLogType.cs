/*
 * Carries the operation-log viewer's request (firm, optional slip date bounds and user) to the
 * service and the matching log rows back.
 */
using System;
using System.Collections.Generic;
using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the operation-log viewer (CydaLioIslemLogSV).</summary>
    public class CydaLioIslemLogType : GalvarexType
    {
        public long FirmaId { get; set; }
        public DateTime? BslFisTarihi { get; set; }
        public DateTime? BtsFisTarihi { get; set; }
        public long KullaniciId { get; set; }
        public List<CydaLioIslemLogCL> IslemLogCLList { get; set; }
    }
}
