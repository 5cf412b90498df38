using System;
using System.Collections;


namespace GeneticTraveller
{
	/// <summary>
	/// Chromosom-Objekt einer Chromosomenpopulation, die das Problem löst.
	/// Darstellung der Reihenfolge von Kreisen auf einem Pfad.
	/// Im Chromosom sind gespeichert: Länge, Code (Graph), Distanzmatrix.
	/// </summary>
	public class Chromosom : IComparable
	{
		/// <summary>
		/// Enthält indirekt die Reihenfolge von Kreisen auf einem Pfad.
		/// Jedes Feld enthält den Index des folgenden Kreises. code[0] enthält den 1. Kreis, 
		/// code[code[0]] den 2. Kreis, ...
		/// Das letzte Feld muss 0 enthalten.
		/// </summary>
		private int[] code;

		/// <summary>
		/// Distanzen der Kreise untereinander. 
		/// Kreise werden in der Reihenfolge ihres Indexes gelistet.
		/// Distanz ist symmetrisch, gleichzeitig ist diagonale immer 0, weil Distanz zweier gleicher Kreis 0 beträgt.
		/// </summary>
		private double[,] distanzMatrix;

		/// <summary>
		/// Kreisanzahl
		/// </summary>
		private int länge;

		/// <summary>
		/// Gesamte Pfadlänge
		/// </summary>
		private double strecke;

		/// <summary>
		/// Fitnesswert des Chromosoms. Kodiert wie gut das Chromosom die Problemstellung löst.
		/// </summary>
		private double fitness;

		/// <summary>
		/// Distanzmatrix benachbarter Knoten.
		/// </summary>
		public double[,] DistanzMatrix
		{
			get{return distanzMatrix;}
		}

		/// <summary>
		/// Knotenzahl im Graphen.
		/// </summary>
		public int Länge
		{
			get
			{
				return länge;
			}
		}

		/// <summary>
		/// Bewertung der Problemlösung.
		/// </summary>
		public double Fitness
		{
			// The result is cached, so it is computed only once unless fitnessBerechnet is reset.
			get
			{
				//Fitnesswert nur berechnen, falls nicht schon berechnet
				if(fitnessBerechnet)
				{
					return fitness;
				}else{
					// berechneFitness walks all länge entries of code. Each entry i adds the edge
					// from i to its successor, and the edge into 0 closes the cycle. The fitness
					// is 100 / d², so shorter paths score higher. Example: a total length of 20
					// gives 100 / 400 = 0.25.
					return berechneFitness();
				}
			}
		}

		/// <summary>
		/// Kodiert ob der Fitnesswert schon berechnet wurde.
		/// </summary>
		private bool fitnessBerechnet = false;

		/// <summary>
		/// Kodiert ob die Pfadlänge schon berechnet wurde.
		/// </summary>
		private bool streckeBerechnet = false;

		/// <summary>
		/// Zufallsgenerator.
		/// </summary>
		private static Random zufall;

		/// <summary>
		/// Konstruktor der Klasse Chromosom.
		/// Aus bestehender Codierung erstellen.
		/// </summary>
		/// <param name="code">Chromosomencode</param>
		/// <param name="distanzMatrix">Distanzmatrix</param>
		public Chromosom(int[] code, double[,] distanzMatrix)
		{
			//Code und Distanzmatrix auf Instanzvariablen kopieren
			this.länge = code.Length;
			// The array is stored, not copied, so later changes by mutiereLokal also show through
			// the caller's array.
			this.code = code;
			this.distanzMatrix = distanzMatrix;
			//Zufallsgenerator instanziieren falls noch nicht geschehen
			if(zufall == null)
			{
				// The generator is static and shared by all instances, so every random draw in the
				// class comes from one sequence.
				zufall = new Random();
			}
		}

