/*
 * Lets the user place destinations by left-clicking the drawing surface, drag them, rename them
 * and override distances between pairs, then runs a genetic algorithm over round trips through
 * them. Each new destination gets one connection to every existing destination, with a distance in
 * pixels that is recomputed whenever one of its ends is dragged. The start handler turns the
 * connections into a symmetric distance matrix indexed by Ziel.Index. Each generation then takes a
 * linear elite, breeds elite and parent children, and mutates only the new chromosomes. The best
 * path is drawn in red, and any edit to the destinations clears it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GeneticTraveller
{
	/// <summary>
	/// Hauptfenster: links die Zeichenfläche mit den Reisezielen,
	/// rechts Statistik, Einstellungen des genetischen Algorithmus und das Bearbeiten der Ziele.
	/// </summary>
	public class GTForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Reiseziel auf der Zeichenfläche.
		/// </summary>
		public class Ziel
		{
			/// <summary>
			/// Platz in der Liste der Ziele (immer 0..n-1), zugleich Index in Distanzmatrix und Chromosom.
			/// </summary>
			public int Index;
			public string Name;
			public Point Position;

			/// <summary>
			/// Die Auswahllisten zeigen den Namen des Ziels.
			/// </summary>
			public override string ToString()
			{
				return Name;
			}
		}

		/// <summary>
		/// Verbindung zwischen zwei Zielen; genau eine je Paar.
		/// </summary>
		public class Verbindung
		{
			/// <summary>
			/// Ziel1 is always the destination that existed first and Ziel2 the one added later,
			/// because the connection is created when Ziel2 is placed.
			/// </summary>
			public Ziel Ziel1;
			public Ziel Ziel2;
			/// <summary>
			/// Holds either the pixel distance from berechneDistanz or a value typed into
			/// distanzTextBox; dragging either end overwrites a typed value with the pixel distance
			/// again.
			/// </summary>
			public double Distanz;
		}

		/// <summary>
		/// Radius der Kreise, die die Ziele darstellen.
		/// </summary>
		private const int radius = 6;
		/// <summary>
		/// Connections are added per new destination and removed with their destinations, so there
		/// are n*(n-1)/2 of them: 4 destinations give 0+1+2+3 = 6.
		/// </summary>
		private ArrayList ziele = new ArrayList();
		private ArrayList verbindungen = new ArrayList();
		/// <summary>
		/// Bester Pfad des letzten Laufs (rot); null, sobald die Ziele geändert werden.
		/// </summary>
		private Verbindung[] besteVerbindungen;
		/// <summary>
		/// Non-null only between a left press and the release, which is how MouseMove knows a drag
		/// is in progress.
		/// </summary>
		private Ziel gezogenesZiel;
		/// <summary>
		/// Set on every right press, and null on free surface; the delete item reads it because
		/// that menu only opens over a destination.
		/// </summary>
		private Ziel gewähltesZiel;
		/// <summary>
		/// Only ever increases, so default names are not reused after a deletion: with 1, 2, 3
		/// placed and 2 deleted, the next one is named 4.
		/// </summary>
		private int zielNummer = 0;
		/// <summary>
		/// Text of the last generation; it stays visible after later edits until the next run.
		/// </summary>
		private string laufStatistik = "";

		private System.Windows.Forms.Panel zeichenFläche;
		private System.Windows.Forms.Panel rechterBereich;
		private System.Windows.Forms.GroupBox statistikGruppe;
		private System.Windows.Forms.Label statistikLabel;
		private System.Windows.Forms.GroupBox einstellungsGruppe;
		private System.Windows.Forms.Label populationsGrößeLabel;
		private System.Windows.Forms.NumericUpDown populationsGröße;
		private System.Windows.Forms.Label durchgängeLabel;
		private System.Windows.Forms.NumericUpDown anzahlDurchgänge;
		private System.Windows.Forms.Label mutationsRateLabel;
		private System.Windows.Forms.NumericUpDown mutationsRate;
		private System.Windows.Forms.Label eliteGrößeLabel;
		private System.Windows.Forms.NumericUpDown eliteGröße;
		private System.Windows.Forms.Label eliteKinderLabel;
		private System.Windows.Forms.NumericUpDown eliteKinder;
		private System.Windows.Forms.Label kinderProPaarLabel;
		private System.Windows.Forms.NumericUpDown kinderProPaar;
		private System.Windows.Forms.Label lokaleMutationsRateLabel;
		private System.Windows.Forms.NumericUpDown lokaleMutationsRate;
		private System.Windows.Forms.Label turnierLabel;
		private System.Windows.Forms.NumericUpDown turnierSieger;
		private System.Windows.Forms.Label turnierVonLabel;
		private System.Windows.Forms.NumericUpDown turnierGröße;
		private System.Windows.Forms.RadioButton linearSelektion;
		private System.Windows.Forms.RadioButton rouletteSelektion;
		private System.Windows.Forms.RadioButton turnierSelektion;
		private System.Windows.Forms.CheckBox crossOverHeuristik;
		private System.Windows.Forms.CheckBox mutationsHeuristik;
		private System.Windows.Forms.Button startButton;
		private System.Windows.Forms.GroupBox bearbeitenGruppe;
		private System.Windows.Forms.ComboBox zielAuswahl;
		private System.Windows.Forms.TextBox namensTextBox;
		private System.Windows.Forms.Button benennenButton;
		private System.Windows.Forms.ComboBox ziel1Auswahl;
		private System.Windows.Forms.ComboBox ziel2Auswahl;
		private System.Windows.Forms.TextBox distanzTextBox;
		private System.Windows.Forms.Button distanzButton;
		private System.Windows.Forms.Button hilfeButton;
		private System.Windows.Forms.ContextMenu zielMenü;
		private System.Windows.Forms.MenuItem zielLöschenItem;
		private System.Windows.Forms.ContextMenu flächenMenü;
		private System.Windows.Forms.MenuItem verbindungenItem;

		public GTForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Fills the label with zero counts before the window is first shown.
			zeigeStatistik();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.zeichenFläche = new System.Windows.Forms.Panel();
			this.rechterBereich = new System.Windows.Forms.Panel();
			this.statistikGruppe = new System.Windows.Forms.GroupBox();
			this.statistikLabel = new System.Windows.Forms.Label();
			this.einstellungsGruppe = new System.Windows.Forms.GroupBox();
			this.populationsGrößeLabel = new System.Windows.Forms.Label();
			this.populationsGröße = new System.Windows.Forms.NumericUpDown();
			this.durchgängeLabel = new System.Windows.Forms.Label();
			this.anzahlDurchgänge = new System.Windows.Forms.NumericUpDown();
			this.mutationsRateLabel = new System.Windows.Forms.Label();
			this.mutationsRate = new System.Windows.Forms.NumericUpDown();
			this.eliteGrößeLabel = new System.Windows.Forms.Label();
			this.eliteGröße = new System.Windows.Forms.NumericUpDown();
			this.eliteKinderLabel = new System.Windows.Forms.Label();
			this.eliteKinder = new System.Windows.Forms.NumericUpDown();
			this.kinderProPaarLabel = new System.Windows.Forms.Label();
			this.kinderProPaar = new System.Windows.Forms.NumericUpDown();
			this.lokaleMutationsRateLabel = new System.Windows.Forms.Label();
			this.lokaleMutationsRate = new System.Windows.Forms.NumericUpDown();
			this.turnierLabel = new System.Windows.Forms.Label();
			this.turnierSieger = new System.Windows.Forms.NumericUpDown();
			this.turnierVonLabel = new System.Windows.Forms.Label();
			this.turnierGröße = new System.Windows.Forms.NumericUpDown();
			this.linearSelektion = new System.Windows.Forms.RadioButton();
			this.rouletteSelektion = new System.Windows.Forms.RadioButton();
			this.turnierSelektion = new System.Windows.Forms.RadioButton();
			this.crossOverHeuristik = new System.Windows.Forms.CheckBox();
			this.mutationsHeuristik = new System.Windows.Forms.CheckBox();
			this.startButton = new System.Windows.Forms.Button();
			this.bearbeitenGruppe = new System.Windows.Forms.GroupBox();
			this.zielAuswahl = new System.Windows.Forms.ComboBox();
			this.namensTextBox = new System.Windows.Forms.TextBox();
			this.benennenButton = new System.Windows.Forms.Button();
			this.ziel1Auswahl = new System.Windows.Forms.ComboBox();
			this.ziel2Auswahl = new System.Windows.Forms.ComboBox();
			this.distanzTextBox = new System.Windows.Forms.TextBox();
			this.distanzButton = new System.Windows.Forms.Button();
			this.hilfeButton = new System.Windows.Forms.Button();
			this.zielMenü = new System.Windows.Forms.ContextMenu();
			this.zielLöschenItem = new System.Windows.Forms.MenuItem();
			this.flächenMenü = new System.Windows.Forms.ContextMenu();
			this.verbindungenItem = new System.Windows.Forms.MenuItem();
			this.rechterBereich.SuspendLayout();
			this.statistikGruppe.SuspendLayout();
			this.einstellungsGruppe.SuspendLayout();
			this.bearbeitenGruppe.SuspendLayout();
			this.SuspendLayout();
			// 
			// zeichenFläche
			// 
			this.zeichenFläche.BackColor = System.Drawing.Color.White;
			this.zeichenFläche.Dock = System.Windows.Forms.DockStyle.Fill;
			this.zeichenFläche.Location = new System.Drawing.Point(0, 0);
			this.zeichenFläche.Name = "zeichenFläche";
			this.zeichenFläche.Size = new System.Drawing.Size(620, 636);
			this.zeichenFläche.TabIndex = 0;
			this.zeichenFläche.Paint += new System.Windows.Forms.PaintEventHandler(this.zeichenFläche_Paint);
			this.zeichenFläche.MouseDown += new System.Windows.Forms.MouseEventHandler(this.zeichenFläche_MouseDown);
			this.zeichenFläche.MouseMove += new System.Windows.Forms.MouseEventHandler(this.zeichenFläche_MouseMove);
			this.zeichenFläche.MouseUp += new System.Windows.Forms.MouseEventHandler(this.zeichenFläche_MouseUp);
			// 
			// rechterBereich
			// 
			this.rechterBereich.Controls.Add(this.statistikGruppe);
			this.rechterBereich.Controls.Add(this.einstellungsGruppe);
			this.rechterBereich.Controls.Add(this.bearbeitenGruppe);
			this.rechterBereich.Controls.Add(this.hilfeButton);
			this.rechterBereich.Dock = System.Windows.Forms.DockStyle.Right;
			this.rechterBereich.Location = new System.Drawing.Point(620, 0);
			this.rechterBereich.Name = "rechterBereich";
			this.rechterBereich.Size = new System.Drawing.Size(300, 636);
			this.rechterBereich.TabIndex = 1;
			// 
			// statistikGruppe
			// 
			this.statistikGruppe.Controls.Add(this.statistikLabel);
			this.statistikGruppe.Location = new System.Drawing.Point(8, 8);
			this.statistikGruppe.Name = "statistikGruppe";
			this.statistikGruppe.Size = new System.Drawing.Size(284, 128);
			this.statistikGruppe.TabIndex = 0;
			this.statistikGruppe.Text = "Statistik";
			// 
			// statistikLabel
			// 
			this.statistikLabel.Location = new System.Drawing.Point(8, 18);
			this.statistikLabel.Name = "statistikLabel";
			this.statistikLabel.Size = new System.Drawing.Size(268, 102);
			this.statistikLabel.TabIndex = 0;
			// 
			// einstellungsGruppe
			// 
			this.einstellungsGruppe.Controls.Add(this.populationsGrößeLabel);
			this.einstellungsGruppe.Controls.Add(this.populationsGröße);
			this.einstellungsGruppe.Controls.Add(this.durchgängeLabel);
			this.einstellungsGruppe.Controls.Add(this.anzahlDurchgänge);
			this.einstellungsGruppe.Controls.Add(this.mutationsRateLabel);
			this.einstellungsGruppe.Controls.Add(this.mutationsRate);
			this.einstellungsGruppe.Controls.Add(this.eliteGrößeLabel);
			this.einstellungsGruppe.Controls.Add(this.eliteGröße);
			this.einstellungsGruppe.Controls.Add(this.eliteKinderLabel);
			this.einstellungsGruppe.Controls.Add(this.eliteKinder);
			this.einstellungsGruppe.Controls.Add(this.kinderProPaarLabel);
			this.einstellungsGruppe.Controls.Add(this.kinderProPaar);
			this.einstellungsGruppe.Controls.Add(this.lokaleMutationsRateLabel);
			this.einstellungsGruppe.Controls.Add(this.lokaleMutationsRate);
			this.einstellungsGruppe.Controls.Add(this.turnierLabel);
			this.einstellungsGruppe.Controls.Add(this.turnierSieger);
			this.einstellungsGruppe.Controls.Add(this.turnierVonLabel);
			this.einstellungsGruppe.Controls.Add(this.turnierGröße);
			this.einstellungsGruppe.Controls.Add(this.linearSelektion);
			this.einstellungsGruppe.Controls.Add(this.rouletteSelektion);
			this.einstellungsGruppe.Controls.Add(this.turnierSelektion);
			this.einstellungsGruppe.Controls.Add(this.crossOverHeuristik);
			this.einstellungsGruppe.Controls.Add(this.mutationsHeuristik);
			this.einstellungsGruppe.Controls.Add(this.startButton);
			this.einstellungsGruppe.Location = new System.Drawing.Point(8, 142);
			this.einstellungsGruppe.Name = "einstellungsGruppe";
			this.einstellungsGruppe.Size = new System.Drawing.Size(284, 322);
			this.einstellungsGruppe.TabIndex = 1;
			this.einstellungsGruppe.Text = "Einstellungen";
			// 
			// populationsGrößeLabel
			// 
			this.populationsGrößeLabel.Location = new System.Drawing.Point(8, 22);
			this.populationsGrößeLabel.Name = "populationsGrößeLabel";
			this.populationsGrößeLabel.Size = new System.Drawing.Size(170, 20);
			this.populationsGrößeLabel.TabIndex = 1;
			this.populationsGrößeLabel.Text = "Populationsgröße:";
			// 
			// durchgängeLabel
			// 
			this.durchgängeLabel.Location = new System.Drawing.Point(8, 46);
			this.durchgängeLabel.Name = "durchgängeLabel";
			this.durchgängeLabel.Size = new System.Drawing.Size(170, 20);
			this.durchgängeLabel.TabIndex = 3;
			this.durchgängeLabel.Text = "Anzahl der Durchgänge:";
			// 
			// mutationsRateLabel
			// 
			this.mutationsRateLabel.Location = new System.Drawing.Point(8, 70);
			this.mutationsRateLabel.Name = "mutationsRateLabel";
			this.mutationsRateLabel.Size = new System.Drawing.Size(170, 20);
			this.mutationsRateLabel.TabIndex = 5;
			this.mutationsRateLabel.Text = "Mutationsrate:";
			// 
			// eliteGrößeLabel
			// 
			this.eliteGrößeLabel.Location = new System.Drawing.Point(8, 94);
			this.eliteGrößeLabel.Name = "eliteGrößeLabel";
			this.eliteGrößeLabel.Size = new System.Drawing.Size(170, 20);
			this.eliteGrößeLabel.TabIndex = 7;
			this.eliteGrößeLabel.Text = "Elitegröße:";
			// 
			// eliteKinderLabel
			// 
			this.eliteKinderLabel.Location = new System.Drawing.Point(8, 118);
			this.eliteKinderLabel.Name = "eliteKinderLabel";
			this.eliteKinderLabel.Size = new System.Drawing.Size(170, 20);
			this.eliteKinderLabel.TabIndex = 9;
			this.eliteKinderLabel.Text = "Elitekinder:";
			// 
			// kinderProPaarLabel
			// 
			this.kinderProPaarLabel.Location = new System.Drawing.Point(8, 142);
			this.kinderProPaarLabel.Name = "kinderProPaarLabel";
			this.kinderProPaarLabel.Size = new System.Drawing.Size(170, 20);
			this.kinderProPaarLabel.TabIndex = 11;
			this.kinderProPaarLabel.Text = "Kinder pro Paar:";
			// 
			// lokaleMutationsRateLabel
			// 
			this.lokaleMutationsRateLabel.Location = new System.Drawing.Point(8, 166);
			this.lokaleMutationsRateLabel.Name = "lokaleMutationsRateLabel";
			this.lokaleMutationsRateLabel.Size = new System.Drawing.Size(170, 20);
			this.lokaleMutationsRateLabel.TabIndex = 13;
			this.lokaleMutationsRateLabel.Text = "lokale Mutationsrate:";
			// 
			// turnierLabel
			// 
			this.turnierLabel.Location = new System.Drawing.Point(8, 190);
			this.turnierLabel.Name = "turnierLabel";
			this.turnierLabel.Size = new System.Drawing.Size(100, 20);
			this.turnierLabel.TabIndex = 15;
			this.turnierLabel.Text = "Turnier:";
			// 
			// turnierVonLabel
			// 
			this.turnierVonLabel.Location = new System.Drawing.Point(178, 190);
			this.turnierVonLabel.Name = "turnierVonLabel";
			this.turnierVonLabel.Size = new System.Drawing.Size(34, 20);
			this.turnierVonLabel.TabIndex = 17;
			this.turnierVonLabel.Text = "von";
			// 
			// populationsGröße
			// 
			this.populationsGröße.Location = new System.Drawing.Point(184, 20);
			this.populationsGröße.Maximum = new System.Decimal(new int[] {1000, 0, 0, 0});
			this.populationsGröße.Minimum = new System.Decimal(new int[] {2, 0, 0, 0});
			this.populationsGröße.Name = "populationsGröße";
			this.populationsGröße.Size = new System.Drawing.Size(90, 20);
			this.populationsGröße.TabIndex = 2;
			this.populationsGröße.Value = new System.Decimal(new int[] {100, 0, 0, 0});
			// 
			// anzahlDurchgänge
			// 
			this.anzahlDurchgänge.Location = new System.Drawing.Point(184, 44);
			this.anzahlDurchgänge.Maximum = new System.Decimal(new int[] {10000, 0, 0, 0});
			this.anzahlDurchgänge.Minimum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.anzahlDurchgänge.Name = "anzahlDurchgänge";
			this.anzahlDurchgänge.Size = new System.Drawing.Size(90, 20);
			this.anzahlDurchgänge.TabIndex = 4;
			this.anzahlDurchgänge.Value = new System.Decimal(new int[] {100, 0, 0, 0});
			// 
			// mutationsRate
			// 
			this.mutationsRate.DecimalPlaces = 3;
			this.mutationsRate.Increment = new System.Decimal(new int[] {1, 0, 0, 196608});
			this.mutationsRate.Location = new System.Drawing.Point(184, 68);
			this.mutationsRate.Maximum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.mutationsRate.Name = "mutationsRate";
			this.mutationsRate.Size = new System.Drawing.Size(90, 20);
			this.mutationsRate.TabIndex = 6;
			this.mutationsRate.Value = new System.Decimal(new int[] {1, 0, 0, 131072});
			// 
			// eliteGröße
			// 
			this.eliteGröße.Location = new System.Drawing.Point(184, 92);
			this.eliteGröße.Maximum = new System.Decimal(new int[] {1000, 0, 0, 0});
			this.eliteGröße.Name = "eliteGröße";
			this.eliteGröße.Size = new System.Drawing.Size(90, 20);
			this.eliteGröße.TabIndex = 8;
			this.eliteGröße.Value = new System.Decimal(new int[] {5, 0, 0, 0});
			// 
			// eliteKinder
			// 
			this.eliteKinder.Location = new System.Drawing.Point(184, 116);
			this.eliteKinder.Maximum = new System.Decimal(new int[] {1000, 0, 0, 0});
			this.eliteKinder.Name = "eliteKinder";
			this.eliteKinder.Size = new System.Drawing.Size(90, 20);
			this.eliteKinder.TabIndex = 10;
			this.eliteKinder.Value = new System.Decimal(new int[] {10, 0, 0, 0});
			// 
			// kinderProPaar
			// 
			this.kinderProPaar.Location = new System.Drawing.Point(184, 140);
			this.kinderProPaar.Maximum = new System.Decimal(new int[] {20, 0, 0, 0});
			this.kinderProPaar.Minimum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.kinderProPaar.Name = "kinderProPaar";
			this.kinderProPaar.Size = new System.Drawing.Size(90, 20);
			this.kinderProPaar.TabIndex = 12;
			this.kinderProPaar.Value = new System.Decimal(new int[] {2, 0, 0, 0});
			// 
			// lokaleMutationsRate
			// 
			this.lokaleMutationsRate.DecimalPlaces = 3;
			this.lokaleMutationsRate.Increment = new System.Decimal(new int[] {1, 0, 0, 196608});
			this.lokaleMutationsRate.Location = new System.Drawing.Point(184, 164);
			this.lokaleMutationsRate.Maximum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.lokaleMutationsRate.Name = "lokaleMutationsRate";
			this.lokaleMutationsRate.Size = new System.Drawing.Size(90, 20);
			this.lokaleMutationsRate.TabIndex = 14;
			this.lokaleMutationsRate.Value = new System.Decimal(new int[] {1, 0, 0, 131072});
			// 
			// turnierSieger
			// 
			this.turnierSieger.Location = new System.Drawing.Point(112, 188);
			this.turnierSieger.Maximum = new System.Decimal(new int[] {100, 0, 0, 0});
			this.turnierSieger.Minimum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.turnierSieger.Name = "turnierSieger";
			this.turnierSieger.Size = new System.Drawing.Size(60, 20);
			this.turnierSieger.TabIndex = 16;
			this.turnierSieger.Value = new System.Decimal(new int[] {2, 0, 0, 0});
			// 
			// turnierGröße
			// 
			this.turnierGröße.Location = new System.Drawing.Point(214, 188);
			this.turnierGröße.Maximum = new System.Decimal(new int[] {100, 0, 0, 0});
			this.turnierGröße.Minimum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.turnierGröße.Name = "turnierGröße";
			this.turnierGröße.Size = new System.Drawing.Size(60, 20);
			this.turnierGröße.TabIndex = 18;
			this.turnierGröße.Value = new System.Decimal(new int[] {5, 0, 0, 0});
			// 
			// linearSelektion
			// 
			this.linearSelektion.Checked = true;
			this.linearSelektion.Location = new System.Drawing.Point(8, 214);
			this.linearSelektion.Name = "linearSelektion";
			this.linearSelektion.Size = new System.Drawing.Size(70, 20);
			this.linearSelektion.TabIndex = 19;
			this.linearSelektion.Text = "linear";
			// 
			// rouletteSelektion
			// 
			this.rouletteSelektion.Location = new System.Drawing.Point(84, 214);
			this.rouletteSelektion.Name = "rouletteSelektion";
			this.rouletteSelektion.Size = new System.Drawing.Size(80, 20);
			this.rouletteSelektion.TabIndex = 20;
			this.rouletteSelektion.Text = "Roulette";
			// 
			// turnierSelektion
			// 
			this.turnierSelektion.Location = new System.Drawing.Point(170, 214);
			this.turnierSelektion.Name = "turnierSelektion";
			this.turnierSelektion.Size = new System.Drawing.Size(80, 20);
			this.turnierSelektion.TabIndex = 21;
			this.turnierSelektion.Text = "Turnier";
			// 
			// crossOverHeuristik
			// 
			this.crossOverHeuristik.Checked = true;
			this.crossOverHeuristik.Location = new System.Drawing.Point(8, 238);
			this.crossOverHeuristik.Name = "crossOverHeuristik";
			this.crossOverHeuristik.Size = new System.Drawing.Size(268, 20);
			this.crossOverHeuristik.TabIndex = 22;
			this.crossOverHeuristik.Text = "CrossOver-Distanz-Heuristik";
			// 
			// mutationsHeuristik
			// 
			this.mutationsHeuristik.Location = new System.Drawing.Point(8, 260);
			this.mutationsHeuristik.Name = "mutationsHeuristik";
			this.mutationsHeuristik.Size = new System.Drawing.Size(268, 20);
			this.mutationsHeuristik.TabIndex = 23;
			this.mutationsHeuristik.Text = "Mutation-Distanz-Heuristik";
			// 
			// startButton
			// 
			this.startButton.Location = new System.Drawing.Point(8, 286);
			this.startButton.Name = "startButton";
			this.startButton.Size = new System.Drawing.Size(268, 26);
			this.startButton.TabIndex = 24;
			this.startButton.Text = "Start";
			this.startButton.Click += new System.EventHandler(this.startButton_Click);
			// 
			// bearbeitenGruppe
			// 
			this.bearbeitenGruppe.Controls.Add(this.zielAuswahl);
			this.bearbeitenGruppe.Controls.Add(this.namensTextBox);
			this.bearbeitenGruppe.Controls.Add(this.benennenButton);
			this.bearbeitenGruppe.Controls.Add(this.ziel1Auswahl);
			this.bearbeitenGruppe.Controls.Add(this.ziel2Auswahl);
			this.bearbeitenGruppe.Controls.Add(this.distanzTextBox);
			this.bearbeitenGruppe.Controls.Add(this.distanzButton);
			this.bearbeitenGruppe.Location = new System.Drawing.Point(8, 470);
			this.bearbeitenGruppe.Name = "bearbeitenGruppe";
			this.bearbeitenGruppe.Size = new System.Drawing.Size(284, 124);
			this.bearbeitenGruppe.TabIndex = 2;
			this.bearbeitenGruppe.Text = "Ziele benennen und Distanzen festlegen";
			// 
			// zielAuswahl
			// 
			this.zielAuswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.zielAuswahl.Location = new System.Drawing.Point(8, 20);
			this.zielAuswahl.Name = "zielAuswahl";
			this.zielAuswahl.Size = new System.Drawing.Size(90, 21);
			this.zielAuswahl.TabIndex = 0;
			// 
			// namensTextBox
			// 
			this.namensTextBox.Location = new System.Drawing.Point(104, 20);
			this.namensTextBox.Name = "namensTextBox";
			this.namensTextBox.Size = new System.Drawing.Size(80, 20);
			this.namensTextBox.TabIndex = 1;
			this.namensTextBox.Text = "";
			// 
			// benennenButton
			// 
			this.benennenButton.Location = new System.Drawing.Point(190, 18);
			this.benennenButton.Name = "benennenButton";
			this.benennenButton.Size = new System.Drawing.Size(86, 24);
			this.benennenButton.TabIndex = 2;
			this.benennenButton.Text = "Benennen";
			this.benennenButton.Click += new System.EventHandler(this.benennenButton_Click);
			// 
			// ziel1Auswahl
			// 
			this.ziel1Auswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ziel1Auswahl.Location = new System.Drawing.Point(8, 54);
			this.ziel1Auswahl.Name = "ziel1Auswahl";
			this.ziel1Auswahl.Size = new System.Drawing.Size(130, 21);
			this.ziel1Auswahl.TabIndex = 3;
			// 
			// ziel2Auswahl
			// 
			this.ziel2Auswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ziel2Auswahl.Location = new System.Drawing.Point(146, 54);
			this.ziel2Auswahl.Name = "ziel2Auswahl";
			this.ziel2Auswahl.Size = new System.Drawing.Size(130, 21);
			this.ziel2Auswahl.TabIndex = 4;
			// 
			// distanzTextBox
			// 
			this.distanzTextBox.Location = new System.Drawing.Point(8, 88);
			this.distanzTextBox.Name = "distanzTextBox";
			this.distanzTextBox.Size = new System.Drawing.Size(176, 20);
			this.distanzTextBox.TabIndex = 5;
			this.distanzTextBox.Text = "";
			// 
			// distanzButton
			// 
			this.distanzButton.Location = new System.Drawing.Point(190, 86);
			this.distanzButton.Name = "distanzButton";
			this.distanzButton.Size = new System.Drawing.Size(86, 24);
			this.distanzButton.TabIndex = 6;
			this.distanzButton.Text = "Distanz setzen";
			this.distanzButton.Click += new System.EventHandler(this.distanzButton_Click);
			// 
			// hilfeButton
			// 
			this.hilfeButton.Location = new System.Drawing.Point(8, 600);
			this.hilfeButton.Name = "hilfeButton";
			this.hilfeButton.Size = new System.Drawing.Size(284, 26);
			this.hilfeButton.TabIndex = 3;
			this.hilfeButton.Text = "Hilfe";
			this.hilfeButton.Click += new System.EventHandler(this.hilfeButton_Click);
			// 
			// zielMenü
			// 
			this.zielMenü.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.zielLöschenItem});
			// 
			// zielLöschenItem
			// 
			this.zielLöschenItem.Index = 0;
			this.zielLöschenItem.Text = "Ziel löschen";
			this.zielLöschenItem.Click += new System.EventHandler(this.zielLöschenItem_Click);
			// 
			// flächenMenü
			// 
			this.flächenMenü.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.verbindungenItem});
			// 
			// verbindungenItem
			// 
			this.verbindungenItem.Index = 0;
			this.verbindungenItem.Text = "Verbindungen anzeigen";
			this.verbindungenItem.Click += new System.EventHandler(this.verbindungenItem_Click);
			// 
			// GTForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(920, 636);
			this.Controls.Add(this.zeichenFläche);
			this.Controls.Add(this.rechterBereich);
			this.Name = "GTForm";
			this.Text = "GeneticTraveller";
			this.rechterBereich.ResumeLayout(false);
			this.statistikGruppe.ResumeLayout(false);
			this.einstellungsGruppe.ResumeLayout(false);
			this.bearbeitenGruppe.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new GTForm());
		}

		/// <summary>
		/// Ziel, dessen Kreis an der Stelle p liegt, sonst null.
		/// </summary>
		private Ziel findeZiel(Point p)
		{
			// The hit test is a square of side 2*radius rather than the drawn circle, and where
			// circles overlap the earliest-placed destination wins.
			foreach(Ziel ziel in ziele)
			{
				if(Math.Abs(ziel.Position.X - p.X) <= radius && Math.Abs(ziel.Position.Y - p.Y) <= radius)
				{
					return ziel;
				}
			}
			return null;
		}

		/// <summary>
		/// Distanz der Verbindung aus der Lage ihrer Ziele (Luftlinie in Pixeln).
		/// </summary>
		private static void berechneDistanz(Verbindung verbindung)
		{
			int dx = verbindung.Ziel1.Position.X - verbindung.Ziel2.Position.X;
			int dy = verbindung.Ziel1.Position.Y - verbindung.Ziel2.Position.Y;
			// Worked example: dx = 3 and dy = 4 give sqrt(9 + 16) = 5 pixels.
			verbindung.Distanz = Math.Sqrt(dx * dx + dy * dy);
		}

		/// <summary>
		/// Nach jeder Änderung der Ziele: Auswahllisten, Statistik und Zeichenfläche auf den neuen Stand bringen.
		/// </summary>
		private void aktualisiereZiele()
		{
			foreach(ComboBox auswahl in new ComboBox[] {zielAuswahl, ziel1Auswahl, ziel2Auswahl})
			{
				// The selection is saved first because Items.Clear drops it; it is restored only
				// if that destination still exists, otherwise the list shows none.
				object gewählt = auswahl.SelectedItem;
				auswahl.Items.Clear();
				auswahl.Items.AddRange(ziele.ToArray());
				if(ziele.Contains(gewählt))
				{
					auswahl.SelectedItem = gewählt;
				}
			}
			zeigeStatistik();
			zeichenFläche.Invalidate();
		}

		private void zeigeStatistik()
		{
			statistikLabel.Text = "Ziele: " + ziele.Count + "\r\nVerbindungen: " + verbindungen.Count + "\r\n" + laufStatistik;
		}

		private void zeichenFläche_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Ziel ziel = findeZiel(new Point(e.X, e.Y));
			if(e.Button == MouseButtons.Right)
			{
				//Das Menü öffnet sich beim Loslassen: auf einem Ziel das Ziel-Menü, sonst das der freien Fläche.
				gewähltesZiel = ziel;
				zeichenFläche.ContextMenu = (ziel != null) ? zielMenü : flächenMenü;
			}
			else if(e.Button == MouseButtons.Left)
			{
				//Klick auf die freie Fläche: neues Ziel mit je einer Verbindung zu jedem bestehenden Ziel.
				if(ziel == null)
				{
					ziel = new Ziel();
					// Taking Count before Add keeps the indices 0..n-1 without gaps.
					ziel.Index = ziele.Count;
					ziel.Name = (++zielNummer).ToString();
					ziel.Position = new Point(e.X, e.Y);
					// The loop runs before Add, so the new destination never gets a connection to
					// itself.
					foreach(Ziel anderes in ziele)
					{
						Verbindung verbindung = new Verbindung();
						verbindung.Ziel1 = anderes;
						verbindung.Ziel2 = ziel;
						berechneDistanz(verbindung);
						verbindungen.Add(verbindung);
					}
					ziele.Add(ziel);
					besteVerbindungen = null;
					aktualisiereZiele();
				}
				// A press on an existing destination starts a drag of it without adding anything;
				// a new destination can be dragged straight away.
				gezogenesZiel = ziel;
			}
		}

		private void zeichenFläche_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//Das gezogene Ziel folgt der Maus, seine Distanzen folgen seiner Lage.
			if(gezogenesZiel != null && gezogenesZiel.Position != new Point(e.X, e.Y))
			{
				gezogenesZiel.Position = new Point(e.X, e.Y);
				foreach(Verbindung verbindung in verbindungen)
				{
					if(verbindung.Ziel1 == gezogenesZiel || verbindung.Ziel2 == gezogenesZiel)
					{
						berechneDistanz(verbindung);
					}
				}
				besteVerbindungen = null;
				zeichenFläche.Invalidate();
			}
		}

		private void zeichenFläche_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			gezogenesZiel = null;
		}

		private void zielLöschenItem_Click(object sender, System.EventArgs e)
		{
			ziele.Remove(gewähltesZiel);
			// Going backwards keeps RemoveAt from shifting an unvisited entry into the current
			// slot.
			for(int i = verbindungen.Count - 1; i >= 0; i--)
			{
				Verbindung verbindung = (Verbindung)verbindungen[i];
				if(verbindung.Ziel1 == gewähltesZiel || verbindung.Ziel2 == gewähltesZiel)
				{
					verbindungen.RemoveAt(i);
				}
			}
			//Die übrigen Ziele rücken nach, damit Index wieder 0..n-1 ist.
			for(int i = 0; i < ziele.Count; i++)
			{
				((Ziel)ziele[i]).Index = i;
			}
			besteVerbindungen = null;
			aktualisiereZiele();
		}

		private void verbindungenItem_Click(object sender, System.EventArgs e)
		{
			// The menu item's check mark is the only record of whether connections are shown;
			// Paint reads it.
			verbindungenItem.Checked = !verbindungenItem.Checked;
			zeichenFläche.Invalidate();
		}

		private void zeichenFläche_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// Drawing order is gray connections, then the red path, then the circles on top, so
			// the circles cover line ends.
			if(verbindungenItem.Checked)
			{
				foreach(Verbindung verbindung in verbindungen)
				{
					Point p1 = verbindung.Ziel1.Position;
					Point p2 = verbindung.Ziel2.Position;
					g.DrawLine(Pens.LightGray, p1, p2);
					// The label sits at the midpoint with at most one decimal: 12.34 shows as
					// 12.3.
					g.DrawString(verbindung.Distanz.ToString("0.#"), Font, Brushes.Gray, (p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
				}
			}
			if(besteVerbindungen != null)
			{
				using(Pen rot = new Pen(Color.Red, 2))
				{
					foreach(Verbindung verbindung in besteVerbindungen)
					{
						g.DrawLine(rot, verbindung.Ziel1.Position, verbindung.Ziel2.Position);
					}
				}
			}
			foreach(Ziel ziel in ziele)
			{
				// FillEllipse takes the top-left corner, so subtracting radius centers the circle
				// on Position.
				g.FillEllipse(Brushes.Blue, ziel.Position.X - radius, ziel.Position.Y - radius, 2 * radius, 2 * radius);
				g.DrawString(ziel.Name, Font, Brushes.Black, ziel.Position.X + radius, ziel.Position.Y - radius);
			}
		}

		/// <summary>
		/// Startet den genetischen Algorithmus mit den Einstellungen und zeigt jeden Durchgang an.
		/// </summary>
		private void startButton_Click(object sender, System.EventArgs e)
		{
			int anzahl = (int)populationsGröße.Value;
			int elite = (int)eliteGröße.Value;
			int kinderDerElite = (int)eliteKinder.Value;
			int proPaar = (int)kinderProPaar.Value;
			//Was der Algorithmus voraussetzt, wird vor dem Start geprüft.
			string fehler = null;
			// The checks run in order and only the first failing one is reported.
			if(ziele.Count < 3)
			{
				fehler = "Ein Rundweg braucht mindestens 3 Ziele.";
			}
			else if(elite + kinderDerElite > anzahl)
			{
				fehler = "Elitegröße und Elitekinder zusammen dürfen die Populationsgröße nicht übersteigen.";
			}
			else if(elite == 0 && kinderDerElite > 0)
			{
				fehler = "Elitekinder brauchen eine Elitegröße von mindestens 1.";
			}
			else if(turnierSelektion.Checked && turnierSieger.Value > turnierGröße.Value)
			{
				fehler = "Beim Turnier darf die erste Zahl nicht größer als die zweite sein.";
			}
			if(fehler != null)
			{
				MessageBox.Show(fehler, "GeneticTraveller");
				return;
			}
			//Distanzmatrix nach dem Index der Ziele, symmetrisch, Diagonale 0.
			int n = ziele.Count;
			// The diagonal stays at the array default of 0 because there are no self-connections.
			double[,] distanzMatrix = new double[n, n];
			foreach(Verbindung verbindung in verbindungen)
			{
				distanzMatrix[verbindung.Ziel1.Index, verbindung.Ziel2.Index] = verbindung.Distanz;
				distanzMatrix[verbindung.Ziel2.Index, verbindung.Ziel1.Index] = verbindung.Distanz;
			}
			Population pop = new Population(anzahl, n, distanzMatrix);
			// The loop runs on the UI thread, so the window takes no further input until the last
			// generation is done.
			for(int durchgang = 1; durchgang <= anzahlDurchgänge.Value; durchgang++)
			{
				Population elitePop = pop.selektiereLinear(elite);
				Population neu = elitePop.crossover(kinderDerElite, proPaar, crossOverHeuristik.Checked);
				Population eltern;
				if(linearSelektion.Checked)
				{
					// Integer division: a population of 101 selects 50 parents.
					eltern = pop.selektiereLinear(anzahl / 2);
				}
				else if(rouletteSelektion.Checked)
				{
					eltern = pop.selektiereRoulette(anzahl / 2);
				}
				else
				{
					eltern = pop.selektiereTurnier(anzahl / 2, (int)turnierGröße.Value, (int)turnierSieger.Value);
				}
				// With the example above, 5 elite + 10 elite children + 85 = 100, so the
				// population size stays constant.
				neu = neu + eltern.crossover(anzahl - elite - kinderDerElite, proPaar, crossOverHeuristik.Checked);
				//Nur die neuen Chromosomen mutieren: die Elite teilt ihre Objekte mit der neuen Generation.
				neu.mutiere((double)mutationsRate.Value, mutationsHeuristik.Checked);
				neu.mutiereLokal((double)lokaleMutationsRate.Value);
				// The elite joins the new generation unmutated, so the best route found so far is
				// carried over.
				pop = elitePop + neu;
				besteVerbindungen = pop.BesteVerbindungen(verbindungen);
				laufStatistik = "Durchgang: " + durchgang
					+ "\r\nminimale Strecke: " + pop.MinimaleStrecke(verbindungen).ToString("0.##")
					+ "\r\nmittlere Strecke: " + pop.MittlereStrecke(verbindungen).ToString("0.##")
					+ "\r\nmaximale Fitness: " + pop.MaximaleFitness.ToString("G4")
					+ "\r\nmittlere Fitness: " + pop.MittlereFitness.ToString("G4");
				zeigeStatistik();
				// Refresh paints immediately, which shows every generation even though no messages
				// are processed during the loop.
				Refresh();
			}
		}

		private void benennenButton_Click(object sender, System.EventArgs e)
		{
			Ziel ziel = (Ziel)zielAuswahl.SelectedItem;
			// Trimming makes a name of only spaces count as empty.
			string name = namensTextBox.Text.Trim();
			if(ziel == null || name.Length == 0)
			{
				MessageBox.Show("Bitte ein Ziel wählen und einen Namen eingeben.", "GeneticTraveller");
				return;
			}
			ziel.Name = name;
			// ToString returns Name, so the lists must be rebuilt to show the new name.
			aktualisiereZiele();
		}

		private void distanzButton_Click(object sender, System.EventArgs e)
		{
			Ziel ziel1 = (Ziel)ziel1Auswahl.SelectedItem;
			Ziel ziel2 = (Ziel)ziel2Auswahl.SelectedItem;
			double distanz;
			if(ziel1 == null || ziel2 == null || ziel1 == ziel2)
			{
				MessageBox.Show("Bitte zwei verschiedene Ziele wählen.", "GeneticTraveller");
			}
			else if(!double.TryParse(distanzTextBox.Text, out distanz) || !(distanz > 0) || double.IsInfinity(distanz))
			{
				MessageBox.Show("Die Distanz muss eine Zahl größer als 0 sein.", "GeneticTraveller");
			}
			else
			{
				foreach(Verbindung verbindung in verbindungen)
				{
					// Both orders are checked because the user may pick the later-placed
					// destination in either list.
					if((verbindung.Ziel1 == ziel1 && verbindung.Ziel2 == ziel2) || (verbindung.Ziel1 == ziel2 && verbindung.Ziel2 == ziel1))
					{
						verbindung.Distanz = distanz;
					}
				}
				// The redraw shows the new value only while connection labels are switched on.
				zeichenFläche.Invalidate();
			}
		}

		private void hilfeButton_Click(object sender, System.EventArgs e)
		{
			// Each click opens another independent, non-modal help window.
			new HilfeForm().Show();
		}
	}
}
