/*
 * Holds one audit entry as plain properties and writes it with LogYaz. LogYaz opens its own
 * connection for the institution code, locks CYDALIO_ISLEMLOG and inserts the entry with its Id
 * computed inside the statement. Most properties simply store their value, but the setters of the
 * audit and link fields also record a column name in _kolonAdi. Callers fill the properties first
 * and then call LogYaz; nothing reaches the table before that call.
 */
using System;
using Galvarex.Common;
using CydaLio.Lib.CLib;
using GalvarexDestek.WS.Vt;
using Oracle.DataAccess.Client;

namespace CydaLio.WS.CIslem
{
        /// <summary>
        /// One audit entry, written to CYDALIO_ISLEMLOG by LogYaz.
        /// </summary>
        public class IslemLog
        {
            private long _id;
            public long Id
            {
                get => _id;
                set => _id = value;
            }

            private long _firmaId;
            public long FirmaId
            {
                get => _firmaId;
                set => _firmaId = value;
            }

            private VtIslemTuru _islemTuru;
            public VtIslemTuru IslemTuru
            {
                get => _islemTuru;
                set => _islemTuru = value;
            }

            private VtIslemTipi _islemTipi;
            public VtIslemTipi IslemTipi
            {
                get => _islemTipi;
                set => _islemTipi = value;
            }


            /// <summary>
            /// IslemJson, FaturaJson, TahsilatOdemeJson and CekDetayJson are sent as Varchar2 and
            /// HareketJsonClob as a Clob. A null in any of them is written as an empty string.
            /// </summary>
            private string _islemJson;
            public string IslemJson
            {
                get => _islemJson;
                set => _islemJson = value;
            }


            private string _faturaJson;
            public string FaturaJson
            {
                get => _faturaJson;
                set => _faturaJson = value;
            }

            
            private string _cekDetayJson;
            public string CekDetayJson
            {
                get => _cekDetayJson;
                set => _cekDetayJson = value;
            }


            private string _tahsilatOdemeJson;
            public string TahsilatOdemeJson
            {
                get => _tahsilatOdemeJson;
                set => _tahsilatOdemeJson = value;
            }

            private string _hareketJsonClob;
            public string HareketJsonClob
            {
                get => _hareketJsonClob;
                set => _hareketJsonClob = value;
            }

            
            /// <summary>
            /// IpAdres is bound with a size of 50.
            /// </summary>
            private string _ipAdres;
            public string IpAdres
            {
                get => _ipAdres;
                set => _ipAdres = value;
            }

            private long _ilkKayitKullaniciId;
            /// <summary>
            /// _kolonAdi starts empty and holds the column name tied to whichever of
            /// IlkKayitKullaniciId, SonKayitKullaniciId, IlkKayitTarihi, SonKayitTarihi or LinkId
            /// was set last. Setting LinkId and then IlkKayitTarihi leaves ILKKAYITTARIHI.
            /// </summary>
            private string _kolonAdi = "";
            public long IlkKayitKullaniciId
            {
                get => _ilkKayitKullaniciId;
                set
                {
                    _ilkKayitKullaniciId = value;
                    _kolonAdi = "ILKKAYITKULLANICIID";
                }
            }
            private long _sonKayitKullaniciId;
            public long SonKayitKullaniciId
            {
                get => _sonKayitKullaniciId;
                set
                {
                    _sonKayitKullaniciId = value;
                    _kolonAdi = "SONKAYITKULLANICIID";
                }
            }
            private DateTime? _ilkKayitTarihi;
            public DateTime? IlkKayitTarihi
            {
                get => _ilkKayitTarihi;
                set
                {
                    _ilkKayitTarihi = value;
                    _kolonAdi = "ILKKAYITTARIHI";
                }
            }

            private DateTime? _sonKayitTarihi;

            public DateTime? SonKayitTarihi
            {
                get => _sonKayitTarihi;
                set
                {
                    _sonKayitTarihi = value;
                    _kolonAdi = "SONKAYITTARIHI";
                }
            }
            private long _linkId;

            public long LinkId
            {
                get => _linkId;
                set
                {
                    _linkId = value;
                    _kolonAdi = "LINKID";
                }
            }

