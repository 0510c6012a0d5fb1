using System;
namespace Darklord
{
	/// <summary>
	/// Custom class of general purpose functions
	/// </summary>
	class Util
	{
		public static readonly Random getrandom = new Random();
		public static readonly object syncLock = new object();
		/// <summary>
		/// Gets a thread-safe random number by a min and max value
		/// </summary>
		/// <param name="min">the min value</param>
		/// <param name="max">the max value</param>
		public static int GetRandomNumber(int min, int max)
		{
			// Random is not thread-safe, so all calls share one instance under a lock.
			lock(syncLock) { // synchronize
				// The max bound is exclusive: the result is from min to max - 1.
				return getrandom.Next(min, max);
			}
		}
	}
}