		/// <summary>
		/// Konstruktor der Klasse Chromosom.
		/// Zufällig codiertes Chromosom erstellen.
		/// </summary>
		/// <param name="länge">Länge des codierten Chromosoms</param>
		/// <param name="distanzMatrix">Distanzmatrix der Knoten untereinander</param>
		public Chromosom(int länge, double[,] distanzMatrix)
		{
			this.länge = länge;
			//Distanzmatrix auf Instanzvariable kopieren
			this.distanzMatrix = distanzMatrix;
			//Zufallsgenerator instanziieren falls noch nicht geschehen
			if(zufall == null)
			{
				zufall = new Random();
			}
			//Chromosom zufällig anlegen
			//Eine Liste der noch nicht in das Chromosom eingetragenen Zahlen
			ArrayList nochVerwendbareZahlen = new ArrayList(länge);
			//Speicher für den erzeugten Code
			code = new int[länge];
			//Alle möglichen Zahlen in nochVerwendbareZahlen eintragen.
			//Zahl 0 ist in der Reihe auszulassen, da der Wert 0 reserviert ist. Er repräsentiert das Ende des codierten
			//Pfades. code[0] kodiert somit den 1. Kreis, code[code[0]] den zweiten,... letztes Element muss 0 sein.
			//Beispiel: ein codierter Pfad mit der Länge 5 in dem Kreise 1-2-3-4-5 in dieser Reihenfolge vorkommen
			//sieht im Array code so aus:
			//code[0] = 4
			//code[4] = 1
			//code[1] = 2
			//code[2] = 3
			//code[3] = 5
			//code[5] = 0
			for(int i = 1; i < länge; i++)
			{
				// The candidates are 1 to länge-1. Value 0 is kept back to close the path.
				// Example: with länge 6 the candidates are 1 to 5.
				nochVerwendbareZahlen.Add(i);
			}

			//Startwert für noch nicht belegten Speicherort index=0
			int index = 0;
			//Bis die letzte Zahl eingetragen ist:
			do
			{
				//Falls noch Zahlen verfügbar sind:
				if(nochVerwendbareZahlen.Count > 0)
				{
					//Zufällig einen Index in dem verwendbaren Zahlen Array auswählen, welcher nicht die Länge übersteigt.
					int zufallsIndex = zufall.Next(nochVerwendbareZahlen.Count);
					//Verwendbare Zahl der Reihen an aktueller Stelle eintragen.
					code[index] = (int)nochVerwendbareZahlen[zufallsIndex];
					//Diese Zahl nicht nochmal verwenden.
					nochVerwendbareZahlen.RemoveAt(zufallsIndex);
					//Wert an index gibt die Reihenfolge der einzufügenden Kreise an.
					index = code[index];
				}
				//Keine Zahlen sind verwendbar, Chromosom muss geschlossen werden.
				else
				{
					// Once every candidate is used, the last circle written points back to 0.
					// Setting index to 0 then ends the loop, which leaves exactly one cycle
					// through all circles.
					code[index] = 0;
					//Zahl 0 dient als Abschluss des Chromosoms. Der Wert 0 muss am (Abschluss-) Index eingefügt werden.
					index = 0;
				}
			}
				//Solange, bis Abschluss-0-Wert als Index verwendet wird.
			while(index != 0);
		}

		/// <summary>
		/// Fitnesswert des codierten Chromosoms berechnen.
		/// </summary>
		/// <returns>Der berechnete Fitnesswert</returns>
		public double berechneFitness()
		{
			//Graphdistanz auf 0 zurücksetzen.
			double gesamtDistanz = 0.0;
			//Jede Verbindung des Graphen durchgehen.
			for(int i = 0; i < länge; i++)
			{
				//Distanz der in dem Graphen durchlaufenden Kreise addieren.
				gesamtDistanz += distanzMatrix[i, code[i]];
			}
			//Fitness des Chromosoms wird abnehmend berechnet.
			fitness = 1 / (Math.Pow(gesamtDistanz, 2) / 100);
			//Fitnesswert als berechnet markieren.
			fitnessBerechnet = true;
			//Fitnesswert zurückgeben.
			return fitness;
		}


