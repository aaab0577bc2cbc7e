/*
 * Recolours map objects: the user picks one of ten named colours, and OK writes the matching Color
 * into Farge of every object below Database.objTeller, or only of the indexes given to the
 * constructor, then sets DialogResult.OK. The database is changed directly, so Cancel leaves all
 * colours as they were.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SOSI_Redigering
{
    /// <summary>
    /// Dialog for valg av farge på alle objekter i databasen, eller på objektene i et utvalg.
    /// </summary>
    public class FargeVelger : Form
    {
        private int[] valgteObjekter;   //objektene i utvalget, null betyr alle objekter
        /// <summary>
        /// Parallel to farger: a name's list index is also the index of its Color, so both arrays
        /// must keep the same order and length.
        /// </summary>
        private readonly string[] fargeNavn = { "Svart", "Rød", "Grønn", "Blå", "Gul", "Oransje", "Lilla", "Brun", "Grå", "Hvit" };
        private readonly Color[] farger = { Color.Black, Color.Red, Color.Green, Color.Blue, Color.Yellow, Color.Orange, Color.Purple, Color.Brown, Color.Gray, Color.White };
        private System.ComponentModel.IContainer components = null;
        private ListBox FargeListe;
        private Button OKKnapp;
        private Button AvbrytKnapp;

        public FargeVelger()
        {
            InitializeComponent();

            FargeListe.Items.AddRange(fargeNavn);
            // Preselecting the first entry gives OKKlikk a valid index even if the user picks
            // nothing, so black is the default.
            FargeListe.SelectedIndex = 0;
        }

        public FargeVelger(int[] obj) : this()
        {
            valgteObjekter = obj;
        }

        private void OKKlikk(object sender, MouseEventArgs e)
        {
            Color farge = farger[FargeListe.SelectedIndex];
            if (valgteObjekter == null) //farge på alle objekter
            {
                for (int i = 0; i < Database.objTeller; i++)
                {
                    Database.GeomObj[i].Farge = farge;
                }
            }
            else //farge på objektene i utvalget
            {
                // Entries are indexes into GeomObj from 0, so {0, 4} recolours the first and fifth
                // object.
                foreach (int obj in valgteObjekter)
                {
                    Database.GeomObj[obj].Farge = farge;
                }
            }
            DialogResult = DialogResult.OK;
        }

        private void AvbrytKlikk(object sender, MouseEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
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
            this.FargeListe = new System.Windows.Forms.ListBox();
            this.OKKnapp = new System.Windows.Forms.Button();
            this.AvbrytKnapp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // FargeListe
            // 
            this.FargeListe.FormattingEnabled = true;
            this.FargeListe.Location = new System.Drawing.Point(13, 13);
            this.FargeListe.Name = "FargeListe";
            this.FargeListe.Size = new System.Drawing.Size(205, 147);
            this.FargeListe.TabIndex = 0;
            // 
            // OKKnapp
            // 
            this.OKKnapp.Location = new System.Drawing.Point(13, 168);
            this.OKKnapp.Name = "OKKnapp";
            this.OKKnapp.Size = new System.Drawing.Size(100, 30);
            this.OKKnapp.TabIndex = 1;
            this.OKKnapp.Text = "OK";
            this.OKKnapp.UseVisualStyleBackColor = true;
            this.OKKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OKKlikk);
            // 
            // AvbrytKnapp
            // 
            this.AvbrytKnapp.Location = new System.Drawing.Point(118, 168);
            this.AvbrytKnapp.Name = "AvbrytKnapp";
            this.AvbrytKnapp.Size = new System.Drawing.Size(100, 30);
            this.AvbrytKnapp.TabIndex = 2;
            this.AvbrytKnapp.Text = "Avbryt";
            this.AvbrytKnapp.UseVisualStyleBackColor = true;
            this.AvbrytKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AvbrytKlikk);
            // 
            // FargeVelger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(230, 210);
            this.Controls.Add(this.AvbrytKnapp);
            this.Controls.Add(this.OKKnapp);
            this.Controls.Add(this.FargeListe);
            this.Name = "FargeVelger";
            this.Text = "Farge";
            this.ResumeLayout(false);

        }
    }
}
