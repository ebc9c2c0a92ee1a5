/*
 * Serves one firm's integration-parameter settings as request and reply calls. These cover the
 * expense-card lookup table, the general parameter record with its expense withholding rates, and
 * keyed records for spending, current-account and two kinds of cheque accounting parameters. Every
 * method builds a new CydaLioEntegreParametreType as the reply and first runs
 * ServisIstekIslemCI.IstekKontrol on the request's ServisKontrol. It then passes the request
 * fields to a newly created CydaLioEntegreParametreCI, or FtrGiderKartCI, and copies the result
 * into the reply. Reads pass only KurumKod from ServisKontrol, while saves and cancels pass the
 * whole ServisKontrol.
 */
using Galvarex.Common;
using GalvarexDestek.WS.CIslem;
using GalvarexDestek.WS.Vt;
using CydaLio.Lib.CInterface;
using CydaLio.WS.CIslem;

namespace CydaLio.WS.CydaLioServis
{
    /// <summary>
    /// The class has no fields, so calls share no state and can arrive in any order. No method here
    /// changes the request object pType.
    /// </summary>
    public class CydaLioEntegreParametreSV : ICydaLioEntegreParametreSV
    {
        /// <summary>
        /// Returns the firm's expense-card table as a lookup set, renamed FTRGIDERKART so the
        /// caller can find it in Data by name rather than by position. The literal 1 is passed to
        /// GiderTable unchanged.
        /// </summary>
        public CydaLioEntegreParametreType SabitYukleme(CydaLioEntegreParametreType pType)
        {
            CydaLioEntegreParametreType dokumBilgi = new CydaLioEntegreParametreType();
            // This check runs ahead of any read or write, as it does in every method of this
            // class. Moving a database call above it would let that call run before the request is
            // checked.
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            System.Data.DataTable GiderTable = new Fatura.WS.CIslem.FtrGiderKartCI().GiderTable(pType.FirmaId, 1, pType.ServisKontrol.KurumKod);
            GiderTable.TableName = "FTRGIDERKART";
            dokumBilgi.Data.Tables.Add(GiderTable);
            return dokumBilgi;
        }

        /// <summary>
        /// Fills two parts of the reply for the same firm and institution. The parameter record
        /// goes into TicariEntegreParametreCLib, and the expense withholding-rate table is added to
        /// Data without being renamed here. Kayit takes back both TicariEntegreParametreCLib and
        /// GiderStopajCList.
        /// </summary>
        public CydaLioEntegreParametreType OkuId(CydaLioEntegreParametreType pType)
        {
            CydaLioEntegreParametreType dokumBilgi = new CydaLioEntegreParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            dokumBilgi.TicariEntegreParametreCLib = new CydaLioEntegreParametreCI().OkuId(pType.FirmaId, pType.ServisKontrol.KurumKod);
            System.Data.DataTable Data = new CydaLioEntegreParametreCI().GiderStopajOranTable(pType.FirmaId, pType.ServisKontrol.KurumKod);
            dokumBilgi.Data.Tables.Add(Data);
            return dokumBilgi;
        }

        /// <summary>
        /// Saves in two steps: the parameter record first, then the expense withholding accounting
        /// settings. Each step returns a message string, and a non-empty message counts as a stop.
        /// If the first save reports a message, the second step never runs.
        /// </summary>
        public CydaLioEntegreParametreType Kayit(CydaLioEntegreParametreType pType)
        {
            CydaLioEntegreParametreType DokumBilgi = new CydaLioEntegreParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string SonucMesaj = "";
            SonucMesaj = new CydaLioEntegreParametreCI().Kayit(pType.TicariEntegreParametreCLib,pType.ServisKontrol);
            if (SonucMesaj.Length > 0)
            {
                // The service name is appended, so a message "X" comes back as
                // "X-CydaLioEntegreParametreSV", with IslemSonuc set to true alongside it.
                DokumBilgi.IslemSonucAciklama = SonucMesaj + "-CydaLioEntegreParametreSV";
                DokumBilgi.IslemSonuc = true;
                return DokumBilgi;
            }
            // The firm id for this step comes from TicariEntegreParametreCLib, not from
            // pType.FirmaId. The withholding settings therefore follow the record just saved, even
            // if the two ids differ.
            SonucMesaj = new CydaLioEntegreParametreCI().GiderStopajMuhParametreKayit(pType.TicariEntegreParametreCLib.FirmaId,
                                                                                        pType.GiderStopajCList,
                                                                                        pType.ServisKontrol);
            if (SonucMesaj.Length > 0)
            {
                DokumBilgi.IslemSonucAciklama = SonucMesaj + "-CydaLioEntegreParametreSV";
                DokumBilgi.IslemSonuc = true;
                return DokumBilgi;
            }
            // Reached only when both steps returned empty messages. IslemSonuc and
            // IslemSonucAciklama keep whatever the new reply object starts with.
            return DokumBilgi;
        }

