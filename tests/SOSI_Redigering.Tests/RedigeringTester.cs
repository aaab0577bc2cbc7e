/*
 * Drives the main window through the editing tab with simulated clicks, then checks
 * Database.GeomObj, the selection fields and the grids. Each test gets a new window from
 * VinduTest. Tests that need data open the shared test file, in which object numbers 1 to 8 become
 * indexes 0 to 7, so Obj(4) is the Mast. Koord applies the pixel rounding a click goes through, so
 * expected coordinates match what the program stores.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SOSI_Redigering
{
    /// <summary>
    /// Jobbene på fanen Redigering: tegning med musa, utvalg, redigering i tabellene og egenskapsutvalg.
    /// </summary>
    public class RedigeringTester : VinduTest
    {
        /// <summary>Koordinaten programmet regner ut for skjermpunktet, som FinnPunkt gjør.</summary>
        private static (double?, double?) Koord(double n, double ø)
        {
            // A click lands on a whole pixel, so the stored coordinate is the pixel's position
            // mapped back through the view's north, south, west and east edges, not the exact
            // value passed in.
            Point p = Piksel(n, ø);
            return (GrafiskeObjekter.nordl - (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl) * p.Y / GrafiskeObjekter.høyde,
                GrafiskeObjekter.vestl + (GrafiskeObjekter.østl - GrafiskeObjekter.vestl) * p.X / GrafiskeObjekter.bredde);
        }

        /// <summary>
        /// Northing and easting of vertex i of an object, as nullable values so they compare
        /// directly with Koord.
        /// </summary>
        private static (double?, double?) NØ(int obj, int i) => (Obj(obj).Coord[i, 0], Obj(obj).Coord[i, 1]);

        [Fact]
        public void Tegn_punkt_linje_flate_og_bue_og_snap_til_nært_punkt()
        {
            Klikk("PunktKnapp");
            KartKlikk(6701500, 296500);
            Assert.Equal("PUNKT", Obj(0).Type);
            // The view starts empty, so the first drawn object gets index 0.
            Assert.Equal(Koord(6701500, 296500), NØ(0, 0));

            Klikk("LinjeKnapp");
            KartKlikk(6701000, 296200);
            KartKlikk(6701100, 296400);
            KartKlikk(6700900, 296600, dobbel: true);
            Assert.Equal("KURVE", Obj(1).Type);
            Assert.Equal(new[] { Koord(6701000, 296200), Koord(6701100, 296400), Koord(6700900, 296600) }, Enumerable.Range(0, 3).Select(i => NØ(1, i)).ToArray());
            // 296600 is the largest of the three eastings, so MaxØ must equal the last click's
            // easting.
            Assert.Equal(Koord(6700900, 296600).Item2, Obj(1).MaxØ);

            Klikk("FlateKnapp");
            KartKlikk(6701000, 296800);
            KartKlikk(6701300, 296800);
            KartKlikk(6701300, 297100, dobbel: true);
            // A drawn area gives two objects: the boundary curve at index 2 and the FLATE at index
            // 3 that refers to it.
            Assert.Equal(("KURVE", "FLATE"), (Obj(2).Type, Obj(3).Type));
            // Three clicks give four vertices because the first vertex is repeated at the end to
            // close the ring.
            Assert.Equal(4, Obj(2).Coord.GetLength(0));
            Assert.Equal(NØ(2, 0), NØ(2, 3));
            // The reference is the curve's index plus one, so curve 2 appears as 3.
            Assert.Equal(3, Obj(3).Referanser[0][0]); //med klokka gir positiv referanse
            Assert.Equal((Obj(2).MaxN, Obj(2).MinØ), (Obj(3).MaxN, Obj(3).MinØ));
            // After an area has been drawn the SOSI level is expected to be 4.
            Assert.Equal(4, Database.sosiNivå);
            // The area tool is still active. Its new curve gets index 4, so the counterclockwise
            // area at index 5 refers to it as -5.
            KartKlikk(6701000, 297200);
            KartKlikk(6701000, 297500);
            KartKlikk(6701300, 297500, dobbel: true);
            Assert.Equal(-5, Obj(5).Referanser[0][0]); //mot klokka gir negativ referanse

            Klikk("BuepKnapp");
            KartKlikk(6700600, 296200);
            KartKlikk(6700800, 296400);
            KartKlikk(6700600, 296600);
            Assert.Equal("BUEP", Obj(6).Type);
            // The three stored arc points; their circumcentre and radius are computed
            // independently below.
            double n1 = (double)NØ(6, 0).Item1, ø1 = (double)NØ(6, 0).Item2;
            double n2 = (double)NØ(6, 1).Item1, ø2 = (double)NØ(6, 1).Item2;
            double n3 = (double)NØ(6, 2).Item1, ø3 = (double)NØ(6, 2).Item2;
            Assert.Equal(Koord(6700800, 296400), NØ(6, 1));
            // With easting as x and northing as y, d is twice the signed determinant of the three
            // points. It is not zero here because the points do not lie on one line.
            double d = 2 * (ø1 * (n2 - n3) + ø2 * (n3 - n1) + ø3 * (n1 - n2));
            // Circumcentre formulas: each point's squared distance from the origin is weighted by
            // differences of the other two points, then divided by d.
            double sØ = ((ø1 * ø1 + n1 * n1) * (n2 - n3) + (ø2 * ø2 + n2 * n2) * (n3 - n1) + (ø3 * ø3 + n3 * n3) * (n1 - n2)) / d;
            double sN = ((ø1 * ø1 + n1 * n1) * (ø3 - ø2) + (ø2 * ø2 + n2 * n2) * (ø1 - ø3) + (ø3 * ø3 + n3 * n3) * (ø2 - ø1)) / d;
            Assert.Equal(sN, Obj(6).Senter[0], 3);
            Assert.Equal(sØ, Obj(6).Senter[1], 3);
            // The radius is the distance from the first arc point to the computed centre.
            Assert.Equal(Math.Sqrt((n1 - sN) * (n1 - sN) + (ø1 - sØ) * (ø1 - sØ)), Obj(6).Radius, 3);

            // With snap on, a click 15 north and 15 west of point 0 creates object 7 (the counter
            // becomes 8) at exactly point 0's stored coordinate instead of the clicked one.
            Klikk("SnapKnapp");
            Klikk("PunktKnapp");
            KartKlikk(6701500 + 15, 296500 - 15);
            Assert.Equal(8, Database.objTeller);
            Assert.NotEqual(Koord(6701500 + 15, 296500 - 15), NØ(0, 0));
            Assert.Equal(NØ(0, 0), NØ(7, 0));
        }

        [Fact]
        public void Utvalg_med_klikk_viser_egenskaper_og_koordinater_og_blas_med_pilene()
        {
            // The Mast (index 4) and the first vertex of the Vegkant (index 7) both sit at origin
            // plus 700, 300 (70000 and 30000 times unit 0.01), so one click selects both.
            ÅpneTestfil();
            Klikk("VelgObjekt");
            KartKlikk(6700700, 296300);
            Assert.Equal(new[] { 4, 7 }, Utvalg);
            Assert.Equal(4, ValgtObj);
            DataGridView egs = Kontroll<DataGridView>("egsGrid"), koord = Kontroll<DataGridView>("KoordGrid");
            Assert.Equal(("OBJTYPE", "Mast"), ((string)egs.Rows[0].Cells[0].Value, (string)egs.Rows[0].Cells[1].Value));
            // The height 2500 in the file times unit 0.01 is shown as 25.
            Assert.Equal(new[] { "6700700", "296300", "25" }, Enumerable.Range(0, 3).Select(i => (string)koord.Rows[0].Cells[i].Value).ToArray());
            //klikk på kolonneoverskriften, som .NET melder med rad -1 (Monos egen OnCellMouseClick tåler ikke -1)
            Hjelp.Ui(() => Hjelp.Kall(vindu, "CoordGridCellKlikk", koord, new DataGridViewCellMouseEventArgs(0, -1, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0))));
            // After the header click, the label shows the position within the selection.
            Assert.Equal("1 av 2", Kontroll<Label>("utvTekst").Text);

            Klikk("UtvFremKnapp");
            Assert.Equal(7, ValgtObj);
            Assert.Equal("2 av 2", Kontroll<Label>("utvTekst").Text);
            // The Vegkant's second vertex has no height in the file, and the grid shows it as
            // Null.
            Assert.Equal("Null", (string)koord.Rows[1].Cells[2].Value);
            // Forward is disabled on the last object of the selection; back returns to the Mast.
            Assert.False(Kontroll<Button>("UtvFremKnapp").Enabled);
            Klikk("UtvBakKnapp");
            Assert.Equal(4, ValgtObj);

            Point punkt = Piksel(6700700, 296300);
            Bitmap bilde = Hjelp.Ui(() =>
            {
                // A click on the first coordinate row followed by a repaint must draw mostly blue
                // pixels in a 25 by 25 square centred on that vertex.
                Hjelp.Kall(koord, "OnCellMouseClick", new DataGridViewCellMouseEventArgs(0, 0, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
                return TegnPåUiTråden();
            });
            Assert.True(Tegnet(bilde, new Rectangle(punkt.X - 12, punkt.Y - 12, 25, 25), c => c.B > 200 && c.R < 50) > 20); //blå ring rundt punktet
        }

        [Fact]
        public void Utvalg_treffer_kurve_bue_og_flate_men_ikke_hullet()
        {
            ÅpneTestfil();
            // Northing 700 with easting 450 lies on the Vegkant, which runs east from 300 to 600
            // at northing 700.
            KartKlikk(6700700, 296450);
            Assert.Equal(new[] { 7 }, Utvalg);
            // Exactly on the arc's middle point, 800 and 1550 from the origin.
            KartKlikk(6700800, 297550);
            Assert.Equal(new[] { 6 }, Utvalg);
            // Inside the area's outer ring (northing 1000 to 1800, easting 500 to 1300) but
            // outside the hole.
            KartKlikk(6701200, 296700);
            Assert.Equal(new[] { 3 }, Utvalg);
            // Inside the hole (northing 1300 to 1500, easting 800 to 1000), so nothing is hit; an
            // empty selection is the array { -1 }.
            KartKlikk(6701400, 296900);
            Assert.Equal(new[] { -1 }, Utvalg);
            Assert.Equal(-1, ValgtObj);
        }

        [Fact]
        public void Rediger_tabellene_lagre_legg_til_rad_og_slett()
        {
            ÅpneTestfil();
            KartKlikk(6700700, 296300);
            DataGridView egs = Kontroll<DataGridView>("egsGrid"), koord = Kontroll<DataGridView>("KoordGrid");
            Hjelp.Ui(() =>
            {
                // The height is typed with a decimal comma and is saved as 30.5.
                koord.Rows[0].Cells[2].Value = "30,5";
                egs.Rows[0].Cells[1].Value = "Stolpe";
                // The new property name "eier!" must end up under the key EIER.
                egs.Rows.Add("eier!", "Kommunen"); //ny rad som brukeren skriver inn
            });
            Klikk("LagreObj");
            Assert.Equal(30.5, Obj(4).Coord[0, 2]);
            Assert.Equal(("Stolpe", "Kommunen"), (Egs(4, "OBJTYPE"), Egs(4, "EIER")));

            Klikk("UtvFremKnapp");
            // Row 1 becomes current, and LeggTilRad inserts an empty row there, so the old second
            // vertex (easting 296400) moves down to row 2.
            Hjelp.Ui(() => koord.CurrentCell = koord.Rows[1].Cells[0]);
            Klikk("LeggTilRad");
            Assert.Null(koord.Rows[1].Cells[0].Value);
            Assert.Equal("296400", (string)koord.Rows[2].Cells[1].Value);
            Hjelp.Ui(() =>
            {
                koord.Rows[1].Cells[0].Value = "6700750";
                koord.Rows[1].Cells[1].Value = "296350";
            });
            Klikk("LagreObj");
            // The Vegkant goes from four vertices to five. The new vertex is the furthest north,
            // so MaxN is updated to 6700750.
            Assert.Equal(5, Obj(7).Coord.GetLength(0));
            Assert.Equal((6700750.0, 296350.0), NØ(7, 1));
            Assert.Equal(6700750, Obj(7).MaxN);

            // Deleting keeps the slot with a null Type, drops the object from the selection and
            // counts it in slettedeObj.
            Klikk("SlettObjekt");
            Assert.Null(Obj(7).Type);
            Assert.Equal(new[] { 4 }, Utvalg);
            Assert.Equal(1, Hjelp.Felt<int>(vindu, "slettedeObj"));

            // A northing that is not a number leaves the point without a valid coordinate.
            Hjelp.Ui(() => koord.Rows[0].Cells[0].Value = "nord");
            Klikk("LagreObj");
            Assert.Null(Obj(4).Type); //et punkt uten gyldig koordinat slettes
            Assert.Equal(-1, ValgtObj);
        }

        /// <summary>
        /// Opens the search dialog while the click runs, enters the criterion, presses Find, waits
        /// for the click to finish and returns the resulting selection.
        /// </summary>
        private int[] EgsUtvalg(string kriterie)
        {
            var klikk = KlikkMedDialog("EgsUtvalgKnapp");
            Hjelp.Svar("UtvalgDialog", f =>
            {
                f.Controls["KriterieLinje"].Text = kriterie;
                Hjelp.Klikk(f.Controls["FinnUtvalgKnapp"]);
            });
            Hjelp.Vent(klikk);
            return Utvalg;
        }

        [Fact]
        public void Egs_utvalg_med_sammenligning_tall_og_eller_geometri_og_feil()
        {
            Assert.Equal(new[] { -1 }, EgsUtvalg("OBJTYPE == Mast")); //tom database gir tomt utvalg
            ÅpneTestfil();
            Assert.Equal(new[] { 4 }, EgsUtvalg("OBJTYPE == Mast"));
            // Every object except the Mast has another OBJTYPE, so all seven others are selected,
            // in index order.
            Assert.Equal(new[] { 0, 1, 2, 3, 5, 6, 7 }, EgsUtvalg("OBJTYPE != Mast"));
            // Only the Vegkant has BREDDE, and 4 >= 4; the next line's < 4 then finds nothing.
            Assert.Equal(new[] { 7 }, EgsUtvalg("BREDDE >= 4"));
            Assert.Equal(new[] { -1 }, EgsUtvalg("BREDDE < 4"));
            // The Mast's HØYDE 12 gives 12 % 5 = 2.
            Assert.Equal(new[] { 4 }, EgsUtvalg("HØYDE % 5 == 2"));
            // Both Grense objects are curves, so both pass the AND.
            Assert.Equal(new[] { 0, 1 }, EgsUtvalg("OBJTYPE == Grense && _Geometri == KURVE"));
            Assert.Equal(new[] { 4, 7 }, EgsUtvalg("OBJTYPE == Mast || OBJTYPE == Vegkant"));
            // Together with the next line, shows that OR gives the same result whichever side
            // matches.
            Assert.Equal(new[] { 4 }, EgsUtvalg("OBJTYPE == Finnes || OBJTYPE == Mast")); //første del finner ingenting
            Assert.Equal(new[] { 4 }, EgsUtvalg("OBJTYPE == Mast || OBJTYPE == Finnes"));
            Assert.Equal(new[] { -1 }, EgsUtvalg("OBJTYPE == Finnes && OBJTYPE == Mast"));
            Assert.Equal(new[] { 3 }, EgsUtvalg("_Geometri == FLATE"));
            Assert.Equal("1 av 1", Kontroll<Label>("utvTekst").Text);
            Assert.Equal(new[] { 5 }, EgsUtvalg("_Geometri == TEKST"));
            // A delta of -1200 zooms far out, which leaves under half a pixel per unit of
            // northing, and the selected text is then drawn at that scale.
            Hjelp.Ui(() => Hjelp.Kall(Kontroll<Control>("Tegneflate"), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, -1200)));
            Assert.True(GrafiskeObjekter.høyde / (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl) < 0.5);
            Tegn(); //en valgt tekst så langt ute at skriften blir null punkter høy

            // A criterion with no operator or value must produce the error message and no result.
            var klikk = KlikkMedDialog("EgsUtvalgKnapp");
            Hjelp.Svar("UtvalgDialog", f =>
            {
                f.Controls["KriterieLinje"].Text = "OBJTYPE";
                Hjelp.Klikk(f.Controls["FinnUtvalgKnapp"]);
            });
            Assert.Equal("Noe gikk galt i utvalget", Hjelp.SvarMelding("OK"));
            Hjelp.Vent(klikk);
        }

        [Fact]
        public void Inverter_og_tøm_utvalget()
        {
            ÅpneTestfil();
            // Selects the arc, which is then deleted.
            KartKlikk(6700800, 297550);
            Klikk("SlettObjekt"); //buen slettes, og skal ikke med i det inverterte utvalget
            // Selects the Mast and the Vegkant, { 4, 7 }. The inverse is every remaining object
            // except these and the deleted arc.
            KartKlikk(6700700, 296300);
            Klikk("InvUtvalgKnapp");
            Assert.Equal(new[] { 0, 1, 2, 3, 5 }, Utvalg);
            // The first object of the inverted selection becomes the current one.
            Assert.Equal(0, ValgtObj);
            Klikk("TømUtvalgKnapp");
            Assert.Equal(-1, ValgtObj);
            // With nothing selected, saving an object is disabled.
            Assert.False(Kontroll<Button>("LagreObj").Enabled);
            var klikk = KlikkMedDialog("InvUtvalgKnapp");
            Assert.Equal("Kan ikke invertere et tomt utvalg", Hjelp.SvarMelding("OK"));
            Hjelp.Vent(klikk);
        }
    }
}
