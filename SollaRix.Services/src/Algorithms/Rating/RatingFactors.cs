/*
 * Holds three integer coefficients for rating calculations as a plain mutable value type.
 */
using System;

namespace SollaRix.Services.Algorithms.Rating
{
	public struct RatingFactors
	{
		public Int32 K1;
		public Int32 K2;
		public Int32 M1;
	}
}
