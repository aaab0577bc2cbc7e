using System;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SOSI_Redigering
{
    /// <summary>
    /// Sentralt objekt for hele programmet. 
    /// Vindusobjektet som det meste av brukergrensesnittet ligger på. 
    /// Mange private variable som flere av de andre klasse-metodene benytter.
    /// </summary>
    public class SOSI_Redigering : Form
    {
        private SOSI_ImportEksport sosi;    //objekt for import og eksport av SOSI-filer
        private CultureInfo ci;             //kultur for omgjøring av tall mellom . og , i forskjellige kulturer
        private KOFImport kof;              //objekt for import av KOF-filer
        private SOSIEksport lagre;          //objekt for eksport av SOSI-filer linje for linje
        private XMLTerreng xml;             //objekt for import av LandXML-terrengmodell
        private XMLImport xmlImport;        //objekt for import av punkt og linjer fra LandXML-filer
        private GeometriBeregninger beregn; //objekt for en del geometriberegninger
        private bool tegnAktiv;             //midlertidig variable for gjeldende redigeringsoperasjon
        private int midlAntall;             //teller for hvor mange punkt som er lagt i punkt-array
        private double?[,] midlLinje;       //midlertidig array med punkt for endring av linjer/flater
        private double?[,] midlLagre;       //midlertidig array med punkt som sendes til beregning
        private string[,] midlEgs;          //midlertidig array med egenskaper
        private Point[] midlSkriv;          //midlertidig array for tegning av linjer/flater
        private Pen midlPenLin;             //midlertidig valg for skrivepenn
        private SolidBrush midlKostFlate;   //midlertidig valg for kosting av ny flate
        private int midlX;                  //midlertidig X-koordinat for tegning
        private int midlY;                  //midlertidig Y-koordinat for tegning
        private string modus;               //tilstand i programmet avhengig av hva som gjøres
        private double utvN;                //Nord-koordinat i objektvalg
        private double utvØ;                //Øst-koordinat i objektvalg
        private int valgtObj;               //indeks til valgt objekt i database
        private int[] valgtObjAr;           //liste med indekser til valgte objekter i database
        private double startN;              //første kartvisning Nord-koordinat
        private double startØ;              //første kartvisning Øst-koordinat
        private double søkeDist;            //utstrekning rundt et punkt som søkes etter
        private int rader;                  //teller for bruk i tabellhåndtering
        private int verdiCeller;            //teller for bruk i tabellhåndtering
        private int valgtRad;               //teller for bruk i tabellhåndtering
        private double n;                   //midlertidig lagring
        private double utstrekning;         //midlertidig lagring
        private int valgtIndeks;            //peker til gjeldende objekt i utvalget
        private int slettedeObj;            //teller for slettede objekter
        private bool visPunkt;              //verdi for visning av punkter
        private bool visLinjer;             //verdi for visning av linjer
        private bool visFlater;             //verdi for visning av flater
        private bool visTekst;              //verdi for visning av tekster
        private bool visTerreng;            //verdi for visning av terrengmodell
        private bool kartTilgengelig;       //verdi for mulighet for å vise bakgrunnskart, ikke tilgjengelig i NTM
        private double celleN;              //koordinater i en valgt celle for å vise i kart
        private double celleØ;              //-II-
        private bool snapAktiv;             //tilstand for å snappe til punkt eller ikke
        private double[] pnt;               //temporær variabel for å holde siste tegnede punkt

        private IContainer components;
        private PictureBox Tegneflate;
        private DataGridView egsGrid;
        private DataGridView KoordGrid;
        private TabControl Verktøylinje;
        private TabPage HjemTab;
        private Button LagreKnapp;
        private Button ÅpneKnapp;
        private TabPage RedigeringTab;
        private Button VelgObjekt;
        private Button LinjeKnapp;
        private Panel ObjektPanel;
        private Button LagreObj;
        private ProgressBar FremdriftIndikator;
        private Button LeggTilRad;
        private DataGridViewTextBoxColumn EgsKol;
        private DataGridViewTextBoxColumn VerdiKol;
        private DataGridViewTextBoxColumn NordKol;
        private DataGridViewTextBoxColumn ØstKol;
        private DataGridViewTextBoxColumn HoydeKol;
        private Button SlettObjekt;
        private Button UtvFremKnapp;
        private Button UtvBakKnapp;
        private Label utvTekst;
        private Button KartKnapp;
        private Button ZoomKnapp;
        private Button CRSKnapp;
        private Button FargeKnapp;
        private Button PunktKnapp;
        private CheckBox checkBox3;
        private CheckBox Linje;
        private CheckBox PunktValg;
        private CheckBox FlateValg;
        private CheckBox LinjeVelg;
        private Button FlateKnapp;
        private Button BuepKnapp;
        private CheckBox TekstValg;
        private Button DBInfoKnapp;
        private Button NyDBKnapp;
        private TabPage VerktøyTab;
        private Button InterpolerKnapp;
        private Button Sett0Knapp;
        private Button HøydesjekkKnapp;
        private Button EgsUtvalgKnapp;
        private Button TømUtvalgKnapp;
        private Button SnapKnapp;
        private Button HøyderapportKnapp;
        private Button TerrengHøydeKnapp;
        private Button KontrollPunktKnapp;
        private CheckBox TerrengVelger;
        private Button InvUtvalgKnapp;
        
        /// <summary>
        /// Konstruktør for vindusobjektet.
        /// </summary>
        public SOSI_Redigering()
        {
            InitializeComponent();  //grafisk grensesnitt-initielle komponenter
            Tegneflate.MouseWheel += new MouseEventHandler(Tegneflate_MouseWheel); //kobling for zooming med musehjulet
            Tegneflate.MouseEnter += (avsender, arg) => Tegneflate.Focus(); //kartet tar fokus så musehjulet når det (Mono sender hjulet til kontrollen med fokus)
            // This must run after InitializeComponent because it reads the size of Tegneflate.
            SetStartVerdier();      //initiere verdier i objektet
        }

        /// <summary>
        /// Metode for å initiere standardverdier i programmet.
        /// </summary>
        private void SetStartVerdier()
        {
            // A CultureInfo built from the name is writable, so the decimal separator can be
            // changed. The current culture object itself may be read-only.
            string kult = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            ci = new CultureInfo(kult);
            ci.NumberFormat.NumberDecimalSeparator = "."; //ci bruker "." som skilletegn for alle nasjonale kulturer

            beregn = new GeometriBeregninger();         //initiering av instanser
            beregn.SettParam();                             //initierer parametre

            Database.tegnsett = "ISO-8859-1";             //standard norsk tegnsett

            // The size is copied before the first ZoomeTil call below.
            GrafiskeObjekter.bredde = Tegneflate.Width;   //kopierer størrelsen til tegneflata så den er tilgj.
            GrafiskeObjekter.høyde = Tegneflate.Height;

            startN = 6701250;       //setter standard-koordinater for innzooming
            startØ = 296750;

            utstrekning = 1500;        //setter zoomestandard til 1500 m utstrekning mot nord-syd (fast)
            GrafiskeObjekter.ZoomeTil(startN, startØ, utstrekning); //utfører zooming

            //Søkedistanse i objektvalg:
            søkeDist = (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl) / 150;

            Database.objTeller = 0;         //midlertidige tellere brukt andre steder
            midlAntall = 0;

            midlPenLin = new Pen(Color.Gray, 2);            //midlertidige verdier for penn og kost
            midlKostFlate = new SolidBrush(Color.Gray);

            // The 100-row buffer limits how many points one line or surface can get while drawing.
            midlLinje = new double?[100,2];     //midlertidig lagringsarray

            Database.SettDBStørrelse(100000);   //sette størrelse på database-arrayene
            Database.koordSys = "22";           //standardstart er norsk koordsys sone 22
            Database.WMSCRS = "25832";          //referansekoordsys for bakgrunnskart
            Database.sosiNivå = 2;              //standard generell SOSI-nivå er 2
            Database.enhet = 0.01;              //standard målingsenhet 0.01 m
         
            modus = "objUtvalg";                //standard redigeringsmodus er objektvalg

            // -1 is the "no selection" value. Save, colour and terrain height then act on all
            // objects instead of the selection.
            valgtObj = -1;                      //ingen objekter er valgt
            GrafiskeObjekter.kartAktivt = false; //bakgrunnskart er ikke aktivt

            slettedeObj = 0;            //teller for antall slettede objekter er 0

            visPunkt = true;            //visning av punkter er på
            visLinjer = true;           //visning av linjer er på                 
            visFlater = true;			//visning av flater er på
            visTekst = true;			//visning av tekst er på
            visTerreng = true;			// visning av terrengmodell er på
            kartTilgengelig = true;		//bakgrunnskart er tilgjengelig
            valgtRad = -1;				//ingen rader i objektutvalg er valgt
            snapAktiv = false;			//snap i redigering er av		
        }

        /// <summary>
        /// Metoden i forms-skjemaet som skal tegne på tegneflaten.
        /// </summary>
        /// <param name="sender">Hvem som kalte opp.</param>
        /// <param name="e">Argumenter for tegning fra rammeverket.</param>
        private void TegneflateTegn(object sender, PaintEventArgs e)
        {
            // The background image is set only while the map is active. KartKnappKlikk and
            // CRSKnappKlikk clear it when the map is turned off.
            if (GrafiskeObjekter.kartAktivt) //om kart skal vises
            {
                Tegneflate.SizeMode = PictureBoxSizeMode.Normal;    //viser bildet i normal oppløsning
                Tegneflate.BackgroundImage = GrafiskeObjekter.kart; //bildet som er satt til nytt kart
            }

            if (visTerreng && Database.Terrengmodeller != null) //om terrengmodell skal tegnes, tegner denne først
            {
                Pen skrivTer = new Pen(Color.Red, 1);
                double[,] g;
                foreach (Terrengmodell etTer in Database.Terrengmodeller) //hver modell tegnes
                {
                    foreach ((int a, int b, int c) in etTer.triangler) //alle trekanter tegnes for hver modell
                    {
                        // If a corner index is not in the point map, TryGetValue leaves the tuple
                        // at its default, and that corner is drawn from zero coordinates.
                        etTer.punkt.TryGetValue(a, out (double a, double b, double c) trekantPunkt);
                        g = new double[3, 3];
                        g[0, 0] = trekantPunkt.a;
                        g[0, 1] = trekantPunkt.b;
                        g[0, 2] = trekantPunkt.c;
                        etTer.punkt.TryGetValue(b, out (double a, double b, double c) trekantPunkt2);
                        g[1, 0] = trekantPunkt2.a;
                        g[1, 1] = trekantPunkt2.b;
                        g[1, 2] = trekantPunkt2.c;
                        etTer.punkt.TryGetValue(c, out (double a, double b, double c) trekantPunkt3);
                        g[2, 0] = trekantPunkt3.a;
                        g[2, 1] = trekantPunkt3.b;
                        g[2, 2] = trekantPunkt3.c;

                        // Four points for three corners. DrawLines does not close a figure, so the
                        // first corner is repeated as the fourth point.
                        midlSkriv = new Point[4];
                        for (int k = 0; k < 3; k++)
                        {
                            // This maps map coordinates to pixels, with north at the top. For
                            // example, with a 1500 m north-south extent, a 549 px height and a
                            // point 750 m below nordl, Y = 0.5 × 549 = 274.5. Convert.ToInt32
                            // rounds that to the even value 274.
                            midlY = Convert.ToInt32(((GrafiskeObjekter.nordl - g[k, 0]) / (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl)) * Tegneflate.Height);
                            midlX = Convert.ToInt32(((g[k, 1] - GrafiskeObjekter.vestl) / (GrafiskeObjekter.østl - GrafiskeObjekter.vestl)) * Tegneflate.Width);
                            midlSkriv[k] = new Point(midlX, midlY);
                        }
                        midlY = Convert.ToInt32(((GrafiskeObjekter.nordl - g[0, 0]) / (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl)) * Tegneflate.Height);
                        midlX = Convert.ToInt32(((g[0, 1] - GrafiskeObjekter.vestl) / (GrafiskeObjekter.østl - GrafiskeObjekter.vestl)) * Tegneflate.Width);
                        midlSkriv[3] = new Point(midlX, midlY);
                        e.Graphics.DrawLines(skrivTer, midlSkriv);
                    }
                }
                skrivTer.Dispose();
            }
            
            // Surfaces are drawn only at SOSI level 4 or higher, and before lines and points so
            // those stay visible on top.
            if (Database.sosiNivå >= 4 && visFlater) //om SOSI-nivå er 4 eller 5 og det er satt på visning av flater
            {                                        //viser flater først
                GrafiskeObjekter.TegnFlater(e); //metode i objektet for tegning av flater
            }
            if (visLinjer)
            {
                GrafiskeObjekter.TegnLinjer(e); //metode i objektet for tegning av linjer
            }
            if (visPunkt)
            {
                GrafiskeObjekter.TegnPunkter(e); //metode i objektet for tegning av punkt
            }
            if (visTekst)
            {
                GrafiskeObjekter.SkrivTekster(e); //metode i objektet for skriving av tekster
            }
            if (valgtObj >= 0) //om noe er valgt, tegnes dette til slutt for et bedre utseende
            {
                GrafiskeObjekter.TegnValgtObj(valgtObj, e);
            }

            // With two clicks, row 2 already holds the cursor point, so three points are available
            // for a preview arc. With three, the arc has just been stored.
            if (modus == "Buep" && (midlAntall == 2 || midlAntall == 3)) //skal tegne temp-bue
            {
                try
                {
                    double[] bunn = beregn.BeregnBueP(midlLinje); //midlertidig metode som beregner buen 
                    Rectangle bueRektangel = GrafiskeObjekter.BeregnMidlBueRektangel(new double[] { bunn[0], bunn[1] }, bunn[2]); //beregnet del
                    float[] vinkler = GrafiskeObjekter.BeregnMidlBueVinkler(bunn[3], bunn[4], bunn[5]); //beregnet del
                    e.Graphics.DrawArc(midlPenLin, bueRektangel, vinkler[0], vinkler[1]); //tegner buen
                }
                catch { } //ingen feil blir fanget opp, for underveis blir det ofte for lite punkter til en korrekt bue
            }
            else if (modus == "Flate" && midlAntall > 1) //skal tegne temp-flate
            {
                // The array covers indexes 0 through midlAntall. The last entry is the live cursor
                // point that TegneflateMusAktiv writes. FillPath closes the figure back to the
                // first point.
                midlSkriv = new Point[midlAntall + 1]; //ekstra punkt for å lukke flaten i midlertidig tegning
                for (int k = 0; k <= midlAntall; k++) //for alle punkt som finnes
                {
                    midlY = Convert.ToInt32(((GrafiskeObjekter.nordl - midlLinje[k, 0]) / (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl)) * Tegneflate.Height);
                    midlX = Convert.ToInt32(((midlLinje[k, 1] - GrafiskeObjekter.vestl) / (GrafiskeObjekter.østl - GrafiskeObjekter.vestl)) * Tegneflate.Width);
                    midlSkriv[k] = new Point(midlX, midlY); //setter dem inn i en temp-array til strektegning
                }
                GraphicsPath midlFlate = new GraphicsPath();
                midlFlate.AddLines(midlSkriv); //lager linjer
                e.Graphics.FillPath(midlKostFlate, midlFlate); //fyller linjene i valgt farge
                midlFlate.Dispose();
            }
            else if (midlAntall > 0)
            {
                // The same inclusive loop draws the clicked points plus a rubber-band segment to
                // the cursor.
                midlSkriv = new Point[midlAntall + 1];
                for (int k = 0; k <= midlAntall; k++) //for alle punkt som finnes
                {
                    midlY = Convert.ToInt32(((GrafiskeObjekter.nordl - midlLinje[k, 0]) / (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl)) * Tegneflate.Height);
                    midlX = Convert.ToInt32(((midlLinje[k, 1] - GrafiskeObjekter.vestl) / (GrafiskeObjekter.østl - GrafiskeObjekter.vestl)) * Tegneflate.Width);
                    midlSkriv[k] = new Point(midlX, midlY); //setter dem inn i en temp-array til strektegning
                }
                e.Graphics.DrawLines(midlPenLin, midlSkriv); //strektegning av tempobjektene
            }
            //midlertidig plasseringsmarkør for det valgte punktet i koordinattabellen
            if (celleN != 0)
            {
                midlY = Convert.ToInt32(((GrafiskeObjekter.nordl - celleN) / (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl)) * Tegneflate.Height);
                midlX = Convert.ToInt32(((celleØ - GrafiskeObjekter.vestl) / (GrafiskeObjekter.østl - GrafiskeObjekter.vestl)) * Tegneflate.Width);
                Rectangle punktRektangel = new Rectangle(midlX - 10, midlY - 10, 20, 20);
                using (Pen markør = new Pen(Color.Blue, 3))
                    e.Graphics.DrawArc(markør, punktRektangel, 0, 360);
            }
            //midlertidig markering av punktet som snaps på
            if (snapAktiv && pnt != null)
            {
                midlY = Convert.ToInt32(((GrafiskeObjekter.nordl - pnt[0]) / (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl)) * Tegneflate.Height);
                midlX = Convert.ToInt32(((pnt[1] - GrafiskeObjekter.vestl) / (GrafiskeObjekter.østl - GrafiskeObjekter.vestl)) * Tegneflate.Width);
                Rectangle punktRektangel = new Rectangle(midlX - 5, midlY - 5, 10, 10);
                using (Pen markør = new Pen(Color.Green, 3))
                    e.Graphics.DrawRectangle(markør, punktRektangel);
            }
            // The marker from a grid cell click is shown for one paint only. The next repaint for
            // any reason clears it.
            celleN = 0;
        }

        /// <summary>
        /// Metoden i forms-skjemaet som kalles opp når musa flyttes på tegneflaten.
        /// </summary>
        /// <param name="sender">Hvem som kalle opp.</param>
        /// <param name="e">Argumenter fra rammeverket, her var knapp og koordinater interessant.</param>
        private void TegneflateMusAktiv(object sender, MouseEventArgs e)
        {
            // Mouse moves update nothing until a click has started drawing or snapping is on. This
            // keeps the cursor row from being written while selecting.
            if (!tegnAktiv && !snapAktiv)
            {
                return; //avbrytes om flaten ikke er aktivert til tegning eller snapping
            }

            // pnt is kept after this call because TegneflateTegn draws the green snap marker from
            // it.
            pnt = beregn.FinnPunkt(e, snapAktiv, søkeDist); //finner punktet under musa eller det som snappes til

            // This writes into the cursor row at midlAntall, which the next click turns into a
            // fixed point.
            midlLinje[midlAntall, 0] = pnt[0]; //setter Nord-koord på siste punkt i midlertidig linje som tegnes
            midlLinje[midlAntall, 1] = pnt[1]; //setter Øst-koord på siste punkt i midlertidig linje som tegnes

            Tegneflate.Invalidate(); //for tvungen oppdatering av tegneflaten
        }

        /// <summary>
        /// Metode i forms-skjemaet som kalles opp ved enkeltklikk på tegneflaten.
        /// </summary>
        /// <param name="sender">Hvem som kalle opp.</param>
        /// <param name="e">Argumenter fra rammeverket, her var knapp og koordinater interessant.</param>
        private void TegneflateKlikk(object sender, MouseEventArgs e)
        {
            // In arc mode, clicks are taken only while fewer than three points exist. The third
            // click stores index 2 and raises the count to 3, which lets the block below create
            // the arc in the same click.
            if (modus == "Linje" || modus == "Flate" || (modus == "Buep" && midlAntall <= 2)) //om det skal tegnes linje, flate eller punktene i en bue
            {
                // This flag lets mouse moves start updating the rubber-band point after the first
                // click.
                tegnAktiv = true; //variabelen for tegning kan nå settes
                pnt = beregn.FinnPunkt(e, snapAktiv, søkeDist); //finner punktet i klikket eller snappet
                midlLinje[midlAntall, 0] = pnt[0]; //setter inn på aktuell plass i array for midlertidig lagring av linjen
                midlLinje[midlAntall, 1] = pnt[1];

                // Row midlAntall is always overwritten by the mouse-move point. The counter
                // therefore stops at 99 of the 100 rows, which keeps the last row for the cursor
                // point. Clicks after that overwrite row 99 without adding a point.
                if (midlLinje.GetLength(0) > midlAntall + 1) //innen en maksimalt lang linje
                {
                    midlAntall++; //teller oppjusteres for å lagre neste punkt
                }
            }
            else if (modus == "Punkt") //ønskes å lage et nytt punkt
            {
                // A new point gets one row. The height stays null.
                midlLagre = new double?[1, 3]; //lager egen linje for punktlagring
                pnt = beregn.FinnPunkt(e, snapAktiv, søkeDist); //finner punktet i klikket eller snappet
                midlLagre[0, 0] = pnt[0]; //setter inn i arrayen for lagring
                midlLagre[0, 1] = pnt[1];
                Database.GeomObj[Database.objTeller] = new Geometri(); //lagrer i databasen
                Database.GeomObj[Database.objTeller].Coord = midlLagre; //koordinater satt
                Database.GeomObj[Database.objTeller].Type = "PUNKT"; //og type
                Database.objTeller++; //oppjuster databasen
            }
            else if (modus == "objUtvalg") //om det er valg av objekt som er gjeldene app-modus
            {
                tegnAktiv = false; //sikre at linjetegning skal avvises
                                   //beregning av klikkede Nord- og Øst-verdier til sann verdi sett i relasjon til programmet
                utvN = ((GrafiskeObjekter.nordl - ((GrafiskeObjekter.nordl - GrafiskeObjekter.sørl) * e.Y) / Tegneflate.Height));
                utvØ = GrafiskeObjekter.vestl + (((GrafiskeObjekter.østl - GrafiskeObjekter.vestl) * e.X) / Tegneflate.Width);

                //finner utvalg av klikket
                valgtObjAr = beregn.FinnUtvalg(utvN, utvØ, søkeDist, visTekst, visPunkt, visFlater, visLinjer);
                valgtObj = valgtObjAr[0]; //sette globale variable
                valgtIndeks = 0;
                KlargjørTabeller();
                FyllEgsTabell();
                FyllKoordTabell();
            }
            // This is a separate if, not part of the chain above, so it runs right after the third
            // point is added.
            if (modus == "Buep" && midlAntall == 3) //skal opprette bue
            {
                Database.GeomObj[Database.objTeller] = new Geometri() //lager objektet i database
                {
                    //setter type og lager plass til tre punkt
                    Type = "BUEP",
                    Coord = new double?[midlAntall, 3]
                };
                for (int k = 0; k < 3; k++) //går gjennom aktuell array for å sette globale koordinater på riktig sted
                {
                    Database.GeomObj[Database.objTeller].Coord[k, 0] = midlLinje[k, 0];
                    Database.GeomObj[Database.objTeller].Coord[k, 1] = midlLinje[k, 1];
                }
                // The centre and radius must exist before LagreLinjeMaks computes the bounds of
                // the arc.
                beregn.BeregnBueP(Database.objTeller); //aktiverer oppretting av buens midtpunk og radius
                beregn.LagreLinjeMaks(Database.objTeller); // beregner og lagrer yttergrensene for buen for et bedre utvalg ved objektvalg

                tegnAktiv = false; //ingen flere klikk er på gang
                // Resetting to 0 starts the next arc at row 0. Rows left in midlLinje are
                // overwritten by the next clicks.
                midlAntall = 0; //teller på punkt i buen tilbakestilles
                Database.objTeller++; //oppjusterer databasen
            }
            Tegneflate.Invalidate(); //oppdaterer tegneflaten
        }

        /// <summary>
        /// Metode for dobbeltklikk på tegneflaten.
        /// </summary>
        /// <param name="sender">hvem som kalte opp.</param>
        /// <param name="e">Argumenter fra rammeverket, her interessant muse-knapp og koordinater.</param>
        private void TegneflateDobbelKlikk(object sender, MouseEventArgs e)
        {
            int i = midlAntall; //starttall for aktuelt objekt
            if (modus != "Linje" && modus != "Flate") //enkel sjekk på om andre app-modus er i bruk
            {
                return;             //og avbryte om tilfelle det er det
            }
            if (modus == "Flate" && midlAntall > 1) //om flate og mer enn to punkt
            {
                // Closing the ring needs one extra row. For 4 clicked points, Coord gets 5 rows
                // and row 4 repeats row 0.
                i++; //må første punkt legges til slutt for å lukke flaten
            }
            Database.GeomObj[Database.objTeller] =  new Geometri() //lager objektet i database
            {
                Type = "KURVE",
                Coord = new double?[i, 3]
            };
            // Only rows 0 to midlAntall-1 are copied. Row midlAntall holds the point under the
            // cursor, not a clicked point.
            for (int k = 0; k < midlAntall; k++) //går gjennom aktuell array for å sette globale koordinater på riktig sted
            {
                Database.GeomObj[Database.objTeller].Coord[k, 0] = midlLinje[k, 0];
                Database.GeomObj[Database.objTeller].Coord[k, 1] = midlLinje[k, 1];
            }
            if (modus == "Flate" && midlAntall > 1) //om det skal danne en flate
            {
                // Level 4 is also what makes TegneflateTegn draw surfaces. Without it the new
                // surface would be stored but never shown.
                Database.sosiNivå = 4; //sosi-nivå settes til 4 som ved import av filer med flate
                Database.GeomObj[Database.objTeller].Coord[midlAntall, 0] = Database.GeomObj[Database.objTeller].Coord[0, 0];
                Database.GeomObj[Database.objTeller].Coord[midlAntall, 1] = Database.GeomObj[Database.objTeller].Coord[0, 1];

                //en ny flate opprettes
                Database.GeomObj[Database.objTeller + 1] = new Geometri()
                {
                    Type = "FLATE",
                    Coord = new double?[1, 3],
                    Referanser = new int[1][]
                };
                beregn.LagreLinjeMaks(Database.objTeller); //nytt objekt med yttergrenser funnes

                //reg inn grenseobjektet i flateobjektet sammen med et enkelt punkt
                Database.GeomObj[Database.objTeller + 1].Referanser[0] = new int[1];
                // The surface's single point is the middle of the boundary's bounding box.
                // MinN/MaxN/MinØ/MaxØ are read here, so LagreLinjeMaks on the boundary must run
                // before this line.
                Database.GeomObj[Database.objTeller + 1].Coord[0, 0] = Database.GeomObj[Database.objTeller].MinN + ((Database.GeomObj[Database.objTeller].MaxN - Database.GeomObj[Database.objTeller].MinN) / 2); //N
                Database.GeomObj[Database.objTeller + 1].Coord[0, 1] = Database.GeomObj[Database.objTeller].MinØ + ((Database.GeomObj[Database.objTeller].MaxØ - Database.GeomObj[Database.objTeller].MinØ) / 2); //Ø

                //summerer over grenselinjen for å finne omløpsretningen til flaten
                double? omløp = 0;
                for (int f = 0; f < midlAntall; f++)
                {
                    // This is the shoelace sum over the closed boundary, using east as x and north
                    // as y; the loop reaches row midlAntall, which holds the copy of the first
                    // point. For the square (N,E) (0,0),(0,1),(1,1),(1,0), drawn counter-clockwise
                    // on a north-up map, the sum is -2. A clockwise ring gives a positive sum. If
                    // any coordinate is null, the whole sum becomes null.
                    omløp += (Database.GeomObj[Database.objTeller].Coord[f + 1, 0] + Database.GeomObj[Database.objTeller].Coord[f, 0]) * (Database.GeomObj[Database.objTeller].Coord[f + 1, 1] - Database.GeomObj[Database.objTeller].Coord[f, 1]);
                }
                // A null sum compares as false here, so a boundary with a missing coordinate
                // always takes the negative branch.
                if (omløp > 0) //referansen får fortegn etter omløpsretningen
                {
                    // The reference stores the boundary index plus one, not the index itself. This
                    // lets the curve at index 0 still carry a sign: it becomes +1 or -1 instead of
                    // an unsigned 0.
                    Database.GeomObj[Database.objTeller + 1].Referanser[0][0] = Database.objTeller + 1;
                }
                else
                {
                    Database.GeomObj[Database.objTeller + 1].Referanser[0][0] = -(Database.objTeller + 1);
                }

                beregn.LagreFlateMaks(Database.objTeller + 1); //nye grenser på flaten finnes
                // The boundary curve takes slot objTeller and the surface takes objTeller+1. This
                // increment and the one at the end of the method together move past both.
                Database.objTeller++; //dobbel oppjustering for to nye objekt
            }
            else { beregn.LagreLinjeMaks(Database.objTeller); } //ellers bare for linje

            tegnAktiv = false; //flagg settes for å kunne begynne en ny tegneoperasjon
            Tegneflate.Invalidate(); //tegnflate oppdateres
            midlAntall = 0; //tellevariablen settes på nytt
            Database.objTeller++; //tellevariablen for databse oppjusteres
        }

        /// <summary>
        /// Metode for å oppdatere tabellen med verdier for et valgt objekt i database.
        /// </summary>
        private void FyllEgsTabell()
        {
            // The table is cleared before the null checks so that it empties when nothing is
            // selected.
            egsGrid.Rows.Clear();    //tømmer tabellen 
            egsGrid.Refresh();       //og oppdaterer
            if (valgtObj < 0 || Database.GeomObj[valgtObj].Type == null) //ingen valgt eller tomt objekt
            {
                return; 
            }
            if (valgtObj >= 0 && Database.GeomObj[valgtObj].Egs != null) //om det er noe der 
            {
                for (int j = 0; j < Database.GeomObj[valgtObj].Egs.GetLength(0); j++) //alle rader for gitt objekt
                {
                    string[] egs = new string[2]; //midlertidig
                    for (int i = 0; i < 2; i++) //for hver egenskap og verdi
                    {
                        egs[i] = Database.GeomObj[valgtObj].Egs[j, i]; //lagres i raden-arrayen
                    }
                    egsGrid.Rows.Add(egs); //rad med egenskaper settes inn
                }
            }
        }

        /// <summary>
        /// Metode for å oppdatere tabell med koordinatene til et gitt objekt.
        /// </summary>
        private void FyllKoordTabell()
        {
            KoordGrid.Rows.Clear(); //først tømmes tabellen
            KoordGrid.Refresh(); //og oppdateres 

            if (valgtObj < 0 || Database.GeomObj[valgtObj].Type == null) //samme sjekk som i foregående metode
            {
                return;
            }

            if (valgtObj >= 0 && Database.GeomObj[valgtObj].Coord != null) //om det finnes et valgt objekt i DB
            {
                for (int j = 0; j < Database.GeomObj[valgtObj].Coord.GetLength(0); j++) //for alle tildelte koordinat
                {
                    string[] k = new string[3]; //midlertidig raden med koordinater
                    // When valgtRad equals the loop row, an empty row is inserted above it.
                    // valgtRad is -1 except during LeggTilRadKlikk, so normally nothing is
                    // inserted.
                    if (valgtRad == j) //sikrer at om det settes inn nye punkt i brukerredigering, vises denne i tabellen
                    {
                        KoordGrid.Rows.Add(k);
                    }
                    for (int i = 0; i < 3; i++) //for hver akse/søyle i tabell
                    {
                        if ((Database.GeomObj[valgtObj].Coord[j, i] != null)) //om det er påskrevet ved import eller i programmet
                        {
                            // The value is formatted with at most three decimals, then parsed back
                            // into the field n. For example, 12.34567 gives "12.346" and 12.346. A
                            // value that rounds to 0 formats as an empty string, and TryParse then
                            // leaves n at 0.
                            double.TryParse(((double)Database.GeomObj[valgtObj].Coord[j, i]).ToString("#.###"), out n); //sikrer at bare 3 desimaler vises i tabellen
                            k[i] = n.ToString();
                        }
                        else { k[i] = "Null"; } //om det ikke er et koordinat er verdien tom
                    }
                    KoordGrid.Rows.Add(k); //settes inn i tabell
                }
            }

            // Points and arcs have a fixed number of rows. Turning off row adding also changes how
            // LagreKoordTab counts rows.
            if (Database.GeomObj[valgtObj].Type == "PUNKT" || Database.GeomObj[valgtObj].Type == "BUEP") //for punkt og bue kan ikke flere koordinater legges til
            {
                KoordGrid.AllowUserToAddRows = false;
            }
            else { KoordGrid.AllowUserToAddRows = true; } //ellers kan det legges til rader
        }

        /// <summary> 
        /// Metoden for endring av størrelse på tegneflata, i forms-skjemaet.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void TegneflateNyStørrelse(object sender, EventArgs e)
        {
            // A minimized window reports width 0. Skipping that case keeps the zero size out of
            // GrafiskeObjekter and the search radius.
            if (Tegneflate.Width != 0) //om tegneflaten har virkelig utstrekning og ikke er minimert
            {
                GrafiskeObjekter.NyStørrelse(Tegneflate.Width, Tegneflate.Height); //får programmet til å innrette riktig etter nye innstillinger 
                //søkedistanse oppdateres
                søkeDist = (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl) / 150;
            }
        }

        #region MusZoom

        /// <summary>
        /// Metode for å zoome inn og ut med musehjulet over tegneflaten.
        /// </summary>
        /// <param name="sender">Hvem som kalte opp.</param>
        /// <param name="e">Informasjon fra musa.</param>
        private void Tegneflate_MouseWheel(object sender, MouseEventArgs e)
        {
            // Below 1 m of north-south extent, only zooming out (negative Delta) is allowed.
            double utsN = GrafiskeObjekter.nordl - GrafiskeObjekter.sørl; //om utstrekning underveis er under 1 m zoomes det ikke videre inn
            if (utsN >= 1 || (utsN < 1 && e.Delta < 0))
            {
                GrafiskeObjekter.Zoome(e); //tar inn argumenter fra zoomehjulet
                //søkedistanse oppdateres
                søkeDist = (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl) / 150;
                // The background map is fetched again for the new extent only when it is shown.
                if (GrafiskeObjekter.kartAktivt) { GrafiskeObjekter.NyttKart(); } //om kart vises lastes det nye dataene inn på ny
                Tegneflate.Invalidate(); //tegneflaten oppdateres
            }
            else //melding gis i alle andre tilfeller
            {
                MessageBox.Show("Kan ikke zoome lenger inn");
            }
        }
        #endregion

        #region Knappeklikk

        /// <summary>
        /// Metoden for enkeltklikk på åpne-knappen, i forms-skjemaet.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private async void ÅpneKnappKlikk(object sender, MouseEventArgs e)
        {
            await LastNyFil();
        }

        /// <summary>
        /// Metoden for enkeltklikk på lagre-knappen, i forms-skjemaet.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private async void LagreKnappKlikk(object sender, MouseEventArgs e)
        {
            await LagreFil();
        }

        /// <summary>
        /// Metoden for enkeltklikk på linje-knappen, i forms-skjemaet.
        /// Settes kun verdi på stringen modus.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void LinjeKnappKlikk(object sender, MouseEventArgs e)
        {
            modus = "Linje"; //Endrer bruksmodus i programmet ved klikk på knapp
        }

        /// <summary>
        /// Metoden for enkeltklikk på velg/utvalg-knappen, i forms-skjem.
        /// Settes kun verdi på stringen modus.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void VelgObjektKlikk(object sender, MouseEventArgs e)
        {
            modus = "objUtvalg"; //Endrer bruksmodus i programmet ved klikk på knapp
        }

        /// <summary>
        /// Metoden for enkeltklikk på lagreobjekt-knapp, i forms-skjemaet.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void LagreObjKlikk(object sender, MouseEventArgs e)
        {
            // Properties are saved before coordinates. LagreKoordTab may delete the object and
            // move valgtObj to another object in the selection, after which the property save
            // would hit the wrong object.
            LagreEgsTab(); //metode for lagring av endringer i egenskaper
            LagreKoordTab(); //metode for lagring av endringer i koordinater
            Tegneflate.Invalidate(); //tegnflate oppdateres
            FyllEgsTabell(); //metode for å oppdatere egs-tabell
            FyllKoordTabell(); //metode for å oppdatere koordinat-tabell
        }

        /// <summary>
        /// Lagre en endret utgave av egenskapstabellen.
        /// </summary>
        private void LagreEgsTab()
        {
            //må telle opp hvor mange rader som inneholder data for å sette riktig størrelse på den nye tabellen
            rader = 0;
            // The first pass only counts rows where both cells are non-blank, so the new array can
            // be sized exactly. Rows with just one filled cell are dropped.
            foreach (DataGridViewRow dataGridViewRow in egsGrid.Rows)
            {
                verdiCeller = 0;
                foreach (DataGridViewColumn dataGridViewColumn in egsGrid.Columns)
                {
                    
                    if (dataGridViewRow.Cells[dataGridViewColumn.Index].Value != null && dataGridViewRow.Cells[dataGridViewColumn.Index].Value != System.DBNull.Value && !string.IsNullOrWhiteSpace(dataGridViewRow.Cells[dataGridViewColumn.Index].Value.ToString()))
                    {
                        verdiCeller++; //telles om det er verdi i en celle
                        // With two columns, the second non-blank cell is always column 1. That is
                        // why Index - 1 below is the name column.
                        if (verdiCeller == 2) //og raden telles når begge cellene har verdi
                        {
                            rader++;
                        }
                    }
                }
            }
            midlEgs = new string[rader, 2]; //setter tabellens størrelse i dimensjon 1
            // The counter is reset so the second pass fills rows 0 through rader-1, in the same
            // order the first pass counted them.
            rader = 0; //nullstiller for telling på riktig sted igjen
            foreach (DataGridViewRow dataGridViewRow in egsGrid.Rows) //går på nytt gjennom alle data og setter dem inn
            {
                verdiCeller = 0;
                foreach (DataGridViewColumn dataGridViewColumn in egsGrid.Columns)
                {
                    if (dataGridViewRow.Cells[dataGridViewColumn.Index].Value != null && dataGridViewRow.Cells[dataGridViewColumn.Index].Value != System.DBNull.Value && !string.IsNullOrWhiteSpace(dataGridViewRow.Cells[dataGridViewColumn.Index].Value.ToString()))
                    {
                        verdiCeller++;
                        if (verdiCeller == 2)
                        {
                            // Every character except letters (including ÆØÅ) and digits is
                            // stripped, and the name is upper-cased. For example, "ab-c 1" becomes
                            // "ABC1". Values are kept as typed.
                            midlEgs[rader, dataGridViewColumn.Index - 1] = System.Text.RegularExpressions.Regex.Replace(dataGridViewRow.Cells[dataGridViewColumn.Index - 1].Value.ToString(), "[^A-Za-z0-9ÆØÅæøå]", "").ToUpper(); //egenskapsnavnet renses for andre tegn enn bokstaver og tall og gjøres om til store bokstaver
                            midlEgs[rader, dataGridViewColumn.Index] = dataGridViewRow.Cells[dataGridViewColumn.Index].Value.ToString(); //verdien settes inn slik den står i tabellen
                            rader++;
                        }
                    }
                }
            }
            Database.GeomObj[valgtObj].Egs = midlEgs; //settes som egenskaper for objektet
        }

        /// <summary>
        /// Metode for å lagre endringen som er gjeldende for koordinater i det valgte objektet.
        /// </summary>
        private void LagreKoordTab()
        {
            int a = 0;
            // When adding rows is allowed, the grid's last row is the empty new-row placeholder,
            // so it is left out of the count.
            if (!KoordGrid.AllowUserToAddRows) //om ikke bruker skal kunne legge til flere koordinat i tabellen
            {
                rader = KoordGrid.Rows.Count; //settes rader til tabellen lengde
            }
            else //ellers til tabellens lengde - 1
            {
                rader = (KoordGrid.Rows.Count - 1);
            }
            midlLagre = new double?[rader, 3]; //tilordner en temp-array med riktig rad-størrelse
            // The index a only advances when both N and E parse. Rows with a bad or empty N or E
            // are skipped, and the following rows move up.
            for (int i = 0; i < rader; i++)  //for i = alle rader
            {
                for (int j = 0; j < 2; j++) //for Nord- og Øst-søylen
                {
                    if (KoordGrid.Rows[i].Cells[j].Value != null && KoordGrid.Rows[i].Cells[j].Value != System.DBNull.Value && beregn.ErTall(KoordGrid.Rows[i].Cells[j].Value.ToString()))
                    {
                        // Commas become dots first, and ci uses "." as the decimal separator. So
                        // both "12,5" and "12.5" give 12.5 in any culture.
                        midlLagre[a, j] = Convert.ToDouble(KoordGrid.Rows[i].Cells[j].Value.ToString().Replace(',', '.'), ci);
                    } //sikrer at det bare tilordnes data i arrayen om de har korrekt innhold avhengig av kulturinnstillinger
                    else { break; } //ellers om det blir feil eller de er tom, bryter denne inne 
                    // Height is read only once E has parsed. A row with N and E but no numeric
                    // height keeps a null height.
                    if (j == 1 && KoordGrid.Rows[i].Cells[2].Value != null && KoordGrid.Rows[i].Cells[2].Value != System.DBNull.Value && beregn.ErTall(KoordGrid.Rows[i].Cells[2].Value.ToString()))
                    { //høyden settes om den finnes og er et tall
                        midlLagre[a, 2] = Convert.ToDouble(KoordGrid.Rows[i].Cells[2].Value.ToString().Replace(',', '.'), ci);
                    }
                    if(j == 1) //når Nord og Øst er satt, oppjusteres indeksen
                    {
                        a++;
                    }
                }
            } //følgende sjekk
            // An object with no valid rows is always removed. A curve or line needs at least 2
            // points, and an arc needs exactly 3. Anything shorter is marked as deleted instead of
            // being stored.
            if (a == 0 || (a < 2 && (Database.GeomObj[valgtObj].Type == "KURVE" || Database.GeomObj[valgtObj].Type == "LINJE")) || (Database.GeomObj[valgtObj].Type == "BUEP" && a != 3)) //av om ikke lenge nok linje/bue er opprettet
            {
                // A null Type is the deletion mark. The table fillers treat it like no selection,
                // and slettedeObj keeps the live count as objTeller - slettedeObj.
                Database.GeomObj[valgtObj].Type = null; //slettes objektet fra tilgjengelig database
                slettedeObj++; //teller oppjusteres
                ReorganiserUtvalg(); //valgt utvalg justeres 
            } //ellers lagres koordinatene
            else
            {
                // Coord is replaced with an array of exactly a rows, so skipped grid rows shrink
                // the object.
                Database.GeomObj[valgtObj].Coord = new double?[a, 3]; //størrelsen på koordinatarrayen settes
                for (int i = 0; i < a; i++) //for hver plass kan det tilordnes koordinat
                {
                    Database.GeomObj[valgtObj].Coord[i, 0] = midlLagre[i, 0]; //å tilordnes objektet i databasen
                    Database.GeomObj[valgtObj].Coord[i, 1] = midlLagre[i, 1]; //med alle 3 koordinater
                    Database.GeomObj[valgtObj].Coord[i, 2] = midlLagre[i, 2];
                }
                // The arc is recomputed before its bounds, in the same order used when an arc is
                // first created.
                if (Database.GeomObj[valgtObj].Type == "BUEP")
                {
                    beregn.BeregnBueP(valgtObj); //beregner bue
                }
                if (Database.GeomObj[valgtObj].Type == "KURVE" || Database.GeomObj[valgtObj].Type == "LINJE" || Database.GeomObj[valgtObj].Type == "BUEP")
                {
                    beregn.LagreLinjeMaks(valgtObj); //beregne maksimum i objektet ved redigering av linje
                }
            }
            Tegneflate.Invalidate(); //tegnflate oppdateres
            KlargjørTabeller(); //oppdaterer
            FyllEgsTabell(); //tabeller
            FyllKoordTabell();
        }

        /// <summary>
        /// Metode for å åpne ny fil i programmet og sette data.
        /// </summary>
        private async Task LastNyFil()
        {
            String filNavn; //lagring av navn
            OpenFileDialog filvelger = new OpenFileDialog();
            filvelger.Filter = "SOSI|*.sos|KOF|*.kof|LandXML|*.xml"; //filter for å sikre at bare .sos, .kof og .xml leses
            if (filvelger.ShowDialog() == DialogResult.OK)
            {
                filNavn = filvelger.FileName;
                // This takes the text after the last dot, lower-cased. A name without a dot yields
                // the whole name, which matches none of the branches, so nothing is imported.
                string filType = filNavn.Substring(filNavn.LastIndexOf('.') + 1).ToLower(); //sikker i å behandle filtype
                FremdriftIndikator.Visible = true; //viser progress bar
                // The Progress object is created on the UI thread so its callbacks come back there
                // while the import runs inside Task.Run.
                var fremdrift = new Progress<double>();
                fremdrift.ProgressChanged += Fremdrift_ProgressChanged; //kobling opp mot metode
                if (filType == "sos")
                {
                    sosi = new SOSI_ImportEksport(); //instans av sosi-objekt
                    //asynkron kode som leser inn sosi-filen og samtidig oppdaterer progress bar
                    await Task.Run(() => sosi.Les(filNavn, Database.objTeller, fremdrift));
                    Database.objTeller = sosi.objTeller; //telleren for databasen hentes fra importen
                }
                else if (filType == "kof")
                {
                    kof = new KOFImport();  //instans av kof-objekt
                    //asynkron kode som leser inn kof-filen og samtidig oppdaterer progress bar
                    await Task.Run(() => kof.Les(filNavn, fremdrift));
                    Database.objTeller = kof.objTeller; //kommentar samme som foregående
                }
                else if (filType == "xml")
                {
                    xmlImport = new XMLImport();  //instans av xml-objekt
                    //asynkron kode som leser inn xml-filen og samtidig oppdaterer progress bar
                    await Task.Run(() => xmlImport.Les(filNavn, fremdrift));
                    Database.objTeller = xmlImport.objTeller; //kommentar samme som foregående
                }
                // After the await the method continues on the UI thread, so the drawing surface
                // and the progress bar can be touched directly.
                Tegneflate.Invalidate(); //tegnflaten oppdateres
                FremdriftIndikator.Value = 0; //progress bar tilbakestilles
                FremdriftIndikator.Visible = false; //og progress bar gjøres usynlig
            }
        }

        /// <summary>
        /// Metode for å lagre en sosi-fil med objektene som er aktive i programmet på dette tidspunktet.
        /// </summary>
        private async Task LagreFil( )
        {
            FremdriftIndikator.Visible = true; //viser progress bar
            var fremdrift = new Progress<double>();
            fremdrift.ProgressChanged += Fremdrift_ProgressChanged; //kobling opp mot metode

            lagre = new SOSIEksport(); //instans av sosi-objekt
            // valgtObj == -1 means no selection, and then every active object is written.
            // Otherwise only valgtObjAr is written.
            if (valgtObj == -1)
            {
                //asynkron kode som skriver sosi-filen med alle aktive objekt og samtidig oppdaterer progress bar
                await Task.Run(() => lagre.Lagre(fremdrift));
            }
            else
            {
                //asynkron kode som skriver sosi-filen med valgte objekt og samtidig oppdaterer progress bar
                await Task.Run(() => lagre.Lagre(valgtObjAr, fremdrift));
            }
            FremdriftIndikator.Value = 0; //progress bar tilbakestilles
            FremdriftIndikator.Visible = false; //og progress bar gjøres usynlig
        }

        /// <summary>
        /// Metode for å oppdatere progress bar.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Andel som progressbar skal oppdateres til.</param>
        private void Fremdrift_ProgressChanged(object sender, double e)
        {
            // Only whole percentages divisible by 5 are applied. For example, 0.424 gives 42 and
            // is skipped, while 0.45 gives 45 and is shown. Progress<T> posts to the thread that
            // created it, here the UI thread, so setting the control is allowed.
            if (Convert.ToInt32(Math.Round(e*100)) % 5 == 0) //sikrer at den ikke oppdateres hver gang det skjer en endring
            {
                FremdriftIndikator.Value = Convert.ToInt32(Math.Round(e*100));
            }
        }
        #endregion 
        #region Objektpanel

        /// <summary>
        /// Metoden for enkeltklikk på legg til rad-knappen (oppretter ny tom rad i koordinattabellen).
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void LeggTilRadKlikk(object sender, MouseEventArgs e)
        {
            // The new empty row goes above the row holding the current cell, and valgtRad is
            // cleared again right after.
            valgtRad = KoordGrid.CurrentCell.RowIndex; //ny rad opprettes der cursoren står i tabellen
            FyllKoordTabell(); //metode for oppdatering av koordinat-tabell
            valgtRad = -1; //tilbakestille indekser
        }

        /// <summary>
        /// Metoden for enkeltklikk på slett-objekt-knappen, som sletter et gitt objekt i databasen.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void SlettObjektKlikk(object sender, MouseEventArgs e)
        {
            // Deletion only clears Type. The slot stays in the database and objTeller is not
            // lowered.
            Database.GeomObj[valgtObj].Type = null; //objektet markeres som slettet i databasen
            slettedeObj++; //øker teller
            ReorganiserUtvalg(); //gjør nødvendige indeksendringer i utvalget
            Tegneflate.Invalidate(); //tegnflaten oppfriskes etter forandringene
            KlargjørTabeller(); //og tabeller
            FyllEgsTabell();
            FyllKoordTabell();
        }

        /// <summary>
        /// Metoden for enkeltklikk på bak-knappen for valgt objekt i et objektutvalg.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void UtvBakKnappKlikk(object sender, MouseEventArgs e)
        {
            valgtIndeks--; //reduserer valgt indeks
            // Index 0 is protected by the back button being disabled there, not by a check in this
            // method.
            valgtObj = valgtObjAr[valgtIndeks]; //endrer indeksen til gjeldende nummer i utvalget
            if (valgtIndeks == 0) //om det er nummer 1 i utvalg-array
            {
                UtvBakKnapp.Enabled = false; //gjøres bak-knappen utilgjengelig
            }
            UtvFremKnapp.Enabled = true; //og fremknappen tilgjengelig
            utvTekst.Text = (valgtIndeks + 1) + " av " + valgtObjAr.Length; //oppdatere teksten som vises på visninga
            Tegneflate.Invalidate(); //oppfriske i programmet
            FyllEgsTabell(); //oppdatere egs-tabell
            FyllKoordTabell(); //og koordinat-tabell
        }

        /// <summary>
        /// Metoden for enkeltklikk på frem-knappen for valgt objekt i et objektutvalg.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void UtvFremKnappKlikk(object sender, MouseEventArgs e)
        {
            valgtIndeks++; //øker valgtindeks
            valgtObj = valgtObjAr[valgtIndeks]; //skriver ny pekerinformasjon til objektindeksen som velges
            // The forward button is turned off when the new index is the last one. For example,
            // showing 5 of 5 at index 4.
            if (valgtObjAr.Length <= valgtIndeks + 1) //om ny rad for visning er siste nummer i rekken
            {
                UtvFremKnapp.Enabled = false; //skrur av knapp for fremvisning
            }
            UtvBakKnapp.Enabled = true; //skrur på knapp for tilbakevisning
            utvTekst.Text = (valgtIndeks + 1) + " av " + valgtObjAr.Length; //justerer tekst som gir informasjon til bruker i skjemaet
            Tegneflate.Invalidate(); //tegneflat oppdateres
            FyllEgsTabell(); //fylle egenskapstabell
            FyllKoordTabell(); //og koordinattabell med informasjon bundet til nytt objekt som skal vises
        }
        #endregion
        #region Kart&Skrift
        /// <summary>
        /// Metoden for enkeltklikk på kart-knappen for visning av bakgrunnskart.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void KartKnappKlikk(object sender, MouseEventArgs e) //slår visning av bakgrunnskart av og på
        {
            if (GrafiskeObjekter.kartAktivt) //om bakgrunnskartet er aktivert
            {
                GrafiskeObjekter.kartAktivt = false; //slå av
                Tegneflate.BackgroundImage = null; //fjerner bildet som lå der
                KartKnapp.BackColor = System.Drawing.SystemColors.ActiveCaption; //justere utseende
            }
            else if (kartTilgengelig) //ellers om kartet er tilgjengelig og ikke er aktivert
            {
                GrafiskeObjekter.kartAktivt = true; //sett på
                KartKnapp.BackColor = Color.FromArgb(255, 255, 100); //justere utseende til aktiv
                GrafiskeObjekter.NyttKart(); //igangsett ny lasting av bakgrunnskart
            }
            else //ellers var ikke kartet tilgjengelig i NTM, og en gjør oppmerksom på dette
            {
                MessageBox.Show("Bakgrunnskart er ikke tilgjengelig for NTM.");
            }
            Tegneflate.Invalidate(); //tegnflaten oppfriskes etter forandringene
        }

        /// <summary>
        /// Metoden for enkeltklikk på zoom-knappen, som zoomer til dataene i databasen.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void ZoomKnappKlikk(object sender, MouseEventArgs e)
        {
            // Fewer than two live objects, counting deletions, is not enough to zoom to the data.
            if (Database.objTeller - slettedeObj < 2) //om det er for få objekt i databasen, stoppes denne rutinen her
            {
                return;
            }
            GrafiskeObjekter.ZoomTilData(); //zoomer til dataene i databasen
            //søkedistanse oppdateres
            søkeDist = (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl) / 150;
            Tegneflate.Invalidate(); //tegnflate oppdateres
        }

        /// <summary>
        /// Metoden for enkeltklikk på CRS-knapp, som åpner skjemaet for valg av koordinatsystem.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void CRSKnappKlikk(object sender, MouseEventArgs e)
        {
            DialogResult advarsel; //dialogresultat avkrevet

            // The live object count decides whether to warn. With no objects, the change goes
            // ahead without asking.
            if (Database.objTeller - slettedeObj != 0) //om det finnes objekt i databasen
            {
                advarsel = MessageBox.Show("Å endre Koordinatsystem mens det er objekter i databasen vil ikke endre koordinatene for objektene som allerede er lastet inn. " + System.Environment.NewLine + "Ønsker du å endre koordinatsystemet? ", "Advarsel", MessageBoxButtons.YesNo); //advarsel og spørring til bruker
            }
            else
                advarsel = DialogResult.Yes; //uten objekt i databasen regnes svaret som ja
            if (advarsel == DialogResult.Yes) //om brukeren har bekreftet endringen
            {
                CRSDialog ut = new CRSDialog(); //instans av dialogboksen
                if (ut.ShowDialog() == DialogResult.OK) //om det lukkes med bekreftelse
                {
                    // The new centre is shifted back by half the current extent in each direction,
                    // and the larger extent is passed on. For example, 1500 m north-south and 1900
                    // m east-west passes 1900.
                    double[] snt = Database.SettNyttKoordsys(ut.valgtCRS); //nytt senter for visningen i valgt koordinatsystem
                    double sn = GrafiskeObjekter.nordl - GrafiskeObjekter.sørl; //gjeldende utstrekning mot nord-syd
                    double sø = GrafiskeObjekter.østl - GrafiskeObjekter.vestl; //og mot øst-vest

                    if (sn > sø)
                    {
                        GrafiskeObjekter.ZoomeTil(snt[0] - sn / 2, snt[1] - sø / 2, sn); //zoomer til etter nytt koordinatsystem og holder største utstrekning
                    }
                    else
                    {
                        GrafiskeObjekter.ZoomeTil(snt[0] - sn / 2, snt[1] - sø / 2, sø);
                    }
                    //søkedistanse oppdateres
                    søkeDist = (GrafiskeObjekter.nordl - GrafiskeObjekter.sørl) / 150;

                    // Any system whose name contains "NTM" turns off the background map and blocks
                    // it until another system is chosen.
                    if (ut.valgtCRS.Contains("NTM")) //om det koordinatsystemet som velges er NTM, vises ikke bakgrunnskart
                    {
                        GrafiskeObjekter.kartAktivt = false;
                        Tegneflate.BackgroundImage = null;
                        KartKnapp.BackColor = System.Drawing.SystemColors.ActiveCaption;
                        kartTilgengelig = false;
                    }
                    else
                    {
                        kartTilgengelig = true; //ellers settes kartet til tilgjengelig igjen
                    }                      
                    if (GrafiskeObjekter.kartAktivt) { GrafiskeObjekter.NyttKart(); } //om kartet er aktivt, lastes det på nytt
                    Tegneflate.Invalidate(); //tegnflaten oppdateres
                }
            }
        }

        /// <summary>
        /// Metoden for enkeltklikk på farge-knappen, som åpner skjemaet for valg av farge på objektene.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void FargeKnappKlikk(object sender, MouseEventArgs e)
        {
            if (valgtObj == -1) //om ingen objekt er valgt
            {
                FargeVelger nyFarge = new FargeVelger(); //en instans av dialogboksen opprettes
                nyFarge.ShowDialog(); //og vises
            }
            else
            { //ellers vises dialogboksen for objektene i utvalget
                FargeVelger nyFarge = new FargeVelger(valgtObjAr);
                nyFarge.ShowDialog();
            }
            Tegneflate.Invalidate(); //tegneflate oppfriskes
        }
        #endregion
        #region Punktknapp
        /// <summary>
        /// Metoden for enkeltklikk på punkt-knappen, som setter på tegning av punkt ved klikk.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void TegnPunktKlikk(object sender, MouseEventArgs e)
        {
            modus = "Punkt"; //modusen settes til punkt
        }

        /// <summary>
        /// Metode for å ordne tabeller i skjemaet, flere muligheter er skrudd av og på avhengig av om og hvilket objekt som velges.
        /// </summary>
        private void KlargjørTabeller()
        {
            if (valgtObj >= 0) //om det er et valgt objekt som skal vises
            {
                if (valgtObjAr.Length > 1) //om utvalget har mer enn ett objekt
                {
                    UtvFremKnapp.Enabled = true; //så må frem-knappen være på
                }
                else
                {
                    UtvFremKnapp.Enabled = false; //ellers må den skrus av
                }
                // Every new selection starts at index 0, so back is always off here.
                UtvBakKnapp.Enabled = false; //første objekt vises, så bak-knappen skrus av
                utvTekst.Enabled = true;
                utvTekst.Text = (valgtIndeks + 1) + " av " + valgtObjAr.Length; //viser nummer i utvalget
                LagreObj.Enabled = true;
                LeggTilRad.Enabled = true;
                SlettObjekt.Enabled = true;
            }
            else //om det ikke er noe utvalg, skrus knappene av
            {
                UtvBakKnapp.Enabled = false;
                UtvFremKnapp.Enabled = false;
                utvTekst.Text = "0 av 0";
                utvTekst.Enabled = false;
                LagreObj.Enabled = false;
                LeggTilRad.Enabled = false;
                SlettObjekt.Enabled = false;
            }
        }

        /// <summary>
        /// Metode for å fjerne et slettet objekt fra utvalget.
        /// </summary>
        private void ReorganiserUtvalg()
        {
            // With one entry or fewer, only valgtObj is reset. The array is left as it is, since
            // KlargjørTabeller checks valgtObj first.
            int j = valgtObjAr.Length; //antall objekt i utvalget
            if (j <= 1) //om det bare er ett objekt blir utvalget tomt
            {
                valgtObj = -1; //ingen valgt av objekt og ingen andre ting å endre
                return; //metoden avsluttes
            }
            //nytt utvalg med ett objekt mindre
            int[] valgtObjAr2 = new int[j - 1];
            int k = 0;
            for (int i = 0; i < j; i++) //for alle objekt i utvalget
            {
                if (valgtObjAr[i] != valgtObj) //om objektet ikke er det slettede
                {
                    valgtObjAr2[k] = valgtObjAr[i]; //kopieres det til det nye utvalget
                    k++;
                }
            }
            valgtObjAr = valgtObjAr2; //det nye utvalget tas i bruk
            // After a deletion, selection restarts at the first remaining object.
            valgtIndeks = 0; //og første objekt i utvalget velges
            valgtObj = valgtObjAr[valgtIndeks];
        }

        /// <summary>
        /// Metoden for endring av tilstand i gui for valg av om punkt skal vises, knyttet til skjemaets avkrysningsboks.
        /// </summary>
        /// <param name="sender">Hvem sender hendelsen.</param>
        /// <param name="e">Hvilken hendelse, følger som regler standard EventHandler.</param>
        private void PunktValgt(object sender, EventArgs e)
        {
            visPunkt = PunktValg.Checked; 
            Tegneflate.Invalidate();
        }
        /// <summary>
        /// Metoden for endring av tilstand i gui for valg av om linje skal vises, knyttet til skjemaets avkrysningsboks.
        /// </summary>
        /// <param name="sender">Hvem sender hendelsen.</param>
        /// <param name="e">Hvilken hendelse, følger som regler standard EventHandler.</param>
        private void LinjeValgt(object sender, EventArgs e)
        {
            visLinjer = LinjeVelg.Checked;
            Tegneflate.Invalidate();
        }
        /// <summary>
        /// Metoden for endring av tilstand i gui for valg av om flate skal vises, knyttet til skjemaets avkrysningsboks.
        /// </summary>
        /// <param name="sender">Hvem sender hendelsen.</param>
        /// <param name="e">Hvilken hendelse, følger som regler standard EventHandler.</param>
        private void FlateValgt(object sender, EventArgs e)
        {
            visFlater = FlateValg.Checked;
            Tegneflate.Invalidate();
        }
        #endregion
        #region Mer knappeklikk
        /// <summary>
        /// Metode for å sette modusen til flate.
        /// </summary>
        /// <param name="sender">Hvem har sendt videre hendelsen.</param>
        /// <param name="e">Standard musehendelse.</param>
        private void FlateKnappKlikk(object sender, MouseEventArgs e)
        {
            modus = "Flate"; //flate settes som redigeringsmodus
        }
        /// <summary>
        /// Metode for å sette modusen til bue.
        /// </summary>
        /// <param name="sender">Hvem har sendt videre hendelsen.</param>
        /// <param name="e">Standard musehendelse.</param>
        private void BuepKnappKlikk(object sender, MouseEventArgs e)
        {
            modus = "Buep"; //bue settes som redigeringsmodus
        }

        /// <summary>
        /// Metoden for endring av tilstand i gui for valg av om tekst skal vises, knyttet til skjemaets avkrysningsboks.
        /// </summary>
        /// <param name="sender">Hvem sender hendelsen.</param>
        /// <param name="e">Hvilken hendelse, følger som regler standard EventHandler.</param>
        private void TekstValgt(object sender, EventArgs e)
        {
            visTekst = TekstValg.Checked;
            Tegneflate.Invalidate();
        }
        /// <summary>
        /// Metode for å vise informasjon om databasen.
        /// </summary>
        /// <param name="sender">Hvem har sendt videre hendelsen.</param>
        /// <param name="e">Standard musehendelse.</param>
        private void DBInfoKlikk(object sender, MouseEventArgs e)
        {
            MessageBox.Show(Database.HentDBInfo(slettedeObj), "Database info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); //enkel visningsboks
        }

        /// <summary>
        /// Metode for å ta i bruk en ny/tom database i programmet.
        /// </summary>
        /// <param name="sender">Hvem har sendt videre hendelsen.</param>
        /// <param name="e">Standard musehendelse.</param>
        private void NyDBKlikk(object sender, MouseEventArgs e)
        {
            DialogResult advarsel;

            advarsel = MessageBox.Show("Å ta i bruk en ny database vil fjerne alle ulagrede endringer. " + System.Environment.NewLine + "Ønsker du å tømme databasen for å begynne på nytt? ", "Advarsel", MessageBoxButtons.YesNo); //bekreftelse fra bruker

            if (advarsel == DialogResult.Yes) //om bruker ønsker å fjerne objektene
            {
                // This uses the same capacity as at startup. The counters and the selection are
                // reset to match the empty arrays.
                Database.SettDBStørrelse(100000); //ny database med samme kapasitet
                slettedeObj = 0; //teller settes til 0
                Database.objTeller = 0; //og likens telleren for brukte indekser
                valgtObj = -1; //ingen objekt er valgt
                // A null selection is safe here only because valgtObj is -1, so KlargjørTabeller
                // takes the branch that does not read the array.
                valgtObjAr = null; //og utvalget er tomt
                Database.sosiNivå = 2; //sosi-nivå settes til standard
                Database.sosiVersjon = 0.0; //sosiversjon nullstilles
                Database.vertikaltDatum = null; //vertikalt datum nullstilles
                KlargjørTabeller(); //tabellene oppdateres
                FyllEgsTabell();
                FyllKoordTabell();
                Tegneflate.Invalidate(); //og oppdatering
            }
        }
        #endregion
        #region tabellklikk
        /// <summary>
        /// Klikk på en celle i koordinattabellen for å vise punktet i kartet.
        /// </summary>
        /// <param name="sender">Den som kaller metoden.</param>
        /// <param name="e">Posisjon for klikket i tabellen.</param>
        private void CoordGridCellKlikk(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0 && (KoordGrid.Rows[e.RowIndex].Cells[0].Value != null && KoordGrid.Rows[e.RowIndex].Cells[0].Value != System.DBNull.Value && beregn.ErTall(KoordGrid.Rows[e.RowIndex].Cells[0].Value.ToString())))
            { //om raden har en gyldig verdi for N
                // celleN != 0 is what TegneflateTegn uses to show the marker, so a north value of
                // exactly 0 shows nothing.
                celleN = Convert.ToDouble(KoordGrid.Rows[e.RowIndex].Cells[0].Value.ToString().Replace(',', '.'), ci); //verdien settes i temporær variabel
                if (KoordGrid.Rows[e.RowIndex].Cells[1].Value != null && KoordGrid.Rows[e.RowIndex].Cells[1].Value != System.DBNull.Value && beregn.ErTall(KoordGrid.Rows[e.RowIndex].Cells[1].Value.ToString())) //sjekke det samme for øst-koordinat
                {
                    celleØ = Convert.ToDouble(KoordGrid.Rows[e.RowIndex].Cells[1].Value.ToString().Replace(',', '.'), ci);
                }
                else { celleN = 0; } //ellers vises ingen markør
                
            }
            Tegneflate.Invalidate(); //tegneflaten oppdateres
        }
        #endregion
        #region Verktøy
        /// <summary>
        /// Metoden for enkeltklikk på interpolasjons-knapp, i forms-skjemaet.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void InterpolerKlikk(object sender, MouseEventArgs e)
        {
            beregn.InterpolerGeometri(); //interpolerer geometrien
        }

        /// <summary>
        /// Metoden for enkeltklikk på sett0-knapp, i forms-skjemaet.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void Sett0Klikk(object sender, MouseEventArgs e)
        {
            beregn.SettUkjenteHøyderTil0(); //ukjente høyder settes til 0
        }

        /// <summary>
        /// Metoden for enkeltklikk på høydesjekk-knapp, i forms-skjemaet.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void HøydesjekkKlikk(object sender, MouseEventArgs e)
        {
            beregn.SjekkHøyder(); //høydene sjekkes
        }
        
        /// <summary>
        /// Metoden for enkeltklikk på egs-utvalg-knapp, i forms-skjemaet.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void EgsUtvalgKlikk(object sender, MouseEventArgs e)
        {
            UtvalgDialog frm = new UtvalgDialog(); //dialog for utvalgskriterier
            frm.ShowDialog(); //vises for brukeren
            string krits = frm.kriterier; //kriteriene hentes fra dialogen
            if (string.IsNullOrWhiteSpace(krits))
            {
                return; //avbryter om ingen kriterier er gitt
            }
            try
            {
                // Any '&' or '|' in the criteria sends it to the advanced selection. Otherwise it
                // is a plain property selection.
                if (krits.Contains("&") || krits.Contains("|")) //om & eller | er brukt, brukes avansert utvalg
                {
                    valgtObjAr = beregn.AvansertUtvalg(krits);
                }
                else
                {
                    valgtObjAr = beregn.EgsUtvalg(krits); //ellers enkelt egenskapsutvalg
                }
                // An empty result makes index 0 throw, and the catch below reports that as a
                // failed selection.
                valgtObj = valgtObjAr[0]; //første objekt i utvalget velges
                valgtIndeks = 0;
                KlargjørTabeller(); //tabellene oppdateres
                FyllEgsTabell();
                FyllKoordTabell();
                Tegneflate.Invalidate(); //tegneflaten oppdateres
            }
            catch
            {
                MessageBox.Show("Noe gikk galt i utvalget");
            }
        }
        
        /// <summary>
        /// Metoden for enkeltklikk på tøm-utvalg-knapp, i forms-skjemaet. Nullstiller utvalget.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void TømUtvalgKlikk(object sender, MouseEventArgs e)
        {
            // A one-element array holding -1 stands for an empty selection, which keeps valgtObjAr
            // non-null for later Length reads.
            valgtObjAr = new int[1]; //tomt utvalg
            valgtObjAr[0] = -1;
            valgtObj = -1;
            valgtIndeks = 0;
            KlargjørTabeller(); //tabellene oppdateres
            FyllEgsTabell();
            FyllKoordTabell();
            Tegneflate.Invalidate(); //tegneflaten oppdateres
        }
        
        /// <summary>
        /// Metoden for enkeltklikk på snap-knapp, i forms-skjemaet.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void SnapKlikk(object sender, MouseEventArgs e)
        {
            if (snapAktiv) //om snapping er aktivert
            {
                snapAktiv = false; //slå den av
                SnapKnapp.BackColor = System.Drawing.SystemColors.ActiveCaption; //og sett standard utseende
            }
            else //ellers aktiver den
            {
                snapAktiv = true;
                SnapKnapp.BackColor = Color.FromArgb(255, 255, 100);  //og vis at den er aktiv
            }
        }

        /// <summary>
        /// Metoden for enkeltklikk på høyderapport-knapp, i forms-skjemaet.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void HøydeRapportKlikk(object sender, MouseEventArgs e)
        {
            try
            {
                Høyderapport nyRapp = new Høyderapport(); //skjema for høyderapport
                nyRapp.ShowDialog();
            }
            catch (Exception en)
            {
                MessageBox.Show(en.Message);
            }
        }

        /// <summary>
        /// Metoden for enkeltklikk på terreng-høyde-knapp, i forms-skjemaet.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private async void TerrengHøydeKlikk(object sender, MouseEventArgs e)
        {
            // A file is asked for only when no terrain model is loaded. Otherwise the loaded
            // models are reused.
            if (Database.Terrengmodeller == null || Database.Terrengmodeller.Count == 0) //om ingen terrengmodell er lastet inn
            {
                OpenFileDialog filvelger = new OpenFileDialog();
                filvelger.Filter = "LandXML|*.xml"; //åpner fildialog for kun xml-filer
                if (filvelger.ShowDialog() == DialogResult.OK) //om brukeren velger en og åpner den
                {
                    string filNavn = filvelger.FileName;
                    if (filNavn.Substring(filNavn.LastIndexOf('.') + 1).ToLower() == "xml")
                    {
                        xml = new XMLTerreng(); //oppretter objektet
                        try //finne terrengmodell
                        {
                            //asynkron innlesing av terrengmodellen
                            await Task.Run(() => xml.HentTerreng(filNavn));
                        }
                        catch (Exception en)
                        {
                            MessageBox.Show(en.Message);
                        }
                    }
                    Tegneflate.Invalidate(); //tegneflaten oppdateres
                }
            }
            // This checks again after the load attempt, since the dialog may have been cancelled
            // or the load may have failed.
            if (Database.Terrengmodeller == null || Database.Terrengmodeller.Count == 0) //om ingen er tilgjengelig
            {
                MessageBox.Show("Det er ingen tilgjengelige terengmodeller."); //bruker får beskjed
                return;
            }
            FremdriftIndikator.Visible = true; //viser progress bar
            var fremdrift = new Progress<double>();
            fremdrift.ProgressChanged += Fremdrift_ProgressChanged; //kobling til metode for progress bar
            try
            {
                //dialogen vises modalt fra hovedvinduets tråd
                HøydeFraTerreng hTer;
                if (valgtObj == -1) //om ingen objekt er valgt, behandles alle objekt
                {
                    hTer = new HøydeFraTerreng(fremdrift);
                }
                else //ellers bare objektene i utvalget
                {
                    hTer = new HøydeFraTerreng(valgtObjAr, fremdrift);
                }
                // The dialog is modal with this form as owner. Progress still reaches the bar
                // because Progress posts to the UI thread.
                hTer.ShowDialog(this);
            }
            catch (Exception en)
            {
                MessageBox.Show(en.Message);
            }
            FremdriftIndikator.Value = 0; //progress bar tilbakestilles
            FremdriftIndikator.Visible = false; //og progress bar gjøres usynlig
        }

        /// <summary>
        /// Metoden for enkeltklikk på knappen for kontrollpunkter, i forms-skjemaet.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void KontrPunktKlikk(object sender, MouseEventArgs e)
        {
            beregn.LagKontrollPunkter(); //metoden genererer nye punkter i databasen
            Tegneflate.Invalidate(); //tegneflaten oppdateres
        }
        #endregion
        #region Terrengvalg
        /// <summary>
        /// Metoden for endring av tilstand i gui for valg av om terrengmodell skal vises, knyttet til skjemaets avkrysningsboks.
        /// </summary>
        /// <param name="sender">Hvem sender hendelsen.</param>
        /// <param name="e">Hvilken hendelse, følger som regler standard EventHandler.</param>
        private void TerrengValgt(object sender, EventArgs e)
        {
            visTerreng = TerrengVelger.Checked; //visning av terrengmodell settes

            Tegneflate.Invalidate(); //tegneflaten oppdateres
        }
        #endregion
        #region InvUtvalgKlikk
        /// <summary>
        /// Metoden for enkeltklikk på inv-utvalg-knapp, i forms-skjemaet.
        /// </summary>
        /// <param name="sender">Ikke interessant.</param>
        /// <param name="e">Ikke interessant.</param>
        private void InvUtvalgKlikk(object sender, MouseEventArgs e)
        {
            if (valgtObj == -1) //om ingen objekt er valgt
            {
                MessageBox.Show("Kan ikke invertere et tomt utvalg");
                return;
            }
            // The first object of the inverted result becomes the shown one.
            valgtObjAr = beregn.InvUtvalg(valgtObjAr); //utvalget inverteres
            valgtObj = valgtObjAr[0]; //første objekt i det nye utvalget velges
            valgtIndeks = 0;
            KlargjørTabeller(); //tabellene oppdateres
            FyllEgsTabell();
            FyllKoordTabell();
            Tegneflate.Invalidate(); //tegneflaten oppdateres
        }
        #endregion

        /// <summary>
        /// Frigjør ressursene som brukes.
        /// </summary>
        /// <param name="disposing">true om administrerte ressurser skal frigjøres.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the component container is disposed here. The pen and brush fields are not part
            // of it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Oppsett av kontrollene i skjemaet.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle koordCelleStil = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SOSI_Redigering));
            this.Tegneflate = new PictureBox();
            this.egsGrid = new DataGridView();
            this.EgsKol = new DataGridViewTextBoxColumn();
            this.VerdiKol = new DataGridViewTextBoxColumn();
            this.KoordGrid = new DataGridView();
            this.NordKol = new DataGridViewTextBoxColumn();
            this.ØstKol = new DataGridViewTextBoxColumn();
            this.HoydeKol = new DataGridViewTextBoxColumn();
            this.Verktøylinje = new TabControl();
            this.HjemTab = new TabPage();
            this.NyDBKnapp = new Button();
            this.DBInfoKnapp = new Button();
            this.TekstValg = new CheckBox();
            this.FlateValg = new CheckBox();
            this.LinjeVelg = new CheckBox();
            this.PunktValg = new CheckBox();
            this.FargeKnapp = new Button();
            this.CRSKnapp = new Button();
            this.ZoomKnapp = new Button();
            this.KartKnapp = new Button();
            this.LagreKnapp = new Button();
            this.ÅpneKnapp = new Button();
            this.RedigeringTab = new TabPage();
            this.SnapKnapp = new Button();
            this.TømUtvalgKnapp = new Button();
            this.EgsUtvalgKnapp = new Button();
            this.BuepKnapp = new Button();
            this.FlateKnapp = new Button();
            this.PunktKnapp = new Button();
            this.VelgObjekt = new Button();
            this.LinjeKnapp = new Button();
            this.VerktøyTab = new TabPage();
            this.KontrollPunktKnapp = new Button();
            this.TerrengHøydeKnapp = new Button();
            this.HøyderapportKnapp = new Button();
            this.HøydesjekkKnapp = new Button();
            this.Sett0Knapp = new Button();
            this.InterpolerKnapp = new Button();
            this.ObjektPanel = new Panel();
            this.UtvFremKnapp = new Button();
            this.UtvBakKnapp = new Button();
            this.utvTekst = new Label();
            this.SlettObjekt = new Button();
            this.LeggTilRad = new Button();
            this.LagreObj = new Button();
            this.FremdriftIndikator = new ProgressBar();
            this.Linje = new CheckBox();
            this.TerrengVelger = new CheckBox();
            this.InvUtvalgKnapp = new Button();
            ((ISupportInitialize)(this.Tegneflate)).BeginInit();
            ((ISupportInitialize)(this.egsGrid)).BeginInit();
            ((ISupportInitialize)(this.KoordGrid)).BeginInit();
            this.Verktøylinje.SuspendLayout();
            this.HjemTab.SuspendLayout();
            this.RedigeringTab.SuspendLayout();
            this.VerktøyTab.SuspendLayout();
            this.ObjektPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Tegneflate
            // 
            this.Tegneflate.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Tegneflate.BackColor = SystemColors.Window;
            this.Tegneflate.Cursor = Cursors.Arrow;
            this.Tegneflate.Location = new Point(8, 116);
            this.Tegneflate.Margin = new Padding(2);
            this.Tegneflate.Name = "Tegneflate";
            this.Tegneflate.Size = new Size(696, 549);
            this.Tegneflate.TabIndex = 1;
            this.Tegneflate.TabStop = false;
            this.Tegneflate.Paint += new PaintEventHandler(this.TegneflateTegn);
            this.Tegneflate.MouseClick += new MouseEventHandler(this.TegneflateKlikk);
            this.Tegneflate.MouseDoubleClick += new MouseEventHandler(this.TegneflateDobbelKlikk);
            this.Tegneflate.MouseMove += new MouseEventHandler(this.TegneflateMusAktiv);
            this.Tegneflate.Resize += new EventHandler(this.TegneflateNyStørrelse);
            // 
            // egsGrid
            // 
            this.egsGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.egsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.egsGrid.BackgroundColor = SystemColors.Window;
            this.egsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.egsGrid.Columns.AddRange(new DataGridViewColumn[] { this.EgsKol, this.VerdiKol });
            this.egsGrid.GridColor = SystemColors.ActiveCaption;
            this.egsGrid.Location = new Point(708, 154);
            this.egsGrid.Margin = new Padding(2);
            this.egsGrid.Name = "egsGrid";
            this.egsGrid.RowHeadersVisible = false;
            this.egsGrid.RowHeadersWidth = 51;
            this.egsGrid.RowTemplate.Height = 24;
            this.egsGrid.Size = new Size(261, 221);
            this.egsGrid.TabIndex = 2;
            // 
            // EgsKol
            // 
            this.EgsKol.FillWeight = 65F;
            this.EgsKol.HeaderText = "Egenskap";
            this.EgsKol.MinimumWidth = 6;
            this.EgsKol.Name = "EgsKol";
            this.EgsKol.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // VerdiKol
            // 
            this.VerdiKol.HeaderText = "Verdier";
            this.VerdiKol.MinimumWidth = 6;
            this.VerdiKol.Name = "VerdiKol";
            this.VerdiKol.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // KoordGrid
            // 
            this.KoordGrid.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.KoordGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.KoordGrid.BackgroundColor = SystemColors.Window;
            this.KoordGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.KoordGrid.Columns.AddRange(new DataGridViewColumn[] { this.NordKol, this.ØstKol, this.HoydeKol });
            koordCelleStil.Alignment = DataGridViewContentAlignment.MiddleLeft;
            koordCelleStil.BackColor = SystemColors.Window;
            koordCelleStil.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            koordCelleStil.ForeColor = Color.FromArgb(64, 64, 64);
            koordCelleStil.SelectionBackColor = SystemColors.Highlight;
            koordCelleStil.SelectionForeColor = SystemColors.HighlightText;
            koordCelleStil.WrapMode = DataGridViewTriState.False;
            this.KoordGrid.DefaultCellStyle = koordCelleStil;
            this.KoordGrid.Location = new Point(708, 379);
            this.KoordGrid.Margin = new Padding(2);
            this.KoordGrid.Name = "KoordGrid";
            this.KoordGrid.RowHeadersVisible = false;
            this.KoordGrid.RowHeadersWidth = 51;
            this.KoordGrid.RowTemplate.Height = 24;
            this.KoordGrid.Size = new Size(261, 287);
            this.KoordGrid.TabIndex = 3;
            this.KoordGrid.CellMouseClick += new DataGridViewCellMouseEventHandler(this.CoordGridCellKlikk);
            // 
            // NordKol
            // 
            this.NordKol.HeaderText = "N";
            this.NordKol.MinimumWidth = 6;
            this.NordKol.Name = "NordKol";
            this.NordKol.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ØstKol
            // 
            this.ØstKol.HeaderText = "Ø";
            this.ØstKol.MinimumWidth = 6;
            this.ØstKol.Name = "ØstKol";
            this.ØstKol.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // HoydeKol
            // 
            this.HoydeKol.FillWeight = 75F;
            this.HoydeKol.HeaderText = "H";
            this.HoydeKol.MinimumWidth = 6;
            this.HoydeKol.Name = "HoydeKol";
            this.HoydeKol.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Verktøylinje
            // 
            this.Verktøylinje.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.Verktøylinje.Controls.Add(this.HjemTab);
            this.Verktøylinje.Controls.Add(this.RedigeringTab);
            this.Verktøylinje.Controls.Add(this.VerktøyTab);
            this.Verktøylinje.Location = new Point(8, 5);
            this.Verktøylinje.Margin = new Padding(0);
            this.Verktøylinje.MaximumSize = new Size(0, 106);
            this.Verktøylinje.MinimumSize = new Size(960, 106);
            this.Verktøylinje.Name = "Verktøylinje";
            this.Verktøylinje.Padding = new Point(0, 0);
            this.Verktøylinje.SelectedIndex = 0;
            this.Verktøylinje.Size = new Size(960, 106);
            this.Verktøylinje.TabIndex = 4;
            // 
            // HjemTab
            // 
            this.HjemTab.BackColor = SystemColors.ActiveCaption;
            this.HjemTab.Controls.Add(this.TerrengVelger);
            this.HjemTab.Controls.Add(this.NyDBKnapp);
            this.HjemTab.Controls.Add(this.DBInfoKnapp);
            this.HjemTab.Controls.Add(this.TekstValg);
            this.HjemTab.Controls.Add(this.FlateValg);
            this.HjemTab.Controls.Add(this.LinjeVelg);
            this.HjemTab.Controls.Add(this.PunktValg);
            this.HjemTab.Controls.Add(this.FargeKnapp);
            this.HjemTab.Controls.Add(this.CRSKnapp);
            this.HjemTab.Controls.Add(this.ZoomKnapp);
            this.HjemTab.Controls.Add(this.KartKnapp);
            this.HjemTab.Controls.Add(this.LagreKnapp);
            this.HjemTab.Controls.Add(this.ÅpneKnapp);
            this.HjemTab.ForeColor = Color.Black;
            this.HjemTab.Location = new Point(4, 22);
            this.HjemTab.Margin = new Padding(2);
            this.HjemTab.Name = "HjemTab";
            this.HjemTab.Padding = new Padding(2);
            this.HjemTab.Size = new Size(952, 80);
            this.HjemTab.TabIndex = 0;
            this.HjemTab.Text = "Hjem";
            // 
            // NyDBKnapp
            // 
            this.NyDBKnapp.FlatAppearance.BorderColor = SystemColors.ActiveCaption;
            this.NyDBKnapp.FlatStyle = FlatStyle.Flat;
            this.NyDBKnapp.Image = ((Image)(resources.GetObject("NyDBKnapp.Image")));
            this.NyDBKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.NyDBKnapp.Location = new Point(297, 3);
            this.NyDBKnapp.Margin = new Padding(1);
            this.NyDBKnapp.Name = "NyDBKnapp";
            this.NyDBKnapp.Size = new Size(55, 72);
            this.NyDBKnapp.TabIndex = 11;
            this.NyDBKnapp.Text = "Ny DB";
            this.NyDBKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.NyDBKnapp.UseVisualStyleBackColor = true;
            this.NyDBKnapp.MouseClick += new MouseEventHandler(this.NyDBKlikk);
            // 
            // DBInfoKnapp
            // 
            this.DBInfoKnapp.FlatAppearance.BorderColor = SystemColors.ActiveCaption;
            this.DBInfoKnapp.FlatStyle = FlatStyle.Flat;
            this.DBInfoKnapp.Image = ((Image)(resources.GetObject("DBInfoKnapp.Image")));
            this.DBInfoKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.DBInfoKnapp.Location = new Point(240, 3);
            this.DBInfoKnapp.Margin = new Padding(1);
            this.DBInfoKnapp.Name = "DBInfoKnapp";
            this.DBInfoKnapp.Size = new Size(55, 72);
            this.DBInfoKnapp.TabIndex = 10;
            this.DBInfoKnapp.Text = "DB info";
            this.DBInfoKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.DBInfoKnapp.UseVisualStyleBackColor = true;
            this.DBInfoKnapp.MouseClick += new MouseEventHandler(this.DBInfoKlikk);
            // 
            // TekstValg
            // 
            this.TekstValg.AutoSize = true;
            this.TekstValg.Checked = true;
            this.TekstValg.CheckState = CheckState.Checked;
            this.TekstValg.Location = new Point(401, 3);
            this.TekstValg.Margin = new Padding(1);
            this.TekstValg.Name = "TekstValg";
            this.TekstValg.Size = new Size(53, 17);
            this.TekstValg.TabIndex = 9;
            this.TekstValg.Text = "Tekst";
            this.TekstValg.UseVisualStyleBackColor = true;
            this.TekstValg.CheckStateChanged += new EventHandler(this.TekstValgt);
            // 
            // FlateValg
            // 
            this.FlateValg.AutoSize = true;
            this.FlateValg.Checked = true;
            this.FlateValg.CheckState = CheckState.Checked;
            this.FlateValg.Location = new Point(401, 59);
            this.FlateValg.Margin = new Padding(1);
            this.FlateValg.Name = "FlateValg";
            this.FlateValg.Size = new Size(49, 17);
            this.FlateValg.TabIndex = 8;
            this.FlateValg.Text = "Flate";
            this.FlateValg.UseVisualStyleBackColor = true;
            this.FlateValg.CheckStateChanged += new EventHandler(this.FlateValgt);
            // 
            // LinjeVelg
            // 
            this.LinjeVelg.AutoSize = true;
            this.LinjeVelg.Checked = true;
            this.LinjeVelg.CheckState = CheckState.Checked;
            this.LinjeVelg.Location = new Point(401, 40);
            this.LinjeVelg.Margin = new Padding(1);
            this.LinjeVelg.Name = "LinjeVelg";
            this.LinjeVelg.Size = new Size(48, 17);
            this.LinjeVelg.TabIndex = 7;
            this.LinjeVelg.Text = "Linje";
            this.LinjeVelg.UseVisualStyleBackColor = true;
            this.LinjeVelg.CheckStateChanged += new EventHandler(this.LinjeValgt);
            // 
            // PunktValg
            // 
            this.PunktValg.AutoSize = true;
            this.PunktValg.Checked = true;
            this.PunktValg.CheckState = CheckState.Checked;
            this.PunktValg.Location = new Point(401, 22);
            this.PunktValg.Margin = new Padding(1);
            this.PunktValg.Name = "PunktValg";
            this.PunktValg.Size = new Size(54, 17);
            this.PunktValg.TabIndex = 6;
            this.PunktValg.Text = "Punkt";
            this.PunktValg.UseVisualStyleBackColor = true;
            this.PunktValg.CheckStateChanged += new EventHandler(this.PunktValgt);
            // 
            // FargeKnapp
            // 
            this.FargeKnapp.FlatAppearance.BorderColor = SystemColors.ActiveCaption;
            this.FargeKnapp.FlatStyle = FlatStyle.Flat;
            this.FargeKnapp.ForeColor = Color.Black;
            this.FargeKnapp.Image = ((Image)(resources.GetObject("FargeKnapp.Image")));
            this.FargeKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.FargeKnapp.Location = new Point(354, 3);
            this.FargeKnapp.Margin = new Padding(1);
            this.FargeKnapp.Name = "FargeKnapp";
            this.FargeKnapp.Size = new Size(45, 72);
            this.FargeKnapp.TabIndex = 5;
            this.FargeKnapp.Text = "Farge";
            this.FargeKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.FargeKnapp.UseVisualStyleBackColor = true;
            this.FargeKnapp.MouseClick += new MouseEventHandler(this.FargeKnappKlikk);
            // 
            // CRSKnapp
            // 
            this.CRSKnapp.FlatAppearance.BorderColor = SystemColors.ActiveCaption;
            this.CRSKnapp.FlatStyle = FlatStyle.Flat;
            this.CRSKnapp.ForeColor = Color.Black;
            this.CRSKnapp.Image = ((Image)(resources.GetObject("CRSKnapp.Image")));
            this.CRSKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.CRSKnapp.Location = new Point(193, 3);
            this.CRSKnapp.Margin = new Padding(1);
            this.CRSKnapp.Name = "CRSKnapp";
            this.CRSKnapp.Size = new Size(45, 72);
            this.CRSKnapp.TabIndex = 4;
            this.CRSKnapp.Text = "CRS";
            this.CRSKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.CRSKnapp.UseVisualStyleBackColor = true;
            this.CRSKnapp.MouseClick += new MouseEventHandler(this.CRSKnappKlikk);
            // 
            // ZoomKnapp
            // 
            this.ZoomKnapp.FlatAppearance.BorderColor = SystemColors.ActiveCaption;
            this.ZoomKnapp.FlatStyle = FlatStyle.Flat;
            this.ZoomKnapp.ForeColor = Color.Black;
            this.ZoomKnapp.Image = ((Image)(resources.GetObject("ZoomKnapp.Image")));
            this.ZoomKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.ZoomKnapp.Location = new Point(142, 3);
            this.ZoomKnapp.Margin = new Padding(1);
            this.ZoomKnapp.Name = "ZoomKnapp";
            this.ZoomKnapp.Size = new Size(49, 72);
            this.ZoomKnapp.TabIndex = 3;
            this.ZoomKnapp.Text = "Fokus";
            this.ZoomKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.ZoomKnapp.UseVisualStyleBackColor = true;
            this.ZoomKnapp.MouseClick += new MouseEventHandler(this.ZoomKnappKlikk);
            // 
            // KartKnapp
            // 
            this.KartKnapp.BackColor = SystemColors.ActiveCaption;
            this.KartKnapp.FlatAppearance.BorderColor = SystemColors.ActiveCaption;
            this.KartKnapp.FlatStyle = FlatStyle.Flat;
            this.KartKnapp.ForeColor = Color.Black;
            this.KartKnapp.Image = ((Image)(resources.GetObject("KartKnapp.Image")));
            this.KartKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.KartKnapp.Location = new Point(96, 3);
            this.KartKnapp.Margin = new Padding(1);
            this.KartKnapp.Name = "KartKnapp";
            this.KartKnapp.Size = new Size(45, 72);
            this.KartKnapp.TabIndex = 2;
            this.KartKnapp.Text = "Kart";
            this.KartKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.KartKnapp.UseVisualStyleBackColor = false;
            this.KartKnapp.MouseClick += new MouseEventHandler(this.KartKnappKlikk);
            // 
            // LagreKnapp
            // 
            this.LagreKnapp.FlatAppearance.BorderColor = SystemColors.ActiveCaption;
            this.LagreKnapp.FlatStyle = FlatStyle.Flat;
            this.LagreKnapp.ForeColor = Color.Black;
            this.LagreKnapp.Image = ((Image)(resources.GetObject("LagreKnapp.Image")));
            this.LagreKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.LagreKnapp.Location = new Point(50, 3);
            this.LagreKnapp.Margin = new Padding(1);
            this.LagreKnapp.Name = "LagreKnapp";
            this.LagreKnapp.Size = new Size(45, 72);
            this.LagreKnapp.TabIndex = 1;
            this.LagreKnapp.Text = "Lagre";
            this.LagreKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.LagreKnapp.UseVisualStyleBackColor = true;
            this.LagreKnapp.MouseClick += new MouseEventHandler(this.LagreKnappKlikk);
            // 
            // ÅpneKnapp
            // 
            this.ÅpneKnapp.FlatAppearance.BorderColor = SystemColors.ActiveCaption;
            this.ÅpneKnapp.FlatStyle = FlatStyle.Flat;
            this.ÅpneKnapp.ForeColor = Color.Black;
            this.ÅpneKnapp.Image = ((Image)(resources.GetObject("ÅpneKnapp.Image")));
            this.ÅpneKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.ÅpneKnapp.Location = new Point(3, 3);
            this.ÅpneKnapp.Margin = new Padding(1);
            this.ÅpneKnapp.Name = "ÅpneKnapp";
            this.ÅpneKnapp.Size = new Size(45, 72);
            this.ÅpneKnapp.TabIndex = 0;
            this.ÅpneKnapp.Text = "Åpne";
            this.ÅpneKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.ÅpneKnapp.UseVisualStyleBackColor = true;
            this.ÅpneKnapp.MouseClick += new MouseEventHandler(this.ÅpneKnappKlikk);
            // 
            // RedigeringTab
            // 
            this.RedigeringTab.BackColor = SystemColors.ActiveCaption;
            this.RedigeringTab.Controls.Add(this.InvUtvalgKnapp);
            this.RedigeringTab.Controls.Add(this.SnapKnapp);
            this.RedigeringTab.Controls.Add(this.TømUtvalgKnapp);
            this.RedigeringTab.Controls.Add(this.EgsUtvalgKnapp);
            this.RedigeringTab.Controls.Add(this.BuepKnapp);
            this.RedigeringTab.Controls.Add(this.FlateKnapp);
            this.RedigeringTab.Controls.Add(this.PunktKnapp);
            this.RedigeringTab.Controls.Add(this.VelgObjekt);
            this.RedigeringTab.Controls.Add(this.LinjeKnapp);
            this.RedigeringTab.Location = new Point(4, 22);
            this.RedigeringTab.Margin = new Padding(2);
            this.RedigeringTab.Name = "RedigeringTab";
            this.RedigeringTab.Padding = new Padding(2);
            this.RedigeringTab.Size = new Size(952, 80);
            this.RedigeringTab.TabIndex = 1;
            this.RedigeringTab.Text = "Redigering";
            // 
            // SnapKnapp
            // 
            this.SnapKnapp.FlatAppearance.BorderSize = 0;
            this.SnapKnapp.FlatStyle = FlatStyle.Flat;
            this.SnapKnapp.ForeColor = Color.Black;
            this.SnapKnapp.Image = ((Image)(resources.GetObject("SnapKnapp.Image")));
            this.SnapKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.SnapKnapp.Location = new Point(455, 3);
            this.SnapKnapp.Margin = new Padding(1);
            this.SnapKnapp.Name = "SnapKnapp";
            this.SnapKnapp.Size = new Size(47, 72);
            this.SnapKnapp.TabIndex = 8;
            this.SnapKnapp.Text = "Snap";
            this.SnapKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.SnapKnapp.UseVisualStyleBackColor = true;
            this.SnapKnapp.MouseClick += new MouseEventHandler(this.SnapKlikk);
            // 
            // TømUtvalgKnapp
            // 
            this.TømUtvalgKnapp.FlatAppearance.BorderSize = 0;
            this.TømUtvalgKnapp.FlatStyle = FlatStyle.Flat;
            this.TømUtvalgKnapp.ForeColor = Color.Black;
            this.TømUtvalgKnapp.Image = ((Image)(resources.GetObject("TømUtvalgKnapp.Image")));
            this.TømUtvalgKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.TømUtvalgKnapp.Location = new Point(383, 3);
            this.TømUtvalgKnapp.Margin = new Padding(1);
            this.TømUtvalgKnapp.Name = "TømUtvalgKnapp";
            this.TømUtvalgKnapp.Size = new Size(70, 72);
            this.TømUtvalgKnapp.TabIndex = 7;
            this.TømUtvalgKnapp.Text = "Tøm Utvalg";
            this.TømUtvalgKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.TømUtvalgKnapp.UseVisualStyleBackColor = true;
            this.TømUtvalgKnapp.MouseClick += new MouseEventHandler(this.TømUtvalgKlikk);
            // 
            // EgsUtvalgKnapp
            // 
            this.EgsUtvalgKnapp.FlatAppearance.BorderSize = 0;
            this.EgsUtvalgKnapp.FlatStyle = FlatStyle.Flat;
            this.EgsUtvalgKnapp.ForeColor = Color.Black;
            this.EgsUtvalgKnapp.Image = ((Image)(resources.GetObject("EgsUtvalgKnapp.Image")));
            this.EgsUtvalgKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.EgsUtvalgKnapp.Location = new Point(248, 3);
            this.EgsUtvalgKnapp.Margin = new Padding(1);
            this.EgsUtvalgKnapp.Name = "EgsUtvalgKnapp";
            this.EgsUtvalgKnapp.Size = new Size(67, 72);
            this.EgsUtvalgKnapp.TabIndex = 6;
            this.EgsUtvalgKnapp.Text = "Egs Utvalg";
            this.EgsUtvalgKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.EgsUtvalgKnapp.UseVisualStyleBackColor = true;
            this.EgsUtvalgKnapp.MouseClick += new MouseEventHandler(this.EgsUtvalgKlikk);
            // 
            // BuepKnapp
            // 
            this.BuepKnapp.FlatAppearance.BorderColor = SystemColors.ActiveCaption;
            this.BuepKnapp.FlatStyle = FlatStyle.Flat;
            this.BuepKnapp.ForeColor = Color.Black;
            this.BuepKnapp.Image = ((Image)(resources.GetObject("BuepKnapp.Image")));
            this.BuepKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.BuepKnapp.Location = new Point(97, 3);
            this.BuepKnapp.Margin = new Padding(1);
            this.BuepKnapp.Name = "BuepKnapp";
            this.BuepKnapp.Size = new Size(45, 72);
            this.BuepKnapp.TabIndex = 5;
            this.BuepKnapp.Text = "Bue";
            this.BuepKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.BuepKnapp.UseVisualStyleBackColor = true;
            this.BuepKnapp.MouseClick += new MouseEventHandler(this.BuepKnappKlikk);
            // 
            // FlateKnapp
            // 
            this.FlateKnapp.FlatAppearance.BorderColor = SystemColors.ActiveCaption;
            this.FlateKnapp.FlatAppearance.BorderSize = 0;
            this.FlateKnapp.FlatStyle = FlatStyle.Flat;
            this.FlateKnapp.ForeColor = Color.Black;
            this.FlateKnapp.Image = ((Image)(resources.GetObject("FlateKnapp.Image")));
            this.FlateKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.FlateKnapp.Location = new Point(151, 3);
            this.FlateKnapp.Margin = new Padding(1);
            this.FlateKnapp.Name = "FlateKnapp";
            this.FlateKnapp.Size = new Size(45, 72);
            this.FlateKnapp.TabIndex = 4;
            this.FlateKnapp.Text = "Flate";
            this.FlateKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.FlateKnapp.UseVisualStyleBackColor = true;
            this.FlateKnapp.MouseClick += new MouseEventHandler(this.FlateKnappKlikk);
            // 
            // PunktKnapp
            // 
            this.PunktKnapp.FlatAppearance.BorderColor = SystemColors.ActiveCaption;
            this.PunktKnapp.FlatAppearance.BorderSize = 0;
            this.PunktKnapp.FlatStyle = FlatStyle.Flat;
            this.PunktKnapp.ForeColor = Color.Black;
            this.PunktKnapp.Image = ((Image)(resources.GetObject("PunktKnapp.Image")));
            this.PunktKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.PunktKnapp.Location = new Point(3, 3);
            this.PunktKnapp.Margin = new Padding(1);
            this.PunktKnapp.Name = "PunktKnapp";
            this.PunktKnapp.Size = new Size(45, 72);
            this.PunktKnapp.TabIndex = 3;
            this.PunktKnapp.Text = "Punkt";
            this.PunktKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.PunktKnapp.UseVisualStyleBackColor = true;
            this.PunktKnapp.MouseClick += new MouseEventHandler(this.TegnPunktKlikk);
            // 
            // VelgObjekt
            // 
            this.VelgObjekt.BackgroundImageLayout = ImageLayout.Center;
            this.VelgObjekt.FlatAppearance.BorderColor = SystemColors.ActiveCaption;
            this.VelgObjekt.FlatAppearance.BorderSize = 0;
            this.VelgObjekt.FlatStyle = FlatStyle.Flat;
            this.VelgObjekt.ForeColor = Color.Black;
            this.VelgObjekt.Image = ((Image)(resources.GetObject("VelgObjekt.Image")));
            this.VelgObjekt.ImageAlign = ContentAlignment.TopCenter;
            this.VelgObjekt.Location = new Point(197, 3);
            this.VelgObjekt.Margin = new Padding(1);
            this.VelgObjekt.Name = "VelgObjekt";
            this.VelgObjekt.Size = new Size(49, 72);
            this.VelgObjekt.TabIndex = 2;
            this.VelgObjekt.Text = "Utvalg";
            this.VelgObjekt.TextAlign = ContentAlignment.BottomCenter;
            this.VelgObjekt.UseVisualStyleBackColor = true;
            this.VelgObjekt.MouseClick += new MouseEventHandler(this.VelgObjektKlikk);
            // 
            // LinjeKnapp
            // 
            this.LinjeKnapp.BackgroundImageLayout = ImageLayout.None;
            this.LinjeKnapp.FlatAppearance.BorderColor = SystemColors.ActiveCaption;
            this.LinjeKnapp.FlatAppearance.BorderSize = 0;
            this.LinjeKnapp.FlatStyle = FlatStyle.Flat;
            this.LinjeKnapp.ForeColor = Color.Black;
            this.LinjeKnapp.Image = ((Image)(resources.GetObject("LinjeKnapp.Image")));
            this.LinjeKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.LinjeKnapp.Location = new Point(50, 3);
            this.LinjeKnapp.Margin = new Padding(1);
            this.LinjeKnapp.Name = "LinjeKnapp";
            this.LinjeKnapp.Size = new Size(45, 72);
            this.LinjeKnapp.TabIndex = 1;
            this.LinjeKnapp.Text = "Linje";
            this.LinjeKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.LinjeKnapp.UseVisualStyleBackColor = true;
            this.LinjeKnapp.MouseClick += new MouseEventHandler(this.LinjeKnappKlikk);
            // 
            // VerktøyTab
            // 
            this.VerktøyTab.BackColor = SystemColors.ActiveCaption;
            this.VerktøyTab.Controls.Add(this.KontrollPunktKnapp);
            this.VerktøyTab.Controls.Add(this.TerrengHøydeKnapp);
            this.VerktøyTab.Controls.Add(this.HøyderapportKnapp);
            this.VerktøyTab.Controls.Add(this.HøydesjekkKnapp);
            this.VerktøyTab.Controls.Add(this.Sett0Knapp);
            this.VerktøyTab.Controls.Add(this.InterpolerKnapp);
            this.VerktøyTab.Location = new Point(4, 22);
            this.VerktøyTab.Name = "VerktøyTab";
            this.VerktøyTab.Padding = new Padding(3);
            this.VerktøyTab.Size = new Size(952, 80);
            this.VerktøyTab.TabIndex = 2;
            this.VerktøyTab.Text = "Verktøy";
            // 
            // KontrollPunktKnapp
            // 
            this.KontrollPunktKnapp.FlatAppearance.BorderSize = 0;
            this.KontrollPunktKnapp.FlatStyle = FlatStyle.Flat;
            this.KontrollPunktKnapp.ForeColor = Color.Black;
            this.KontrollPunktKnapp.Image = ((Image)(resources.GetObject("KontrollPunktKnapp.Image")));
            this.KontrollPunktKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.KontrollPunktKnapp.Location = new Point(361, 7);
            this.KontrollPunktKnapp.Name = "KontrollPunktKnapp";
            this.KontrollPunktKnapp.Size = new Size(82, 67);
            this.KontrollPunktKnapp.TabIndex = 5;
            this.KontrollPunktKnapp.Text = "Merk -> Punkt";
            this.KontrollPunktKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.KontrollPunktKnapp.UseVisualStyleBackColor = true;
            this.KontrollPunktKnapp.MouseClick += new MouseEventHandler(this.KontrPunktKlikk);
            // 
            // TerrengHøydeKnapp
            // 
            this.TerrengHøydeKnapp.FlatAppearance.BorderSize = 0;
            this.TerrengHøydeKnapp.FlatStyle = FlatStyle.Flat;
            this.TerrengHøydeKnapp.ForeColor = Color.Black;
            this.TerrengHøydeKnapp.Image = ((Image)(resources.GetObject("TerrengHøydeKnapp.Image")));
            this.TerrengHøydeKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.TerrengHøydeKnapp.Location = new Point(299, 7);
            this.TerrengHøydeKnapp.Margin = new Padding(1);
            this.TerrengHøydeKnapp.Name = "TerrengHøydeKnapp";
            this.TerrengHøydeKnapp.Size = new Size(57, 67);
            this.TerrengHøydeKnapp.TabIndex = 4;
            this.TerrengHøydeKnapp.Text = "H? -> ter";
            this.TerrengHøydeKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.TerrengHøydeKnapp.UseVisualStyleBackColor = true;
            this.TerrengHøydeKnapp.MouseClick += new MouseEventHandler(this.TerrengHøydeKlikk);
            // 
            // HøyderapportKnapp
            // 
            this.HøyderapportKnapp.FlatAppearance.BorderSize = 0;
            this.HøyderapportKnapp.FlatStyle = FlatStyle.Flat;
            this.HøyderapportKnapp.ForeColor = Color.Black;
            this.HøyderapportKnapp.Image = ((Image)(resources.GetObject("HøyderapportKnapp.Image")));
            this.HøyderapportKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.HøyderapportKnapp.Location = new Point(219, 4);
            this.HøyderapportKnapp.Margin = new Padding(1);
            this.HøyderapportKnapp.Name = "HøyderapportKnapp";
            this.HøyderapportKnapp.Size = new Size(75, 72);
            this.HøyderapportKnapp.TabIndex = 3;
            this.HøyderapportKnapp.Text = "Høyde Rapp";
            this.HøyderapportKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.HøyderapportKnapp.UseVisualStyleBackColor = true;
            this.HøyderapportKnapp.MouseClick += new MouseEventHandler(this.HøydeRapportKlikk);
            // 
            // HøydesjekkKnapp
            // 
            this.HøydesjekkKnapp.FlatAppearance.BorderSize = 0;
            this.HøydesjekkKnapp.FlatStyle = FlatStyle.Flat;
            this.HøydesjekkKnapp.ForeColor = Color.Black;
            this.HøydesjekkKnapp.Image = ((Image)(resources.GetObject("HøydesjekkKnapp.Image")));
            this.HøydesjekkKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.HøydesjekkKnapp.Location = new Point(142, 4);
            this.HøydesjekkKnapp.Margin = new Padding(1);
            this.HøydesjekkKnapp.Name = "HøydesjekkKnapp";
            this.HøydesjekkKnapp.Size = new Size(75, 72);
            this.HøydesjekkKnapp.TabIndex = 2;
            this.HøydesjekkKnapp.Text = "Høydesjekk";
            this.HøydesjekkKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.HøydesjekkKnapp.UseVisualStyleBackColor = true;
            this.HøydesjekkKnapp.MouseClick += new MouseEventHandler(this.HøydesjekkKlikk);
            // 
            // Sett0Knapp
            // 
            this.Sett0Knapp.FlatAppearance.BorderSize = 0;
            this.Sett0Knapp.FlatStyle = FlatStyle.Flat;
            this.Sett0Knapp.ForeColor = Color.Black;
            this.Sett0Knapp.Image = ((Image)(resources.GetObject("Sett0Knapp.Image")));
            this.Sett0Knapp.ImageAlign = ContentAlignment.TopCenter;
            this.Sett0Knapp.Location = new Point(65, 4);
            this.Sett0Knapp.Margin = new Padding(1);
            this.Sett0Knapp.Name = "Sett0Knapp";
            this.Sett0Knapp.Size = new Size(75, 72);
            this.Sett0Knapp.TabIndex = 1;
            this.Sett0Knapp.Text = "H? -> 0";
            this.Sett0Knapp.TextAlign = ContentAlignment.BottomCenter;
            this.Sett0Knapp.UseVisualStyleBackColor = true;
            this.Sett0Knapp.MouseClick += new MouseEventHandler(this.Sett0Klikk);
            // 
            // InterpolerKnapp
            // 
            this.InterpolerKnapp.FlatAppearance.BorderColor = SystemColors.ActiveCaption;
            this.InterpolerKnapp.FlatAppearance.BorderSize = 0;
            this.InterpolerKnapp.FlatStyle = FlatStyle.Flat;
            this.InterpolerKnapp.ForeColor = Color.Black;
            this.InterpolerKnapp.Image = ((Image)(resources.GetObject("InterpolerKnapp.Image")));
            this.InterpolerKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.InterpolerKnapp.Location = new Point(4, 4);
            this.InterpolerKnapp.Margin = new Padding(1);
            this.InterpolerKnapp.Name = "InterpolerKnapp";
            this.InterpolerKnapp.Size = new Size(59, 72);
            this.InterpolerKnapp.TabIndex = 0;
            this.InterpolerKnapp.Text = "Interpoler";
            this.InterpolerKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.InterpolerKnapp.UseVisualStyleBackColor = true;
            this.InterpolerKnapp.MouseClick += new MouseEventHandler(this.InterpolerKlikk);
            // 
            // ObjektPanel
            // 
            this.ObjektPanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ObjektPanel.BackColor = SystemColors.Window;
            this.ObjektPanel.Controls.Add(this.UtvFremKnapp);
            this.ObjektPanel.Controls.Add(this.UtvBakKnapp);
            this.ObjektPanel.Controls.Add(this.utvTekst);
            this.ObjektPanel.Controls.Add(this.SlettObjekt);
            this.ObjektPanel.Controls.Add(this.LeggTilRad);
            this.ObjektPanel.Controls.Add(this.LagreObj);
            this.ObjektPanel.Location = new Point(708, 116);
            this.ObjektPanel.Margin = new Padding(0);
            this.ObjektPanel.MinimumSize = new Size(0, 32);
            this.ObjektPanel.Name = "ObjektPanel";
            this.ObjektPanel.Size = new Size(261, 32);
            this.ObjektPanel.TabIndex = 5;
            // 
            // UtvFremKnapp
            // 
            this.UtvFremKnapp.Enabled = false;
            this.UtvFremKnapp.FlatAppearance.BorderColor = SystemColors.Window;
            this.UtvFremKnapp.FlatStyle = FlatStyle.Flat;
            this.UtvFremKnapp.Image = ((Image)(resources.GetObject("UtvFremKnapp.Image")));
            this.UtvFremKnapp.Location = new Point(173, 2);
            this.UtvFremKnapp.Margin = new Padding(2);
            this.UtvFremKnapp.Name = "UtvFremKnapp";
            this.UtvFremKnapp.Size = new Size(27, 27);
            this.UtvFremKnapp.TabIndex = 5;
            this.UtvFremKnapp.UseVisualStyleBackColor = true;
            this.UtvFremKnapp.MouseClick += new MouseEventHandler(this.UtvFremKnappKlikk);
            // 
            // UtvBakKnapp
            // 
            this.UtvBakKnapp.Enabled = false;
            this.UtvBakKnapp.FlatAppearance.BorderColor = SystemColors.Window;
            this.UtvBakKnapp.FlatStyle = FlatStyle.Flat;
            this.UtvBakKnapp.Image = ((Image)(resources.GetObject("UtvBakKnapp.Image")));
            this.UtvBakKnapp.Location = new Point(65, 3);
            this.UtvBakKnapp.Margin = new Padding(2);
            this.UtvBakKnapp.Name = "UtvBakKnapp";
            this.UtvBakKnapp.Size = new Size(26, 27);
            this.UtvBakKnapp.TabIndex = 4;
            this.UtvBakKnapp.UseVisualStyleBackColor = true;
            this.UtvBakKnapp.MouseClick += new MouseEventHandler(this.UtvBakKnappKlikk);
            // 
            // utvTekst
            // 
            this.utvTekst.AutoSize = true;
            this.utvTekst.Enabled = false;
            this.utvTekst.Location = new Point(96, 10);
            this.utvTekst.Margin = new Padding(2, 0, 2, 0);
            this.utvTekst.Name = "utvTekst";
            this.utvTekst.Size = new Size(37, 13);
            this.utvTekst.TabIndex = 3;
            this.utvTekst.Text = "0 av 0";
            // 
            // SlettObjekt
            // 
            this.SlettObjekt.Enabled = false;
            this.SlettObjekt.FlatAppearance.BorderColor = SystemColors.Window;
            this.SlettObjekt.FlatStyle = FlatStyle.Flat;
            this.SlettObjekt.Image = ((Image)(resources.GetObject("SlettObjekt.Image")));
            this.SlettObjekt.Location = new Point(226, 3);
            this.SlettObjekt.Margin = new Padding(2);
            this.SlettObjekt.Name = "SlettObjekt";
            this.SlettObjekt.Size = new Size(32, 27);
            this.SlettObjekt.TabIndex = 2;
            this.SlettObjekt.UseVisualStyleBackColor = true;
            this.SlettObjekt.MouseClick += new MouseEventHandler(this.SlettObjektKlikk);
            // 
            // LeggTilRad
            // 
            this.LeggTilRad.Enabled = false;
            this.LeggTilRad.FlatAppearance.BorderColor = SystemColors.Window;
            this.LeggTilRad.FlatStyle = FlatStyle.Flat;
            this.LeggTilRad.Image = ((Image)(resources.GetObject("LeggTilRad.Image")));
            this.LeggTilRad.Location = new Point(34, 3);
            this.LeggTilRad.Margin = new Padding(2);
            this.LeggTilRad.Name = "LeggTilRad";
            this.LeggTilRad.Size = new Size(26, 27);
            this.LeggTilRad.TabIndex = 1;
            this.LeggTilRad.UseVisualStyleBackColor = true;
            this.LeggTilRad.MouseClick += new MouseEventHandler(this.LeggTilRadKlikk);
            // 
            // LagreObj
            // 
            this.LagreObj.Enabled = false;
            this.LagreObj.FlatAppearance.BorderColor = SystemColors.Window;
            this.LagreObj.FlatStyle = FlatStyle.Flat;
            this.LagreObj.Image = ((Image)(resources.GetObject("LagreObj.Image")));
            this.LagreObj.Location = new Point(3, 3);
            this.LagreObj.Margin = new Padding(2);
            this.LagreObj.Name = "LagreObj";
            this.LagreObj.Size = new Size(26, 27);
            this.LagreObj.TabIndex = 0;
            this.LagreObj.UseVisualStyleBackColor = true;
            this.LagreObj.MouseClick += new MouseEventHandler(this.LagreObjKlikk);
            // 
            // FremdriftIndikator
            // 
            this.FremdriftIndikator.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.FremdriftIndikator.Location = new Point(8, 670);
            this.FremdriftIndikator.Margin = new Padding(2);
            this.FremdriftIndikator.Name = "FremdriftIndikator";
            this.FremdriftIndikator.Size = new Size(962, 26);
            this.FremdriftIndikator.TabIndex = 6;
            this.FremdriftIndikator.Visible = false;
            // 
            // Linje
            // 
            this.Linje.AutoSize = true;
            this.Linje.Location = new Point(384, 35);
            this.Linje.Name = "Linje";
            this.Linje.Size = new Size(60, 21);
            this.Linje.TabIndex = 7;
            this.Linje.Text = "Linje";
            this.Linje.UseVisualStyleBackColor = true;
            // 
            // TerrengVelger
            // 
            this.TerrengVelger.AutoSize = true;
            this.TerrengVelger.Checked = true;
            this.TerrengVelger.CheckState = CheckState.Checked;
            this.TerrengVelger.Location = new Point(459, 3);
            this.TerrengVelger.Name = "TerrengVelger";
            this.TerrengVelger.Size = new Size(93, 17);
            this.TerrengVelger.TabIndex = 12;
            this.TerrengVelger.Text = "Terrengmodell";
            this.TerrengVelger.UseVisualStyleBackColor = true;
            this.TerrengVelger.CheckStateChanged += new EventHandler(this.TerrengValgt);
            // 
            // InvUtvalgKnapp
            // 
            this.InvUtvalgKnapp.FlatAppearance.BorderSize = 0;
            this.InvUtvalgKnapp.FlatStyle = FlatStyle.Flat;
            this.InvUtvalgKnapp.ForeColor = Color.Black;
            this.InvUtvalgKnapp.Image = ((Image)(resources.GetObject("InvUtvalgKnapp.Image")));
            this.InvUtvalgKnapp.ImageAlign = ContentAlignment.TopCenter;
            this.InvUtvalgKnapp.Location = new Point(317, 6);
            this.InvUtvalgKnapp.Margin = new Padding(1);
            this.InvUtvalgKnapp.Name = "InvUtvalgKnapp";
            this.InvUtvalgKnapp.Size = new Size(64, 69);
            this.InvUtvalgKnapp.TabIndex = 9;
            this.InvUtvalgKnapp.Text = "Inv Utvalg";
            this.InvUtvalgKnapp.TextAlign = ContentAlignment.BottomCenter;
            this.InvUtvalgKnapp.UseVisualStyleBackColor = true;
            this.InvUtvalgKnapp.MouseClick += new MouseEventHandler(this.InvUtvalgKlikk);
            // 
            // SOSI_Redigering
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ActiveCaption;
            this.ClientSize = new Size(974, 703);
            this.Controls.Add(this.FremdriftIndikator);
            this.Controls.Add(this.ObjektPanel);
            this.Controls.Add(this.Verktøylinje);
            this.Controls.Add(this.KoordGrid);
            this.Controls.Add(this.egsGrid);
            this.Controls.Add(this.Tegneflate);
            this.ForeColor = Color.FromArgb(64, 64, 64);
            this.Margin = new Padding(2);
            this.Name = "SOSI_Redigering";
            this.Padding = new Padding(5);
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SOSI Redigering 2021";
            ((ISupportInitialize)(this.Tegneflate)).EndInit();
            ((ISupportInitialize)(this.egsGrid)).EndInit();
            ((ISupportInitialize)(this.KoordGrid)).EndInit();
            this.Verktøylinje.ResumeLayout(false);
            this.HjemTab.ResumeLayout(false);
            this.HjemTab.PerformLayout();
            this.RedigeringTab.ResumeLayout(false);
            this.VerktøyTab.ResumeLayout(false);
            this.ObjektPanel.ResumeLayout(false);
            this.ObjektPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
