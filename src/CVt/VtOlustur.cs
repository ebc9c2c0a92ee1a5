/*
 * Gathers the listed table and function descriptions into one ordered list and creates them for a
 * given kurumKod. GetVtOlustur walks GetVtHazirla in list order, passes each VtObje to
 * VtIslem.VtObjeOlustur and appends each returned string, then runs the SqlInsert statement from
 * ModulObje.ModObje and appends its result. List order is creation order, so tables referenced by
 * foreign keys sit earlier, as CYDALIO_MOBMENU does before CYDALIO_MOBYETKI.
 */
using System.Collections.Generic;
using LinaDestek.Lib.Vt;
using GalvarexDestek.WS.Vt;

namespace CydaLio.WS.CVt
{
    public class VtOlustur : IVtOlustur
    {
        public List<VtObje> GetVtHazirla
        {
            // Each read builds a fresh list by calling LinaVtObje on new instances, so callers get
            // new VtObje objects every time.
            get
            {
                return new List<VtObje>
                {
                    new VtCydaLioCariOzelKod().LinaVtObje(),
                    new VtCydaLioCariGrup().LinaVtObje(),
                    new VtCydaLioCariEtiket().LinaVtObje(),
                    new VtCydaLioCariKartEtiket().LinaVtObje(),
                    new VtCydaLioCariRootBaslik().LinaVtObje(),
                    new VtCydaLioCariRootDetay().LinaVtObje(),
                    new VtCydaLioCariPlasiyerPirim().LinaVtObje(),
                    new VtCydaLioCariHesapDonemi().LinaVtObje(),

                    new VtCydaLioServisRapor().LinaVtObje(),

                    new VtCydaLioStokOzelKod().LinaVtObje(),
                    new VtCydaLioStokGrup().LinaVtObje(),
                    new VtCydaLioStokEtiket().LinaVtObje(),
                    new VtCydaLioStokKartEtiket().LinaVtObje(),

                    new VtCydaLioFaturaOzelKod().LinaVtObje(),
                    new VtCydaLioFaturaSube().LinaVtObje(),

                    new VtCydaLioProjeOzelKod().LinaVtObje(),

                    new VtCydaLioStokBirim().LinaVtObje(),
                    new VtCydaLioStokDepo().LinaVtObje(),
                    new VtCydaLioStokReyon().LinaVtObje(),

                    new VtCydaLioParametre().LinaVtObje(),
                    new VtCydaLioEntegreParametre().LinaVtObje(),
                    new VtCydaLioHarcamaParametre().LinaVtObje(),
                    new VtCydaLioTicariDovizKur().LinaVtObje(),
                    new VtCydaLioKullaniciYetki().LinaVtObje(),
                    new VtCydaLioSubeBankaYetki().LinaVtObje(),
                    new VtCydaLioSubeKasaYetki().LinaVtObje(),
                    new VtCydaLioSubeDepoYetki().LinaVtObje(),
                    new VtCydaLioFaturaNo().LinaVtObje(),
                    new VtCydaLioFaturaMasrafMerkezi().LinaVtObje(),

                    new VtCydaLioDisServisKullanici().LinaVtObje(),
                    new VtCydaLioDisServisYetki().LinaVtObje(),

                    new VtLdsFtrFis().LinaVtObje(),
                    new VtLdsFtrHareket().LinaVtObje(),
                    new VtCydaLioCariMuhParametre().LinaVtObje(),
                    new VtCydaLioMCekMuhParametre().LinaVtObje(),
                    new VtCydaLioFCekMuhParametre().LinaVtObje(),
                    new VtCydaLioStopajParametre().LinaVtObje(),

                    new VtCydaLioMobMenu().LinaVtObje(),
                    new VtCydaLioMobKullanici().LinaVtObje(),
                    new VtCydaLioMobYetki().LinaVtObje(),

                    new VtCydaLioIslemLog().LinaVtObje(),

                    new VtFnCydaLioCariEtiket().LinaVtObje(),
                    new VtFnCydaLioStokEtiket().LinaVtObje(),
                    new VtFnCydaLioStokOzelKodEtiket().LinaVtObje()
                };
            }
        }
        public string GetVtOlustur(string kurumKod)
        {
            // Starts as null; C# concatenation treats null as empty, so the result is just the
            // joined messages, and an empty list would still yield the SqlInsert result.
            string strGenelSonuc = null;
            // One VtIslem instance serves every object in the loop.
            var cVtIslem = new VtIslem();
            // The getter is read once here, so the list is built a single time per call.
            foreach (var item in GetVtHazirla)
            {
                /// Normal İşlem
                strGenelSonuc += cVtIslem.VtObjeOlustur(item, kurumKod);
            }

            ///Bu Çalıştırılacak En Son
            strGenelSonuc += VtIslem.ExecuteNonQueryWithException(new ModulObje.ModObje().SqlInsert, kurumKod);

            // The text is each creation step's output followed by the insert step's output, with
            // no separator added between them.
            return strGenelSonuc;
        }
    }
}
