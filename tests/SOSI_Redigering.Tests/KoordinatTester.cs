/*
 * Checks the coordinate transformations against fixed expected values and by converting there and
 * back. Til and Fra each build a new KoordinatTransformasjoner and choose the UTM or NTM methods
 * by whether the system name contains "UTM". Each sets the parameters before transforming. The
 * second test puts the shared static state in Database and GrafiskeObjekter in place, then calls
 * SettNyttKoordsys and compares the result with what the helpers produce.
 */
using Xunit;

namespace SOSI_Redigering
{
    /// <summary>
    /// Transformasjonene som import og CRS bygger på, mot kjente verdier (GRS80) og fram og tilbake.
    /// </summary>
    public class KoordinatTester
    {
        /// <summary>
        /// Geodetic latitude and longitude in degrees to northing and easting; the Param call must
        /// come before the transform, and Clone gives the caller its own array.
        /// </summary>
        private static double[] Til(string system, double br, double le)
        {
            var t = new KoordinatTransformasjoner();
            if (system.Contains("UTM"))
            {
                t.ParamGeodetiskTilUTM(system);
                return (double[])t.GeodetiskTilUTM(br, le).Clone();
            }
            t.ParamGeodetiskTilNTM(system);
            return (double[])t.GeodetiskTilNTM(br, le).Clone();
        }

        /// <summary>
        /// Reverse of Til: northing and easting back to latitude and longitude, with the same
        /// choice of method by system name.
        /// </summary>
        private static double[] Fra(string system, double n, double ø)
        {
            var t = new KoordinatTransformasjoner();
            if (system.Contains("UTM"))
            {
                t.ParamUTMTilGeodetisk(system);
                return (double[])t.UTMTilGeodetisk(n, ø).Clone();
            }
            t.ParamNTMTilGeodetisk(system);
            return (double[])t.NTMTilGeodetisk(n, ø).Clone();
        }

        [Fact]
        public void UTM_og_NTM_gir_kjente_verdier_og_samme_punkt_tilbake()
        {
            double[] utm32 = Til("UTM32", 60, 9); //meridianbuen til 60° ganger 0,9996
            Assert.Equal(6651411.19, utm32[0], 2);
            Assert.Equal(500000, utm32[1], 3);
            double[] ntm10 = Til("NTM10", 59, 10.5); //buen fra 58° til 59° pluss falsk nord
            Assert.Equal(1111386.41, ntm10[0], 2);
            Assert.Equal(100000, ntm10[1], 3);

            // Both zones give the same northing here, and the two eastings lie the same distance
            // on either side of 500000.
            double[] vest = Til("UTM32", 62, 12), øst = Til("UTM33", 62, 12); //12° ligger midt mellom meridianene 9° og 15°
            Assert.Equal(vest[0], øst[0], 3);
            Assert.Equal(vest[1] - 500000, 500000 - øst[1], 3);

            // Converting the UTM33 result back must return the starting point to eight decimals.
            double[] geo = Fra("UTM33", øst[0], øst[1]);
            Assert.Equal(62, geo[0], 8);
            Assert.Equal(12, geo[1], 8);
            double[] nt = Til("NTM10", 60.5, 11.2);
            geo = Fra("NTM10", nt[0], nt[1]);
            Assert.Equal(60.5, geo[0], 6); //NTM-rekkene er kortere, ca. 1 cm
            Assert.Equal(11.2, geo[1], 6);
        }

        [Fact]
        public void SettNyttKoordsys_gir_hjørnet_i_nytt_system_og_samme_hjørne_tilbake()
        {
            // Sets the starting system and the view corner that SettNyttKoordsys converts. The
            // expected corner is built through geodetic coordinates with the helpers above.
            Database.koordSys = "22";
            GrafiskeObjekter.nordl = 6701250;
            GrafiskeObjekter.østl = 297500;
            double[] geo = Fra("UTM32", 6701250, 297500);
            double[] forventet = Til("NTM10", geo[0], geo[1]);
            double[] hjørne = (double[])Database.SettNyttKoordsys("NTM10").Clone();
            Assert.Equal(("210", "5110"), (Database.koordSys, Database.WMSCRS));
            Assert.Equal(forventet[0], hjørne[0], 3);
            Assert.Equal(forventet[1], hjørne[1], 3);

            // The converted corner becomes the new starting point, so converting back to UTM32
            // must return the original corner to within a tenth.
            GrafiskeObjekter.nordl = hjørne[0];
            GrafiskeObjekter.østl = hjørne[1];
            hjørne = Database.SettNyttKoordsys("UTM32");
            Assert.Equal(("22", "25832"), (Database.koordSys, Database.WMSCRS));
            Assert.Equal(6701250, hjørne[0], 1);
            Assert.Equal(297500, hjørne[1], 1);
        }
    }
}
