/*
 * Holds an array of chromosomes for a genetic algorithm. Selection and crossover each return a new
 * Population, mutation changes members in place, and + joins two populations. Several readers sort
 * the array in place by the chromosomes' own ordering and treat element 0 as best, so member order
 * changes whenever they run. All random draws share one static generator.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using GeneticTraveller;

namespace GeneticTraveller
{
	/// <summary>
	/// Zusammenfassung für Population.
	/// </summary>
	public class Population
	{
		private Chromosom[] chromo;
		private int popGröße;
		//Ein Zufallsgenerator für alle Aufrufe: kurz nacheinander erzeugte Generatoren können denselben zeitbasierten Startwert erhalten.
		private static Random zufall= new Random();

		//-- Eigenschaften --

		public Chromosom BestesChromosom
		{
			get
			{
				System.Array.Sort(chromo);
				return(chromo[0]);
			}
		}
		
		public double MaximaleFitness
		{
			get
			{
				System.Array.Sort(chromo);
				return(chromo[0].Fitness);
			}
		}

		public double MittlereFitness
		{
			get
			{
				double f=0.0;
				// Averages raw fitness over all members; an empty population gives 0.0/0, which is
				// NaN.
				for(int i=0; i<popGröße; i++) 	{	f+= chromo[i].Fitness;	}
				return(f/popGröße);
			}
		}


		//-- Konstruktoren --

		public Population(int popGröße, int chromLänge, double[,] distanzMatrix)
		{
			this.popGröße= popGröße;
			chromo= new Chromosom[popGröße];
			for(int i=0; i< popGröße; i++)
				{	chromo[i]= new Chromosom(chromLänge, distanzMatrix);	}
		}
		
		/// <summary>
		/// Stores the given array itself rather than a copy, so later in-place sorts reorder the
		/// caller's array too.
		/// </summary>
		public Population(Chromosom[] chromo)
		{
			this.chromo= chromo;
			this.popGröße= chromo.Length;
		}
		
		
		//-- Regelung für + --
		
		public static Population operator + (Population pop1, Population pop2)
			{
				// Concatenates: sizes 3 and 2 give 5, with pop1's members at 0 to 2 and pop2's at
				// 3 to 4, sharing the same chromosome objects.
				int x= pop1.popGröße + pop2.popGröße;
				Chromosom[] neu	= new Chromosom[x];
				for(int i=0; i< pop1.popGröße; i++)	{	neu[i]= pop1.chromo[i];	}
				for(int i=0; i< pop2.popGröße; i++)	{	neu[i + pop1.popGröße]= pop2.chromo[i];	}
				return(new Population(neu));	
			}


		//-- Öfffentliche Methoden --
		
		public void mutiere(double rate, bool verwendeDistanzHeuristik)
		{
			for(int i=0; i< this.popGröße; i++)
				this.chromo[i].mutiere(rate, verwendeDistanzHeuristik);
		}
		
		public void mutiereLokal(double rate)
		{
			for(int i=0; i< this.popGröße; i++)
				this.chromo[i].mutiereLokal(rate);
		}

		public double MinimaleStrecke(ArrayList verbindungen)
		{
			System.Array.Sort(chromo);
			return(chromo[0].Strecke(verbindungen));
		}

		public double MittlereStrecke(ArrayList verbindungen)
		{
			double gesamt=0.0;
			for(int i=0; i<popGröße; i++) {	gesamt +=chromo[i].Strecke(verbindungen); }
			return(gesamt/popGröße);
		}

		public GTForm.Verbindung[] BesteVerbindungen(ArrayList verbindungen)
		{
			System.Array.Sort(chromo);
			return(chromo[0].IndividuumVerbindungen(verbindungen));
		}

		public Population crossover(int anzahl, int kinderProPaar, bool verwendeDistanzHeuristik)
		{
			if(popGröße == 0) // nichts zu crossovern, verwende Ausgangs-Generation
				return(this);

			Chromosom[] neu= new Chromosom[anzahl];
			int j=0;
			// The strict < sends an exactly fitting last batch to the single-child loop: anzahl 10
			// with kinderProPaar 3 gives batches at 0, 3 and 6 and one child at 9, while anzahl 9
			// gives batches at 0 and 3, then three single children. Both parents can be the same
			// chromosome.
			while(j+kinderProPaar < anzahl)
			{
				Chromosom chromo1= chromo[zufall.Next(popGröße)];
				Chromosom chromo2= chromo[zufall.Next(popGröße)]; 
				Chromosom[] kinder= Chromosom.crossover(chromo1, chromo2, kinderProPaar, verwendeDistanzHeuristik);
				for(int k=0; k<kinderProPaar;k++)	{	neu[j++]= kinder[k];	}
			}
			while(j<anzahl)
			{
				Chromosom chromo1= chromo[zufall.Next(popGröße)];
				Chromosom chromo2= chromo[zufall.Next(popGröße)]; 
				neu[j++]= Chromosom.crossover(chromo1, chromo2, 1, verwendeDistanzHeuristik)[0];
			}
			return(new Population(neu));
		}

		public Population selektiereTurnier(int anzahl, int turnierGröße, int turnierSieger)
		{
			int max= anzahl;
			Chromosom[] select= new Chromosom[max];
			int i=0;
			// Each round draws turnierGröße members with replacement and keeps the best
			// turnierSieger through selektiereLinear, so turnierSieger must not exceed
			// turnierGröße; winners past anzahl are dropped, e.g. anzahl 5 with 2 winners takes 2,
			// 2, then 1.
			do // sammle genug Sieger
			{
				Chromosom[] start= new Chromosom[turnierGröße];
				for(int j=0; j<turnierGröße; j++)	{	start[j] = chromo[zufall.Next(popGröße)];	}
				Population Gruppe= new Population(start);
				Chromosom[] sieger= Gruppe.selektiereLinear(turnierSieger).chromo;
				for(int p=0; p<turnierSieger; p++)
				{
					if(i<max)
					{
						select[i++]= sieger[p];
					}
				}
			} while(i<max);
			return(new Population(select));
		}

		public Population selektiereRoulette(int anzahl)
		{
			int max= anzahl;
			double total=0.0;
			Chromosom[] select= new Chromosom[max];
			for(int i=0; i<popGröße; i++)	{	total= total + chromo[i].Fitness;	}
			int j=0;
			while(j<max)
			{
				int k= zufall.Next(popGröße);
				double zufzahl= zufall.NextDouble();
				// Accepts a random member with probability fitness/total, e.g. fitnesses 1 and 3
				// pass 25% and 75% of the time; repeats are allowed.
				if(zufzahl < chromo[k].Fitness/total)
				{
					select[j++]= chromo[k];
				}
			}
			Population selected= new Population(select);
			return(selected);
		}

		public Population selektiereLinear(int anzahl)
		{
			int max= anzahl;
			// The first anzahl members after the in-place sort are copied; anzahl above popGröße
			// throws IndexOutOfRangeException.
			System.Array.Sort(chromo);
			Chromosom[] select= new Chromosom[max];
			for(int j=0; j<max; j++)	{	select[j]= chromo[j];	}
			Population selected= new Population(select);
			return(selected);
		}

	}
}
