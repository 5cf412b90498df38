/*
 * Shows a fixed German usage guide in a window: InitializeComponent, run once by the constructor,
 * fills the form with one read-only, multiline, vertically scrolling text box holding the guide,
 * loads the window icon from the form's resources and keeps the window off the taskbar.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GeneticTraveller
{
	/// <summary>
	/// Summary description for HilfeForm.
	/// </summary>
	public class HilfeForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public HilfeForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HilfeForm));
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.Color.White;
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox1.Location = new System.Drawing.Point(0, 0);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox1.Size = new System.Drawing.Size(464, 365);
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "GeneticTraveller implementiert einen genetischen Algorithmus " + 
				"zur Lösung des Travelling Salesman Problems (TSP).\r\n\r\nkurze Anleitung:\r\n" + 
				"\r\nlinker Bereich:\r\n\r\nIm linken, weißen Bereich können Reisezie" + 
				"le (durch Klicken) erstellt werden.\r\nDer Algorithmus soll eine mög" + 
				"lichst kurze Route finden, die alle Ziele erreicht und\r\nbeim selben" + 
				" Ziel endet, an dem sie beginnt.\r\n\r\nDie Reiseziele können (mit de" + 
				"r Maus) verschoben werden, und (durch Rechtsklick & Menüauswahl) wi" + 
				"eder gelöscht werden.\r\nZwischen je zwei Reisezielen können Linien" + 
				" und ihre Distanz angezeigt werden (durch Rechtsklick auf die freie" + 
				" Fläche & M" + 
				"enüauswahl)." + 
				"\r\n\r\nWährend der Algorithmus aktiv ist wird in jedem Schritt das bes" + 
				"te Zwischenergebnis durch eine rote Linie visualisiert.\r\n\r\nrechter" + 
				" Bereich:\r\n\r\nRechts oben: Statistik über die aktuelle Konfiguration." + 
				"\r\n\r\nRechts, in der Mitte, können die Einstellungen für den genetische" + 
				"n Algorithmus vorgenommen werden.\r\nGröße der Population (Anzahl der Ch" + 
				"romosomen), Anzahl der Durchgänge, Mutationsrate,...\r\nElitegröße bezei" + 
				"chnet die Anzahl der besten Chromosomen der Vorgänger-Generation, die aut" + 
				"omatisch in die nachfolgende Generation aufgenommen werden.\r\nElitekinder" + 
				" bezeichnet die Anzahl der Chromosomen, die durch CrossOver aus Elite-Mitg" + 
				"liedern erzeugt werden.\r\nKinder pro Paar legt die Anzahl der Chromosomen " + 
				"fest, die durch Crossover aus einem selektierten Elternpaar hervorgehen so" + 
				"ll.\r\nlokale Mutationsrate: legt die Wahrscheinlichkeit einer alternativen" + 
				" Art der Mutation fest, die jeweils die Reihenfolge zwei aufeinanderfolgen" + 
				"der Ziele vertauscht.\r\nTurnier: hier kann man die Art des Turnieres bestim" + 
				"men, die verwendet wird, falls eine Turnier-Selektion gewählt wird: Nehme d" + 
				"ie (erste Zahl) besten von (zweite Zahl) zufällig ausgewählten Chromosomen " + 
				"zur Fortpflanzung.\r\n\r\nlineare Selektion: nimm die bessere Hälfte der urspr" + 
				"ünglichen Population für die Fortpflanzung.\r\nRoulette Selektion: die Wahrsch" + 
				"einlichkeit für ein Individuum zur Fortpflanzung ist proportional zu seiner Fit" + 
				"ness.\r\nTurnier Selektion: Teile die Bevölkerung zufällig in Grüppchen und ziehe" + 
				" die fitteren Gruppenmitglieder zur Fortpflanzung heran.\r\n\r\nCrossOver-Distanz" + 
				"-Heuristik: verbinde eher näher gelegene Ziele beim Crossover.\r\nMutation-Distanz" + 
				"-Heuristik: verbinde eher näher gelegene Ziele bei der Mutation.\r\n\r\nRechts unte" + 
				"n:\r\n\r\nHier kann man Ziele benennen und die Distanz zwischen je zwei Z" + 
				"ielen manuell festlegen.";
			// 
			// HilfeForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(464, 365);
			this.Controls.Add(this.textBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "HilfeForm";
			this.ShowInTaskbar = false;
			this.Text = "kurze Anleitung:";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