        /// <summary>
        /// Reads one spending parameter record keyed by firm, stock type and cost type;
        /// HarcamaIptal uses the same three values.
        /// </summary>
        public CydaLioEntegreParametreType HarcamaOkuKey(CydaLioEntegreParametreType pType)
        {
            CydaLioEntegreParametreType dokumBilgi = new CydaLioEntegreParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            dokumBilgi.CydaLioHarcamaParametreCLib = new CydaLioEntegreParametreCI().HarcamaOkuKey(pType.FirmaId,
                                                                                                       pType.StokTuru,
                                                                                                       pType.HarcamaMaliyetTuru,
                                                                                                       pType.ServisKontrol.KurumKod);
            return dokumBilgi;
        }

        /// <summary>
        /// A single-step save. A non-empty message comes back with the service-name suffix and
        /// IslemSonuc set to true; otherwise the reply is returned untouched.
        /// </summary>
        public CydaLioEntegreParametreType HarcamaKayit(CydaLioEntegreParametreType pType)
        {
            CydaLioEntegreParametreType DokumBilgi = new CydaLioEntegreParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string SonucMesaj = "";
            SonucMesaj = new CydaLioEntegreParametreCI().HarcamaKayit(pType.CydaLioHarcamaParametreCLib, pType.ServisKontrol);
            if (SonucMesaj.Length > 0)
            {
                DokumBilgi.IslemSonucAciklama = SonucMesaj + "-CydaLioEntegreParametreSV";
                DokumBilgi.IslemSonuc = true;
                return DokumBilgi;
            }
            return DokumBilgi;
        }

        /// <summary>
        /// Unlike the save methods, the cancel text goes into IslemSonucAciklama as is, with no
        /// suffix and no change to IslemSonuc. The caller must read the text to judge the outcome,
        /// and the later cancels follow the same pattern.
        /// </summary>
        public CydaLioEntegreParametreType HarcamaIptal(CydaLioEntegreParametreType pType)
        {
            CydaLioEntegreParametreType dokumBilgi = new CydaLioEntegreParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            dokumBilgi.IslemSonucAciklama = new CydaLioEntegreParametreCI().HarcamaIptal(pType.FirmaId, 
                                                                                           pType.StokTuru,
                                                                                           pType.HarcamaMaliyetTuru,
                                                                                           pType.ServisKontrol);
            return dokumBilgi;
        }

        /// <summary>
        /// Current-account accounting parameters are keyed by firm and ParaCinsi, and the read,
        /// save and cancel below all use that pair.
        /// </summary>
        public CydaLioEntegreParametreType CariMuhParametreOkuKey(CydaLioEntegreParametreType pType)
        {
            CydaLioEntegreParametreType dokumBilgi = new CydaLioEntegreParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            dokumBilgi.CydaLioCariMuhParametreCLib = new CydaLioEntegreParametreCI().CariMuhParametreOkuKey(pType.FirmaId,
                                                                                                            pType.ParaCinsi,
                                                                                                            pType.ServisKontrol.KurumKod);
            return dokumBilgi;
        }

        /// <summary>
        /// Uses the same save-and-report steps as HarcamaKayit, applied to
        /// CydaLioCariMuhParametreCLib.
        /// </summary>
        public CydaLioEntegreParametreType CariMuhParametreKayit(CydaLioEntegreParametreType pType)
        {
            CydaLioEntegreParametreType DokumBilgi = new CydaLioEntegreParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string SonucMesaj = "";
            SonucMesaj = new CydaLioEntegreParametreCI().CariMuhParametreKayit(pType.CydaLioCariMuhParametreCLib, pType.ServisKontrol);
            if (SonucMesaj.Length > 0)
            {
                DokumBilgi.IslemSonucAciklama = SonucMesaj + "-CydaLioEntegreParametreSV";
                DokumBilgi.IslemSonuc = true;
                return DokumBilgi;
            }
            return DokumBilgi;
        }