		/// <summary>
		/// Vergleicht zwei Objekte anhand der Fitness.
		/// <returns>0 falls Fitness der Objekte gleich gross,
		/// 1 falls this.fitness kleiner other.fitness, -1 falls this.fitness groesser other.fitness</returns>
		/// </summary>
		/// <param name="other">Vergleichsobjekt</param>
		public int CompareTo(Object other)
		{
			//Fitnesswert des Vergleichsobjektes in Variable zwischenspeichern.
			double otherFitness = ((Chromosom)other).Fitness;
			//Fitnesswert des Moduls in Variable zwischenspeichern.
			double thisFitness = this.Fitness;
			//Falls die eigene Fitness grösser als die des Vergleichsobjektes ist, -1 zurückgeben.
			if(otherFitness < thisFitness)
			{
				// A higher fitness sorts first, so sorting a population puts the shortest paths at
				// the front.
				return -1;
			}
			//Falls Fitness gleich der des Vergleichsobjektes ist, 0 zurückgeben.
			if(otherFitness == thisFitness)
			{
				return 0;
			}
			//Falls die eigene Fitness kleiner als die des Vergleichsobjektes ist, 1 zurückgeben.
			return 1;
		}

		/// <summary>
		/// Aus codiertem Chromosom Kanten einer Liste herausfiltern.
		/// </summary>
		/// <param name="verbindungen">Liste an Kanten in dem Graphen</param>
		/// <returns>Verbindungen des Individuums (Pfad)</returns>
		public GTForm.Verbindung[] IndividuumVerbindungen(ArrayList verbindungen)
		{
			//Obergrenze der Kanten: ein geschlossener Pfad hat so viele Kanten wie Knoten.
			int verbindungenAnzahl = länge;
			// The array has one slot per circle, because a closed path through länge circles has
			// länge edges.
			GTForm.Verbindung[] individuumVerbindungen = new GTForm.Verbindung[verbindungenAnzahl];
			int i = 0;
			foreach (GTForm.Verbindung verbindung in verbindungen)
			{
				// An edge is undirected, so it counts as part of this path if either end is the
				// successor of the other.
				int ziel1 = verbindung.Ziel1.Index;
				int ziel2 = verbindung.Ziel2.Index;
				//Falls am Index ziel1 der Index ziel2 verzeichnet ist Kante im Array enthalten. 
				//Falls am Index ziel2 der Index ziel1 verzeichnet ist Gleiches gilt.
				if(code[ziel1] == ziel2 || code[ziel2] == ziel1)
				{
					individuumVerbindungen[i++] = verbindung;
				}
			}
			return individuumVerbindungen;
		}

		/// <summary>
		/// Distanz des Pfades aufsummieren.
		/// </summary>
		/// <param name="verbindungen">Verbindungen des Graphen.</param>
		/// <returns>Pfadlänge</returns>
		public double Strecke(ArrayList verbindungen)
		{
			//Pfadlänge falls schon berechnet zurückgeben.
			if(streckeBerechnet)
			{
				// The cached length is returned unchanged until a mutation clears
				// streckeBerechnet.
				return strecke;
			}
			else
			{
				//Pfadlänge auf 0 zurücksetzen.
				double distanz = 0.0;
				//Aus codiertem Chromosom alle Distanzen herausfiltern.
				GTForm.Verbindung[] individuumVerbindungen = IndividuumVerbindungen(verbindungen);
				//Distanzen aufsummieren.
				for(int i = 0; i < individuumVerbindungen.Length; i++)
				{
					distanz += individuumVerbindungen[i].Distanz;
				}
				//Pfadlänge auf Variable kopieren.
				strecke = distanz;
				//Pfadlänge als berechnet markieren.
				streckeBerechnet = true;
				//Pfadlänge zurückgeben.
				return distanz;
			}
		}

