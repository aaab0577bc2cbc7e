/*
 * Converts coordinates between latitude/longitude in degrees and projected north/east grids, one
 * family selected by the names UTM32, UTM33 and UTM35 and one by NTM plus a zone number. It also
 * translates between the name, number and EPSG columns of a fixed table. Each direction has a
 * Param method that loads ellipsoid constants, origin, scale and series coefficients into shared
 * fields. Any number of calls to the matching conversion method can follow. The Param methods
 * overwrite each other's coefficients, so a conversion is only correct after its own Param call.
 * The conversions after one Param call all hand back the same array instance, which the next
 * conversion overwrites.
 */
using System;

namespace SOSI_Redigering
{
    class KoordinatTransformasjoner
    {

        /// <summary>
        /// Constants and series coefficients set by the Param methods, plus intermediate terms that
        /// each conversion overwrites. Because everything lives on the instance, two conversions
        /// running at once on one object would corrupt each other.
        /// </summary>
        double f, b, a, em, n, y, x, Nb, Ø0, k0, yh, epsilon, sigma, gamma, beta, alfa, phif, tf, Nf, e, e1, netaf, phi0, br, le, lamda0, ro, m0, m, chi, c1, t1, c, t, N1, N2, N, M1, D, B, A, Ø1, Ø2, Ø, Rn;
        double[] retur;
        /// <summary>
        /// Loads the constants and inverse-series coefficients that UTMTilGeodetisk reads; it must
        /// run before that method and again after any other Param call.
        /// </summary>
        public void ParamUTMTilGeodetisk(string CRS)
        {
            retur = new double[2];
            a = 6378137.0;
            f = 0.003352810681182319;
            // a is the semi-major axis and f the flattening, so b is the semi-minor axis.
            b = a * (1 - f);
            // Second eccentricity, sqrt((a²−b²)/b²), used for the eta terms of the series.
            em = Math.Sqrt((Math.Pow(a, 2) - Math.Pow(b, 2)) / Math.Pow(b, 2));
            // Atan(1)·4 is π, so ro converts degrees to radians; dividing by it converts back.
            ro = (Math.Atan(1) * 4) / 180.0;
            // Third flattening, the small parameter of the alfa…epsilon series.
            n = (a - b) / (a + b);
            Nb = 0.0;
            Ø0 = 500000.0;
            k0 = 0.9996;
            phi0 = (0.0) * ro;
            // For example UTM33 gives 15°·ro. Any other string leaves lamda0 at its previous
            // value, which is 0 on a fresh instance.
            if (CRS == "UTM32")
            {
                lamda0 = (9.0) * ro;
            }
            else if (CRS == "UTM33")
            {
                lamda0 = (15.0) * ro;
            }
            else if (CRS == "UTM35")
            {
                lamda0 = (27.0) * ro;
            }
            // alfa scales northing to rectifying latitude, and beta…epsilon are the inverse-series
            // coefficients that turn that latitude into the footpoint latitude.
            alfa = ((a + b) / 2) * (1 + Math.Pow(n, 2) / 4 + Math.Pow(n, 4) / 64);
            beta = ((3 * n) / 2) - ((27 * Math.Pow(n, 3)) / 32) + ((269 * Math.Pow(n, 5)) / 512);
            gamma = ((21 * Math.Pow(n, 2)) / 16) - ((55 * Math.Pow(n, 4)) / 32);
            sigma = ((151 * Math.Pow(n, 3)) / 96) - ((417 * Math.Pow(n, 5)) / 128);
            epsilon = ((1097 * Math.Pow(n, 4)) / 512);
        }
        /// <summary>
        /// Returns {latitude, longitude} in degrees. Example for UTM32: N=0, Ø=500000 gives x=y=0,
        /// phif=0 and tf=0, so every latitude term vanishes and le=lamda0, returning {0, 9}.
        /// </summary>
        public double[] UTMTilGeodetisk(double N, double Ø)
        {
            // Here x carries the scaled northing and y the scaled east offset from the central
            // meridian.
            x = (N - Nb) / k0;
            y = (Ø - Ø0) / k0;
            yh = x / alfa;
            // Footpoint latitude: the latitude on the central meridian whose arc length equals x.
            phif = yh + beta * Math.Sin(2 * yh) + gamma * Math.Sin(4 * yh) + sigma * Math.Sin(6 * yh) + epsilon * Math.Sin(8 * yh);
            Nf = Math.Pow(a, 2) / Math.Sqrt(Math.Pow(a, 2) * Math.Pow(Math.Cos(phif), 2) + Math.Pow(b, 2) * Math.Pow(Math.Sin(phif), 2));
            tf = Math.Tan(phif); netaf = Math.Sqrt(Math.Pow(em, 2) * Math.Pow(Math.Cos(phif), 2));
            // Every term after phif has the factor tf·y², so on the central meridian the latitude
            // is just phif.
            br = phi0 + phif + tf * Math.Pow(y, 2) / (2 * Math.Pow(Nf, 2)) * (-1 - Math.Pow(netaf, 2))
                + Math.Pow(y, 4) * tf / (24 * Math.Pow(Nf, 4)) * (5 + 3 * Math.Pow(tf, 2) + 6 * Math.Pow(netaf, 2) - 6 * Math.Pow(tf, 2) * Math.Pow(netaf, 2) - 3 * Math.Pow(netaf, 4) - 9 * Math.Pow(tf, 2) * Math.Pow(netaf, 4))
                + Math.Pow(y, 6) * tf / (720 * Math.Pow(Nf, 6)) * (-61 - 90 * Math.Pow(tf, 2) - 45 * Math.Pow(tf, 4) - 107 * Math.Pow(netaf, 2) + 162 * Math.Pow(tf, 2) * Math.Pow(netaf, 2) + 45 * Math.Pow(tf, 4) * Math.Pow(netaf, 2))
                + tf * Math.Pow(y, 8) / (40320 * Math.Pow(Nf, 8)) * (1385 + 3633 * Math.Pow(tf, 2) + 4095 * Math.Pow(tf, 4) + 1575 * Math.Pow(tf, 6));
            // Longitude grows in odd powers of y from the central meridian, each divided by
            // cos(phif).
            le = lamda0 + y / (Nf * Math.Cos(phif)) + Math.Pow(y, 3) / (6 * Math.Pow(Nf, 3) * Math.Cos(phif)) * (-1 - 2 * Math.Pow(tf, 2) - Math.Pow(netaf, 2))
                + Math.Pow(y, 5) / (120 * Math.Pow(Nf, 5) * Math.Cos(phif)) * (5 + 28 * Math.Pow(tf, 2) + 24 * Math.Pow(tf, 4) + 6 * Math.Pow(netaf, 2) + 8 * Math.Pow(tf, 2) * Math.Pow(netaf, 2))
                + Math.Pow(y, 7) / (5040 * Math.Pow(Nf, 7) * Math.Cos(phif)) * (-61 - 662 * Math.Pow(tf, 2) - 1320 * Math.Pow(tf, 4) - 720 * Math.Pow(tf, 6));
            retur[0] = br / ro; retur[1] = le / ro;
            return retur;
        }
        /// <summary>
        /// Same constants as ParamUTMTilGeodetisk, but beta…epsilon get the forward-series values,
        /// which turn latitude into meridian arc length for GeodetiskTilUTM.
        /// </summary>
        public void ParamGeodetiskTilUTM(string CRS)
        {
            retur = new double[2];
            a = 6378137.0;
            f = 0.003352810681182319;
            b = a * (1 - f);
            em = Math.Sqrt((Math.Pow(a, 2) - Math.Pow(b, 2)) / Math.Pow(b, 2));
            ro = (Math.Atan(1) * 4) / 180.0;
            n = (a - b) / (a + b);
            Nb = 0.0;
            Ø0 = 500000.0;
            k0 = 0.9996;
            phi0 = (0.0) * ro;
            if (CRS == "UTM32")
            {
                lamda0 = (9.0) * ro;
            }
            else if (CRS == "UTM33")
            {
                lamda0 = (15.0) * ro;
            }
            else if (CRS == "UTM35")
            {
                lamda0 = (27.0) * ro;
            }
            alfa = ((a + b) / 2) * (1 + Math.Pow(n, 2) / 4 + Math.Pow(n, 4) / 64);
            beta = -((3 * n) / 2) + (9 * Math.Pow(n, 3) / 16) - (3 * Math.Pow(n, 5) / 32);
            gamma = (15 * Math.Pow(n, 2) / 16) - ((15 * Math.Pow(n, 4)) / 32);
            sigma = -((35 * Math.Pow(n, 3)) / 48) + ((105 * Math.Pow(n, 5)) / 256);
            epsilon = ((315 * Math.Pow(n, 4)) / 512);
        }
        /// <summary>
        /// Takes degrees and returns {northing, easting}. Example for UTM32: latitude 0 and
        /// longitude 9 make the longitude difference and every sine zero, giving {0, 500000}.
        /// </summary>
        public double[] GeodetiskTilUTM(double br, double le)
        {
            // The parameter is reused to hold the latitude in radians, measured from phi0.
            br = br * ro - phi0;
            // These locals hide the fields netaf and tf, so the field values are not changed here.
            double netaf = Math.Sqrt(Math.Pow(em, 2) * Math.Pow(Math.Cos(br), 2));
            // Radius of curvature in the prime vertical, written as a²/(b·sqrt(1+η²)).
            N1 = Math.Pow(a, 2) / (b * Math.Sqrt(1 + (Math.Pow(netaf, 2))));
            double tf = Math.Tan(br);
            // Easting before scaling: a series in odd powers of the longitude difference from
            // lamda0.
            x = N1 * Math.Cos(br) * (le * ro - lamda0) + N1 * (Math.Pow(Math.Cos(br), 3)) / 6 * (1 - Math.Pow(tf, 2) + Math.Pow(netaf, 2)) * (Math.Pow((le * ro - lamda0), 3))
                + N1 * (Math.Pow(Math.Cos(br), 5)) / 120 * (5 - 18 * Math.Pow(tf, 2) + Math.Pow(tf, 4) + 14 * Math.Pow(netaf, 2) - 58 * Math.Pow(tf, 2) * Math.Pow(netaf, 2)) * (Math.Pow((le * ro - lamda0), 5))
                + N1 * (Math.Pow(Math.Cos(br), 7)) / 5040 * (61 - 479 * Math.Pow(tf, 2) + 179 * Math.Pow(tf, 4) - Math.Pow(tf, 6)) * (Math.Pow((le * ro - lamda0), 7));
            // Northing before scaling: meridian arc length from the alfa…epsilon series plus even
            // powers of the longitude difference.
            y = alfa * (br + beta * Math.Sin(2 * br) + gamma * Math.Sin(4 * br) + sigma * Math.Sin(6 * br) + epsilon * Math.Sin(8 * br))
                + (tf / 2) * N1 * Math.Pow(Math.Cos(br), 2) * Math.Pow(le * ro - lamda0, 2)
                + (tf / 24) * N1 * Math.Pow(Math.Cos(br), 4) * (5 - Math.Pow(tf, 2) + 9 * Math.Pow(netaf, 2) + 4 * Math.Pow(netaf, 4)) * Math.Pow(le * ro - lamda0, 4)
                + (tf / 720) * N1 * Math.Pow(Math.Cos(br), 6) * (61 - 58 * Math.Pow(tf, 2) + Math.Pow(tf, 4) + 270 * Math.Pow(netaf, 2) - 330 * Math.Pow(tf, 2) * Math.Pow(netaf, 2)) * Math.Pow(le * ro - lamda0, 6)
                + (tf / 40320) * N1 * Math.Pow(Math.Cos(br), 8) * (1385 - 3111 * Math.Pow(tf, 2) + 543 * Math.Pow(tf, 4) - Math.Pow(tf, 6)) * Math.Pow(le * ro - lamda0, 8);
            // The scale k0 and the offsets Nb and Ø0 are applied only at the end, and the result
            // is ordered north first.
            retur[0] = (y) * k0 + Nb;
            retur[1] = (x) * k0 + Ø0;
            return retur;
        }
        /// <summary>
        /// Sets up GeodetiskTilNTM with origin latitude 58°, scale 1 and offsets 1000000 north and
        /// 100000 east. It does not set e1 or m0, and GeodetiskTilNTM computes m0 itself.
        /// </summary>
        public void ParamGeodetiskTilNTM(string CRS)
        {
            retur = new double[2];
            a = 6378137.0;
            f = 0.003352810681182319;
            b = a * (1 - f);
            // First eccentricity, used by BeregnMPhi and the radius Rn.
            e = Math.Sqrt((Math.Pow(a, 2) - Math.Pow(b, 2)) / Math.Pow(a, 2));
            em = Math.Sqrt((Math.Pow(a, 2) - Math.Pow(b, 2)) / Math.Pow(b, 2));
            ro = (Math.Atan(1) * 4) / 180.0;
            Nb = 1000000.0;
            Ø0 = 100000;
            k0 = 1.0;
            phi0 = (58.0) * ro;
            double Meridian = Convert.ToDouble(CRS.Substring(3));
            lamda0 = ((Meridian + 0.5) * ro);
        }
        /// <summary>
        /// Takes degrees and returns {northing, easting}. Example for NTM10: latitude 58 and
        /// longitude 10.5 give A=0 and m=m0, so the result is {1000000, 100000}.
        /// </summary>
        public double[] GeodetiskTilNTM(double br, double le)
        {
            br *= ro; le *= ro;
            // Northing comes from the arc length m from the equator minus m0, the arc at the
            // origin latitude.
            m = BeregnMPhi(br);
            m0 = BeregnMPhi(phi0);
            t = Math.Pow(Math.Tan(br), 2);
            c = BeregnCPhi(br);
            // Longitude difference scaled by cos(latitude); the easting and northing series are
            // powers of A.
            A = (le - lamda0) * Math.Cos(br);
            Rn = a / (Math.Sqrt(1 - (Math.Pow(e, 2)) * Math.Pow(Math.Sin(br), 2)));
            Ø1 = (1 - t + c) * Math.Pow(A, 3) / 6;
            Ø2 = (5 - 18 * t + Math.Pow(t, 2) + 72 * c - 58 * Math.Pow(em, 2)) * Math.Pow(A, 5) / 120;
            // Easting: odd powers of A times Rn, then shifted by Ø0.
            Ø = (k0 * Rn * (A + Ø1 + Ø2) + Ø0);
            N1 = (5 - t + 9 * c + 4 * Math.Pow(c, 2)) * Math.Pow(A, 4) / 24;
            N2 = (61 - 85 * t + Math.Pow(t, 2) + 600 * c - 330 * Math.Pow(em, 2)) * Math.Pow(A, 6) / 720;
            // Northing: the arc difference plus even powers of A, then shifted by Nb.
            N = (k0 * (m - m0 + Rn * Math.Tan(br) * (Math.Pow(A, 2) / 2 + N1 + N2)) + Nb);
            retur[0] = N;
            retur[1] = Ø;
            return retur;
        }
        /// <summary>
        /// Like ParamGeodetiskTilNTM, but it also computes e1 and m0 once, because NTMTilGeodetisk
        /// reads both and does not compute them.
        /// </summary>
        public void ParamNTMTilGeodetisk(string CRS)
        {
            retur = new double[2];
            a = 6378137.0;
            f = 0.003352810681182319;
            b = a * (1 - f);
            e = Math.Sqrt((Math.Pow(a, 2) - Math.Pow(b, 2)) / Math.Pow(a, 2));
            em = Math.Sqrt((Math.Pow(a, 2) - Math.Pow(b, 2)) / Math.Pow(b, 2));
            e1 = (1 - Math.Sqrt(1 - Math.Pow(e, 2))) / (1 + Math.Sqrt(1 - Math.Pow(e, 2)));
            ro = (Math.Atan(1) * 4) / 180.0;
            Nb = 1000000.0;
            Ø0 = 100000;
            k0 = 1.0;
            phi0 = (58.0) * ro;
            double Meridian = Convert.ToDouble(CRS.Substring(3));
            lamda0 = ((Meridian + 0.5) * ro);
            m0 = BeregnMPhi(phi0);
        }
        /// <summary>
        /// Takes {northing, easting} and returns degrees. For NTM10, 1000000 and 100000 give x=y=0
        /// and D=0, so latitude is phif near 58° and longitude is 10.5.
        /// </summary>
        public double[] NTMTilGeodetisk(double N, double Ø)
        {
            x = Ø - Ø0;
            y = N - Nb;
            // Arc length from the equator at the footpoint; the series works with k0 as 1.
            m = m0 + y / k0;
            // Rectifying latitude: the arc length divided by the arc per radian.
            chi = m / (a * (1 - Math.Pow(e, 2) / 4 - 3 * Math.Pow(e, 4) / 64 - 5 * Math.Pow(e, 6) / 256));
            // Footpoint latitude from a sine series in e1.
            phif = chi + (3 * e1 / 2 - 27 * Math.Pow(e1, 3) / 32) * Math.Sin(2 * chi) + (21 * Math.Pow(e1, 2) / 16 - 55 * Math.Pow(e1, 4) / 32) * Math.Sin(4 * chi) + (151 * Math.Pow(e1, 3) / 96) * Math.Sin(6 * chi) + (1097 * Math.Pow(e1, 4) / 512) * Math.Sin(8 * chi);
            c1 = BeregnCPhi(phif);
            t1 = Math.Pow(Math.Tan(phif), 2);
            N1 = a / Math.Sqrt(1 - Math.Pow(e, 2) * Math.Pow(Math.Sin(phif), 2));
            M1 = a * (1 - Math.Pow(e, 2)) / Math.Pow(1 - Math.Pow(e, 2) * Math.Pow(Math.Sin(phif), 2), 1.5);
            D = x / (N1 * k0);
            // BeregnB reads the fields D, t1 and c1, so it must be called after they are assigned
            // above.
            B = BeregnB();
            br = phif - (N1 * Math.Tan(phif) / M1) * B;
            le = lamda0 + ((D - (1 + 2 * t1 + c1) * (Math.Pow(D, 3) / 6) + (5 - 2 * c1 + 28 * t1 - 3 * Math.Pow(c1, 2) + 8 * Math.Pow(em, 2) + 24 * Math.Pow(t1, 2)) * ((Math.Pow(D, 5)) / 120)) / Math.Cos(phif));
            retur[0] = br / ro;
            retur[1] = le / ro;
            return retur;
        }
        /// <summary>
        /// Meridian arc length from the equator to phi in radians, as a series in e, so
        /// BeregnMPhi(0) is 0. It relies on e, which only the NTM Param methods set.
        /// </summary>
        private double BeregnMPhi(double phi)
        {
            return a * ((1 - Math.Pow(e, 2) / 4 - 3 * Math.Pow(e, 4) / 64 - 5 * Math.Pow(e, 6) / 256) * phi
                - (3 * Math.Pow(e, 2) / 8 + 3 * Math.Pow(e, 4) / 32 + 45 * Math.Pow(e, 6) / 1024) * Math.Sin(2 * phi)
                + (15 * Math.Pow(e, 4) / 256 + 45 * Math.Pow(e, 6) / 1024) * Math.Sin(4 * phi) - (35 * Math.Pow(e, 6) / 3072) * Math.Sin(6 * phi));
        }
        /// <summary>
        /// Equals em² at the equator and falls to 0 at the poles.
        /// </summary>
        private double BeregnCPhi(double phi)
        {
            return Math.Pow(em, 2) * Math.Pow(Math.Cos(phi), 2);
        }
        /// <summary>
        /// Even-power series in D for the latitude correction. It reads fields set by
        /// NTMTilGeodetisk, not parameters.
        /// </summary>
        private double BeregnB()
        {
            return Math.Pow(D, 2) / 2 - (5 + 3 * t1 + 10 * c1 - 4 * Math.Pow(c1, 2) - 9 * Math.Pow(em, 2)) * (Math.Pow(D, 4) / 24) + (61 + 90 * t1 + 298 * c1 + 45 * Math.Pow(t1, 2) - 252 * Math.Pow(em, 2) - 3 * Math.Pow(c1, 2)) * (Math.Pow(D, 6) / 720);
        }
        /// <summary>
        /// Each row holds a name, a number and an EPSG code in columns 0, 1 and 2, and CRSVerdi
        /// searches them by column index.
        /// </summary>
        public string[,] CRSListe = new string[,] {
            {"UTM32", "22", "25832"},
            {"UTM33", "23", "25833"},
            {"UTM35", "25", "25835"},
            {"NTM5", "205", "5105"},
            {"NTM6", "206", "5106"},
            {"NTM7", "207", "5107"},
            {"NTM8", "208", "5108"},
            {"NTM9", "209", "5109"},
            {"NTM10", "210", "5110"},
            {"NTM11", "211", "5111"},
            {"NTM12", "212", "5112"},
            {"NTM13", "213", "5113"},
            {"NTM14", "214", "5114"},
            {"NTM15", "215", "5115"},
            {"NTM16", "216", "5116"},
            {"NTM17", "217", "5117"},
            {"NTM18", "218", "5118"},
            {"NTM19", "219", "5119"},
            {"NTM20", "220", "5120"},
            {"NTM21", "221", "5121"},
            {"NTM22", "222", "5122"},
            {"NTM23", "223", "5123"},
            {"NTM24", "224", "5124"},
            {"NTM25", "225", "5125"},
            {"NTM26", "226", "5126"},
            {"NTM27", "227", "5127"},
            {"NTM28", "228", "5128"},
            {"NTM29", "229", "5129"},
            {"NTM30", "230", "5130"}
        };
        /// <summary>
        /// Looks up the number column and returns the name, for example "22" gives "UTM32".
        /// </summary>
        public string NrTilNavn(string nr)
        {
            return CRSVerdi(nr, 1, 0);
        }
        /// <summary>
        /// Looks up the name column and returns the EPSG column, for example "NTM10" gives "5110".
        /// </summary>
        public string NavnTilEPSG(string navn)
        {
            return CRSVerdi(navn, 0, 2);
        }
        /// <summary>
        /// Linear search of column inn that returns column ut of the first row equal to verdi. If
        /// nothing matches, including a null verdi, it returns an empty string. Column indexes
        /// outside 0 to 2 throw.
        /// </summary>
        public string CRSVerdi(string verdi, int inn, int ut)
        {
            string ret = string.Empty;
            for (int i = 0; i < CRSListe.GetLength(0); i++)
            {
                if (CRSListe[i, inn] == verdi)
                {
                    ret = CRSListe[i, ut];
                    break;
                }
            }
            return ret;
        }
    }
}
