using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SOSI_Redigering
{
    static class GrafiskeObjekter
    {
        //Statiske variabler
        static readonly double ro = 180 / Math.PI;                          //omregningstall fra radianer til grader
        public static string WMStjeneste = "http://openwms.statkart.no/skwms1/wms.topo4?VERSION=1.3.0";           //webadresse til topografiske kart
        public static string WMSlag = "Hoydelag,Arealdekkeflate,Vannflate,fkb_vann,Vannkontur,Elver,Hoydekurver,Veger,Jernbane,Veg,Bygning";                //datalag på wms
        public static Image kart;                         //variabel for bitmapet med det valgte kartet
        public static double nordl;                       //nord-grense på aktivt kart i nord-retning
        public static double sørl;                        //sør-grense på aktivt kart i nord-retning
        public static double vestl;                       //vest-grense på aktivt kart i øst-retning
        public static double østl;                        //øst-grense på aktivt kart i øst-retning
        static double nyNordl;
        static double nySørl;
        static double nyVestl;
        static double nyØstl;
        public static double høyde;                       //aktivt kartbildevindu høyde i piksler
        public static double bredde;                      //aktivt kartbildevindu bredde i piksler
        public static bool kartAktivt;                    //parameter for å indikere om det aktive viduet viser kart(true) eller ikke(false)
        static SolidBrush permKostFlate = new SolidBrush(Color.Gray);       //fargen på flatene
        static Pen permPenLin = new Pen(Color.Black, 2);                    //fargen på linjene, kurvene og buene
        static SolidBrush permKostPkt = new SolidBrush(Color.Black);        //fargen på punktene
        static Pen valgtPenLin = new Pen(Color.Cyan, 4);                    //fargen på valgte objekter av type kurver, buer og linjer
        static SolidBrush valgtKost = new SolidBrush(Color.Cyan);           //fargen på valgte objekter

        static SolidBrush tekstKost = new SolidBrush(Color.Black);      //fargen på tekstene
        static GraphicsState tilstand;                                      //variabel for å lagre tranformeringsstatus

        /// <summary>
        /// Beregner kartets koordinater ut fra kartsenter og total utstrekning i bredden
        /// </summary>
        /// <param name="N">Kartets senterkoordinat i nord-retning</param>
        /// <param name="Ø">Kartets senterkoordinat i øst-retning</param>
        /// <param name="utstrekning">Kartets utstrekning i øst-retning(bredden)</param>
        public static void ZoomeTil(double N, double Ø, double utstrekning)
        {
            // The given extent is applied to the shorter window side, and the longer side is
            // scaled by the window's aspect ratio. With bredde 800, høyde 400 and utstrekning
            // 1000, the north span is 1000 and the east span is 2000. Assumes høyde and bredde are
            // nonzero.
            if (høyde <= bredde)
            {
                nordl = N + utstrekning * 0.5d;
                sørl = N - utstrekning * 0.5d;

                vestl = Ø - utstrekning * 0.5d * bredde / høyde;
                østl = Ø + utstrekning * 0.5d * bredde / høyde;
            }
            else
            {

                vestl = Ø - utstrekning * 0.5d;
                østl = Ø + utstrekning * 0.5d;

                nordl = N + utstrekning * 0.5d * høyde / bredde;
                sørl = N - utstrekning * 0.5d * høyde / bredde;
            }
        }
        /// <summary>
        /// Beregner kartkoordinatene I nord-øst-sør-vest-retning ut fra skjermbildets koordinattransformasjonsgrenser X(min,maks), Y(min,maks)
        /// </summary>
        /// <param name="e">mouseeventargs for å henta musekoordinater i skjermkoordinatsystemet</param>
        public static void Zoome(MouseEventArgs e)
        {
            //Beregner nye kartgrenser

            if (e.Delta > 0) //inn-zoomer
            {
                // Zooming in halves the span while keeping the map point under the cursor fixed.
                // For example, with width 1000, bredde 800 and X 200 (a quarter across), nyVestl =
                // vestl + 125 and nyØstl = østl - 375, giving 500 units with the cursor point
                // still a quarter across. bredde is double, so e.X / (bredde * 2) is not integer
                // division.
                nyVestl = vestl + e.X / (bredde * 2) * (østl - vestl);
                nyØstl = østl - (0.5d - e.X / (bredde * 2)) * (østl - vestl);
                nyNordl = nordl - e.Y / (høyde * 2) * (nordl - sørl);
                nySørl = sørl + (0.5d - e.Y / (høyde * 2)) * (nordl - sørl);
            }
            else //ut-zoomer
            {
                // Zooming out doubles the span about the cursor point. With the same numbers,
                // nyVestl = vestl - 250 and nyØstl = østl + 750, giving 2000 units. Screen Y grows
                // downward from nordl, so e.Y is measured from the north edge.
                nyVestl = vestl - e.X / bredde * (østl - vestl);
                nyØstl = østl + (1 - e.X / bredde) * (østl - vestl);
                nyNordl = nordl + e.Y / høyde * (nordl - sørl);
                nySørl = sørl - (1 - e.Y / høyde) * (nordl - sørl);
            }
            //Overfører de nye grensene til kartgrensene
            vestl = nyVestl;
            østl = nyØstl;
            nordl = nyNordl;
            sørl = nySørl;
        }
        /// <summary>
        /// Beregning av objektets skjermkoordinater for type LINJE eller KURVE
        /// </summary>
        /// <param name="obj">geometriobjektets indeks</param>
        /// <param name="retning">geometriobjektets rekkefølge(Fram/Revers)</param>
        /// <returns>array med skjermkoordinater som Point-objekter</returns>
        public static System.Drawing.Point[] BeregnLinje(int obj, string retning)
        {
            int nl = Database.GeomObj[obj].Coord.GetLength(0);                     //antall i 1. dimensjon 
            System.Drawing.Point[] punkt = new System.Drawing.Point[nl];
            //Transformasjonsberegninger, koordinater i skjermens nord-øst og null-punkt
            if (retning == "Fram")
            {
                for (int k = 0; k < nl; k++)
                {
                    // Coord column 0 is north and column 1 is east. Screen Y = (nordl - N) /
                    // (nordl - sørl) * høyde, so north is at the top. For example, with nordl
                    // 1000, sørl 0, høyde 500 and N 800, Y = 100.
                    double? temp0 = (nordl - Database.GeomObj[obj].Coord[k, 0]);      //mellomlagring N-verdi
                    double temp1 = (nordl - sørl);                                   //mellomlagring Nmax-Nmin
                    double? temp2 = temp0 / temp1 * høyde;                            //mellomlagring tall

                    double? data0 = (Database.GeomObj[obj].Coord[k, 1] - vestl);      //mellomlagring Ø-verdi
                    double data1 = (østl - vestl);                                   //mellomlagring Ømax-Ømin
                    double? data2 = data0 / data1 * bredde;                           //mellomlagring tall

                    // Convert.ToInt32 rounds to the nearest integer, with midpoints to even. It
                    // throws when the value is outside the Int32 range.
                    int Spunkt_Y = Convert.ToInt32(temp2);                           //skjermkoordinat i nord-retning
                    int Spunkt_X = Convert.ToInt32(data2);                           //skjermkoordinat i øst-retning
                    punkt[k] = new Point(Spunkt_X, Spunkt_Y);                       //koordinatpunktet i skjermpunkt og legges i arrayet
                }
            }
            else if (retning == "Revers")
            {
                // The array is filled from the front, so punkt[0] holds the last stored
                // coordinate. For any retning other than "Fram" or "Revers", every point stays
                // (0,0).
                for (int k = nl - 1; k >= 0; k--)
                {
                    double? temp0 = (nordl - Database.GeomObj[obj].Coord[k, 0]);      //mellomlagring N-verdi
                    double temp1 = (nordl - sørl);                                   //mellomlagring Nmax-Nmin
                    double? temp2 = temp0 / temp1 * høyde;                            //mellomlagring tall

                    double? data0 = (Database.GeomObj[obj].Coord[k, 1] - vestl);      //mellomlagring Ø-verdi
                    double data1 = (østl - vestl);                                   //mellomlagring Ømax-Ømin
                    double? data2 = data0 / data1 * bredde;                           //mellomlagring tall

                    int Spunkt_Y = Convert.ToInt32(temp2);                           //skjermkoordinat i nord-retning
                    int Spunkt_X = Convert.ToInt32(data2);                           //skjermkoordinat i øst-retning
                    punkt[(nl - k) - 1] = new Point(Spunkt_X, Spunkt_Y);            //koordinatpunktet i skjermpunkt og legges i arrayet
                }
            }
            return punkt;
        }
        /// <summary>
        /// Beregning av objektets skjermkoordinater for type PUNKT, enkeltpunkt eller med sverm spesifisert
        /// </summary>
        /// <param name="obj">geometriobjektets indeks</param>
        /// <param name="st">størrelsen i piksler</param>
        /// <param name="pNr">spesifisert punktnummer hvis et geometriobjekt er av typen SVERM</param>
        /// <returns>array med skjermkoordinater som Point-objekter</returns>
        public static Point[] BeregnPunkt(int obj, int st, int pNr=0)
        {
            Point[] firkant = new Point[4];
            try
            {
                double? temp0 = nordl - Database.GeomObj[obj].Coord[pNr, 0];
                double temp1 = nordl - sørl;
                double? temp2 = temp0 / temp1 * høyde;

                double? data0 = Database.GeomObj[obj].Coord[pNr, 1] - vestl;
                double data1 = østl - vestl;
                double? data2 = data0 / data1 * bredde;

                int firkantSenter_Y = Convert.ToInt32(temp2);
                int firkantSenter_X = Convert.ToInt32(data2);

                // The square has half-side st around the centre. Screen Y grows downward, so
                // firkant[0] is the lower-left corner. If the lookup throws, for example when pNr
                // is out of range, four (0,0) points are returned.
                firkant[0] = new Point(firkantSenter_X - st, firkantSenter_Y + st);
                firkant[1] = new Point(firkantSenter_X + st, firkantSenter_Y + st);
                firkant[2] = new Point(firkantSenter_X + st, firkantSenter_Y - st);
                firkant[3] = new Point(firkantSenter_X - st, firkantSenter_Y - st);
            }
            catch
            {

            }
            return firkant;  //array av posisjonskoordinater i skjerm
        }
        /// <summary>
        /// Laster ned ett gitt bilde(bitmap) ifra en WMS-tjeneste ut fra valgt datalag til parametrene
        /// nordl, sørl, østl, vestl, høyde, bredde
        /// </summary>
         public static void NyttKart()
        {
            string størrelse = "&WIDTH=" + bredde.ToString() + "&HEIGHT=" + høyde.ToString();
            string box = BeregnBox();
            
                try
                {
                   string forespørsel = $"&REQUEST=GetMap&CRS=EPSG:{Database.WMSCRS}&FORMAT=image/png&SERVICE=WMS&LAYERS={WMSlag}{box}{størrelse}";
                   using (WebResponse webresp = WebRequest.Create(WMStjeneste + forespørsel).GetResponse())
                   {
                       using (Stream strøm = webresp.GetResponseStream())
                       {
                           // Image.FromStream needs its stream for the image's lifetime. Copying
                           // into a new Bitmap lets the response stream be closed.
                           using (Image bilde = Image.FromStream(strøm)) //bildet kopieres, strømmen lukkes
                               kart = new Bitmap(bilde);
                       }
                   }
                }
                catch
                {
                    // On any failure the map is cleared, so the caller draws without a background.
                    MessageBox.Show("Det oppstod et problem når kartet skulle hentes fra server.");
                    kart = null;
                }
        }
        /// <summary>
        /// Bereger koordinatene for kartbildets dekningsområde
        /// </summary>
        /// <returns>string med data for boksens MINX, MINY, MAXX og MAXY-koordinater</returns>
        static string BeregnBox()
        {
            // ToString uses the current culture, which may write a decimal comma. It is replaced
            // with a point because the comma also separates the BBOX values.
            string minX = vestl.ToString().Replace(',', '.');
            string minY = sørl.ToString().Replace(',', '.');
            string maxX = østl.ToString().Replace(',', '.');
            string maxY= nordl.ToString().Replace(',', '.');
            // BBOX order is west, south, east, north.
            string bx = "&BBOX=" + minX + "," + minY + "," + maxX + "," + maxY;
            return bx;
        }
        /// <summary>
        /// Oppdaterer vinduets høyde og bredde når vinduet blir skalert i 
        /// Hjelpemetode, kaller på dette med "NyttKart";
        /// <param name="nyBredde">vinduets nye bredde i piksler</param>
        /// <param name="nyHøyde">vinduets nye høyde i piksler</param>
        /// </summary>
        public static void NyStørrelse(int nyBredde, int nyHøyde)
        {
            // On resize the north-west corner and the map units per pixel are kept; only the east
            // and south edges move. For example, bredde 800 to 1000 with an east span of 2000
            // gives 2500. Assumes the previous bredde and høyde are nonzero.
            if (nyBredde != bredde || nyHøyde != høyde)
            {
                nyØstl = vestl + (østl - vestl) * nyBredde / bredde;
                nySørl = nordl - (nordl - sørl) * nyHøyde / høyde;
                østl = nyØstl;
                sørl = nySørl;
                bredde = nyBredde;
                høyde = nyHøyde;
            }
            // Hvis vilkårene er oppfylt, kalles metoden NyttKart for å laste ned eller oppdatere det nye kartet på nytt.
            if (kart != null && kartAktivt)
            {
                NyttKart();
            }
        }
        /// <summary>
        /// Teggner buer av typen BUEP ut fra posisjonsparametre
        /// </summary>
        /// <param name="obj">rad i databasen hvor bue-parameter finnes</param>
        /// <returns>rektanglelenes koordinater i pixel</returns>
        public static Rectangle BeregnBueRektangel(int obj)
        {
           // This is the bounding square of the circle in pixels: the centre's screen position
           // minus the radius scaled separately on each axis.
           Rectangle buePara= new Rectangle(
               Convert.ToInt32((Database.GeomObj[obj].Senter[1] - vestl) / (østl - vestl) * bredde
               - Database.GeomObj[obj].Radius / (østl - vestl) * bredde),      //venstre topp-hjørne i øst-retning

               Convert.ToInt32((nordl - Database.GeomObj[obj].Senter[0]) / (nordl - sørl) * høyde
               - Database.GeomObj[obj].Radius / (nordl - sørl) * høyde),       //venstre topp-hjørne i nord-retning

               Convert.ToInt32(Database.GeomObj[obj].Radius / (østl - vestl) * bredde * 2),            //bredde
               Convert.ToInt32(Database.GeomObj[obj].Radius / (nordl - sørl) * høyde * 2)              //høyde
       
               );
            
            // A radius under half a pixel rounds to zero. Width and height are kept at least 1
            // pixel.
            if (buePara.Width <= 0)
                buePara.Width = 1;
            if (buePara.Height <= 0)
                buePara.Height = 1;

            return buePara;
        }
        /// <summary>
        /// Beregning av skjermplassen til buer av typen BUEP
        /// </summary>
        /// <param name="obj">target objekt i array</param>
        /// <param name="retning">variasjon på valgt bue</param>
        /// <returns></returns>
        public static float[] BeregnBueVinkler(int obj, string retning)
        {
            float[] buePunkt = new float[2];                            //array som skal inneholde 2 tall av typen float
            // GDI+ measures angles clockwise because screen Y points down, while map angles turn
            // the other way. That is why the degrees are negated. Vinkel0 is the start and Vinkel
            // the sweep, and the sign of retning decides the sweep direction.
            if (Database.GeomObj[obj].retning <= 0 && retning == "Fram")
            {
                buePunkt[0] = (0-(float)((Database.GeomObj[obj].Vinkel0) * ro));     //target bueobjektet til å starte med
                buePunkt[1] = (0-(float)((Database.GeomObj[obj].Vinkel) * ro));      //target bueobjektet til å bestemme størrelsen med
            }
            else if (retning == "Fram")
            {
                buePunkt[0] = (0 - (float)((Database.GeomObj[obj].Vinkel0) * ro));    //target bueobjektet til å starte med
                buePunkt[1] = ((float)((Database.GeomObj[obj].Vinkel) * ro));     //target bueobjektet til å bestemme størrelsen med
            }
            else if(Database.GeomObj[obj].retning <= 0 )
            {
                // Revers starts at the far end and sweeps back, so the arc ends where Fram starts
                // and a flate ring stays continuous. For example, with Vinkel0 90° and Vinkel 45°
                // and retning <= 0, Fram is start -90, sweep -45, and Revers is start -135, sweep
                // +45.
                buePunkt[0] = (0 - (float)((Database.GeomObj[obj].Vinkel0 + Database.GeomObj[obj].Vinkel) * ro));     //target bueobjektet til å starte med
                buePunkt[1] = ((float)((Database.GeomObj[obj].Vinkel) * ro));      //target bueobjektet til å bestemme størrelsen med
            }
            else
            {
                // For retning > 0 the Revers start is Vinkel0 - Vinkel, because the Fram sweep is
                // positive. The arc ends at -Vinkel0.
                buePunkt[0] = (0 - (float)((Database.GeomObj[obj].Vinkel0 - Database.GeomObj[obj].Vinkel) * ro));    //target bueobjektet til å starte med
                buePunkt[1] = (0 - (float)((Database.GeomObj[obj].Vinkel) * ro));     //target bueobjektet til å bestemme størrelsen med
            }
            return buePunkt;                                            //arrayet med posisjonsverdier som blir brukt til å tegne FLATE
        }
        /// <summary>
        /// Beregning av skjermkoordinater for flater med polygoner, både med buer og kurver
        /// </summary>
        /// <param name="obj">rad i databasen som skal tegnes</param>
        /// <param name="poly">default 0</param>
        /// <returns></returns>
        public static GraphicsPath BeregnFlate(int obj, int poly = 0)
        {
            //Skjermberegninger av flaten, tar utgangspunkt i at flaten starter fra 0
            GraphicsPath Path = new GraphicsPath();
            int antPkt = Database.GeomObj[obj].Referanser[poly].Length;
            int spkt;
            string retn;
            Rectangle bueR;         //for å legge til prosedyrens returverdi
            float[] bueP;           /// for å legge til prosedyrens returverdi
            ///for å kunne legge til i flate med polygoner  
            for (int k = 0; k < antPkt; k++)
            {
                // A reference is a signed 1-based object number. Its sign selects the traversal
                // direction, and Math.Abs(spkt) - 1 gives the array index. A zero reference gives
                // index -1 and throws. Referenced types other than KURVE, LINJE and BUEP are
                // skipped.
                spkt = Database.GeomObj[obj].Referanser[poly][k];
                ///Type KURVE, LINJE
                if (Database.GeomObj[Math.Abs(spkt) - 1].Type == "KURVE" || Database.GeomObj[Math.Abs(spkt) - 1].Type == "LINJE")
                {
                    if (spkt > 0)
                    { retn = "Fram"; }
                    else
                    { retn = "Revers"; }
                    // AddLines and AddArc extend the current figure and join it to the previous
                    // end point. The order and direction of the references therefore decide the
                    // shape of the ring.
                    Path.AddLines(BeregnLinje(Math.Abs(spkt) - 1, retn));
                }
                ///Type BUE
                else if (Database.GeomObj[Math.Abs(spkt) - 1].Type == "BUEP")
                {
                    bueR = BeregnBueRektangel(Math.Abs(spkt) - 1);
                    if (spkt > 0)
                    { retn = "Fram"; }
                    else
                    { retn = "Revers"; }
                    bueP = BeregnBueVinkler(Math.Abs(spkt) - 1, retn);
                    Path.AddArc(bueR, bueP[0], bueP[1]);
                }
            }
            return Path;
        }
        /// <summary>
        /// Sjekker om en gitt punktkoordinat er innenfor kartutsnittet
        /// </summary>
        /// <param name="obj">rad i databasen som skal avgjøres</param>
        /// <returns></returns>
        public static bool PunktInnenfor(int obj)
        {
            bool avgj = false;
            // Only the first coordinate is tested, with strict limits, so a point exactly on the
            // view edge is not drawn.
            if (Database.GeomObj[obj].Coord[0, 0] < nordl && Database.GeomObj[obj].Coord[0, 0] > sørl &&
            Database.GeomObj[obj].Coord[0, 1] < østl && Database.GeomObj[obj].Coord[0, 1] > vestl)
            { avgj = true; }
            return avgj;
        }
        /// <summary>
        /// Sjekker om objektets utstrekning overlapper kartutsnittet
        /// </summary>
        /// <param name="obj">rad i databasen som skal avgjøres</param>
        /// <returns></returns>
        public static bool MaksInnenfor(int obj)
        {
            bool tegn = false;
            // This is a coarse overlap test that compares the object's MinN, MaxN, MinØ and MaxØ
            // with the view limits using strict inequalities. It is used to skip drawing.
            if (Database.GeomObj[obj].MaxN > sørl && Database.GeomObj[obj].MaxN < nordl)
            { tegn = true; }
            else if (Database.GeomObj[obj].MinN > sørl && Database.GeomObj[obj].MinN < nordl &&
            Database.GeomObj[obj].MaxØ > vestl && Database.GeomObj[obj].MaxØ < østl)
            { tegn = true; }
            else if (Database.GeomObj[obj].MinØ > vestl && Database.GeomObj[obj].MinØ < østl)
            { tegn = true; }
            else if (sørl > Database.GeomObj[obj].MinN && sørl < Database.GeomObj[obj].MaxN)
            { tegn = true; }
            else if (nordl > Database.GeomObj[obj].MinN && nordl < Database.GeomObj[obj].MaxN &&
            vestl > Database.GeomObj[obj].MinØ && vestl < Database.GeomObj[obj].MaxØ)
            { tegn = true; }
            else if (østl > Database.GeomObj[obj].MinØ && østl < Database.GeomObj[obj].MaxØ)
            { tegn = true; }
            return tegn;
        }
        /// <summary>
        /// Tegner FLATE-objektene i FLATES-SOSI-laget, skal også fungere for flater med polygoner
        /// </summary>
        /// <param name="e">send med PaintEvent for at flatene skal kunne tegnes</param>
        public static void TegnFlater(PaintEventArgs e)
        {

            GraphicsPath path = new GraphicsPath();
            for (int obj = 0; obj < Database.objTeller; obj++)
            {
                if (Database.GeomObj[obj].Type == "FLATE" && MaksInnenfor(obj))
                {
                    // An exception in one flate, for example a bad reference, is swallowed so the
                    // remaining flater are still painted.
                    try
                    {
                        //Flere PATH legges til "path"
                        path = new GraphicsPath();
                        // Each ring is added as its own figure (connect false). With the default
                        // alternate fill mode, inner rings are left unfilled as holes.
                        for (int k = 0; k < Database.GeomObj[obj].Referanser.Length; k++)
                        {
                            using (GraphicsPath del = BeregnFlate(obj, k))
                                path.AddPath(del, false);
                        }
                        // Color.Empty means the object has no colour of its own, and the shared
                        // default brush or pen is used instead.
                        if (Database.GeomObj[obj].Farge != Color.Empty)
                        {
                            using (SolidBrush kost = new SolidBrush(Database.GeomObj[obj].Farge))
                                e.Graphics.FillPath(kost, path);
                        }
                        else
                        {
                            e.Graphics.FillPath(permKostFlate, path);
                        }
                        path.Dispose();
                    }
                    catch
                    {

                    }
                }
            }
        }
        /// <summary>
        /// Tegner LINJE-og KURVE-objektene i LINJER-SOSI-laget
        /// </summary>
        /// <param name="e">send med PaintEvent for at linjene,kurvene eller buene skal tegnes</param>
        public static void TegnLinjer(PaintEventArgs e)
        {

            float[] bueP;
            Rectangle bueR;
            Point[] koord;
            for (int obj = 0; obj < Database.objTeller; obj++)
            {
                ///Type KURVE og LINJE
                if ((Database.GeomObj[obj].Type == "KURVE" || Database.GeomObj[obj].Type == "LINJE") && MaksInnenfor(obj))
                {
                    koord = BeregnLinje(obj, "Fram");
                    if (Database.GeomObj[obj].Farge != Color.Empty)
                    { using (Pen penn = new Pen(Database.GeomObj[obj].Farge, 2)) e.Graphics.DrawLines(penn, koord); } //tegner objektet med spesifisert farge
                    else
                    { e.Graphics.DrawLines(permPenLin, koord); }
                }
                ///Type BUE
                if (Database.GeomObj[obj].Type == "BUEP" && MaksInnenfor(obj))
                {
                    bueR = BeregnBueRektangel(obj);
                    bueP = BeregnBueVinkler(obj, "Fram");
                    try
                    {
                        if (Database.GeomObj[obj].Farge != Color.Empty)
                        { using (Pen penn = new Pen(Database.GeomObj[obj].Farge, 2)) e.Graphics.DrawArc(penn, bueR, bueP[0], bueP[1]); }
                        else
                        { e.Graphics.DrawArc(permPenLin, bueR, bueP[0], bueP[1]); }
                    }
                    catch
                    {

                    }
                }
            }
        }
        /// <summary>
        /// Tegner PUNKT-og SVERM-objekter i PUNKT-SOSI-laget
        /// </summary>
        /// <param name="e"></param>
        public static void TegnPunkter(PaintEventArgs e)
        {
            Point[] firkant;
            for (int obj = 0; obj < Database.objTeller; obj++)
            {
                if (Database.GeomObj[obj].Type == "PUNKT" && PunktInnenfor(obj))
                {
                    firkant = BeregnPunkt(obj, 2);
                    if (Database.GeomObj[obj].Farge != Color.Empty)
                    { using (SolidBrush kost = new SolidBrush(Database.GeomObj[obj].Farge)) e.Graphics.FillPolygon(kost, firkant); }
                    else
                    { e.Graphics.FillPolygon(permKostPkt, firkant); }
                }
                else if (Database.GeomObj[obj].Type == "SVERM" && MaksInnenfor(obj))
                {
                    // Each SVERM coordinate gets a square of half-side 1, always in the default
                    // point colour.
                    for (int k = 0; k < Database.GeomObj[obj].Coord.GetLength(0); k++)
                    {
                        firkant = BeregnPunkt(obj, 1, k);
                        e.Graphics.FillPolygon(permKostPkt, firkant);
                    }
                }
            }
        }
        /// <summary>
        /// Skriver tekstene i TEKST-SOSI-laget
        /// </summary>
        /// <param name="obj">target-objekt i databasen som skal tegnes</param>
        /// <param name="tekstHøyde">tekstens høyde i piksler</param>
        /// <param name="font">spesifisert Font-objekt</param>
        /// <param name="e">for å sende med aktuelle parametre</param>
        public static void VisTekst(int obj, int tekstHøyde, System.Drawing.Font font, PaintEventArgs e, SolidBrush kost)
        {
            //Alle tekstobjektene
            int tekstY;
            int tekstX;
            int posX;
            int posY;
            string tekst=string.Empty;
            // When several STRENG entries exist, the last one is shown.
            for (int i = 0; i < Database.GeomObj[obj].Egs.GetLength(0); i++)
            {
                if (Database.GeomObj[obj].Egs[i, 0] == "STRENG")
                { tekst = Database.GeomObj[obj].Egs[i, 1]; }
            }
            //normal tegning av tekst
            if (Database.GeomObj[obj].Coord.GetLength(0) < 3 && tekst != string.Empty)
            {
                // With one or two coordinates, the text is anchored at the last coordinate. It is
                // moved up by one text height so it sits above the point.
                int i = Database.GeomObj[obj].Coord.GetLength(0) - 1;
                double? temp0 = nordl - Database.GeomObj[obj].Coord[i, 0];
                double temp1 = nordl - sørl;
                double? temp2 =temp0 / temp1 * høyde;
                double? data0 = Database.GeomObj[obj].Coord[i, 1] - vestl;
                double data1 = østl - vestl;
                double? data2 = data0 / data1 * bredde;
                tekstY = Convert.ToInt32(temp2) - tekstHøyde; 
                tekstX = Convert.ToInt32(data2);
                e.Graphics.DrawString(tekst, font, kost, new Point(tekstX, tekstY));
            }
            //rotert tekst ut fra retningen mellom koordinat[1] og koordinat[2]
            else if (Database.GeomObj[obj].Coord.GetLength(0) > 2 && tekst != string.Empty)
            {
                // The angle comes from the direction between coordinate 1 and coordinate 2. Atan
                // returns between -90° and 90°, so the text is never upside down. It is negated
                // because screen rotation is clockwise.
                float tekstR = (float)(0 - (ro * Math.Atan((Convert.ToDouble(Database.GeomObj[obj].Coord[2, 0]) - Convert.ToDouble(Database.GeomObj[obj].Coord[1, 0])) /
                (Convert.ToDouble(Database.GeomObj[obj].Coord[2, 1]) - Convert.ToDouble(Database.GeomObj[obj].Coord[1, 1])))));
                //tegner teksten med punktet til koordinat[1]
                double? temp0 = nordl - Database.GeomObj[obj].Coord[1, 0];
                double temp1 = nordl - sørl;
                double? temp2 = temp0 / temp1 * høyde;
                double? data0 = Database.GeomObj[obj].Coord[1, 1] - vestl;
                double data1 = østl - vestl;
                double? data2 = data0 / data1 * bredde;
                tekstY = Convert.ToInt32(temp2);
                tekstX = Convert.ToInt32(data2);
                
                // When the north values are equal, the angle is forced to 0. This also covers two
                // coinciding points, where 0/0 would give NaN.
                if (Database.GeomObj[obj].Coord[1, 0] == Database.GeomObj[obj].Coord[2,0])
                    tekstR = 0;

                // The anchor is moved one text height sideways, toward the side that depends on
                // the sign of the angle.
                if (tekstR > 0)
                { posX = tekstX + tekstHøyde; }
                else
                { posX = tekstX - tekstHøyde; }
                posY = tekstY - tekstHøyde;
                DrawRotatedTextAt(e.Graphics, tekstR, tekst, posX, posY, font, kost);
            }
        }

        public static void SkrivTekster(PaintEventArgs e)
        {
            // The text height is pixels per map unit. For example, høyde 600 with a north span of
            // 100 gives 6, so text is drawn only when one map unit is at least 6 pixels.
            int tekstHøyde = (int)Math.Round(høyde / (nordl - sørl));

            
            //sjekker om grensen for tegning av tekst har inntruffet
            if (tekstHøyde < 6) { return; }

            // The size is in points. It is disposed after the loop because every text shares it.
            Font font = new Font("Arial", tekstHøyde);

            //Løkken som loper gjennom de deklarerte objektene fra SOSI-filen
            for (int obj = 0; obj < Database.objTeller; obj++)
            {
                if (Database.GeomObj[obj].Type == "TEKST" && MaksInnenfor(obj))
                {
                    VisTekst(obj, tekstHøyde, font, e, tekstKost);
                }
            }
            font.Dispose();
        }
        ///Tegner tekster med angle
        public static void DrawRotatedTextAt(Graphics gr, float angle, string txt, int x, int y, Font the_font, SolidBrush kost)
        {
            // Save the graphics state.
            tilstand = gr.Save();

            // Any existing transform is dropped so that only the rotation and translation set here
            // apply.
            gr.ResetTransform();

            gr.RotateTransform(angle);

            // Append makes the translation come after the rotation. The text turns about its own
            // origin and is then moved to (x, y).
            gr.TranslateTransform(x, y, MatrixOrder.Append);

            gr.DrawString(txt, the_font, kost, 0, 0);
            // Restoring the saved state undoes the transform for later drawing on the same
            // Graphics.
            gr.Restore(tilstand);
        }
        /// <summary>
        /// Tegner markerte "Selected"-objekter av typene KURVE, LINJE, BUEP, FLATE, PUNKT og TEKST
        /// </summary>
        /// <param name="obj">objektets targetposisjon i databasen</param>
        /// <param name="e">PaintEventArgs for å tegne det valgte objektet</param> 
        public static void TegnValgtObj(int obj, PaintEventArgs e)
        {
            //Tegning av valgt LINJE og KURVE
            if (Database.GeomObj[obj].Type == "KURVE" || Database.GeomObj[obj].Type == "LINJE")
            {
                Point[] kurveline;

                kurveline = BeregnLinje(obj, "Fram");
                e.Graphics.DrawLines(valgtPenLin, kurveline);
            }
            ///Tegning av valgt PUNKT
            else if (Database.GeomObj[obj].Type == "PUNKT")
            {
                Point[] firkant;

                // Selected points are drawn with half-side 5 instead of 2 so they stand out.
                firkant = BeregnPunkt(obj, 5);
                e.Graphics.FillPolygon(valgtKost, firkant);
            }
            ///Tegning av valgt BUE
            else if (Database.GeomObj[obj].Type == "BUEP")
            {
                Rectangle bueRekt;
                float[] bueVinkler;

                bueRekt = BeregnBueRektangel(obj);
                bueVinkler = BeregnBueVinkler(obj, "Fram");
                e.Graphics.DrawArc(valgtPenLin, bueRekt, bueVinkler[0], bueVinkler[1]);
            }
            ///Tegning av valgt FLATE
            else if (Database.GeomObj[obj].Type == "FLATE")
            {
                try
                {
                    GraphicsPath path = new GraphicsPath();
                    for (int k = 0; k < Database.GeomObj[obj].Referanser.Length; k++)
                    {
                        // The rings are joined the same way as in TegnFlater, and everything is
                        // filled with the selection colour.
                        path.AddPath(BeregnFlate(obj, k), false);
                    }

                    e.Graphics.FillPath(valgtKost, path);
                }
                catch
                {

                }
            }
            ///Tegning av valgt TEKST
            else if (Database.GeomObj[obj].Type == "TEKST")
            {
                //tekstens tegn størrelse
                int tekstHøyde = (int)Math.Round((høyde) / (nordl - sørl));
                // A Font size must be above zero. Selected text is still highlighted down to 1
                // pixel per map unit, while normal text stops below 6.
                if (tekstHøyde < 1) { return; } //for liten til en skrift

                Font font = new Font("Arial", tekstHøyde);

                VisTekst(obj, tekstHøyde, font, e, valgtKost);
                font.Dispose();
            }
        }
        public static void ZoomTilData()
        {
            GeometriBeregninger beregn = new GeometriBeregninger();
            double[] dataInnhold = beregn.FinnDataUtstrekning();
            double utstrekningN = dataInnhold[0] - dataInnhold[1];
            double utstrekningØ = dataInnhold[2] - dataInnhold[3];

            // Passing the larger data extent puts it on the shorter window side in ZoomeTil, so
            // all data fits either way. dataInnhold is used as max N, min N, max E, min E, so max
            // minus half the extent is the centre.
            if (utstrekningN > utstrekningØ)
            {
                GrafiskeObjekter.ZoomeTil(dataInnhold[0] - utstrekningN / 2, dataInnhold[2] - utstrekningØ / 2, utstrekningN);
            }
            else
            {
                GrafiskeObjekter.ZoomeTil(dataInnhold[0] - utstrekningN / 2, dataInnhold[2] - utstrekningØ / 2, utstrekningØ);
            }
            if (kartAktivt) { NyttKart(); }

        }
        /// <summary>
        /// Tilordner venstre topp punktet og høyde og bredde en rektangel
        /// </summary>
        /// <param name="senter">objektets senter</param>
        /// <param name="radius">objektets radius angitt i meter</param>
        /// <returns></returns>
        public static Rectangle BeregnMidlBueRektangel(double[] senter, double radius)
        {
            //venstre topp hjørne, øst-retning punktet
          Rectangle buePara = new Rectangle(
              Convert.ToInt32((senter[1] - vestl) / (østl - vestl) * bredde
              - radius / (østl - vestl) * bredde),

          //venstre topp hjørne, nord-retning punktet
              Convert.ToInt32((nordl - senter[0]) / (nordl -sørl) * høyde
              - radius / (nordl - sørl) * høyde),

          //bredde
              Convert.ToInt32(radius / (østl - vestl) * bredde * 2),
          //høyde
              Convert.ToInt32(radius / (nordl - sørl) * høyde * 2)

              );
            //hvis radiusen til bueobjektet er lav, settes høyde og bredde til minimum en.
            if (buePara.Width <= 0)
                buePara.Width = 1;
            if (buePara.Height <= 0)
                buePara.Height = 1;

            return buePara;
        }
        /// <summary>
        /// bestemmer bueobjektets posisjon på skjermen i begge transformasjons retninger
        /// </summary>
        /// <param name="retning">nordpositiv eller sørpositiv</param>
        /// <param name="vinkel0">startvinkelen i radianer</param>
        /// <param name="vinkel">den relative vinkelen i radianer</param>
        /// <returns></returns>
        public static float[] BeregnMidlBueVinkler(double retning, double vinkel0, double vinkel)
        {
            float[] buePunkt = new float[2];
            // This matches the "Fram" cases of BeregnBueVinkler, with the angles given directly in
            // radians.
            if (retning <= 0)
            {
                buePunkt[0] = (0 - (float)(vinkel0 * ro));          //target bueobjektet til å starte med i ett perspektiv
                buePunkt[1] = (0 - (float)(vinkel * ro));           //target bueobjektet til å bestemme størrelsen med
            }
            else
            {
                buePunkt[0] = (0 - (float)(vinkel0 * ro));              //target bueobjektet til å starte med i annet perspektiv
                buePunkt[1] = ((float)(vinkel * ro));              //target bueobjektet til å bestemme størrelsen med
            }
            return buePunkt;                                        //arrayet med posisjonsverdier som blir brukt til å tegne FLATE
        }


    }
}
