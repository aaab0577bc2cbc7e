/*
 * A Windows Forms dialog that builds a selection criterion as text. On construction it collects
 * the distinct property names from every geometry object in Database and lists them after
 * "_Geometri". Choosing a property inserts its name at the caret. It also refills the right list
 * with the distinct values that property has, or with a fixed list of geometry types for
 * "_Geometri". Operator buttons and value choices insert text the same way. The final button
 * stores the text in kriterier and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;



namespace SOSI_Redigering
{	
	public class UtvalgDialog : Form
	{
		/// <summary>
		/// Number of distinct strings held so far in testVerdier. Sjekk compares only the first t
		/// entries, so each scan resets it to 0 first.
		/// </summary>
		private int t;
		string[] testVerdier;
		private string[] verdier;
		/// <summary>
		/// Filled from the text box only by FinnUtvalgKlikk. If the dialog is closed another way,
		/// it keeps its previous value.
		/// </summary>
		public string kriterier;
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox KriterieLinje;
		private System.Windows.Forms.Button FinnUtvalgKnapp;
		private System.Windows.Forms.Button ErLikKnapp;
		private System.Windows.Forms.Button IkkeLikKnapp;
		private System.Windows.Forms.Button StørreKnapp;
		private System.Windows.Forms.Button MindreLikKnapp;
		private System.Windows.Forms.Button StørreLikKnapp;
		private System.Windows.Forms.Button MindreKnapp;
		private System.Windows.Forms.Button ModuloKnapp;
		private System.Windows.Forms.Label EgenskaperMerk;
		private System.Windows.Forms.Label VerdierMerk;
		private System.Windows.Forms.ListBox EgenskapsListe;
		private System.Windows.Forms.ListBox VerdiListe;
		private System.Windows.Forms.Button EllerKnapp;
		private System.Windows.Forms.Button OgKnapp;

		public UtvalgDialog()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because SettStartverdier adds items to
			// EgenskapsListe.
			SettStartverdier();
		}

		void ErLikKlikk(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SettInnTekst(" == ");
		}
		void IkkeLikKlikk(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SettInnTekst(" != ");
		}
		void StørreLikKlikk(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SettInnTekst(" >= ");
		}
		void MindreLikKlikk(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SettInnTekst(" <= ");
		}
		void StørreKlikk(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SettInnTekst(" > ");
		}
		void MindreKlikk(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SettInnTekst(" < ");
		}
		void ModuloKlikk(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SettInnTekst(" % ");
		}
		void FinnUtvalgKlikk(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The text is copied before closing so the caller can read kriterier afterwards.
			kriterier = KriterieLinje.Text;
			ActiveForm.Close();
		}
		private void FinnVerdier(string valgtEgs)
		{
			int i, i2, i3;		
			if (valgtEgs != "_Geometri") 
			{
				t = 0;
				testVerdier = new string[Database.objTeller];
				for (i=0; i<Database.objTeller; i++)
				{
					if (Database.GeomObj[i].Egs != null)
					{
						for (i2=0; i2<Database.GeomObj[i].Egs.GetLength(0); i2++)
						{
							// Column 0 of Egs holds the property name and column 1 its value. The
							// first match is stored directly, and later ones only if Sjekk finds
							// no earlier copy.
							if (Database.GeomObj[i].Egs[i2, 0] == valgtEgs)
							{
								if (t==0) 
								{
									testVerdier[t] = Database.GeomObj[i].Egs[i2, 1];
									t++;
								}
								else if (Sjekk(i, i2, 1))
								{
									testVerdier[t] = Database.GeomObj[i].Egs[i2, 1];
									t++;
								}
							}
						}
					}
				}
				// Trims the buffer to the t filled slots so the list gets no null entries.
				verdier = new string[t];
				for (i3=0; i3<t; i3++)
				{
					verdier[i3] = testVerdier[i3];
				}
			}
			else
			{
				verdier = new string[8]{"PUNKT", "LINJE", "FLATE", "KURVE", "TEKST", "BUEP", "OBJEKT", "SVERM"};
			}
			VerdiListe.Items.Clear();
			VerdiListe.Items.AddRange(verdier);
		}
		private void SettStartverdier()
		{
			int i, i2;
			t = 0;
			testVerdier = new string[Database.objTeller + 1000];
			for (i=0; i<Database.objTeller; i++)
			{
				// Checked once per object, before its rows are read, so scanning stops at the
				// first object reached with 1000 or more names.
				if (t >= 1000)
				{
					break;
				}
				if (Database.GeomObj[i].Egs != null)
				{
					for (i2=0; i2<Database.GeomObj[i].Egs.GetLength(0); i2++)
					{
						if (t==0) 
						{
							testVerdier[t] = Database.GeomObj[i].Egs[i2, 0];
							t++;
						}
						else if (Sjekk(i, i2, 0))
						{
							testVerdier[t] = Database.GeomObj[i].Egs[i2, 0];
							t++;
						}
					}
				}
			}
			// One extra slot puts "_Geometri" first and shifts the names by one. With t = 3,
			// verdier has 4 entries.
			verdier = new string[t + 1];
			verdier[0] = "_Geometri";
			for (i=1; i<t+1; i++)
			{
				verdier[i] = testVerdier[i-1];
			}
			EgenskapsListe.Items.AddRange(verdier);
		}
		/// <summary>
		/// Returns false as soon as Egs[i2, nr] of object i equals one of the first t collected
		/// strings, and true otherwise. The scan is linear, so collecting n distinct strings costs
		/// about n²/2 comparisons.
		/// </summary>
		private Boolean Sjekk(int i, int i2, int nr)
		{
			int i3;
			for (i3=0; i3<t; i3++)
			{
				if (Database.GeomObj[i].Egs[i2,nr] == testVerdier[i3])
				{
					return false;
				}
			}
			return true;
		}
		private void EgenskapValgt(object sender, EventArgs e)
		{
			string value = EgenskapsListe.GetItemText(EgenskapsListe.SelectedItem);
			SettInnTekst(value);
			FinnVerdier(value);
		}
		private void VerdiValgt(object sender, EventArgs e)
		{
			string value = VerdiListe.GetItemText(VerdiListe.SelectedItem);
			SettInnTekst(value);
		}
		private void SettInnTekst(string tekst)
		{
			// Inserts at the caret and moves the caret past the new text. For "abc" with the caret
			// at 2, inserting " == " gives "ab == c" with the caret at 6. Selected text is not
			// replaced.
			int cursorPos = KriterieLinje.SelectionStart;
			KriterieLinje.Text = KriterieLinje.Text.Insert(cursorPos, tekst);
			KriterieLinje.SelectionStart = cursorPos + tekst.Length;
			KriterieLinje.SelectionLength = 0;
		}
		void OgKlikk(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SettInnTekst(" && ");
		}
		void EllerKlikk(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SettInnTekst(" || ");
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// In OgKnapp's Text, "&amp;&amp;&amp;&amp;" displays as "&amp;&amp;" because a single
		/// &amp; marks a mnemonic.
		/// </summary>
		private void InitializeComponent()
		{
			this.KriterieLinje = new System.Windows.Forms.TextBox();
			this.FinnUtvalgKnapp = new System.Windows.Forms.Button();
			this.ErLikKnapp = new System.Windows.Forms.Button();
			this.IkkeLikKnapp = new System.Windows.Forms.Button();
			this.StørreKnapp = new System.Windows.Forms.Button();
			this.MindreLikKnapp = new System.Windows.Forms.Button();
			this.StørreLikKnapp = new System.Windows.Forms.Button();
			this.MindreKnapp = new System.Windows.Forms.Button();
			this.ModuloKnapp = new System.Windows.Forms.Button();
			this.EgenskaperMerk = new System.Windows.Forms.Label();
			this.VerdierMerk = new System.Windows.Forms.Label();
			this.EgenskapsListe = new System.Windows.Forms.ListBox();
			this.VerdiListe = new System.Windows.Forms.ListBox();
			this.EllerKnapp = new System.Windows.Forms.Button();
			this.OgKnapp = new System.Windows.Forms.Button();			
			this.SuspendLayout();
				// KriterieLinje
			this.KriterieLinje.Location = new System.Drawing.Point(12, 289);
			this.KriterieLinje.Name = "KriterieLinje";
			this.KriterieLinje.Size = new System.Drawing.Size(335, 20);
			this.KriterieLinje.TabIndex = 0;				
				// FinnUtvalgKnapp
			this.FinnUtvalgKnapp.ForeColor = System.Drawing.Color.Black;
			this.FinnUtvalgKnapp.Location = new System.Drawing.Point(12, 315);
			this.FinnUtvalgKnapp.Name = "FinnUtvalgKnapp";
			this.FinnUtvalgKnapp.Size = new System.Drawing.Size(335, 22);
			this.FinnUtvalgKnapp.TabIndex = 3;
			this.FinnUtvalgKnapp.Text = "Finn utvalg";
			this.FinnUtvalgKnapp.UseVisualStyleBackColor = true;
			this.FinnUtvalgKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FinnUtvalgKlikk);
			this.ErLikKnapp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ErLikKnapp.Location = new System.Drawing.Point(166, 44);
			this.ErLikKnapp.Margin = new System.Windows.Forms.Padding(1);
			this.ErLikKnapp.Name = "ErLikKnapp";
			this.ErLikKnapp.Size = new System.Drawing.Size(35, 25);
			this.ErLikKnapp.TabIndex = 4;
			this.ErLikKnapp.Text = "==";
			this.ErLikKnapp.UseVisualStyleBackColor = true;									
			this.ErLikKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ErLikKlikk);
			this.IkkeLikKnapp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.IkkeLikKnapp.Location = new System.Drawing.Point(166, 71);
			this.IkkeLikKnapp.Margin = new System.Windows.Forms.Padding(1);
			this.IkkeLikKnapp.Name = "IkkeLikKnapp";
			this.IkkeLikKnapp.Size = new System.Drawing.Size(35, 25);
			this.IkkeLikKnapp.TabIndex = 5;
			this.IkkeLikKnapp.Text = "!=";
			this.IkkeLikKnapp.UseVisualStyleBackColor = true;
			this.IkkeLikKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.IkkeLikKlikk);
			// StørreKnapp
			this.StørreKnapp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.StørreKnapp.Location = new System.Drawing.Point(166, 152);
			this.StørreKnapp.Margin = new System.Windows.Forms.Padding(1);
			this.StørreKnapp.Name = "StørreKnapp";
			this.StørreKnapp.Size = new System.Drawing.Size(35, 25);
			this.StørreKnapp.TabIndex = 6;
			this.StørreKnapp.Text = ">";
			this.StørreKnapp.UseVisualStyleBackColor = true;			
			this.StørreKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.StørreKlikk);
			// MindreLikKnapp
			this.MindreLikKnapp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MindreLikKnapp.Location = new System.Drawing.Point(166, 125);
			this.MindreLikKnapp.Margin = new System.Windows.Forms.Padding(1);
			this.MindreLikKnapp.Name = "MindreLikKnapp";
			this.MindreLikKnapp.Size = new System.Drawing.Size(35, 25);
			this.MindreLikKnapp.TabIndex = 7;
			this.MindreLikKnapp.Text = "<=";
			this.MindreLikKnapp.UseVisualStyleBackColor = true;
			this.MindreLikKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MindreLikKlikk);
			this.StørreLikKnapp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.StørreLikKnapp.Location = new System.Drawing.Point(166, 98);
			this.StørreLikKnapp.Margin = new System.Windows.Forms.Padding(1);
			this.StørreLikKnapp.Name = "StørreLikKnapp";
			this.StørreLikKnapp.Size = new System.Drawing.Size(35, 25);
			this.StørreLikKnapp.TabIndex = 8;
			this.StørreLikKnapp.Text = ">=";
			this.StørreLikKnapp.UseVisualStyleBackColor = true;
			this.StørreLikKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.StørreLikKlikk);
			// MindreKnapp
			this.MindreKnapp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MindreKnapp.Location = new System.Drawing.Point(166, 179);
			this.MindreKnapp.Margin = new System.Windows.Forms.Padding(1);
			this.MindreKnapp.Name = "MindreKnapp";
			this.MindreKnapp.Size = new System.Drawing.Size(35, 25);
			this.MindreKnapp.TabIndex = 9;
			this.MindreKnapp.Text = "<";
			this.MindreKnapp.UseVisualStyleBackColor = true;
			this.MindreKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MindreKlikk);
			this.ModuloKnapp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ModuloKnapp.Location = new System.Drawing.Point(166, 206);
			this.ModuloKnapp.Margin = new System.Windows.Forms.Padding(1);
			this.ModuloKnapp.Name = "ModuloKnapp";
			this.ModuloKnapp.Size = new System.Drawing.Size(35, 25);
			this.ModuloKnapp.TabIndex = 10;
			this.ModuloKnapp.Text = "%";
			this.ModuloKnapp.UseVisualStyleBackColor = true;
			this.ModuloKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ModuloKlikk);
			// EgenskaperMerk
			this.EgenskaperMerk.AutoSize = true;
			this.EgenskaperMerk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.EgenskaperMerk.Location = new System.Drawing.Point(12, 25);
			this.EgenskaperMerk.Name = "EgenskaperMerk";
			this.EgenskaperMerk.Size = new System.Drawing.Size(82, 16);
			this.EgenskaperMerk.TabIndex = 11;
			this.EgenskaperMerk.Text = "Egenskaper";
			// VerdierMerk
			this.VerdierMerk.AutoSize = true;
			this.VerdierMerk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.VerdierMerk.Location = new System.Drawing.Point(202, 25);
			this.VerdierMerk.Name = "VerdierMerk";
			this.VerdierMerk.Size = new System.Drawing.Size(52, 16);
			this.VerdierMerk.TabIndex = 12;
			this.VerdierMerk.Text = "Verdier";
			// EgenskapsListe
			this.EgenskapsListe.FormattingEnabled = true;
			this.EgenskapsListe.Location = new System.Drawing.Point(12, 45);
			this.EgenskapsListe.Name = "EgenskapsListe";
			this.EgenskapsListe.Size = new System.Drawing.Size(150, 238);
			this.EgenskapsListe.TabIndex = 13;			
			this.EgenskapsListe.SelectedIndexChanged += new System.EventHandler(this.EgenskapValgt);
			// VerdiListe
			this.VerdiListe.FormattingEnabled = true;
			this.VerdiListe.Location = new System.Drawing.Point(205, 44);
			this.VerdiListe.Name = "VerdiListe";
			this.VerdiListe.Size = new System.Drawing.Size(142, 238);
			this.VerdiListe.TabIndex = 14;
			this.VerdiListe.SelectedIndexChanged += new System.EventHandler(this.VerdiValgt);
			// EllerKnapp
			this.EllerKnapp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.EllerKnapp.Location = new System.Drawing.Point(166, 233);
			this.EllerKnapp.Margin = new System.Windows.Forms.Padding(1);
			this.EllerKnapp.Name = "EllerKnapp";
			this.EllerKnapp.Size = new System.Drawing.Size(35, 25);
			this.EllerKnapp.TabIndex = 15;
			this.EllerKnapp.Text = "||";
			this.EllerKnapp.UseVisualStyleBackColor = true;
			this.EllerKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.EllerKlikk);
			// OgKnapp
			this.OgKnapp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.OgKnapp.Location = new System.Drawing.Point(166, 260);
			this.OgKnapp.Margin = new System.Windows.Forms.Padding(1);
			this.OgKnapp.Name = "OgKnapp";
			this.OgKnapp.Size = new System.Drawing.Size(35, 25);
			this.OgKnapp.TabIndex = 16;
			this.OgKnapp.Text = "&&&&";
			this.OgKnapp.UseVisualStyleBackColor = true;
			this.OgKnapp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OgKlikk);
			// UtvalgDialog
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(359, 350);
			this.Controls.Add(this.OgKnapp);
			this.Controls.Add(this.EllerKnapp);
			this.Controls.Add(this.VerdiListe);
			this.Controls.Add(this.EgenskapsListe);
			this.Controls.Add(this.VerdierMerk);
			this.Controls.Add(this.EgenskaperMerk);
			this.Controls.Add(this.ModuloKnapp);
			this.Controls.Add(this.MindreKnapp);
			this.Controls.Add(this.StørreLikKnapp);
			this.Controls.Add(this.MindreLikKnapp);
			this.Controls.Add(this.StørreKnapp);
			this.Controls.Add(this.IkkeLikKnapp);
			this.Controls.Add(this.ErLikKnapp);
			this.Controls.Add(this.FinnUtvalgKnapp);
			this.Controls.Add(this.KriterieLinje);
			this.Name = "UtvalgDialog";
			this.Text = "UtvalgDialog";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
