/*
 * Describes a module's catalogue of forms, codes and buttons, and turns it into SQL. LinaNesneleri
 * carries the values shared by the whole catalogue, and LinaNesneCL carries each entry's own.
 * SqlInsert joins the two into one upsert statement per entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalvarexDestek.Lib.Vt;

namespace LinaDestek.Lib.LinaNesne
{
    public enum NesneTur { Modul = 1, NesneGrubu = 2, Form = 3, Kod = 4, Buton = 5 }

    public enum FormTipi { Tanimsiz = 0, Liste = 1, Tanitim = 2, SabitMiktar = 3, Rapor = 4 }

    /// <summary>One entry of a module's catalogue of forms and their buttons, for authorisation.</summary>
    [Serializable]
    public class LinaNesneCL
    {
        public long Id { get; set; }
        public long ParentId { get; set; }
        public NesneTur TurId { get; set; }
        public string Ad { get; set; }
        public string Aciklama { get; set; }
        public FormTipi TurDetayKod { get; set; }
    }

    /// <summary>A module's catalogue; SqlInsert writes it into the kurum's LINANESNE table.</summary>
    [Serializable]
    public class LinaNesneleri
    {
        /// <summary>
        /// Versiyon, ModulId and SiraNo are written into every entry's row, alongside that entry's
        /// own columns.
        /// </summary>
        public string Versiyon { get; set; }
        public int ModulId { get; set; }
        public int SiraNo { get; set; }
        /// <summary>
        /// This starts as an empty list, so a catalogue with no entries gives an empty script
        /// rather than failing.
        /// </summary>
        public List<LinaNesneCL> Nesneler { get; set; } = new List<LinaNesneCL>();

        /// <summary>One statement per entry; an entry already stored is updated, never repeated.</summary>
        public string SqlInsert
        {
            // The text is rebuilt on each read, so later changes to Nesneler show up in it.
            get
            {
                var sb = new StringBuilder();
                foreach (LinaNesneCL n in Nesneler)
                {
                    // ID is the only conflict key. An entry whose ID is already stored has all its
                    // other columns replaced by this catalogue's values, so repeated runs never
                    // add a second row. Each statement ends in ";\n", and they follow in list
                    // order.
                    sb.Append("INSERT INTO LINANESNE (ID, PARENTID, MODULID, TURID, TURDETAYKOD, AD, ACIKLAMA, VERSIYON, SIRANO) VALUES (" +
                              string.Join(", ", new object[] { n.Id, n.ParentId, ModulId, n.TurId, n.TurDetayKod, n.Ad, n.Aciklama, Versiyon, SiraNo }
                                  .Select(SqlVtIslem.SqlKolonEkle)) +
                              ") ON CONFLICT (ID) DO UPDATE SET PARENTID = EXCLUDED.PARENTID, MODULID = EXCLUDED.MODULID, TURID = EXCLUDED.TURID, " +
                              "TURDETAYKOD = EXCLUDED.TURDETAYKOD, AD = EXCLUDED.AD, ACIKLAMA = EXCLUDED.ACIKLAMA, VERSIYON = EXCLUDED.VERSIYON, SIRANO = EXCLUDED.SIRANO;\n");
                }
                return sb.ToString();
            }
        }
    }
}
