/*
 * Checks only that a Collvergleicher_zeit can be created and stored in a typed list whose items
 * csUnit confirms are all of that type.
 */
using csUnit;
using System.Collections;

namespace CollisionTools
{
	/// <summary>
	/// Unit tests for the Collvergleicher_zeit class
	/// </summary>
	[TestFixture]
	public class Collvergleicher_zeit_tests
	{
		[Test]
		public void constructor()
		{
			Collvergleicher_zeit collortime = new Collvergleicher_zeit();
			System.Collections.Generic.ICollection<Collvergleicher_zeit> thelist = new System.Collections.Generic.List<Collvergleicher_zeit>();
			thelist.Add(collortime);
			Assert.AreInstancesOfType(typeof(Collvergleicher_zeit),thelist);
		}
	}
}
