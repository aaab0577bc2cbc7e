/*
 * Imports a fixed-column KOF text file into Database.GeomObj, appending after the objects already
 * there. Les first asks for the file's coordinate system and prepares a transformation when it
 * differs from the database's. A first pass counts points, line segments and the longest segment
 * so that database room and vertex buffers can be sized. A second pass creates one "PUNKT" object
 * per point record and one "KURVE" object per segment of at least two points. The code is read
 * from characters 1–2 of each record: "05" is a point, and "09" with "91" or "99" at characters
 * 4–5 starts or ends a segment. Progress runs from 0 to 0.4 in the first pass and from 0.4 to 1 in
 * the second.
 */
using System.IO;
using System.Windows.Forms;
using System;

namespace SOSI_Redigering
{
    class KOFImport
    {
        private string filnavn;
        /// <summary>
        /// Index where the next imported object is written. It starts at Database.objTeller and is
        /// raised after each object is added.
        /// </summary>
        public int objTeller;

        //Verdier for å hente og lagre
        private GeometriBeregninger beregn;
        private System.Globalization.CultureInfo ci;
        private IProgress<double> progresjon;
        //Verdier for å transformasjoner
        private bool transformere;
        private KoordinatTransformasjoner transInn;
        private KoordinatTransformasjoner transUt;
        private double[] BrLen; //Breddegrad, lengdegrad
        private double[] NØ; //Nord, øst
        private string CRSInn;
        private string CRSDB;
        //Verdier for linjehåndtering
        private bool lin;
        /// <summary>
        /// Vertex buffers for the open segment, sized in the first pass to the longest segment. lH
        /// is nullable so that a point with no height stays unknown.
        /// </summary>
        private double[] lN, lØ;
        private double?[] lH;
        /// <summary>
        /// Fields of the current point. The values "Navn", "Kode" and "Kommentar" mark a field as
        /// absent.
        /// </summary>
        private string pNavn, pKode, kommentar, lKode;
        private double pN, pØ;
        private double? pH;

        private StreamReader fil;
        private string linje, kol1, stl;
        /// <summary>
        /// i counts the vertices buffered in the open segment. pEgs and lEgs count the properties
        /// the next point or line will get, and pEgs is also the write position in LeggTilEgs.
        /// </summary>
        private int i, pEgs, lEgs, lPMaks, pAnt, lAnt;

        /// <summary>
        /// SjekkCRS must run before SkrivTilDB, since PunktInfo reads transformere and the
        /// transformation parameters. SjekkDBStørrelse must run before SkrivTilDB writes new
        /// objects.
        /// </summary>
        public void Les(string navn, IProgress<double> fremdrift)
        {
            filnavn = navn;
            beregn = new GeometriBeregninger();
            //Får kulturspesifikt skilletegn for desimal
            string culture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            ci = new System.Globalization.CultureInfo(culture);
            ci.NumberFormat.NumberDecimalSeparator = ".";
            objTeller = Database.objTeller; //Hvor mye geometri er det fra før
            transformere = false;
            progresjon = fremdrift;

            SjekkCRS();

            //Skrive data til database
            lin = false;
            FinnMengder();
            Database.SjekkDBStørrelse(pAnt + lAnt); //Er det plass til punkter og linjer?
            SkrivTilDB();
        }

        /// <summary>
        /// Counts only; nothing is stored. lPTeller counts the point records between a "91" and the
        /// next "99", and lPMaks keeps the largest such count.
        /// </summary>
        private void FinnMengder()
        {
            fil = new StreamReader(filnavn, System.Text.Encoding.GetEncoding("ISO-8859-1"));
            Stream strøm = fil.BaseStream;
            double totalMengde = strøm.Length;

            pAnt = 0;
            lAnt = 0;
            lPMaks = 0;

            int lPTeller = 0;
            lin = false;
            while ((linje = fil.ReadLine()) != null)
            {
                // Lines of two characters or fewer, and lines beginning with "-", are skipped in
                // both passes.
                if (linje.Length > 2 && linje.Substring(0, 1) != "-") //tomme og korte linjer hoppes over
                {
                    kol1 = linje.Substring(1, 2);
                    if (kol1 == "05") //Punkt i kote
                    {
                        pAnt++;
                        if (lin)
                            lPTeller++;
                        progresjon.Report(0.4 * (strøm.Position / totalMengde));
                    }
                    else if (kol1 == "09")
                    {
                        stl = linje.Substring(4, 2);
                        if (stl == "91") //Er en start på et segment
                        {
                            lin = true;
                            lAnt++;
                        }
                        else if (stl == "99")
                        {
                            // Only a closed segment updates lPMaks, so the points of a segment
                            // with no "99" are not included.
                            lPMaks = Math.Max(lPMaks, lPTeller);
                            lPTeller = 0;
                            lin = false;
                        }
                    }
                }
            }
            fil.Close();
        }

