/*
 * Bundles three ids and three lists of selected permission rows into one message, which also
 * carries whatever its base class GalvarexType defines.
 */
using System.Collections.Generic;
using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the branch cash desk, bank and warehouse permission service (CydaLioSubeYetkiSV).</summary>
    public class CydaLioSubeYetkiType : GalvarexType
    {
        public long FirmaId { get; set; }
        public long SubeId { get; set; }
        public long KullaniciId { get; set; }
        /// <summary>
        /// Each list is created empty along with the object, so a caller building a request can add
        /// rows straight away.
        /// </summary>
        public List<CydaLioSubeKasaYetkiCL> SeciliSubeKasaList { get; set; } = new List<CydaLioSubeKasaYetkiCL>();
        public List<CydaLioSubeBankaYetkiCL> SeciliSubeBankaList { get; set; } = new List<CydaLioSubeBankaYetkiCL>();
        public List<CydaLioSubeDepoYetkiCL> SeciliSubeDepoList { get; set; } = new List<CydaLioSubeDepoYetkiCL>();
    }
}
