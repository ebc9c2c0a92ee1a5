using System.Collections.Generic;
using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the external-service user screen (CydaLioDisSerKullaniciTanitimiSV); DisSerKullaniciYetkiCLib is the user's list of services.</summary>
    public class CydaLioDisKullaniciTanitimiType : GalvarexType
    {
        public long FirmaId { get; set; }
        public long KullaniciId { get; set; }
        public long Id { get; set; }
        public CydaLioDisSerKullaniciCL DisKullaniciCLib { get; set; }
        public List<CydaLioDisSerKullaniciYetkiCL> DisSerKullaniciYetkiCLib { get; set; }
        public long SonKodu { get; set; }
    }
}
