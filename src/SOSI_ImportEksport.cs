/*
 * Imports a SOSI text file into the shared Database.GeomObj array, reading the file in several
 * separate passes. Les first runs SjekkFil, which finds the character set and header values and
 * asks the user to confirm any mismatch in datum, version or coordinate system. FinnMengder then
 * counts objects and the largest buffers needed. For level 4 files, MapId builds the id map that
 * surface references use, and SkrivTilDatabase parses and stores every object. The passes share
 * state through instance fields and must run in this order, because each later pass depends on
 * sizes or maps filled by an earlier one.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

namespace SOSI_Redigering
{
    /// <summary>
    /// Every pass reuses the same fields (fil, linje, linjeAr, referanser) and reopens the file
    /// from the start, so the passes can only run one after another.
    /// </summary>
    class SOSI_ImportEksport
    {
        #region Parametere
        // Generelt
        string linje, filnavn;
        StreamReader fil;
        string melding;
        string[] linjeAr;
        /// <summary>
        /// Vertex buffer for the object being read: column 0 is north, column 1 is east, column 2
        /// is height or null.
        /// </summary>
        double?[,] coord;
        /// <summary>
        /// Property buffer for the object being read, holding a name and a value per row; it is
        /// sized by maksEgenskaper.
        /// </summary>
        string[,] egsAr;
        /// <summary>
        /// A stored coordinate is origin plus file integer times enhet, for example ORIGO-NØ
        /// 6600000 with enhet 0.01 turns 12345 into 6600123.45.
        /// </summary>
        long origoN, origoØ;
        double enhet;
        string type;
        double sosiVersjon;
        /// <summary>
        /// teller counts vertices and egsTeller counts properties of the current object;
        /// SetStandardVerdier resets both at each object header.
        /// </summary>
        int teller, egsTeller;
        /// <summary>
        /// Index in Database.GeomObj where the next finished object is placed; it starts at the
        /// value passed to Les and ends one past the last imported object.
        /// </summary>
        public int objTeller;
        int sosiNivå;
        /// <summary>
        /// Raw text of the current object's reference lines, joined without separators.
        /// </summary>
        string referanser;
        GeometriBeregninger beregn;
        /// <summary>
        /// True from an object header until its ..NØ, ..NØH or ..NØD line; only in that span are
        /// lines stored as properties.
        /// </summary>
        bool lesEgs;
        //Progress
        IProgress<double> progresjon;
        //Koordinatsystem
        string koordSys; //Koordinatsystem i leser
        KoordinatTransformasjoner transInn;
        KoordinatTransformasjoner transUt;
        string CRSInn; //CRS_WKT i leser
        string CRSDB; //CRS_WKT i prosjekt
        /// <summary>
        /// Set only by SjekkKoordsys after the user agrees to a transformation; while false,
        /// coordinates are stored as read.
        /// </summary>
        bool transformere;
        double[] BrLen, NØ;
        // Datum
        string vertikaltDatum;
        // Meldingsboks
        DialogResult brukerValg;
        /// <summary>
        /// Culture with '.' as decimal separator, passed to the header's decimal conversions.
        /// </summary>
        CultureInfo ci;
        //SOSI 4
        int[] idInn;
        int[] idNy;
        int nyeObjekter;
        int objNr;
        /// <summary>
        /// Largest count of ':'-separated parts in one object's references; it sizes antPolyLinjer.
        /// </summary>
        int maxPolyLinjer;
        string[] polyAr;
        int antPolygon;
        int[] antPolyLinjer;
        string[] polyAr2;
        int maksKoordinater, maksEgenskaper;
        /// <summary>
        /// True for ..NØH and by default; ..NØD makes it false, and the third value is then stored
        /// negated.
        /// </summary>
        bool høyde;
        /// <summary>
        /// Value of objTeller when Les started, so the surface-extent loop covers only this
        /// import's objects.
        /// </summary>
        int gammelObjTeller;
        /// <summary>
        /// Encoding used by every pass after the charset check; it becomes UTF-8 only when
        /// ..TEGNSETT says so.
        /// </summary>
        string tegns = "ISO-8859-1";
        #endregion
        /// <summary>
        /// Imports file navn, placing objects from index t onward. Nothing is counted or written
        /// unless SjekkFil returns true after all confirmations. Level 4 inserts MapId before
        /// writing so that surface references can be translated to new ids. A file with a level
        /// above 4 passes the checks but writes nothing.
        /// </summary>
        public void Les(string navn, int t, IProgress<double> fremdrift)
        {
            filnavn = navn;
            beregn = new GeometriBeregninger();
            beregn.SettParam();
            //Setter punktum som desimaltegn
            string cult = Thread.CurrentThread.CurrentCulture.Name;
            // A separate culture object is changed, so the '.' separator applies only to
            // conversions that are given ci.
            ci = new CultureInfo(cult);
            ci.NumberFormat.NumberDecimalSeparator = ".";


            objTeller = t;
            gammelObjTeller = t;
            // These reset values from any earlier import; a file without ...ENHET leaves enhet at
            // 0, which places every coordinate exactly at the origin.
            origoN = 0;
            origoØ = 0;
            enhet = 0;
            transformere = false;
            progresjon = fremdrift;

            if (SjekkFil())
            {
                if (sosiNivå <= 3)
                {
                    FinnMengder();
                    Database.SjekkDBStørrelse(nyeObjekter);
                    //Skriver til database
                    SkrivTilDatabase();
                }
                else if (sosiNivå == 4)
                {
                    FinnMengder();
                    Database.SjekkDBStørrelse(nyeObjekter);
                    MapId();
                    SkrivTilDatabase();
                }
            }
        }
        /// <summary>
        /// Final pass: it fills the buffers line by line and commits an object with LagreObjekt
        /// only when the next object header or .SLUTT appears. Lines before the first header are
        /// never stored, since type starts null and lesEgs starts false.
        /// </summary>
        private void SkrivTilDatabase()
        {
            type = null;
            lesEgs = false;
            SetStandardVerdier();

            // Buffers are allocated once at the largest size FinnMengder found and reused for each
            // object; only the first teller and egsTeller rows are copied out.
            coord = new double?[maksKoordinater, 3];
            egsAr = new string[maksEgenskaper, 2];
            antPolyLinjer = new int[maxPolyLinjer];

            fil = new StreamReader(filnavn, Encoding.GetEncoding(tegns));
            Stream str = fil.BaseStream;
            double filLengde = str.Length;

            while ((linje = fil.ReadLine()) != null)
            {
                linje = linje.Trim();
                if (linje.Length > 0)
                {
                    linjeAr = Regex.Split(linje, @"\s+");

                    // A line whose first two tokens are integers counts as a vertex, and any
                    // further pairs on the same line are not read.
                    if (IsInteger(linjeAr[0]) && linjeAr.Length > 1 && IsInteger(linjeAr[1]))
                    {
                        // Untransformed example: origo 6600000/500000, enhet 0.01 and the line
                        // "12345 67890" give N 6600123.45 and E 500678.9.
                        if (!transformere)
                        {
                            // Lesing av koordinater
                            coord[teller, 0] = origoN + Convert.ToDouble(linjeAr[0]) * enhet;
                            coord[teller, 1] = origoØ + Convert.ToDouble(linjeAr[1]) * enhet;
                        }
                        else
                        {
                            //If CRSInn er UTM... eller annet
                            if (CRSInn.Contains("UTM"))
                                BrLen = transInn.UTMTilGeodetisk(origoN + Convert.ToDouble(linjeAr[0]) * enhet, origoØ + Convert.ToDouble(linjeAr[1]) * enhet);
                            else
                                BrLen = transInn.NTMTilGeodetisk(origoN + Convert.ToDouble(linjeAr[0]) * enhet, origoØ + Convert.ToDouble(linjeAr[1]) * enhet);

                            // The point is first converted to geodetic latitude/longitude in the
                            // file's projection, then projected into the project's system. A name
                            // containing "UTM" selects the UTM formulas, and any other name
                            // selects NTM.
                            if (CRSDB.Contains("UTM"))
                                NØ = transUt.GeodetiskTilUTM(BrLen[0], BrLen[1]);
                            else
                                NØ = transUt.GeodetiskTilNTM(BrLen[0], BrLen[1]);

                            coord[teller, 0] = NØ[0];
                            coord[teller, 1] = NØ[1];
                        }
                        // Height is scaled by enhet but gets no origin; under ..NØD, a value of
                        // 250 with enhet 0.01 is stored as -2.5. Without a third integer it stays
                        // null.
                        if (linjeAr.Length > 2 && IsInteger(linjeAr[2]))
                        {
                            if (høyde)
                                coord[teller, 2] = Convert.ToDouble(linjeAr[2]) * enhet;
                            else
                                coord[teller, 2] = 0 - Convert.ToDouble(linjeAr[2]) * enhet;
                        }
                        else
                            coord[teller, 2] = null;

                        teller++;
                    }
                    else if (ErGeometri(linjeAr[0]) || linjeAr[0] == ".SLUTT")
                    {
                        // The first header saves nothing because type is still null; .SLUTT
                        // triggers the save of the last object.
                        if (type != null)
                        {
                            //Lagrer info om objektet
                            LagreObjekt();
                            objTeller++;
                        }
                        referanser = string.Empty;
                        type = (linjeAr[0].Trim('.'));
                        SetStandardVerdier();
                        lesEgs = true;
                        // FinnMengder used 0–0.2 and MapId 0.2–0.4, so this pass reports the rest
                        // of the range according to the stream position.
                        if (sosiNivå <= 3)
                            progresjon.Report(0.20 + 0.80 * (str.Position / filLengde));
                        else if (sosiNivå == 4)
                            progresjon.Report(0.40 + 0.60 * (str.Position / filLengde));

                    }
                    else if (linjeAr[0] == "..REF" || linjeAr[0][0] == '(' || linjeAr[0][0] == ':')
                    {
                        // References can span several lines; each line is appended whole and taken
                        // apart later by LagreReferanser.
                        referanser += linje;
                    }
                    else if (linjeAr[0] == "..NØ")
                    {
                        // After a coordinate marker, lines other than vertices and references are
                        // ignored until the next header.
                        lesEgs = false;
                    }
                    else if (linjeAr[0] == "..NØH")
                    {
                        høyde = true;
                        lesEgs = false;
                    }
                    else if (linjeAr[0] == "..NØD")
                    {
                        høyde = false;
                        lesEgs = false;
                    }
                    else if (lesEgs && linjeAr.Length > 1)
                    {
                        // Leading dots are stripped, so "..NAVN" and "...NAVN" are stored under
                        // the same name.
                        egsAr[egsTeller, 0] = linjeAr[0].Trim('.');
                        if (linjeAr.Length > 2)
                        {
                            //Hvis egenskapen inneholder mellomrom i stringen, tas resten av linjen med som den står
                            string tekst = linje.Substring(linjeAr[0].Length).Trim();
                            egsAr[egsTeller, 1] = tekst.Replace("\"", "");
                        }
                        else
                        {
                            egsAr[egsTeller, 1] = linjeAr[1].Replace("\"", "");
                        }
                        egsTeller++;
                    }

                }
            }
            fil.Close();
            //Beregner maksverdier for flater
            for (int i = gammelObjTeller; i < objTeller; i++)
            {
                // Runs after the whole file is stored and covers only this import's index range;
                // LagreObjekt computes no extents for surfaces.
                if (Database.GeomObj[i].Type == "FLATE")
                {
                    beregn.LagreFlateMaks(i);
                }

            }
        }
        /// <summary>
        /// Copies the filled property rows into the new object's array, which LagreObjekt sized
        /// exactly to egsTeller.
        /// </summary>
        private void LagreEgenskaper()
        {
            for (int i = 0; i < egsTeller; i++)
            {
                Database.GeomObj[objTeller].Egs[i, 0] = egsAr[i, 0];
                Database.GeomObj[objTeller].Egs[i, 1] = egsAr[i, 1];

            }
        }
        /// <summary>
        /// Copies the filled vertices. A null height is skipped, since a fresh double? array
        /// already holds null there.
        /// </summary>
        private void LagreGeom()
        {
            for (int i = 0; i < teller; i++)
            {
                Database.GeomObj[objTeller].Coord[i, 0] = coord[i, 0];
                Database.GeomObj[objTeller].Coord[i, 1] = coord[i, 1];
                if (coord[i, 2] != null)
                    Database.GeomObj[objTeller].Coord[i, 2] = coord[i, 2];
            }
        }
        /// <summary>
        /// Trace for "..REF :3 :-4 (:7)": trimming the set '.', ' ', 'R', 'E', 'F', ':' leaves "3
        /// :-4 (:7)". Splitting on '(' gives the outer part "3 :-4 " and the inner part ":7)".
        /// Splitting those on ':' gives rows {3, -4} and {7}, which are then mapped to new ids.
        /// </summary>
        private void LagreReferanser()
        {
            referanser = referanser.Trim(new char[] { '.', ' ', 'R', 'E', 'F', ':' });
            polyAr = referanser.Split(new char[] { '(' });
            antPolygon = polyAr.Length;
            Database.GeomObj[objTeller].Referanser = new int[antPolygon][];
            for (int i = 0; i < antPolygon; i++)
            {
                polyAr2 = polyAr[i].Trim(new char[] { ':', ' ', ')', '(' }).Split(new char[] { ':' });
                antPolyLinjer[i] = polyAr2.Length;
                Database.GeomObj[objTeller].Referanser[i] = new int[antPolyLinjer[i]];
                int refId;
                for (int j = 0; j < antPolyLinjer[i]; j++)
                {
                    refId = Convert.ToInt32(polyAr2[j].Trim(new char[] { ' ', ':', ')', '(' }));
                    // A serial number not found in idInn marks the surface's type null and stops,
                    // leaving later rows of Referanser unset.
                    if (Array.IndexOf(idInn, Math.Abs(refId)) >= 0)
                    {
                        // The sign is kept: if idInn has 12 where idNy has 106, then ":-12"
                        // becomes -106.
                        if (refId > 0)
                        {
                            Database.GeomObj[objTeller].Referanser[i][j] = idNy[Array.IndexOf(idInn, Math.Abs(refId))];
                        }
                        else
                        {
                            Database.GeomObj[objTeller].Referanser[i][j] = 0 - idNy[Array.IndexOf(idInn, Math.Abs(refId))];
                        }
                    }
                    else
                    {
                        //Feil i filen, forkaster flaten, vil ikke visualisere
                        Database.GeomObj[objTeller].Type = null;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Stores the buffered object at objTeller with arrays sized exactly, then computes extents
        /// for line-like types or maps references for FLATE. Other types get neither.
        /// </summary>
        private void LagreObjekt()
        {
            Database.GeomObj[objTeller] = new Geometri
            {
                Type = type,
                Egs = new string[egsTeller, 2],
                Coord = new double?[teller, 3]
            };
            LagreEgenskaper();
            LagreGeom();

            if (type == "KURVE" || type == "LINJE" || type == "TEKST" || type == "SVERM")
                beregn.LagreLinjeMaks(objTeller);
            else if (type == "FLATE")
                LagreReferanser();
            else if (type == "BUEP")
            {
                beregn.LagreLinjeMaks(objTeller);
                beregn.BeregnBueP(objTeller);
            }

        }
        /// <summary>
        /// Level 4 pass: it records each object's serial number and the id it will get, and
        /// measures the longest reference list so LagreReferanser can size antPolyLinjer.
        /// </summary>
        private void MapId()
        {
            idInn = new int[nyeObjekter];
            idNy = new int[nyeObjekter];
            objNr = 0;

            fil = new StreamReader(filnavn, Encoding.GetEncoding(tegns));
            maxPolyLinjer = 0;
            Stream str = fil.BaseStream;
            double filLengde = str.Length;

            while ((linje = fil.ReadLine()) != null)
            {
                linje = linje.Trim();
                if (linje.Length > 0)
                {
                    linjeAr = Regex.Split(linje.Trim(), @"\s+");
                    if (ErGeometri(linjeAr[0]))
                    {
                        // Header "  .KURVE 12:" gives serial 12 once the trailing ':' is trimmed.
                        idInn[objNr] = Convert.ToInt32(linjeAr[1].Trim(new char[] { ':', ' ' }));
                        // Object k of this file is stored at index objTeller+k, so its id is that
                        // index plus 1. This keeps every id nonzero, and the negated form for
                        // reversed references stays distinct.
                        idNy[objNr] = objTeller + objNr + 1;
                        // The previous object's references are measured when the next header or
                        // .SLUTT arrives, then cleared.
                        if (referanser != null)
                        {
                            linjeAr = referanser.Split(':');
                            maxPolyLinjer = Math.Max(maxPolyLinjer, linjeAr.Length);
                            referanser = null;
                        }
                        objNr++;
                        // This pass covers 0.2–0.4 of the progress range.
                        progresjon.Report(0.20 + 0.20 * (str.Position / filLengde));
                    }
                    else if (linjeAr[0] == "..REF" || linjeAr[0][0] == '(' || linjeAr[0][0] == ':')
                    {
                        //Stacken til ref
                        referanser += linje;
                    }
                    else if (linjeAr[0] == ".SLUTT" && referanser != null)
                    {
                        linjeAr = referanser.Split(':');
                        maxPolyLinjer = Math.Max(maxPolyLinjer, linjeAr.Length);
                        referanser = null;
                    }
                }
            }
            fil.Close();
        }

        /// <summary>
        /// Reads the file twice: first with ISO-8859-1 to find ..TEGNSETT, then with the chosen
        /// encoding to read header values up to the first object. It returns true only if the
        /// datum, version and coordinate-system checks all pass.
        /// </summary>
        private bool SjekkFil()
        {
            // Sjekker tegnsettet
            fil = new StreamReader(filnavn, Encoding.GetEncoding("ISO-8859-1"));
            while ((linje = fil.ReadLine()) != null)
            {
                linje = linje.Trim();
                if (linje.Length > 0)
                {
                    linjeAr = Regex.Split(linje, @"\s+");
                    if (linjeAr[0] == "..TEGNSETT")
                    {
                        if (linjeAr[1] == "ISO8859-1" || linjeAr[1] == "ANSI" || linjeAr[1] == "ISO8859-10")
                        {
                            tegns = "ISO-8859-1";
                        }
                        else if (linjeAr[1] == "UTF-8")
                        {
                            tegns = "UTF-8";
                        }
                        else
                        {
                            melding = "Filen har et ukjent tegnsett (\"" + linjeAr[1] + "\"), prøver å lese filen med ISO8859-1";
                            // Invoke runs the dialog on the first open form's UI thread.
                            Application.OpenForms[0].Invoke(new Action(() => //hovedvinduet: ActiveForm kan være tom rett etter fildialogen
                            {
                                MessageBox.Show(melding);
                            }));
                        }
                        // Only the first ..TEGNSETT line is used.
                        fil.Close();
                        break;
                    }
                }
            }
            fil.Close();

            //Leser vertikalt datum, koordinatsystem, versjon, sosinivå, enhet og origo
            fil = new StreamReader(filnavn, Encoding.GetEncoding(tegns));
            while ((linje = fil.ReadLine()) != null)
            {
                linje = linje.Trim();
                if (linje.Length > 0)
                {
                    linjeAr = Regex.Split(linje, @"\s+");
                    if (linjeAr[0] == "...VERT-DATUM")
                    {
                        vertikaltDatum = linjeAr[1];
                    }
                    else if (linjeAr[0] == "...KOORDSYS")
                    {
                        koordSys = linjeAr[1];
                    }
                    else if (linjeAr[0] == "..SOSI-VERSJON")
                    {
                        sosiVersjon = Convert.ToDouble(linjeAr[1], ci);
                    }
                    else if (linjeAr[0] == "..SOSI-NIVÅ")
                    {
                        sosiNivå = Convert.ToInt32(linjeAr[1]);
                        // The project keeps the highest level seen across imports.
                        if (Database.sosiNivå == 0 || sosiNivå > Database.sosiNivå)
                        {
                            Database.sosiNivå = sosiNivå;
                        }
                    }
                    else if (linjeAr[0] == "...ENHET")
                    {
                        enhet = Convert.ToDouble(linjeAr[1], ci);
                        // The project keeps the smallest unit seen, with 0 meaning unset.
                        if (Database.enhet == 0 || enhet < Database.enhet)
                        {
                            Database.enhet = enhet;
                        }
                    }
                    else if (linjeAr[0] == "...ORIGO-NØ")
                    {
                        // Both origin values must be integer text for Convert.ToInt64.
                        origoN = Convert.ToInt64(linjeAr[1]);
                        origoØ = Convert.ToInt64(linjeAr[2]);
                    }
                    // Reading stops at the first object header, so only head lines are read.
                    if (ErGeometri(linjeAr[0]))
                    {
                        break;
                    }
                }
            }
            fil.Close();
            // && short-circuits: if the user declines at the datum check, the version and
            // coordinate checks never run and transformere stays false.
            return (SjekkDatum() && SjekkVersjon() && SjekkKoordsys());
        }
        /// <summary>
        /// Recognises twelve object header tokens; .HODE and .SLUTT return false.
        /// </summary>
        private bool ErGeometri(string tekst2)
        {
            switch (tekst2)
            {
                case ".PUNKT": return true;
                case ".KURVE": return true;
                case ".FLATE": return true;
                case ".TEKST": return true;
                case ".LINJE": return true;
                case ".BUEP": return true;
                case ".BUE": return true;
                case ".SVERM": return true;
                case ".TRASE": return true;
                case ".KLOTOIDE": return true;
                case ".OBJEKT": return true;
                case ".SYMBOL": return true;
                default: return false;
            }
        }
        /// <summary>
        /// Accepts an optional leading '-' followed only by ASCII digits: "-12" passes, while "-",
        /// "+5", "1.5" and "" fail.
        /// </summary>
        private static bool IsInteger(string tekst)
        {
            if (tekst == null)
            {
                return false;
            }
            int length = tekst.Length;
            if (length == 0)
            {
                return false;
            }
            int i = 0;
            if (tekst[0] == '-')
            {
                if (length == 1)
                {
                    return false;
                }
                i = 1;
            }

            for (; i < length; i++)
            {
                char c = tekst[i];
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Resets per-object state. The height sign defaults to positive until ..NØD appears.
        /// </summary>
        private void SetStandardVerdier()
        {
            teller = 0;
            egsTeller = 0;
            høyde = true;
            linjeAr = null;
        }
        /// <summary>
        /// Control.Invoke blocks until the dialog closes, so brukerValg holds the answer before it
        /// is tested.
        /// </summary>
        private bool Fortsette(string melding)
        {
            Application.OpenForms[0].Invoke(new Action(() => //hovedvinduet: ActiveForm kan være tom rett etter fildialogen
            {
                brukerValg = MessageBox.Show(melding, "Advarsel", MessageBoxButtons.YesNo);
            }));
            if (brukerValg == DialogResult.Yes)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Sizing pass: it counts all object headers for nyeObjekter and the largest vertex and
        /// property counts for one object, with progress running from 0 to 0.2.
        /// </summary>
        private void FinnMengder()
        {
            // Leser stream og finner totalt antall objekter og vertekser
            // Må gjøres av minnehensyn og for å vite hvor mye som kan plasseres i databasen av array
            nyeObjekter = 0;
            fil = new StreamReader(filnavn, Encoding.GetEncoding(tegns));
            Stream str = fil.BaseStream;
            double filLengde = str.Length;
            // Both counts are upper bounds: every non-integer line, including ..REF, ..NØ and head
            // lines, counts as a property, and every line with an integer first token counts as a
            // vertex.
            int tellKoord = 0, tellEgs = 0;
            maksKoordinater = 0;
            maksEgenskaper = 0;
            while ((linje = fil.ReadLine()) != null)
            {
                linje = linje.Trim();
                if (linje.Length > 0)
                {
                    linjeAr = Regex.Split(linje, @"\s+");
                    if (ErGeometri(linjeAr[0]))
                    {
                        nyeObjekter++;
                        progresjon.Report(0.20 * (str.Position / filLengde));

                        // The counts of the object just ended are folded into the maxima when the
                        // next header appears.
                        maksKoordinater = Math.Max(maksKoordinater, tellKoord);
                        maksEgenskaper = Math.Max(maksEgenskaper, tellEgs);
                        tellKoord = 0;
                        tellEgs = 0;
                    }
                    else if (IsInteger(linjeAr[0]))
                    {
                        tellKoord++;
                    }
                    else if (linjeAr[0] == ".SLUTT")
                    {
                        progresjon.Report(0.20 * (str.Position / filLengde));

                        maksKoordinater = Math.Max(maksKoordinater, tellKoord);
                        maksEgenskaper = Math.Max(maksEgenskaper, tellEgs);
                        tellKoord = 0;
                    }
                    else
                        tellEgs++;
                }
            }
            fil.Close();
            return;
        }
        /// <summary>
        /// The first import sets the project datum. A different datum afterwards only asks whether
        /// to continue, and heights are never converted.
        /// </summary>
        private bool SjekkDatum()
        {
            if (Database.vertikaltDatum == null)
            {
                Database.vertikaltDatum = vertikaltDatum;
            }
            else if (Database.vertikaltDatum != vertikaltDatum)
            {
                melding = "Vertikalt datum i filen, er ikke lik datum satt for prosjektet." + Environment.NewLine + "Programmet støtter per dags dato ikke vertikale transformasjoner." + Environment.NewLine + "Ønsker du å importere filen til datumet som er satt i prosjektet?";
                return Fortsette(melding);
            }
            return true;
        }
        /// <summary>
        /// A project version of 0 means unset. After a confirmed mismatch, the higher of the two
        /// versions is kept.
        /// </summary>
        private bool SjekkVersjon()
        {
            if (Database.sosiVersjon == 0)
            {
                Database.sosiVersjon = sosiVersjon;
            }
            else if (Database.sosiVersjon != sosiVersjon)
            {
                melding = "Sosiversjonen i filen, er ikke lik sosiversjonen satt for prosjektet." + Environment.NewLine
                    + "Ønsker du å importere filen og dermed blande objekt-definisjoner?" + Environment.NewLine
                         + "Programmet kommer da til å sette den høyeste sosiversjonen som gjeldende";
                if (!Fortsette(melding))
                    return false;
                Database.sosiVersjon = Math.Max(Database.sosiVersjon, sosiVersjon);
            }
            return true;
        }
        /// <summary>
        /// Runs only when the file's system code differs from the project's. It prepares one
        /// transformer from the file's projection and one into the project's projection, then asks
        /// for consent.
        /// </summary>
        private bool SjekkKoordsys()
        {
            if (Database.koordSys != koordSys)
            {
                //Får inn CRSWKT
                transInn = new KoordinatTransformasjoner();
                transUt = new KoordinatTransformasjoner();

                CRSInn = transInn.NrTilNavn(koordSys);
                CRSDB = transUt.NrTilNavn(Database.koordSys);
                // An unknown file system returns the user's answer directly, and the coordinates
                // are then stored without transformation.
                if (string.IsNullOrEmpty(CRSInn))
                {
                    melding = "Koordinatsystemet i filen er ukjent." +
                        "Koordinatene kan dermed ikke transformeres." +
                        Environment.NewLine + "Ønsker du å importere filen direkte til koordinatsystemet som er satt i prosjektet?";
                    return Fortsette(melding);
                }

                if (CRSInn.Contains("UTM"))
                    transInn.ParamUTMTilGeodetisk(CRSInn);
                else
                    transInn.ParamNTMTilGeodetisk(CRSInn);

                if (CRSDB.Contains("UTM"))
                    transUt.ParamGeodetiskTilUTM(CRSDB);
                else
                    transUt.ParamGeodetiskTilNTM(CRSDB);


                melding = "Koordinatsystemet i filen er ikke lik koordinatsystemet satt for prosjektet." + Environment.NewLine
                    + "Ved å importere filen blir koordinatene transformert til koordinatsystemet som er satt i prosjektet." + Environment.NewLine
                    + "Ønsker du å importere filen?";
                if (!Fortsette(melding))
                    return false;
                // Only a confirmed transformation turns on conversion in SkrivTilDatabase.
                transformere = true;
            }
            return true;
        }
    }
    /// <summary>
    /// Data-only holder with no logic of its own.
    /// </summary>
    class Terrengmodell
    {
        /// <summary>
        /// Each entry holds three integers.
        /// </summary>
        public System.Collections.Generic.List<(int, int, int)> triangler;
        /// <summary>
        /// Maps an integer key to north, east and height values.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, (double Nord, double Øst, double høyde)> punkt;
    }
}