        private void SkrivTilDB()
        {
            // Buffers get lPMaks slots. A segment longer than any counted in the first pass would
            // not fit.
            lN = new double[lPMaks]; //Må vite antallet hjørner i linjen først
            lØ = new double[lPMaks];
            lH = new double?[lPMaks];
            Nullstill();
            lKode = "Kode";

            fil = new StreamReader(filnavn, System.Text.Encoding.GetEncoding("ISO-8859-1"));
            Stream strøm = fil.BaseStream;
            double totalMengde = strøm.Length;

            while ((linje = fil.ReadLine()) != null)
            {
                if (linje.Length > 2 && linje.Substring(0, 1) != "-") //tomme og korte linjer hoppes over
                {
                    kol1 = linje.Substring(1, 2);
                    if (kol1 == "05") //Punkt i kote
                    {
                        // A point inside a segment is still stored as its own PUNKT object and is
                        // also copied into the segment's vertex buffers.
                        if (lin)
                        {
                            PunktInfo();
                            LinjeKoord();
                            LeggTilPunkt();
                            Nullstill();
                        }
                        else
                        {
                            PunktInfo();
                            LeggTilPunkt();
                            Nullstill();
                        }
                        progresjon.Report(0.4 + 0.6 * (strøm.Position / totalMengde));
                    }
                    else if (kol1 == "09")
                    {
                        stl = linje.Substring(4, 2);
                        if (stl == "91") //Er en start på et segment
                        {
                            lin = true;
                            // Starting a segment resets the vertex count. LinjeInfo reads the line
                            // code from this record.
                            i = 0;
                            LinjeInfo();
                        }
                        else if (stl == "99")
                        {
                            lin = false;
                            // When the segment closes, it becomes a KURVE only if it has at least
                            // two vertices. lKode and lEgs are reset for the next one.
                            if (i > 1) //et segment med færre enn to punkt blir ingen linje
                                LeggTilLinje();
                            lKode = "Kode";
                            lEgs = 0;
                        }
                    }
                }
            }
            fil.Close();
        }

        /// <summary>
        /// If the dialog is not confirmed, transformere stays false and coordinates are stored as
        /// read. In the lookup, column 0 of CRSListe is matched against the chosen name and column
        /// 1 against Database.koordSys. When both indices are the same, including both -1 (neither
        /// found), no transformation is done.
        /// </summary>
        private void SjekkCRS()
        {
            CRSDialog CRSValg = new CRSDialog();
            if (CRSValg.ShowDialog() == DialogResult.OK)
            {
                int innCRSIndeks = -1, utCRSIndeks = -1;
                transInn = new KoordinatTransformasjoner();
                transUt = new KoordinatTransformasjoner();
                string inn = CRSValg.valgtCRS;

                for (int i = 0; i < transInn.CRSListe.GetLength(0); i++)
                {
                    if (transInn.CRSListe[i, 0] == inn) //Lagrer naverdier for transformasjon krevd
                    {

                        innCRSIndeks = i;
                        CRSInn = transInn.CRSListe[i, 0];
                        if (CRSInn.Contains("UTM"))
                            transInn.ParamUTMTilGeodetisk(CRSInn);
                        else
                            transInn.ParamNTMTilGeodetisk(CRSInn);
                    }

                    if (transUt.CRSListe[i, 1] == Database.koordSys)
                    {
                        utCRSIndeks = i;
                        CRSDB = transUt.CRSListe[i, 0];
                        if (CRSDB.Contains("UTM"))
                            transUt.ParamGeodetiskTilUTM(CRSDB);
                        else
                            transUt.ParamGeodetiskTilNTM(CRSDB);
                    }
                }

                if (innCRSIndeks != utCRSIndeks) //Må transformere
                {
                    transformere = true;
                }
            }
        }

