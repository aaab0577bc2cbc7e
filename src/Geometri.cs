using System.Drawing;

namespace SOSI_Redigering
{
    /// <summary>
    /// Ett kartobjekt i databasen (PUNKT, KURVE, LINJE, FLATE, BUEP, TEKST, SVERM osv.).
    /// Et slettet objekt har Type satt til null.
    /// </summary>
    class Geometri
    {
        public string Type;             //objekttypen uten punktum, f.eks. "KURVE"
        public string[,] Egs;           //egenskaper, [rad, 0] er navn og [rad, 1] er verdi
        public double?[,] Coord;        //koordinater, [punkt, 0] er N, [punkt, 1] er Ø og [punkt, 2] er H
        public int[][] Referanser;      //for flater: per ring, objektnummer (fra 1) med fortegn for retning
        public double MaxN;             //objektets utstrekning
        public double MinN;
        public double MaxØ;
        public double MinØ;
        public double Radius;           //for buer: radius
        public double retning;          //for buer: positiv mot klokka, negativ med klokka, 0 rett linje
        public double Vinkel;           //for buer: buens vinkel i radianer
        public double Vinkel0;          //for buer: startvinkel i radianer
        public double[] Senter;         //for buer: sentrum
        public string[] koordMerknad;   //merknad per koordinat (Interpolert, Offset, Orginal)
        public Color Farge;             //valgt farge, Color.Empty gir standardfargen
    }
}
