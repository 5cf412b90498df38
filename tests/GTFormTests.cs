/*
 * Drives the main window the way a user would and checks its private lists of targets, connections
 * and the best path afterwards. Mouse events reach the drawing surface through its protected
 * OnMouse methods, called by reflection, so no real input is needed. Buttons and menu items are
 * clicked directly, and a timer closes any modal form that a click opens, which shows whether an
 * input was rejected. Each test gets a new, shown form, which is disposed afterwards.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace GeneticTraveller.Tests
{
	/// <summary>
	/// Bedient das Hauptfenster wie ein Benutzer: Mausereignisse auf der Zeichenfläche,
	/// Klicks auf Knöpfe und Menüeinträge.
	/// </summary>
	[TestFixture]
	public class GTFormTests
	{
		private GTForm form;
		private Control fläche;

		[SetUp]
		public void Öffnen()
		{
			form = new GTForm();
			// Show creates the window handles, so drawing to a bitmap and finding controls work on
			// a live form.
			form.Show();
			fläche = Steuerelement("zeichenFläche");
		}

		[TearDown]
		public void Schließen()
		{
			form.Dispose();
		}

		private Control Steuerelement(string name)
		{
			// Searches nested controls too; a missing name ends in an IndexOutOfRangeException.
			return form.Controls.Find(name, true)[0];
		}

		private object Feld(string name)
		{
			return typeof(GTForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private ArrayList Ziele
		{
			get { return (ArrayList)Feld("ziele"); }
		}

		private ArrayList Verbindungen
		{
			get { return (ArrayList)Feld("verbindungen"); }
		}

		private void Maus(string ereignis, MouseButtons taste, int x, int y)
		{
			// Calls the protected handler directly, with a click count of 1 and no wheel delta, so
			// the form's own mouse logic runs without any real window message.
			typeof(Control).GetMethod("OnMouse" + ereignis, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(fläche, new object[] {new MouseEventArgs(taste, 1, x, y, 0)});
		}

		private void Klick(int x, int y)
		{
			Maus("Down", MouseButtons.Left, x, y);
			Maus("Up", MouseButtons.Left, x, y);
		}

		/// <summary>
		/// Rechtsklick an (x, y) und Klick auf den ersten Eintrag des Menüs, das sich öffnet.
		/// </summary>
		private void Menü(int x, int y)
		{
			Maus("Down", MouseButtons.Right, x, y);
			Maus("Up", MouseButtons.Right, x, y);
			// The menu is never shown on screen. The test reads the surface's ContextMenu after
			// the right-button events and clicks its first item, so it acts on whatever menu the
			// form attached at that point.
			fläche.ContextMenu.MenuItems[0].PerformClick();
		}

		private void Drücke(string knopf)
		{
			((Button)Steuerelement(knopf)).PerformClick();
		}

		/// <summary>
		/// Drückt den Knopf und schließt die Meldung, die er zeigt; true, falls eine kam.
		/// </summary>
		private bool MeldungBei(string knopf)
		{
			bool gesehen = false;
			// A Windows Forms timer ticks only while the UI thread pumps messages. Because Drücke
			// runs synchronously, a tick can only happen inside a nested message loop that the
			// button's handler starts, such as a modal dialog.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach(Form offen in Application.OpenForms)
				{
					// Closes the first modal form it finds, which ends the nested loop and lets
					// the button press return.
					if(offen.Modal)
					{
						gesehen = true;
						offen.Close();
						break;
					}
				}
			};
			timer.Start();
			try
			{
				Drücke(knopf);
			}
			finally
			{
				// Stopped before returning, so the timer cannot close dialogs opened later in the
				// test.
				timer.Stop();
			}
			return gesehen;
		}

		private void Setze(string name, decimal wert)
		{
			((NumericUpDown)Steuerelement(name)).Value = wert;
		}

		private string Statistik
		{
			get { return Steuerelement("statistikLabel").Text; }
		}

		/// <summary>
		/// Prüft, dass der rote Pfad ein geschlossener Rundweg durch alle Ziele ist; gibt seine Länge zurück.
		/// </summary>
		private double PrüfeRundweg()
		{
			// Each target of a closed tour needs exactly one path edge, so the edge count must
			// match the target count.
			GTForm.Verbindung[] pfad = (GTForm.Verbindung[])Feld("besteVerbindungen");
			Assert.AreEqual(Ziele.Count, pfad.Length);
			CollectionAssert.AllItemsAreNotNull(pfad);
			ArrayList besucht = new ArrayList();
			GTForm.Ziel aktuell = (GTForm.Ziel)Ziele[0];
			GTForm.Verbindung letzte = null;
			double länge = 0.0;
			do
			{
				foreach(GTForm.Verbindung verbindung in pfad)
				{
					// Takes the first edge touching the current target other than the one just
					// walked, so the walk keeps moving forward around the cycle.
					if(verbindung != letzte && (verbindung.Ziel1 == aktuell || verbindung.Ziel2 == aktuell))
					{
						letzte = verbindung;
						break;
					}
				}
				länge += letzte.Distanz;
				aktuell = (letzte.Ziel1 == aktuell) ? letzte.Ziel2 : letzte.Ziel1;
				besucht.Add(aktuell);
			}
			while(aktuell != Ziele[0] && besucht.Count <= Ziele.Count);
			Assert.AreEqual(Ziele.Count, besucht.Count);
			CollectionAssert.AllItemsAreUnique(besucht);
			return länge;
		}

		private static double Abstand(Point a, Point b)
		{
			return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
		}

		[Test]
		public void KlicksErstellenZieleMitJeEinerVerbindungProPaar()
		{
			Klick(50, 50);
			Klick(250, 50);
			Klick(250, 200);
			Assert.AreEqual(3, Ziele.Count);
			for(int i = 0; i < 3; i++)
			{
				GTForm.Ziel ziel = (GTForm.Ziel)Ziele[i];
				Assert.AreEqual(i, ziel.Index);
				Assert.AreEqual((i + 1).ToString(), ziel.Name);
			}
			Assert.AreEqual(3, Verbindungen.Count);
			ArrayList paare = new ArrayList();
			foreach(GTForm.Verbindung verbindung in Verbindungen)
			{
				// Encodes each unordered pair as smaller index * 10 + larger, so (0,1), (0,2) and
				// (1,2) become 1, 2 and 12, and a duplicate or missing pair shows up.
				paare.Add(Math.Min(verbindung.Ziel1.Index, verbindung.Ziel2.Index) * 10 + Math.Max(verbindung.Ziel1.Index, verbindung.Ziel2.Index));
				Assert.AreEqual(Abstand(verbindung.Ziel1.Position, verbindung.Ziel2.Position), verbindung.Distanz, 1e-9);
			}
			CollectionAssert.AreEquivalent(new int[] {1, 2, 12}, paare);
			StringAssert.Contains("Ziele: 3\r\nVerbindungen: 3", Steuerelement("statistikLabel").Text);
		}

		[Test]
		public void GezogenesZielFolgtDerMausMitSeinenDistanzen()
		{
			Klick(50, 50);
			Klick(250, 50);
			// Pressing at (251, 51) lands one pixel off the second target, so the target is
			// grabbed within a tolerance rather than only at its exact point.
			Maus("Down", MouseButtons.Left, 251, 51);
			Maus("Move", MouseButtons.Left, 200, 100);
			Maus("Move", MouseButtons.Left, 250, 350);
			Maus("Up", MouseButtons.Left, 250, 350);
			// A move with no button held after release must leave the target where it was dropped.
			Maus("Move", MouseButtons.None, 400, 400);
			Assert.AreEqual(new Point(250, 350), ((GTForm.Ziel)Ziele[1]).Position);
			Assert.AreEqual(new Point(50, 50), ((GTForm.Ziel)Ziele[0]).Position);
			// The connection from (50, 50) to the new position (250, 350) must be recomputed:
			// √(200² + 300²) ≈ 360.6.
			Assert.AreEqual(Math.Sqrt(200 * 200 + 300 * 300), ((GTForm.Verbindung)Verbindungen[0]).Distanz, 1e-9);
		}

		[Test]
		public void MenüLöschtZielMitVerbindungenUndNummeriertNeu()
		{
			Klick(50, 50);
			Klick(250, 50);
			Klick(250, 200);
			GTForm.Ziel mitte = (GTForm.Ziel)Ziele[1];
			// A right click near the middle target, followed by the first menu item, must delete
			// that target.
			Menü(252, 48);
			Assert.AreEqual(2, Ziele.Count);
			CollectionAssert.DoesNotContain(Ziele, mitte);
			Assert.AreEqual(0, ((GTForm.Ziel)Ziele[0]).Index);
			Assert.AreEqual(1, ((GTForm.Ziel)Ziele[1]).Index);
			// Of the three connections, only the pair of remaining targets survives, and the
			// indices close the gap.
			Assert.AreEqual(1, Verbindungen.Count);
			GTForm.Verbindung übrig = (GTForm.Verbindung)Verbindungen[0];
			Assert.AreNotSame(mitte, übrig.Ziel1);
			Assert.AreNotSame(mitte, übrig.Ziel2);
		}

		[Test]
		public void MenüDerFreienFlächeZeigtUndVerbirgtDieVerbindungen()
		{
			Klick(50, 50);
			Klick(250, 50);
			Bitmap bild = new Bitmap(fläche.Width, fläche.Height);
			Menü(400, 400);
			fläche.DrawToBitmap(bild, new Rectangle(0, 0, bild.Width, bild.Height));
			// (100, 50) lies on the straight line between the two targets at y = 50.
			Assert.AreNotEqual(Color.White.ToArgb(), bild.GetPixel(100, 50).ToArgb(), "Linie fehlt");
			bool schrift = false;
			// The area just below the line's midpoint at (150, 50) is where a distance label is
			// expected; any non-white pixel counts as text.
			for(int x = 150; x < 175; x++)
			{
				for(int y = 53; y < 64; y++)
				{
					schrift |= bild.GetPixel(x, y).ToArgb() != Color.White.ToArgb();
				}
			}
			Assert.IsTrue(schrift, "Distanz fehlt");
			// A second use of the same menu item must hide the line again, leaving the pixel
			// white.
			Menü(400, 400);
			fläche.DrawToBitmap(bild, new Rectangle(0, 0, bild.Width, bild.Height));
			Assert.AreEqual(Color.White.ToArgb(), bild.GetPixel(100, 50).ToArgb());
		}

		[Test]
		public void HilfeKnopfÖffnetHilfeMitSymbol()
		{
			Drücke("hilfeButton");
			HilfeForm hilfe = null;
			foreach(Form offen in Application.OpenForms)
			{
				if(offen is HilfeForm)
				{
					hilfe = (HilfeForm)offen;
				}
			}
			Assert.IsNotNull(hilfe);
			Assert.AreEqual(16, hilfe.Icon.Width);
			hilfe.Close();
		}

		[Test]
		public void LaufMitJederSelektionEndetMitRotemRundweg()
		{
			Klick(50, 50);
			Klick(300, 60);
			Klick(280, 300);
			Klick(60, 280);
			Klick(170, 170);
			Setze("populationsGröße", 20);
			Setze("anzahlDurchgänge", 10);
			Setze("mutationsRate", 0.2m);
			Setze("lokaleMutationsRate", 0.2m);
			foreach(string selektion in new string[] {"linearSelektion", "rouletteSelektion", "turnierSelektion"})
			{
				((RadioButton)Steuerelement(selektion)).Checked = true;
				Assert.IsFalse(MeldungBei("startButton"));
				double länge = PrüfeRundweg();
				// The path length found by walking the edges must match the statistic rounded to
				// two decimals, for example 812.345 shown as "812.35".
				StringAssert.Contains("Durchgang: 10\r\nminimale Strecke: " + länge.ToString("0.##"), Statistik);
			}
			//Ein neues Ziel entfernt den Pfad der alten Konfiguration.
			Klick(400, 400);
			Assert.IsNull(Feld("besteVerbindungen"));
		}

		[Test]
		public void StartOhneErfüllteVoraussetzungenWirdAbgelehnt()
		{
			Klick(50, 50);
			Klick(300, 60);
			Assert.IsTrue(MeldungBei("startButton"), "2 Ziele");
			Klick(280, 300);
			Setze("eliteGröße", 60);
			Setze("eliteKinder", 50);
			Assert.IsTrue(MeldungBei("startButton"), "Elite und Elitekinder über der Populationsgröße");
			Setze("eliteGröße", 0);
			Setze("eliteKinder", 10);
			Assert.IsTrue(MeldungBei("startButton"), "Elitekinder ohne Elite");
			Setze("eliteGröße", 5);
			((RadioButton)Steuerelement("turnierSelektion")).Checked = true;
			Setze("turnierSieger", 6);
			Assert.IsTrue(MeldungBei("startButton"), "mehr Turniersieger als Teilnehmer");
			// After all these refusals, no run may have produced a path or a pass count.
			Assert.IsNull(Feld("besteVerbindungen"));
			StringAssert.DoesNotContain("Durchgang", Statistik);
		}

		[Test]
		public void BenanntesZielHeißtÜberallNeu()
		{
			Klick(50, 50);
			Klick(300, 60);
			Klick(280, 300);
			// Deletes the first target, leaving two, so index 1 is the target first placed at
			// (280, 300).
			Menü(50, 50);
			ComboBox auswahl = (ComboBox)Steuerelement("zielAuswahl");
			Assert.AreEqual(2, auswahl.Items.Count);
			auswahl.SelectedIndex = 1;
			Steuerelement("namensTextBox").Text = "Berlin";
			Assert.IsFalse(MeldungBei("benennenButton"));
			Assert.AreEqual("Berlin", ((GTForm.Ziel)Ziele[1]).Name);
			foreach(string name in new string[] {"zielAuswahl", "ziel1Auswahl", "ziel2Auswahl"})
			{
				ComboBox liste = (ComboBox)Steuerelement(name);
				// All three lists must show the new name at the same index, so they list the
				// targets in the same order.
				Assert.AreEqual("Berlin", liste.GetItemText(liste.Items[1]));
			}
		}

		[Test]
		public void DistanzVonHandGiltFürDenLaufBisZumZiehen()
		{
			Klick(50, 50);
			Klick(300, 60);
			Klick(280, 300);
			((ComboBox)Steuerelement("ziel1Auswahl")).SelectedIndex = 2;
			((ComboBox)Steuerelement("ziel2Auswahl")).SelectedIndex = 0;
			Steuerelement("distanzTextBox").Text = "1000";
			Assert.IsFalse(MeldungBei("distanzButton"));
			// The connection between targets 0 and 2 is expected at index 1, with target 2 as its
			// Ziel2.
			GTForm.Verbindung gesetzt = (GTForm.Verbindung)Verbindungen[1];
			Assert.AreSame(Ziele[2], gesetzt.Ziel2);
			Assert.AreEqual(1000.0, gesetzt.Distanz);
			//Bei 3 Zielen enthält jeder Rundweg alle Verbindungen.
			double länge = 0.0;
			foreach(GTForm.Verbindung verbindung in Verbindungen)
			{
				länge += verbindung.Distanz;
			}
			Setze("anzahlDurchgänge", 1);
			Assert.IsFalse(MeldungBei("startButton"));
			StringAssert.Contains("minimale Strecke: " + länge.ToString("0.##"), Statistik);
			// Fitness is 100 / length² and is shown with four significant digits.
			StringAssert.Contains("maximale Fitness: " + (100 / (länge * länge)).ToString("G4"), Statistik);
			Maus("Down", MouseButtons.Left, 280, 300);
			Maus("Move", MouseButtons.Left, 290, 300);
			Maus("Up", MouseButtons.Left, 290, 300);
			// Dragging target 2 to (290, 300) replaces the manual 1000 with the geometric distance
			// from (50, 50).
			Assert.AreEqual(Abstand(new Point(50, 50), new Point(290, 300)), gesetzt.Distanz, 1e-9);
		}

		[Test]
		public void FalscheEingabenWerdenGemeldetUndÄndernNichts()
		{
			Klick(50, 50);
			Klick(300, 60);
			ComboBox ziel1 = (ComboBox)Steuerelement("ziel1Auswahl");
			ComboBox ziel2 = (ComboBox)Steuerelement("ziel2Auswahl");
			Control distanz = Steuerelement("distanzTextBox");
			distanz.Text = "50";
			Assert.IsTrue(MeldungBei("distanzButton"), "nichts gewählt");
			ziel1.SelectedIndex = 0;
			ziel2.SelectedIndex = 0;
			Assert.IsTrue(MeldungBei("distanzButton"), "zweimal dasselbe Ziel");
			ziel2.SelectedIndex = 1;
			// A non-numeric text and a zero distance must both be rejected.
			foreach(string falsch in new string[] {"abc", "0"})
			{
				distanz.Text = falsch;
				Assert.IsTrue(MeldungBei("distanzButton"), "Distanz '" + falsch + "'");
			}
			// None of the rejected inputs may change the stored distance.
			Assert.AreEqual(Abstand(new Point(50, 50), new Point(300, 60)), ((GTForm.Verbindung)Verbindungen[0]).Distanz, 1e-9);
			Assert.IsTrue(MeldungBei("benennenButton"), "kein Ziel gewählt");
			((ComboBox)Steuerelement("zielAuswahl")).SelectedIndex = 0;
			// A name made only of whitespace counts as empty and must be rejected, so the default
			// name "1" stays.
			Steuerelement("namensTextBox").Text = " ";
			Assert.IsTrue(MeldungBei("benennenButton"), "leerer Name");
			Assert.AreEqual("1", ((GTForm.Ziel)Ziele[0]).Name);
		}
	}
}
