/*
 * Reads and writes per-firm parameter rows in six Oracle tables. CYDALIO_ENTEGREPARAMETRE holds
 * one wide row per firm. CYDALIO_HARCAMAPARAMETRE is keyed by firm, StokTuru and
 * HarcamaMaliyetTuru, the CARIMUH, MCEKMUH and FCEKMUH tables are keyed by firm and ParaCinsi, and
 * CYDALIO_STOPAJPARAMETRE holds a list of rows per firm. The OkuId and OkuKey methods run a SELECT
 * through VtIslem.ExecuteReader, copy the first row into a new parameter object and set KayitVarmi
 * to true when a row exists. Methods ending in Kayit replace stored data by deleting the key's
 * rows and inserting fresh ones inside one TransactionScope, and return an empty string on success
 * or an exception message on failure. Methods ending in Iptal run a single DELETE with no
 * transaction, and every statement is built by string concatenation, with the KurumKod value
 * passed to VtIslem as the second argument.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using CydaLio.Lib.CLib;
using GalvarexDestek.WS.Vt;
using GalvarexDestek.Lib.Vt;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Ist;
using Galvarex.Common;
using System.Transactions;
using Oracle.DataAccess.Client;
using System.Data.Common;

namespace CydaLio.WS.CIslem
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of calls. Each method depends only on
    /// its arguments and on the static VtIslem, SqlVtIslem and ObjeDonustur helpers.
    /// </summary>
    public class CydaLioEntegreParametreCI
    {        
        /// <summary>
        /// Prepares a text value for placement between single quotes in the concatenated SQL by
        /// doubling every quote, so O'Brien becomes O''Brien and the literal ends where the code
        /// closes it. A null value stays null, and string concatenation renders it as nothing, so
        /// the statement gets the literal '' in that position. Oracle stores '' as NULL.
        /// </summary>
        private static string SqlMetin(string pDeger)
        {
            return pDeger == null ? null : pDeger.Replace("'", "''");
        }

        /// <summary>
        /// Loads the single CYDALIO_ENTEGREPARAMETRE row for pFirmaId from the database selected by
        /// pKurumKodu. The result is never null: a missing row shows only in KayitVarmi, which is
        /// left unset and not switched to true, and in properties that are never assigned. Any
        /// exception from the query or from a column conversion is not caught here and reaches the
        /// caller unchanged.
        /// </summary>
        public CydaLioEntegreParametreCL OkuId(Int64 pFirmaId, string pKurumKodu)
        {
            // The object is created before the query so that the same instance can be returned
            // whether or not a row is found.
            CydaLioEntegreParametreCL oBilgi = new CydaLioEntegreParametreCL();

            string sqlIslem;
            // The FIRMAID > 0 term means a zero or negative pFirmaId can never match. Such ids are
            // treated exactly like a firm with no row: for example, pFirmaId 0 returns an empty
            // object, not an error. SqlVtIslem.SqlKolonEkle turns the id into the SQL text that
            // follows the equals sign.
            sqlIslem = "SELECT * FROM CYDALIO_ENTEGREPARAMETRE WHERE FIRMAID > 0 AND FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId);

            DataTable dt = null;
          
            // pKurumKodu is passed straight through as VtIslem's second argument, the same role
            // the KurumKod value plays in every other call in this class.
            dt = VtIslem.ExecuteReader(sqlIslem, pKurumKodu);
            // Only row 0 is read. If the table held several rows for one firm, the rest would be
            // ignored, although Kayit's delete-then-insert writes at most one row per call.
            if (dt.Rows.Count > 0)
            {
                // KayitVarmi is set before any column is copied. If a later conversion throws, the
                // exception leaves the method and the half-filled object is never returned.
                oBilgi.KayitVarmi = true;
                // Each assignment expression yields the value just stored, and that value is what
                // SetDegisenler receives, so the property is set and passed in one step. Column
                // names must match the table exactly, because the DataRow string indexer throws
                // ArgumentException for an unknown column.
                oBilgi.SetDegisenler(oBilgi.FirmaId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
                // Text columns go through GalvarexDbString, id columns through GalvarexDbLong and
                // the two date columns through GalvarexDbDate. Each converter has to yield the
                // type of the property it is assigned to, or the line does not compile.
                oBilgi.SetDegisenler(oBilgi.YurtIciMalAlis0 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALALIS0"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalAlis5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALALIS5"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalAlis10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALALIS10"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalAlis16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALALIS16"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalAlis20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALALIS20"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalAlisOzelMatrah = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALALISOZELMATRAH"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiMalAlis0 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIMALALIS0"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiMalAlis5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIMALALIS5"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiMalAlis10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIMALALIS10"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiMalAlis16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIMALALIS16"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiMalAlis20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIMALALIS20"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiMalAlisOzelMatrah = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIMALALISOZELMATRAH"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalSatis0 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALSATIS0"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalSatis5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALSATIS5"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalSatis10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALSATIS10"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalSatis16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALSATIS16"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalSatis20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALSATIS20"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalSatisOzelMatrah = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALSATISOZELMATRAH"]));
                // YURTDISIMALSATIS, like the other YurtDisi...Satis columns, has no rate suffix,
                // unlike its YurtIci counterparts which come in 0, 5, 10, 16, 20 and OzelMatrah
                // variants.
                oBilgi.SetDegisenler(oBilgi.YurtDisiMalSatis = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIMALSATIS"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetAlis0 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETALIS0"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetAlis5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETALIS5"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetAlis10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETALIS10"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetAlis16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETALIS16"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetAlis20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETALIS20"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiHizmetAlis0 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIHIZMETALIS0"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiHizmetAlis5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIHIZMETALIS5"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiHizmetAlis10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIHIZMETALIS10"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiHizmetAlis16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIHIZMETALIS16"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiHizmetAlis20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIHIZMETALIS20"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetSatis0 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETSATIS0"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetSatis5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETSATIS5"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetSatis10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETSATIS10"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetSatis16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETSATIS16"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetSatis20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETSATIS20"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiHizmetSatis = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIHIZMETSATIS"]));
                // The Iade block mirrors the alis and satis blocks above, suffix for suffix. Kayit
                // writes these columns in the same order, so the read side and the write side stay
                // aligned only if both are edited together.
                oBilgi.SetDegisenler(oBilgi.YurtIciMalAlisIade0 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALALISIADE0"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalAlisIade5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALALISIADE5"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalAlisIade10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALALISIADE10"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalAlisIade16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALALISIADE16"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalAlisIade20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALALISIADE20"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalAlisIadeOzelMatrah = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALALISIADEOZELMATRAH"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiMalAlisIade0 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIMALALISIADE0"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiMalAlisIade5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIMALALISIADE5"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiMalAlisIade10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIMALALISIADE10"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiMalAlisIade16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIMALALISIADE16"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiMalAlisIade20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIMALALISIADE20"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiMalAlisIadeOzelMatrah = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIMALALISIADEOZELMATRAH"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalSatisIade0 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALSATISIADE0"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalSatisIade5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALSATISIADE5"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalSatisIade10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALSATISIADE10"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalSatisIade16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALSATISIADE16"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalSatisIade20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALSATISIADE20"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciMalSatisIadeOzelMatrah = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIMALSATISIADEOZELMATRAH"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiMalSatisIade = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIMALSATISIADE"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetAlisIade0 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETALISIADE0"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetAlisIade5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETALISIADE5"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetAlisIade10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETALISIADE10"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetAlisIade16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETALISIADE16"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetAlisIade20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETALISIADE20"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiHizmetAlisIade0 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIHIZMETALISIADE0"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiHizmetAlisIade5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIHIZMETALISIADE5"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiHizmetAlisIade10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIHIZMETALISIADE10"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiHizmetAlisIade16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIHIZMETALISIADE16"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiHizmetAlisIade20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIHIZMETALISIADE20"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetSatisIade0 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETSATISIADE0"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetSatisIade5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETSATISIADE5"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetSatisIade10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETSATISIADE10"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetSatisIade16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETSATISIADE16"]));
                oBilgi.SetDegisenler(oBilgi.YurtIciHizmetSatisIade20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTICIHIZMETSATISIADE20"]));
                oBilgi.SetDegisenler(oBilgi.YurtDisiHizmetSatisIade = ObjeDonustur.GalvarexDbString(dt.Rows[0]["YURTDISIHIZMETSATISIADE"]));

                // The Kdv, Gider, HarcamaTuru and senet groups below follow the same copy pattern.
                // Adding a column means adding it here, in Kayit's column list and in Kayit's
                // value list at the matching position.
                oBilgi.SetDegisenler(oBilgi.AlisKdv5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALISKDV5"]));
                oBilgi.SetDegisenler(oBilgi.AlisKdv10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALISKDV10"]));
                oBilgi.SetDegisenler(oBilgi.AlisKdv16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALISKDV16"]));
                oBilgi.SetDegisenler(oBilgi.AlisKdv20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALISKDV20"]));
                // AlisKdv and SatisKdv carry a Muaf column but no 0 column, while the Iade Kdv
                // groups below have neither. Each group's suffix set matches exactly the columns
                // Kayit writes for it.
                oBilgi.SetDegisenler(oBilgi.AlisKdvMuaf = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALISKDVMUAF"]));

                oBilgi.SetDegisenler(oBilgi.SatisKdv5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["SATISKDV5"]));
                oBilgi.SetDegisenler(oBilgi.SatisKdv10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["SATISKDV10"]));
                oBilgi.SetDegisenler(oBilgi.SatisKdv16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["SATISKDV16"]));
                oBilgi.SetDegisenler(oBilgi.SatisKdv20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["SATISKDV20"]));
                oBilgi.SetDegisenler(oBilgi.SatisKdvMuaf = ObjeDonustur.GalvarexDbString(dt.Rows[0]["SATISKDVMUAF"]));

                oBilgi.SetDegisenler(oBilgi.AlisIadeKdv5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALISIADEKDV5"]));
                oBilgi.SetDegisenler(oBilgi.AlisIadeKdv10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALISIADEKDV10"]));
                oBilgi.SetDegisenler(oBilgi.AlisIadeKdv16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALISIADEKDV16"]));
                oBilgi.SetDegisenler(oBilgi.AlisIadeKdv20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALISIADEKDV20"]));

                oBilgi.SetDegisenler(oBilgi.SatisIadeKdv5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["SATISIADEKDV5"]));
                oBilgi.SetDegisenler(oBilgi.SatisIadeKdv10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["SATISIADEKDV10"]));
                oBilgi.SetDegisenler(oBilgi.SatisIadeKdv16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["SATISIADEKDV16"]));
                oBilgi.SetDegisenler(oBilgi.SatisIadeKdv20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["SATISIADEKDV20"]));

                // The three MuhHesapKodu values are read as text like the rate columns, and Kayit
                // writes them through SqlMetin.
                oBilgi.SetDegisenler(oBilgi.GiderIndirimMuhHesapKodu = ObjeDonustur.GalvarexDbString(dt.Rows[0]["GIDERINDIRIMMUHHESAPKODU"]));
                oBilgi.SetDegisenler(oBilgi.GiderCariMuhHesapKodu = ObjeDonustur.GalvarexDbString(dt.Rows[0]["GIDERCARIMUHHESAPKODU"]));
                oBilgi.SetDegisenler(oBilgi.GiderSorumluKdvMuhHesapKodu = ObjeDonustur.GalvarexDbString(dt.Rows[0]["GIDERSORUMLUKDVMUHHESAPKODU"]));
                oBilgi.SetDegisenler(oBilgi.GiderKdv5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["GIDERKDV5"]));
                oBilgi.SetDegisenler(oBilgi.GiderKdv10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["GIDERKDV10"]));
                oBilgi.SetDegisenler(oBilgi.GiderKdv16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["GIDERKDV16"]));
                oBilgi.SetDegisenler(oBilgi.GiderKdv20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["GIDERKDV20"]));

                oBilgi.SetDegisenler(oBilgi.HarcamaTuruKdv0 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMATURUKDV0"]));
                oBilgi.SetDegisenler(oBilgi.HarcamaTuruKdv5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMATURUKDV5"]));
                oBilgi.SetDegisenler(oBilgi.HarcamaTuruKdv10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMATURUKDV10"]));
                oBilgi.SetDegisenler(oBilgi.HarcamaTuruKdv16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMATURUKDV16"]));
                oBilgi.SetDegisenler(oBilgi.HarcamaTuruKdv20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMATURUKDV20"]));
                oBilgi.SetDegisenler(oBilgi.HarcamaTuruKdvOzelMatrah = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMATURUKDVOZELMATRAH"]));

                oBilgi.SetDegisenler(oBilgi.AlinanSenetPortfoy = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALINANSENETPORTFOY"]));
                oBilgi.SetDegisenler(oBilgi.AlinanSenetBankaTahsil = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALINANSENETBANKATAHSIL"]));
                oBilgi.SetDegisenler(oBilgi.AlinanSenetBankaTeminat = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALINANSENETBANKATEMINAT"]));
                oBilgi.SetDegisenler(oBilgi.AlinanSenetBankaKarsiliksiz = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALINANSENETBANKAKARSILIKSIZ"]));
                oBilgi.SetDegisenler(oBilgi.AlinanSenetBankaKredi = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALINANSENETBANKAKREDI"]));
                oBilgi.SetDegisenler(oBilgi.VerilenSenet = ObjeDonustur.GalvarexDbString(dt.Rows[0]["VERILENSENET"]));
                // The eight KartId columns are read as longs. Kayit writes a non-positive or null
                // id as '', which Oracle stores as NULL, so a cleared id comes back as whatever
                // GalvarexDbLong returns for a DB null.
                oBilgi.SetDegisenler(oBilgi.GlrVergisiCariKartId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["GLRVERGISICARIKARTID"]));
                oBilgi.SetDegisenler(oBilgi.GlrVergisiGiderKartId1 = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["GLRVERGISIGIDERKARTID1"]));
                oBilgi.SetDegisenler(oBilgi.IhtSandigiCariKartId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["IHTSANDIGICARIKARTID"]));
                oBilgi.SetDegisenler(oBilgi.IhtSandigiGiderKartId1 = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["IHTSANDIGIGIDERKARTID1"]));
                oBilgi.SetDegisenler(oBilgi.IhtSandigiGiderKartId2 = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["IHTSANDIGIGIDERKARTID2"]));
                oBilgi.SetDegisenler(oBilgi.SSDCariKartId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SSDCARIKARTID"]));
                oBilgi.SetDegisenler(oBilgi.SSDGiderKartId1 = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SSDGIDERKARTID1"]));
                oBilgi.SetDegisenler(oBilgi.SSDGiderKartId2 = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SSDGIDERKARTID2"]));
                // These user, date and LinkId columns are read here but are not part of Kayit's
                // INSERT, which lists only FIRMAID and the parameter columns. Their stored values
                // therefore do not come from this class.
                oBilgi.SetDegisenler(oBilgi.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
                oBilgi.SetDegisenler(oBilgi.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
                oBilgi.SetDegisenler(oBilgi.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
                oBilgi.SetDegisenler(oBilgi.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
                oBilgi.SetDegisenler(oBilgi.LinkId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
            }
            return oBilgi;
        }

        /// <summary>
        /// Replaces the firm's CYDALIO_ENTEGREPARAMETRE row: it deletes any row for pIslem.FirmaId
        /// and inserts one built from pIslem, both inside one TransactionScope. It returns an empty
        /// string on success and the exception message if either statement fails. When FirmaId is
        /// zero or negative nothing runs and the empty string is also returned. pIslem is changed
        /// in place: each non-positive KartId is set to null.
        /// </summary>
        public string Kayit(CydaLioEntegreParametreCL pIslem, ServisIstek paramIstek)
        {
            // sonuc starts as the KurumKod value so it can be handed to both ExecuteNonQuery calls
            // as their target. It becomes an error message only on failure, and the success path
            // returns a literal empty string instead of sonuc.
            string sonuc = paramIstek.KurumKod;
            // Only the firm id is checked. All the text values are written as they come, including
            // nulls and empty strings.
            if (pIslem.FirmaId > 0)
            {
                // Delete and insert run in the same ambient transaction. Each failure path
                // disposes the scope without calling Complete, which aborts the transaction
                // instead of committing the delete.
                using (TransactionScope tScope = new TransactionScope())
                {
                     
                    // The delete and the insert have separate try blocks, so the message returned
                    // identifies which statement failed only by its text.
                    try
                    {
                        // Delete-then-insert is how this class updates: a second save for the same
                        // firm replaces the row rather than adding one, and a first save simply
                        // deletes nothing before inserting.
                        VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_ENTEGREPARAMETRE WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pIslem.FirmaId), sonuc);
                    }
                    catch (Exception err)
                    {
                        // Disposing the scope without Complete marks it aborted. The error text
                        // then goes back to the caller in place of the empty success string, and
                        // the insert is never tried.
                        tScope.Dispose();
                        sonuc = err.Message;
                        return sonuc;
                    }

                    // All exception types are caught here, as in the delete block, so any failure
                    // of the insert comes back as a message string.
                    try
                    {
                        // Non-positive ids become null so the concatenation below writes them as
                        // ''. A null long? joins a string as nothing, and a null id stays null
                        // because a lifted comparison with null is false. Example: SSDCariKartId 0
                        // becomes null and is written as '', while 57 is written as '57'.
                        if (pIslem.GlrVergisiCariKartId <= 0) pIslem.GlrVergisiCariKartId = null;
                        if (pIslem.GlrVergisiGiderKartId1 <= 0) pIslem.GlrVergisiGiderKartId1 = null;
                        if (pIslem.IhtSandigiCariKartId <= 0) pIslem.IhtSandigiCariKartId = null;
                        if (pIslem.IhtSandigiGiderKartId1 <= 0) pIslem.IhtSandigiGiderKartId1 = null;
                        if (pIslem.IhtSandigiGiderKartId2 <= 0) pIslem.IhtSandigiGiderKartId2 = null;
                        if (pIslem.SSDCariKartId <= 0) pIslem.SSDCariKartId = null;
                        if (pIslem.SSDGiderKartId1 <= 0) pIslem.SSDGiderKartId1 = null;
                        if (pIslem.SSDGiderKartId2 <= 0) pIslem.SSDGiderKartId2 = null;

                        // Columns and values are paired by position. FIRMAID is written unquoted
                        // through ToString, and every later value sits inside single quotes: text
                        // values pass through SqlMetin, and KartId values appear as their decimal
                        // text. A column added to one list without the other shifts every later
                        // value or makes the counts differ, and Oracle rejects the statement. The
                        // \r\n breaks inside the statement are plain whitespace to SQL.
                        VtIslem.ExecuteNonQuery("INSERT INTO CYDALIO_ENTEGREPARAMETRE (FIRMAID,\r\n" +
                                                                         "YURTICIMALALIS0,\r\n" +
                                                                         "YURTICIMALALIS5,\r\n" +
                                                                         "YURTICIMALALIS10,\r\n" +
                                                                         "YURTICIMALALIS16,\r\n" +
                                                                         "YURTICIMALALIS20,\r\n" +
                                                                         "YURTICIMALALISOZELMATRAH,\r\n" +
                                                                         "YURTDISIMALALIS0,\r\n" +
                                                                         "YURTDISIMALALIS5,\r\n" +
                                                                         "YURTDISIMALALIS10,\r\n" +
                                                                         "YURTDISIMALALIS16,\r\n" +
                                                                         "YURTDISIMALALIS20,\r\n" +
                                                                         "YURTDISIMALALISOZELMATRAH,\r\n" +
                                                                         "YURTICIMALSATIS0,\r\n" +
                                                                         "YURTICIMALSATIS5,\r\n" +
                                                                         "YURTICIMALSATIS10,\r\n" +
                                                                         "YURTICIMALSATIS16,\r\n" +
                                                                         "YURTICIMALSATIS20,\r\n" +
                                                                         "YURTICIMALSATISOZELMATRAH,\r\n" +
                                                                         "YURTDISIMALSATIS,\r\n" +
                                                                         "YURTICIHIZMETALIS0,\r\n" +
                                                                         "YURTICIHIZMETALIS5,\r\n" +
                                                                         "YURTICIHIZMETALIS10,\r\n" +
                                                                         "YURTICIHIZMETALIS16,\r\n" +
                                                                         "YURTICIHIZMETALIS20,\r\n" +
                                                                         "YURTDISIHIZMETALIS0,\r\n" +
                                                                         "YURTDISIHIZMETALIS5,\r\n" +
                                                                         "YURTDISIHIZMETALIS10,\r\n" +
                                                                         "YURTDISIHIZMETALIS16,\r\n" +
                                                                         "YURTDISIHIZMETALIS20,\r\n" +
                                                                         "YURTICIHIZMETSATIS0,\r\n" +
                                                                         "YURTICIHIZMETSATIS5,\r\n" +
                                                                         "YURTICIHIZMETSATIS10,\r\n" +
                                                                         "YURTICIHIZMETSATIS16,\r\n" +
                                                                         "YURTICIHIZMETSATIS20,\r\n" +
                                                                         "YURTDISIHIZMETSATIS,\r\n" +
                                                                         "YURTICIMALALISIADE0,\r\n" +
                                                                         "YURTICIMALALISIADE5,\r\n" +
                                                                         "YURTICIMALALISIADE10,\r\n" +
                                                                         "YURTICIMALALISIADE16,\r\n" +
                                                                         "YURTICIMALALISIADE20,\r\n" +
                                                                         "YURTICIMALALISIADEOZELMATRAH,\r\n" +
                                                                         "YURTDISIMALALISIADE0,\r\n" +
                                                                         "YURTDISIMALALISIADE5,\r\n" +
                                                                         "YURTDISIMALALISIADE10,\r\n" +
                                                                         "YURTDISIMALALISIADE16,\r\n" +
                                                                         "YURTDISIMALALISIADE20,\r\n" +
                                                                         "YURTDISIMALALISIADEOZELMATRAH,\r\n" +
                                                                         "YURTICIMALSATISIADE0,\r\n" +
                                                                         "YURTICIMALSATISIADE5,\r\n" +
                                                                         "YURTICIMALSATISIADE10,\r\n" +
                                                                         "YURTICIMALSATISIADE16,\r\n" +
                                                                         "YURTICIMALSATISIADE20,\r\n" +
                                                                         "YURTICIMALSATISIADEOZELMATRAH,\r\n" +
                                                                         "YURTDISIMALSATISIADE,\r\n" +
                                                                         "YURTICIHIZMETALISIADE0,\r\n" +
                                                                         "YURTICIHIZMETALISIADE5,\r\n" +
                                                                         "YURTICIHIZMETALISIADE10,\r\n" +
                                                                         "YURTICIHIZMETALISIADE16,\r\n" +
                                                                         "YURTICIHIZMETALISIADE20,\r\n" +
                                                                         "YURTDISIHIZMETALISIADE0,\r\n" +
                                                                         "YURTDISIHIZMETALISIADE5,\r\n" +
                                                                         "YURTDISIHIZMETALISIADE10,\r\n" +
                                                                         "YURTDISIHIZMETALISIADE16,\r\n" +
                                                                         "YURTDISIHIZMETALISIADE20,\r\n" +
                                                                         "YURTICIHIZMETSATISIADE0,\r\n" +
                                                                         "YURTICIHIZMETSATISIADE5,\r\n" +
                                                                         "YURTICIHIZMETSATISIADE10,\r\n" +
                                                                         "YURTICIHIZMETSATISIADE16,\r\n" +
                                                                         "YURTICIHIZMETSATISIADE20,\r\n" +
                                                                         "YURTDISIHIZMETSATISIADE,\r\n" +
                                                                         "ALISKDV5,\r\n" +
                                                                         "ALISKDV10,\r\n" +
                                                                         "ALISKDV16,\r\n" +
                                                                         "ALISKDV20,\r\n" +
                                                                         "ALISKDVMUAF,\r\n" +
                                                                         "SATISKDV5,\r\n" +
                                                                         "SATISKDV10,\r\n" +
                                                                         "SATISKDV16,\r\n" +
                                                                         "SATISKDV20,\r\n" +
                                                                         "SATISKDVMUAF,\r\n" +
                                                                         "ALISIADEKDV5,\r\n" +
                                                                         "ALISIADEKDV10,\r\n" +
                                                                         "ALISIADEKDV16,\r\n" +
                                                                         "ALISIADEKDV20,\r\n" +
                                                                         "SATISIADEKDV5,\r\n" +
                                                                         "SATISIADEKDV10,\r\n" +
                                                                         "SATISIADEKDV16,\r\n" +
                                                                         "SATISIADEKDV20,\r\n" +
                                                                         "GIDERINDIRIMMUHHESAPKODU,\r\n" +
                                                                         "GIDERCARIMUHHESAPKODU,\r\n" +
                                                                         "GIDERSORUMLUKDVMUHHESAPKODU,\r\n" +
                                                                         "GIDERKDV5,\r\n" +
                                                                         "GIDERKDV10,\r\n" +
                                                                         "GIDERKDV16,\r\n" +
                                                                         "GIDERKDV20,\r\n" +
                                                                         "HARCAMATURUKDV0,\r\n" +
                                                                         "HARCAMATURUKDV5,\r\n" +
                                                                         "HARCAMATURUKDV10,\r\n" +
                                                                         "HARCAMATURUKDV16,\r\n" +
                                                                         "HARCAMATURUKDV20,\r\n" +
                                                                         "HARCAMATURUKDVOZELMATRAH,\r\n" +
                                                                         "ALINANSENETPORTFOY,\r\n" +
                                                                         "ALINANSENETBANKATAHSIL,\r\n" +
                                                                         "ALINANSENETBANKATEMINAT,\r\n" +
                                                                         "ALINANSENETBANKAKARSILIKSIZ,\r\n" +
                                                                         "ALINANSENETBANKAKREDI,\r\n" +
                                                                         "VERILENSENET,\r\n" +
                                                                         "GLRVERGISICARIKARTID,\r\n" +
                                                                         "GLRVERGISIGIDERKARTID1,\r\n" +
                                                                         "IHTSANDIGICARIKARTID,\r\n" +
                                                                         "IHTSANDIGIGIDERKARTID1,\r\n" +
                                                                         "IHTSANDIGIGIDERKARTID2,\r\n" +
                                                                         "SSDCARIKARTID,\r\n" +
                                                                         "SSDGIDERKARTID1,\r\n" +
                                                                         "SSDGIDERKARTID2\r\n" +
                                                                         ")" +
                                                                         "VALUES(" + pIslem.FirmaId.ToString() +
                                                                         ",'" + SqlMetin(pIslem.YurtIciMalAlis0) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalAlis5) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalAlis10) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalAlis16) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalAlis20) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalAlisOzelMatrah) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiMalAlis0) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiMalAlis5) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiMalAlis10) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiMalAlis16) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiMalAlis20) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiMalAlisOzelMatrah) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalSatis0) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalSatis5) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalSatis10) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalSatis16) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalSatis20) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalSatisOzelMatrah) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiMalSatis) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetAlis0) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetAlis5) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetAlis10) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetAlis16) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetAlis20) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiHizmetAlis0) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiHizmetAlis5) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiHizmetAlis10) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiHizmetAlis16) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiHizmetAlis20) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetSatis0) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetSatis5) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetSatis10) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetSatis16) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetSatis20) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiHizmetSatis) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalAlisIade0) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalAlisIade5) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalAlisIade10) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalAlisIade16) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalAlisIade20) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalAlisIadeOzelMatrah) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiMalAlisIade0) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiMalAlisIade5) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiMalAlisIade10) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiMalAlisIade16) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiMalAlisIade20) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiMalAlisIadeOzelMatrah) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalSatisIade0) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalSatisIade5) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalSatisIade10) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalSatisIade16) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalSatisIade20) +
                                                                         "','" + SqlMetin(pIslem.YurtIciMalSatisIadeOzelMatrah) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiMalSatisIade) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetAlisIade0) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetAlisIade5) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetAlisIade10) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetAlisIade16) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetAlisIade20) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiHizmetAlisIade0) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiHizmetAlisIade5) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiHizmetAlisIade10) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiHizmetAlisIade16) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiHizmetAlisIade20) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetSatisIade0) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetSatisIade5) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetSatisIade10) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetSatisIade16) +
                                                                         "','" + SqlMetin(pIslem.YurtIciHizmetSatisIade20) +
                                                                         "','" + SqlMetin(pIslem.YurtDisiHizmetSatisIade) +
                                                                         "','" + SqlMetin(pIslem.AlisKdv5) +
                                                                         "','" + SqlMetin(pIslem.AlisKdv10) +
                                                                         "','" + SqlMetin(pIslem.AlisKdv16) +
                                                                         "','" + SqlMetin(pIslem.AlisKdv20) +
                                                                         "','" + SqlMetin(pIslem.AlisKdvMuaf) +
                                                                         "','" + SqlMetin(pIslem.SatisKdv5) +
                                                                         "','" + SqlMetin(pIslem.SatisKdv10) +
                                                                         "','" + SqlMetin(pIslem.SatisKdv16) +
                                                                         "','" + SqlMetin(pIslem.SatisKdv20) +
                                                                         "','" + SqlMetin(pIslem.SatisKdvMuaf) +
                                                                         "','" + SqlMetin(pIslem.AlisIadeKdv5) +
                                                                         "','" + SqlMetin(pIslem.AlisIadeKdv10) +
                                                                         "','" + SqlMetin(pIslem.AlisIadeKdv16) +
                                                                         "','" + SqlMetin(pIslem.AlisIadeKdv20) +
                                                                         "','" + SqlMetin(pIslem.SatisIadeKdv5) +
                                                                         "','" + SqlMetin(pIslem.SatisIadeKdv10) +
                                                                         "','" + SqlMetin(pIslem.SatisIadeKdv16) +
                                                                         "','" + SqlMetin(pIslem.SatisIadeKdv20) +
                                                                         "','" + SqlMetin(pIslem.GiderIndirimMuhHesapKodu) +
                                                                         "','" + SqlMetin(pIslem.GiderCariMuhHesapKodu) +
                                                                         "','" + SqlMetin(pIslem.GiderSorumluKdvMuhHesapKodu) +
                                                                         "','" + SqlMetin(pIslem.GiderKdv5) +
                                                                         "','" + SqlMetin(pIslem.GiderKdv10) +
                                                                         "','" + SqlMetin(pIslem.GiderKdv16) +
                                                                         "','" + SqlMetin(pIslem.GiderKdv20) +
                                                                         "','" + SqlMetin(pIslem.HarcamaTuruKdv0) +
                                                                         "','" + SqlMetin(pIslem.HarcamaTuruKdv5) +
                                                                         "','" + SqlMetin(pIslem.HarcamaTuruKdv10) +
                                                                         "','" + SqlMetin(pIslem.HarcamaTuruKdv16) +
                                                                         "','" + SqlMetin(pIslem.HarcamaTuruKdv20) +
                                                                         "','" + SqlMetin(pIslem.HarcamaTuruKdvOzelMatrah) +
                                                                         "','" + SqlMetin(pIslem.AlinanSenetPortfoy) +
                                                                         "','" + SqlMetin(pIslem.AlinanSenetBankaTahsil) +
                                                                         "','" + SqlMetin(pIslem.AlinanSenetBankaTeminat) +
                                                                         "','" + SqlMetin(pIslem.AlinanSenetBankaKarsiliksiz) +
                                                                         "','" + SqlMetin(pIslem.AlinanSenetBankaKredi) +
                                                                         "','" + SqlMetin(pIslem.VerilenSenet) +
                                                                         "','" + pIslem.GlrVergisiCariKartId +
                                                                         "','" + pIslem.GlrVergisiGiderKartId1 +
                                                                         "','" + pIslem.IhtSandigiCariKartId +
                                                                         "','" + pIslem.IhtSandigiGiderKartId1 +
                                                                         "','" + pIslem.IhtSandigiGiderKartId2 +
                                                                         "','" + pIslem.SSDCariKartId +
                                                                         "','" + pIslem.SSDGiderKartId1 +
                                                                         "','" + pIslem.SSDGiderKartId2 +
                                                                         "')",sonuc);
                    }
                    catch (Exception err)
                    {
                        // Failure of the insert is handled like failure of the delete: the scope
                        // is aborted, so the delete above is not committed, and the caller gets
                        // the insert's error text.
                        tScope.Dispose();
                        sonuc = err.Message;
                        return sonuc;
                    }
                    // Complete is reached only after both statements succeed. The commit itself
                    // happens when the using block disposes the scope.
                    tScope.Complete();
                }
            }
            // Reached both after a completed save and when FirmaId was not positive, so the return
            // value alone does not show whether a row was written.
            return "";
        }

        /// <summary>
        /// Loads the CYDALIO_HARCAMAPARAMETRE row matching firm, StokTuru and HarcamaMaliyetTuru.
        /// Unlike OkuId there is no FIRMAID &gt; 0 term, so any firm value is queried as given. The
        /// keys arrive as Int64, while StokTuru and HarcamaMaliyetTuru are read back through
        /// GalvarexDbInt.
        /// </summary>
        public CydaLioHarcamaParametreCL HarcamaOkuKey(Int64 pFirmaId, Int64 pStokTuru, Int64 pHarcamaMaliyetTuru, string pKurumKodu)
        {
            // Returned as is when no row matches, with KayitVarmi never set to true.
            CydaLioHarcamaParametreCL oBilgi = new CydaLioHarcamaParametreCL();

            string sqlIslem;
            // All three key terms are joined with AND, so a row is found only when firm, StokTuru
            // and HarcamaMaliyetTuru all match. For example, firm 12, StokTuru 3 and
            // HarcamaMaliyetTuru 2 do not find a row stored under 12, 3, 1.
            sqlIslem = "SELECT *\r\n" +
                            "FROM CYDALIO_HARCAMAPARAMETRE\r\n" +
                            "WHERE FIRMAID = " + SqlVtIslem.SqlKolonEkle(pFirmaId) + "\r\n" +
                                  "AND STOKTURU =" + SqlVtIslem.SqlKolonEkle(pStokTuru) + "\r\n" +
                                  "AND HARCAMAMALIYETTURU =" + SqlVtIslem.SqlKolonEkle(pHarcamaMaliyetTuru);

            DataTable dt = null;

            dt = VtIslem.ExecuteReader(sqlIslem, pKurumKodu);
            // Only the first matching row is copied. HarcamaKayit deletes by the full key before
            // inserting, so saving through it leaves a single row per key.
            if (dt.Rows.Count > 0)
            {
                oBilgi.KayitVarmi = true;
                oBilgi.SetDegisenler(oBilgi.FirmaId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
                oBilgi.SetDegisenler(oBilgi.StokTuru = ObjeDonustur.GalvarexDbInt(dt.Rows[0]["STOKTURU"]));
                oBilgi.SetDegisenler(oBilgi.HarcamaMaliyetTuru = ObjeDonustur.GalvarexDbInt(dt.Rows[0]["HARCAMAMALIYETTURU"]));
                // Six Harcama columns and five HarcamaKdv columns follow, one per suffix.
                // HarcamaKayit writes the same eleven after the three key columns.
                oBilgi.SetDegisenler(oBilgi.Harcama0 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMA0"]));
                oBilgi.SetDegisenler(oBilgi.Harcama5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMA5"]));
                oBilgi.SetDegisenler(oBilgi.Harcama10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMA10"]));
                oBilgi.SetDegisenler(oBilgi.Harcama16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMA16"]));
                oBilgi.SetDegisenler(oBilgi.Harcama20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMA20"]));
                oBilgi.SetDegisenler(oBilgi.HarcamaOzelMatrah = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMAOZELMATRAH"]));
                oBilgi.SetDegisenler(oBilgi.HarcamaKdv0 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMAKDV0"]));
                oBilgi.SetDegisenler(oBilgi.HarcamaKdv5 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMAKDV5"]));
                oBilgi.SetDegisenler(oBilgi.HarcamaKdv10 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMAKDV10"]));
                oBilgi.SetDegisenler(oBilgi.HarcamaKdv16 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMAKDV16"]));
                oBilgi.SetDegisenler(oBilgi.HarcamaKdv20 = ObjeDonustur.GalvarexDbString(dt.Rows[0]["HARCAMAKDV20"]));
                // The user, date and LinkId columns are read back, but HarcamaKayit does not write
                // them.
                oBilgi.SetDegisenler(oBilgi.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
                oBilgi.SetDegisenler(oBilgi.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
                oBilgi.SetDegisenler(oBilgi.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
                oBilgi.SetDegisenler(oBilgi.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
                oBilgi.SetDegisenler(oBilgi.LinkId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
            }
            return oBilgi;
        }

        /// <summary>
        /// Replaces the row for pIslem's firm, StokTuru and HarcamaMaliyetTuru by deleting it and
        /// inserting pIslem's values inside one TransactionScope. It returns an empty string on
        /// success or when FirmaId is not positive, and the Oracle error text when a statement
        /// fails. Only the firm id is checked; StokTuru and HarcamaMaliyetTuru of zero are used as
        /// given, unlike HarcamaIptal, which requires all three to be positive.
        /// </summary>
        public string HarcamaKayit(CydaLioHarcamaParametreCL pIslem, ServisIstek paramIstek)
        {
            // As in Kayit, sonuc carries the KurumKod value into both statements and holds an
            // error message only on the failure paths.
            string sonuc = paramIstek.KurumKod;
            if (pIslem.FirmaId > 0)
            {
                using (TransactionScope tScope = new TransactionScope())
                {

                    try
                    {
                        // The delete uses the full three-part key, so other StokTuru or
                        // HarcamaMaliyetTuru rows of the same firm are left alone.
                        VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_HARCAMAPARAMETRE \r\n" +
                                                 "WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pIslem.FirmaId) + "\r\n" +
                                                       "AND STOKTURU =" + SqlVtIslem.SqlKolonEkle(pIslem.StokTuru) + "\r\n" +
                                                       "AND HARCAMAMALIYETTURU =" + SqlVtIslem.SqlKolonEkle(pIslem.HarcamaMaliyetTuru), sonuc);
                    }
                    catch (OracleException oerr)
                    {
                        // Only OracleException is caught here and after the insert. Any other
                        // exception type leaves through the using block, which disposes the scope
                        // without Complete, so nothing is committed and the caller sees the
                        // exception instead of a message string.
                        tScope.Dispose();
                        sonuc = oerr.Message;
                        return sonuc;
                    }

                    try
                    {
                        // StokTuru and HarcamaMaliyetTuru are written as quoted decimal text. For
                        // example, FirmaId 12, StokTuru 3 and HarcamaMaliyetTuru 2 give
                        // VALUES(12,'3','2',...). The HARCAMA10 line carries a trailing space
                        // before its line break, which SQL ignores.
                        VtIslem.ExecuteNonQuery("INSERT INTO CYDALIO_HARCAMAPARAMETRE(FIRMAID,\r\n" +
                                                                        "STOKTURU,\r\n" +
                                                                        "HARCAMAMALIYETTURU,\r\n" +
                                                                        "HARCAMA0,\r\n" +
                                                                        "HARCAMA5,\r\n" +
                                                                        "HARCAMA10, \r\n" +
                                                                        "HARCAMA16,\r\n" +
                                                                        "HARCAMA20,\r\n" +
                                                                        "HARCAMAOZELMATRAH,\r\n" +
                                                                        "HARCAMAKDV0,\r\n" +
                                                                        "HARCAMAKDV5,\r\n" +
                                                                        "HARCAMAKDV10,\r\n" +
                                                                        "HARCAMAKDV16,\r\n" +
                                                                        "HARCAMAKDV20\r\n" +
                                                                       ")" +
                                                           "VALUES(" + pIslem.FirmaId.ToString() +
                                                           ",'" + pIslem.StokTuru.ToString() +
                                                           "','" + pIslem.HarcamaMaliyetTuru.ToString() +
                                                           "','" + SqlMetin(pIslem.Harcama0) +
                                                           "','" + SqlMetin(pIslem.Harcama5) +
                                                           "','" + SqlMetin(pIslem.Harcama10) +
                                                           "','" + SqlMetin(pIslem.Harcama16) +
                                                           "','" + SqlMetin(pIslem.Harcama20) +
                                                           "','" + SqlMetin(pIslem.HarcamaOzelMatrah) +
                                                           "','" + SqlMetin(pIslem.HarcamaKdv0) +
                                                           "','" + SqlMetin(pIslem.HarcamaKdv5) +
                                                           "','" + SqlMetin(pIslem.HarcamaKdv10) +
                                                           "','" + SqlMetin(pIslem.HarcamaKdv16) +
                                                           "','" + SqlMetin(pIslem.HarcamaKdv20) + "')", sonuc);
                    }
                    catch (OracleException oerr)
                    {
                        // An Oracle failure in the insert aborts the scope, so the delete above is
                        // not committed, and the caller receives the Oracle message.
                        tScope.Dispose();
                        sonuc = oerr.Message;
                        return sonuc;
                    }
                    // The row is committed only when the using block disposes the completed scope.
                    tScope.Complete();
                }
            }
            return "";
        }

        /// <summary>
        /// Deletes the CYDALIO_HARCAMAPARAMETRE row for the given firm, StokTuru and
        /// HarcamaMaliyetTuru in one statement with no TransactionScope. All three keys must be
        /// positive; otherwise nothing runs and the empty string comes back, the same result as a
        /// successful delete. Deleting a key that has no row also returns the empty string, since
        /// the affected row count is not looked at.
        /// </summary>
        public string HarcamaIptal(Int64 pFirmaId, int pStokTuru, int pHarcamaMaliyetTuru, ServisIstek paramIstek)
        {
            // Here sonuc starts empty and the KurumKod value sits in its own variable, so
            // returning sonuc unchanged means success.
            string sonuc = "";            
            string kurumKod = paramIstek.KurumKod;
            // Example: firm 12, StokTuru 3 and HarcamaMaliyetTuru 0 fail this test, so the method
            // returns "" without touching the table.
            if (pFirmaId > 0 && pStokTuru > 0 && pHarcamaMaliyetTuru > 0)
            {
                try
                {
                    VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_HARCAMAPARAMETRE\r\n" +
                                             "WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + "\r\n" +
                                                   "AND STOKTURU =" + SqlVtIslem.SqlKolonEkle(pStokTuru) + "\r\n" +
                                                   "AND HARCAMAMALIYETTURU =" + SqlVtIslem.SqlKolonEkle(pHarcamaMaliyetTuru), kurumKod);
                }
                catch (OracleException err)
                {
                    // Only OracleException becomes a message, prefixed with fixed text and the
                    // class name. Other exception types reach the caller as thrown.
                    sonuc = "İptal edilemiyor(CydaLioEntegreParametreCI)" + err.Message;
                    return sonuc;
                }
            }            
            return sonuc;
        }

        /// <summary>
        /// Replaces the CYDALIO_CARIMUHPARAMETRE row keyed by pIslem's FirmaId and ParaCinsi inside
        /// one TransactionScope. Delete and insert share one try block, so a failure in either
        /// returns that statement's message and ends the scope without Complete. Only FirmaId must
        /// be positive; ParaCinsi is used in both statements without a check.
        /// </summary>
        public string CariMuhParametreKayit(CydaLioCariMuhParametreCL pIslem, ServisIstek paramIstek)
        {
            // The KurumKod value rides in sonuc into both statements, and sonuc is overwritten
            // only when one of them throws.
            string sonuc = paramIstek.KurumKod;                 
            if (pIslem.FirmaId > 0)
            {
                // Both statements run in this scope, so a failed insert leaves the delete
                // uncommitted.
                using (TransactionScope tScope = new TransactionScope())
                {

                    try
                    {
                        // The delete is limited to one ParaCinsi, so rows of the same firm under
                        // other ParaCinsi values stay in place.
                        VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_CARIMUHPARAMETRE \r\n" +
                                                 "WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pIslem.FirmaId) + "\r\n" +
                                                       "AND PARACINSI =" + SqlVtIslem.SqlKolonEkle(pIslem.ParaCinsi), sonuc);


                        // ParaCinsi is written as quoted text through SqlMetin, followed by the
                        // seven text columns in column-list order. For example, firm 5 with
                        // ParaCinsi USD gives VALUES(5,'USD',...).
                        VtIslem.ExecuteNonQuery("INSERT INTO CYDALIO_CARIMUHPARAMETRE(FIRMAID,\r\n" +
                                                                        "PARACINSI,\r\n" +
                                                                        "CARIALIS,\r\n" +
                                                                        "CARISATIS,\r\n" +
                                                                        "CARIAVANS,\r\n" +
                                                                        "ISAVANSMUHHESAPKODU,\r\n" +
                                                                        "MAASAVANSMUHHESAPKODU,\r\n" +
                                                                        "MAASODEMEMUHHESAPKODU,\r\n" +
                                                                        "EKKAZANCMUHHESAPKODU\r\n" +
                                                                       ")" +
                                                           "VALUES(" + pIslem.FirmaId.ToString() +
                                                           ",'" + SqlMetin(pIslem.ParaCinsi) +
                                                           "','" + SqlMetin(pIslem.CariAlis) +
                                                           "','" + SqlMetin(pIslem.CariSatis) +
                                                           "','" + SqlMetin(pIslem.CariAvans) +
                                                           "','" + SqlMetin(pIslem.IsAvansMuhHesapKodu) +
                                                           "','" + SqlMetin(pIslem.MaasAvansMuhHesapKodu) +
                                                           "','" + SqlMetin(pIslem.MaasOdemeMuhHesapKodu) +
                                                           "','" + SqlMetin(pIslem.EkKazancMuhHesapKodu) +
                                                           "')", sonuc);
                    }
                    catch (Exception err)
                    {
                        // Any exception type is caught here, unlike HarcamaKayit, so non-Oracle
                        // failures also come back as a message string.
                        tScope.Dispose();
                        sonuc = err.Message;
                        return sonuc;
                    }
                    tScope.Complete();
                }
            }
            // Same empty result for a completed save and for a non-positive FirmaId.
            return "";
        }

        /// <summary>
        /// Deletes the CYDALIO_CARIMUHPARAMETRE row for one firm and ParaCinsi, with no
        /// transaction. A positive firm id and a non-empty ParaCinsi are both required; otherwise
        /// the empty string comes back and nothing is deleted. With a positive firm id, a null
        /// pParaCinsi throws NullReferenceException at the Length check, which this method does not
        /// catch.
        /// </summary>
        public string CariMuhParametreIptal(Int64 pFirmaId,string pParaCinsi, ServisIstek paramIstek)
        {
            string sonuc = "";
            string kurumKod = paramIstek.KurumKod;
            // The && stops at the firm test, so for firm 0 pParaCinsi is never read, not even when
            // it is null.
            if (pFirmaId > 0 && pParaCinsi.Length > 0)
            {
                try
                {
                    VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_CARIMUHPARAMETRE \r\n" +
                                             "WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + "\r\n" +
                                                   "AND PARACINSI =" + SqlVtIslem.SqlKolonEkle(pParaCinsi), kurumKod);
                }
                catch (OracleException err)
                {
                    // Given Oracle text E, the caller receives "İptal edilemiyor!(Mesaj = E)"
                    // followed by a tag naming the class and method. Success is the empty string,
                    // so any non-empty result marks a failure.
                    sonuc = "İptal edilemiyor!(Mesaj = " + err.Message + ")(CydaLioEntegreParametreCI(CariMuhParametreIptal))";
                    return sonuc;
                }
            }
            return sonuc;
        }

        /// <summary>
        /// Loads the CYDALIO_CARIMUHPARAMETRE row for a firm and ParaCinsi. No argument is checked,
        /// so a non-positive firm or an empty ParaCinsi is queried as given and simply finds
        /// nothing when no such row exists.
        /// </summary>
        public CydaLioCariMuhParametreCL CariMuhParametreOkuKey(Int64 pFirmaId, string pParaCinsi, string pKurumKodu)
        {
            try
            {
                CydaLioCariMuhParametreCL oBilgi = new CydaLioCariMuhParametreCL();

                string sqlIslem;
                // SqlVtIslem.SqlKolonEkle is used for both the number and the text key, so the
                // string key takes whatever SQL form that helper produces.
                sqlIslem = "SELECT *\r\n" +
                                "FROM CYDALIO_CARIMUHPARAMETRE\r\n" +
                                "WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + "\r\n" +
                                      "AND PARACINSI =" + SqlVtIslem.SqlKolonEkle(pParaCinsi);

                DataTable dt = null;

                dt = VtIslem.ExecuteReader(sqlIslem, pKurumKodu);
                // Only the first row is copied, and KayitVarmi true is the only sign that one was
                // found.
                if (dt.Rows.Count > 0)
                {
                    oBilgi.KayitVarmi = true;
                    oBilgi.SetDegisenler(oBilgi.FirmaId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
                    // ParaCinsi is taken from the row rather than from the argument, so the object
                    // carries the stored value.
                    oBilgi.SetDegisenler(oBilgi.ParaCinsi = ObjeDonustur.GalvarexDbString(dt.Rows[0]["PARACINSI"]));
                    oBilgi.SetDegisenler(oBilgi.CariAlis = ObjeDonustur.GalvarexDbString(dt.Rows[0]["CARIALIS"]));
                    oBilgi.SetDegisenler(oBilgi.CariSatis = ObjeDonustur.GalvarexDbString(dt.Rows[0]["CARISATIS"]));
                    oBilgi.SetDegisenler(oBilgi.CariAvans = ObjeDonustur.GalvarexDbString(dt.Rows[0]["CARIAVANS"]));
                    oBilgi.SetDegisenler(oBilgi.IsAvansMuhHesapKodu = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ISAVANSMUHHESAPKODU"]));
                    oBilgi.SetDegisenler(oBilgi.MaasAvansMuhHesapKodu = ObjeDonustur.GalvarexDbString(dt.Rows[0]["MAASAVANSMUHHESAPKODU"]));
                    oBilgi.SetDegisenler(oBilgi.MaasOdemeMuhHesapKodu = ObjeDonustur.GalvarexDbString(dt.Rows[0]["MAASODEMEMUHHESAPKODU"]));
                    oBilgi.SetDegisenler(oBilgi.EkKazancMuhHesapKodu = ObjeDonustur.GalvarexDbString(dt.Rows[0]["EKKAZANCMUHHESAPKODU"]));
                    oBilgi.SetDegisenler(oBilgi.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
                    oBilgi.SetDegisenler(oBilgi.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
                    oBilgi.SetDegisenler(oBilgi.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
                    oBilgi.SetDegisenler(oBilgi.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
                    oBilgi.SetDegisenler(oBilgi.LinkId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
                }                
                return oBilgi;
            }
            catch (Exception err)
            {
                // Every exception, whether from the query, a missing column or a conversion, is
                // rethrown as a plain Exception. Its message is the original text plus a
                // class-and-method tag, and the original exception is not attached as
                // InnerException, so its type and stack trace are lost.
                throw new Exception(err.Message + "(CydaLioEntegreParametreCI(CariMuhParametreOkuKey))");
            }
        }        

        /// <summary>
        /// Replaces the CYDALIO_MCEKMUHPARAMETRE row for pIslem's firm and ParaCinsi, following the
        /// same single-try, delete-then-insert pattern as CariMuhParametreKayit. It returns an
        /// empty string on success or for a non-positive FirmaId, and the exception message
        /// otherwise.
        /// </summary>
        public string MCekMuhParametreKayit(CydaLioMCekMuhParametreCL pIslem, ServisIstek paramIstek)
        {
            string sonuc = paramIstek.KurumKod;
            if (pIslem.FirmaId > 0)
            {
                // A failure in either statement disposes this scope without Complete, so the
                // delete is not committed on its own.
                using (TransactionScope tScope = new TransactionScope())
                {

                    try
                    {
                        // Only the given ParaCinsi of the firm is removed, leaving rows under
                        // other ParaCinsi values in place.
                        VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_MCEKMUHPARAMETRE\r\n" +
                                                 "WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pIslem.FirmaId) + "\r\n" +
                                                       "AND PARACINSI =" + SqlVtIslem.SqlKolonEkle(pIslem.ParaCinsi), sonuc);


                        // After ParaCinsi come the five AlinanCek values, matched by position to
                        // the column list; MCekMuhParametreOkuKey reads the same five back.
                        VtIslem.ExecuteNonQuery("INSERT INTO CYDALIO_MCEKMUHPARAMETRE(FIRMAID,\r\n" +
                                                                        "PARACINSI,\r\n" +
                                                                        "ALINANCEKPORTFOY,\r\n" +
                                                                        "ALINANCEKBANKATAHSIL,\r\n" +
                                                                        "ALINANCEKBANKATEMINAT,\r\n" +
                                                                        "ALINANCEKBANKAKARSILIKSIZ,\r\n" +
                                                                        "ALINANCEKBANKAKREDI\r\n" +
                                                                       ")" +
                                                           "VALUES(" + pIslem.FirmaId.ToString() +
                                                           ",'" + SqlMetin(pIslem.ParaCinsi) +
                                                           "','" + SqlMetin(pIslem.AlinanCekPortfoy) +
                                                           "','" + SqlMetin(pIslem.AlinanCekBankaTahsil) +
                                                           "','" + SqlMetin(pIslem.AlinanCekBankaTeminat) +
                                                           "','" + SqlMetin(pIslem.AlinanCekBankaKarsiliksiz) +
                                                           "','" + SqlMetin(pIslem.AlinanCekBankaKredi) + "')", sonuc);
                    }
                    catch (Exception err)
                    {
                        tScope.Dispose();
                        sonuc = err.Message;
                        return sonuc;
                    }
                    // Both statements succeeded, so the scope is marked complete and commits when
                    // the using block disposes it.
                    tScope.Complete();
                }
            }
            return "";
        }

        /// <summary>
        /// Deletes the CYDALIO_MCEKMUHPARAMETRE row for one firm and ParaCinsi, without a
        /// transaction. It needs a positive firm and a non-empty ParaCinsi, otherwise it returns ""
        /// with nothing done. A null pParaCinsi with a positive firm throws at the Length check and
        /// is not caught; Oracle failures come back as a message tagged with the method name.
        /// </summary>
        public string MCekMuhParametreIptal(Int64 pFirmaId, string pParaCinsi, ServisIstek paramIstek)
        {
            string sonuc = "";
            string kurumKod = paramIstek.KurumKod;
            if (pFirmaId > 0 && pParaCinsi.Length > 0)
            {
                try
                {
                    VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_MCEKMUHPARAMETRE \r\n" +
                                             "WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + "\r\n" +
                                                   "AND PARACINSI =" + SqlVtIslem.SqlKolonEkle(pParaCinsi), kurumKod);
                }
                catch (OracleException oerr)
                {
                    sonuc = "İptal edilemiyor!(Mesaj = " + oerr.Message + ")(CydaLioEntegreParametreCI(MCekMuhParametreIptal))";
                    return sonuc;
                }
            }
            return sonuc;
        }        

        /// <summary>
        /// Loads the CYDALIO_MCEKMUHPARAMETRE row for a firm and ParaCinsi into a new object,
        /// setting KayitVarmi only when a row exists. Failures are rethrown as a plain Exception
        /// with the method tag appended and no inner exception.
        /// </summary>
        public CydaLioMCekMuhParametreCL MCekMuhParametreOkuKey(Int64 pFirmaId, string pParaCinsi, string pKurumKodu)
        {
            try
            {
                CydaLioMCekMuhParametreCL oBilgi = new CydaLioMCekMuhParametreCL();

                string sqlIslem;
                sqlIslem = "SELECT *\r\n" +
                                "FROM CYDALIO_MCEKMUHPARAMETRE \r\n" +
                                "WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + "\r\n" +
                                      "AND PARACINSI =" + SqlVtIslem.SqlKolonEkle(pParaCinsi);

                DataTable dt = null;
                dt = VtIslem.ExecuteReader(sqlIslem, pKurumKodu);
            
                // With no matching row the object is returned with only its construction-time
                // state.
                if (dt.Rows.Count > 0)
                {
                    oBilgi.KayitVarmi = true;
                    oBilgi.SetDegisenler(oBilgi.FirmaId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
                    oBilgi.SetDegisenler(oBilgi.ParaCinsi = ObjeDonustur.GalvarexDbString(dt.Rows[0]["PARACINSI"]));
                    oBilgi.SetDegisenler(oBilgi.AlinanCekPortfoy = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALINANCEKPORTFOY"]));
                    oBilgi.SetDegisenler(oBilgi.AlinanCekBankaTahsil = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALINANCEKBANKATAHSIL"]));
                    oBilgi.SetDegisenler(oBilgi.AlinanCekBankaTeminat = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALINANCEKBANKATEMINAT"]));
                    oBilgi.SetDegisenler(oBilgi.AlinanCekBankaKarsiliksiz = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALINANCEKBANKAKARSILIKSIZ"]));
                    oBilgi.SetDegisenler(oBilgi.AlinanCekBankaKredi = ObjeDonustur.GalvarexDbString(dt.Rows[0]["ALINANCEKBANKAKREDI"]));
                    oBilgi.SetDegisenler(oBilgi.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
                    oBilgi.SetDegisenler(oBilgi.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
                    oBilgi.SetDegisenler(oBilgi.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
                    oBilgi.SetDegisenler(oBilgi.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
                    oBilgi.SetDegisenler(oBilgi.LinkId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
                }

                return oBilgi;
            }
            catch (Exception err)
            {
                // The tag names this method, so the rethrown message identifies its origin even
                // though the original stack trace is gone.
                throw new Exception(err.Message + "(CydaLioEntegreParametreCI(MCekMuhParametreOkuKey))");
            }
        }

        /// <summary>
        /// Replaces the CYDALIO_FCEKMUHPARAMETRE row for pIslem's firm and ParaCinsi inside one
        /// TransactionScope. That table takes only FIRMAID, PARACINSI and VERILENCEK from here. It
        /// returns "" on success or for a non-positive FirmaId, and the exception message from
        /// either statement otherwise.
        /// </summary>
        public string FCekMuhParametreKayit(CydaLioFCekMuhParametreCL pIslem, ServisIstek paramIstek)
        {
            string sonuc = paramIstek.KurumKod;            
            if (pIslem.FirmaId > 0)
            {
                using (TransactionScope tScope = new TransactionScope())
                {

                    try
                    {
                        // The delete key matches the read key in FCekMuhParametreOkuKey, so a save
                        // followed by a read with the same firm and ParaCinsi finds the inserted
                        // row.
                        VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_FCEKMUHPARAMETRE\r\n" +
                                                 "WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pIslem.FirmaId) + "\r\n" +
                                                       "AND PARACINSI =" + SqlVtIslem.SqlKolonEkle(pIslem.ParaCinsi), sonuc);


                        // Example: firm 5, ParaCinsi EUR and VerilenCek X gives
                        // VALUES(5,'EUR','X'). A null VerilenCek is written as ''.
                        VtIslem.ExecuteNonQuery("INSERT INTO CYDALIO_FCEKMUHPARAMETRE(FIRMAID,\r\n" +
                                                                        "PARACINSI,\r\n" +
                                                                        "VERILENCEK\r\n" +
                                                                       ")" +
                                                           "VALUES(" + pIslem.FirmaId.ToString() +
                                                           ",'" + SqlMetin(pIslem.ParaCinsi) +
                                                           "','" + SqlMetin(pIslem.VerilenCek) + "')", sonuc);
                    }
                    catch (Exception err)
                    {
                        tScope.Dispose();
                        sonuc = err.Message;
                        return sonuc;
                    }
                    tScope.Complete();
                }
            }
            return "";
        }

        /// <summary>
        /// Deletes the CYDALIO_FCEKMUHPARAMETRE row for one firm and ParaCinsi, with no
        /// transaction. It requires a positive firm and a non-empty ParaCinsi and otherwise returns
        /// "" without deleting. Only OracleException is turned into a tagged message, and a null
        /// pParaCinsi with a positive firm throws uncaught at the Length check.
        /// </summary>
        public string FCekMuhParametreIptal(Int64 pFirmaId, string pParaCinsi, ServisIstek paramIstek)
        {
            string sonuc = "";
            string kurumKod = paramIstek.KurumKod;            
            if (pFirmaId > 0 && pParaCinsi.Length > 0)
            {
                try
                {
                    VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_FCEKMUHPARAMETRE \r\n" +
                                             "WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + "\r\n" +
                                                   "AND PARACINSI =" + SqlVtIslem.SqlKolonEkle(pParaCinsi), kurumKod);
                }
                catch (OracleException err)
                {
                    sonuc = "İptal edilemiyor!(Mesaj = " + err.Message + ")(CydaLioEntegreParametreCI(FCekMuhParametreIptal))";
                    return sonuc;
                }
            }
            return sonuc;
        }        

        /// <summary>
        /// Loads the CYDALIO_FCEKMUHPARAMETRE row for a firm and ParaCinsi, marking KayitVarmi when
        /// found. Errors are rethrown as a plain Exception whose message ends with this method's
        /// tag.
        /// </summary>
        public CydaLioFCekMuhParametreCL FCekMuhParametreOkuKey(Int64 pFirmaId, string pParaCinsi, string pKurumKodu)
        {
            try
            {
                CydaLioFCekMuhParametreCL oBilgi = new CydaLioFCekMuhParametreCL();

                string sqlIslem;
                sqlIslem = "SELECT *\r\n" +
                                "FROM CYDALIO_FCEKMUHPARAMETRE \r\n" +
                                "WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId) + "\r\n" +
                                      "AND PARACINSI =" + SqlVtIslem.SqlKolonEkle(pParaCinsi);
         
                DataTable dt = null;              

                dt = VtIslem.ExecuteReader(sqlIslem, pKurumKodu);
                // Only row 0 is copied, which matches the one row per firm and ParaCinsi that
                // FCekMuhParametreKayit leaves.
                if (dt.Rows.Count > 0)
                {
                    oBilgi.KayitVarmi = true;
                    oBilgi.SetDegisenler(oBilgi.FirmaId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["FIRMAID"]));
                    oBilgi.SetDegisenler(oBilgi.ParaCinsi = ObjeDonustur.GalvarexDbString(dt.Rows[0]["PARACINSI"]));
                    oBilgi.SetDegisenler(oBilgi.VerilenCek = ObjeDonustur.GalvarexDbString(dt.Rows[0]["VERILENCEK"]));
                    oBilgi.SetDegisenler(oBilgi.IlkKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["ILKKAYITKULLANICIID"]));
                    oBilgi.SetDegisenler(oBilgi.SonKayitKullaniciId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["SONKAYITKULLANICIID"]));
                    oBilgi.SetDegisenler(oBilgi.IlkKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["ILKKAYITTARIHI"]));
                    oBilgi.SetDegisenler(oBilgi.SonKayitTarihi = ObjeDonustur.GalvarexDbDate(dt.Rows[0]["SONKAYITTARIHI"]));
                    oBilgi.SetDegisenler(oBilgi.LinkId = ObjeDonustur.GalvarexDbLong(dt.Rows[0]["LINKID"]));
                }
   
                return oBilgi;
            }
            catch (Exception err)
            {
                throw new Exception(err.Message + "(CydaLioEntegreParametreCI(FCekMuhParametreOkuKey))");
            }
        }

        /// <summary>
        /// Replaces the whole set of CYDALIO_STOPAJPARAMETRE rows for pFirmaId inside one
        /// TransactionScope: it deletes every row of the firm, then inserts one row per list item.
        /// An empty list therefore leaves the firm with no rows once committed. Each row takes its
        /// FIRMAID from the item's own FirmaId, not from pFirmaId. It returns "" on success or for
        /// a non-positive pFirmaId.
        /// </summary>
        public string GiderStopajMuhParametreKayit(Int64 pFirmaId, List<CydaLioGiderStopajParametreCL> pIslem, ServisIstek paramIstek)
        {
            // sonuc carries the KurumKod value into the delete and into every insert of the loop.
            string sonuc = paramIstek.KurumKod;
           
            if (pFirmaId > 0)
            {
                // The delete and all inserts share this scope, so either the whole new list
                // replaces the old rows or, on any failure, nothing is committed.
                using (TransactionScope tScope = new TransactionScope())
                {
                    try
                    {
                        // The delete has no ParaCinsi or StopajOran term, so every existing row of
                        // the firm is removed before the list is written.
                        VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_STOPAJPARAMETRE WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId), sonuc);
                    }
                    catch (Exception err)
                    {
                        tScope.Dispose();
                        sonuc = err.Message;
                        return sonuc;
                    }
                    try
                    {
                        // A null pIslem makes the foreach throw NullReferenceException. The outer
                        // catch turns it into a message after aborting the scope, so the delete is
                        // not committed either.
                        foreach (CydaLioGiderStopajParametreCL oSor in pIslem)
                        {
                            // The first failing insert aborts the scope and returns at once. Later
                            // items are not tried, and rows already inserted in this call are not
                            // committed.
                            try
                            {
                                // StopajOran is written unquoted through ToString, so its text
                                // form goes into the SQL as is, and GiderStopaj is the only quoted
                                // value. Example: an item with FirmaId 7, StopajOran 20 and
                                // GiderStopaj X gives VALUES(7,20,'X').
                                VtIslem.ExecuteNonQuery("INSERT INTO CYDALIO_STOPAJPARAMETRE (FIRMAID,\r\n" +
                                                                                "STOPAJORAN,\r\n" +
                                                                                "GIDERSTOPAJ\r\n" +
                                                                               ")" + 
                                                               "VALUES(" + oSor.FirmaId.ToString() +
                                                               "," + oSor.StopajOran.ToString() +
                                                               ",'" + SqlMetin(oSor.GiderStopaj) + "')", sonuc);
                            }
                            catch (Exception err)
                            {
                                tScope.Dispose();
                                sonuc = err.Message;
                                return sonuc;
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // Reached for errors raised outside the per-item handler, such as
                        // enumerating a null list.
                        tScope.Dispose();
                        sonuc = err.Message;
                        return sonuc;
                    }
                    // Completes only after the delete and every insert succeeded. The commit
                    // happens when the using block disposes the scope.
                    tScope.Complete();
                }
            }
            return "";
        }
        /// <summary>
        /// Deletes every CYDALIO_STOPAJPARAMETRE row of the firm in one statement, without a
        /// transaction. pParaCinsi must be non-empty for the delete to run but is not part of the
        /// WHERE clause: firm 7 with pParaCinsi A or B removes the same rows. A null pParaCinsi
        /// with a positive firm throws at the Length check, and that exception is not caught.
        /// </summary>
        public string GiderStopajMuhParametreIptal(Int64 pFirmaId, string pParaCinsi, ServisIstek paramIstek)
        {
            string sonuc = "";
            string kurumKod = paramIstek.KurumKod;
           
            if (pFirmaId > 0 && pParaCinsi.Length > 0)
            {
                try
                {
                    // The condition is the firm id alone, the same rows
                    // GiderStopajMuhParametreKayit clears before writing its list.
                    VtIslem.ExecuteNonQuery("DELETE FROM CYDALIO_STOPAJPARAMETRE \r\n" +
                                             "WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId), kurumKod);
                }
                catch (OracleException err)
                {
                    // Only Oracle failures become this tagged message; any other exception type
                    // propagates.
                    sonuc = "İptal edilemiyor! (Mesaj = " + err.Message + ")(CydaLioEntegreParametreCI(GiderStopajMuhParametreIptal))";
                    return sonuc;
                }
            }
            return sonuc;
        }

        /// <summary>
        /// Returns the firm's stopaj rows as a raw DataTable with FIRMAID, STOPAJORAN and
        /// GIDERSTOPAJ columns, not mapped to objects. pFirmaId is not checked, so any value is
        /// queried as given, and there is no try block, so query errors reach the caller unchanged.
        /// </summary>
        public DataTable GiderStopajOranTable(Int64 pFirmaId, string pKurumKodu)
        {
            DataTable dt = VtIslem.ExecuteReader("SELECT FIRMAID,STOPAJORAN,GIDERSTOPAJ\r\n" +
                                                 "FROM CYDALIO_STOPAJPARAMETRE \r\n" +
                                                 "WHERE FIRMAID =" + SqlVtIslem.SqlKolonEkle(pFirmaId), pKurumKodu);
            // The table is named because a DataTable without a TableName cannot be XML-serialized,
            // as happens when it is returned from a service. The name also lets it be found by
            // that name once added to a DataSet.
            dt.TableName = "GIDERSTOPAJORAN";
            return dt;
        }
    }
}
