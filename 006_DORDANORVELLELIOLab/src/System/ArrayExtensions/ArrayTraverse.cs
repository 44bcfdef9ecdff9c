/*
 * Steps a position through every index tuple of an array of any rank, the first dimension changing
 * fastest, starting from all zeros; Step returns false once the last tuple is reached.
 */
using System;

namespace System.ArrayExtensions
{
	internal class ArrayTraverse
	{
		public int[] Position;
		private int[] maxIndexes;

		public ArrayTraverse(Array array)
		{
			this.maxIndexes = new int[array.Rank];
			for (int i = 0; i < array.Rank; ++i)
			{
				this.maxIndexes[i] = array.GetLength(i) - 1;
			}
			this.Position = new int[array.Rank];
		}

		public bool Step()
		{
			for (int i = 0; i < Position.Length; i++)
			{
				if (Position[i] < maxIndexes[i])
				{
					Position[i]++;
					for (int j = 0; j < i; ++j)
					{
						Position[j] = 0;
					}
					return true;
				}
			}
			return false;
		}
	}
}
