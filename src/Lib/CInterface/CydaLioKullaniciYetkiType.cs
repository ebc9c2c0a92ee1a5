using System.Collections.Generic;
using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the user branch permission service (CydaLioKullaniciYetkiSV).</summary>
    public class CydaLioKullaniciYetkiType : GalvarexType
    {
        public long FirmaId { get; set; }
        public long KullaniciId { get; set; }
        public List<CydaLioKullaniciYetkiCL> SeciliSubeList { get; set; } = new List<CydaLioKullaniciYetkiCL>();
    }
}
