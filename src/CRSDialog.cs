/*
 * Lets the user pick a coordinate system by name. The list comes from the first column of
 * KoordinatTransformasjoner.CRSListe with the project's current system preselected, and OK stores
 * the chosen name in valgtCRS and sets DialogResult.OK, which closes a modally shown form.
 */
using System.Windows.Forms;

namespace SOSI_Redigering
{
    /// <summary>
    /// Dialog for valg av koordinatsystem blant navnene i KoordinatTransformasjoner.CRSListe.
    /// </summary>
    public class CRSDialog : Form
    {
        /// <summary>
        /// Only OKKlikk sets this, so it stays null after Cancel.
        /// </summary>
        public string valgtCRS;     //navnet på valgt koordinatsystem, f.eks. "UTM33"
        private System.ComponentModel.IContainer components = null;
        private ListBox CRSListe;
        private Button OKKnapp;
        private Button AvbrytKnapp;

        public CRSDialog()
        {
            InitializeComponent();

            KoordinatTransformasjoner trans = new KoordinatTransformasjoner();
            for (int i = 0; i < trans.CRSListe.GetLength(0); i++)
            {
                CRSListe.Items.Add(trans.CRSListe[i, 0]);
            }
            // Database.koordSys holds a SOSI code, so NrTilNavn turns it into the list name before
            // it is selected.
            CRSListe.SelectedItem = trans.NrTilNavn(Database.koordSys); //prosjektets system er valgt fra start
        }

        private void OKKlikk(object sender, MouseEventArgs e)
        {
            // With nothing selected, OK does nothing and the dialog stays open.
            if (CRSListe.SelectedItem == null)
            {
                return;
            }
            valgtCRS = CRSListe.SelectedItem.ToString();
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
            this.CRSListe = new System.Windows.Forms.ListBox();
            this.OKKnapp = new System.Windows.Forms.Button();
            this.AvbrytKnapp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CRSListe
            // 
            this.CRSListe.FormattingEnabled = true;
            this.CRSListe.Location = new System.Drawing.Point(13, 13);
            this.CRSListe.Name = "CRSListe";
            this.CRSListe.Size = new System.Drawing.Size(205, 199);
            this.CRSListe.TabIndex = 0;
            // 
            // OKKnapp
            // 
            this.OKKnapp.Location = new System.Drawing.Point(13, 220);
            this.OKKnapp.Name = "OKKnapp";
            this.OKKnapp.Size = new System.Drawing.Size(100, 30);
            this.OKKnapp.TabIndex = 1;
            this.OKKnapp.Text = "OK";
            this.OKKnapp.UseVisualStyleBackColor = true;
            this.OKKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OKKlikk);
            // 
            // AvbrytKnapp
            // 
            this.AvbrytKnapp.Location = new System.Drawing.Point(118, 220);
            this.AvbrytKnapp.Name = "AvbrytKnapp";
            this.AvbrytKnapp.Size = new System.Drawing.Size(100, 30);
            this.AvbrytKnapp.TabIndex = 2;
            this.AvbrytKnapp.Text = "Avbryt";
            this.AvbrytKnapp.UseVisualStyleBackColor = true;
            this.AvbrytKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AvbrytKlikk);
            // 
            // CRSDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(230, 262);
            this.Controls.Add(this.AvbrytKnapp);
            this.Controls.Add(this.OKKnapp);
            this.Controls.Add(this.CRSListe);
            this.Name = "CRSDialog";
            this.Text = "Koordinatsystem";
            this.ResumeLayout(false);

        }
    }
}
