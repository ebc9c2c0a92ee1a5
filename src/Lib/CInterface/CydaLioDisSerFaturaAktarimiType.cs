using System.Collections.Generic;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>
    /// Request and reply of the transfer of staged LDS invoices (CydaLioDisSerFaturaAktarimiSV):
    /// the firm, year and branch they are numbered in, the external user whose default branch and
    /// warehouse they take, and the LDS_FTRFIS ids to transfer.
    /// </summary>
    public class CydaLioDisSerFaturaAktarimiType : GalvarexType
    {
        public long FirmaId { get; set; }
        public int IslemYili { get; set; }
        public long SubeId { get; set; }
        public long KullaniciKodu { get; set; }
        public List<long> LdsFtrFisIdList { get; set; } = new List<long>();
    }
}
