using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace SOSI_Redigering
{
    class GeometriBeregninger
    {
        CultureInfo ci;
        /// <summary>
        /// Denne metoden setter kulturen brukt ved tallkonvertering. Vi bør ikke endre kultur for hele programmet (for 
        /// ikke å miste fordelene med f.eks. norske overskrifter.
        /// </summary>
        public void SettParam()
        {
            // A copy of the current culture with only the decimal separator changed. ci stays null
            // until this runs, and ErDesimalTall and SjekkKriterier parse with it.
            string currentCulture = Thread.CurrentThread.CurrentCulture.Name;
            ci = new CultureInfo(currentCulture);
            ci.NumberFormat.NumberDecimalSeparator = ".";
        }
        /// <summary>
        /// Denne beregner her senter og radius til en linje med 3 punkter. Den finner også ut om linjen er mindre enn en halvsirkel.
        /// </summary>
        /// <param name="obj"></param>
        public void BeregnBueP(int obj)
        {
            double N1 = Convert.ToDouble(Database.GeomObj[obj].Coord[0, 0]), Ø1 = Convert.ToDouble(Database.GeomObj[obj].Coord[0, 1]);
            double N2 = Convert.ToDouble(Database.GeomObj[obj].Coord[1, 0]), Ø2 = Convert.ToDouble(Database.GeomObj[obj].Coord[1, 1]);
            double N3 = Convert.ToDouble(Database.GeomObj[obj].Coord[2, 0]), Ø3 = Convert.ToDouble(Database.GeomObj[obj].Coord[2, 1]);
            double kvadratsum2 = Math.Pow(Ø2, 2) + Math.Pow(N2, 2);
            double avst = ((Math.Pow(Ø1, 2) + Math.Pow(N1, 2)) - kvadratsum2) / 2;
            double avst2 = (kvadratsum2 - Math.Pow(Ø3, 2) - Math.Pow(N3, 2)) / 2;
            double d = (Ø1 - Ø2) * (N2 - N3) - (Ø2 - Ø3) * (N1 - N2);
            // The centre solves a 2×2 linear system, and d is its determinant, zero for collinear
            // points. d is inverted only when |d| exceeds 10e-7 (which is 1e-6), so no division by
            // a near-zero value happens.
            if (Math.Abs(d) > 10e-7)
                d = 1 / d;

            double[] senterKoord = new double[2];
            senterKoord[1] = (avst * (N2 - N3) - avst2 * (N1 - N2)) * d;
            senterKoord[0] = ((Ø1 - Ø2) * avst2 - (Ø2 - Ø3) * avst) * d;
            // Senter must be stored before the lines below, which read it back.
            Database.GeomObj[obj].Senter = senterKoord;

            double dotProduct = (N1 - Database.GeomObj[obj].Senter[0]) * (N3 - Database.GeomObj[obj].Senter[0]) + (Ø1 - Database.GeomObj[obj].Senter[1]) * (Ø3 - Database.GeomObj[obj].Senter[1]);
            double magni = Math.Sqrt(Math.Pow(N1 - Database.GeomObj[obj].Senter[0], 2) + Math.Pow(Ø1 - Database.GeomObj[obj].Senter[1], 2));
            double magni2 = Math.Sqrt(Math.Pow(N3 - Database.GeomObj[obj].Senter[0], 2) + Math.Pow(Ø3 - Database.GeomObj[obj].Senter[1], 2));

            Database.GeomObj[obj].Radius = Math.Sqrt(Math.Pow(Database.GeomObj[obj].Senter[1] - Ø1, 2) + Math.Pow(Database.GeomObj[obj].Senter[0] - N1, 2));
            Database.GeomObj[obj].retning = ((N2 - N1) * (Ø3 - Ø2)) - ((Ø2 - Ø1) * (N3 - N2)); //positiv=ccw, negativ=cw, 0=linje

            // Acos only yields 0..π, so LitenBue decides between that angle and 2π minus it.
            if (LitenBue(Database.GeomObj[obj].Coord, senterKoord[0], senterKoord[1]))
            {
                Database.GeomObj[obj].Vinkel = Math.Abs(Math.Acos(dotProduct / (magni * magni2)));

            }
            else
            {
                Database.GeomObj[obj].Vinkel = 2 * Math.PI - Math.Abs(Math.Acos(dotProduct / (magni * magni2)));
            }

            // Start angle, taken at the first point. Together with Vinkel and retning it feeds
            // ErPåBue in FinnUtvalg.
            Database.GeomObj[obj].Vinkel0 = FinnVinkel(Database.GeomObj[obj].Senter[0], Database.GeomObj[obj].Senter[1], N1, Ø1);
        }
        /// <summary>
        /// Same calculation without touching the database. The result is { senterN, senterØ,
        /// radius, retning, vinkel0, vinkel }, and callers index it by position.
        /// </summary>
        public double[] BeregnBueP(double?[,] coord)
        {
            double N1 = Convert.ToDouble(coord[0, 0]), Ø1 = Convert.ToDouble(coord[0, 1]);
            double N2 = Convert.ToDouble(coord[1, 0]), Ø2 = Convert.ToDouble(coord[1, 1]);
            double N3 = Convert.ToDouble(coord[2, 0]), Ø3 = Convert.ToDouble(coord[2, 1]);
            double kvadratsum2 = Math.Pow(Ø2, 2) + Math.Pow(N2, 2);
            double avst = ((Math.Pow(Ø1, 2) + Math.Pow(N1, 2)) - kvadratsum2) / 2;
            double avst2 = (kvadratsum2 - Math.Pow(Ø3, 2) - Math.Pow(N3, 2)) / 2;
            double d = (Ø1 - Ø2) * (N2 - N3) - (Ø2 - Ø3) * (N1 - N2);
            if (Math.Abs(d) > 10e-7)
                d = 1 / d;

            double senterN = ((Ø1 - Ø2) * avst2 - (Ø2 - Ø3) * avst) * d;
            double senterØ = (avst * (N2 - N3) - avst2 * (N1 - N2)) * d;

            double dotProduct = (N1 - senterN) * (N3 - senterN) + (Ø1 - senterØ) * (Ø3 - senterØ);
            double magni = Math.Sqrt(Math.Pow(N1 - senterN, 2) + Math.Pow(Ø1 - senterØ, 2));
            double magni2 = Math.Sqrt(Math.Pow(N3 - senterN, 2) + Math.Pow(Ø3 - senterØ, 2));

            double radius = Math.Sqrt(Math.Pow(senterØ - Ø1, 2) + Math.Pow(senterN - N1, 2));
            double retning = ((N2 - N1) * (Ø3 - Ø2)) - ((Ø2 - Ø1) * (N3 - N2)); //positiv=ccw, negativ=cw, 0=linje

            double vinkel;
            if (LitenBue(coord, senterN, senterØ))
            {
                vinkel = Math.Abs(Math.Acos(dotProduct / (magni * magni2)));

            }
            else
            {
                vinkel = 2 * Math.PI - Math.Abs(Math.Acos(dotProduct / (magni * magni2)));
            }

            double vinkel0 = FinnVinkel(senterN, senterØ, N1, Ø1);
            double[] bueParam = new double[] { senterN, senterØ, radius, retning, vinkel0, vinkel };
            return bueParam;

        }
        public double FinnVinkel(double N_senter, double Ø_senter, double N0, double Ø0)
        {
            double vinkel;
            // The angle is Atan(ΔN/ΔØ), so east is 0 and north is π/2. Points east of the centre
            // give (-π/2, π/2), and points west of it give π plus that, in (π/2, 3π/2); results
            // are not folded into 0..2π. Only the Ø comparison changes the formula, since both
            // branches with Ø0 <= Ø_senter compute the same thing. Example: centre (0,0) with
            // N0=1, Ø0=-1 gives Atan(-1)+π = 3π/4.
            if (N0 <= N_senter && Ø0 <= Ø_senter)
            {
                vinkel = Math.PI + Math.Atan((N0 - N_senter) / (Ø0 - Ø_senter));
            }
            else if (N0 <= N_senter && Ø0 > Ø_senter)
            {
                vinkel = Math.Atan((N0 - N_senter) / (Ø0 - Ø_senter));
            }
            else if (N0 > N_senter && Ø0 <= Ø_senter)
            {
                vinkel = Math.PI + Math.Atan((N0 - N_senter) / (Ø0 - Ø_senter));
            }
            else
            {
                vinkel = Math.Atan((N0 - N_senter) / (Ø0 - Ø_senter));
            }
            return vinkel;
        }
        /// <summary>
        /// Test er posisjonen til punktet "test" langs en sirkel med 'start' er start vinkel, 'slutt' er den totale vinkelen aka
        /// slutt vinkel - start vinkel, og retning er linjas retning som er negativ hvis linja går med urviseren.
        /// Tar ikke hensyn til om linjas lengde er mindre enn en hel sirkel.
        /// </summary>
        /// <param name="start">Linjas start vinkel i radianer</param>
        /// <param name="slutt">Linjas totale vinkel i radianer</param>
        /// <param name="test">Testvinkelen i radianer</param>
        /// <param name="retning">Linjas retning. Hvis den går med uviseren er denne negativ.</param>
        /// <returns>true hvis test er på (innenfor) linjas vinkel '' false hvis ikke '' ALTSÅ: true=på linja false=ikke på linja </returns>
        public bool ErPåBue(double start, double slutt, double test, double retning)
        {
            // Only the size of the arc matters here; its direction comes from retning.
            slutt = Math.Abs(slutt);

            // For retning <= 0, including 0, the arc runs from start towards larger angles.
            // Example: start π/2 and slutt π cover test π (offset π/2) but not test 0 (offset
            // 3π/2).
            if (retning <= 0)
            {
                // Only one 2π is added to a negative difference. Two angles from FinnVinkel differ
                // by less than 2π, so one turn is enough.
                test = (test - start) < 0 ? (test - start) + (2 * Math.PI) : test - start;
                return (test < slutt);


            }
            else
            {//Hepper minus 'slutt' nå.
                // For positive retning the arc runs the other way, so the start is moved back by
                // slutt and the same forward test is used. Example: start π/2 and slutt π give a
                // new start of 3π/2, and test 0 then has offset π/2, which is inside.
                start = ((start - slutt) < 0) ? (start - slutt) + (2 * Math.PI) : start - slutt;
                test = (test - start < 0 ? (test - start) + (2 * Math.PI) : test - start);
                return (test < slutt);
            }


        }
        /// <summary>
        /// Finner alle objekter nærme utvalgets X og Y påvirkes av parameterene foreløpig kun søkeDist som secifiserer hvor
        /// nærme objektet må utvalget være for å tas med
        /// </summary>
        /// <param name="utvN">Nord koordinaten til utvalget</param>
        /// <param name="utvØ">Øst koordinaten til utvalget</param>
        /// <param name="søkeDist">Hvor nære objektet må være for å ta med.</param>
        /// <param name="visTekst">True hvis tekst skal vurderes som interresant</param>
        /// <param name="visPunkt">True hvis punkter skal vurderes som interresant</param>
        /// <param name="visFlate">True hvis flater skal vurderes som interresant</param>
        /// <param name="visLinje">True hvis linjer skal vurderes som interresant</param>
        /// <returns>Utvalget av objekter (array) som potensielt kan være i nærheten av utvalget</returns>
        public int[] FinnUtvalg(double utvN, double utvØ, double søkeDist, bool visTekst, bool visPunkt, bool visFlate, bool visLinje)
        {
            int objTeller = 0; //Hvor mange objekter som er funnet igjennom
            // Room for 100 hits only. The loop stops once the buffer is full, so later objects are
            // never reported even if they are closer.
            int[] temp = new int[100]; //Hvor mange objektet skal ha plass til
            // An empty result is the single element -1, and callers check element 0.
            temp[0] = -1; //-1 values indikerer at ingen objekter er funnet
            // GrafiskeObjekter.høyde divided by nordl - sørl, rounded. Text objects are only
            // hit-tested when this is at least 6.
            int tekstutvalg = (int)Math.Round(GrafiskeObjekter.høyde / (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl));
            for (int i = 0; i < Database.objTeller; i++)
            {
                if (objTeller == 100)
                    break;

                if ((Database.GeomObj[i].Type == "KURVE" || Database.GeomObj[i].Type == "LINJE") & visLinje)
                {
                    if (SjekkKurve(i, utvN, utvØ, søkeDist)) //Sjekker om kurven/linjen er innenfor utvalget
                    {
                        temp[objTeller] = i; //Sender til temp outputen.
                        objTeller++;
                    }
                }
                else if (Database.GeomObj[i].Type == "PUNKT" & visPunkt)
                {
                    if (Math.Sqrt(Math.Pow(utvØ - Convert.ToDouble(Database.GeomObj[i].Coord[0, 1]), 2) +
                      Math.Pow(utvN - Convert.ToDouble(Database.GeomObj[i].Coord[0, 0]), 2)) < søkeDist)
                    {
                        temp[objTeller] = i;
                        objTeller++;
                    }
                }
                else if (Database.GeomObj[i].Type == "BUEP" & visLinje)
                {
                    // Arcs are tested in two steps. The distance from the centre must be within
                    // søkeDist of the radius, and then the point's angle must fall on the arc.
                    if (Math.Abs(Math.Sqrt(Math.Pow((utvØ - Convert.ToDouble(Database.GeomObj[i].Senter[1])), 2) +
                      Math.Pow((utvN - Convert.ToDouble(Database.GeomObj[i].Senter[0])), 2)) - Database.GeomObj[i].Radius) < søkeDist)
                    {
                        double utvVinkel = FinnVinkel(Database.GeomObj[i].Senter[0], Database.GeomObj[i].Senter[1], utvN, utvØ);
                        if (ErPåBue(Database.GeomObj[i].Vinkel0, Database.GeomObj[i].Vinkel, utvVinkel, Database.GeomObj[i].retning))
                        {
                            temp[objTeller] = i;
                            objTeller++;
                        }
                    }
                }
                else if (Database.GeomObj[i].Type == "FLATE" & visFlate)
                {
                    // The box test comes first, and && stops before SjekkFlate, which relies on
                    // utvN lying above MinN.
                    if (Database.GeomObj[i].MaxN > utvN && Database.GeomObj[i].MinN < utvN
                      && Database.GeomObj[i].MaxØ > utvØ && Database.GeomObj[i].MinØ < utvØ && SjekkFlate(i, utvN, utvØ))
                    {
                        //Regner med at å sjekke om flaten er en "hull"/polygon eller om den er et hull
                        //Polygon(og da må inne i med maxN) Hull(og da må være utenfor i hullet)
                        temp[objTeller] = i;
                        objTeller++;

                    }
                }else  if ((Database.GeomObj[i].Type == "TEKST"&&tekstutvalg>=6) & visTekst)
                    {
                    // Texts with one or two coordinates are matched near their first point within
                    // 10×søkeDist. Longer texts are treated like curves within 5×søkeDist.
                    if (Database.GeomObj[i].Coord.GetLength(0) < 3)
                    {
                        if (Math.Sqrt(Math.Pow(utvØ - Convert.ToDouble(Database.GeomObj[i].Coord[0, 1]), 2) +
                            Math.Pow(utvN - Convert.ToDouble(Database.GeomObj[i].Coord[0, 0]), 2)) < søkeDist * 10)
                        {
                            temp[objTeller] = i;
                            objTeller++;
                        }
                    }
                    else if (Database.GeomObj[i].Coord.GetLength(0) > 2 && SjekkKurve(i, utvN, utvØ, søkeDist * 5))
                    {
                        temp[objTeller] = i;
                        objTeller++;
                    }
                }
            }
            // Grows to 1 so the returned array carries the -1 already in temp[0].
            if (objTeller == 0)
                objTeller++;
            int[] utvalg = new int[objTeller];
            for (int i = 0; i < objTeller; i++)
            {
                utvalg[i] = temp[i];
            }
            return utvalg;
        }
        /// <summary>
        /// Sjekker om polygonen er innenfor
        /// </summary>
        /// <param name="obj">Polygon objektet som skal sjekkes</param>
        /// <param name="utvN">Nord koordinaten til utvalget</param>
        /// <param name="utvØ">Øst koordinaten til utvalget</param>
        /// <returns>true hvis flaten er innenfor polygonen, false hvis ikke er innenfor</returns>
        private bool SjekkFlate(int obj, double utvN, double utvØ)
        {
            /*
             * Denne koden beregner hvor mange Polygon linjer som krysser (Np,Øp) til (Ns,Øs) hvor 
             * Np og Øp koordinatene til punktet vi vil finne ut om er innenfor eller utenfor, og Ns,Øs er koordinatene
             * til polygonen og så beregner om linje (Np,Øp)-(Ns,Øs) krysser linjene i Polygonen.
             * Så hvis antall linjer i polygonen krysset av (N,Ø)-(Ns,Øs) er partall kan vi si at (N,Ø) er utenfor polygonen
             * dette er fordi en linje krysser i en inngang og i en utgang dvs two krysninger. 
             * Og i motsetning til hvis det blir et oddetall så kan vi si at punktet (N,Ø) er innenfor polygonen.
             * poly[i]['1'] representerer Ø og poly[i]['0'] representerer N
             * For å forhindre å skrive to av samme kode har jeg lagt til en List gjennom FinnPolyKoord()
             * som tar inn Polygon objektet med det vi har av dens referanser og setter disse i rekkefølge.
             * */
            (List<double> polyN, List<double> polyØ) = FinnPolyKoord(obj);
            // End of the test segment, straight north of the point. The caller has already
            // required utvN > MinN, so adding the full north-south span puts Ns above MaxN, and
            // the segment leaves the area.
            double Ns = utvN + Database.GeomObj[obj].MaxN - Database.GeomObj[obj].MinN;
            bool inni = InnenforPoly(polyN, polyØ, utvN, utvØ, Ns);
            // Ring 0 is the outer boundary and rings 1 and up are holes. A point inside any hole
            // counts as outside the area.
            if (inni)
            {
                for (int i = 1; i < Database.GeomObj[obj].Referanser.Length; i++)
                {
                    (polyN, polyØ) = FinnPolyKoord(obj, i);
                    if (InnenforPoly(polyN, polyØ, utvN, utvØ, Ns))
                        return false; //Returnerer false hvis innerpoly funker til dette blir akseptert som HULL, Hull er iom. utenfor polygoner.
                }
            }
            return inni;
        }
        /// <summary>
        /// Henter referansene og setter dem i riktig rekkefølge og tilføyer dem til en liste.
        /// </summary>
        /// <param name="obj">Polygonet der referansene er hentet fra</param>
        /// <param name="poly">Hvilke referanser skal hentes, 0 er default</param>
        /// <returns>Tilbyr en riktig liste med referanser koordinatene til polygon.</returns>
        private (List<double> polyN, List<double> polyØ) FinnPolyKoord(int obj, int poly = 0)
        {
            List<double> polyN = new List<double>(), polyØ = new List<double>();
            // Referanser[poly] holds signed, 1-based object indices: the object is |ref| - 1, and
            // a negative value means its coordinates are walked in reverse.
            int index = Math.Abs(Database.GeomObj[obj].Referanser[poly][0]) - 1;
            double Ø, N;
            // Seeds the list with the start point of the first reference (its last coordinate if
            // reversed), so the duplicate check below always has a previous point.
            if (Database.GeomObj[obj].Referanser[poly][0] > 0)
            {
                N = Convert.ToDouble(Database.GeomObj[index].Coord[0, 0]);
                Ø = Convert.ToDouble(Database.GeomObj[index].Coord[0, 1]);
            }
            else
            {
                N = Convert.ToDouble(Database.GeomObj[index].Coord[Database.GeomObj[index].Coord.GetLength(0) - 1, 0]);
                Ø = Convert.ToDouble(Database.GeomObj[index].Coord[Database.GeomObj[index].Coord.GetLength(0) - 1, 1]);
            }
            polyN.Add(N);
            polyØ.Add(Ø);

            for (int i = 0; i < Database.GeomObj[obj].Referanser[poly].Length; i++)
            {
                index = Math.Abs(Database.GeomObj[obj].Referanser[poly][i]) - 1;
                if (Database.GeomObj[obj].Referanser[poly][i] > 0)
                {
                    for (int u = 0; u < Database.GeomObj[index].Coord.GetLength(0); u++)
                    {
                        N = Convert.ToDouble(Database.GeomObj[index].Coord[u, 0]);
                        Ø = Convert.ToDouble(Database.GeomObj[index].Coord[u, 1]);
                        // Skips a point equal to the one just added. The shared end point of two
                        // joined references, and the seed itself, therefore appear only once.
                        if (N != polyN[polyN.Count - 1] || Ø != polyØ[polyØ.Count - 1])
                        {
                            polyN.Add(N);
                            polyØ.Add(Ø);
                        }
                    }
                }
                else
                {
                    for (int u = Database.GeomObj[index].Coord.GetLength(0) - 1; u >= 0; u--)
                    {
                        N = Convert.ToDouble(Database.GeomObj[index].Coord[u, 0]);
                        Ø = Convert.ToDouble(Database.GeomObj[index].Coord[u, 1]);
                        if (N != polyN[polyN.Count - 1] || Ø != polyØ[polyØ.Count - 1])
                        {
                            polyN.Add(N);
                            polyØ.Add(Ø);
                        }
                    }
                }
            }
            return (polyN, polyØ);
        }
        /// <summary>
        /// Sjekker om polygonen er innenfor eller om den er utenfor
        /// </summary>
        /// <param name="polyN">Alle Nord koordinatene til en polygon</param>
        /// <param name="polyØ">Alle Øst koordinatene til en polygon</param>
        /// <param name="Np">Punktets Nord koordinat</param>
        /// <param name="Øp">Punktets Øst koordinat</param>
        /// <param name="Ns">Nord koordinaten til en linje som krysser Polygonen</param>
        /// <returns>True hvis det er innenfor polygonen, false hvis ikke</returns>
        private bool InnenforPoly(List<double> polyN, List<double> polyØ, double Np, double Øp, double Ns)
        {
            int krysninger = 0;
            // Edges run from point i to point i+1 with no wrap-around. The outline is closed only
            // when its last point repeats the first.
            for (int i = 0; i < polyN.Count - 1; i++)
            {
                if (LinjerKrysser(polyN, polyØ, i, Np, Øp, Ns)) 
                {
                    krysninger++;
                }
            }
            return krysninger % 2 != 0; //return true hvis OddeTall, false hvis PartallI
        }
        /// <summary>
        /// Tar inn polygonens linjer, regner ut om POLYi og POLYi+1 krysser (Np,Øp)-(Ns,Øp)
        /// </summary>
        /// <param name="polyN">Alle polygonens Nord verdier</param>
        /// <param name="polyØ">Alle polygonens Øst verdier</param>
        /// <param name="i">Hvilken iterasjon i For-løypen for polyN og polyØ</param>
        /// <param name="Np">Punktets Nord koordinat</param>
        /// <param name="Øp">Punktets Øst koordinat</param>
        /// <param name="Ns">Punktets Nord koordinat til en linje som regnes om (Np,Øp)-(Ns,Øp)</param>
        /// <returns>True hvis det kryser, false hvis det ikke gjør det.</returns>
        private bool LinjerKrysser(List<double> polyN,List<double> polyØ, int i,double Np, double Øp, double Ns) 
        {
            
            int[] diffRetning = new int[4];
            double POLY1Ø, POLY1N, POLY2Ø, POLY2N, B1, B2, A1, A2;

            //Polygon regenerering
            POLY1Ø = polyØ[i];
            POLY1N = polyN[i];
            POLY2Ø = polyØ[i + 1];
            POLY2N = polyN[i + 1];

            A1= POLY1Ø;
            B1= POLY1N;
            A2 = POLY2Ø;
            B2 = POLY2N;
            diffRetning[0] = Retning(A1, B1, A2, B2, Øp, Np);

            diffRetning[1] = Retning(A1, B1, A2, B2, Øp, Ns); //For (Ns,Øp)

            A1 = Øp;
            B1 = Ns;
            A2 = Øp;
            B2 = Np;
            // Np and Øp are value parameters reused as scratch. From here on they hold polygon
            // corners, not the test point.
            Øp = POLY1Ø;
            Np = POLY1N;
            diffRetning[2] = Retning(A1, B1, A2, B2, Øp, Np);//For (Np,Øp)-------(Ns,Øp) til POLY1


            Øp = POLY2Ø;
            Np = POLY2N;
            diffRetning[3] = Retning(A1, B1, A2, B2, Øp, Np);//For (Np,Øp)--------(Ns,Øp) til POLY2

            // A crossing needs both conditions. The test point and Ns must lie on different sides
            // of the edge, and the edge ends must lie on different sides of the test segment. A
            // result of 0 (on the line) differs from 1 or 2, so touching also counts.
            return (diffRetning[0] != diffRetning[1] && diffRetning[2] != diffRetning[3]);
        }
        /// <summary>
        /// Sjekker om linja (kurven, spline, klotod etc.) er innenfor utvalget.
        /// </summary>
        /// <param name="i">Kurven</param>
        /// <param name="utvN">Nord koordinaten til utvalget</param>
        /// <param name="utvØ">Øst koordinaten til utvalget</param>
        /// <param name="søkeDist">avstanden som påvirker utvalget</param>
        /// <returns>true hvis kurven er innenfor utvalget(omringede, avhengig av dist), falsehvis ikke.</returns>
        private bool SjekkKurve(int i, double utvN, double utvØ, double søkeDist)
        {
            // The box is widened by søkeDist on every side before any segment is examined. A curve
            // with a single coordinate has no segments and gives false.
            if (Database.GeomObj[i].MaxN >= utvN - søkeDist && Database.GeomObj[i].MinN < utvN + søkeDist &&
              Database.GeomObj[i].MaxØ > utvØ - søkeDist && Database.GeomObj[i].MinØ < utvØ + søkeDist)
            {//Hvis kurven er innenfor MaxN og MinN av utvN
                int totalCoord = Database.GeomObj[i].Coord.GetLength(0);
                for (int u = 0; u < totalCoord - 1; u++)
                {
                    double partMaxN = Math.Max(Convert.ToDouble(Database.GeomObj[i].Coord[u, 0]), Convert.ToDouble(Database.GeomObj[i].Coord[u + 1, 0])),
                       partMinN = Math.Min(Convert.ToDouble(Database.GeomObj[i].Coord[u, 0]), Convert.ToDouble(Database.GeomObj[i].Coord[u + 1, 0])),
                       partMaxØ = Math.Max(Convert.ToDouble(Database.GeomObj[i].Coord[u, 1]), Convert.ToDouble(Database.GeomObj[i].Coord[u + 1, 1])),
                       partMinØ = Math.Min(Convert.ToDouble(Database.GeomObj[i].Coord[u, 1]), Convert.ToDouble(Database.GeomObj[i].Coord[u + 1, 1]));
                  

                    if (partMaxN >= utvN - søkeDist && partMinN < utvN + søkeDist &&
                      partMaxØ > utvØ - søkeDist && partMinØ < utvØ + søkeDist)
                    {
                        // A segment with constant Ø has no finite slope, so the distance is just
                        // the east offset.
                        if (Database.GeomObj[i].Coord[u, 1] == Database.GeomObj[i].Coord[u + 1, 1])
                        {
                            double? avst = utvØ - Database.GeomObj[i].Coord[u, 1];
                            if (Math.Abs(Convert.ToDouble(avst)) < søkeDist)
                                return true;
                        }
                        else
                        {
                            // The segment's line is written as k·Ø - N + c = 0, and the distance
                            // is |k·Ø - N + c| / √(k²+1). This measures to the whole line, and the
                            // box test above keeps it near the segment. Example: segment
                            // (0,0)-(1,1) and point N=0, Ø=1 give k=1, c=0 and a distance of 1/√2
                            // ≈ 0.71.
                            double stigningstall = Convert.ToDouble((Database.GeomObj[i].Coord[u + 1, 0] - Database.GeomObj[i].Coord[u, 0]) /
                              (Database.GeomObj[i].Coord[u + 1, 1] - Database.GeomObj[i].Coord[u, 1]));
                            double A = stigningstall;
                            double B = -1;
                            double C = Convert.ToDouble(Database.GeomObj[i].Coord[u + 1, 0] - stigningstall * Database.GeomObj[i].Coord[u + 1, 1]);
                            double avst = (Convert.ToDouble((A * utvØ) + (B * utvN) + C)) / (Math.Sqrt(Math.Pow(A, 2) + Math.Pow(B, 2)));
                            avst = Math.Abs(avst);
                            if (avst < søkeDist)
                            {
                                return true;
                            }

                        }
                    }
                }
            }
            return false; //denne linjen må være her pga. compilender regner med at visse outer if loops ikke kan treffe true. Den vil ikke kompilere med returnen inni nestet if-løkka.
        }
        /// <summary>
        /// Metoden finner dokumentets utstrekning, dvs., høyeste og laveste koordinatene.
        /// </summary>
        /// <returns>Array med maksN, minN, maxØ, minØ</returns>
        public double[] FinnDataUtstrekning()
        {
            // If no point or line-type object exists, all four values stay 0. FLATE and TEKST
            // objects never widen the extent.
            double[] dataUtstrekning = new double[4];
            int i;
            for (i = 0; i < Database.objTeller; i++)
            {
                if (Database.GeomObj[i].Type == "PUNKT")
                {
                    dataUtstrekning[0] = Convert.ToDouble(Database.GeomObj[i].Coord[0, 0]);
                    dataUtstrekning[1] = Convert.ToDouble(Database.GeomObj[i].Coord[0, 0]);
                    dataUtstrekning[2] = Convert.ToDouble(Database.GeomObj[i].Coord[0, 1]);
                    dataUtstrekning[3] = Convert.ToDouble(Database.GeomObj[i].Coord[0, 1]);
                    break;
                }
                else if (Database.GeomObj[i].Type == "KURVE" || Database.GeomObj[i].Type == "BUEP" || Database.GeomObj[i].Type == "LINJE" || Database.GeomObj[i].Type == "SVERM")
                {
                    dataUtstrekning[0] = Database.GeomObj[i].MaxN;
                    dataUtstrekning[1] = Database.GeomObj[i].MinN;

                    dataUtstrekning[2] = Database.GeomObj[i].MaxØ;
                    dataUtstrekning[3] = Database.GeomObj[i].MinØ;
                    break;
                }

            }
            // i carries over from the first loop, so this starts at the seed object and compares
            // it with itself once.
            for (; i < Database.objTeller; i++)
            {
                if (Database.GeomObj[i].Type == "PUNKT")
                {
                    dataUtstrekning[0] = Math.Max(Convert.ToDouble(Database.GeomObj[i].Coord[0, 0]), dataUtstrekning[0]);
                    dataUtstrekning[1] = Math.Min(Convert.ToDouble(Database.GeomObj[i].Coord[0, 0]), dataUtstrekning[1]);
                    dataUtstrekning[2] = Math.Max(Convert.ToDouble(Database.GeomObj[i].Coord[0, 1]), dataUtstrekning[2]);
                    dataUtstrekning[3] = Math.Min(Convert.ToDouble(Database.GeomObj[i].Coord[0, 1]), dataUtstrekning[3]);
                }
                else if (Database.GeomObj[i].Type == "KURVE" || Database.GeomObj[i].Type == "BUEP" || Database.GeomObj[i].Type == "LINJE" || Database.GeomObj[i].Type == "SVERM")
                {
                    dataUtstrekning[0] = Math.Max(Database.GeomObj[i].MaxN, dataUtstrekning[0]);
                    dataUtstrekning[1] = Math.Min(Database.GeomObj[i].MinN, dataUtstrekning[1]);

                    dataUtstrekning[2] = Math.Max(Database.GeomObj[i].MaxØ, dataUtstrekning[2]);
                    dataUtstrekning[3] = Math.Min(Database.GeomObj[i].MinØ, dataUtstrekning[3]);
                }
            }
            return dataUtstrekning; 
        }

        public bool LitenBue(double?[,] coord, double senterN, double senterØ)
        {
            double AØ, AN, BØ, BN, CØ, CN;
            int[] diffRetning = new int[4];

            AØ = Convert.ToDouble(coord[0, 1]);
            AN = Convert.ToDouble(coord[0, 0]);
            BØ = Convert.ToDouble(coord[2, 1]);
            BN = Convert.ToDouble(coord[2, 0]);
            // True when the segment from the middle point to the centre crosses the chord from the
            // first to the last point. The centre and the middle point then lie on opposite sides
            // of the chord, so the arc is at most a half circle. For an exact half circle the
            // centre lies on the chord, Retning gives 0 there, and the result is also true.
            diffRetning[0] = Retning(AØ, AN, BØ, BN, senterØ, senterN); //for centrum til slutt.

            AØ = Convert.ToDouble(coord[0, 1]);
            AN = Convert.ToDouble(coord[0, 0]);
            BØ = Convert.ToDouble(coord[2, 1]);
            BN = Convert.ToDouble(coord[2, 0]);
            CØ = Convert.ToDouble(coord[1, 1]);
            CN = Convert.ToDouble(coord[1, 0]);
            diffRetning[1] = Retning(AØ, AN, BØ, BN, CØ, CN);//for svingeren til slutt.

            AØ = Convert.ToDouble(coord[1, 1]);
            AN = Convert.ToDouble(coord[1, 0]);
            BØ = senterØ;
            BN = senterN;
            CØ = Convert.ToDouble(coord[0, 1]);
            CN = Convert.ToDouble(coord[0, 0]);
            diffRetning[2] = Retning(AØ, AN, BØ, BN, CØ, CN);// for første koordinaten til slutt.

            AØ = Convert.ToDouble(coord[1, 1]);
            AN = Convert.ToDouble(coord[1, 0]);
            BØ = senterØ;
            BN = senterN;
            CØ = Convert.ToDouble(coord[2, 1]);
            CN = Convert.ToDouble(coord[2, 0]);
            diffRetning[3] = Retning(AØ, AN, BØ, BN, CØ, CN);// For siste koordinaten til slutt

            return (diffRetning[0] != diffRetning[1] && diffRetning[2] != diffRetning[3]);
        }

        /// <summary>
        /// Bruker determinanten til 3x3 matrisen til å deretter regne ut hvilken retning o
        /// </summary>
        /// <param name="ax">Punkt A's første koordinat</param>
        /// <param name="ay">Punkt A's andre koordinat</param>
        /// <param name="bx">Punkt B's første koordinat</param>
        /// <param name="by">Punkt B's andre koordinat</param>
        /// <param name="cx">Punkt C's første koordinat</param>
        /// <param name="cy">Punkt C's andre koordinat</param>
        /// <returns>Returnerer int for retning 0=lineært, 2=cw og 1=ccw cw=høyre ccw=venstre</returns>
        public int Retning(double ax, double ay, double bx, double by, double cx, double cy)
        {
            // Sign of a cross product built from B - A and C - B, with each point given as (first,
            // second) coordinate. Callers pass Ø first and N second. Example: A=(0,0), B=(1,0),
            // C=(1,1) gives 0·0 - 1·1 = -1, so 2. Only exactly collinear points give 0.
            double determinant = ((by - ay) * (cx - bx) - (bx - ax) * (cy - by));
            if (determinant == 0)
                return 0;
            else if (determinant < 0)
                return 2;
            else
                return 1;
        }
        public void LagreFlateMaks(int obj)
        {
            SettMaksMinStart(obj);
            // Only the outer ring, Referanser[0], counts. Each referenced object must already hold
            // its own extents, as set by LagreLinjeMaks.
            int refs = Database.GeomObj[obj].Referanser[0].Length;
            for (int i = 0; i < refs; i++)
            {
                int element = Database.GeomObj[obj].Referanser[0][i];
                Database.GeomObj[obj].MaxN = Math.Max(Database.GeomObj[obj].MaxN, Database.GeomObj[Math.Abs(element) - 1].MaxN);
                Database.GeomObj[obj].MinN = Math.Min(Database.GeomObj[obj].MinN, Database.GeomObj[Math.Abs(element) - 1].MinN);
                Database.GeomObj[obj].MaxØ = Math.Max(Database.GeomObj[obj].MaxØ, Database.GeomObj[Math.Abs(element) - 1].MaxØ);
                Database.GeomObj[obj].MinØ = Math.Min(Database.GeomObj[obj].MinØ, Database.GeomObj[Math.Abs(element) - 1].MinØ);
            }
        }
        /// <summary>
        /// Metoden må gåes igjennom koordinatene for å legge verdiene riktig.
        /// </summary>
        /// <param name="obj"></param>
        public void LagreLinjeMaks(int obj)
        {
            SettMaksMinStart(obj);
            for (int i = 0; i < Database.GeomObj[obj].Coord.GetLength(0); i++)
            {
                Database.GeomObj[obj].MaxN = Math.Max(Database.GeomObj[obj].MaxN, Convert.ToDouble(Database.GeomObj[obj].Coord[i, 0]));
                Database.GeomObj[obj].MinN = Math.Min(Database.GeomObj[obj].MinN, Convert.ToDouble(Database.GeomObj[obj].Coord[i, 0]));
                Database.GeomObj[obj].MaxØ = Math.Max(Database.GeomObj[obj].MaxØ, Convert.ToDouble(Database.GeomObj[obj].Coord[i, 1]));
                Database.GeomObj[obj].MinØ = Math.Min(Database.GeomObj[obj].MinØ, Convert.ToDouble(Database.GeomObj[obj].Coord[i, 1]));
            }
        }
        public void InterpolerGeometri()
        {
            for (int i = 0; i < Database.objTeller; i++)
            {
                if (Interpolerbar(Database.GeomObj[i].Type))
                {
                    // The index of the last known height is kept while walking. A run of unknowns
                    // is filled only when a known height follows it, so unknowns before the first
                    // or after the last known height stay as they are. Example: heights 5, null,
                    // 0, 11 fill indices 1 and 2 between 5 and 11, because 0 counts as unknown.
                    int førsteKjente = -1;
                    bool hvisUkjenteErImellom = false;

                    for (int s = 0; s < Database.GeomObj[i].Coord.GetLength(0); s++)
                    {
                        if (KjentHøyde(Database.GeomObj[i].Coord[s, 2]))
                        {
                            if (førsteKjente == -1)
                            {
                                førsteKjente = s;
                            }
                            else
                            {
                                if (hvisUkjenteErImellom)
                                {
                                    InterpolerHøyder(i, førsteKjente, s);
                                    førsteKjente = s;
                                    hvisUkjenteErImellom = false;
                                }
                                else { førsteKjente = s; }
                            }
                        }
                        else
                        {
                            if (førsteKjente != -1)
                            {
                                hvisUkjenteErImellom = true;

                            }
                        }
                    }
                }
            }
        }
        private bool Interpolerbar(string tekst)
        {
            switch (tekst)
            {
                case "KURVE":
                    return true;
                case "LINJE":
                    return true;
                case "BUEP":
                    return true;
                default: return false;
            }
        }

        public bool KjentHøyde(double? tall)
        {
            if (tall == null)
                return false; //false representerer ukjent høyde

            // A height of exactly 0, or one at or beyond ±9999, counts as unknown just like null.
            if (tall == 0)
                return false;
            if (tall <= -9999)
                return false;
            if (tall >= 9999)
                return false;
            return true; // kjent høyde er 'true'
        }
        private void InterpolerHøyder(int obj, int førsteKjente, int andreKjente)
        {
            // Heights are spread linearly by horizontal distance along the line, not by point
            // count. Example: 10 at førsteKjente and 16 at andreKjente with segment lengths 1, 2
            // and 3 (total 6) give the two points between 11 and 13.
            double førsteH = Convert.ToDouble(Database.GeomObj[obj].Coord[førsteKjente, 2]);
            double differanseH = Convert.ToDouble(Database.GeomObj[obj].Coord[andreKjente, 2]) - førsteH;
            double hyppotenus = 0;
            double avstTak = 0;
            // koordMerknad is recreated whenever its length no longer matches Coord, which drops
            // earlier marks. LagKontrollPunkter checks this same length match.
            if (Database.GeomObj[obj].koordMerknad == null || Database.GeomObj[obj].koordMerknad.Length != Database.GeomObj[obj].Coord.GetLength(0))
                Database.GeomObj[obj].koordMerknad = new string[Database.GeomObj[obj].Coord.GetLength(0)];
            for (int i = førsteKjente; i < andreKjente; i++)
            {
                // The known endpoints keep their own marks; only points between them are marked.
                if(i!=førsteKjente)
                    Database.GeomObj[obj].koordMerknad[i] = "Interpolert";
                hyppotenus += Math.Sqrt(Math.Pow(Convert.ToDouble(Database.GeomObj[obj].Coord[i + 1, 0]) -
                  Convert.ToDouble(Database.GeomObj[obj].Coord[i, 0]), 2) + Math.Pow(Convert.ToDouble(Database.GeomObj[obj].Coord[i + 1, 1]) -
                  Convert.ToDouble(Database.GeomObj[obj].Coord[i, 1]), 2));
            }
            // Stops one short because andreKjente already has its known height.
            for (int i = førsteKjente; i < andreKjente - 1; i++) //-1 for að datan kommer ikke til at endre seg i denne IF-løkka videre enn i denne mindre for-loopen
            {
                avstTak += Math.Sqrt(Math.Pow(Convert.ToDouble(Database.GeomObj[obj].Coord[i + 1, 0]) -
                  Convert.ToDouble(Database.GeomObj[obj].Coord[i, 0]), 2) + Math.Pow(Convert.ToDouble(Database.GeomObj[obj].Coord[i + 1, 1]) -
                  Convert.ToDouble(Database.GeomObj[obj].Coord[i, 1]), 2));

                Database.GeomObj[obj].Coord[i + 1, 2] = førsteH + (differanseH * avstTak / hyppotenus);//celle
            }
        }
        public void SettUkjenteHøyderTil0()
        {
            for (int i = 0; i < Database.objTeller; i++)
            {
                if (Database.GeomObj[i].Type != null && Database.GeomObj[i].Coord != null)
                {
                    for (int u = 0; u < Database.GeomObj[i].Coord.GetLength(0); u++)
                    {
                        if (!KjentHøyde(Database.GeomObj[i].Coord[u, 2]))
                        {
                            // 0 is itself read as unknown by KjentHøyde, so these points still
                            // count as missing in SjekkHøyder.
                            Database.GeomObj[i].Coord[u, 2] = 0;
                        }
                    }
                }
            }
        }

        public void LagKontrollPunkter()
        {

            for (int i = 0; i < Database.objTeller; i++)//Sjekker først om interpolering har skjedd før og at høydene er justert.
            {
                if (Database.GeomObj[i].Type != null && Database.GeomObj[i].koordMerknad != null)//Kollisjon med Linjefilløs og koordMerknad.length
                {
                    // Marks are looked up by coordinate index, so nothing is created if any length
                    // differs.
                    if (Database.GeomObj[i].koordMerknad.Length != Database.GeomObj[i].Coord.GetLength(0))
                    {
                        System.Windows.Forms.MessageBox.Show("Geometri har blitt endret etter forrige interpolering eller terrengoffsett");
                        return;
                    }


                }
            }
            // objTeller grows as control points are appended. Those new PUNKT objects have no
            // koordMerknad and are skipped, so the loop still ends.
            for (int i = 0; i < Database.objTeller; i++)
            {
                if (Database.GeomObj[i].Type == "PUNKT" || ErLinje(Database.GeomObj[i].Type))
                {
                    if (Database.GeomObj[i].koordMerknad != null)
                    {
                        for (int u = 0; u < Database.GeomObj[i].Coord.GetLength(0); u++)
                        {
                            string merknad;
                            if (Database.GeomObj[i].koordMerknad[u] != null)
                                merknad = Database.GeomObj[i].koordMerknad[u];
                            else
                                merknad = "Orginal";
                            Database.SjekkDBStørrelse(1);
                            // Copies N, Ø and height, so Coord must have at least three columns.
                            Database.GeomObj[Database.objTeller] = new Geometri()
                            {
                                Type = "PUNKT",
                                Coord = new double?[,] { { Database.GeomObj[i].Coord[u, 0], Database.GeomObj[i].Coord[u, 1], Database.GeomObj[i].Coord[u, 2] } },
                                Egs = new string[,] { { "OBJTYPE", "Kontrollpunkt" }, { "MERKNAD", merknad } },
                            };
                            Database.objTeller++;
                        }
                    }
                }
            }
        }
        public void SjekkHøyder()
        {
            for (int i = 0; i < Database.objTeller; i++)
            {
                if (Database.GeomObj[i].Type == "PUNKT")//For punkt er er veldig enkelt
                {
                    if (!KjentHøyde(Database.GeomObj[i].Coord[0, 2]))
                    {
                        SettInnVerdi(i, "HØYDESJEKK", "Mangler");
                    }
                    else
                    {
                        SettInnVerdi(i, "HØYDESJEKK", "Komplett");
                    }
                }
                else if (ErLinje(Database.GeomObj[i].Type))//for linjer er det mye mer komplisert
                {
                    // posNeg[0] counts unknown heights and posNeg[1] known ones. A line is
                    // complete only when no height is unknown.
                    int[] posNeg = SjekkLinjeHøyde(i);
                    if (posNeg[0] == 0)
                    {
                        SettInnVerdi(i, "HØYDESJEKK", "Komplett");
                    }
                    else
                    {
                        SettInnVerdi(i, "HØYDESJEKK", "Mangler");
                    }

                    SettInnVerdi(i, "HØYDEFEIL", posNeg[0].ToString());
                    SettInnVerdi(i, "HØYDEKOMPLETT", posNeg[1].ToString());


                }
            }
        }
        public bool ErLinje(string tekst2)
        {
            switch (tekst2)
            {
                case "KURVE":
                    return true;
                case "LINJE":
                    return true;
                case "BUEP":
                    return true;
                case "BUE":
                    return true;
                case "KLOTOIDE":
                    return true;
                default: return false;
            }
        }
        private int[] SjekkLinjeHøyde(int obj)
        {
            int[] verdier = new int[2];
            for (int i = 0; i < Database.GeomObj[obj].Coord.GetLength(0); i++)
            {
                if (KjentHøyde(Database.GeomObj[obj].Coord[i, 2]))
                    verdier[1]++;
                else
                    verdier[0]++;
            }
            return verdier;
        }
        //for å ikke overlappe data, setter denne om dataen, den er veldig inneffektiv og tar opp ekstra plass men fungerer bra.
        private void SettInnVerdi(int obj, string EGS, string verdi)
        {
            // An existing key is overwritten. Otherwise Egs is copied into an array one row longer
            // and the pair is appended, so each new key costs a full copy.
            int u;
            if (Database.GeomObj[obj].Egs != null)
            {
                for (int i = 0; i < Database.GeomObj[obj].Egs.GetLength(0); i++)
                {
                    if (Database.GeomObj[obj].Egs[i, 0] == EGS) //sjekker om egenskapen allerede finnes
                    {
                        Database.GeomObj[obj].Egs[i, 1] = verdi; //hvis den finnes settes verdien direkte
                        return;
                    }
                }
                string[,] Egs = Database.GeomObj[obj].Egs;
                u = Egs.GetLength(0);
                Database.GeomObj[obj].Egs = new string[Database.GeomObj[obj].Egs.GetLength(0) + 1, 2]; //utvider egs med en rad
                for (int i = 0; i < Egs.GetLength(0); i++)
                {
                    Database.GeomObj[obj].Egs[i, 0] = Egs[i, 0];
                    Database.GeomObj[obj].Egs[i, 1] = Egs[i, 1];
                }
            }
            else
            {
                u = 0;
                Database.GeomObj[obj].Egs = new string[u + 1, 2];
            }
            Database.GeomObj[obj].Egs[u, 0] = EGS;
            Database.GeomObj[obj].Egs[u, 1] = verdi;
        }

        /// <summary>
        /// Metoden tar inn EGS søkekriterie og utfører dette.
        /// </summary>
        /// <param name="kriterie">Inneholder EGS komponent, likhet, verdi</param>
        /// <returns>Objekter som traff i søket</returns>
        public int[] EgsUtvalg(string kriterie)
        {
            // objTeller + 1 slots, so element 0 exists for the -1 marker even when there are no
            // objects.
            int[] gjeldendeUtvalg = new int[Database.objTeller + 1]; //minst én plass til det tomme utvalget
            gjeldendeUtvalg[0] = -1;
            // The criterion is "KEY OP VALUE" split on whitespace. At least three parts are
            // needed, and a value containing spaces cannot be matched. Leading whitespace gives an
            // empty first part. For "%" the form is "KEY % divisor x remainder": part 3 is not
            // read and part 4 is the remainder, so "NR % 2 x 1" matches odd values.
            string[] delStreng = Regex.Split(kriterie, @"\s+");
            bool tall = ErTall(delStreng[2]);
            int x = 0;
            //Going through all objects and checks if they've got EGS atributes and further if it contains given search criterias.
            for (int i = 0; i < Database.objTeller; i++)
            {
                if (Database.GeomObj[i].Type != null && Database.GeomObj[i].Egs != null && SjekkKriterier(i, delStreng, tall))
                {
                    gjeldendeUtvalg[x] = i;
                    x++;

                }
            }

            if (x == 0)
                x++;
            int[] endeligUtvalg = new int[x]; //lager den sendelige søket
            for (int i = 0; i < x; i++)
            {
                endeligUtvalg[i] = gjeldendeUtvalg[i]; //Dumpe gjeldendeUtvalg dataen til en liste som SKAL returneres etter vi hopper ut av for loopen.
            }
            return endeligUtvalg;
        }
        public int[] EgsUtvalg(int[] tidlUtvalg, string kriterie)
        {
            // Narrows an earlier selection; an empty one is returned unchanged.
            if (tidlUtvalg[0] == -1) //tidligere utvalg er tomt, da blir også dette tomt
                return tidlUtvalg;
            int[] gjeldendeUtvalg = new int[tidlUtvalg.Length];
            gjeldendeUtvalg[0] = -1;
            string[] delStreng = Regex.Split(kriterie, @"\s+");
            bool tall = ErTall(delStreng[2]);
            int x = 0;
            //Going through all objects and checks if they've got EGS atributes and further if it contains given search criterias.
            for (int i = 0; i < tidlUtvalg.Length; i++)
            {
                if (Database.GeomObj[tidlUtvalg[i]].Type != null && Database.GeomObj[tidlUtvalg[i]].Egs != null && SjekkKriterier(tidlUtvalg[i], delStreng, tall))
                {
                    gjeldendeUtvalg[x] = tidlUtvalg[i];
                    x++;

                }
            }

            if (x == 0)
                x++;
            int[] endeligUtvalg = new int[x];
            for (int i = 0; i < x; i++)
            {
                endeligUtvalg[i] = gjeldendeUtvalg[i];
            }
            return endeligUtvalg;
        }

        /// <summary>
        /// Metoden deler opp delstrengen, ser om den parameteret som søkes etter inneholder det søkeparemeteret, likhet og ordet som skal søkes etter.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="kriterier"></param>
        /// <param name="tall"></param>
        /// <returns>Returnerer det som oppfyller alle krav i søket eller false hvis ikke</returns>
        private bool SjekkKriterier(int obj, string[] kriterier, bool tall)
        {
            // "_Geometri" compares against Type, and only == and != can match.
            if (kriterier[0] == "_Geometri")
            {
                if (kriterier[1] == "==")
                    return kriterier[2] == Database.GeomObj[obj].Type;

                return (kriterier[1] == "!=" && kriterier[2] != Database.GeomObj[obj].Type); //False hvis feil EGS
            }

            int parameter = -1; //Setter parameteret til ingnting.
            for (int u = 0; u < Database.GeomObj[obj].Egs.GetLength(0); u++)
            {
                // Only the first row with a matching key is used.
                if (Database.GeomObj[obj].Egs[u, 0] == kriterier[0]) 
                {
                    parameter = u; //Her blir parameteret til å matche komponenten, dvs. hvis sammenligner FYLKE med likhet XYZ blir parameteret den fylkesnummeret i egs.
                    break;
                }
            }
            if (parameter == -1)
                return false;

            // Text values support only == and !=; other operators fall through to false.
            if (!tall)//hvis søkeparameteret ikke er tall
            {
                if (kriterier[1] == "==")//True hvis parameteret stemmer overens med søket.
                    return kriterier[2] == Database.GeomObj[obj].Egs[parameter, 1];
                else if (kriterier[1] == "!=")//true hvis parametere ikke stemmer med søket
                    return kriterier[2] != Database.GeomObj[obj].Egs[parameter, 1];
            }
            else
            {
                // Numeric operators need both values to be numbers, so an object whose value is
                // not a number never matches. Commas become points before parsing with ci, so
                // "1,5" and "1.5" compare equal.
                if (ErTall(Database.GeomObj[obj].Egs[parameter, 1]))
                {
                    double tall1 = Convert.ToDouble(Database.GeomObj[obj].Egs[parameter, 1].Replace(',', '.'), ci);
                    double tall2 = Convert.ToDouble(kriterier[2].Replace(',', '.'), ci);
                    if (kriterier[1] == "==") //True hvis komponenten til objektet er lik søkeordet
                        return tall1 == tall2;
                    else if (kriterier[1] == "!=") //True hvis komponenten til objektet er ulikt søkeordet
                        return tall1 != tall2;
                    else if (kriterier[1] == ">=")
                        return tall1 >= tall2;
                    else if (kriterier[1] == "<=")
                        return tall1 <= tall2;
                    else if (kriterier[1] == ">")
                        return tall1 > tall2;
                    else if (kriterier[1] == "<")
                        return tall1 < tall2;
                    else if (kriterier[1] == "%" && ErTall(kriterier[4]))
                        return tall1 % tall2 == Convert.ToDouble(kriterier[4].Replace(',', '.'), ci);
                }
            }
            return false;
        }
        public bool IsInteger(string tekst)
        {
            if (tekst == null)
                return false;
            int tallLengde = tekst.Length;
            if (tallLengde == 0)
                return false; //tomt tall er ikke tall
            int i = 0;
            // Accepts an optional leading '-' followed by ASCII digits only, so "-", "+5" and ""
            // are rejected.
            if (tekst[0] == '-')
            {
                if (tallLengde == 1)
                    return false;
                i = 1;
            }
            for (; i < tallLengde; i++)
            {
                char c = tekst[i];
                if (c < '0' || c > '9')
                    return false;
            }
            return true;
        }
        public bool ErTall(string tekst)
        {
            return (IsInteger(tekst) || ErDesimalTall(tekst));
        }
        public bool ErDesimalTall(string tekst)
        {
            // Allows a sign and a decimal point, but no thousands separators, exponent or
            // surrounding spaces. Commas are turned into points first, which matches the '.' that
            // SettParam puts in ci.
            return Double.TryParse(tekst.Replace(',', '.'), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, ci,
              out double desimalTall);
        }
        public void SettMaksMinStart(int obj)
        {
            // Max starts at Double.MinValue and min at Double.MaxValue, so the first coordinate
            // always replaces them. With no coordinates these values remain.
            Database.GeomObj[obj].MaxN = Double.MinValue;
            Database.GeomObj[obj].MinN = Double.MaxValue;
            Database.GeomObj[obj].MaxØ = Double.MinValue;
            Database.GeomObj[obj].MinØ = Double.MaxValue;
        }
        /// <summary>
        /// Finner koordinater til muskursoren, hvis et koordinat er nærme, festes kursoren til dette
        /// </summary>
        /// <param name="e">Argumentliste som skal inneholde the x- og y-koordinaten til museposisjonen.</param>
        /// <param name="snap">Bestemmer om vi skal 'Snap' til nærmeste koordinat</param>
        /// <param name="søkeDist">Søkeavstanden som brukes ved snapping.</param>
        /// <returns>nordlig og østlig posisjon av cursoren</returns>
        public double[] FinnPunkt(MouseEventArgs e, bool snap, double søkeDist)
        {
            // Screen Y grows downward, so N is counted down from nordl. Example: nordl 1000, sørl
            // 0, høyde 500 and Y=100 give N=800.
            double utvalgN = GrafiskeObjekter.nordl - (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl) * e.Y / GrafiskeObjekter.høyde;
            double utvalgØ = GrafiskeObjekter.vestl + (GrafiskeObjekter.østl - GrafiskeObjekter.vestl) * e.X / GrafiskeObjekter.bredde;
            double avstand = Double.MaxValue;
            // The mouse position is kept apart so every vertex is measured from it, not from the
            // last snapped point.
            double musN = utvalgN, musØ = utvalgØ;
            if (snap)
            {
                double temp;
                double tempN, tempØ;
                // Candidates are points and lines within 3×søkeDist. The nearest vertex of any
                // candidate wins, with no further distance limit.
                int[] utvalg = FinnUtvalg(utvalgN, utvalgØ, søkeDist * 3, false, true, false, true);
                if (utvalg[0] != -1)
                {
                    for (int i = 0; i < utvalg.Length; i++)
                    {
                        for (int u = 0; u < Database.GeomObj[utvalg[i]].Coord.GetLength(0); u++)
                        {
                            tempN = Convert.ToDouble(Database.GeomObj[utvalg[i]].Coord[u, 0]);
                            tempØ = Convert.ToDouble(Database.GeomObj[utvalg[i]].Coord[u, 1]);
                            temp = Math.Sqrt(Math.Pow(musN - tempN, 2) + Math.Pow(musØ - tempØ, 2));
                            if (temp < avstand)
                            {
                                utvalgN = tempN;
                                utvalgØ = tempØ;
                                avstand = temp;
                            }
                        }
                    }
                }
            }
            return new double[] { utvalgN, utvalgØ };
        }

        /// <summary>
        /// denne metoden deler på søkekriteriet til avansert søk og legger det i array to.
        /// </summary>
        /// <param name="kriterier"></param>
        /// <returns></returns>
        private (string[] delStrengEn, string[] delStrengTo) SplittKriterier(string kriterier)
        {

            // Counts the operator characters and halves the count, because each operator is two
            // characters. "A == 1 && B != 2 || C == 3" has four such characters, so antall is 2:
            // three criteria and two operators.
            int antall = ((kriterier.Length - kriterier.Replace("&", "").Replace("|", "").Length) / 2);
            string[] delStrengEn = new string[antall + 1];
            string[] delStrengTo = new string[antall];
            int k = 0;
            for (int i = 0; i < kriterier.Length; i++)
            {
                if (kriterier[i] == '&' || kriterier[i] == '|')
                {
                    delStrengEn[k] = kriterier.Substring(0, i).Trim();
                    delStrengTo[k] = kriterier.Substring(i, 2).Trim();
                    kriterier = kriterier.Substring(i + 2, kriterier.Length - (i + 2)).Trim();
                    k++;
                    i = 0;
                }
            }
            delStrengEn[k] = kriterier;
            return (delStrengEn, delStrengTo);
        }
        public int[] AvansertUtvalg(string kriterier)
        {
            (string[] delStrengEn, string[] delStrengTo) = SplittKriterier(kriterier);
            int[] utvalg = EgsUtvalg(delStrengEn[0]);
            // Operators are applied strictly left to right with no precedence, so "A || B && C"
            // selects (A or B) and C.
            for (int k = 0; k < delStrengTo.Length; k++)
            {
                if (delStrengTo[k] == "&&")
                {
                    // && narrows the current selection. An empty selection stays empty, because
                    // the two-argument EgsUtvalg returns it unchanged.
                    utvalg = EgsUtvalg(utvalg, delStrengEn[k + 1]);
                }
                else if (delStrengTo[k] == "||")
                {
                    List<int> ikkeMed = new List<int>();
                    // || evaluates the new criterion over all objects. Only indices not already
                    // selected are appended, and the earlier ones stay first.
                    int[] utvTemp = EgsUtvalg(delStrengEn[k + 1]);
                    if (utvalg[0] == -1) //første del fant ingenting, utvalget blir andre dels
                    {
                        utvalg = utvTemp;
                        continue;
                    }
                    int i = 0;
                    for (; i < utvTemp.Length; i++)
                    {
                        // Leaves out the -1 that marks an empty result.
                        if (utvTemp[i] != -1 && Array.IndexOf(utvalg, utvTemp[i]) == -1)
                        {
                            ikkeMed.Add(utvTemp[i]);
                        }
                    }
                    int[] begge = new int[utvalg.Length + ikkeMed.Count];
                    i = 0;
                    for (; i < utvalg.Length; i++)
                    {
                        begge[i] = utvalg[i];
                    }
                    for (int u = 0; u < ikkeMed.Count; u++)
                    {
                        begge[i] = ikkeMed[u];
                        i++;
                    }
                    utvalg = begge;
                }
            }
            return utvalg;
        }
        public double FinnPHøyde(double N, double Ø)
        {
            double height = 0;
            (double[,] triPunkt, bool notNull) = FinnTriangel(N, Ø);
            // With no triangle holding the point, the height is 0.
            if (notNull)
                height = BeregnPHøyde(triPunkt, N, Ø);

            return height;
        }
        private double BeregnPHøyde(double[,] triPunkt, double N, double Ø)
        {
            // x is plus or minus twice the triangle's area, and v, w and j are the corner weights,
            // summing to 1. Example: corners (N,Ø,H) (0,0,10), (1,0,20), (0,1,30) and point N=0.5,
            // Ø=0.25 give v=0.25, w=0.5, j=0.25 and a height of 20.
            double x = (triPunkt[1, 0] - triPunkt[2, 0]) * (triPunkt[0, 1] - triPunkt[2, 1]) + (triPunkt[2, 1] - triPunkt[1, 1]) * (triPunkt[0, 0] - triPunkt[2, 0]);
            double v = ((triPunkt[1, 0] - triPunkt[2, 0]) * (Ø - triPunkt[2, 1]) + (triPunkt[2, 1] - triPunkt[1, 1]) * (N - triPunkt[2, 0])) / x;
            double w = ((triPunkt[2, 0] - triPunkt[0, 0]) * (Ø - triPunkt[2, 1]) + (triPunkt[0, 1] - triPunkt[2, 1]) * (N - triPunkt[2, 0])) / x;
            double j = 1 - v - w;
            return (v * triPunkt[0, 2]) + w * triPunkt[1, 2] + j * triPunkt[2, 2];

        }
        private (double[,] triPunkt, bool notNull) FinnTriangel(double N, double Ø)
        {
            // One array is reused for every triangle, so the array returned holds the last
            // triangle filled in.
            double[,] triPunkt = new double[3, 3];
            // The first matching triangle wins, going through the terrain models in order.
            foreach (var t in Database.Terrengmodeller)
            {
                foreach (var tri in t.triangler)
                {
                    // A missing key leaves d as (0,0,0) for that corner. Values are read as (N, Ø,
                    // height).
                    t.punkt.TryGetValue(tri.Item1, out (double, double, double) d);
                    triPunkt[0, 0] = d.Item1;
                    triPunkt[0, 1] = d.Item2;
                    triPunkt[0, 2] = d.Item3;
                    t.punkt.TryGetValue(tri.Item2, out d);
                    triPunkt[1, 0] = d.Item1;
                    triPunkt[1, 1] = d.Item2;
                    triPunkt[1, 2] = d.Item3;
                    t.punkt.TryGetValue(tri.Item3, out d);
                    triPunkt[2, 0] = d.Item1;
                    triPunkt[2, 1] = d.Item2;
                    triPunkt[2, 2] = d.Item3;
                    if (SjekkMaksTri(triPunkt, N, Ø))
                    {
                        if (InnenforTriangel(triPunkt, N, Ø) || ErPåLinje(triPunkt, N, Ø))
                            return (triPunkt, true);
                    }
                }
            }
            return (triPunkt, false);
        }
        private bool ErPåLinje(double[,] triPunkt, double N, double Ø)
        {
            bool botCheck, sideCheck;
            // Check if the point is parallel with the corner-point
            for (int u = 0; u < 3; u++)
            {
                // Exact comparisons only. Edges are treated as whole lines, with SjekkMaksTri's
                // box test limiting them beforehand.
                if (triPunkt[u, 0] == N && triPunkt[u, 1] == Ø)
                    return true;
            }
  
            botCheck = PunktLinjeDistanse(triPunkt[0, 0], triPunkt[1, 0], triPunkt[0, 1], triPunkt[1, 1], N, Ø) == 0;
            sideCheck = PunktLinjeDistanse(triPunkt[1, 0], triPunkt[2, 0], triPunkt[1, 1], triPunkt[2, 1], N, Ø) == 0;
            bool sideCheck2 = PunktLinjeDistanse(triPunkt[2, 0], triPunkt[0, 0], triPunkt[2, 1], triPunkt[0, 1], N, Ø) == 0;

            return botCheck | sideCheck | sideCheck2;
        }
        private bool LinjerKrysser(double[,] triPunkt, int i, int i2, double Np, double Øp, double Ns, double Øs)
        {
            int[] diffRetning = new int[4];
            double POLY1Ø, POLY1N, POLY2Ø, POLY2N, B1, B2, A1, A2;
            POLY1Ø = triPunkt[i, 1];
            POLY1N = triPunkt[i, 0];
            POLY2Ø = triPunkt[i2, 1];
            POLY2N = triPunkt[i2, 0];

            A1 = POLY1Ø;
            B1 = POLY1N;
            A2 = POLY2Ø;
            B2 = POLY2N;
            diffRetning[0] = Retning(A1, B1, A2, B2, Øp, Np);

            diffRetning[1] = Retning(A1, B1, A2, B2, Øs, Ns); //For (Ns,Øs)

            A1 = Øs;//(Ns,Øs)
            B1 = Ns;
            A2 = Øp;
            B2 = Np;//(Np, Øp)
            Øp = POLY1Ø;
            Np = POLY1N;
            diffRetning[2] = Retning(A1, B1, A2, B2, Øp, Np);//For (Np,Øp)-------(Ns,Øs) til POLY1


            Øp = POLY2Ø;
            Np = POLY2N;
            diffRetning[3] = Retning(A1, B1, A2, B2, Øp, Np);//For (Np,Øp)--------(Ns,Øs) til POLY2

            return (diffRetning[0] != diffRetning[1] && diffRetning[2] != diffRetning[3]);
        }
        private bool InnenforTriangel(double[,] triPunkt, double N, double Ø)
        {
            (double TMaxN, double TMinN, double TMaxØ, double TMinØ) = FinnMaksVerdier(triPunkt);

            // The far end lies north by the triangle's height plus width, beyond its box.
            double Ns = N + TMaxN - TMinN + TMaxØ - TMinØ;
            double Øs = Ø;
            // Moves the far end 1 east when the point shares Ø with a corner, so the test segment
            // does not run straight through that corner.
            if (Øs == triPunkt[0, 1] || Øs == triPunkt[1, 1] || Øs == triPunkt[2, 1])
                Øs += 1;

            int krysninger = 0;
            if (LinjerKrysser(triPunkt, 0, 1, N, Ø, Ns, Øs))
                krysninger++;
            if (LinjerKrysser(triPunkt, 1, 2, N, Ø, Ns, Øs))
                krysninger++;
            if (LinjerKrysser(triPunkt, 2, 0, N, Ø, Ns, Øs))
                krysninger++;

            return (krysninger % 2 != 0); //return true hvis OddeTall, false hvis PartallI
        }
        public bool SjekkMaksTri(double[,] triPunkt, double N, double Ø)
        {
            (double TMaxN, double TMinN, double TMaxØ, double TMinØ) = FinnMaksVerdier(triPunkt);
            // The box test is inclusive, so border points reach the exact tests.
            if (N <= TMaxN && N >= TMinN && Ø <= TMaxØ && Ø >= TMinØ)
            {
                return true;
            }

            return false;
        }
        private (double TMaxN, double TMinN, double TMaxØ, double TMinØ) FinnMaksVerdier(double[,] triPunkt)
        {
            double TMaxN = Double.MinValue, TMinN = Double.MaxValue, TMaxØ = Double.MinValue, TMinØ = Double.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                TMaxN = Math.Max(TMaxN, triPunkt[i, 0]);
                TMinN = Math.Min(TMinN, triPunkt[i, 0]);
                TMaxØ = Math.Max(TMaxØ, triPunkt[i, 1]);
                TMinØ = Math.Min(TMinØ, triPunkt[i, 1]);
            }
            return (TMaxN, TMinN, TMaxØ, TMinØ);
        }
        private double PunktLinjeDistanse(double lp1N, double lp2N, double lp1Ø, double lp2Ø, double pN, double pØ)
        {
            double avst;
            // Arguments come as N1, N2, Ø1, Ø2, unlike the other methods. Constant Ø means the
            // distance is the east offset alone.
            if (lp1Ø == lp2Ø)
            {
                avst = Math.Abs(pØ - lp1Ø);
            }
            else
            {
                double A = ((lp2N - lp1N) / (lp2Ø - lp1Ø));
                double B = -1;
                double C = (lp2N - A * lp2Ø);
                avst = Math.Abs(A * pØ + B * pN + C) / Math.Sqrt(Math.Pow(A, 2) + Math.Pow(B, 2));
            }
            return avst;
        }

        //Regner ut hvilke andre objekter som ikke er i utvalget.
        public int[] InvUtvalg(int[] gammeltUtvalg)
        {
            int[] temp = new int[Database.objTeller];
            temp[0] = -1;
            int objTeller = 0;
            for (int i = 0; i < Database.objTeller; i++)
            {

                // Objects with a null Type are left out. A {-1} input excludes nothing, because -1
                // is never an index.
                if (Database.GeomObj[i].Type != null && Array.IndexOf(gammeltUtvalg, i) == -1) //slettede objekter tas ikke med
                {
                    temp[objTeller] = i;
                    objTeller++;
                }
            }
            // An empty result becomes {-1}, as elsewhere in this class.
            if (objTeller == 0)
                objTeller++;
            int[] utvalg = new int[objTeller];
            for (int i = 0; i < objTeller; i++)
            {
                utvalg[i] = temp[i];
            }
            return utvalg;
        }
    }
}