		/// <summary>
		/// Zufällige, verschiedene Indizes im Codierten Chromosom liefern. 
		/// </summary>
		/// <param name="verwendeDistanzHeuristik">Distanzerkennung für kürzere Pfade.</param>
		/// <param name="länge">Anzahl der zu zufällig zu wählenden Indizes.</param>
		/// <param name="distanzMatrix">Distanz der Knoten untereinander.</param>
		/// <returns></returns>
		private static int[] findeSprungindizes(bool verwendeDistanzHeuristik, int länge, double[,] distanzMatrix)
		{
			int[] sprungindizes = new int[2];

			//Distanzerkennung nutzen, um zufällige Sprungindizes mit hoher Wahrscheinlichkeit
			//auf kürzere Pfade zu erhalten.
			if(verwendeDistanzHeuristik)
			{
				// maximaleDistanz is the largest distance from the first chosen circle to any
				// circle. It scales the chosen pair's distance to the range 0 to 1.
				double distanz;
				double maximaleDistanz;
				//Wiederholen, solange eine Zufallszahl nicht grösser als die relative Distanz der Indizes ist.
				do
				{
					// Both indices come from 0 to länge-1, and index 0 may be picked. With länge
					// below 2, the inner inequality loop can never end.
					sprungindizes[0] = zufall.Next(länge);
					sprungindizes[1] = zufall.Next(länge);
					//Falls beide Indizes gleich sind, neue Indizes berechnen.
					while(sprungindizes[0] == sprungindizes[1])
					{
						sprungindizes[1] = zufall.Next(länge);
					}
					//Maximale Distanz auf 0 setzen.
					maximaleDistanz = 0.0;
					//Jede Distanz des Graphen auf Maximum inspizieren.
					for(int i = 0; i < länge; i++)
					{
						//Falls die Distanz grösser als die max. Distanz ist, max. Distanz aktualisieren.
						if(distanzMatrix[sprungindizes[0], i] > maximaleDistanz)
						{
							maximaleDistanz = distanzMatrix[sprungindizes[0], i];
						}
					}
					//Distanz zwischen den beiden Indizes.
					distanz = distanzMatrix[sprungindizes[0], sprungindizes[1]];
				}
				// The loop repeats while a uniform draw is at or below (distanz / maximaleDistanz)
				// to the power 0.1, so a pair is kept only when the draw exceeds that ratio.
				// Example: a pair at half the maximum gives 0.5^0.1 ≈ 0.933, so it is kept about
				// 6.7 % of the time, while a pair at one tenth gives 0.1^0.1 ≈ 0.794 and is kept
				// about 20.6 % of the time. Closer pairs are therefore favoured. A pair at the
				// full maximum distance gives a ratio of 1 and is never accepted on its own.
				while(zufall.NextDouble() <= (
                    Math.Pow(distanz, 0.1) / Math.Pow(maximaleDistanz, 0.1)));
			}
			//Keine Distanzerkennung benutzt.
			else
			{
				sprungindizes[0] = zufall.Next(länge);
				sprungindizes[1] = zufall.Next(länge);
				//Falls beide Indizes gleich sind, neue Indizes berechnen.
				while(sprungindizes[0] == sprungindizes[1])
				{
					sprungindizes[1] = zufall.Next(länge);
				}
			}
			//Sprungindizes zurückgeben.
			return sprungindizes;
		}