            /// <summary>
            /// Inserts this entry on its own connection for the given institution code, numbered
            /// MAX(ID) + 1 under a lock on the table that lasts until the transaction (the caller's,
            /// or its own) ends, so two writers never take the same number. The connection is closed
            /// whether or not the insert throws.
            /// </summary>
            public void LogYaz(string kurumKod)
            {
                using (System.Transactions.TransactionScope kapsam = new System.Transactions.TransactionScope())
                {
                    // The connection is opened inside the transaction scope and serves both the
                    // lock and the insert below.
                    VtBaglan conn = new VtBaglan();
                    conn.Open(kurumKod);
                    try
                    {
                        using (OracleCommand kilit = new OracleCommand("LOCK TABLE CYDALIO_ISLEMLOG IN EXCLUSIVE MODE", conn.Conn))
                        {
                            kilit.ExecuteNonQuery();
                        }

                        // The Id is computed inside the INSERT as COALESCE(MAX(ID), 0) + 1. An
                        // empty table starts at 1, and a table whose highest Id is 41 gets 42.
                        using (OracleCommand cmd = new OracleCommand(
                                   @"
                            INSERT INTO CYDALIO_ISLEMLOG (
                                ID, 
                                FIRMAID, LINKID, ISLEMTURU, ISLEMTIPI, 
                                ISLEMJSON, FATURAJSON, TAHSILATODEMEJSON, HAREKETJSONCLOB, 
                                IPADRES, ILKKAYITKULLANICIID, SONKAYITKULLANICIID, ILKKAYITTARIHI, CSDETAYJSON
                            )
                            VALUES (
                                (SELECT COALESCE(MAX(ID), 0) + 1 FROM CYDALIO_ISLEMLOG),
                                :FIRMAID, :LINKID, :ISLEMTURU, :ISLEMTIPI, 
                                :iSLEMJSON, :fATURAJSON, :TAHSILATODEMEJSON, :HAREKETJSONCLOB, 
                                :IPADRES, :ILKKAYITKULLANICIID, :SONKAYITKULLANICIID, :ILKKAYITTARIHI, :cSDETAYJSON
                            )", conn.Conn))
                        {
                            // ODP.NET binds parameters by position unless BindByName is set, and
                            // it is not set here. These Add calls must therefore keep the order of
                            // the placeholders; the names and their mixed casing play no part in
                            // matching.
                            cmd.Parameters.Add("FIRMAID", OracleDbType.Int64).Value = _firmaId;
                            cmd.Parameters.Add("LINKID", OracleDbType.Int64).Value = _linkId;
                            // Both enum values are cast to int and bound as Int64.
                            cmd.Parameters.Add("ISLEMTURU", OracleDbType.Int64).Value = (int)_islemTuru;
                            cmd.Parameters.Add("ISLEMTIPI", OracleDbType.Int64).Value = (int)_islemTipi;
                            cmd.Parameters.Add("iSLEMJSON", OracleDbType.Varchar2).Value = _islemJson ?? string.Empty;
                            cmd.Parameters.Add("fATURAJSON", OracleDbType.Varchar2).Value = _faturaJson ?? string.Empty;
                            cmd.Parameters.Add("TAHSILATODEMEJSON", OracleDbType.Varchar2).Value = _tahsilatOdemeJson ?? string.Empty;
                            cmd.Parameters.Add("HAREKETJSONCLOB", OracleDbType.Clob).Value = _hareketJsonClob ?? string.Empty;
                            cmd.Parameters.Add("IPADRES", OracleDbType.Varchar2, 50).Value = IpAdres ?? string.Empty;
                            cmd.Parameters.Add("ILKKAYITKULLANICIID", OracleDbType.Int64).Value = _ilkKayitKullaniciId;
                            cmd.Parameters.Add("SONKAYITKULLANICIID", OracleDbType.Int64).Value = _ilkKayitKullaniciId;
                            // A null first-record date is bound as null, unlike the text fields,
                            // which fall back to empty strings.
                            cmd.Parameters.Add("ILKKAYITTARIHI", OracleDbType.Date).Value = _ilkKayitTarihi;
                            // CekDetayJson is written to the CSDETAYJSON column.
                            cmd.Parameters.Add("cSDETAYJSON", OracleDbType.Varchar2).Value = _cekDetayJson ?? string.Empty;

                            cmd.ExecuteNonQuery();
                        }
                    }
                    finally
                    {
                        conn.Close();
                    }
                    // Complete runs only when the insert succeeded. If anything above throws, the
                    // scope is disposed without it and the insert is rolled back.
                    kapsam.Complete();
                }
            }
        }
}
