/*
 * Lets the user fill in unknown heights from terrain, for every point and line object in
 * Database.GeomObj or only for a given list of object indices. When the form opens, its combo box
 * is filled with the distinct property names found on those objects. On the button click, the
 * offset and factor text boxes are parsed and each coordinate whose height is unknown is set to
 * terrain height + offset + (chosen property value × factor). Each coordinate is then tagged in
 * koordMerknad as "Offset" (computed) or "Orginal" (already known), and the form closes. Progress
 * is reported through the IProgress passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SOSI_Redigering
{
    public class HøydeFraTerreng : Form
    {
        /// <summary>
        /// Number of distinct property names stored so far in testVerdier. Sjekk searches only the
        /// first t entries, so t must be set to 0 before a new list is built.
        /// </summary>
        private int t;
        /// <summary>
        /// Object indices to process. It stays null when the form is built with the constructor
        /// that takes no index list, and then every object is checked.
        /// </summary>
        private int[] valgteObjekter;
        private double offsett;
        private GeometriBeregninger beregn;
        /// <summary>
        /// Culture of the current thread with its decimal separator forced to ".". Input commas are
        /// replaced with "." before parsing, so both "2,5" and "2.5" give 2.5.
        /// </summary>
        private System.Globalization.CultureInfo ci;
        /// <summary>
        /// Scratch buffer for the distinct property names. It holds objTeller + 1000 slots because
        /// the number of names can grow past the object count.
        /// </summary>
        private string[] testVerdier;
        private string egsValgt;
        private double faktor;
        /// <summary>
        /// Property value × faktor for the object being processed. It is reset in SjekkHøyder for
        /// each object and is 0 when the object lacks a numeric value for the chosen property.
        /// </summary>
        private double verdi;
        private IProgress<double> progresjon;
        private System.ComponentModel.IContainer components = null;
        private TextBox offsetTekst;
        private Label offsetMerk;
        private Button TerrHøydeKnapp;
        private Label terrengMerk;
        private Label plussMerk;
        private TextBox faktorTekst;
        private ComboBox EgenskapsVelger;
        private Label egenskapMerk;
        private Label gangeMerk;
        private Label faktorMerk;

        /// <summary>
        /// InitializeComponent must run before SettStartverdier, because SettStartverdier adds the
        /// names to EgenskapsVelger, which is created there.
        /// </summary>
        public HøydeFraTerreng(IProgress<double> fremdrift)
        {
            InitializeComponent();
            progresjon = fremdrift;
            beregn = new GeometriBeregninger();
            beregn.SettParam();

            string culture = Thread.CurrentThread.CurrentCulture.Name; //Får kulturspesifikt skilletegn for desimal
            ci = new System.Globalization.CultureInfo(culture);
            ci.NumberFormat.NumberDecimalSeparator = ".";

            SettStartverdier();
        }

        public HøydeFraTerreng(int[] obj, IProgress<double> fremdrift)
        {
            InitializeComponent();
            valgteObjekter = obj;
            progresjon = fremdrift;
            beregn = new GeometriBeregninger();
            beregn.SettParam();

            string culture = Thread.CurrentThread.CurrentCulture.Name; //Får kulturspesifikt skilletegn for desimal
            ci = new System.Globalization.CultureInfo(culture);
            ci.NumberFormat.NumberDecimalSeparator = ".";

            SettStartverdier(obj);
        }

        /// <summary>
        /// Parses both inputs first and returns without changing any data if either is not a
        /// number. The heights are written only after both parse.
        /// </summary>
        private void HentUkjentKlikk(object sender, MouseEventArgs e)
        {
            string offsetInn = offsetTekst.Text;
            if (!string.IsNullOrWhiteSpace(offsetInn))
            {
                if (beregn.ErTall(offsetInn))
                    offsett = Convert.ToDouble(offsetInn.Replace(',', '.'), ci);
                else
                {
                    MessageBox.Show("Offset har ukjent tallformat");
                    return;
                }
            }
            else
                offsett = 0;

            string faktorInn = faktorTekst.Text;
            if (!string.IsNullOrWhiteSpace(faktorInn))
            {
                if (beregn.ErTall(faktorInn))
                    faktor = Convert.ToDouble(faktorInn.Replace(',', '.'), ci);
                else
                {
                    MessageBox.Show("Faktor har ukjent tallformat");
                    return;
                }
            }
            else
                faktor = 0;

            if (valgteObjekter == null)
                SjekkObjekter();
            else
                SjekkObjekter(valgteObjekter);

            Close(); //dette skjemaet, ikke det som tilfeldigvis er aktivt
        }

        /// <summary>
        /// Only "PUNKT" objects and the types that ErLinje accepts are changed. Progress is
        /// reported for every object, so with 4 objects the reported values are 0, 0.25, 0.5 and
        /// 0.75.
        /// </summary>
        private void SjekkObjekter()
        {
            for(int obj=0; obj<Database.objTeller; obj++)
            {
                if (Database.GeomObj[obj].Type == "PUNKT" || beregn.ErLinje(Database.GeomObj[obj].Type))
                {
                    SjekkHøyder(obj);
                }
                progresjon.Report((double)obj / Database.objTeller);
            }
        }

        private void SjekkObjekter(int[] obj) //Samme som den foregående som tar et ekstra parameter
        {
            for (int i = 0; i < obj.Length; i++)
            {
                if (Database.GeomObj[obj[i]].Type == "PUNKT" || beregn.ErLinje(Database.GeomObj[obj[i]].Type))
                {
                    SjekkHøyder(obj[i]);
                }
                progresjon.Report((double)i / obj.Length);
            }
        }

        /// <summary>
        /// Builds the height term for one object, then fills each unknown height. Example: terrain
        /// 120.5, offset 2, property value 3 and factor 0.5 give 120.5 + 2 + 1.5 = 124.
        /// </summary>
        private void SjekkHøyder(int obj)
        {
            int v = -1;
            //Sjekk om valgt egenskap finnes for objekt og hvor den finnes. Sjekker at det er et tall
            if (Database.GeomObj[obj].Egs != null)
            {
                for (int i = 0; i < Database.GeomObj[obj].Egs.GetLength(0); i++)
                {
                    // The first row whose name matches and whose value ErTall accepts wins. A
                    // matching row with a non-numeric value is skipped, and later rows are still
                    // searched.
                    if (Database.GeomObj[obj].Egs[i, 0] == egsValgt && beregn.ErTall(Database.GeomObj[obj].Egs[i, 1]))
                    {
                        v = i;
                        break;
                    }
                }
            }
            if (v != -1) //Har alle nødvendige verdier
                verdi = Convert.ToDouble(Database.GeomObj[obj].Egs[v, 1], ci) * faktor; //Hentet verdi og skalert verdi i lista baser på faktor
            else
                verdi = 0;

            if (Database.GeomObj[obj].Coord != null)
            {
                // The remark array must have one slot per coordinate row. It is recreated when
                // missing or of the wrong length, and that drops any remarks it held.
                if (Database.GeomObj[obj].koordMerknad == null || Database.GeomObj[obj].koordMerknad.Length != Database.GeomObj[obj].Coord.GetLength(0))
                {
                    Database.GeomObj[obj].koordMerknad = new string[Database.GeomObj[obj].Coord.GetLength(0)];
                }

                for (int i = 0; i < Database.GeomObj[obj].Coord.GetLength(0); i++)
                {
                    // Heights that KjentHøyde accepts are left untouched. Only the others get a
                    // computed value and the "Offset" tag.
                    if (!beregn.KjentHøyde(Database.GeomObj[obj].Coord[i, 2])) //Ukjent
                    {
                        Database.GeomObj[obj].koordMerknad[i] = "Offset";
                        Database.GeomObj[obj].Coord[i, 2] = beregn.FinnPHøyde(Convert.ToDouble(Database.GeomObj[obj].Coord[i,0]), Convert.ToDouble(Database.GeomObj[obj].Coord[i, 1])) + offsett + verdi;
                    }
                    else
                    {
                        // An existing remark is kept, so a height tagged "Offset" on an earlier
                        // run keeps that tag once it counts as known.
                        if (Database.GeomObj[obj].koordMerknad[i] == null)
                        {
                            Database.GeomObj[obj].koordMerknad[i] = "Orginal";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects each property name once, in the order first met, and loads them into
        /// EgenskapsVelger.
        /// </summary>
        private void SettStartverdier()
        {
            t = 0;
            testVerdier = new string[Database.objTeller + 1000]; //En teller på antallet egenskaper - den vil vokse såpass mye at den må settes høyt

            int i, j;
            for (i = 0; i < Database.objTeller; i++)
            {
                // The limit is tested only before each object, so the properties of one object can
                // still push t past 1000.
                if (t >= 1000) //For stor til ComboBox
                    break;

                if (Database.GeomObj[i].Egs != null)
                {
                    for (j = 0; j < Database.GeomObj[i].Egs.GetLength(0); j++)
                    {
                        if (t == 0)
                        {
                            testVerdier[t] = Database.GeomObj[i].Egs[j, 0];
                            t++;
                        }
                        else if (Sjekk(i, j, 0))
                        {
                            testVerdier[t] = Database.GeomObj[i].Egs[j, 0];
                            t++;
                        }
                    }
                }
            }
            // Copies exactly t entries, so the combo box gets no unused null slots from
            // testVerdier.
            string[] verdier = new string[t];

            int k;
            for (k = 0; k < t; k++)
                verdier[k] = testVerdier[k];

            EgenskapsVelger.Items.AddRange(verdier);
        }

        /// <summary>
        /// Same listing as the parameterless overload, but it scans only the objects at the given
        /// indices.
        /// </summary>
        private void SettStartverdier(int[] obj) //Samme som den foregående som tar et ekstra parameter
        {
            t = 0;
            testVerdier = new string[Database.objTeller + 1000]; //En teller på antallet egenskaper - den vil vokse såpass mye at den må settes høyt

            int i, j;
            for (i = 0; i < obj.Length; i++)
            {
                if (t >= 1000) //For stor til ComboBox
                    break;

                if (Database.GeomObj[obj[i]].Egs != null)
                {
                    for (j = 0; j < Database.GeomObj[obj[i]].Egs.GetLength(0); j++)
                    {
                        if (t == 0)
                        {
                            testVerdier[t] = Database.GeomObj[obj[i]].Egs[j, 0];
                            t++;
                        }
                        else if (Sjekk(obj[i], j, 0))
                        {
                            testVerdier[t] = Database.GeomObj[obj[i]].Egs[j, 0];
                            t++;
                        }
                    }
                }
            }
            string[] verdier = new string[t];

            int k;
            for (k = 0; k < t; k++)
                verdier[k] = testVerdier[k];

            EgenskapsVelger.Items.AddRange(verdier);
        }

        /// <summary>
        /// Returns true when the object's property name (column nr of row i2) is not among the
        /// first t names already collected.
        /// </summary>
        private bool Sjekk(int i, int i2, int nr) //Hjelper å sjekke for et 2D array og 0 i array
        {
            for (int k = 0; k < t; k++)
            {
                if (Database.GeomObj[i].Egs[i2, nr] == testVerdier[k])
                    return false;
            }
            return true;
        }

        private void EgenskapValgt(object sender, EventArgs e)
        {
            // The chosen name is later compared in SjekkHøyder with each object's property names.
            egsValgt = EgenskapsVelger.SelectedItem.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.offsetTekst = new System.Windows.Forms.TextBox();
            this.offsetMerk = new System.Windows.Forms.Label();
            this.TerrHøydeKnapp = new System.Windows.Forms.Button();
            this.terrengMerk = new System.Windows.Forms.Label();
            this.plussMerk = new System.Windows.Forms.Label();
            this.faktorTekst = new System.Windows.Forms.TextBox();
            this.EgenskapsVelger = new System.Windows.Forms.ComboBox();
            this.egenskapMerk = new System.Windows.Forms.Label();
            this.gangeMerk = new System.Windows.Forms.Label();
            this.faktorMerk = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // offsetTekst
            // 
            this.offsetTekst.Location = new System.Drawing.Point(58, 25);
            this.offsetTekst.Margin = new System.Windows.Forms.Padding(1);
            this.offsetTekst.Name = "offsetTekst";
            this.offsetTekst.Size = new System.Drawing.Size(54, 20);
            this.offsetTekst.TabIndex = 0;
            // 
            // offsetMerk
            // 
            this.offsetMerk.AutoSize = true;
            this.offsetMerk.Location = new System.Drawing.Point(55, 9);
            this.offsetMerk.Name = "offsetMerk";
            this.offsetMerk.Size = new System.Drawing.Size(35, 13);
            this.offsetMerk.TabIndex = 1;
            this.offsetMerk.Text = "Offset";
            // 
            // TerrHøydeKnapp
            // 
            this.TerrHøydeKnapp.Location = new System.Drawing.Point(58, 50);
            this.TerrHøydeKnapp.Name = "TerrHøydeKnapp";
            this.TerrHøydeKnapp.Size = new System.Drawing.Size(259, 40);
            this.TerrHøydeKnapp.TabIndex = 2;
            this.TerrHøydeKnapp.Text = "Beregn ukjente høyder";
            this.TerrHøydeKnapp.UseVisualStyleBackColor = true;
            this.TerrHøydeKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HentUkjentKlikk);
            // 
            // terrengMerk
            // 
            this.terrengMerk.AutoSize = true;
            this.terrengMerk.Location = new System.Drawing.Point(3, 28);
            this.terrengMerk.Margin = new System.Windows.Forms.Padding(1);
            this.terrengMerk.Name = "terrengMerk";
            this.terrengMerk.Size = new System.Drawing.Size(53, 13);
            this.terrengMerk.TabIndex = 3;
            this.terrengMerk.Text = "Terreng +";
            // 
            // plussMerk
            // 
            this.plussMerk.AutoSize = true;
            this.plussMerk.Location = new System.Drawing.Point(114, 28);
            this.plussMerk.Margin = new System.Windows.Forms.Padding(1);
            this.plussMerk.Name = "plussMerk";
            this.plussMerk.Size = new System.Drawing.Size(19, 13);
            this.plussMerk.TabIndex = 4;
            this.plussMerk.Text = " + ";
            // 
            // faktorTekst
            // 
            this.faktorTekst.Location = new System.Drawing.Point(250, 25);
            this.faktorTekst.Margin = new System.Windows.Forms.Padding(1);
            this.faktorTekst.Name = "faktorTekst";
            this.faktorTekst.Size = new System.Drawing.Size(67, 20);
            this.faktorTekst.TabIndex = 5;
            // 
            // EgenskapsVelger
            // 
            this.EgenskapsVelger.FormattingEnabled = true;
            this.EgenskapsVelger.Location = new System.Drawing.Point(135, 25);
            this.EgenskapsVelger.Margin = new System.Windows.Forms.Padding(1);
            this.EgenskapsVelger.Name = "EgenskapsVelger";
            this.EgenskapsVelger.Size = new System.Drawing.Size(94, 21);
            this.EgenskapsVelger.TabIndex = 6;
            this.EgenskapsVelger.SelectedIndexChanged += new System.EventHandler(this.EgenskapValgt);
            // 
            // egenskapMerk
            // 
            this.egenskapMerk.AutoSize = true;
            this.egenskapMerk.Location = new System.Drawing.Point(132, 9);
            this.egenskapMerk.Name = "egenskapMerk";
            this.egenskapMerk.Size = new System.Drawing.Size(55, 13);
            this.egenskapMerk.TabIndex = 7;
            this.egenskapMerk.Text = "Egenskap";
            // 
            // gangeMerk
            // 
            this.gangeMerk.AutoSize = true;
            this.gangeMerk.Location = new System.Drawing.Point(231, 28);
            this.gangeMerk.Margin = new System.Windows.Forms.Padding(1);
            this.gangeMerk.Name = "gangeMerk";
            this.gangeMerk.Size = new System.Drawing.Size(17, 13);
            this.gangeMerk.TabIndex = 8;
            this.gangeMerk.Text = " * ";
            // 
            // faktorMerk
            // 
            this.faktorMerk.AutoSize = true;
            this.faktorMerk.Location = new System.Drawing.Point(247, 9);
            this.faktorMerk.Name = "faktorMerk";
            this.faktorMerk.Size = new System.Drawing.Size(37, 13);
            this.faktorMerk.TabIndex = 9;
            this.faktorMerk.Text = "Faktor";
            // 
            // HøydeFraTerreng
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 104);
            this.Controls.Add(this.faktorMerk);
            this.Controls.Add(this.gangeMerk);
            this.Controls.Add(this.egenskapMerk);
            this.Controls.Add(this.EgenskapsVelger);
            this.Controls.Add(this.faktorTekst);
            this.Controls.Add(this.plussMerk);
            this.Controls.Add(this.terrengMerk);
            this.Controls.Add(this.TerrHøydeKnapp);
            this.Controls.Add(this.offsetMerk);
            this.Controls.Add(this.offsetTekst);
            this.Name = "HøydeFraTerreng";
            this.Text = "Høyde Fra Terreng";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