        /// <summary>
        /// Reads fixed columns: name from characters 4–13, code from 15–22, north from 24–35, east
        /// from 37–47 and height from 49–56. Each non-empty name, code or comment adds one to pEgs,
        /// which later sizes the point's property array.
        /// </summary>
        private void PunktInfo()
        {
            pNavn = linje.Substring(4,10).Trim();
            pEgs ++;
            if (pNavn.Length == 0)
            {
                pNavn = "Navn";
                pEgs--;
            }

            pKode = linje.Substring(15,8).Trim();
            pEgs ++;
            if (pKode.Length == 0)
            {
                pKode = "Kode";
                pEgs--;
            }

            // Parsed with the "." decimal separator. A blank or malformed coordinate field throws
            // and stops the import.
            pN = Double.Parse(linje.Substring(24,12).Trim(), ci);
            pØ = Double.Parse(linje.Substring(37, 11).Trim(), ci);

            if (transformere)
            {
                // Transforms in two steps: first from the file's UTM or NTM grid to latitude and
                // longitude, then to the database's grid.
                if (CRSInn.Contains("UTM"))
                    BrLen = transInn.UTMTilGeodetisk(pN, pØ);
                else
                    BrLen = transInn.NTMTilGeodetisk(pN, pØ);

                if (CRSDB.Contains("UTM"))
                    NØ = transUt.GeodetiskTilUTM(BrLen[0], BrLen[1]);
                else
                    NØ = transUt.GeodetiskTilNTM(BrLen[0], BrLen[1]);

                pN = NØ[0];
                pØ = NØ[1];
            }

            // The height is read only when the record reaches 56 characters. Otherwise pH keeps
            // its null from Nullstill.
            if (linje.Length >= 56)
            {
                pH = Double.Parse(linje.Substring(49, Math.Min(8, linje.Length - 49)).Trim(), ci);
            }

            if (linje.Contains("*") && linje.Length > linje.IndexOf("*"))
            {
                // Everything after the first "*" becomes the point's comment.
                kommentar = linje.Substring(linje.IndexOf("*") + 1).Trim();
                pEgs++;
                if (kommentar.Length == 0)
                {
                    kommentar = "Kommentar";
                    pEgs--;
                }
            }
        }

        /// <summary>
        /// Stores the point just parsed, including any transformation, as the next vertex of the
        /// open segment.
        /// </summary>
        private void LinjeKoord()
        {
            lN[i] = pN;
            lØ[i] = pØ;
            lH[i] = pH;
            i++;
        }

        /// <summary>
        /// Reads up to 10 characters of the line code from character 7. An empty code reverts to
        /// "Kode" and gives back the property it counted.
        /// </summary>
        private void LinjeInfo()
        {
            if (linje.Length >= 7)
            {
                lKode = linje.Substring(7, Math.Min(10, linje.Length - 7)).Trim();
                lEgs++;
            }

            if (lKode.Length == 0)
            {
                lKode = "Kode";
                lEgs--;
            }
        }

        /// <summary>
        /// Restores the absent-field markers. Because LeggTilPunkt compares against them, a field
        /// whose text is exactly "Kode", "Navn" or "Kommentar" is not stored.
        /// </summary>
        private void Nullstill()
        {
            pNavn = "Navn";
            pKode = "Kode";
            pN = 0;
            pØ = 0;
            pH = null;
            kommentar = "Kommentar";
            pEgs = 0;
        }

        /// <summary>
        /// The property array is sized by pEgs. pEgs is then reset to 0 and used by LeggTilEgs as
        /// the write index, so the properties fill rows 0, 1, … in the order KODE, NAVN, KOMMENTAR.
        /// </summary>
        private void LeggTilPunkt()
        {
            Database.GeomObj[objTeller] = new Geometri { Type = "PUNKT", Egs = new string[pEgs, 2], Coord = new double?[1, 3] };
            pEgs = 0;
            if (pKode != "Kode")
                LeggTilEgs("KODE", pKode);
            if (pNavn != "Navn")
                LeggTilEgs("NAVN", pNavn);
            if (kommentar != "Kommentar")
                LeggTilEgs("KOMMENTAR", kommentar);

            Database.GeomObj[objTeller].Coord[0, 0] = pN;
            Database.GeomObj[objTeller].Coord[0, 1] = pØ;
            Database.GeomObj[objTeller].Coord[0, 2] = pH;

            objTeller++;
        }

        private void LeggTilLinje()
        {
            // The coordinate array has exactly i rows, one per buffered vertex, even though the
            // buffers may be longer.
            Database.GeomObj[objTeller] = new Geometri { Type = "KURVE", Egs = new string[lEgs, 2], Coord = new double?[i, 3] };
            lEgs = 0;
            if (lKode != "Kode")
                LeggTilEgs("KODE", lKode);

            for (int j = 0; j < i; j++)
            {
                Database.GeomObj[objTeller].Coord[j, 0] = lN[j];
                Database.GeomObj[objTeller].Coord[j, 1] = lØ[j];
                Database.GeomObj[objTeller].Coord[j, 2] = lH[j];
            }
            // Called only after all vertices are copied, with the index of the new object.
            beregn.LagreLinjeMaks(objTeller);
            objTeller++;
        }

        /// <summary>
        /// Writes one name and value pair at row pEgs of the current object and advances pEgs.
        /// </summary>
        private void LeggTilEgs(string nøkkel, string verdi)
        {
            Database.GeomObj[objTeller].Egs[pEgs, 0] = nøkkel;
            Database.GeomObj[objTeller].Egs[pEgs, 1] = verdi;
            pEgs ++;
        }
    }
}