        /// <summary>
        /// The cancel for the firm and ParaCinsi pair returns its raw text, with IslemSonuc left
        /// unset.
        /// </summary>
        public CydaLioEntegreParametreType CariMuhParametreIptal(CydaLioEntegreParametreType pType)
        {
            CydaLioEntegreParametreType dokumBilgi = new CydaLioEntegreParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            dokumBilgi.IslemSonucAciklama = new CydaLioEntegreParametreCI().CariMuhParametreIptal(pType.FirmaId,
                                                                                                    pType.ParaCinsi,
                                                                                                    pType.ServisKontrol);
            return dokumBilgi;
        }

        /// <summary>
        /// The MCek methods repeat the current-account trio for CydaLioMCekMuhParametreCLib, still
        /// keyed by firm and ParaCinsi.
        /// </summary>
        public CydaLioEntegreParametreType MCekMuhParametreOkuKey(CydaLioEntegreParametreType pType)
        {
            CydaLioEntegreParametreType dokumBilgi = new CydaLioEntegreParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            dokumBilgi.CydaLioMCekMuhParametreCLib = new CydaLioEntegreParametreCI().MCekMuhParametreOkuKey(pType.FirmaId,
                                                                                                                pType.ParaCinsi,
                                                                                                                pType.ServisKontrol.KurumKod);
            return dokumBilgi;
        }

        /// <summary>
        /// A non-empty result comes back with the service-name suffix and is flagged through
        /// IslemSonuc.
        /// </summary>
        public CydaLioEntegreParametreType MCekMuhParametreKayit(CydaLioEntegreParametreType pType)
        {
            CydaLioEntegreParametreType DokumBilgi = new CydaLioEntegreParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string SonucMesaj = "";
            SonucMesaj = new CydaLioEntegreParametreCI().MCekMuhParametreKayit(pType.CydaLioMCekMuhParametreCLib, pType.ServisKontrol);
            if (SonucMesaj.Length > 0)
            {
                DokumBilgi.IslemSonucAciklama = SonucMesaj + "-CydaLioEntegreParametreSV";
                DokumBilgi.IslemSonuc = true;
                return DokumBilgi;
            }
            return DokumBilgi;
        }

        /// <summary>
        /// The cancel text is passed through unchanged, as in the other cancels.
        /// </summary>
        public CydaLioEntegreParametreType MCekMuhParametreIptal(CydaLioEntegreParametreType pType)
        {
            CydaLioEntegreParametreType dokumBilgi = new CydaLioEntegreParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            dokumBilgi.IslemSonucAciklama = new CydaLioEntegreParametreCI().MCekMuhParametreIptal(pType.FirmaId,
                                                                                                    pType.ParaCinsi,
                                                                                                    pType.ServisKontrol);
            return dokumBilgi;
        }

        /// <summary>
        /// The FCek trio mirrors the MCek one but works on CydaLioFCekMuhParametreCLib.
        /// </summary>
        public CydaLioEntegreParametreType FCekMuhParametreOkuKey(CydaLioEntegreParametreType pType)
        {
            CydaLioEntegreParametreType dokumBilgi = new CydaLioEntegreParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            dokumBilgi.CydaLioFCekMuhParametreCLib = new CydaLioEntegreParametreCI().FCekMuhParametreOkuKey(pType.FirmaId,
                                                                                                                pType.ParaCinsi,
                                                                                                                pType.ServisKontrol.KurumKod);
            return dokumBilgi;
        }

        /// <summary>
        /// Reports its result with the same suffix and flag as the other Kayit methods.
        /// </summary>
        public CydaLioEntegreParametreType FCekMuhParametreKayit(CydaLioEntegreParametreType pType)
        {
            CydaLioEntegreParametreType DokumBilgi = new CydaLioEntegreParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            string SonucMesaj = "";
            SonucMesaj = new CydaLioEntegreParametreCI().FCekMuhParametreKayit(pType.CydaLioFCekMuhParametreCLib, pType.ServisKontrol);
            if (SonucMesaj.Length > 0)
            {
                DokumBilgi.IslemSonucAciklama = SonucMesaj + "-CydaLioEntegreParametreSV";
                DokumBilgi.IslemSonuc = true;
                return DokumBilgi;
            }
            return DokumBilgi;
        }

        /// <summary>
        /// The cancel returns the raw result text and leaves IslemSonuc unchanged.
        /// </summary>
        public CydaLioEntegreParametreType FCekMuhParametreIptal(CydaLioEntegreParametreType pType)
        {
            CydaLioEntegreParametreType dokumBilgi = new CydaLioEntegreParametreType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            dokumBilgi.IslemSonucAciklama = new CydaLioEntegreParametreCI().FCekMuhParametreIptal(pType.FirmaId,
                                                                                                    pType.ParaCinsi,
                                                                                                    pType.ServisKontrol);
            return dokumBilgi;
        }
    }
}
