using System;
using System.Collections.Generic;
using System.Linq;
using GalvarexDestek.Lib.Vt;

namespace GalvarexDestek.Lib.CLib
{
    /// <summary>
    /// Base of every *CL data class. Each column property's setter records its column and value in
    /// the change set (through Ver), so a CL that a client sends back over WCF, whose properties
    /// the deserializer sets, still writes its values. GetUpdate writes the change set to the row
    /// of the class's table with this Id.
    /// </summary>
    public class GalvarexCL
    {
        private Dictionary<string, object> _degisenler, _degerler;
        private string _sonKolon;

        private Dictionary<string, object> Degisenler => _degisenler ?? (_degisenler = new Dictionary<string, object>());

        /// <summary>The table GetUpdate writes to; classes that never call GetUpdate leave it null.</summary>
        protected virtual string VtTablo => null;

        /// <summary>The value of a column property.</summary>
        protected T Al<T>(string kolon) =>
            _degerler != null && _degerler.TryGetValue(kolon, out object deger) && deger != null ? (T)deger : default;

        /// <summary>Sets a column property: keeps the value and records the column as changed to it.</summary>
        protected void Ver<T>(string kolon, T deger)
        {
            (_degerler ?? (_degerler = new Dictionary<string, object>()))[kolon] = deger;
            _sonKolon = kolon;
            Degisenler[kolon] = deger;
        }

        /// <summary>Puts the column whose property was set last in the change set, with this value.</summary>
        public void SetDegisenler(object deger)
        {
            if (_sonKolon != null) Degisenler[_sonKolon] = deger;
            _sonKolon = null;
        }

        /// <summary>Takes the column out of the change set, so that the update leaves it as it is.</summary>
        public void SetDegisenlerKaldir(string kolon) => Degisenler.Remove(kolon);

        /// <summary>Writes the column as empty (NULL) in the update.</summary>
        public void SetDegisenlerBosalt(string kolon) => Degisenler[kolon] = null;

        public string GetUpdate()
        {
            return "UPDATE " + VtTablo + " SET " +
                   string.Join(", ", Degisenler.Select(d => d.Key + " = " + SqlVtIslem.SqlKolonEkle(d.Value))) +
                   " WHERE ID = " + SqlVtIslem.SqlKolonEkle(Id);
        }

        public bool KayitVarmi { get; set; }
        public string SonucAciklama { get; set; } = "";

        public long Id { get => Al<long>("ID"); set => Ver("ID", value); }
        public long IlkKayitKullaniciId { get => Al<long>("ILKKAYITKULLANICIID"); set => Ver("ILKKAYITKULLANICIID", value); }
        public DateTime? IlkKayitTarihi { get => Al<DateTime?>("ILKKAYITTARIHI"); set => Ver("ILKKAYITTARIHI", value); }
        public long SonKayitKullaniciId { get => Al<long>("SONKAYITKULLANICIID"); set => Ver("SONKAYITKULLANICIID", value); }
        public DateTime? SonKayitTarihi { get => Al<DateTime?>("SONKAYITTARIHI"); set => Ver("SONKAYITTARIHI", value); }
        public long LinkId { get => Al<long>("LINKID"); set => Ver("LINKID", value); }
    }
}
