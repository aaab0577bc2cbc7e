/*
 * Imports points and curves from an XML file into the shared Database.GeomObj array, reading the
 * file in two passes. Les first calls FinnMengder, which parses the document to count the objects
 * and find the longest coordinate list (through FinnAntKoord). It then passes the object count to
 * Database.SjekkDBStørrelse and calls SkrivTilDatabase, which parses the file again and writes the
 * objects. CgPoint elements become PUNKT objects whose non-blank attributes are stored as
 * properties. Each CoordGeom inside a PlanFeature or Parcel becomes a KURVE whose vertices
 * HentKoord collects in the shared coord buffer, which is sized by the first pass. Writing starts
 * at Database.objTeller and advances the public objTeller field.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace SOSI_Redigering
{
    /// <summary>
    /// Hensikten med denne klassen er å importere punkter og linjer fra xml-filer (CgPoints, PlanFeatures og Parcels)
    /// </summary>
    class XMLImport
    {
        string linje, filnavn, melding;                     // Brukes underveis
        /// <summary>
        /// Token buffer shared by every method here; each Regex split overwrites it, so its content
        /// is only meaningful right after the split that filled it.
        /// </summary>
        string[] linjeAr;                                   // Brukes underveis
        /// <summary>
        /// Scratch buffer for one curve at a time: SkrivTilDatabase allocates it with
        /// maksKoordinater rows, HentKoord fills rows from 0, and the values are copied into a new
        /// array per object, so reusing the buffer for the next curve leaves stored objects
        /// unchanged.
        /// </summary>
        double?[,] coord;                                    // Array til koordinatene, første dim er nr, andre er NØH
        string[,] egsAr;                                    // Array til eventuelle egenskaper
        long origoN = 0, origoØ = 0;                           // delKoordinater
        double enhet;                                       // Koordinatenes enhet (1, 0.1, 0.01, 0.001)    
        string type;                                        // Type geometri (Punkt, Linje, Flate, Tekst) 
        /// <summary>
        /// Number of valid rows HentKoord left in coord; SkrivTilDatabase reads it right after the
        /// call to size the KURVE's own array.
        /// </summary>
        int koordTeller;                                     // Koordinatteller     
        int egsTeller;                                      // Egenskapsteller      
        /// <summary>
        /// Next free index in Database.GeomObj; it starts at Database.objTeller and is incremented
        /// after each stored point or curve, so after Les it equals the start index plus the number
        /// of objects written.
        /// </summary>
        public int objTeller;                               // Teller for objekter
        GeometriBeregninger beregn;                         // Klasse som inneholder beregninger av stedfesting av tekst
        bool lesEgs;                                        // Skal vi lese egenskapene til objektet? Testes for hvert objekt.
        IProgress<double> progresjon;                       // Klasse for arbeidsindikator.
        double sosiVersjon;                                 // enheten i en sosifil
        int sosiNivå;                                       // eventuell nivå i en sosifil
        string koordSys;                                    // Koordinatsystemets type (NØ eller ØN)
        string CRSInn;                                      // Sosifilens koordinatsystem, f.eks. EPSG:25833    
        string CRSDB;                                       // Databasens koordinatsystem
        string vertikaltDatum;                              // Vertikaltdatum i sosifilen. Høyder konverteres til NN2000.
        DialogResult brukerValg;                            // Tilbakemelding fra ev. dialogboks        
        /// <summary>
        /// Built from the current thread culture but with '.' as decimal separator, so a coordinate
        /// such as 6650000.25 parses the same whatever the user's locale.
        /// </summary>
        CultureInfo ci;                                     // CultureInfo er nødvendig når vi leser desimaltall
        int[] idInn;
        int[] idNy;
        int objNr;
        int maxPolyLinjer;
        string referanser;
        string[] polyAr;
        int antPolygon;
        int[] antPolyLinjer;
        string[] polyAr2;
        int gammelObjTeller;

        KoordinatTransformasjoner transInn, transUt;
        bool transformere;
        double[] BrLen, NØ;

        /// <summary>
        /// Counted by FinnMengder as one per CgPoint, PlanFeature and Parcel element, and passed to
        /// Database.SjekkDBStørrelse before anything is written.
        /// </summary>
        int nyeObjekter;                                    // Hvor mange objekter er det i filen? Brukes for å dimensjonere arrayene
        /// <summary>
        /// Starts at 1 and becomes the largest FinnAntKoord result, giving the row count of coord;
        /// a file with no curves still yields a one-row buffer.
        /// </summary>
        int maksKoordinater;                                // Hvor mange koordinater har lengste ledningen? Brukes for å dimensjonere arrayene
        int maksEgenskaper;                                 // Differanse mellom ekte egenskaper og hjelpeegenskaper (prosesser "..")       
        bool høyde;
        /// <summary>
        /// Lesefunksjon for xml-filer
        /// </summary>
        /// <param name="navn">Filens navn</param>
        /// <param name="fremdrift">Arbeidsindikator</param>
        public void Les(string navn, IProgress<double> fremdrift)
        {
            // The order of the steps below matters: FinnMengder must run before SkrivTilDatabase,
            // because SkrivTilDatabase sizes coord from maksKoordinater, and the database size
            // check receives the object count before any object is written.
            filnavn = navn;
            beregn = new GeometriBeregninger();           // Klasse som inneholder beregninger av stedfesting av tekst
            string culture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            ci = new CultureInfo(culture);                  // ci = new CultureInfo("nb-NO");
            // A new CultureInfo is created because its NumberFormat can be changed, which the
            // thread's current culture may not allow.
            ci.NumberFormat.NumberDecimalSeparator = ".";   // Støtter begge delene, "," og "."
            objTeller = Database.objTeller;                       // Tellevariabelen for antall objekter. Skal ikke ta med reserverte null.
            // Keeps the index where this import's first object is written.
            gammelObjTeller = Database.objTeller;
            // Resets per-import state so a second call on the same instance does not inherit
            // values from the first.
            origoN = 0; origoØ = 0;
            enhet = 0;
            transformere = false;

            progresjon = fremdrift;
            FinnMengder();
            Database.SjekkDBStørrelse(nyeObjekter);
            SkrivTilDatabase();
        }

        /// <summary>
        /// Second pass: writes each point and curve to Database.GeomObj at objTeller, in document
        /// order.
        /// </summary>
        void SkrivTilDatabase()
        {
            // One scratch buffer for all curves; its height comes from FinnMengder, so this method
            // must not run before that pass.
            coord = new double?[maksKoordinater, 3];
            XmlDocument doc = new XmlDocument();
            // The file is parsed again; only direct children of the root element named CgPoints,
            // PlanFeatures or Parcels are visited, and anything else is skipped.
            doc.Load(filnavn);
            foreach (XmlNode root in doc.DocumentElement)
            {
                if (root.Name == "CgPoints")
                {
                    foreach (XmlNode geometri in root.ChildNodes)
                    {
                        if (geometri.Name == "CgPoint")
                        {
                            // Trims and splits on any run of whitespace, e.g. ' 6650000.1
                            // 600000.2 12.3 ' gives three tokens, stored as north, east and height
                            // in the coord layout.
                            linjeAr = Regex.Split(geometri.InnerText.Trim(), "\\s+");
                            Database.GeomObj[objTeller] = new Geometri
                            {
                                Type = "PUNKT", Coord = new double?[1, 3]
                            };
                            // Only attributes with a non-blank value become properties, so the
                            // first loop counts them to size Egs exactly; if every attribute is
                            // blank, Egs is left unset rather than allocated empty.
                            if (geometri.Attributes.Count > 0)
                            {
                                int teller = 0;
                                for (int i = 0; i < geometri.Attributes.Count; i++)
                                    if (!string.IsNullOrWhiteSpace(geometri.Attributes[i].Value))
                                        teller++;
                                if (teller != 0)
                                {
                                    // Separate write index, because skipped blank attributes leave
                                    // gaps in i; with id="5", kode="" and navn="A", i runs 0..2
                                    // while rows 0 and 1 of Egs are filled.
                                    int egsTell = 0;
                                    Database.GeomObj[objTeller].Egs = new string[teller, 2];
                                    for (int i = 0; i < geometri.Attributes.Count; i++)
                                    {
                                        if (!string.IsNullOrWhiteSpace(geometri.Attributes[i].Value))
                                        {
                                            Database.GeomObj[objTeller].Egs[egsTell, 0] = geometri.Attributes[i].Name;
                                            Database.GeomObj[objTeller].Egs[egsTell, 1] = geometri.Attributes[i].Value;
                                            egsTell++;
                                        }
                                    }
                                }
                            }
                            Database.GeomObj[objTeller].Coord[0, 0] = Convert.ToDouble(linjeAr[0], ci);
                            Database.GeomObj[objTeller].Coord[0, 1] = Convert.ToDouble(linjeAr[1], ci);
                            // The third token is optional; with only two, the height stays null,
                            // which the nullable Coord type allows.
                            if (linjeAr.Length > 2)
                                Database.GeomObj[objTeller].Coord[0, 2] = Convert.ToDouble(linjeAr[2], ci);
                            objTeller++;
                        }
                    }
                }
                else if (root.Name == "PlanFeatures" || root.Name == "Parcels") //eiendommer leses som linjer, som i FinnMengder
                {
                    foreach (XmlNode planFeature in root.ChildNodes)
                    {
                        if (planFeature.Name == "PlanFeature" || planFeature.Name == "Parcel")
                        {
                            foreach (XmlNode child in planFeature.ChildNodes)
                            {
                                // Every CoordGeom child becomes its own curve, so a feature with
                                // two CoordGeom elements yields two KURVE objects.
                                if (child.Name == "CoordGeom")
                                {
                                    // HentKoord fills coord and sets the field koordTeller, which
                                    // the next statements read; the object's Coord is sized to
                                    // that count, not to the whole buffer.
                                    HentKoord(child);
                                    Database.GeomObj[objTeller] = new Geometri 
                                    { 
                                        Type = "KURVE", Coord = new double?[koordTeller, 3]
                                    };
                                    for (int j = 0; j < koordTeller; j++)
                                    {
                                        Database.GeomObj[objTeller].Coord[j, 0] = coord[j, 0];
                                        Database.GeomObj[objTeller].Coord[j, 1] = coord[j, 1];
                                        Database.GeomObj[objTeller].Coord[j, 2] = coord[j, 2];
                                    }
                                    // Called only after all coordinates are copied, with the index
                                    // of the new curve.
                                    beregn.LagreLinjeMaks(objTeller);
                                    objTeller++;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// First pass: parses the file only to count objects and measure the longest curve, without
        /// touching the database.
        /// </summary>
        void FinnMengder()
        {
            // Counts are reset so repeated imports on one instance do not accumulate.
            nyeObjekter = 0;
            maksKoordinater = 1;
            XmlDocument doc = new XmlDocument();
            doc.Load(filnavn);
            foreach (XmlNode root in doc.DocumentElement)
            {
                if (root.Name == "CgPoints")
                {
                    foreach (XmlNode geometry in root.ChildNodes)
                    {
                        if (geometry.Name == "CgPoint")
                            nyeObjekter++;
                    }
                }
                else if (root.Name == "PlanFeatures")
                {
                    foreach (XmlNode planFeature in root.ChildNodes)
                    {
                        if (planFeature.Name == "PlanFeature")
                        {
                            // One count per PlanFeature, however many CoordGeom children it has.
                            nyeObjekter++;
                            foreach (XmlNode child in planFeature.ChildNodes)
                            {
                                if (child.Name == "CoordGeom")
                                {
                                    // Only the longest curve matters, since coord is one shared
                                    // buffer reused for every curve.
                                    maksKoordinater = Math.Max(maksKoordinater, FinnAntKoord(child));
                                }
                            }
                        }
                    }
                }
                else if (root.Name == "Parcels")
                {
                    foreach (XmlNode parcel in root.ChildNodes)
                    {
                        if (parcel.Name == "Parcel")
                        {
                            // Parcels are counted and measured the same way as PlanFeatures;
                            // SkrivTilDatabase also stores them as curves.
                            nyeObjekter++;
                            foreach (XmlNode child in parcel.ChildNodes)
                            {
                                if (child.Name == "CoordGeom")
                                {
                                    maksKoordinater = Math.Max(maksKoordinater, FinnAntKoord(child));
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the vertices of one CoordGeom element, in document order, into coord rows starting
        /// at 0; it handles Line and IrregularLine children and ignores other element names.
        /// </summary>
        void HentKoord(XmlNode geometri)
        {
            // Last stored point, starting as all null; comparing a double with a null double? by
            // != gives true, so the first Start is always stored.
            double?[] forrigePunkt = new double?[3];
            // This local counter shadows the field and is copied to it at the end, so the field
            // changes only once the whole curve is read.
            int koordTeller = 0;
            foreach (XmlNode element in geometri.ChildNodes)
            {
                if (element.Name == "Line")
                {
                    foreach (XmlNode child in element.ChildNodes)
                    {
                        if (child.Name == "Start" || child.Name == "End")
                        {
                            linjeAr = Regex.Split(child.InnerText.Trim(), "\\s+");
                            // Two tokens mean a 2D point: it is compared on north and east only
                            // and stored with null height. Any other count is read as three values
                            // with height compared too, so a point with the same north and east
                            // but a new height is kept.
                            if (linjeAr.Length == 2)
                            {
                                if (Convert.ToDouble(linjeAr[0], ci) != forrigePunkt[0] || Convert.ToDouble(linjeAr[1], ci) != forrigePunkt[1])
                                {
                                    coord[koordTeller, 0] = forrigePunkt[0] = Convert.ToDouble(linjeAr[0], ci);
                                    coord[koordTeller, 1] = forrigePunkt[1] = Convert.ToDouble(linjeAr[1], ci);
                                    coord[koordTeller, 2] = forrigePunkt[2] = null;
                                    koordTeller++;
                                }
                            }
                            else
                            {
                                if (Convert.ToDouble(linjeAr[0], ci) != forrigePunkt[0] || Convert.ToDouble(linjeAr[1], ci) != forrigePunkt[1] || Convert.ToDouble(linjeAr[2], ci) != forrigePunkt[2])
                                {
                                    coord[koordTeller, 0] = forrigePunkt[0] = Convert.ToDouble(linjeAr[0], ci);
                                    coord[koordTeller, 1] = forrigePunkt[1] = Convert.ToDouble(linjeAr[1], ci);
                                    coord[koordTeller, 2] = forrigePunkt[2] = Convert.ToDouble(linjeAr[2], ci);
                                    koordTeller++;
                                }
                            }
                        }
                    }
                }
                // IrregularLine treats Start and End like Line, including the duplicate check, and
                // also accepts 2D and 3D point lists.
                if (element.Name == "IrregularLine")
                {
                    foreach (XmlNode child in element.ChildNodes)
                    {
                        if (child.Name == "Start" || child.Name == "End")
                        {
                            linjeAr = Regex.Split(child.InnerText.Trim(), "\\s+");
                            if (linjeAr.Length == 2)
                            {
                                if (Convert.ToDouble(linjeAr[0], ci) != forrigePunkt[0] || Convert.ToDouble(linjeAr[1], ci) != forrigePunkt[1])
                                {
                                    coord[koordTeller, 0] = forrigePunkt[0] = Convert.ToDouble(linjeAr[0], ci);
                                    coord[koordTeller, 1] = forrigePunkt[1] = Convert.ToDouble(linjeAr[1], ci);
                                    coord[koordTeller, 2] = forrigePunkt[2] = null;
                                    koordTeller++;
                                }
                            }
                            else
                            {
                                if (Convert.ToDouble(linjeAr[0], ci) != forrigePunkt[0] || Convert.ToDouble(linjeAr[1], ci) != forrigePunkt[1] || Convert.ToDouble(linjeAr[2], ci) != forrigePunkt[2])
                                {
                                    coord[koordTeller, 0] = forrigePunkt[0] = Convert.ToDouble(linjeAr[0], ci);
                                    coord[koordTeller, 1] = forrigePunkt[1] = Convert.ToDouble(linjeAr[1], ci);
                                    coord[koordTeller, 2] = forrigePunkt[2] = Convert.ToDouble(linjeAr[2], ci);
                                    koordTeller++;
                                }
                            }
                        }
                        else if (child.Name == "PntList2D")
                        {
                            linjeAr = Regex.Split(child.InnerText.Trim(), "\\s+");
                            // List points are read in pairs without the duplicate check, and
                            // integer division drops a trailing odd token, so 5 tokens give 2
                            // points. forrigePunkt still tracks the last one, so a following End
                            // equal to it is skipped.
                            for (int i = 0; i < linjeAr.Length / 2; i++)
                            {
                                coord[koordTeller, 0] = forrigePunkt[0] = Convert.ToDouble(linjeAr[i * 2], ci);
                                coord[koordTeller, 1] = forrigePunkt[1] = Convert.ToDouble(linjeAr[i * 2 + 1], ci);
                                coord[koordTeller, 2] = forrigePunkt[2] = null;
                                koordTeller++;
                            }
                        }
                        else if (child.Name == "PntList3D")
                        {
                            linjeAr = Regex.Split(child.InnerText.Trim(), "\\s+");
                            // Same as the 2D list but in triples with a height; 7 tokens give 2
                            // points.
                            for (int i = 0; i < linjeAr.Length / 3; i++)
                            {
                                coord[koordTeller, 0] = forrigePunkt[0] = Convert.ToDouble(linjeAr[i * 3], ci);
                                coord[koordTeller, 1] = forrigePunkt[1] = Convert.ToDouble(linjeAr[i * 3 + 1], ci);
                                coord[koordTeller, 2] = forrigePunkt[2] = Convert.ToDouble(linjeAr[i * 3 + 2], ci);
                                koordTeller++;
                            }
                        }
                    }
                }
            }
            this.koordTeller = koordTeller;
        }
        /// <summary>
        /// Counts the vertices of a CoordGeom to size coord, without parsing numbers. It starts at
        /// 1 and adds one per Line, which matches chained segments where each End is the next Start
        /// (3 chained Lines give 4). IrregularLine adds one per Start and End plus the list points.
        /// </summary>
        int FinnAntKoord(XmlNode geometri)
        {
            int koordTeller = 1;
            foreach (XmlNode element in geometri.ChildNodes)
            {
                if (element.Name == "Line")
                {
                    koordTeller++;
                }
                else if (element.Name == "IrregularLine")
                {
                    foreach (XmlNode child in element.ChildNodes)
                    {
                        if (child.Name == "Start")
                            koordTeller++;
                        else if (child.Name == "End")
                            koordTeller++;
                        else if  (child.Name == "PntList2D")
                        {
                            linjeAr = Regex.Split(child.InnerText.Trim(), "\\s+");
                            // Integer division matches the way HentKoord reads the list, so an odd
                            // trailing token is not counted.
                            koordTeller += linjeAr.Length / 2;
                        }
                        else if (child.Name == "PntList3D")
                        {
                            linjeAr = Regex.Split(child.InnerText.Trim(), "\\s+");
                            koordTeller += linjeAr.Length / 3;
                        }
                    }
                }
            }
            return koordTeller;
        }
        string tegns = "ISO-8859-1"; // Møter på tegnsettfeil på alle tegnsett ikke begynt på "ISO"
    }
}
