/*
 * Tests the Tools tab, the background map and wheel zoom by clicking the main window and checking
 * the heights and properties stored in Database.GeomObj. Heights come from the shared test file:
 * the Vegkant (index 7) has 10 and 40 at its ends and two unknown vertices between them, and the
 * Mast has 25. Several tools open dialogs, so the tests start the click as a task, answer the
 * dialog and then wait. The map test routes web requests through a local stub process and restores
 * the proxy afterwards.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SOSI_Redigering
{
    /// <summary>
    /// Jobbene på fanen Verktøy, bakgrunnskartet og zoom med musehjulet.
    /// </summary>
    public class VerktøyTester : VinduTest
    {
        /// <summary>
        /// The height column of every vertex of an object, null where it is unknown.
        /// </summary>
        private static double?[] Høyder(int obj) => Enumerable.Range(0, Obj(obj).Coord.GetLength(0)).Select(i => Obj(obj).Coord[i, 2]).ToArray();

        [Fact]
        public void Interpoler_gir_høyder_langs_linja_og_merk_punkt_lager_kontrollpunkter()
        {
            ÅpneTestfil();
            Klikk("InterpolerKnapp");
            // The Vegkant's vertices lie 100 apart along easting 300 to 600, so a straight line
            // from 10 to 40 gives 20 and 30 at the two inner vertices.
            Assert.Equal(new double?[] { 10, 20, 30, 40 }, Høyder(7));
            Assert.Equal(new string[] { null, "Interpolert", "Interpolert", null }, Obj(7).koordMerknad);
            // Object 0 has no known heights to interpolate from, so it stays unknown.
            Assert.Equal(new double?[] { null, null, null }, Høyder(0));

            // One control point per vertex of the interpolated Vegkant gives new objects 8 to 11,
            // and the object count becomes 12.
            Klikk("KontrollPunktKnapp");
            Assert.Equal(12, Database.objTeller);
            Assert.Equal(new[] { "Orginal", "Interpolert", "Interpolert", "Orginal" }, Enumerable.Range(8, 4).Select(i => Egs(i, "MERKNAD")).ToArray());
            Assert.All(Enumerable.Range(8, 4), i => Assert.Equal(("PUNKT", "Kontrollpunkt"), (Obj(i).Type, Egs(i, "OBJTYPE"))));
            // Object 9 comes from the Vegkant's second vertex, with its interpolated height 20.
            Assert.Equal(new double?[] { 6700700, 296400, 20 }, new[] { Obj(9).Coord[0, 0], Obj(9).Coord[0, 1], Obj(9).Coord[0, 2] });
        }

        [Fact]
        public void Ukjente_høyder_settes_til_0()
        {
            ÅpneTestfil();
            Klikk("Sett0Knapp");
            // Only unknown heights become 0; known values such as 10, 40 and 25 remain.
            Assert.Equal(new double?[] { 10, 0, 0, 40 }, Høyder(7));
            Assert.Equal(new double?[] { 0, 0, 0 }, Høyder(0));
            Assert.Equal(new double?[] { 25 }, Høyder(4));
        }

        [Fact]
        public void Høydesjekk_og_høyderapport_per_egenskap()
        {
            ÅpneTestfil();
            Klikk("HøydesjekkKnapp");
            // Clicked twice. The Vegkant still has five properties (OBJTYPE, BREDDE and the three
            // check properties), so a second run does not add the properties again.
            Klikk("HøydesjekkKnapp");
            Assert.Equal("Komplett", Egs(4, "HØYDESJEKK"));
            // The Vegkant has two unknown and two known heights; object 0 has three unknown
            // heights.
            Assert.Equal(("Mangler", "2", "2"), (Egs(7, "HØYDESJEKK"), Egs(7, "HØYDEFEIL"), Egs(7, "HØYDEKOMPLETT")));
            Assert.Equal(("Mangler", "3", "0"), (Egs(0, "HØYDESJEKK"), Egs(0, "HØYDEFEIL"), Egs(0, "HØYDEKOMPLETT")));
            Assert.Null(Egs(3, "HØYDESJEKK"));
            Assert.Equal(5, Obj(7).Egs.GetLength(0));
            //første objekt med en ny verdi, og første uten egenskapen, har en høydesjekk som verken er Mangler eller Komplett
            Obj(3).Egs = new[,] { { "OBJTYPE", "Bygning" }, { "HØYDESJEKK", "Ukjent" } };
            Obj(5).Egs = new[,] { { "STRENG", "Testvik" }, { "HØYDESJEKK", "" } };

            string csv = Path.Combine(mappe, "rapport.csv");
            var klikk = KlikkMedDialog("HøyderapportKnapp");
            Hjelp.Svar("Høyderapport", f =>
            {
                ((ComboBox)f.Controls["EgenskapsVelger"]).SelectedItem = "OBJTYPE";
                Hjelp.Klikk(f.Controls["RapportKnapp"]);
            });
            // Answers the save dialog with the report path.
            Hjelp.VelgFil("Save As", csv);
            Hjelp.Vent(klikk);
            // Rows appear in the order each value first occurs in objects 0 to 7, and they count
            // objects, not vertices: both Grense curves are Mangler, giving 0;2. Object 5 no
            // longer has OBJTYPE.
            Assert.Equal(new[] { "OBJTYPE;Har høyde;Mangler høyde", "Grense;0;2", "Hull;0;1", "Bygning;0;0", "Mast;1;0", "Ukjent;0;0", "Bue;0;1", "Vegkant;0;1" },
                File.ReadAllLines(csv, Encoding.GetEncoding("ISO-8859-1")));
        }

        /// <summary>Venter til dialogen er lukket og klikket har skjult fremdriften igjen.</summary>
        private void VentPåFremdrift() => Hjelp.VentPå(() => !Kontroll<ProgressBar>("FremdriftIndikator").Visible);

        [Fact]
        public void Høyder_fra_terrengmodell_med_offset_og_egenskap_ganger_faktor()
        {
            ÅpneTestfil();
            // A plane TIN. Height is 100 at northing 6700500 and 130 at 6702000, so it rises 0.02
            // per unit of northing and does not change with easting.
            string xml = Fil("terreng.xml", @"<?xml version=""1.0""?>
<LandXML><Surfaces><Surface name=""T""><Definition surfType=""TIN"">
<Pnts><P id=""1"">
 6700500 296000 100
</P><P id=""2"">6700500 297500 100</P><P id=""3"">6702000 296000 130</P><P id=""4"">6702000 297500 130</P></Pnts>
<Faces><F>1 2 3</F><F>2 4 3</F></Faces>
</Definition></Surface></Surfaces></LandXML>
");
            KartKlikk(6701200, 296700);
            // Only the area is selected before the first run.
            Assert.Equal(new[] { 3 }, Utvalg);
            var klikk = KlikkMedDialog("TerrengHøydeKnapp");
            Hjelp.VelgFil("Open", xml);
            Hjelp.Vent(klikk);
            Hjelp.Svar("Høyde Fra Terreng", f => Hjelp.Klikk(f.Controls["TerrHøydeKnapp"]));
            VentPåFremdrift();
            Assert.Equal(new double?[] { 10, null, null, 40 }, Høyder(7)); //bare utvalget, en flate uten ukjente høyder i punkt eller linjer

            // A pixel near a terrain corner, in a 5 by 5 square, must be drawn in red.
            Assert.True(Tegnet(Tegn(), Rundt(Piksel(6700600, 297400), 2), c => c.R > 200 && c.G < 50) > 0); //trekantene tegnes røde

            // With the selection cleared, the second run changes the Vegkant too.
            Klikk("TømUtvalgKnapp");
            Aktiver();
            Hjelp.Start(() => Hjelp.Klikk(Kontroll<Control>("TerrengHøydeKnapp")));
            Form f = Hjelp.VentPåSkjema(x => x.Text == "Høyde Fra Terreng", "Høyde Fra Terreng");
            Assert.False(Hjelp.Ui(() => f.InvokeRequired)); //dialogen hører til hovedvinduets tråd
            Hjelp.Ui(() =>
            {
                f.Controls["offsetTekst"].Text = "1,5";
                ((ComboBox)f.Controls["EgenskapsVelger"]).SelectedItem = "BREDDE";
                // The factor is given with a decimal point while the offset uses a comma; both
                // must be accepted.
                f.Controls["faktorTekst"].Text = "0.5";
                Hjelp.Klikk(f.Controls["TerrHøydeKnapp"]);
            });
            VentPåFremdrift();
            // The known end heights 10 and 40 are kept, and the Mast keeps 25.
            Assert.Equal(new double?[] { 10, 107.5, 107.5, 40 }, Høyder(7)); //100 + 0,02 * 200 + 1,5 + 4 * 0,5
            Assert.Equal(new[] { "Orginal", "Offset", "Offset", "Orginal" }, Obj(7).koordMerknad);
            Assert.Equal(new double?[] { 25 }, Høyder(4));
        }

        [Fact]
        public void Musehjulet_zoomer_rundt_pekeren_og_visningen_følger_vinduets_størrelse()
        {
            // The pointer position for the wheel events. Under maps it to a coordinate with the
            // same linear view transform as the program.
            Point peker = new Point(200, 150);
            (double n, double ø) Under() => (GrafiskeObjekter.nordl - (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl) * peker.Y / GrafiskeObjekter.høyde,
                GrafiskeObjekter.vestl + (GrafiskeObjekter.østl - GrafiskeObjekter.vestl) * peker.X / GrafiskeObjekter.bredde);
            void Hjul(int delta) => Hjelp.Ui(() => Hjelp.Kall(Kontroll<Control>("Tegneflate"), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, peker.X, peker.Y, delta)));
            var før = Under();
            double utstrekning = GrafiskeObjekter.østl - GrafiskeObjekter.vestl;
            Control kart = Kontroll<Control>("Tegneflate");
            Hjelp.Ui(() => Hjelp.Kall(kart, "OnMouseEnter", EventArgs.Empty));
            // The wheel events only count if the map has focus, which the mouse-enter call
            // provides.
            Assert.True(Hjelp.Ui(() => kart.Focused)); //under Mono går hjulet bare til kontrollen med fokus

            // One notch of 120 halves the view width and keeps the coordinate under the pointer
            // fixed; -120 restores the width.
            Hjul(120);
            Assert.Equal(utstrekning / 2, GrafiskeObjekter.østl - GrafiskeObjekter.vestl, 6);
            Assert.Equal(før.n, Under().n, 6);
            Assert.Equal(før.ø, Under().ø, 6);
            Hjul(-120);
            Assert.Equal(utstrekning, GrafiskeObjekter.østl - GrafiskeObjekter.vestl, 6);
            Assert.Equal(før.ø, Under().ø, 6);

            // Widening the window by 100 pixels must keep the west edge and the units per pixel,
            // so the view extends eastward.
            double meterPerPiksel = utstrekning / GrafiskeObjekter.bredde, vest = GrafiskeObjekter.vestl, bredde = GrafiskeObjekter.bredde;
            Hjelp.Ui(() => vindu.Width += 100);
            Assert.Equal(bredde + 100, GrafiskeObjekter.bredde);
            Assert.Equal(vest, GrafiskeObjekter.vestl);
            Assert.Equal(meterPerPiksel, (GrafiskeObjekter.østl - GrafiskeObjekter.vestl) / GrafiskeObjekter.bredde, 9);
        }

        [Fact]
        public void Kart_henter_bilde_av_visningen_og_nytt_ved_zoom()
        {
            // Walks up from the test output folder until it finds the folder that holds the stubs
            // directory.
            string mappe = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(mappe, "stubs")))
            {
                mappe = Path.GetDirectoryName(mappe);
            }
            // Starts the WMS stub with Python and redirects its output so the port can be read.
            var stub = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(mappe, "stubs", "wms_stub.py") + "\" 0")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // The old default proxy is saved and put back in finally, and the stub is killed
            // whatever the outcome.
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            try
            {
                // The port is the second space-separated word of the stub's first output line. All
                // web requests then go through the stub.
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + stub.StandardOutput.ReadLine().Split(' ')[1]);
                Klikk("KartKnapp");
                Image kart = GrafiskeObjekter.kart;
                Assert.True(GrafiskeObjekter.kartAktivt);
                // The fetched image has exactly the size of the drawing area.
                Assert.Equal(new Size((int)GrafiskeObjekter.bredde, (int)GrafiskeObjekter.høyde), kart.Size);
                Tegn();
                Assert.Same(kart, Kontroll<PictureBox>("Tegneflate").BackgroundImage); //kartet vises bak dataene

                // A zoom must fetch a new image of the same size.
                Hjelp.Ui(() => Hjelp.Kall(Kontroll<Control>("Tegneflate"), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120)));
                Assert.NotSame(kart, GrafiskeObjekter.kart);
                Assert.Equal(kart.Size, GrafiskeObjekter.kart.Size);

                // A second click turns the map off and removes the background image.
                Klikk("KartKnapp");
                Assert.False(GrafiskeObjekter.kartAktivt);
                Assert.Null(Kontroll<PictureBox>("Tegneflate").BackgroundImage);
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                stub.Kill();
            }
        }
    }
}
