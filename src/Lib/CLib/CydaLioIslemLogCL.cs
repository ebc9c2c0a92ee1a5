using System.Collections.Generic;
using GalvarexDestek.Lib.CLib;
using GalvarexDestek.WS.Vt;

namespace CydaLio.Lib.CLib
{
    /// <summary>One operation-log entry as the log viewer shows it (CYDALIO_ISLEMLOG), its JSON parts read back.</summary>
    public class CydaLioIslemLogCL : GalvarexCL
    {
        public long FirmaId { get; set; }
        public VtIslemTuru IslemTuru { get; set; }
        public VtIslemTipi IslemTipi { get; set; }
        public BaslikBilgisi BaslikBilgisi { get; set; }
        public List<FaturaBilgisi> FaturaBilgisiList { get; set; }
        public List<HareketBilgisi> HareketBilgisiList { get; set; }
        public List<TahsilatOdemeBilgisi> TahsilatOdemeBilgisiList { get; set; }
        public List<CekDetayBilgisi> CekDetayBilgisiList { get; set; }
        public string IpAdres { get; set; }
        public string KullaniciAdi { get; set; }

        /// <summary>The operation kind stored in ISLEMTURU.</summary>
        public static VtIslemTuru GetIslemTuru(int pDeger) => (VtIslemTuru)pDeger;

        /// <summary>The document type stored in ISLEMTIPI.</summary>
        public static VtIslemTipi GetIslemTipi(int pDeger) => (VtIslemTipi)pDeger;
    }
}