		/// <summary>
		/// Neue Kindergeneration aus den zwei angegebenen Chromosomen erstellen.
		/// </summary>
		/// <param name="chromo1">1.Chromosom, welches Kreissegmente für die Kinder vermittelt.</param>
		/// <param name="chromo2">2.Chromosom, welches Kreissegmente für die Kinder vermittelt.</param>
		/// <param name="anzahlKinder">Anzahl zu erzeugender Kinder.</param>
		/// <param name="verwendeDistanzHeuristik">Distanzheuristik bei der Sprungindizes-Erzeugung.</param>
		/// <returns>Chromosomenarray an Nachkommen.</returns>
		public static Chromosom[] crossover(Chromosom chromo1, Chromosom chromo2, int anzahlKinder, bool verwendeDistanzHeuristik)
		{

			// Both parents must use the same number of circles, because successor indices from one
			// parent are used as indices into the other.
			if(chromo1.länge != chromo2.länge)
			{
				throw new Exception("Eltern nicht gleich lang!");
			}
			Chromosom[] kinder = new Chromosom[anzahlKinder];
			//Für jedes Kind ein neues Chromosom erzeugen
			for(int j = 0; j < anzahlKinder; j++)
			{
				//Zufällige Reihenfolge der Eltern festlegen.
				Chromosom[] chromoseq = new Chromosom[2];
				// The parent order is drawn again for each child, so chromo1 and chromo2 are
				// equally likely to supply the outer segments.
				if(zufall.NextDouble() > 0.5)
				{
					chromoseq[0] = chromo1;
					chromoseq[1] = chromo2;
				}else{
					chromoseq[0] = chromo2;
					chromoseq[1] = chromo1;
				}
				//Länge des 1. zu crossovernden Chromosoms.
				int länge = chromoseq[0].länge;
				//Leere Codierung des Kindes.
				int[] neuCode = new int[länge];
				//0 gehört zum unantastbarem Start- und Endwert.
				bool[] besetzt = new bool[länge];
				for(int i = 1; i < länge; i++)
				{
					besetzt[i] = false;
				}

				// Index 0 is the fixed start and end of every path, so it is marked taken up front
				// and is never written as a successor before the final close.
				besetzt[0] = true;
				//Zufällige Indizes erzeugen. Indizes müssen verschieden sein.
				int[] sprungindizes = findeSprungindizes(verwendeDistanzHeuristik, länge, chromoseq[0].DistanzMatrix);
				int sprung1 = sprungindizes[0];
				int sprung2 = sprungindizes[1];

				//Code für neues Chromosom erstellen.
				//neuCodeIx steht für den Index im Codearray neuCode.
				int neuCodeIx = 0;
				//Index im Code.
				int index = 0;

				//Von Anfang bis erster Index kommen Chromosom-Teile des 1.Chromosom,
				//vom 1. Index bis zum 2. Index kommen Chromosomenteile des 2. Chromosom,
				//Schliesslich fehlende freie Chromosomenteile des 1. Chromosoms.

				//Falls Programm diesen Wert erreicht, break aus while-Schleife.
				int mutationBreak = 5;
				//Am Anfang beginnt das erste zu crossovernde Chromosom seine vererbung der Segmente.
				int mutationStep = 1;

				// The steps run in order. Step 1 copies successors of the first parent until a
				// jump index is met. Step 2 follows the second parent up to the other jump index.
				// Step 3 resumes the first parent until its terminating 0. Step 4 appends every
				// circle still unmarked in ascending order and closes with 0. The besetzt array
				// keeps any circle from being linked twice.
				do
				{
					switch(mutationStep) 
					{
							//1. Teil der 1.Mutierung 
						case 1:
							//Falls Code-Index kein 1. Sprungindex ist:
							if(index != sprung1)
							{
								//Falls Code-Index kein 2. Sprungindex ist:
								if(index != sprung2)
								{
									//Code-Stelle des CodeIx wird als belegt markiert.
									besetzt[chromoseq[0].code[index]] = true;
									//Im neuen Code wird an Stelle des neuen Code-Index ein Segment des 1.Chromosoms eingetragen
									neuCode[neuCodeIx] = chromoseq[0].code[index];
									//Code-Index springt zum nächsten Segment im 1. Chromosoms.
									index = chromoseq[0].code[index];
									//Neuer Code-Index wird die an Stelle des nächsten Segments eingetragene Zahl.
									neuCodeIx = index;
								}
								else
								{
									//sonst ist der Code-Index der 2. Sprungindex:
									//Tausche 2. Sprung mit 1. Sprung.
									int tmp = sprung2;
									// If sprung2 is met first on the walk, the two indices swap
									// roles, so step 2 always begins at whichever jump index the
									// walk reaches first.
									sprung2 = sprung1;
									sprung1 = tmp;
								}
							}
							else
							{
								//sonst ist Index am 1. Sprungindex:

								//Falls der Folgewert im 2. Chromosom noch nicht belegt ist, wird er eingetragen.
								if(!besetzt[chromoseq[1].code[index]])
								{
									//Position am ersten Index des 2.Chromosoms im neuen Code als belegt markieren.
									besetzt[chromoseq[1].code[index]] = true;
									//Code des 2. Chromosoms an Stelle des 1. Sprungindex übernehmen.
									neuCode[neuCodeIx] = chromoseq[1].code[index];
									// neuCodeIx only advances when a value is actually written. A
									// circle that is already taken is skipped on the parent's
									// walk, but the child's chain keeps hanging off the last
									// circle it wrote.
									neuCodeIx = chromoseq[1].code[index];
								}
								//Neuer Code wird an Stelle des 1. Sprungindex gleich der des 2. Chromosoms.
								index = chromoseq[1].code[index];
								//1. Mutation beendet, starte 2. Mutation.
								mutationStep = 2;
							}
							break;
							//Ab 2. Mutierung
						case 2:
							//2. Mutierung beenden, wenn mit Chromosomencode 2. Sprung erreicht ist.
							if(index == sprung2)
							{
								mutationStep = 3;
							}
								//Solange 2. Sprung nicht erreicht ist, vervollständige neuen Code an momentanem Positionsindex mit 2. Code.
							else
							{
								//Falls der Folgewert im 2. Chromosom noch nicht belegt ist...
								if(!besetzt[chromoseq[1].code[index]])
								{
									//Markiere Code als belegt.
									besetzt[chromoseq[1].code[index]] = true;
									//Schreibe Code des 2.Chromosoms an den neuen Codeindex.
									neuCode[neuCodeIx] = chromoseq[1].code[index];
									//Springe im neuem Code zum Folgeindex von momentanen Code-Index
									//neuCodeIx ist sozusagen der Einhängeort für weitere Code-Segmente
									neuCodeIx = chromoseq[1].code[index];
								}
								//Gehe im 2. Code zu dem neuen Index, welcher am momentanen Index steht.
								index = chromoseq[1].code[index];
							}
							break;
							//Ab 3. Mutation, nur 1. Chromosomenwert einarbeiten.
						case 3:
							//Falls der Folgewert im 1. Chromosom noch nicht belegt ist...
							if(!besetzt[chromoseq[0].code[index]])
							{
								//Markiere Code als belegt.
								besetzt[chromoseq[0].code[index]] = true;
								//Schreibe Code in Array des neuen Chromosomens.
								neuCode[neuCodeIx] = chromoseq[0].code[index];
								//Springe im 1. Chromosom und im neuen Code zum nächstem Index
								neuCodeIx = chromoseq[0].code[index];
							}
							//Solange die momentane Code-Stelle nicht 0 ist, mache weiter!
							if(chromoseq[0].code[index] != 0)
							{
								index = chromoseq[0].code[index];
							}else{
								//Falls Code-Stelle 0 ist, springe zum 4. Mutations-Step.
								mutationStep = 4;
							}
							break;
						// Step 4 picks up circles that neither parent walk reached, so the child
						// still holds every circle 1 to länge-1 exactly once.
						case 4:
							//Gehe spaltenweise durch alle freien Speicherplätze...
							for(int spalte = 0; spalte < länge; spalte++)
							{
								//Falls Spalte noch nicht belegt war...
								if(!besetzt[spalte])
								{
									//Speicherplatz belegen und Code wird am freien Index eingetragen.
									besetzt[neuCodeIx] = true;
									neuCode[neuCodeIx] = spalte;
									neuCodeIx = spalte;
								}
							}
							//Schliesse Chromosom mit Wert 0 ab.
							neuCode[neuCodeIx] = 0;
							//Beende Mutation.
							mutationStep = mutationBreak;
							break;
					}
				}
				while(mutationStep != mutationBreak);
				// The child shares the distance matrix array of its first parent, and its code
				// array is newly built here.
				kinder[j] = new Chromosom(neuCode, chromoseq[0].distanzMatrix);
			}
			//Erzeugte Kinder zurückgeben.
			return kinder;
		}

