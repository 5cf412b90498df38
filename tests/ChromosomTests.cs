/*
 * Tests the genetic tour classes directly: Chromosom encodes a tour as a successor array, and its
 * fitness, comparison, hashing, crossover and mutation are checked. Private state is reached by
 * reflection: the code array, a population's member array and the static random source. Replacing
 * that random source makes one local mutation predictable, and a finally block puts the real one
 * back so later tests stay random. Distance matrices come from points on a circle or from a square
 * built out of GTForm.Ziel and Verbindung objects.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using NUnit.Framework;

namespace GeneticTraveller.Tests
{
	/// <summary>
	/// Chromosom und Population so, wie das Hauptfenster sie aufruft.
	/// </summary>
	[TestFixture]
	public class ChromosomTests
	{
		/// <summary>
		/// Zufall, der zuerst die vorgegebenen Zahlen liefert, danach immer 0.99.
		/// </summary>
		private class FesterZufall : Random
		{
			private Queue zahlen;

			public FesterZufall(params double[] zahlen)
			{
				this.zahlen = new Queue(zahlen);
			}

			/// <summary>
			/// Hands out the queued values in order and then 0.99 forever, so any probability test
			/// below 0.99 fails once the queue is empty.
			/// </summary>
			public override double NextDouble()
			{
				return zahlen.Count > 0 ? (double)zahlen.Dequeue() : 0.99;
			}
		}

		/// <summary>
		/// Static private field of Chromosom; replacing its value with a FesterZufall changes the
		/// random source used by every Chromosom until it is restored.
		/// </summary>
		private static FieldInfo zufall = typeof(Chromosom).GetField("zufall", BindingFlags.NonPublic | BindingFlags.Static);

		/// <summary>
		/// Distanzmatrix von n Punkten auf einem Kreis.
		/// </summary>
		private static double[,] KreisMatrix(int n)
		{
			double[,] matrix = new double[n, n];
			for(int i = 0; i < n; i++)
			{
				for(int j = 0; j < n; j++)
				{
					// Chord length between points i and j spread evenly on a circle of radius 100.
					// For n = 6, neighbours are 100 apart, points two apart about 173.2, and
					// opposite points 200. The matrix is symmetric with zeros on the diagonal.
					matrix[i, j] = 200 * Math.Abs(Math.Sin(Math.PI * (i - j) / n));
				}
			}
			return matrix;
		}

		/// <summary>
		/// Die Kreise in der Reihenfolge des Pfades, von 0 aus bis zur Rückkehr zu 0.
		/// </summary>
		private static int[] Reihenfolge(Chromosom chromo)
		{
			// code[i] holds the circle visited after circle i, so {1, 2, 3, 4, 5, 0} yields 0, 1,
			// 2, 3, 4, 5.
			int[] code = (int[])typeof(Chromosom).GetField("code", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chromo);
			ArrayList reihe = new ArrayList();
			int index = 0;
			do
			{
				reihe.Add(index);
				index = code[index];
			}
			while(index != 0 && reihe.Count <= code.Length);
			return (int[])reihe.ToArray(typeof(int));
		}

		private static void PrüfeRundweg(Chromosom chromo)
		{
			int[] reihe = Reihenfolge(chromo);
			// A tour that closes too early or never closes gives a different count than Länge, and
			// a repeated circle is caught by the uniqueness check.
			Assert.AreEqual(chromo.Länge, reihe.Length, "kein geschlossener Rundweg durch alle Kreise");
			CollectionAssert.AllItemsAreUnique(reihe);
		}

		private static Chromosom[] Mitglieder(Population pop)
		{
			return (Chromosom[])typeof(Population).GetField("chromo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pop);
		}

		[Test]
		public void ZufallsChromosomUndCrossoverKinderSindRundwege()
		{
			double[,] matrix = KreisMatrix(8);
			for(int i = 0; i < 20; i++)
			{
				PrüfeRundweg(new Chromosom(8, matrix));
			}
			foreach(bool heuristik in new bool[] {false, true})
			{
				foreach(Chromosom kind in Chromosom.crossover(new Chromosom(8, matrix), new Chromosom(8, matrix), 20, heuristik))
				{
					PrüfeRundweg(kind);
				}
			}
		}

		[Test]
		public void MutiereBehältEinenRundwegUndÄndertIhn()
		{
			double[,] matrix = KreisMatrix(8);
			foreach(bool heuristik in new bool[] {false, true})
			{
				Chromosom chromo = new Chromosom(8, matrix);
				int[] vorher = Reihenfolge(chromo);
				// A rate of 1.0 is used with both heuristic settings, and the test then requires a
				// changed order that is still a valid tour.
				chromo.mutiere(1.0, heuristik);
				PrüfeRundweg(chromo);
				CollectionAssert.AreNotEqual(vorher, Reihenfolge(chromo));
			}
		}

		[Test]
		public void MutiereLokalVertauschtZweiNachbarnUndFitnessFolgt()
		{
			double[,] matrix = KreisMatrix(6);
			Chromosom chromo = new Chromosom(new int[] {1, 2, 3, 4, 5, 0}, matrix);
			double alteFitness = chromo.Fitness;
			Random echterZufall = (Random)zufall.GetValue(null);
			try
			{
				//Nur der erste Kreis des Pfades wird getroffen.
				zufall.SetValue(null, new FesterZufall(0.0));
				chromo.mutiereLokal(0.5);
			}
			finally
			{
				zufall.SetValue(null, echterZufall);
			}
			int[] reihe = Reihenfolge(chromo);
			// Circles 1 and 2 swap places. On the hexagon the length grows from 600 to 100 * 3 +
			// 173.2 * 2 ≈ 746.4, so fitness 100 / length² drops.
			CollectionAssert.AreEqual(new int[] {0, 2, 1, 3, 4, 5}, reihe);
			double strecke = 0.0;
			for(int i = 0; i < 6; i++)
			{
				strecke += matrix[reihe[i], reihe[(i + 1) % 6]];
			}
			Assert.AreEqual(100 / (strecke * strecke), chromo.Fitness, 1e-12);
			Assert.Less(chromo.Fitness, alteFitness);
		}

		[Test]
		public void FitnessStreckeUndVergleichFolgenDerPfadlänge()
		{
			//Quadrat mit Seitenlänge 10: Ziele 0..3 im Uhrzeigersinn.
			Point[] punkte = {new Point(0, 0), new Point(10, 0), new Point(10, 10), new Point(0, 10)};
			double[,] matrix = new double[4, 4];
			ArrayList ziele = new ArrayList();
			ArrayList verbindungen = new ArrayList();
			for(int i = 0; i < 4; i++)
			{
				GTForm.Ziel ziel = new GTForm.Ziel();
				ziel.Index = i;
				foreach(GTForm.Ziel anderes in ziele)
				{
					GTForm.Verbindung verbindung = new GTForm.Verbindung();
					verbindung.Ziel1 = anderes;
					verbindung.Ziel2 = ziel;
					Point a = punkte[anderes.Index];
					verbindung.Distanz = Math.Sqrt((a.X - punkte[i].X) * (a.X - punkte[i].X) + (a.Y - punkte[i].Y) * (a.Y - punkte[i].Y));
					matrix[i, anderes.Index] = matrix[anderes.Index, i] = verbindung.Distanz;
					verbindungen.Add(verbindung);
				}
				ziele.Add(ziel);
			}
			Chromosom rund = new Chromosom(new int[] {1, 2, 3, 0}, matrix);
			//0→2→1→3→0 kreuzt sich: 10 + 10 + zwei Diagonalen.
			Chromosom gekreuzt = new Chromosom(new int[] {2, 3, 1, 0}, matrix);
			// Fitness is 100 divided by the squared length: 100 / 40² = 0.0625.
			Assert.AreEqual(100.0 / (40 * 40), rund.Fitness, 1e-12);
			Assert.AreEqual(40.0, rund.Strecke(verbindungen), 1e-9);
			Assert.AreEqual(20 + 2 * Math.Sqrt(200), gekreuzt.Strecke(verbindungen), 1e-9);
			// The shorter tour compares as smaller, so Array.Sort puts it first.
			Assert.AreEqual(-1, rund.CompareTo(gekreuzt));
			Assert.AreEqual(1, gekreuzt.CompareTo(rund));
			Chromosom[] sortiert = {gekreuzt, rund};
			Array.Sort(sortiert);
			Assert.AreSame(rund, sortiert[0]);
			//Ein getrennt gebauter, gleicher Code wird in einer Hashtabelle wiedergefunden.
			Hashtable tabelle = new Hashtable();
			tabelle[rund] = true;
			// A separately built chromosome with the same code must hash and compare equal to the
			// stored key.
			Assert.IsTrue(tabelle.ContainsKey(new Chromosom(new int[] {1, 2, 3, 0}, matrix)));
		}

		[Test]
		public void SelektionenUndCrossoverLiefernDieVerlangteAnzahl()
		{
			Population pop = new Population(20, 6, KreisMatrix(6));
			double beste = 0.0;
			foreach(Chromosom chromo in Mitglieder(pop))
			{
				beste = Math.Max(beste, chromo.Fitness);
			}
			Chromosom[] linear = Mitglieder(pop.selektiereLinear(5));
			Assert.AreEqual(5, linear.Length);
			// The first chromosome of a linear selection must carry the highest fitness found in
			// the population.
			Assert.AreEqual(beste, linear[0].Fitness);
			Assert.AreEqual(7, Mitglieder(pop.selektiereRoulette(7)).Length);
			Assert.AreEqual(9, Mitglieder(pop.selektiereTurnier(9, 4, 3)).Length);
			Assert.AreEqual(11, Mitglieder(pop.crossover(11, 3, true)).Length);
		}
	}
}
