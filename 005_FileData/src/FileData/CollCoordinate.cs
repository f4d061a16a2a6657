/*
 * Reads the last comma-separated numbers of one log line as x, y, z and, when asked, a fourth
 * value, and supplies a non-generic IComparer that orders collisions by start time. Collision
 * creates one instance for each coordinate line it finds and copies the fields out, and max()
 * feeds the velocity limit check that Collision applies.
 */
using System;
using System.Collections;

namespace FileData
{
	public class CollCoordinate
	{
		public double x = 0.0;
		public double y = 0.0;
		public double z = 0.0;
		public double alpha = 0.0;
		/// <summary>
		/// Fields are counted from the end of the line: for THREE, "d056 dx 1.2,3.4,5.6" gives z
		/// 5.6, y 3.4 and x as "1.2", the last space-separated word of the first field. Too few
		/// fields throws IndexOutOfRangeException, and a type other than THREE or FOUR leaves all
		/// four values at 0.0.
		/// </summary>
		public CollCoordinate(string InLine, NumbOfCoordinatesType NumbOfCoordinates)
		{
			try
			{
				string LineData = InLine.Trim(); // remove leading and trailling spaces
				LineData = ltdata.RemoveDoubleSpaceCharacters(LineData);
				char[] delimiter = {','};
				int fieldCount = LineData.Split(delimiter).Length;
				int wordCount = 0;
				string xstring = "";
				switch (NumbOfCoordinates)
				{
					case NumbOfCoordinatesType.THREE: 
						z = ltdata.parsedouble(LineData.Split(delimiter)[fieldCount-1]);
						y = ltdata.parsedouble(LineData.Split(delimiter)[fieldCount-2]);
						wordCount = LineData.Split(delimiter)[fieldCount-3].Split(new char[]{' '}).Length;
						xstring = LineData.Split(delimiter)[fieldCount-3].Split(new char[]{' '})[wordCount-1];
						x = ltdata.parsedouble(xstring);
						break;

					case NumbOfCoordinatesType.FOUR: 
						alpha = ltdata.parsedouble(LineData.Split(delimiter)[fieldCount-1]);
						z = ltdata.parsedouble(LineData.Split(delimiter)[fieldCount-2]);
						y = ltdata.parsedouble(LineData.Split(delimiter)[fieldCount-3]);
						wordCount = LineData.Split(delimiter)[fieldCount-4].Split(new char[]{' '}).Length;
						xstring = LineData.Split(delimiter)[fieldCount-4].Split(new char[]{' '})[wordCount-1];
						x = ltdata.parsedouble(xstring);
						break;
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		public double max()
		{
			System.Collections.Generic.List<double> doublelist = new System.Collections.Generic.List<double>();
			doublelist.Add(Math.Abs(x));
			doublelist.Add(Math.Abs(y));
			doublelist.Add(Math.Abs(z));
			// alpha is added without Math.Abs, so x -12, y 3, z 0, alpha 5 gives 12.
			doublelist.Add(alpha);
			double? dmax = null;
			foreach (double doubleentry in doublelist)
			{
				dmax = dmax.HasValue ? Math.Max(dmax.Value, doubleentry) : doubleentry;
			}
			return (double)dmax;
		}
	}
}

namespace CollisionTools
{
	/// <summary>
	/// This class impements the comparison of two collisions by time stamp
	/// </summary>
	public class Collvergleicher_zeit : IComparer
	{
		#region public methods

		/// <summary>
		/// Compare function which compares the time stamps of 2 collisions
		/// </summary>
		public int Compare (Object objA, Object objB)
		{
			System.DateTime xA = ((FileData.Collision)objA).start;
			System.DateTime xB = ((FileData.Collision)objB).start;
			// Sorts by ascending start; a null argument throws NullReferenceException and a
			// non-Collision argument throws InvalidCastException.
			if (xA > xB)
				return 1;
			if (xA < xB)
				return -1;
			else
				return 0;
		}
		#endregion
	}
}