		/// <summary>
		/// Lokaler Austausch von zwei Codewerten der angegebenen Wahrscheinlichkeit.
		/// Thematik: Lokale Suche.
		/// </summary>
		/// <param name="rate">Mutationswahrscheinlichkeit</param>
		public void mutiereLokal(double rate)
		{
			// Each hit unlinks the next circle after currIndex and relinks it after the one that
			// followed it. Example: 0→a→b→c becomes 0→b→a→c. The walk then goes on from the
			// updated successor.
			int currIndex = 0;
			do
			{
				if(zufall.NextDouble() < rate)
				{
					//Zwischenspeicher für momentan zu tauschenden Indexwert
					int tmp = code[currIndex];
					//Setze momentane Codeposition auf den Wert an übernächster Position.
					code[currIndex] = code[code[currIndex]];
					//Zwischenspeicher für letzten zu tauschenden Indexwert
					int tmp2 = code[code[currIndex]];
					//Der übersprungene Kreis wird hinter dem nächsten Kreis wieder eingehängt.
					code[code[currIndex]] = tmp;
					//Der eingehängte Kreis zeigt auf den bisherigen Nachfolger.
					code[tmp] = tmp2;
					// Both caches are marked stale, so Fitness and Strecke follow the new path.
					fitnessBerechnet = false;
					streckeBerechnet = false;
				}
				//Fahre mit dem nächsten Kreis fort
				currIndex = code[currIndex];
			}
			while(currIndex != 0);
		}

