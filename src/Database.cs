using System;
using System.Collections.Generic;

namespace SOSI_Redigering
{
    /// <summary>
    /// Felles lager for alle objekter og prosjektverdier i programmet.
    /// </summary>
    static class Database
    {
        public static Geometri[] GeomObj;                   //alle objekter, brukt fram til objTeller
        public static int objTeller;                        //antall brukte plasser i GeomObj
        public static int sosiNivå;                         //SOSI-nivå for prosjektet
        public static double enhet;                         //målingsenhet i meter
        public static double sosiVersjon;                   //SOSI-versjon for prosjektet
        public static string tegnsett;                      //tegnsett ved lagring
        public static string koordSys;                      //SOSI-kode for koordinatsystemet, f.eks. "22"
        public static string WMSCRS;                        //EPSG-kode for bakgrunnskartet, f.eks. "25832"
        public static string vertikaltDatum;                //vertikalt datum for prosjektet
        public static List<Terrengmodell> Terrengmodeller;  //innleste terrengmodeller

        /// <summary>
        /// Lager en ny, tom database med plass til et gitt antall objekter.
        /// </summary>
        /// <param name="antall">Antall plasser.</param>
        public static void SettDBStørrelse(int antall)
        {
            GeomObj = new Geometri[antall];
        }

        /// <summary>
        /// Sikrer plass til nye objekter etter objTeller, og utvider databasen uten å miste innholdet.
        /// </summary>
        /// <param name="nye">Antall nye objekter.</param>
        public static void SjekkDBStørrelse(int nye)
        {
            if (objTeller + nye > GeomObj.Length)
            {
                Array.Resize(ref GeomObj, Math.Max(objTeller + nye, GeomObj.Length * 2));
            }
        }

        /// <summary>
        /// Lager teksten som vises i DB info.
        /// </summary>
        /// <param name="slettede">Antall slettede objekter.</param>
        /// <returns>Informasjon om databasen.</returns>
        public static string HentDBInfo(int slettede)
        {
            string navn = new KoordinatTransformasjoner().NrTilNavn(koordSys);
            return "Antall objekter: " + (objTeller - slettede) + Environment.NewLine
                + "Slettede objekter: " + slettede + Environment.NewLine
                + "SOSI-nivå: " + sosiNivå + Environment.NewLine
                + "SOSI-versjon: " + sosiVersjon + Environment.NewLine
                + "Koordinatsystem: " + koordSys + " (" + navn + ")" + Environment.NewLine
                + "Enhet: " + enhet + Environment.NewLine
                + "Vertikalt datum: " + vertikaltDatum + Environment.NewLine
                + "Tegnsett: " + tegnsett;
        }

        /// <summary>
        /// Setter nytt koordinatsystem for prosjektet og transformerer visningens nordøstre hjørne dit.
        /// </summary>
        /// <param name="navn">Navnet i CRSListe, f.eks. "UTM33" eller "NTM10".</param>
        /// <returns>Hjørnet (nordl, østl) i det nye systemet som {N, Ø}.</returns>
        public static double[] SettNyttKoordsys(string navn)
        {
            KoordinatTransformasjoner transInn = new KoordinatTransformasjoner();
            KoordinatTransformasjoner transUt = new KoordinatTransformasjoner();
            string gammelt = transInn.NrTilNavn(koordSys);
            koordSys = transUt.CRSVerdi(navn, 0, 1);
            WMSCRS = transUt.NavnTilEPSG(navn);

            double[] brLen;
            if (gammelt.Contains("UTM"))
            {
                transInn.ParamUTMTilGeodetisk(gammelt);
                brLen = transInn.UTMTilGeodetisk(GrafiskeObjekter.nordl, GrafiskeObjekter.østl);
            }
            else
            {
                transInn.ParamNTMTilGeodetisk(gammelt);
                brLen = transInn.NTMTilGeodetisk(GrafiskeObjekter.nordl, GrafiskeObjekter.østl);
            }
            if (navn.Contains("UTM"))
            {
                transUt.ParamGeodetiskTilUTM(navn);
                return transUt.GeodetiskTilUTM(brLen[0], brLen[1]);
            }
            transUt.ParamGeodetiskTilNTM(navn);
            return transUt.GeodetiskTilNTM(brLen[0], brLen[1]);
        }
    }
}
