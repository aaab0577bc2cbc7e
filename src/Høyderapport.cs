/*
 * Builds a CSV report that counts, for each value of a chosen property, how many objects have
 * complete or missing heights. When the form opens, the combo box lists "_Geometri" followed by
 * every distinct property name on all objects. On the button click, every object that has a
 * "HØYDESJEKK" property is grouped by its value of the chosen property. For each group the code
 * counts "Komplett" and "Mangler" checks, asks for a file name and writes one row per group. The
 * form then closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace SOSI_Redigering
{
    public class Høyderapport : Form
    {
        /// <summary>
        /// Count of distinct names in testVerdier, and the search bound used by Sjekk.
        /// </summary>
        private int t;
        private string[] testVerdier;
        /// <summary>
        /// Combo box items: index 0 is "_Geometri" and index k holds testVerdier[k-1].
        /// </summary>
        private string[] verdier;
        private string egsValgt;
        private System.ComponentModel.IContainer components = null;
        private ComboBox EgenskapsVelger;
        private Button RapportKnapp;

        public Høyderapport()
        {
            InitializeComponent();

            SettStartverdier();
        }

        /// <summary>
        /// The report is written before the form closes. SkrivRapport shows its own save dialog.
        /// </summary>
        private void RapportKlikk(object sender, MouseEventArgs e)
        {
            SkrivRapport(egsValgt);

            Close(); //ActiveForm er tom rett etter at lagringsdialogen er lukket
        }

        private void SettStartverdier()
        {
            // Starts as "Ukjent" so that a report can run before any choice is made. The lookup
            // then searches for a property with that literal name.
            egsValgt = "Ukjent";
            t = 0;
            testVerdier = new string[Database.objTeller + 1000]; //En teller på antallet egenskaper - den vil vokse såpass mye at den må settes høyt

            int i, j;
            for (i = 0; i < Database.objTeller; i++)
            {
                // The limit is tested only before each object, so one object can still push t past
                // 1000.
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

            // One extra slot puts "_Geometri" first, ahead of the collected names.
            verdier = new string[t+1];
            verdier[0] = "_Geometri";

            int k;
            for (k = 1; k < (t + 1) ; k++)
                verdier[k] = testVerdier[k-1];

            EgenskapsVelger.Items.AddRange(verdier);
        }

        /// <summary>
        /// Returns true when the name in column nr of property row i2 is not yet among the first t
        /// collected names.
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
            egsValgt = EgenskapsVelger.SelectedItem.ToString();
        }

        /// <summary>
        /// Returns the index of the first property row named egs on object obj. It returns -1 when
        /// there is no such row or the object has no properties.
        /// </summary>
        public int SjekkEgenskap(int obj, string egs)
        {
            int v = -1;
            //Sjekk om valgt egenskap finnes for objekt og hvor den finnes
            if (Database.GeomObj[obj].Egs != null)
            {
                for (int i = 0; i < Database.GeomObj[obj].Egs.GetLength(0); i++)
                {
                    if (Database.GeomObj[obj].Egs[i, 0] == egs)
                    {
                        v = i;
                        break;
                    }
                }
            }
            return v;
        }

        /// <summary>
        /// Counts groups in three parallel lists that share an index: EgsVerdier holds the group
        /// value, MedHøyde the "Komplett" count and IngenHøyde the "Mangler" count. A new group is
        /// added to all three lists at once, so they always have the same length.
        /// </summary>
        public void SkrivRapport(string valgtEgs)
        {
            int HøydeNr, EgsNr, PosEgs;
            List<string> EgsVerdier = new List<string>();
            List<int> IngenHøyde = new List<int>();
            List<int> MedHøyde = new List<int>();
            for (int i=0; i<Database.objTeller; i++)
            {
                HøydeNr = SjekkEgenskap(i, "HØYDESJEKK");
                // Objects without a HØYDESJEKK property are not counted at all.
                if (HøydeNr != -1)
                {
                    EgsNr = SjekkEgenskap(i, valgtEgs);
                    // Objects with an empty or missing value for the chosen property fall into the
                    // "Ukjent" group.
                    if (EgsNr != -1 && !string.IsNullOrEmpty(Database.GeomObj[i].Egs[EgsNr, 1]))
                    {
                        // A linear search, so grouping costs time in proportion to the number of
                        // groups for each object.
                        PosEgs = EgsVerdier.IndexOf(Database.GeomObj[i].Egs[EgsNr, 1]);
                        if (PosEgs == -1)
                        {
                            EgsVerdier.Add(Database.GeomObj[i].Egs[EgsNr, 1]);
                            if (!string.IsNullOrEmpty(Database.GeomObj[i].Egs[HøydeNr, 1]) && Database.GeomObj[i].Egs[HøydeNr, 1] == "Mangler")
                            {
                                IngenHøyde.Add(1);
                                MedHøyde.Add(0);
                            }
                            else if (!string.IsNullOrEmpty(Database.GeomObj[i].Egs[HøydeNr, 1]) && Database.GeomObj[i].Egs[HøydeNr, 1] == "Komplett")
                            {
                                IngenHøyde.Add(0);
                                MedHøyde.Add(1);
                            }
                            else //verdien får sin rad også når høydesjekken verken er Mangler eller Komplett
                            {
                                IngenHøyde.Add(0);
                                MedHøyde.Add(0);
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(Database.GeomObj[i].Egs[HøydeNr, 1]) && Database.GeomObj[i].Egs[HøydeNr, 1] == "Mangler")
                                IngenHøyde[PosEgs]++;
                            else if (!string.IsNullOrEmpty(Database.GeomObj[i].Egs[HøydeNr, 1]) && Database.GeomObj[i].Egs[HøydeNr, 1] == "Komplett")
                                MedHøyde[PosEgs]++;
                        }
                    }
                    else
                    {
                        // This group shares its row with objects whose property value is itself
                        // "Ukjent", because both are looked up by the same string.
                        PosEgs = EgsVerdier.IndexOf("Ukjent");
                        if (PosEgs == -1)
                        {
                            EgsVerdier.Add("Ukjent");
                            if (!string.IsNullOrEmpty(Database.GeomObj[i].Egs[HøydeNr, 1]) && Database.GeomObj[i].Egs[HøydeNr, 1] == "Mangler")
                            {
                                IngenHøyde.Add(1);
                                MedHøyde.Add(0);
                            }
                            else if (!string.IsNullOrEmpty(Database.GeomObj[i].Egs[HøydeNr, 1]) && Database.GeomObj[i].Egs[HøydeNr, 1] == "Komplett")
                            {
                                IngenHøyde.Add(0);
                                MedHøyde.Add(1);
                            }
                            else //verdien får sin rad også når høydesjekken verken er Mangler eller Komplett
                            {
                                IngenHøyde.Add(0);
                                MedHøyde.Add(0);
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(Database.GeomObj[i].Egs[HøydeNr, 1]) && Database.GeomObj[i].Egs[HøydeNr, 1] == "Mangler")
                                IngenHøyde[PosEgs]++;
                            else if (!string.IsNullOrEmpty(Database.GeomObj[i].Egs[HøydeNr, 1]) && Database.GeomObj[i].Egs[HøydeNr, 1] == "Komplett")
                                MedHøyde[PosEgs]++;
                        }
                    }
                }
            }

            try
            {
                SaveFileDialog rapport = new SaveFileDialog();
                rapport.Filter = "CSV|*.csv";
                // If the dialog is cancelled, the counts are discarded and no file is written.
                if (rapport.ShowDialog() == DialogResult.OK)
                {
                    Stream filstrøm;
                    if ((filstrøm = rapport.OpenFile()) != null)
                    {
                        // The output uses the character set named in Database.tegnsett.
                        using (StreamWriter fil = new StreamWriter(filstrøm, Encoding.GetEncoding(Database.tegnsett)))
                        {
                            // Header and rows are separated by semicolons. Example: two objects
                            // with value "X", one "Komplett" and one "Mangler", plus one
                            // "Komplett" object lacking the property, give the rows "X;1;1" and
                            // "Ukjent;1;0".
                            fil.WriteLine(valgtEgs + ";Har høyde;Mangler høyde");
                            for(int i=0; i<EgsVerdier.Count; i++)
                            {
                                fil.WriteLine(EgsVerdier[i] + ";" + MedHøyde[i] + ";" + IngenHøyde[i]);
                            }
                            fil.Flush();
                            fil.Close();
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // A failure while opening or writing the file is shown to the user instead of
                // being thrown on.
                MessageBox.Show(e.Message);
            }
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
            this.EgenskapsVelger = new System.Windows.Forms.ComboBox();
            this.RapportKnapp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // EgenskapsVelger
            // 
            this.EgenskapsVelger.FormattingEnabled = true;
            this.EgenskapsVelger.Location = new System.Drawing.Point(13, 13);
            this.EgenskapsVelger.Name = "EgenskapsVelger";
            this.EgenskapsVelger.Size = new System.Drawing.Size(205, 21);
            this.EgenskapsVelger.TabIndex = 0;
            this.EgenskapsVelger.SelectedIndexChanged += new System.EventHandler(this.EgenskapValgt);
            // 
            // RapportKnapp
            // 
            this.RapportKnapp.Location = new System.Drawing.Point(13, 41);
            this.RapportKnapp.Name = "RapportKnapp";
            this.RapportKnapp.Size = new System.Drawing.Size(205, 42);
            this.RapportKnapp.TabIndex = 1;
            this.RapportKnapp.Text = "Skriv rapport";
            this.RapportKnapp.UseVisualStyleBackColor = true;
            this.RapportKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RapportKlikk);
            // 
            // Høyderapport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(230, 95);
            this.Controls.Add(this.RapportKnapp);
            this.Controls.Add(this.EgenskapsVelger);
            this.Name = "Høyderapport";
            this.Text = "Høyderapport";
            this.ResumeLayout(false);

        }
    }
}