		/// <summary>
		/// Kodiertes Chromosom an zufälliger Stelle mutieren.
		/// </summary>
		/// <param name="rate">Wahrscheinlichkeit der Mutierung.</param>
		/// <param name="verwendeDistanzHeuristik">Distanzheuristik bei der Sprungindizes-Erzeugung.</param>
		public void mutiere(double rate, bool verwendeDistanzHeuristik)
		{
			// Each of the länge positions gets its own chance of mutation, so the expected number
			// of mutations is länge × rate.
			for(int i = 0; i < länge; i++)
			{
				//Falls Wahrscheinlichkeit Lokalisationsmutation gegeben ist...
				if(zufall.NextDouble() < rate)
				{
					//Zufällige Sprungindizes erstellen.
					int[] sprungindizes = findeSprungindizes(verwendeDistanzHeuristik
						, länge, distanzMatrix);
					int sprung1 = sprungindizes[0];
					int sprung2 = sprungindizes[1];
					//Erstelle neuen Code aus alten Code.
					int[] neuCode = new int[länge];
					int index = 0;
					// This walk follows the successor chain from 0 and swaps every occurrence of
					// sprung1 and sprung2 as values in neuCode.
					do
					{
						//Falls an Stelle des alten Chromosomencodes der 1. Sprungindex eingetragen ist,
						//trage im neuen Code an gleicher Stelle den 2. Sprungindex ein.
						if(sprung1 == code[index])
						{
							neuCode[index] = sprung2;
						}
						//Falls an Stelle des alten Chromosomencodes der 2. Sprungindex eingetragen ist,
						//trage im neuen Code an gleicher Stelle den 1. Sprungindex ein.
						else if(sprung2 == code[index])
						{
							neuCode[index] = sprung1;
						}
						//Falls an Stelle des alten Chromosomencodes weder der 1. Sprungindex, noch der 2. Sprungindex eingetragen ist,
						//trage im neuen Code an gleicher Stelle des alten Chromosomencodes den alten Code ein.
						else
						{
							neuCode[index] = code[index];
						}
						index = code[index];
					}
					//Solange der Code an Stelle des momentanen Chromosomencodes Indexes nicht null ist, mache weiter.
					while(index != 0);
					// Exchanging the two circles' own successors as well moves each circle into the
					// other's place, so the path stays one closed round trip.
					int tmp = neuCode[sprung1];
					neuCode[sprung1] = neuCode[sprung2];
					neuCode[sprung2] = tmp;
					code = neuCode;
					// Both caches are marked stale, so Fitness and Strecke are recomputed on their
					// next read.
					fitnessBerechnet = false;
					streckeBerechnet = false;
				}
			}
		}

		/// <summary>
		/// Hash-Methode des Chromosomencodes.
		/// </summary>
		/// <returns>Chromosom in Hashtabelle eingetragen.</returns>
		public override int GetHashCode()
		{
			//Hashwert aus den Codewerten berechnen, so dass gleiche Codes wie in Equals gleiche Hashwerte liefern.
			int hash = länge;
			for(int i = 0; i < länge; i++)
			{
				hash = hash * 31 + code[i];
			}
			return hash;
		}

		/// <summary>
		/// Vergleicht die Codierung des Chromosoms mit dem des Vergleichsobjektes.
		/// </summary>
		/// <param name="anderes">Chromosom-Objekt</param>
		/// <returns>Gibt zurück, ob Chromosomencodes gleich wären</returns>
		public override bool Equals(object anderes)
		{
			// The cast means the argument is expected to be a Chromosom.
			Chromosom chromo = (Chromosom)anderes;
			// Codes of different lengths are never equal. Otherwise the codes must match entry by
			// entry at each index.
			if(länge != chromo.länge)
			{
				return false;
			}else{
				for(int i = 0; i < länge; i++)
				{
					if(chromo.code[i] != code[i])
					{
						return false;
					}
				}
			}
			return true;
		}
	}
}
