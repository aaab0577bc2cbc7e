/*
 * Writes the geometry objects held in Database to a SOSI text file that the user picks in a save
 * dialog. The file gets a header, the objects, and a closing ".SLUTT" line. Either all objects or
 * a given list of indexes is written. The dialog and the writing run on a separate STA thread, and
 * the caller blocks on Join until that thread ends. First the extent is accumulated into the
 * min/max fields, then the header uses it, then each object writes its properties, references and
 * coordinates. The extent fields are set only at construction, so a second save with the same
 * instance starts from the first save's extent.
 */
using System.Windows.Forms;
using System.IO;
using System.Text;
using System;
using System.Threading;
using System.Globalization;

namespace SOSI_Redigering
{
    class SOSIEksport
    {
        /// <summary>
        /// A copy of the current culture with "." as decimal separator, so the version and unit in
        /// the header use a dot in any locale.
        /// </summary>
        CultureInfo ci;
        IProgress<double> progresjon;
        Stream utStrøm;
        SaveFileDialog sfd;
        StreamWriter filSkriver;
        /// <summary>
        /// These start at the opposite extremes so that the first Math.Max or Math.Min call
        /// replaces them.
        /// </summary>
        double maxN = double.MinValue;
        double maxØ = double.MinValue;
        double minN = double.MaxValue;
        double minØ = double.MaxValue;
        /// <summary>
        /// Saves every object. If the dialog is cancelled or OpenFile returns null, nothing is
        /// written.
        /// </summary>
        public void Lagre(IProgress<double> fremdrift)
        {
            string culture = Thread.CurrentThread.CurrentCulture.Name;
            ci = new CultureInfo(culture);
            ci.NumberFormat.NumberDecimalSeparator = ".";
            progresjon = fremdrift;
            Thread thread = new Thread(() =>
            {
                sfd = new SaveFileDialog();
                sfd.Filter = "SOSI|*.sos";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    if ((utStrøm = sfd.OpenFile()) != null)
                    {
                        filSkriver = new StreamWriter(utStrøm, Encoding.GetEncoding(Database.tegnsett));
                        FinnUtstrekning();
                        SkrivHode();
                        SkrivObjekter();
                        filSkriver.WriteLine(".SLUTT");
                        filSkriver.Flush(); filSkriver.Close();
                    }
                }
            });
            // Windows Forms dialogs require a single-threaded apartment, which is set before
            // Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Blocks until the dialog is closed and the file is written, so the method returns
            // only after the export is done.
            thread.Join();
        }
        /// <summary>
        /// Saves only the objects whose indexes are listed in utvalg, in the order given.
        /// </summary>
        public void Lagre(int[] utvalg, IProgress<double> fremdrift)
        {
            string culture = Thread.CurrentThread.CurrentCulture.Name;
            ci = new CultureInfo(culture);
            ci.NumberFormat.NumberDecimalSeparator = ".";
            progresjon = fremdrift;
            Thread thread = new Thread(() =>
            {
                sfd = new SaveFileDialog();
                sfd.Filter = "SOSI|*.sos";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    if ((utStrøm = sfd.OpenFile()) != null)
                    {
                        filSkriver = new StreamWriter(utStrøm, Encoding.GetEncoding(Database.tegnsett));
                        FinnUtstrekning(utvalg);
                        SkrivHode();
                        SkrivObjekter(utvalg);
                        filSkriver.WriteLine(".SLUTT");
                        filSkriver.Flush(); filSkriver.Close();
                    }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
        }
        /// <summary>
        /// Objects whose Type is null are skipped, but progress is still reported for them. The
        /// last report is (objTeller−1)/objTeller, for example 0, 0.25, 0.5 and 0.75 for four
        /// objects.
        /// </summary>
        void SkrivObjekter()
        {
            for (int i = 0; i < Database.objTeller; i++)
            {
                if (Database.GeomObj[i].Type != null)
                {
                    // The object number written is the index plus one, so numbering starts at 1.
                    filSkriver.WriteLine("." + Database.GeomObj[i].Type + " " + (i + 1).ToString() + ":");
                    SkrivEgenskaper(i);
                    // Only these two types carry a reference line, and it is written between the
                    // properties and the coordinates.
                    if (Database.GeomObj[i].Type == "FLATE" || Database.GeomObj[i].Type == "TRASE")
                    {
                        SkrivReferanser(i);
                    }
                    SkrivKoordinater(i);
                }
                progresjon.Report((double)i / Database.objTeller);
            }
        }
        /// <summary>
        /// Numbers come from the stored index, so index 4 is written as number 5, the same as in a
        /// full export.
        /// </summary>
        void SkrivObjekter(int[] utvalg)
        {
            for (int i = 0; i < utvalg.Length; i++)
            {
                if (Database.GeomObj[utvalg[i]].Type != null)
                {
                    filSkriver.WriteLine("." + Database.GeomObj[utvalg[i]].Type + " " + (utvalg[i]+1).ToString() + ":");
                    SkrivEgenskaper(utvalg[i]);
                    if (Database.GeomObj[utvalg[i]].Type == "FLATE" || Database.GeomObj[utvalg[i]].Type == "TRASE")
                    {
                        SkrivReferanser(utvalg[i]);
                    }
                    SkrivKoordinater(utvalg[i]);
                }
                progresjon.Report((double)i / utvalg.Length);
            }
        }
        /// <summary>
        /// Writes a "..NØ" or "..NØH" header depending on whether a point has a height. The header
        /// is repeated whenever that changes, and the point before each change is marked with "
        /// ...KP 1". The object needs at least one coordinate row, because row 0 is read first.
        /// </summary>
        void SkrivKoordinater(int i)
        {
            string forrigeKoordKode;
            if (Database.GeomObj[i].Coord[0, 2] == null)
            {
                forrigeKoordKode = "..NØ"; filSkriver.WriteLine(forrigeKoordKode);
            }
            else
            {
                forrigeKoordKode = "..NØH"; filSkriver.WriteLine(forrigeKoordKode);
            }
            int antall = Database.GeomObj[i].Coord.GetLength(0);
            for (int j = 0; j < antall; j++)
            {
                string koordKode, nesteKoordKode, utskriftsstreng;

                if (Database.GeomObj[i].Coord[j, 2] == null)
                {
                    koordKode = "..NØ";
                }
                else
                {
                    koordKode = "..NØH";

                }
                if (forrigeKoordKode != koordKode) filSkriver.WriteLine(koordKode);

                // Each value is divided by Database.enhet and rounded to a whole number. With
                // enhet 0.01, 6650000.126 becomes 665000013. Math.Round rounds exact halves to the
                // even neighbour.
                utskriftsstreng = Convert.ToInt64(Math.Round(Convert.ToDouble(Database.GeomObj[i].Coord[j, 0]) / Database.enhet)).ToString()
                                  + " " + Convert.ToInt64(Math.Round(Convert.ToDouble(Database.GeomObj[i].Coord[j, 1]) / Database.enhet)).ToString();
                if (Database.GeomObj[i].Coord[j, 2] != null) utskriftsstreng += " " + Convert.ToInt64(Math.Round(Convert.ToDouble(Database.GeomObj[i].Coord[j, 2]) / Database.enhet)).ToString();
                if (j != (antall - 1))
                {
                    if (Database.GeomObj[i].Coord[j + 1, 2] == null)
                    {
                        nesteKoordKode = "..NØ";
                    }
                    else
                    {
                        nesteKoordKode = "..NØH";
                    }
                    // For example points with height, with height, then without are written as
                    // "..NØH", p1, "p2 ...KP 1", "..NØ", p3.
                    if (nesteKoordKode != koordKode) utskriftsstreng += " ...KP 1";

                }

                filSkriver.WriteLine(utskriftsstreng); utskriftsstreng = null;
                forrigeKoordKode = koordKode;

            }
        }
        /// <summary>
        /// The first group of references is written bare and every later group is wrapped in
        /// parentheses. For example {{1,2},{3}} becomes "..REF :1 :2 ( :3 ) ".
        /// </summary>
        void SkrivReferanser(int i)
        {
            string tekst = "..REF ";
            for (int j = 0; j < Database.GeomObj[i].Referanser.Length; j++)
            {
                if (j > 0) tekst += "( ";
                for (int k = 0; k < Database.GeomObj[i].Referanser[j].Length; k++)
                {
                    tekst += ":" + Database.GeomObj[i].Referanser[j][k].ToString() + " ";
                }
                if (j > 0) tekst += ") ";
            }
            filSkriver.WriteLine(tekst);
        }
        /// <summary>
        /// Each row of Egs becomes "..name value", with column 0 as name and column 1 as value. A
        /// null Egs writes nothing.
        /// </summary>
        void SkrivEgenskaper(int i)
        {
            if (Database.GeomObj[i].Egs != null)
            {
                for (int j = 0; j < Database.GeomObj[i].Egs.GetLength(0); j++)
                {
                    filSkriver.WriteLine(".." + Database.GeomObj[i].Egs[j, 0] + " " + Database.GeomObj[i].Egs[j, 1]);
                }
            }
        }
        void SkrivHode()
        {
            filSkriver.WriteLine(".HODE");
            if (Database.tegnsett == "ISO-8859-1")
            {
                // The .NET encoding name ISO-8859-1 is written in the header as ISO8859-1. Any
                // other charset name is written as given.
                filSkriver.WriteLine("..TEGNSETT ISO8859-1");
            }
            else
            {
                filSkriver.WriteLine("..TEGNSETT " + Database.tegnsett);
            }
            if (Database.sosiVersjon > 0)
            {
                // The format "0.0###" keeps at least one decimal, so 4 is written as "4.0" and 4.5
                // as "4.5".
                filSkriver.WriteLine("..SOSI-VERSJON " + Database.sosiVersjon.ToString("0.0###", ci));
            }
            else
            {
                // A version of zero or below falls back to 4.5.
                filSkriver.WriteLine("..SOSI-VERSJON 4.5");
            }
            filSkriver.WriteLine("..SOSI-NIVÅ " + Database.sosiNivå.ToString());
            filSkriver.WriteLine("..TRANSPAR");
            filSkriver.WriteLine("...KOORDSYS " + Database.koordSys);
            // The origin is 0 0, matching SkrivKoordinater, which only divides by enhet and
            // subtracts no offset.
            filSkriver.WriteLine("...ORIGO-NØ 0 0");
            filSkriver.WriteLine("...ENHET " + Database.enhet.ToString("0.####", ci));
            if (Database.vertikaltDatum != null)
            {
                filSkriver.WriteLine("...VERT-DATUM " + Database.vertikaltDatum);
            }
            filSkriver.WriteLine("..OMRÅDE");
            // Minimums are floored and maximums ceiled so that the area encloses every point, for
            // example 6650000.7 gives 6650000 and 6650100.2 gives 6650101. These values are not
            // divided by enhet.
            filSkriver.WriteLine("...MIN-NØ " + ((int)Math.Floor(minN)).ToString() + " " + ((int)Math.Floor(minØ)).ToString());
            filSkriver.WriteLine("...MAX-NØ " + ((int)Math.Ceiling(maxN)).ToString() + " " + ((int)Math.Ceiling(maxØ)).ToString());
        }
        /// <summary>
        /// Uses an object's stored bounds when MaxØ is non-zero, and otherwise only its first
        /// coordinate. Unlike SkrivObjekter, it does not skip objects whose Type is null.
        /// </summary>
        void FinnUtstrekning()
        {
            for (int i = 0; i < Database.objTeller; i++)
            {
                if (Database.GeomObj[i].MaxØ != 0)
                {
                    maxN = Math.Max(maxN, Database.GeomObj[i].MaxN);
                    maxØ = Math.Max(maxØ, Database.GeomObj[i].MaxØ);
                    minN = Math.Min(minN, Database.GeomObj[i].MinN);
                    minØ = Math.Min(minØ, Database.GeomObj[i].MinØ);
                }
                else
                {
                    maxN = Math.Max(maxN, Convert.ToDouble(Database.GeomObj[i].Coord[0, 0]));
                    maxØ = Math.Max(maxØ, Convert.ToDouble(Database.GeomObj[i].Coord[0, 1]));
                    minN = Math.Min(minN, Convert.ToDouble(Database.GeomObj[i].Coord[0, 0]));
                    minØ = Math.Min(minØ, Convert.ToDouble(Database.GeomObj[i].Coord[0, 1]));
                }
            }
        }
        /// <summary>
        /// Same extent rule as FinnUtstrekning, applied only to the indexes in utvalg.
        /// </summary>
        void FinnUtstrekning(int[] utvalg)
        {
            for (int i = 0; i < utvalg.Length; i++)
            {
                if (Database.GeomObj[utvalg[i]].MaxØ != 0)
                {
                    maxN = Math.Max(maxN, Database.GeomObj[utvalg[i]].MaxN);
                    maxØ = Math.Max(maxØ, Database.GeomObj[utvalg[i]].MaxØ);
                    minN = Math.Min(minN, Database.GeomObj[utvalg[i]].MinN);
                    minØ = Math.Min(minØ, Database.GeomObj[utvalg[i]].MinØ);
                }
                else
                {
                    maxN = Math.Max(maxN, Convert.ToDouble(Database.GeomObj[utvalg[i]].Coord[0, 0]));
                    maxØ = Math.Max(maxØ, Convert.ToDouble(Database.GeomObj[utvalg[i]].Coord[0, 1]));
                    minN = Math.Min(minN, Convert.ToDouble(Database.GeomObj[utvalg[i]].Coord[0, 0]));
                    minØ = Math.Min(minØ, Convert.ToDouble(Database.GeomObj[utvalg[i]].Coord[0, 1]));
                }
            }
        }        
    }
}
