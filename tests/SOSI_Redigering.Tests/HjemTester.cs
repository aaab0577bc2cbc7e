/*
 * Drives the main window through the Hjem tab's jobs the way a user would, then checks the results
 * in the shared Database state, the view bounds in GrafiskeObjekter and the drawn bitmap. Each
 * test works on the window and helpers from VinduTest, and uses Hjelp to start calls that open
 * modal dialogs and then answer them. Files are opened through Åpne and appended to whatever the
 * database already holds. For that reason, a test that needs object indexes from 0 first resets
 * GeomObj and objTeller. Expected numbers are traced from the file contents and from ENHET/ORIGO
 * scaling.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SOSI_Redigering
{
    /// <summary>
    /// Jobbene på fanen Hjem: start, åpne, lagre, fokus, CRS, farge, visning, DB info og ny database.
    /// </summary>
    public class HjemTester : VinduTest
    {
        /// <summary>
        /// Checks the starting state before any file is opened: three tabs, the map surface, the
        /// grid headers, 23 tab buttons that all have images, room for 100000 objects, and the
        /// project system "22".
        /// </summary>
        [Fact]
        public void Start_viser_faner_kart_tabeller_og_knappebilder()
        {
            // The tab pages are read in order, so a reordering of tabs breaks this assert.
            TabControl faner = Kontroll<TabControl>("Verktøylinje");
            Assert.Equal(new[] { "Hjem", "Redigering", "Verktøy" }, faner.TabPages.Cast<TabPage>().Select(t => t.Text).ToArray());
            Assert.True(Kontroll<PictureBox>("Tegneflate").Visible);
            Assert.Equal(new[] { "Egenskap", "Verdier" }, Kontroll<DataGridView>("egsGrid").Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray());
            Assert.Equal(new[] { "N", "Ø", "H" }, Kontroll<DataGridView>("KoordGrid").Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray());
            var knapper = faner.TabPages.Cast<TabPage>().SelectMany(t => t.Controls.OfType<Button>()).ToList();
            Assert.Equal(23, knapper.Count);
            Assert.All(knapper, k => Assert.NotNull(k.Image));
            Assert.Equal(100000, Database.GeomObj.Length);
            Assert.Equal("22", Database.koordSys);
        }

        /// <summary>
        /// Each coordinate is read as ORIGO + value × ENHET. For example, PUNKT 1 gives N = 6700000
        /// + 10000 × 0.1 = 6701000, Ø = 296000 + 5000 × 0.1 = 296500 and H = 1234 × 0.1 = 123.4.
        /// </summary>
        [Fact]
        public void Åpne_sosi_nivå2_med_origo_enhet_høyder_tekst_og_bue()
        {
            Åpne(Fil("n2.sos", @".HODE
..TEGNSETT ISO8859-1
..SOSI-VERSJON 4.5
..SOSI-NIVÅ 2
...KOORDSYS 22
...ORIGO-NØ 6700000 296000
...ENHET 0.1
.PUNKT 1:
..OBJTYPE Kum
..NØH
10000 5000 1234
.KURVE 2:
..OBJTYPE Gjerde
..NAVN ""Nytt  gjerde""
..NØH
10000 6000 100
12000 6000
12000 9000 300
.TEKST 3:
..STRENG ""Nordvik""
..NØ
11000 7000
.BUEP 4:
..NØ
5000 8000
8000 12000
11000 8000
.SLUTT
"));
            Assert.Equal(4, Database.objTeller);
            Assert.Equal(new[] { "PUNKT", "KURVE", "TEKST", "BUEP" }, Enumerable.Range(0, 4).Select(i => Obj(i).Type).ToArray());
            // The tolerance of 6 decimals allows for floating-point error from the 0.1 scaling.
            Assert.Equal(6701000, (double)Obj(0).Coord[0, 0], 6);
            Assert.Equal(296500, (double)Obj(0).Coord[0, 1], 6);
            Assert.Equal(123.4, (double)Obj(0).Coord[0, 2], 6);
            Assert.Equal("Kum", Egs(0, "OBJTYPE"));
            Assert.Equal("Nytt  gjerde", Egs(1, "NAVN")); //verdien står som i filen, uten mellomrom etter
            // Heights are kept per point: 100 × 0.1 = 10, the second point has none and so stays
            // null, and 300 × 0.1 = 30. The nullable Coord is what lets a KURVE mix NØH and NØ
            // points.
            Assert.Equal(new double?[] { 10, null, 30 }, Enumerable.Range(0, 3).Select(i => Obj(1).Coord[i, 2]).ToArray());
            // Extent of the KURVE: N 10000..12000 becomes 6701000..6701200, and Ø 6000..9000
            // becomes 296600..296900.
            Assert.Equal((6701200.0, 6701000.0, 296900.0, 296600.0), (Obj(1).MaxN, Obj(1).MinN, Obj(1).MaxØ, Obj(1).MinØ));
            Assert.Equal("Nordvik", Egs(2, "STRENG"));
            // The scaled BUEP points are (6700500, 296800), (6700800, 297200) and (6701100,
            // 296800). They are symmetric about N 6700800. Equal distance gives 300² + d² = (400 −
            // d)², so d = 87.5 and Ø = 296887.5. The radius is then 400 − 87.5 = 312.5.
            Assert.Equal(6700800, Obj(3).Senter[0], 6);
            Assert.Equal(296887.5, Obj(3).Senter[1], 6);
            Assert.Equal(312.5, Obj(3).Radius, 6);
            Assert.Equal(2, Database.sosiNivå);
            // The project unit ends up at 0.01 even though the file declared 0.1, since the file's
            // unit has already been applied to the coordinates while reading.
            Assert.Equal(0.01, Database.enhet);

            //det siste objektet har flere egenskaper enn hodet og alle objektene før
            Åpne(Fil("siste.sos", ".HODE\n..SOSI-VERSJON 4.5\n..SOSI-NIVÅ 2\n...KOORDSYS 22\n...ENHET 1\n.PUNKT 1:\n..NØ\n6700600 296000\n"
                + ".PUNKT 2:\n..OBJTYPE Kum\n..EIER Kommunen\n..DYBDE 2\n..MATERIALE Betong\n..STATUS Ny\n..MERKNAD Kontrollert\n..NØ\n6700700 296000\n.SLUTT\n"));
            // The second file is appended: 4 earlier objects plus 2 new ones gives 6.
            Assert.Equal(6, Database.objTeller);
            // The Egs array is sized for this object's own six properties, not for the largest
            // count seen in earlier objects.
            Assert.Equal(6, Obj(5).Egs.GetLength(0));
            Assert.Equal("Kontrollert", Egs(5, "MERKNAD"));
        }

        /// <summary>
        /// One object is loaded first, so every object from the test file is offset by one.
        /// </summary>
        [Fact]
        public void Åpne_sosi_nivå4_flate_får_nye_objektnummer_fortegn_og_hull()
        {
            Åpne(Fil("n2.sos", ".HODE\n..SOSI-VERSJON 4.5\n..SOSI-NIVÅ 2\n...KOORDSYS 22\n...ENHET 1\n.PUNKT 1:\n..NØ\n6700600 296000\n.SLUTT\n"));
            ÅpneTestfil();
            // 1 + 8 objects from the test file gives 9.
            Assert.Equal(9, Database.objTeller);
            Assert.Equal(4, Database.sosiNivå);
            Geometri flate = Obj(4);
            Assert.Equal("FLATE", flate.Type);
            // The test file's references 1, 2 and hole −3 are renumbered by the offset to 2, 3 and
            // −4. The sign keeps the direction, and the second array is the hole ring.
            Assert.Equal(new[] { 2, 3 }, flate.Referanser[0]);
            Assert.Equal(new[] { -4 }, flate.Referanser[1]);
            Assert.Equal((6701800.0, 6701000.0, 297300.0, 296500.0), (flate.MaxN, flate.MinN, flate.MaxØ, flate.MinØ));

            // REF :7 points to an object that does not exist in this file.
            Åpne(Fil("feil.sos", ".HODE\n..SOSI-VERSJON 4.5\n..SOSI-NIVÅ 4\n...KOORDSYS 22\n...ENHET 1\n.FLATE 1:\n..REF :7\n..NØ\n6700600 296000\n.SLUTT\n"));
            // The rejected FLATE still takes slot 9, with Type null, the same way a deleted object
            // is marked.
            Assert.Null(Obj(9).Type); //en flate som viser til et ukjent objekt forkastes
        }

        /// <summary>
        /// Goes through geodetic coordinates, as Database.SettNyttKoordsys does, to give the
        /// expected UTM32 values independently of the code under test.
        /// </summary>
        private static double[] UTM33TilUTM32(double n, double ø)
        {
            var inn = new KoordinatTransformasjoner();
            var ut = new KoordinatTransformasjoner();
            inn.ParamUTMTilGeodetisk("UTM33");
            ut.ParamGeodetiskTilUTM("UTM32");
            double[] geo = inn.UTMTilGeodetisk(n, ø);
            return ut.GeodetiskTilUTM(geo[0], geo[1]);
        }

        [Fact]
        public void Åpne_fil_i_annet_koordinatsystem_transformeres_etter_ja()
        {
            // KOORDSYS 23 differs from the project's 22. With ENHET 0.01 the point is N 6700000, Ø
            // 300000 and H 10.
            string fil = Fil("utm33.sos", ".HODE\n..SOSI-VERSJON 4.5\n..SOSI-NIVÅ 2\n...KOORDSYS 23\n...ENHET 0.01\n.PUNKT 1:\n..NØH\n670000000 30000000 1000\n.SLUTT\n");
            string spørsmål = null;
            // Answering No to the transform question loads nothing, so objTeller stays 0.
            Åpne(fil, () => spørsmål = Hjelp.SvarMelding("No"));
            Assert.Contains("transformert", spørsmål);
            Assert.Equal(0, Database.objTeller);

            Åpne(fil, () => Hjelp.SvarMelding("Yes"));
            // The expected position is the file's UTM33 point converted to the project's UTM32.
            double[] nø = UTM33TilUTM32(6700000, 300000);
            Assert.Equal(1, Database.objTeller);
            Assert.Equal(nø[0], (double)Obj(0).Coord[0, 0], 3);
            Assert.Equal(nø[1], (double)Obj(0).Coord[0, 1], 3);
            // Height is not part of the horizontal transform; only the unit scaling applies, 1000
            // × 0.01 = 10.
            Assert.Equal(10, (double)Obj(0).Coord[0, 2], 6);
            Assert.InRange(nø[1], 600000, 700000); //ca. 3° vest for UTM33-meridianen ligger godt øst for UTM32-meridianen
        }

        [Fact]
        public void Åpne_kof_spør_om_system_og_gir_punkt_og_kurve()
        {
            // Builds one fixed-width KOF 05 line: name in 10 columns, code in 8, N in 12 and Ø in
            // 11, an optional height in 8, and an optional comment after " *".
            string Punkt(string navn, string kode, string n, string ø, string h, string kommentar)
            {
                string linje = " 05 " + navn.PadRight(10) + " " + kode.PadRight(8) + " " + n.PadLeft(12) + " " + ø.PadLeft(11);
                if (h != null)
                {
                    linje += " " + h.PadLeft(8);
                }
                return kommentar != null ? linje + " *" + kommentar : linje;
            }
            string fil = Fil("måling.kof", string.Join("\n",
                "-05 Målt 2021",
                "",
                Punkt("P1", "8100", "6701000.000", "296500.000", "12.345", "stolpe"),
                Punkt("P2", "", "6701010.000", "296510.000", null, null),
                " 09 91 2100",
                Punkt("L1", "", "6701020.000", "296520.000", "10.000", null),
                Punkt("L2", "", "6701030.000", "296530.000", "11.000", null),
                Punkt("L3", "", "6701040.000", "296520.000", "12.000", null),
                " 09 99",
                " 09 91 2200", //et segment med bare ett punkt blir ingen linje
                Punkt("E1", "", "6701050.000", "296500.000", null, null),
                " 09 99",
                Punkt("P3", "", "6701060.000", "296500.000", null, null),
                Punkt("P4", "", "6701070.000", "296500.000", null, null),
                Punkt("P5", "", "6701080.000", "296500.000", null, null)) + "\n");

            // Accepting the default system means no transform.
            Åpne(fil, () => Hjelp.Svar("Koordinatsystem", f => Hjelp.Klikk(f.Controls["OKKnapp"])));
            // Points inside a 09 91 … 09 99 segment are still stored as points, and the curve is
            // added after them. P1, P2 and L1..L3 give 5 points, then the KURVE, then E1 and
            // P3..P5. The one-point E1 segment adds no curve, which makes 10 in all.
            Assert.Equal(10, Database.objTeller);
            Assert.Equal(new[] { "PUNKT", "PUNKT", "PUNKT", "PUNKT", "PUNKT", "KURVE", "PUNKT", "PUNKT", "PUNKT", "PUNKT" }, Enumerable.Range(0, 10).Select(i => Obj(i).Type).ToArray());
            Assert.Equal(("E1", "P5"), (Egs(6, "NAVN"), Egs(9, "NAVN")));
            Assert.Equal(("8100", "P1", "stolpe"), (Egs(0, "KODE"), Egs(0, "NAVN"), Egs(0, "KOMMENTAR")));
            Assert.Equal(new double?[] { 6701000, 296500, 12.345 }, new[] { Obj(0).Coord[0, 0], Obj(0).Coord[0, 1], Obj(0).Coord[0, 2] });
            Assert.Equal("P2", Egs(1, "NAVN"));
            // P2 has an empty code and no comment, so only NAVN becomes a property.
            Assert.Equal(1, Obj(1).Egs.GetLength(0));
            Assert.Null(Obj(1).Coord[0, 2]);
            // The curve takes its code from the 09 91 line that opened the segment.
            Assert.Equal("2100", Egs(5, "KODE"));
            Assert.Equal(new double?[] { 10, 11, 12 }, Enumerable.Range(0, 3).Select(i => Obj(5).Coord[i, 2]).ToArray());
            // Extent over L1..L3: N 6701020..6701040 and Ø 296520..296530.
            Assert.Equal((6701040.0, 6701020.0, 296530.0, 296520.0), (Obj(5).MaxN, Obj(5).MinN, Obj(5).MaxØ, Obj(5).MinØ));

            // The same file opened again with UTM33 chosen is appended, starting at index 10, and
            // transformed into UTM32.
            Åpne(fil, () => Hjelp.Svar("Koordinatsystem", f =>
            {
                ((ListBox)f.Controls["CRSListe"]).SelectedItem = "UTM33";
                Hjelp.Klikk(f.Controls["OKKnapp"]);
            }));
            double[] nø = UTM33TilUTM32(6701000, 296500);
            Assert.Equal(20, Database.objTeller);
            Assert.Equal(nø[0], (double)Obj(10).Coord[0, 0], 3);
            Assert.Equal(nø[1], (double)Obj(10).Coord[0, 1], 3);
        }

        [Fact]
        public void Åpne_landxml_gir_punkt_med_egenskaper_og_kurver_med_utstrekning()
        {
            Åpne(Fil("plan.xml", @"<?xml version=""1.0"" encoding=""UTF-8""?>
<LandXML xmlns=""http://www.landxml.org/schema/LandXML-1.2"" version=""1.2"">
  <CgPoints>
    <CgPoint name=""P1"" code=""8100"">6701000.5 296500.25 12.5</CgPoint>
    <CgPoint name=""P2"" code="""">
      6701100 296600
    </CgPoint>
  </CgPoints>
  <PlanFeatures>
    <PlanFeature name=""Veg"">
      <CoordGeom>
        <Line><Start>6700900 296400</Start><End>6700950 296450</End></Line>
        <Line><Start>6700950 296450</Start><End>6701000 296400</End></Line>
      </CoordGeom>
    </PlanFeature>
    <PlanFeature name=""Bekk"">
      <CoordGeom>
        <IrregularLine><PntList3D> 6701200 296300 5 6701220 296380 6 6701250 296450 7 </PntList3D></IrregularLine>
      </CoordGeom>
    </PlanFeature>
  </PlanFeatures>
  <Parcels>
    <Parcel name=""Tomt"">
      <CoordGeom>
        <Line><Start>6700800 296400</Start><End>6700800 296500</End></Line>
      </CoordGeom>
    </Parcel>
  </Parcels>
</LandXML>
"));
            // Two CgPoints, two PlanFeatures and one Parcel give five objects. Features and
            // parcels both become KURVE.
            Assert.Equal(5, Database.objTeller);
            Assert.Equal(new[] { "PUNKT", "PUNKT", "KURVE", "KURVE", "KURVE" }, Enumerable.Range(0, 5).Select(i => Obj(i).Type).ToArray());
            // Whitespace and line breaks around the coordinate text of P2 are ignored.
            Assert.Equal(new double?[] { 6701100, 296600 }, new[] { Obj(1).Coord[0, 0], Obj(1).Coord[0, 1] });
            // XML attributes are kept as properties under their own names, "name" and "code".
            Assert.Equal(("P1", "8100"), (Egs(0, "name"), Egs(0, "code")));
            Assert.Equal(new double?[] { 6701000.5, 296500.25, 12.5 }, new[] { Obj(0).Coord[0, 0], Obj(0).Coord[0, 1], Obj(0).Coord[0, 2] });
            // The empty code attribute produces no property row.
            Assert.Equal(1, Obj(1).Egs.GetLength(0));
            Assert.Null(Obj(1).Coord[0, 2]);
            // Two Line elements that share the point (6700950, 296450) give 3 coordinates, not 4.
            Assert.Equal(3, Obj(2).Coord.GetLength(0));
            Assert.Equal((6701000.0, 6700900.0, 296450.0, 296400.0), (Obj(2).MaxN, Obj(2).MinN, Obj(2).MaxØ, Obj(2).MinØ));
            // PntList3D is read as N Ø H triples, so the heights are 5, 6 and 7.
            Assert.Equal(new double?[] { 5, 6, 7 }, Enumerable.Range(0, 3).Select(i => Obj(3).Coord[i, 2]).ToArray());
            Assert.Equal((6701250.0, 6701200.0, 296450.0, 296300.0), (Obj(3).MaxN, Obj(3).MinN, Obj(3).MaxØ, Obj(3).MinØ));
            Assert.Equal(new double?[] { 6700800, 296400, 6700800, 296500 }, new[] { Obj(4).Coord[0, 0], Obj(4).Coord[0, 1], Obj(4).Coord[1, 0], Obj(4).Coord[1, 1] }); //eiendommen
        }

        /// <summary>
        /// The test file is saved, reopened and saved again with only a selection.
        /// </summary>
        [Fact]
        public void Lagre_skriver_hode_objekter_referanser_og_høydeskifte_og_åpnes_igjen_likt()
        {
            ÅpneTestfil();
            string sti = Path.Combine(mappe, "ut.sos");
            Hjelp.Vent(Lagre(sti));
            string[] linjer = File.ReadAllLines(sti, Encoding.GetEncoding("ISO-8859-1"));
            // Coordinates are written with ORIGO 0 0 and ENHET 0.01, so 6700700 m is stored as
            // 670070000.
            Assert.Equal(new[] { ".HODE", "..TEGNSETT ISO8859-1", "..SOSI-VERSJON 4.5", "..SOSI-NIVÅ 4", "..TRANSPAR", "...KOORDSYS 22", "...ORIGO-NØ 0 0", "...ENHET 0.01" }, linjer.Take(8).ToArray());
            // OMRÅDE is the extent of every saved object.
            Assert.Equal(new[] { "..OMRÅDE", "...MIN-NØ 6700650 296300", "...MAX-NØ 6701800 297550" }, linjer.Skip(8).Take(3).ToArray());
            // The hole reference is written inside parentheses.
            Assert.Contains("..REF :1 :2 ( :-3 ) ", linjer);
            // In KURVE 8 the header switches between NØH and NØ as heights appear and disappear.
            // KP 1 marks the first and last point. The heights 10 and 40 are written as 1000 and
            // 4000.
            int kurve8 = Array.IndexOf(linjer, ".KURVE 8:");
            Assert.Equal(new[] { "..OBJTYPE Vegkant", "..BREDDE 4", "..NØH", "670070000 29630000 1000 ...KP 1", "..NØ", "670070000 29640000", "670070000 29650000 ...KP 1", "..NØH", "670070000 29660000 4000" },
                linjer.Skip(kurve8 + 1).Take(9).ToArray());
            Assert.Equal(".SLUTT", linjer.Last());

            // The database is emptied so the reopened objects start at index 0.
            Hjelp.Ui(() => Database.SettDBStørrelse(100000));
            Database.objTeller = 0;
            Åpne(sti);
            Assert.Equal(8, Database.objTeller);
            Assert.Equal(new[] { 1, 2 }, Obj(3).Referanser[0]);
            // The null heights survive the round trip because the NØ lines carry no height.
            Assert.Equal(new double?[] { 10, null, null, 40 }, Enumerable.Range(0, 4).Select(i => Obj(7).Coord[i, 2]).ToArray());
            Assert.Equal("Testvik", Egs(5, "STRENG"));

            // With the selection fields set, only objects 4 and 7 are saved. They are written as
            // numbers 5 and 8, that is, index + 1.
            Hjelp.SettFelt(vindu, "valgtObj", 4);
            Hjelp.SettFelt(vindu, "valgtObjAr", new[] { 4, 7 });
            sti = Path.Combine(mappe, "utvalg.sos");
            Hjelp.Vent(Lagre(sti));
            linjer = File.ReadAllLines(sti, Encoding.GetEncoding("ISO-8859-1"));
            Assert.Equal(new[] { ".PUNKT 5:", ".KURVE 8:" }, linjer.Where(l => l.StartsWith(".") && !l.StartsWith("..") && l != ".HODE" && l != ".SLUTT").ToArray());
            // The OMRÅDE minimum now follows only the saved objects: 6700700 instead of the whole
            // database's 6700650.
            Assert.Contains("...MIN-NØ 6700700 296300", linjer);
        }

        /// <summary>
        /// LagreFil is started without waiting, because it opens the modal Save As dialog. After
        /// the dialog is answered, the call's own Task is returned, so the caller can wait until
        /// the file is written.
        /// </summary>
        private System.Threading.Tasks.Task Lagre(string sti)
        {
            var lagre = Hjelp.Start(() => (System.Threading.Tasks.Task)Hjelp.Kall(vindu, "LagreFil"));
            Hjelp.VelgFil("Save As", sti);
            Hjelp.Vent(lagre);
            return lagre.Result;
        }

        /// <summary>
        /// Zooming to all data with a single object leaves the view as it was.
        /// </summary>
        [Fact]
        public void Fokus_viser_alle_data_og_krever_minst_to_objekter()
        {
            Åpne(Fil("ett.sos", ".HODE\n..SOSI-VERSJON 4.5\n..SOSI-NIVÅ 2\n...KOORDSYS 22\n...ENHET 1\n.PUNKT 1:\n..NØ\n6800000 500000\n.SLUTT\n"));
            double nord = GrafiskeObjekter.nordl;
            Klikk("ZoomKnapp");
            Assert.Equal(nord, GrafiskeObjekter.nordl);

            Hjelp.Ui(() => Database.SettDBStørrelse(100000));
            Database.objTeller = 0;
            ÅpneTestfil();
            Klikk("ZoomKnapp");
            // With the test file loaded, the view is centred on the data extent: (6701800 +
            // 6700650) / 2 = 6701225 and (297550 + 296300) / 2 = 296925.
            Assert.Equal((6701800 + 6700650) / 2.0, (GrafiskeObjekter.nordl + GrafiskeObjekter.sørl) / 2, 6);
            Assert.Equal((297550 + 296300) / 2.0, (GrafiskeObjekter.østl + GrafiskeObjekter.vestl) / 2, 6);
            // The view may be larger than the extent, but it must contain all of it.
            Assert.True(GrafiskeObjekter.sørl <= 6700650 && GrafiskeObjekter.nordl >= 6701800);
            Assert.True(GrafiskeObjekter.vestl <= 296300 && GrafiskeObjekter.østl >= 297550);
        }

        [Fact]
        public void CRS_bytter_system_og_flytter_visningen_NTM_slår_av_kart()
        {
            // The expected result is the current north-east corner, moved from UTM32 to UTM33 the
            // same way SettNyttKoordsys does. The view keeps its height sn and width sø.
            double[] senter = { (GrafiskeObjekter.nordl + GrafiskeObjekter.sørl) / 2, (GrafiskeObjekter.østl + GrafiskeObjekter.vestl) / 2 };
            var inn = new KoordinatTransformasjoner();
            var ut = new KoordinatTransformasjoner();
            inn.ParamUTMTilGeodetisk("UTM32");
            ut.ParamGeodetiskTilUTM("UTM33");
            double[] geo = inn.UTMTilGeodetisk(GrafiskeObjekter.nordl, GrafiskeObjekter.østl);
            double[] hjørne = (double[])ut.GeodetiskTilUTM(geo[0], geo[1]).Clone();
            double sn = GrafiskeObjekter.nordl - GrafiskeObjekter.sørl, sø = GrafiskeObjekter.østl - GrafiskeObjekter.vestl;

            var klikk = KlikkMedDialog("CRSKnapp");
            Hjelp.Svar("Koordinatsystem", f =>
            {
                ((ListBox)f.Controls["CRSListe"]).SelectedItem = "UTM33";
                Hjelp.Klikk(f.Controls["OKKnapp"]);
            });
            Hjelp.Vent(klikk);
            Assert.Equal(("23", "25833"), (Database.koordSys, Database.WMSCRS));
            // New centre = transformed corner − half the view size.
            Assert.Equal(hjørne[0] - sn / 2, (GrafiskeObjekter.nordl + GrafiskeObjekter.sørl) / 2, 3);
            Assert.Equal(hjørne[1] - sø / 2, (GrafiskeObjekter.østl + GrafiskeObjekter.vestl) / 2, 3);

            // Opening the UTM32 test file into the now UTM33 project needs a Yes to transform.
            // After that, the database holds data, so changing the system first asks for
            // confirmation.
            Åpne(Fil("test.sos", Testfil), () => Hjelp.SvarMelding("Yes"));
            klikk = KlikkMedDialog("CRSKnapp");
            Assert.Contains("Ønsker du å endre koordinatsystemet?", Hjelp.SvarMelding("No"));
            Hjelp.Vent(klikk);
            Assert.Equal("23", Database.koordSys);

            // Yes, then NTM10, gives SOSI code "210" and EPSG "5110".
            klikk = KlikkMedDialog("CRSKnapp");
            Hjelp.SvarMelding("Yes");
            Hjelp.Svar("Koordinatsystem", f =>
            {
                ((ListBox)f.Controls["CRSListe"]).SelectedItem = "NTM10";
                Hjelp.Klikk(f.Controls["OKKnapp"]);
            });
            Hjelp.Vent(klikk);
            Assert.Equal(("210", "5110"), (Database.koordSys, Database.WMSCRS));
            klikk = KlikkMedDialog("KartKnapp");
            Assert.Equal("Bakgrunnskart er ikke tilgjengelig for NTM.", Hjelp.SvarMelding("OK"));
            Hjelp.Vent(klikk);
            Assert.False(GrafiskeObjekter.kartAktivt);

            // Cancelling the system dialog after confirming keeps "210".
            klikk = KlikkMedDialog("CRSKnapp");
            Hjelp.SvarMelding("Yes");
            Hjelp.Svar("Koordinatsystem", f => Hjelp.Klikk(f.Controls["AvbrytKnapp"]));
            Hjelp.Vent(klikk);
            Assert.Equal("210", Database.koordSys);
        }

        [Fact]
        public void Farge_på_alle_eller_på_utvalget_og_tegnes_med_den()
        {
            ÅpneTestfil();
            // With nothing selected, the colour goes to all 8 objects.
            var klikk = KlikkMedDialog("FargeKnapp");
            Hjelp.Svar("Farge", f =>
            {
                ((ListBox)f.Controls["FargeListe"]).SelectedItem = "Blå";
                Hjelp.Klikk(f.Controls["OKKnapp"]);
            });
            Hjelp.Vent(klikk);
            Assert.All(Enumerable.Range(0, 8), i => Assert.Equal(Color.Blue, Obj(i).Farge));

            // This map click selects objects 4 and 7, so red goes only to them and object 0 stays
            // blue.
            KartKlikk(6700700, 296300);
            klikk = KlikkMedDialog("FargeKnapp");
            Hjelp.Svar("Farge", f =>
            {
                ((ListBox)f.Controls["FargeListe"]).SelectedItem = "Rød";
                Hjelp.Klikk(f.Controls["OKKnapp"]);
            });
            Hjelp.Vent(klikk);
            Assert.Equal(new[] { 4, 7 }, Utvalg);
            Assert.Equal(new[] { Color.Blue, Color.Red, Color.Red }, new[] { Obj(0).Farge, Obj(4).Farge, Obj(7).Farge });

            // Cancel leaves the colour unchanged even though Gul was picked.
            klikk = KlikkMedDialog("FargeKnapp");
            Hjelp.Svar("Farge", f =>
            {
                ((ListBox)f.Controls["FargeListe"]).SelectedItem = "Gul";
                Hjelp.Klikk(f.Controls["AvbrytKnapp"]);
            });
            Hjelp.Vent(klikk);
            Assert.Equal(Color.Red, Obj(7).Farge);

            // The selection is cleared before drawing. The red pixels are checked near N 6700700,
            // Ø 296450, on KURVE 8 between its points at 296400 and 296500.
            Klikk("TømUtvalgKnapp");
            Point midt = Piksel(6700700, 296450);
            Assert.True(Tegnet(Tegn(), Rundt(midt, 2), c => c.R > 200 && c.G < 50 && c.B < 50) > 0);
        }

        [Fact]
        public void Boksene_skjuler_og_viser_hver_sin_type()
        {
            ÅpneTestfil();
            // Small rectangles around a point, a line, the inside of a FLATE, and the inside of
            // its hole, which must stay unfilled.
            Rectangle punkt = Rundt(Piksel(6700700, 296300), 2);
            Rectangle linje = Rundt(Piksel(6700700, 296450), 1);
            Rectangle flate = Rundt(Piksel(6701200, 296700), 3);
            Rectangle hull = Rundt(Piksel(6701400, 296900), 3);
            Bitmap bilde = Tegn();
            Assert.True(Tegnet(bilde, punkt) > 0 && Tegnet(bilde, linje) > 0 && Tegnet(bilde, flate) > 0);
            Assert.Equal(0, Tegnet(bilde, hull));

            // Turning all three boxes off leaves nothing drawn. Turning points back on draws only
            // points.
            Klikk("PunktValg");
            Klikk("LinjeVelg");
            Klikk("FlateValg");
            bilde = Tegn();
            Assert.Equal(0, Tegnet(bilde, punkt) + Tegnet(bilde, linje) + Tegnet(bilde, flate));

            Klikk("PunktValg");
            bilde = Tegn();
            Assert.True(Tegnet(bilde, punkt) > 0);
            Assert.Equal(0, Tegnet(bilde, linje));
        }

        [Fact]
        public void DB_info_og_ny_database()
        {
            ÅpneTestfil();
            // The object count is objTeller minus deleted objects, and the system name comes from
            // NrTilNavn.
            var klikk = KlikkMedDialog("DBInfoKnapp");
            string info = Hjelp.SvarMelding("OK");
            Hjelp.Vent(klikk);
            Assert.Contains("Antall objekter: 8", info);
            Assert.Contains("SOSI-nivå: 4", info);
            Assert.Contains("Koordinatsystem: 22 (UTM32)", info);

            klikk = KlikkMedDialog("NyDBKnapp");
            Hjelp.SvarMelding("No");
            Hjelp.Vent(klikk);
            Assert.Equal(8, Database.objTeller);

            // Only after Yes is the database reset: no objects, SOSI level 2, version 0 and an
            // empty first slot.
            klikk = KlikkMedDialog("NyDBKnapp");
            Hjelp.SvarMelding("Yes");
            Hjelp.Vent(klikk);
            Assert.Equal((0, 2, 0.0), (Database.objTeller, Database.sosiNivå, Database.sosiVersjon));
            Assert.Null(Database.GeomObj[0]);
        }
    }
}
