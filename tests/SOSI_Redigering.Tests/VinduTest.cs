using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SOSI_Redigering
{
    /// <summary>
    /// Grunnlag for testene: et nytt hovedvindu per test, slik programmet starter det, og felles testdata.
    /// </summary>
    public abstract class VinduTest : IDisposable
    {
        internal readonly SOSI_Redigering vindu;
        protected readonly string mappe;

        /// <summary>
        /// SOSI-NIVÅ 4: flate med to grensekurver og et hull (1-4), punkt (5), tekst (6), bue (7),
        /// og en kurve fra punktet med to ukjente høyder (8). Origo 6700000 296000, enhet 0.01.
        /// </summary>
        protected const string Testfil = @".HODE
..TEGNSETT ISO8859-1
..SOSI-VERSJON 4.5
..SOSI-NIVÅ 4
..TRANSPAR
...KOORDSYS 22
...ORIGO-NØ 6700000 296000
...ENHET 0.01
.KURVE 1:
..OBJTYPE Grense
..NØ
100000 50000
180000 50000
180000 130000
.KURVE 2:
..OBJTYPE Grense
..NØ
180000 130000
100000 130000
100000 50000
.KURVE 3:
..OBJTYPE Hull
..NØ
130000 80000
150000 80000
150000 100000
130000 100000
130000 80000
.FLATE 4:
..OBJTYPE Bygning
..REF :1 :2 (:-3)
..NØ
110000 90000
.PUNKT 5:
..OBJTYPE Mast
..HØYDE 12
..NØH
70000 30000 2500
.TEKST 6:
..OBJTYPE Navn
..STRENG ""Testvik""
..NØ
70000 90000
.BUEP 7:
..OBJTYPE Bue
..NØ
65000 150000
80000 155000
95000 150000
.KURVE 8:
..OBJTYPE Vegkant
..BREDDE 4
..NØH
70000 30000 1000
70000 40000
70000 50000
70000 60000 4000
.SLUTT
";

        protected VinduTest()
        {
            // These are static fields that survive from one test to the next, so they are reset
            // before each new window.
            Database.sosiVersjon = 0;
            Database.vertikaltDatum = null;
            Database.Terrengmodeller = null;
            GrafiskeObjekter.kart = null;
            vindu = Hjelp.Ui(() =>
            {
                var f = new SOSI_Redigering();
                f.Show();
                return f;
            });
            Aktiver();
            // A unique temporary folder per test keeps files from different tests apart; Dispose
            // deletes it recursively.
            mappe = Path.Combine(Path.GetTempPath(), "sosi-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mappe);
        }

        public void Dispose()
        {
            // Open dialogs are closed first so that no test leaves a modal window behind before
            // the main window is disposed.
            Hjelp.LukkDialoger(vindu);
            Hjelp.Ui(() => vindu.Dispose());
            Directory.Delete(mappe, true);
        }

        /// <summary>Gjør hovedvinduet aktivt, slik et klikk i det gjør etter at en dialog er lukket.</summary>
        protected void Aktiver()
        {
            Hjelp.Ui(() => vindu.Activate());
            // Waits until the main window really is the active form, not just until Activate has
            // returned.
            Hjelp.VentPåSkjema(f => f == vindu && Form.ActiveForm == vindu, "aktivt hovedvindu");
        }

        protected T Kontroll<T>(string navn) where T : Control => Hjelp.Felt<T>(vindu, navn);

        /// <summary>Et klikk på en knapp eller boks i vinduet.</summary>
        protected void Klikk(string navn) => Hjelp.Ui(() => Hjelp.Klikk(Kontroll<Control>(navn)));

        /// <summary>Et klikk som åpner en modal dialog; testen svarer på den og venter så på oppgaven.</summary>
        protected Task KlikkMedDialog(string navn)
        {
            Aktiver();
            return Hjelp.Start(() => Hjelp.Klikk(Kontroll<Control>(navn)));
        }

        protected string Fil(string navn, string innhold)
        {
            string sti = Path.Combine(mappe, navn);
            // Written as ISO-8859-1 to match ..TEGNSETT in the header, so Å and Ø in the data are
            // read correctly.
            File.WriteAllText(sti, innhold, Encoding.GetEncoding("ISO-8859-1"));
            return sti;
        }

        /// <summary>Hjem > Åpne med filen valgt i fildialogen; svar gir svar på spørsmål underveis.</summary>
        protected void Åpne(string sti, Action svar = null)
        {
            Aktiver();
            // The outer task completes when the click returns the loading task, and the inner task
            // completes when loading is done. Both are waited for.
            Task<Task> last = Hjelp.Start(() => (Task)Hjelp.Kall(vindu, "LastNyFil"));
            Hjelp.VelgFil("Open", sti);
            svar?.Invoke();
            Hjelp.Vent(last);
            Hjelp.Vent(last.Result);
        }

        protected void ÅpneTestfil() => Åpne(Fil("test.sos", Testfil));

        /// <summary>Skjermpunktet for en koordinat i gjeldende visning.</summary>
        protected static Point Piksel(double n, double ø)
        {
            return new Point(
                (int)Math.Round((ø - GrafiskeObjekter.vestl) / (GrafiskeObjekter.østl - GrafiskeObjekter.vestl) * GrafiskeObjekter.bredde),
                (int)Math.Round((GrafiskeObjekter.nordl - n) / (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl) * GrafiskeObjekter.høyde));
        }

        /// <summary>Et museklikk på kartet ved en koordinat, som dobbeltklikk om ønsket.</summary>
        protected void KartKlikk(double n, double ø, bool dobbel = false)
        {
            Point p = Piksel(n, ø);
            Hjelp.Ui(() =>
            {
                Control kart = Kontroll<Control>("Tegneflate");
                Hjelp.Kall(kart, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                if (dobbel)
                {
                    Hjelp.Kall(kart, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, p.X, p.Y, 0));
                }
            });
        }

        /// <summary>Tegner kartet slik Paint gjør det, inn i et hvitt bilde.</summary>
        protected Bitmap Tegn() => Hjelp.Ui(TegnPåUiTråden);

        protected Bitmap TegnPåUiTråden()
        {
            Control kart = Kontroll<Control>("Tegneflate");
            var bilde = new Bitmap(kart.Width, kart.Height);
            using (Graphics g = Graphics.FromImage(bilde))
            {
                // A white background lets Tegnet count only the pixels that were actually drawn.
                g.Clear(Color.White);
                Hjelp.Kall(kart, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, kart.Width, kart.Height)));
            }
            return bilde;
        }

        /// <summary>Antall piksler i et område som ikke er hvite.</summary>
        protected static int Tegnet(Bitmap bilde, Rectangle område, Func<Color, bool> passer = null)
        {
            int antall = 0;
            for (int x = område.Left; x < område.Right; x++)
            {
                for (int y = område.Top; y < område.Bottom; y++)
                {
                    Color c = bilde.GetPixel(x, y);
                    // Without a filter, every pixel that is not pure white counts.
                    if (passer != null ? passer(c) : c.ToArgb() != Color.White.ToArgb())
                    {
                        antall++;
                    }
                }
            }
            return antall;
        }

        /// <summary>
        /// Square of side 2r + 1 centred on p. For example, r = 2 gives a 5 x 5 area.
        /// </summary>
        protected static Rectangle Rundt(Point p, int r) => new Rectangle(p.X - r, p.Y - r, 2 * r + 1, 2 * r + 1);

        internal static Geometri Obj(int i) => Database.GeomObj[i];

        internal int[] Utvalg => Hjelp.Felt<int[]>(vindu, "valgtObjAr");

        internal int ValgtObj => Hjelp.Felt<int>(vindu, "valgtObj");

        /// <summary>
        /// Returns the value of the first property with this name, or null if the object has no
        /// properties or lacks the name.
        /// </summary>
        protected static string Egs(int obj, string navn)
        {
            string[,] egs = Obj(obj).Egs;
            for (int i = 0; egs != null && i < egs.GetLength(0); i++)
            {
                if (egs[i, 0] == navn)
                {
                    return egs[i, 1];
                }
            }
            return null;
        }
    }
}
