/*
 * Holds four public integer counters, each starting at zero.
 */
using System.Windows.Forms;


namespace MiteVel
{
	public class CounterSet
	{
		//Fields
		public int FirstCounter = 0;
		public int SecondCounter = 0;
		public int ThirdCounter = 0;
		public int FourthCounter = 0;

		/// <summary>
		/// Runs once, before CounterSet is first used.
		/// </summary>
		static CounterSet()
		{
			CachedAssemblyResolver.RegisterResolver();
		}
	}
}
